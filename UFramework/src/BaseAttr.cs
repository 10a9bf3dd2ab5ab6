/*
 * Holds a unit's attribute bonuses in two groups: primary stats in BasicsAttr and combat stats in
 * AdvancedAttr. AddAttr routes a typed bonus to the matching field and accumulates it.
 * GetValidAttrs reports the non-zero fields keyed by type. BasicsAttr.BaseToAdvanced derives
 * combat values from primary stats, using factors read as text from game config entries 1000 to
 * 1004. Both groups can be combined with +, which builds a new instance.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;


public class BaseAttr
{
    //基础属性
    public BasicsAttr mBasicsAttr = new BasicsAttr();

    //战斗属性
    public AdvancedAttr mAdvancedAttr = new AdvancedAttr();

    public BaseAttr()
    { }
    #region 基本 function

    /// <summary>
    /// Adds rather than assigns, so repeated calls for one type sum and negative values subtract.
    /// Types without a case are only logged and change nothing.
    /// </summary>
    public virtual void AddAttr(BaseAttrType Type, int Value)
    {
        switch (Type)
        {
            case BaseAttrType.Hp:
                mBasicsAttr.HpMaxPlus += Value;
                break;
            case BaseAttrType.Power:
                mBasicsAttr.PowerPlus += Value;
                break;
            case BaseAttrType.Technique:
                mBasicsAttr.TechniquePlus += Value;
                break;
            case BaseAttrType.Speed:
                mBasicsAttr.SpeedPlus += Value;
                break;
            case BaseAttrType.Lucky:
                mBasicsAttr.LuckyPlus += Value;
                break;
            case BaseAttrType.Garrison:
                mBasicsAttr.GarrisonPlus += Value;
                break;
            case BaseAttrType.MagicAgainest:
                mBasicsAttr.MagicAgainestPlus += Value;
                break;
            case BaseAttrType.Physical:
                mBasicsAttr.PhysicalPlus += Value;
                break;
            case BaseAttrType.Weight:
                // Weight is the one primary field without a Plus suffix, yet it accumulates the
                // same way.
                mBasicsAttr.Weight += Value;
                break;
            case BaseAttrType.MoveAbility:
                mBasicsAttr.MoveAbilityPlus += Value;
                break;
            case BaseAttrType.AtkSpeed:
                mAdvancedAttr.AtkSpeed += Value;
                break;
            case BaseAttrType.Atk:
                mAdvancedAttr.Atk += Value;
                break;
            case BaseAttrType.PhysicsDefense:
                mAdvancedAttr.PhysicsDefense += Value;
                break;
            case BaseAttrType.SpellDefense:
                mAdvancedAttr.SpellDefense += Value;
                break;
            case BaseAttrType.Hit:
                mAdvancedAttr.Hit += Value;
                break;
            case BaseAttrType.Killrate:
                mAdvancedAttr.Killrate += Value;
                break;
            case BaseAttrType.AvoidRate:
                mAdvancedAttr.AvoidRate += Value;
                break;
            case BaseAttrType.KillAvoidance:
                mAdvancedAttr.KillAvoidance += Value;
                break;
            default:
                MyDebug.LogError("这是发了个什么属性" + Type.ToString());
                break;
        }
    }

    /// <summary>
    /// Zeroes both groups in place, so references held elsewhere to mBasicsAttr or mAdvancedAttr
    /// see the reset.
    /// </summary>
    public void Clear()
    {
        mBasicsAttr.Clear();
        mAdvancedAttr.Clear();
    }

    /// <summary>
    /// Builds a new dictionary on every call, holding only non-zero fields. Each key is added at
    /// most once, so Add cannot throw. TwoMoveAbility and Damage are neither set by AddAttr nor
    /// reported here.
    /// </summary>
    public Dictionary<BaseAttrType, int> GetValidAttrs()
    {
        Dictionary<BaseAttrType, int> mValidAttrs = new Dictionary<BaseAttrType, int>();

        if (mBasicsAttr.HpMaxPlus != 0)
        {
            mValidAttrs.Add(BaseAttrType.Hp, mBasicsAttr.HpMaxPlus);
        }
        if (mBasicsAttr.PowerPlus != 0)
        {
            mValidAttrs.Add(BaseAttrType.Power, mBasicsAttr.PowerPlus);
        }
        if (mBasicsAttr.TechniquePlus != 0)
        {
            mValidAttrs.Add(BaseAttrType.Technique, mBasicsAttr.TechniquePlus);
        }
        if (mBasicsAttr.SpeedPlus != 0)
        {
            mValidAttrs.Add(BaseAttrType.Speed, mBasicsAttr.SpeedPlus);
        }
        if (mBasicsAttr.LuckyPlus != 0)
        {
            mValidAttrs.Add(BaseAttrType.Lucky, mBasicsAttr.LuckyPlus);
        }
        if (mBasicsAttr.GarrisonPlus != 0)
        {
            mValidAttrs.Add(BaseAttrType.Garrison, mBasicsAttr.GarrisonPlus);
        }
        if (mBasicsAttr.MagicAgainestPlus != 0)
        {
            mValidAttrs.Add(BaseAttrType.MagicAgainest, mBasicsAttr.MagicAgainestPlus);
        }
        if (mBasicsAttr.PhysicalPlus != 0)
        {
            mValidAttrs.Add(BaseAttrType.Physical, mBasicsAttr.PhysicalPlus);
        }
        if (mBasicsAttr.MoveAbilityPlus != 0)
        {
            mValidAttrs.Add(BaseAttrType.MoveAbility, mBasicsAttr.MoveAbilityPlus);
        }
        if (mBasicsAttr.Weight != 0)
        {
            mValidAttrs.Add(BaseAttrType.Weight, mBasicsAttr.Weight);
        }

        if (mAdvancedAttr.AtkSpeed != 0)
        {
            mValidAttrs.Add(BaseAttrType.AtkSpeed, mAdvancedAttr.AtkSpeed);
        }
        if (mAdvancedAttr.Atk != 0)
        {
            mValidAttrs.Add(BaseAttrType.Atk, mAdvancedAttr.Atk);
        }
        if (mAdvancedAttr.PhysicsDefense != 0)
        {
            mValidAttrs.Add(BaseAttrType.PhysicsDefense, mAdvancedAttr.PhysicsDefense);
        }
        if (mAdvancedAttr.SpellDefense != 0)
        {
            mValidAttrs.Add(BaseAttrType.SpellDefense, mAdvancedAttr.SpellDefense);
        }
        if (mAdvancedAttr.Hit != 0)
        {
            mValidAttrs.Add(BaseAttrType.Hit, mAdvancedAttr.Hit);
        }
        if (mAdvancedAttr.Killrate != 0)
        {
            mValidAttrs.Add(BaseAttrType.Killrate, mAdvancedAttr.Killrate);
        }
        if (mAdvancedAttr.AvoidRate != 0)
        {
            mValidAttrs.Add(BaseAttrType.AvoidRate, mAdvancedAttr.AvoidRate);
        }
        if (mAdvancedAttr.KillAvoidance != 0)
        {
            mValidAttrs.Add(BaseAttrType.KillAvoidance, mAdvancedAttr.KillAvoidance);
        }

        return mValidAttrs;
    }

    #endregion
}

/// <summary>
/// 基础属性
/// </summary>
public class BasicsAttr
{
    /// <summary>
    /// 生命上限加值
    /// </summary>
    public int HpMaxPlus = 0;

    /// <summary>
    /// 力量加值
    /// </summary>
    public int PowerPlus = 0;

    /// <summary>
    /// 技巧加值
    /// </summary>
    public int TechniquePlus = 0;

    /// <summary>
    /// 速度加值
    /// </summary>
    public int SpeedPlus = 0;

    /// <summary>
    /// 幸运加值
    /// </summary>
    public int LuckyPlus = 0;

    /// <summary>
    /// 守御加值
    /// </summary>
    public int GarrisonPlus = 0;

    /// <summary>
    /// 魔御加值
    /// </summary>
    public int MagicAgainestPlus = 0;

    /// <summary>
    /// 体质加值
    /// </summary>
    public int PhysicalPlus = 0;

    /// <summary>
    /// 双移加值
    /// </summary>
    public int MoveAbilityPlus = 0;

    /// <summary>
    /// 负重
    /// </summary>
    public int Weight = 0;

    public void Clear()
    {
        HpMaxPlus = 0;
        PowerPlus = 0;
        TechniquePlus = 0;
        SpeedPlus = 0;
        LuckyPlus = 0;
        GarrisonPlus = 0;
        MagicAgainestPlus = 0;
        PhysicalPlus = 0;
        MoveAbilityPlus = 0;
        Weight = 0;
    }

    /// <summary>
    /// Returns a new object field by field and leaves both operands unchanged. A null operand
    /// throws NullReferenceException.
    /// </summary>
    public static BasicsAttr operator +(BasicsAttr aAttr, BasicsAttr bAttr)
    {
        return new BasicsAttr
        {
            HpMaxPlus = aAttr.HpMaxPlus + bAttr.HpMaxPlus,
            PowerPlus = aAttr.PowerPlus + bAttr.PowerPlus,
            TechniquePlus = aAttr.TechniquePlus + bAttr.TechniquePlus,
            SpeedPlus = aAttr.SpeedPlus + bAttr.SpeedPlus,
            LuckyPlus = aAttr.LuckyPlus + bAttr.LuckyPlus,
            GarrisonPlus = aAttr.GarrisonPlus + bAttr.GarrisonPlus,
            MagicAgainestPlus = aAttr.MagicAgainestPlus + bAttr.MagicAgainestPlus,
            PhysicalPlus = aAttr.PhysicalPlus + bAttr.PhysicalPlus,
            MoveAbilityPlus = aAttr.MoveAbilityPlus + bAttr.MoveAbilityPlus,
            Weight = aAttr.Weight + bAttr.Weight
        };
    }

    /// <summary>
    /// Only this object's primary fields feed the result. Damage stays 0.
    /// </summary>
    public AdvancedAttr BaseToAdvanced()
    {
        AdvancedAttr avancedAttrTemp = new AdvancedAttr();

        // Weight above Physical slows attack speed. With Speed 10, Weight 8 and Physical 5 the
        // result is 10 - 3 = 7. With Weight 4 nothing is subtracted and the result is 10.
        avancedAttrTemp.AtkSpeed = SpeedPlus - ((Weight - PhysicalPlus > 0) ? (Weight - PhysicalPlus) : 0);
        avancedAttrTemp.Atk = PowerPlus;
        // Half of Physical is truncated toward zero: Physical 5 adds 2 to each defence.
        avancedAttrTemp.PhysicsDefense = GarrisonPlus + (int)(PhysicalPlus * 0.5f);
        avancedAttrTemp.SpellDefense = MagicAgainestPlus + (int)(PhysicalPlus * 0.5f);
        float Factor3;
        // If the text does not parse, TryParse leaves the factor at 0, so the term that uses it
        // contributes nothing.
        float.TryParse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1000).StrValue, NumberStyles.Float, CultureInfo.InvariantCulture, out Factor3);
        float Factor4;
        float.TryParse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1001).StrValue, NumberStyles.Float, CultureInfo.InvariantCulture, out Factor4);
        // Each term is truncated separately. Technique 10, Lucky 6 and both factors 1 give 20 + 3
        // = 23.
        avancedAttrTemp.Hit = (int)(TechniquePlus * 2 * Factor3) + (int)(LuckyPlus * 0.5f * Factor4);
        float Factor5;
        float.TryParse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1002).StrValue, NumberStyles.Float, CultureInfo.InvariantCulture, out Factor5);
        // Technique 10 with factor 1 gives 5.
        avancedAttrTemp.Killrate = (int)(TechniquePlus * 0.5f * Factor5);
        avancedAttrTemp.KillAvoidance = LuckyPlus;
        // Uses the AtkSpeed computed above, so it must come after that line. Unlike the factors
        // above, these use float.Parse, so malformed text throws a FormatException instead of
        // falling back to 0. AtkSpeed 7, Lucky 6 and factors 1 give 14 + 6 = 20.
        avancedAttrTemp.AvoidRate = (int)(avancedAttrTemp.AtkSpeed * 2 * float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1003).StrValue, CultureInfo.InvariantCulture)) + (int)(LuckyPlus * float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(1004).StrValue, CultureInfo.InvariantCulture));
        avancedAttrTemp.TwoMoveAbility = MoveAbilityPlus;

        return avancedAttrTemp;
    }
}

/// <summary>
/// 计算属性
/// </summary>
public class AdvancedAttr
{
    /// <summary>
    /// 攻击速度
    /// </summary>
    public int AtkSpeed = 0;

    /// <summary>
    /// 攻击加值
    /// </summary>
    public int Atk = 0;

    /// <summary>
    /// 物防加值
    /// </summary>
    public int PhysicsDefense = 0;

    /// <summary>
    /// 魔防加值
    /// </summary>
    public int SpellDefense = 0;

    /// <summary>
    /// 命中加值
    /// </summary>
    public int Hit = 0;

    /// <summary>
    /// 必杀加值
    /// </summary>
    public int Killrate = 0;

    /// <summary>
    /// 回避加值
    /// </summary>
    public int AvoidRate = 0;

    /// <summary>
    /// 两移
    /// </summary>
    public int TwoMoveAbility = 0;

    /// <summary>
    /// 必闪加值
    /// </summary>
    public int KillAvoidance = 0;

    /// <summary>
    /// 1000点伤害生成点技力值
    /// </summary>
    public int Damage = 0;

    /// <summary>
    /// Resets every field, including TwoMoveAbility and Damage, which BaseAttr.AddAttr never sets.
    /// </summary>
    public void Clear()
    {
        AtkSpeed = 0;
        Atk = 0;
        PhysicsDefense = 0;
        SpellDefense = 0;
        Hit = 0;
        Killrate = 0;
        AvoidRate = 0;
        TwoMoveAbility = 0;
        KillAvoidance = 0;
        Damage = 0;
    }

    /// <summary>
    /// Like the BasicsAttr operator, it builds a new instance and leaves the operands untouched.
    /// </summary>
    public static AdvancedAttr operator +(AdvancedAttr aAttr, AdvancedAttr bAttr)
    {
        return new AdvancedAttr
        {
            AtkSpeed = aAttr.AtkSpeed + bAttr.AtkSpeed,
            Atk = aAttr.Atk + bAttr.Atk,
            PhysicsDefense = aAttr.PhysicsDefense + bAttr.PhysicsDefense,
            SpellDefense = aAttr.SpellDefense + bAttr.SpellDefense,
            Hit = aAttr.Hit + bAttr.Hit,
            Killrate = aAttr.Killrate + bAttr.Killrate,
            AvoidRate = aAttr.AvoidRate + bAttr.AvoidRate,
            TwoMoveAbility = aAttr.TwoMoveAbility + bAttr.TwoMoveAbility,
            KillAvoidance = aAttr.KillAvoidance + bAttr.KillAvoidance,
            Damage = aAttr.Damage + bAttr.Damage
        };
    }
}
