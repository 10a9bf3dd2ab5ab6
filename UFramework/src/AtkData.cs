/*
 * Bundles one hit of an attack: the attacker, the skill template, the ranged flag, the critical
 * flag, the lifesteal amount and one result per target. FightFlow builds one instance per hit, for
 * both attacks and counters. The constructor back-links every TargetData to its owning AtkData.
 * IsCritical and SkillTemplate on a target read through that link, so they are valid only once the
 * owning AtkData has been built. Bullet reads these values when a projectile lands and applies the
 * HP changes and hit animations.
 */
using System.Collections.Generic;

/// <summary>
/// 攻击数据包
/// </summary>
public class AtkData 
{
    public General AtkGeneral { get; private set; }
    public List<TargetData> TargetDataList { get; private set; }
    public bool IsCritical { get; private set; }
    public UFramework.CFG_Skill SkillTemplate { get; private set; }
    /// <summary>
    /// Settable after construction; when it is greater than zero, Bullet heals the attacker by this
    /// amount on impact.
    /// </summary>
    public uint AtkSuckBloodValue { get; set; }

    /// <summary>
    /// Set from the attack's remote flag; FightFlow chooses near or far attack from the skill's
    /// cast way instead.
    /// </summary>
    public bool IsRemote { get; private set; }

    /// <summary>
    /// 目标数据包
    /// </summary>
    public class TargetData
    {
        public General Target { get; private set; }
        public bool IsDodge { get; private set; }
        /// <summary>
        /// A signed amount that Bullet passes unchanged to the target's HpChange and floating text;
        /// zero skips both.
        /// </summary>
        public int LifeChange { get; set; }
        /// <summary>
        /// Damage reflected back onto the attacker on impact, which Bullet applies as a negative HP
        /// change.
        /// </summary>
        public uint DfsBounceDamage { get; set; }
        public AtkData AtkDt { get; private set; }
        /// <summary>
        /// Taken from the owning hit, so every target of one hit shares the same critical flag.
        /// </summary>
        public bool IsCritical { get { return AtkDt.IsCritical; } }
        public bool IsBeatback { get; private set; }
        public bool IsTransposition { get; private set; }
        public UFramework.CFG_Skill SkillTemplate { get { return AtkDt.SkillTemplate; } }

        public TargetData(General target, bool isDodge, int lifeChange, uint dfsBounceDamage, bool isBeatback, bool isTransposition)
        {
            Target = target;
            IsDodge = isDodge;
            LifeChange = lifeChange;
            DfsBounceDamage = dfsBounceDamage;
            IsBeatback = isBeatback;
            IsTransposition = isTransposition;
        }

        /// <summary>
        /// Called by the AtkData constructor; until then AtkDt is null.
        /// </summary>
        public void SetAtkData(AtkData atkData)
        {
            AtkDt = atkData;
        }
    }

    public AtkData(General atkGeneral, UFramework.CFG_Skill skillTmplate, bool isRemote, bool isCritical, uint atkSuckBloodValue, List<TargetData> targetDatas)
    {
        AtkGeneral = atkGeneral;
        IsRemote = isRemote;
        IsCritical = isCritical;
        SkillTemplate = skillTmplate;
        TargetDataList = targetDatas;
        AtkSuckBloodValue = atkSuckBloodValue;
        // targetDatas must not be null because it is walked here; an empty list gives a hit with
        // no targets.
        foreach(var targetData in TargetDataList)
        {
            targetData.SetAtkData(this);
        }
    }
}
