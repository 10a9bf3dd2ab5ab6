/*
 * Holds one attack's data for the fight animation. The attacker, the skill used and whether it
 * missed are fixed at construction, and the defender is set afterwards through SetDefId. Attribute
 * corrections for each side are appended as type and amount pairs.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class FightAnimation
{
    public List<AttsFix> AtkFixAttr = new List<AttsFix>();
    public List<AttsFix> DefFixAttr = new List<AttsFix>();

    public FightAnimation(ulong atkid,int useSkillId,bool ismiss)
    {
        AtkId = atkid;
        UseSkillId = useSkillId;
        IsMiss = ismiss;
    }
    /// <summary>
    /// 设置修正属性列表（）
    /// </summary>
    public void SetAktFixAttr(BaseAttrType type, int Count)
    {
        AttsFix attstab = new AttsFix(type, Count);
        AtkFixAttr.Add(attstab);
    }
    public void SetDefFixAttr(BaseAttrType type, int Count)
    {
        AttsFix attstab = new AttsFix(type, Count);
        DefFixAttr.Add(attstab);
    }

    /// <summary>
    /// Looks the defender up in the current war by DefId, so SetDefId must be called first; returns
    /// null when the entity is absent or is not a General.
    /// </summary>
    public UFramework.CFG_General GetDefConf()
    {
        Entity mdefGeneral = Kernel<WorldManager>.Instance().war.GetEntity(DefId);
        if (mdefGeneral != null && mdefGeneral is General)
        {
            return (mdefGeneral as General).GetConf();
        }
        return null;
    }

    /// <summary>
    /// 要攻击目标动画
    /// </summary>
    public void SetDefId(ulong defid)
    {
        DefId = defid;
    }

    public ulong AtkId { get; private set; }

    public ulong DefId { get; private set; }

    public int UseSkillId { get; private set; }

    public bool IsMiss { get; private set; }
}
public class AttsFix
{
    public BaseAttrType mtype;
    public int mCount;

    public AttsFix(BaseAttrType type,int count)
    {
        mtype = type;
        mCount = count;
    }
}
