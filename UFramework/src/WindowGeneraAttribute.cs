/*
 * Shows a general's attribute rows, skill points, stars, job icon, model and name for one of three
 * ShowType cases, and completes a level-up choice with the server. Init reads a LevelUpChangeAttr,
 * a completion Action and a ShowType. It then looks the general up in
 * Map.master.GetGeneralLogicDic by data.fighterInstancedId. The two button handlers each send
 * SendFighter_LevelUp_Try_Result, guarded by IsClick so only one send happens after each Init.
 * LevelUpResult then applies the outcome to the general, passes leftover exp to WindowGetExp or
 * runs the completion Action, and closes the window and its model.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UFramework;
using DG.Tweening;

public class WindowGeneraAttribute : WindowBase
{
    public UIModel mModel;
    /// <summary>
    /// Rows are read by index. Row 0 is the level row. Rows 1 to 9 are HpMax, Power, Technique,
    /// Speed, Lucky, Garrison, MagicAgainest, Physical and MoveAbility, so the list needs at least
    /// ten entries.
    /// </summary>
    public List<AddAttribute> mlist;
    public IconHeadModel mJob;
    public GameObject[] Stars;
    public GameObject BoneObj;

    public Text OldSkillPoint;
    public Text NewSkillPoint;
    /// <summary>
    /// Set only when Init gets exactly three parameters; every later handler reads its
    /// fighterInstancedId and level.
    /// </summary>
    LevelUpChangeAttr data;
    /// <summary>
    /// Completion callback from the opener. CloseUI and LevelUpResult either call it and clear it,
    /// or LevelUpResult passes it on to WindowGetExp.
    /// </summary>
    Action endAction;
    public Text GenName;
    ShowType type;
    /// <summary>
    /// Reset to true by each Init and set to false once a button has sent the choice, so a second
    /// click sends nothing.
    /// </summary>
    bool IsClick = true;
    public override bool Init(params object[] parms)
    {
        base.Init(parms);
        IsClick = true;
        // With any other parameter count nothing below runs and Init still returns true, keeping
        // data, endAction and type from any earlier call.
        if (parms.Length == 3)
        {
            data = (LevelUpChangeAttr)parms[0];
            endAction = (Action)parms[1];
            type = (ShowType)parms[2];
            GeneralLogic generalLogic = Map.master.GetGeneralLogicDic.GetValueT(data.fighterInstancedId);
            if (generalLogic != null)
            {
                SetStar(generalLogic.GetConf().Star);
                mJob.Init(generalLogic.GetConf().GetJobResName( generalLogic.Attr.Grade));
            }
            if (generalLogic != null)
            {

                if (type == ShowType.UpLevel)
                {
                    // UpLevel: row 0 shows the next level, and each attribute row passes the
                    // current value first and data's increase second.
                    mlist[0].Init(generalLogic.Attr.Level + 1, 0);
                    mlist[1].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus, data.addHpMax);
                    mlist[2].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.PowerPlus, data.addPower);
                    mlist[3].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.TechniquePlus, data.addTechnique);
                    mlist[4].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.SpeedPlus, data.addSpeed);
                    mlist[5].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.LuckyPlus, data.addLucky);
                    mlist[6].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.GarrisonPlus, data.addGarrison);
                    mlist[7].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.MagicAgainestPlus, data.addMagicAgainest);
                    mlist[8].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.PhysicalPlus, data.addPhysical);
                    mlist[9].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.MoveAbilityPlus, data.addMoveAbility);
                    OldSkillPoint.text = generalLogic.skillPoints.ToString();
                    NewSkillPoint.text = (generalLogic.skillPoints + data.addSkillPoints).ToString();
                    BoneObj.SetActive(false);
                }
                else  if (type == ShowType.Advanced)
                {
                    // Advanced: the increase is subtracted from the current value, so the first
                    // argument is the value before it. For example, HpMaxPlus 120 with addHpMax 20
                    // passes 100 and 20.
                    mlist[0].Init(generalLogic.Attr.Level , 0);
                    mlist[1].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus - data.addHpMax, data.addHpMax);
                    mlist[2].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.PowerPlus - data.addPower, data.addPower);
                    mlist[3].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.TechniquePlus - data.addTechnique, data.addTechnique);
                    mlist[4].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.SpeedPlus - data.addSpeed, data.addSpeed);
                    mlist[5].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.LuckyPlus - data.addLucky, data.addLucky);
                    mlist[6].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.GarrisonPlus - data.addGarrison, data.addGarrison);
                    mlist[7].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.MagicAgainestPlus - data.addMagicAgainest, data.addMagicAgainest);
                    mlist[8].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.PhysicalPlus - data.addPhysical, data.addPhysical);
                    mlist[9].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.MoveAbilityPlus - data.addMoveAbility, data.addMoveAbility);
                    OldSkillPoint.text = generalLogic.skillPoints.ToString();
                    NewSkillPoint.text = (generalLogic.skillPoints + data.addSkillPoints).ToString();
                    BoneObj.SetActive(false);
                }
                else if (type == ShowType.TurnAround)
                {
                 
                    // TurnAround passes current values with a zero increase on every row; only the
                    // skill point pair uses data.
                    mlist[0].Init(generalLogic.Attr.Level , 0);
                    mlist[1].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus, 0);
                    mlist[2].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.PowerPlus, 0);
                    mlist[3].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.TechniquePlus, 0);
                    mlist[4].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.SpeedPlus, 0);
                    mlist[5].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.LuckyPlus, 0);
                    mlist[6].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.GarrisonPlus, 0);
                    mlist[7].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.MagicAgainestPlus, 0);
                    mlist[8].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.PhysicalPlus, 0);
                    mlist[9].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.MoveAbilityPlus, 0);
                    OldSkillPoint.text = generalLogic.skillPoints.ToString();
                    NewSkillPoint.text = (generalLogic.skillPoints + data.addSkillPoints).ToString();
                    BoneObj.SetActive(false);
                }
                // The model and name come from the general's config found by TempletID; when it is
                // null they are left unchanged.
                CFG_General info = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig( generalLogic.TempletID);

                if (info != null)
                {
                    
                    mModel.Init(gameObject.transform.localScale, info.GetResNameInWar(generalLogic.Attr.Grade), Helper.GetSkinName(generalLogic.ClothId, generalLogic.FaceId));
             
                    // A NameId of -1 shows Map.master.entityName instead of a language entry.
                    GenName.text = info.NameId == -1 ? Map.master.entityName : Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(info.NameId);
                }
            }
            else
            {
                MyDebug.LogError("打开武将属性面板 武将里面没有此Id的武将-->" + data.fighterInstancedId);
                return false;
            }
        }
        return true;
    }



    public void Update()
    {
    }
    public void CloseUI()
    {
   
        if (endAction != null)
        {
            endAction();
            endAction = null;
        }
        Kernel<UIManager>.Instance().CloseWindow(m_name, false);
        mModel.Close();
    }


    /// <summary>
    /// Sends the choice with false; this handler does not close the window.
    /// </summary>
    public void ScrapeBonesClick()
    {
        if (IsClick)
        {
        
            Kernel<NetworkManager>.Instance().SendFighter_LevelUp_Try_Result(data.fighterInstancedId, data.level, false);
            IsClick = false;
        }
    }
    /// <summary>
    /// For UpLevel the choice is sent with true and the window stays open. For Advanced and
    /// TurnAround the model and window close at once, without calling endAction.
    /// </summary>
    public void CloseClick()
    {
        if (IsClick)
        {
            if (type == ShowType.UpLevel)
            {
               

                Kernel<NetworkManager>.Instance().SendFighter_LevelUp_Try_Result(data.fighterInstancedId,data.level,true);
                IsClick = false;
            }
            else
            {
                mModel.Close();
                Kernel<UIManager>.Instance().CloseWindow(m_name, false);
            }
         
        }
    }

    /// <summary>
    /// An id that differs from the shown fighter's still runs endAction and closes the window and
    /// model before returning.
    /// </summary>
    public void LevelUpResult(ulong id,ushort Level,int exp)
    {
        if(id != data.fighterInstancedId)
        {
            MyDebug.LogError("两个Id不匹配");
            if (endAction != null)
            {
                endAction();
                endAction = null;
            }
            Kernel<UIManager>.Instance().CloseWindow(m_name, false);
            mModel.Close();
            return;
        }
            // A level exactly one above data.level applies data through ChangeUp, as with
            // data.level 10 and Level 11. Any other value, such as 10, resets the general's exp to
            // 0 instead.
            if (Level - data.level == 1)
            {
                // When the dictionary is null the update is skipped, and the method still goes on
                // to the exp step and closing.
                if (Map.master.GetGeneralLogicDic != null)
                {
                    Map.master.GetGeneralLogicDic.GetValueT(data.fighterInstancedId);
                    GeneralLogic generalLogic = Map.master.GetGeneralLogicDic.GetValueT(data.fighterInstancedId);
                    if (generalLogic != null)
                    {
                        generalLogic.ChangeUp(data);
                    }
                    else
                    {
                        MyDebug.LogError("获取经验的武将 武将里面没有此Id的武将-->" + data.fighterInstancedId);
                        return;
                    }
                }
            }
            else
            {
                if (Map.master.GetGeneralLogicDic != null)
                {
                    GeneralLogic generalLogic = Map.master.GetGeneralLogicDic.GetValueT(data.fighterInstancedId);
                    if (generalLogic != null)
                    {
                        generalLogic.SetExp(0);
                    }
                    else
                    {
                        MyDebug.LogError("获取经验的武将 武将里面没有此Id的武将-->" + data.fighterInstancedId);
                        return;
                    }
                }
            }

        MyDebug.Log("多余的经验 + " + exp);
        // Nonzero leftover exp opens WindowGetExp with the fighter id, the exp and endAction, and
        // endAction is not called here. With zero exp it is called directly and cleared.
        if (exp != 0)
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowGetExp", data.fighterInstancedId, exp, endAction);
        }
        else
        {
            if (endAction != null)
            {
                endAction();
                endAction = null;
            }
        }


        Kernel<UIManager>.Instance().CloseWindow(m_name, false);
        mModel.Close();
     
    }
    /// <summary>
    /// Activates each star whose index is below Count. With five stars, Count 3 shows indices 0 to
    /// 2. Count 0 or less hides all of them, and a Count above the length shows all.
    /// </summary>
    public void SetStar(int Count)
    {
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(i < Count);
        }
    }
}
