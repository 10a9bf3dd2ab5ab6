/*
 * Drives the on-map panel that shows one general's portrait, name, level, experience, HP, combat
 * stats, first active skill with its cooldown pips, item slots and buffs. SetGeneralLogicInfo is
 * the entry point: it stores the general, moves the ChangeGeneralAction subscription to that
 * general's GeneralLogic, fills the name, then calls UpdateItem, UpdateSkill and UpdateBuff. Each
 * of those reads the stored _general, so it must be set first. UpdateItem and UpdateBuff both
 * finish through UpdateAttr, which refreshes the numeric stats. OnDisable drops the subscription
 * and resets _generalId to 0, which marks that no general is being listened to.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine;
using UnityEngine.UI;

// 显示战棋地图左上角武将的详细信息与技能
public class WarGeneralInfoUnit : MonoBehaviour
{
    // private first fields.    
    // private getter/setter fields.
    // public getter fields.
    // protected getter fields.
    // serializedField.
    public IconHeadModel HeadIcon;

    public Text m_nameTxt;
    public Text m_lvTxt;
    public Text m_expTxt;
    public Text m_atkTxt;
    public Text m_hitTxt;
    public Text m_critTxt;
    public Text m_hpTxt;
    public Image m_hpFillImg;

    /// <summary>
    /// The general currently shown; UpdateItem, UpdateSkill, UpdateBuff and UpdateAttr all read it
    /// rather than taking a parameter.
    /// </summary>
    private General _general;
    /// <summary>
    /// Instance id whose GeneralLogic holds our ChangeGeneralAction handler; 0 means no
    /// subscription is active.
    /// </summary>
    private ulong _generalId;

    public IconHeadModel mSkillIcon;
    public Text mSkillNameTxt;

    public Transform mBuffIconContainer;
    public Object mBuffUnitPfb;

    /// <summary>
    /// One head per item slot; slots past the general's item count are reset to an empty item.
    /// </summary>
    public List<ItemHead> m_itemHeads = new List<ItemHead>();
    /// <summary>
    /// Up to three cooldown pips; each pip's first child is toggled to show how much of the
    /// cooldown has passed.
    /// </summary>
    public List<GameObject> mSkillCDFlags = new List<GameObject>();

    // private methods.
    // protected methods.
    // public methods.
    // public static methods.
    // public override methods.

    private void Awake()
    {
        // Blank every text and the portrait so no layout placeholder shows before a general is
        // assigned.
        m_nameTxt.text = string.Empty;
        m_lvTxt.text = string.Empty;
        m_expTxt.text = string.Empty;
        m_atkTxt.text = string.Empty;
        m_hitTxt.text = string.Empty;
        m_critTxt.text = string.Empty;
        m_hpTxt.text = string.Empty;
        HeadIcon.Init(string.Empty);
    }

    /// <summary>
    /// 当此界面隐藏时,清除相关的武将逻辑变动事件监听
    /// </summary>
    private void OnDisable()
    {
        // Unsubscribe from the last general's logic so a hidden panel is not refreshed by movement
        // events, and zero the id so the next SetGeneralLogicInfo subscribes again.
        Master master = Map.master;
        if (master != null && _generalId != 0)
        {
            GeneralLogic generalLogic = master.GetGeneralLogicDic.GetValueT(_generalId);
            if (generalLogic != null)
                generalLogic.ChangeGeneralAction -= UpdateGeneralLogicInfo;
            _generalId = 0;
        }
    }

    /// <summary>
    /// 武将变动更新,主要是为了监听操作武将移动时随着地形变化的属性
    /// </summary>
    private void UpdateGeneralLogicInfo()
    {
        // Re-enters the full refresh with the tile attributes under the general's current
        // position; _generalId already matches, so no resubscription happens.
        SetGeneralLogicInfo(_general, _general.GetCurentTileAttr());
    }

    /// <summary>
    /// Refreshes the whole panel for a general; a null general is logged and ignored, leaving the
    /// previous display in place.
    /// </summary>
    public void SetGeneralLogicInfo(General general, SlotAttrs additionalAttr)
    {
        if (general == null)
        {
            MyDebug.LogError("设置武将信息时,不能传入一个空的武将实体引用");
            return;
        }

        _general = general;

        if (HeadIcon != null)
            HeadIcon.Init(general.GetConf().GetTalkRes(general.m_attrs.Grade,general.FaceId));

        Master master = Map.master;
        // Only when the general changes is the handler moved, so calling this repeatedly for the
        // same general never adds duplicate handlers.
        if (master != null && _generalId != general.instanceId)
        {
            if (_generalId != 0)
            {
                GeneralLogic generalLogic = master.GetGeneralLogicDic.GetValueT(_generalId);
                if (generalLogic != null)
                    generalLogic.ChangeGeneralAction -= UpdateGeneralLogicInfo;
            }
            // The new id is stored even if no GeneralLogic exists for it, so OnDisable and later
            // calls treat this general as current.
            _generalId = general.instanceId;
            GeneralLogic others = master.GetGeneralLogicDic.GetValueT(general.instanceId);
            if (others != null)
                others.ChangeGeneralAction += UpdateGeneralLogicInfo;
        }

        // 武将名字
        ConfigLoaderManager cfgLoadMgr = Kernel<ConfigLoaderManager>.Instance();
        if (cfgLoadMgr != null)
        {
            UFramework.CFG_General cfg = general.GetConf();
            if (cfg != null)
            {
                // NameId -1 means the name is not in the language table: the map master's own
                // general shows the master's entity name, anyone else shows HeroName.
                if (cfg.NameId == -1 && general.HeroInstanceId == Map.master.instanceId)
                {
                    m_nameTxt.text = Map.master.entityName;
                }
                else if (cfg.NameId == -1 && general.HeroInstanceId != Map.master.instanceId)
                {
                    m_nameTxt.text = general.HeroName;
                }
                else
                {
                    m_nameTxt.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(cfg.NameId);
                }
            }
            else
            {
                m_nameTxt.text = string.Empty;
                MyDebug.LogError(string.Format("该武将[{0}]的模板参数为空", general.instanceId));
            }
        }

        // Item, skill and buff refresh depend on _general having been assigned above.
        UpdateItem();
        UpdateSkill();
        UpdateBuff();
    }

    public void UpdateItem()
    {
        for (int i = 0; i < m_itemHeads.Count; i++)
        {
            ItemHead h = m_itemHeads[i];
            // Slot i shows item i; with 4 heads and 2 items, slots 2 and 3 fall to the else branch
            // and show empty.
            if (i < _general.m_Items.Count)
            {
                ItemBase item = _general.m_Items[i];
                if (h != null)
                {
                    // Clear any handler left from the item previously in this slot before possibly
                    // binding a new one below.
                    h.ClickAction = null;
                    h.SetUseObjUseFlag(true);
                    h.SetUseObjFlag(false);
                    h.Init(item);
                }
                // Click actions are bound only for generals owned by the map master; other
                // generals' items display but do nothing when clicked.
                if (item != null && _general.HeroInstanceId == Map.master.instanceId)
                {

                    switch (item.GetBaseConf.MainType)
                    {
                        // MainType 1 that is not yet equipped sends an equip request; the lambda
                        // reads _general when clicked.
                        case 1:
                            if (!item.isEquip)
                            {
                                if (h != null)
                                    h.ClickAction = (id, trans) =>
                                    {
                                        Kernel<NetworkManager>.Instance().Send_Item_Equip(_general.instanceId, item.instanceId);
                                    };
                            }
                            break;
                        case 2:
                            // MainType 2 consumables with either listed SubType send a use
                            // request; other subtypes stay unclickable.
                            if (item is ItemConsume)
                            {
                                ItemConsume ic = item as ItemConsume;
                                switch (ic.GetBaseConf.SubType)
                                {
                                    case 262144:
                                        if (h != null)
                                            h.ClickAction = (id, trans) =>
                                            {
                                                MyDebug.Log("发送物品使用包");
                                                Kernel<NetworkManager>.Instance().Send_Item_Use(_general.instanceId, item.instanceId);
                                            };
                                        break;
                                    case 131072:
                                        if (h != null)
                                            h.ClickAction = (id, trans) =>
                                            {
                                                MyDebug.Log("发送物品使用包");
                                                Kernel<NetworkManager>.Instance().Send_Item_Use(_general.instanceId, item.instanceId);
                                            };
                                        break;
                                    default:

                                        break;
                                }

                            }
                            break;
                        default:

                            break;
                    }
                }
                else if (item == null)
                {
                    if (h != null)
                        h.Init(0UL);
                }
            }
            else
            {
                if (h != null)
                    h.Init(0UL);
            }
        }
        // The argument is ignored; this just refreshes the numeric stats.
        UpdateAttr(null);
    }

    /// <summary>
    /// Fills level, experience percentage, HP text and HP bar from m_attrs, then attack, hit and
    /// crit from ComputingCombatAttributes.
    /// </summary>
    private void UpdateAttr()
    {
        if (_general == null)
            return;
        if (_general.m_attrs != null)
        {
            // Exp divided by the next-level requirement times 100, printed with no decimals and a
            // percent sign.
            m_expTxt.text = string.Format("{0:N0}%", ((_general.m_attrs.Exp / _general.GetUpLevelExp()) * 100f));
            GeneralAttrs ga = _general.m_attrs;
            m_lvTxt.text = string.Format("{0}", ga.Level);
            m_hpTxt.text = ga.CurrentHp.ToString();
            if (m_hpFillImg != null)
            {
                // Bar fill is current HP over HpMaxPlus, e.g. 30 / 120 = 0.25; a zero maximum
                // gives 0 instead of dividing by zero.
                m_hpFillImg.fillAmount = ga.mOfficerAttrs.mBasicsAttr.HpMaxPlus == 0 ? 0 : (((float)ga.CurrentHp) / ga.mOfficerAttrs.mBasicsAttr.HpMaxPlus);
            }
        }
        else
        {
            m_expTxt.text = string.Empty;
            m_lvTxt.text = string.Empty;
            m_hpTxt.text = string.Empty;
            MyDebug.LogError(string.Format("该武将[{0}]的m_attrs字段为空", _general.instanceId));
        }
        // Combat values include the bonus of the tile the general's sprite stands on and the self
        // buff of its current active skill.
        AdvancedAttr aa = _general.ComputingCombatAttributes(_general.GetCurrentSpriteTileAttr(), _general.CurrentActiveSkillSelfBuffTID);
        m_atkTxt.text = aa.Atk.ToString();
        m_hitTxt.text = string.Format("{0}%", aa.Hit);
        m_critTxt.text = string.Format("{0}%", aa.Killrate);
    }

    /// <summary>
    /// Signature used when attribute changes are reported; the list of changed types is not
    /// consulted.
    /// </summary>
    public void UpdateAttr(List<BaseAttrType> list)
    {
        UpdateAttr();
    }

    public void UpdateSkill()
    {
        if (_general == null)
            return;
        // Only the first active skill is displayed.
        ActiveSkill skill = _general.ActiveSkillList[0];
        UFramework.CFG_Skill cfg = skill.Template;
        mSkillIcon.Init(cfg.IconRes);
        mSkillNameTxt.text = cfg.ID.ToString();

        // Only three pips exist, so larger cooldowns are logged and clamped to 3.
        int skillCD = cfg.CD;
        if (skillCD > 3)
        {
            MyDebug.LogError(string.Format("技能[{0}]的CD值[{1}]不能大于3回合, 因为界面仅供展示3个CD图标", cfg.ID, cfg.CD));
            skillCD = 3;
        }
        // Pips are numbered from 1. Those above the cooldown are hidden; for the rest the child is
        // on while (cooldown + 1 - Timer) > i, e.g. cooldown 3, Timer 2 gives 2, so only pip 1 has
        // it on.
        for (int i = 1; i <= mSkillCDFlags.Count; i++)
        {
            GameObject flag = mSkillCDFlags[i - 1];

            flag.SetActive(i <= skillCD);
            if (i <= skillCD)
                flag.transform.GetChild(0).gameObject.SetActive(((skillCD + 1) - skill.Timer) > i);
        }
    }

    public void UpdateBuff()
    {
        if (_general == null)
            return;
        int childCount = mBuffIconContainer.transform.childCount;
        // Destroy children from the last index down so removing one does not shift the indices
        // still to visit; DestroyImmediate empties the container before new icons are added.
        for (int i = childCount - 1; i >= 0; i--)
        {
            Object.DestroyImmediate(mBuffIconContainer.transform.GetChild(i).gameObject);
        }
        // One icon is instantiated per buff, in the order GetSortList returns.
        List<Buff> buffs = _general.m_BuffLogin.mDic.GetSortList();
        for (int i = 0; i < buffs.Count; i++)
        {
            GameObject buffInstance = Object.Instantiate(mBuffUnitPfb) as GameObject;
            buffInstance.transform.SetParent(mBuffIconContainer, false);
            buffInstance.SetActive(true);
            buffInstance.GetComponent<WarBuffUnit>().SetBuff(buffs[i]);
        }
        // Buffs can change combat values, so stats are refreshed after rebuilding.
        UpdateAttr(null);
    }
}
