/*
 * Skill detail tip with two layouts chosen through mTipRadio. Init takes a skill id, whether the
 * skill is active, and optionally a general id. Without a general, or at a skill whose NextLevelID
 * is 0, it shows the plain layout (slot 1). Otherwise it shows the level-up layout (slot 0) with
 * the next level's description and point cost. LevelUpClick checks the general's skill points,
 * sends the upgrade and closes the tip.
 */
using UFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 技能详情
/// </summary>
public class WindowSkillTip : WindowBase
{
    /// <summary>
    /// Radio index 0 is the level-up layout, and index 1 is the plain one.
    /// </summary>
    public Radio mTipRadio;

    /// <summary>
    /// These arrays need at least two entries: index 0 is filled by InitSkill and index 1 by
    /// InitSimpleAttr.
    /// </summary>
    public IconHeadModel[] Skillhead;
    public Text[] SkillName;
    public Text[] SkillLevel;
    public Text[] SkillDes;
    public Text NextSkillDes;
    public Text UseSkillPoint;

    /// <summary>
    /// Tid is looked up in the active or passive skill table depending on IsActive.
    /// </summary>
    int Tid;
    ulong GeneralId;
    bool IsActive;
    public override bool Init(params object[] parms)
    {
        base.Init(parms);
        if (parms.Length == 2)
        {
            // Unboxing needs exact types: an int, then a bool, then a ulong for the third value;
            // any other type throws InvalidCastException.
            Tid = (int)parms[0];
            IsActive = (bool)parms[1];
            GeneralId = 0;
        }
        else if (parms.Length == 3)
        {
            Tid = (int)parms[0];
            IsActive = (bool)parms[1];
            GeneralId = (ulong)parms[2];
        }
        else
        {
            MyDebug.LogError("传入的参数不匹配");
            return false;
        }
        // A general id of 0 means there is no general to upgrade for, so only the plain layout is
        // shown.
        if (GeneralId == 0)
        {
            InitSimpleAttr();
            return true;
        }
        if (IsActive)
        {
            var Conf = Kernel<ConfigLoaderManager>.Instance().GetActiveSkillConfig(Tid);
            // If the config is missing, neither layout is filled, but Init still returns true.
            if (Conf != null)
            {
                // A NextLevelID of 0 marks the last level, which has nothing to upgrade to.
                if (Conf.NextLevelID == 0)
                {
                    InitSimpleAttr();
                }
                else
                {
                    InitSkill();
                }
            }
        }
        else
        {
            var Conf = Kernel<ConfigLoaderManager>.Instance().GetPassiveSkillConfig(Tid);
            if (Conf != null)
            {
                if (Conf.NextLevelID == 0)
                {
                    InitSimpleAttr();
                }
                else
                {
                    InitSkill();
                }
            }
        }
        return true;
    }
    void InitSkill()
    {
        mTipRadio.SetRadio(0);
        if (IsActive)
        {
            var Conf = Kernel<ConfigLoaderManager>.Instance().GetActiveSkillConfig(Tid);
            if (Conf != null)
            {
                Skillhead[0].Init(Conf.IconRes);
                SkillName[0].text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(Conf.NameId);
                SkillLevel[0].text = Conf.Level.ToString();
                SkillDes[0].text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(Conf.DesId);
                var NextConf = Kernel<ConfigLoaderManager>.Instance().GetActiveSkillConfig(Conf.NextLevelID);
                // If the next level's config is missing, the text is left unchanged, so an earlier
                // skill's description can remain.
                if (NextConf != null)
                {
                    NextSkillDes.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(NextConf.DesId);
                }
                UseSkillPoint.text = Conf.LevelupSkillPoint.ToString();
            }
        }
        else
        {
            var Conf = Kernel<ConfigLoaderManager>.Instance().GetPassiveSkillConfig(Tid);
            if (Conf != null)
            {
                Skillhead[0].Init(Conf.IconRes);
                SkillName[0].text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(Conf.NameId);
                SkillLevel[0].text = Conf.Level.ToString();
                SkillDes[0].text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(Conf.DesId);
                var NextConf = Kernel<ConfigLoaderManager>.Instance().GetPassiveSkillConfig(Conf.NextLevelID);
                if (NextConf != null)
                {
                    NextSkillDes.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(NextConf.DesId);
                }
                UseSkillPoint.text = Conf.LevelupSkillPoint.ToString();
            }
        }
    }
    void InitSimpleAttr()
    {
        mTipRadio.SetRadio(1);
        if (IsActive)
        {
            var Conf = Kernel<ConfigLoaderManager>.Instance().GetActiveSkillConfig(Tid);
            if (Conf != null)
            {
                Skillhead[1].Init(Conf.IconRes);
                SkillName[1].text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(Conf.NameId);
                SkillLevel[1].text = Conf.Level.ToString();
                SkillDes[1].text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(Conf.DesId);
            }
        }
        else
        {
            var Conf = Kernel<ConfigLoaderManager>.Instance().GetPassiveSkillConfig(Tid);
            if (Conf != null)
            {
                Skillhead[1].Init(Conf.IconRes);
                SkillName[1].text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(Conf.NameId);
                SkillLevel[1].text = Conf.Level.ToString();
                SkillDes[1].text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(Conf.DesId);
            }
        }
    }
    public void LevelUpClick()
    {
        // Without a matching general nothing happens; this also covers a general id of 0.
        var mGeneral = Map.master.GetGeneralLogicDic.GetValueT(GeneralId);
        if (mGeneral == null)
        {
            return;
        }
        if (IsActive)
        {
            var Conf = Kernel<ConfigLoaderManager>.Instance().GetActiveSkillConfig(Tid);
            if (Conf != null)
            {
                // A cost greater than the points on hand shows the shortage prompt. With a cost of
                // 3, 2 points fails and 3 points passes.
                if (Conf.LevelupSkillPoint > mGeneral.skillPoints)
                {
                    //技能点不足
                    Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400115), null, null);
                }
                else
                {
                    // The tip closes right after sending; it is not refreshed with the new level.
                    Kernel<NetworkManager>.Instance().Send_Skill_LevelUp(GeneralId, Tid);
                    Kernel<UIManager>.Instance().CloseWindow(m_name);
                }
            }
        }
        else
        {
            var Conf = Kernel<ConfigLoaderManager>.Instance().GetPassiveSkillConfig(Tid);
            if (Conf != null)
            {
                if (Conf.LevelupSkillPoint > mGeneral.skillPoints)
                {
                    //技能点不足
                    Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400115), null, null);
                }
                else
                {
                    Kernel<NetworkManager>.Instance().Send_Skill_LevelUp(GeneralId, Tid);
                    Kernel<UIManager>.Instance().CloseWindow(m_name);
                }
            }
        }
    }
    public void CloseClick()
    {
        Kernel<UIManager>.Instance().CloseWindow(m_name);
    }
}
