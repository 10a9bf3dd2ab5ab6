/*
 * Shows one skill of a general: its icon through IconHeadModel, its level, and a level-up hint.
 * Init picks the active or passive skill config by template id and, when given a general id, reads
 * that general's skill points to decide the hint. The four-argument Init also sets whether level
 * info shows, and that choice persists for later three-argument calls. SkillClick reports the
 * template id, the active flag and this transform.
 */
using System;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class SkillIcon : MonoBehaviour
{
    public Action<int, bool, Transform> IntClickAction;
    public IconHeadModel mHead;
    public GameObject mLevelUp;
    public GameObject mLevel;
    public Text mLv;

    int SkillTid;
    bool IsSkillActive;
    int mSkillPoint;
    UInt64 Gid;

    bool IsShowLevel=true;
    public void Init(int Tid, bool IsShow, bool IsActive, UInt64 GeneralId=0)
    {
        IsShowLevel = IsShow;
        Init(Tid, IsActive, GeneralId);
    }

    public void Init(int Tid, bool IsActive, UInt64 GeneralId = 0)
    {
        IsSkillActive = IsActive;
        SkillTid = Tid;
        Gid = GeneralId;
        // Reset on each call, so a general id of 0 or an unknown general counts as zero points;
        // the hint then shows only if the level-up cost is 0 or less.
        mSkillPoint = 0;
        if (Gid != 0)
        {
            GeneralLogic Gldata = Map.master.GetGeneralLogicDic.GetValueT(Gid);
            if (Gldata != null)
            {
                mSkillPoint = Gldata.skillPoints;
            }
        }
        if (IsSkillActive)
        {
            InitActiveSkill();
        }
        else
        {
            InitPassiveSkill();
        }

    }
    void InitActiveSkill()
    {
        CFG_Skill conf = Kernel<ConfigLoaderManager>.Instance().GetActiveSkillConfig(SkillTid);
        mHead.Init(conf.IconRes);
        if (IsShowLevel)
        {
            mLevel.gameObject.SetActive(true);
            // The hint needs enough points and an existing next level, for example 5 points
            // against a cost of 3 with a non-zero NextLevelID.
            mLevelUp.SetActive(mSkillPoint >= conf.LevelupSkillPoint && conf.NextLevelID != 0);
            mLv.text = conf.Level.ToString();
        }
        else
        {
            mLevel.gameObject.SetActive(false);
            mLevelUp.SetActive(false);
        }
    }

    void InitPassiveSkill()
    {
        CFG_PassiveSkill conf = Kernel<ConfigLoaderManager>.Instance().GetPassiveSkillConfig(SkillTid);
        mHead.Init(conf.IconRes);
        if (IsShowLevel)
        {
            mLevel.gameObject.SetActive(true);
            mLevelUp.SetActive(mSkillPoint >= conf.LevelupSkillPoint && conf.NextLevelID != 0);
            mLv.text = conf.Level.ToString();
        }
        else
        {
            mLevel.gameObject.SetActive(false);
            mLevelUp.SetActive(false);
        }
        if(Gid!=0)
        {
            GeneralLogic m_Data = Map.master.GetGeneralLogicDic.GetValueT(Gid);
            if(m_Data!=null)
            {
                // If this is the general's PassiveSkills2 entry, the icon turns gray and the hint
                // is hidden. SetMaterial must follow mHead.Init, which resets the material choice
                // to default.
                if(m_Data.PassiveSkills2.ID==SkillTid)
                {

                    mHead.SetMaterial(false);
                    mLevelUp.SetActive(false);
                }
            }
        }
    }

    public void SkillClick()
    {
        if (IntClickAction != null)
            IntClickAction(SkillTid, IsSkillActive,transform);
    }
}
