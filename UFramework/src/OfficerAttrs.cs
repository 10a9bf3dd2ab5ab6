/// <summary>
/// Reads a general's nine basic stats from a byte buffer as consecutive ints, from HpMaxPlus to
/// MoveAbilityPlus, advancing offset past each. GeneralAttrs.CreatGeneralAttr calls it right after
/// the hp field, so the order must match the buffer's.
/// </summary>
public class OfficerAttrs : BaseAttr
{
    public OfficerAttrs(byte[] bytes, ref int offset)
    {
        mBasicsAttr.HpMaxPlus = ReadData.ReadInt(bytes, ref offset);
        mBasicsAttr.PowerPlus = ReadData.ReadInt(bytes, ref offset);
        mBasicsAttr.TechniquePlus = ReadData.ReadInt(bytes, ref offset);
        mBasicsAttr.SpeedPlus = ReadData.ReadInt(bytes, ref offset);
        mBasicsAttr.LuckyPlus = ReadData.ReadInt(bytes, ref offset);
        mBasicsAttr.GarrisonPlus = ReadData.ReadInt(bytes, ref offset);
        mBasicsAttr.MagicAgainestPlus = ReadData.ReadInt(bytes, ref offset);
        mBasicsAttr.PhysicalPlus = ReadData.ReadInt(bytes, ref offset);
        mBasicsAttr.MoveAbilityPlus = ReadData.ReadInt(bytes, ref offset);
    }
}
