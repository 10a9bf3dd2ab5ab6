/*
 * Turns a summed buff effect table into stat bonuses. SetEffectDic supplies the table, which maps
 * each effect type to an amount. GetBaseAttr and GetAdvancedAttr each pair a flat entry with a
 * percent entry per stat and write flat + base × percent / 100 into the inherited mBasicsAttr or
 * mAdvancedAttr. Both methods start with Clear(), and GeneralAttrs.ComputingCombatAttributes reads
 * the basic result before it calls GetAdvancedAttr.
 */
using System.Collections.Generic;

public class BuffAttrs : BaseAttr
{
    private Dictionary<eEffectType, int> mDic = new Dictionary<eEffectType, int>();

    public BuffAttrs()
    {
        
    }

    /// <summary>
    /// The dictionary is kept by reference, not copied, so later edits by the caller show up in the
    /// next calculation until another dictionary replaces it.
    /// </summary>
    public void SetEffectDic(Dictionary<eEffectType, int> Dic)
    {
        mDic = Dic;
    }

    /// <summary>
    /// Percentages scale the caller's base stats, not this object's own. Example: HpMaxPlus 50,
    /// HpMaxPer 20 and a base HpMaxPlus of 1000 give 50 + 1000 × 0.2 = 250. The float result is
    /// cast to int, which drops the fraction toward zero, so 20% of 7 (1.4) adds 1.
    /// </summary>
    public void GetBaseAttr(BasicsAttr m_BaseAttr)
    {
        Clear();
        int Value = 0;
        int Value2 = 0;
        
        // TryGetValue writes 0 to the out variable when the type is absent, so a missing flat or
        // percent entry counts as zero instead of carrying over the previous stat's value.
        mDic.TryGetValue(eEffectType.HpMaxPlus, out Value);
        mDic.TryGetValue(eEffectType.HpMaxPer, out Value2);
        mBasicsAttr.HpMaxPlus = (int) (Value + m_BaseAttr.HpMaxPlus*(Value2/100f));

        mDic.TryGetValue(eEffectType.PowerPlus, out Value);
        mDic.TryGetValue(eEffectType.PowerPer, out Value2);
        mBasicsAttr.PowerPlus = (int)(Value + m_BaseAttr.PowerPlus * (Value2 / 100f));

        mDic.TryGetValue(eEffectType.TechniquePlus, out Value);
        mDic.TryGetValue(eEffectType.TechniquePer, out Value2);
        mBasicsAttr.TechniquePlus = (int)(Value + m_BaseAttr.TechniquePlus * (Value2 / 100f));

        mDic.TryGetValue(eEffectType.SpeedPlus, out Value);
        mDic.TryGetValue(eEffectType.SpeedPer, out Value2);
        mBasicsAttr.SpeedPlus = (int)(Value + m_BaseAttr.SpeedPlus * (Value2 / 100f));

        mDic.TryGetValue(eEffectType.LuckyPlus, out Value);
        mDic.TryGetValue(eEffectType.LuckyPer, out Value2);
        mBasicsAttr.LuckyPlus = (int)(Value + m_BaseAttr.LuckyPlus * (Value2 / 100f));

        mDic.TryGetValue(eEffectType.GarrisonPlus, out Value);
        mDic.TryGetValue(eEffectType.GarrisonPer, out Value2);
        mBasicsAttr.GarrisonPlus = (int)(Value + m_BaseAttr.GarrisonPlus * (Value2 / 100f));

        mDic.TryGetValue(eEffectType.MagicAgainestPlus, out Value);
        mDic.TryGetValue(eEffectType.MagicAgainestPer, out Value2);
        mBasicsAttr.MagicAgainestPlus = (int)(Value + m_BaseAttr.MagicAgainestPlus * (Value2 / 100f));

        mDic.TryGetValue(eEffectType.PhysicalPlus, out Value);
        mDic.TryGetValue(eEffectType.PhysicalPer, out Value2);
        mBasicsAttr.PhysicalPlus = (int)(Value + m_BaseAttr.PhysicalPlus * (Value2 / 100f));

        mDic.TryGetValue(eEffectType.MoveAbilityPlus, out Value);
        mDic.TryGetValue(eEffectType.MoveAbilityPer, out Value2);
        mBasicsAttr.MoveAbilityPlus = (int)(Value + m_BaseAttr.MoveAbilityPlus * (Value2 / 100f));
    }

    /// <summary>
    /// Same rule for the advanced stats, with percentages applied to the passed-in AdvancedAttr. In
    /// ComputingCombatAttributes that value is the one converted from basic stats, before slot,
    /// equipment and formation bonuses are added, so those bonuses are not scaled.
    /// </summary>
    public void GetAdvancedAttr(AdvancedAttr m_AdvancedAttr)
    {
        Clear();
        int Value = 0;
        int Value2 = 0;

        mDic.TryGetValue(eEffectType.AtkSpeed, out Value);
        mDic.TryGetValue(eEffectType.AtkSpeedPer,out Value2);
        mAdvancedAttr.AtkSpeed = (int) (Value + m_AdvancedAttr.AtkSpeed*(Value2/100f));

        mDic.TryGetValue(eEffectType.Atk, out Value);
        mDic.TryGetValue(eEffectType.AtkPer, out Value2);
        mAdvancedAttr.Atk = (int)(Value + m_AdvancedAttr.Atk * (Value2 / 100f));

        mDic.TryGetValue(eEffectType.PhysicsDefense, out Value);
        mDic.TryGetValue(eEffectType.PhysicsDefensePer, out Value2);
        mAdvancedAttr.PhysicsDefense = (int)(Value + m_AdvancedAttr.PhysicsDefense * (Value2 / 100f));

        mDic.TryGetValue(eEffectType.SpellDefense, out Value);
        mDic.TryGetValue(eEffectType.SpellDefensePer, out Value2);
        mAdvancedAttr.SpellDefense = (int)(Value + m_AdvancedAttr.SpellDefense * (Value2 / 100f));

        mDic.TryGetValue(eEffectType.Hit, out Value);
        mDic.TryGetValue(eEffectType.HitPer, out Value2);
        mAdvancedAttr.Hit = (int)(Value + m_AdvancedAttr.Hit * (Value2 / 100f));

        mDic.TryGetValue(eEffectType.Killrate, out Value);
        mDic.TryGetValue(eEffectType.KillratePer, out Value2);
        mAdvancedAttr.Killrate = (int)(Value + m_AdvancedAttr.Killrate * (Value2 / 100f));

        mDic.TryGetValue(eEffectType.AvoidRate, out Value);
        mDic.TryGetValue(eEffectType.AvoidRatePer, out Value2);
        mAdvancedAttr.AvoidRate = (int)(Value + m_AdvancedAttr.AvoidRate * (Value2 / 100f));

        mDic.TryGetValue(eEffectType.KillAvoidance, out Value);
        mDic.TryGetValue(eEffectType.KillAvoidancePer, out Value2);
        mAdvancedAttr.KillAvoidance = (int)(Value + m_AdvancedAttr.KillAvoidance * (Value2 / 100f));

        mDic.TryGetValue(eEffectType.Damage, out Value);
        mDic.TryGetValue(eEffectType.DamagePer, out Value2);
        mAdvancedAttr.Damage = (int)(Value + m_AdvancedAttr.Damage * (Value2 / 100f));
    }
}
