/*
 * Holds a general's progress values and officer base stats, read from a byte buffer. Level-up data
 * adds to those base stats. ComputingCombatAttributes merges them with slot, equipment, buff and
 * formation bonuses into the final AdvancedAttr.
 */
using System;
using System.Collections.Generic;
using UFramework;

public class GeneralAttrs
{
    public OfficerAttrs mOfficerAttrs;
    public System.Action<List<BaseAttrType>> ChangeAttrAction;

    public GeneralAttrs()
    {
    }

    public UInt16 Level { get; set; }

    public int Exp { get; set; }

    public Int16 Grade { get; set; }

    public Int16 Translevel { get; set; }

    public int CurrentHp { get; set; }

    /// <summary>
    /// Fields are read in a fixed order, each advancing offset: ushort level, int exp, short grade,
    /// short trans level, int hp, then the officer stats. The layout must match the buffer's.
    /// </summary>
    public static GeneralAttrs CreatGeneralAttr(byte[] bytes, ref int offset)
    {
        GeneralAttrs mAttr = new GeneralAttrs();
        mAttr.Level = ReadData.ReadUshort(bytes, ref offset);
        mAttr.Exp = ReadData.ReadInt(bytes, ref offset);
        mAttr.Grade = ReadData.ReadShort(bytes, ref offset);
        mAttr.Translevel = ReadData.ReadShort(bytes, ref offset);
        mAttr.CurrentHp = ReadData.ReadInt(bytes, ref offset);
        mAttr.mOfficerAttrs = new OfficerAttrs(bytes, ref offset);
        return mAttr;
    }

    public void LevelUpChangeAttr(LevelUpChangeAttr changeattrlv)
    {
        mOfficerAttrs.mBasicsAttr.HpMaxPlus += changeattrlv.addHpMax;
        // Lowers CurrentHp to the new maximum when the max drops below it. A raise in max leaves
        // CurrentHp as it is.
        if (mOfficerAttrs.mBasicsAttr.HpMaxPlus < CurrentHp)
        {
            CurrentHp = mOfficerAttrs.mBasicsAttr.HpMaxPlus;
        }
        mOfficerAttrs.mBasicsAttr.PowerPlus += changeattrlv.addPower;
        mOfficerAttrs.mBasicsAttr.TechniquePlus += changeattrlv.addTechnique;
        mOfficerAttrs.mBasicsAttr.SpeedPlus += changeattrlv.addSpeed;
        mOfficerAttrs.mBasicsAttr.LuckyPlus += changeattrlv.addLucky;
        mOfficerAttrs.mBasicsAttr.GarrisonPlus += changeattrlv.addGarrison;
        mOfficerAttrs.mBasicsAttr.MagicAgainestPlus += changeattrlv.addMagicAgainest;
        mOfficerAttrs.mBasicsAttr.PhysicalPlus += changeattrlv.addPhysical;
        mOfficerAttrs.mBasicsAttr.MoveAbilityPlus += changeattrlv.addMoveAbility;
    }

    /// <summary>
    /// Order matters here. Buff base percentages scale only the officer's own base stats. All basic
    /// sources are then summed and converted with BaseToAdvanced, buff advanced percentages scale
    /// that converted value, and the advanced bonuses are added last. The basic buff result goes
    /// into the sum before GetAdvancedAttr runs, since that call begins with Clear().
    /// </summary>
    public AdvancedAttr ComputingCombatAttributes(EquipAttr mEquipAttr, BuffAttrs mBuffAttrs, SlotAttrs mSlotAttrs, FormationAttr mFormationAttr)
    {
        mBuffAttrs.GetBaseAttr(mOfficerAttrs.mBasicsAttr);
        var mBasicsAttr = mOfficerAttrs.mBasicsAttr + mSlotAttrs.mBasicsAttr + mEquipAttr.mBasicsAttr + mBuffAttrs.mBasicsAttr + mFormationAttr.mBasicsAttr;
        var mAdvancedAttr = mBasicsAttr.BaseToAdvanced();
        mBuffAttrs.GetAdvancedAttr(mAdvancedAttr);
        var mTotleAttr = mAdvancedAttr + mSlotAttrs.mAdvancedAttr + mEquipAttr.mAdvancedAttr + mBuffAttrs.mAdvancedAttr + mFormationAttr.mAdvancedAttr;
        return mTotleAttr;
    }

    public void AddBaseAttr(BaseAttrType type, int count)
    {
        // Life changes current hp directly and is not capped at HpMaxPlus here. Other types go to
        // the officer stats.
        if (type == BaseAttrType.Life)
        {
            CurrentHp += count;
        }
        else
        {
            mOfficerAttrs.AddAttr(type,count);
        }
    }

    public void RecoveryOfBlood()
    {
        CurrentHp = mOfficerAttrs.mBasicsAttr.HpMaxPlus;
    }
}
