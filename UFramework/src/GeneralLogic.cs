/*
 * Runtime model of one general: its attributes, skills, carried items, looks and resurrection
 * timer. Changes go through methods that update Attr or the item collections and then raise
 * ChangeGeneralAction so views can refresh; ChangeExp does not raise it. Config data loads lazily
 * through GetConf. UpdateMyself runs the resurrection countdown using Time.deltaTime, so it is
 * driven once per frame.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;

public class GeneralLogic
{
    public GeneralAttrs Attr { get; set; }
    public ulong instanceId { get; set; }
    public int TempletID { get; set; }
    public ushort Index { get; set; }
    public List<CFG_Skill> ActiveSkills { get; set; }
    public CFG_PassiveSkill PassiveSkills1 { get; set; }
    public CFG_PassiveSkill PassiveSkills2 { get; set; }
    public int skillPoints { get; set; }
    public CFG_Skill NormalSkill { get; set; }
    public bool isMainFighter = false;
    public short FaceId = 0;
    public short ClothId = 0;
    public System.Action ChangeGeneralAction;
    /// <summary>
    /// ItemDic and ItemList hold the same carried items, one for lookup by instance id and one in
    /// insertion order. AddItem and RemoveItem keep them in step, so both should change only
    /// through those methods.
    /// </summary>
    public Dictionary<ulong, ItemBase> ItemDic = new Dictionary<ulong, ItemBase>();
    private CFG_General conf;
    private float ResurrectionCountdown=-1f;
    private List<ItemBase> ItemList=new List<ItemBase>();

    public float SetResurrectionCountdown
    {
        get
        {
            return ResurrectionCountdown;
        }

        set
        {
            if ((int)ResurrectionCountdown== (int)value)
            {
                ResurrectionCountdown = value;
            }
            else
            {
                ResurrectionCountdown = value;

            }
        }
    }
    
    public bool IsDead()
    {
        return Attr.CurrentHp <= 0;
    }

    public List<ItemBase> GetUseItem()
    {
        return ItemList;
    }

    /// <summary>
    /// Returns the instance id of the first equipped carried item whose base config main type
    /// matches, or 0 when none does.
    /// </summary>
    public ulong GetEquipment(eItemMainType type)
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].GetBaseConf.MainType == (int) type)
            {
                if (ItemList[i].isEquip)
                {
                    return ItemList[i].instanceId;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// 升级
    /// </summary>
    /// <param name="changeattr"></param>
    public void ChangeUp(LevelUpChangeAttr changeattr)
    {
        // The new level is one above the level in the change data, and exp restarts at 0 before
        // the stat gains are applied.
        Attr.Level = (ushort) (changeattr.level + 1);
        Attr.Exp = 0;
        Attr.LevelUpChangeAttr(changeattr);
        skillPoints += changeattr.addSkillPoints;
        PlayChangeGeneralAction();
    }

    /// <summary>
    /// 军衔等级升级
    /// </summary>
    public void GradeUp(LevelUpChangeAttr changeattr)
    {
        Attr.Grade = changeattr.Grade;
        Attr.LevelUpChangeAttr(changeattr);
        PlayChangeGeneralAction();
    }

    public void TransLevelUp(LevelUpChangeAttr changeattr)
    {
        // Unlike ChangeUp, the level and exp are copied from the change data as given.
        Attr.Grade = changeattr.Grade;
        Attr.Translevel = changeattr.Trans;
        Attr.Level = changeattr.level;
        Attr.Exp = changeattr.Exp;
        Attr.LevelUpChangeAttr(changeattr);
        PlayChangeGeneralAction();
    }

    /// <summary>
    /// 增加武将属性
    /// </summary>
    /// <param name="type"></param>
    /// <param name="count"></param>
    public void AddAttr(BaseAttrType type, int count)
    {
        Attr.AddBaseAttr(type, count);
        PlayChangeGeneralAction();
    }

    public void ChangeExp(int exp)
    {
        // Adds exp without raising ChangeGeneralAction; SetExp raises it.
        Attr.Exp += exp;
    }

    public void SetExp(int exp)
    {
        Attr.Exp = exp;
        PlayChangeGeneralAction();
    }

    /// <summary>
    /// 卸下装备
    /// </summary>
    /// <param name="id"></param>
    public void UnEquip(ulong id)
    {
        if (ItemDic.ContainsKey(id))
        {
            RemoveItem(id);
        }
        PlayChangeGeneralAction();
    }

    /// <summary>
    /// 穿上装备
    /// </summary>
    /// <param name="id"></param>
    /// <param name="item"></param>
    public void Carry(ulong id, ItemBase item)
    {
        // Already carried ids are skipped because AddItem uses Dictionary.Add, which throws on a
        // duplicate key. The change action fires either way.
        if (!ItemDic.ContainsKey(id))
        {
            AddItem(id,item);
        }
        PlayChangeGeneralAction();
    }

    /// <summary>
    /// 穿装备-有本体操作
    /// </summary>
    public void Equipment()
    {
        PlayChangeGeneralAction();
    }

    public void UpdateShow()
    {
        PlayChangeGeneralAction();
    }

    private void PlayChangeGeneralAction()
    {
        if (ChangeGeneralAction != null)
        {
            ChangeGeneralAction();
        }
        
    }

    /// <summary>
    /// 该武将是否可装备此物品
    /// </summary>
    /// <param name="Template"></param>
    /// <returns></returns>
    public bool IsEquipment(uint Template)
    {
        var Item = Kernel<ConfigLoaderManager>.Instance().GetItemConfig((int)Template);
        if (Item != null)
        {
            // HoldWeapons is a bit mask of the weapon subtypes this general can use, and any
            // shared bit passes. Example: HoldWeapons 6 (binary 110) and SubType 2 (010) share a
            // bit. The item's required TransLevel must then not exceed the general's.
            if ((GetConf().HoldWeapons & Item.SubType) != 0)
            {
                var ItemEquip=Kernel<ConfigLoaderManager>.Instance().GetItemEquipConfig((int) Template);
                if (ItemEquip.TransLevel <= Attr.Translevel)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public CFG_General GetConf()
    {
        // The config loads on first use and is cached, so changing TempletID afterwards does not
        // reload it.
        if (conf == null)
        {
            conf = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(TempletID);
        }
        return conf;
    }

    public void AddItem(ulong id, ItemBase item)
    {
        ItemDic.Add(id, item);
        ItemList.Add(item);
    }

    public void RemoveItem(ulong id)
    {
        if (ItemDic.ContainsKey(id))
        {
            // Removes the stored item from the list by reference before dropping the key.
            ItemList.Remove(ItemDic[id]);
            ItemDic.Remove(id);
        }
    }

    public ItemBase GetHaveTypeItem(eItemSubType type)
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            // Tests the subtype bit mask and returns the first carried item with any matching bit,
            // equipped or not. Returns null when none matches.
            if ((ItemList[i].GetBaseConf.SubType & (int) type) != 0)
            {
                return ItemList[i];
            }
        }
        return null;
    }

    public void SetDie(int time=-1)
    {
        // A negative time, which is the default, uses the config's ReliveTime.
        if (time < 0)
        {
            ResurrectionCountdown = GetConf().ReliveTime;
        }
        else
        {
            ResurrectionCountdown = time;
        }
    }

    /// <summary>
    /// Does nothing while the general is alive with no countdown. Otherwise a positive countdown
    /// drops by the frame time, and once it reaches zero or just below, it is set to exactly 0.
    /// Example: 0.3 with a 0.5 s frame gives -0.2, and the next call sets 0. A dead general whose
    /// countdown is still -1 is left unchanged.
    /// </summary>
    public void UpdateMyself()
    {   
        if (ResurrectionCountdown<0&&!IsDead())
        {
            return;
        }
        if (ResurrectionCountdown>0)
        { 
            SetResurrectionCountdown = ResurrectionCountdown-Time.deltaTime;
        }
        //复活
        else if (ResurrectionCountdown<=0 && ResurrectionCountdown> -0.999f)
        {
            
            ResurrectionCountdown = 0;
        }
    }

    public string GetGeneralName()
    {
        // NameId -1 takes the name of Map.master instead of a language entry.
        if (GetConf().NameId == -1)
        {
            return Map.master.entityName;
        }
        else
        {
            return Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(GetConf().NameId);
        }
    }

    public float GetUpLevelExp()
    {
        var mLevelUpGeneral = Kernel<ConfigLoaderManager>.Instance().GetLevelUpGeneral(Attr.Level);
        // Trans levels 1 to 3 multiply the level's base exp by the matching Transform factor. Any
        // other value besides 0 gives 0.
        switch (Attr.Translevel)
        {
            case 0:
                return mLevelUpGeneral.GeneralLevelUpExp;
            case 1:
                return mLevelUpGeneral.GeneralLevelUpExp * mLevelUpGeneral.Transform1;
            case 2:
                return mLevelUpGeneral.GeneralLevelUpExp * mLevelUpGeneral.Transform2;
            case 3:
                return mLevelUpGeneral.GeneralLevelUpExp * mLevelUpGeneral.Transform3;
            default:
                return 0;
        }
    }

    public void LevelUpSkill(int OldId, int NewId)
    {
        // OldId is matched against the first active skill first, then the two passive skills in
        // that order, so ActiveSkills needs at least one entry. Points are spent once a match has
        // enough, and a NewId of 0 or a missing config keeps the old skill. Too few points logs an
        // error and returns without raising the change action.
        if (ActiveSkills[0].ID == OldId)
        {
            if (skillPoints < ActiveSkills[0].LevelupSkillPoint)
            {
                MyDebug.LogError("拥有技能点＜升级技能点");
                return;
            }
            skillPoints-= ActiveSkills[0].LevelupSkillPoint;
            if (NewId != 0)
            {
                var msk = Kernel<ConfigLoaderManager>.Instance().GetActiveSkillConfig(NewId);
                if (msk != null)
                {
                    ActiveSkills[0] = msk;
                }
            }
        }
        else if (PassiveSkills1.ID == OldId)
        {
            if (skillPoints < PassiveSkills1.LevelupSkillPoint)
            {
                MyDebug.LogError("拥有技能点＜升级技能点");
                return;
            }
            skillPoints -= PassiveSkills1.LevelupSkillPoint;
            if (NewId != 0)
            {
                var msk = Kernel<ConfigLoaderManager>.Instance().GetPassiveSkillConfig(NewId);
                if (msk != null)
                {
                    PassiveSkills1 = msk;
                }
            }
        }
        else if (PassiveSkills2.ID == OldId)
        {
            if (skillPoints < PassiveSkills2.LevelupSkillPoint)
            {
                MyDebug.LogError("拥有技能点＜升级技能点");
                return;
            }
            skillPoints -= PassiveSkills2.LevelupSkillPoint;
            if (NewId != 0)
            {
                var msk = Kernel<ConfigLoaderManager>.Instance().GetPassiveSkillConfig(NewId);
                if (msk != null)
                {
                    PassiveSkills2 = msk;
                }
            }
        }
        PlayChangeGeneralAction();
    }
}
