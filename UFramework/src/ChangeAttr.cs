/*
 * Parses server attribute changes from a byte buffer. Initialize reads eleven 32-bit ints through
 * ReadData.ReadInt in the declared field order, moving the caller's shared offset 4 bytes per
 * value, so the order must match the sender's layout. LevelUpChangeAttr overrides Initialize and
 * passes it to the base.
 */
using System;

//change attribute from server
public class LevelUpChangeAttr : ChangeAttr
{
    public UInt64 fighterInstancedId;
    public UInt16 level;
    public Int16 Grade;
    public Int16 Trans;
    public int Exp;

    public override void Initialize(byte[] bytes, ref int offset)
    {
        // Only the base parse runs here, so the offset advances by the base 44 bytes.
        base.Initialize(bytes, ref offset);
    }
}

public class ChangeAttr
{

    public int addCurhp;
    public int addHpMax;
    public int addPower;
    public int addTechnique;
    public int addSpeed;
    public int addLucky;
    public int addGarrison;
    public int addMagicAgainest;
    public int addPhysical;
    public int addMoveAbility;
    public int addSkillPoints; 

    /// <summary>
    /// Consumes 44 bytes (11 × 4) from offset. On return, offset points just past the record, so
    /// the caller can parse the next structure from the same buffer.
    /// </summary>
    public virtual void Initialize(byte[] bytes, ref int offset)
    {
        addCurhp = ReadData.ReadInt(bytes, ref offset);
        addHpMax = ReadData.ReadInt(bytes, ref offset);
        addPower = ReadData.ReadInt(bytes, ref offset);
        addTechnique = ReadData.ReadInt(bytes, ref offset);
        addSpeed = ReadData.ReadInt(bytes, ref offset);
        addLucky = ReadData.ReadInt(bytes, ref offset);
        addGarrison = ReadData.ReadInt(bytes, ref offset);
        addMagicAgainest = ReadData.ReadInt(bytes, ref offset);
        addPhysical = ReadData.ReadInt(bytes, ref offset);
        addMoveAbility = ReadData.ReadInt(bytes, ref offset);
        addSkillPoints = ReadData.ReadInt(bytes, ref offset);     
    }

}
