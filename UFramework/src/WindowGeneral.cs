/*
 * Shows the player's generals in one of two pooled lists, a detailed one and a simple one, sorted
 * by the chosen sort type. It lets one general be selected to show its stats, its model and its
 * job icon. Init creates the currency title, builds the list when nothing is chosen, and hooks
 * UpdateAttr to general change events and the title to currency refreshes; AfterExit removes those
 * hooks and clears ChooseId. Selecting a general goes through ChooseClick, then UpdateAttr, then
 * ShowOperationButton, while Update finishes spawning the job icon once its load completes. The
 * level, grade and trans buttons check local resources before sending a network request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UFramework;
using UnityEngine;
using UnityEngine.UI;
using UiExtComponent;

public class WindowGeneral : WindowBase
{
    public CurrencyTitle title;
    public Transform CurrencyParent;

    // 武将详细显示
    public DetailedGeneralIcon mDetailedGeneralIcon;
    public BaseButtonGroup mDetailedGeneralIconParent;

    // 武将简单说显示
    public GeneralHead mGeneralHead;
    public BaseButtonGroup mGeneralHeadParent;

    public Text GeneralName;
    public List<Text> mlistAttribute;
    public Text Lv;
    public Text Exp;
    public Text UpgradeExp;
    public Text FigherGradeLevelText;
    public Text MetempsychosisText;
    public Transform JobIconParent;

    public GameObject DetailedButton;
    public GameObject SimplicityButton;

    public Image ExpImage;

    public UIModel mModel;

    /// <summary>
    /// ShowList builds nothing unless this is true, and nothing in this class changes it.
    /// </summary>
    private bool IsShowGeneral = true; // 是默认显示武将

    /// <summary>
    /// Item pools for the two list views: items are reused by index on each rebuild, and extra ones
    /// are only deactivated, so each list only grows.
    /// </summary>
    private List<DetailedGeneralIcon> ObjList = new List<DetailedGeneralIcon>();
    private List<GeneralHead> ObjHeadList = new List<GeneralHead>();
    private CurrencyTitle TitleObj;
 
    /// <summary>
    /// JobIcon is the spawned icon instance, JobIconLoader the load still pending for Update, and
    /// JobIconName the resource last requested, used to skip reloading the same icon.
    /// </summary>
    private GameObject JobIcon;
    private PoolResLoadOperation JobIconLoader;
    private string JobIconName = string.Empty;
    /// <summary>
    /// Level thresholds read from config in Init; ShowOperationButton compares the selected
    /// general's level against them.
    /// </summary>
    private int FigherGradeLevel;
    private int MetempsychosisLevel;
    private bool IsShowDetailed = true; // 默认显示详细界面
    /// <summary>
    /// Passed to every list item's Init, and when false ShowOperationButton hides all three
    /// operation buttons.
    /// </summary>
    private bool IsGeneral = true; // 默认武将界面

    // 操作按钮
    public GameObject[] OperationButton;
    public GameObject ShowtypeObj;
    public GameObject[] ShowGeneralObj;
    /// <summary>
    /// Cast to Status.Generalsort in GetSortList; a value matching none of its three cases makes
    /// that method return null.
    /// </summary>
    private int showtypes = 0; // 排序类型

    /// <summary>
    /// The scroll views that hold the two item parents, found in Init; InitBigList and InitList
    /// switch them so only one is visible.
    /// </summary>
    private GameObject DetailedExtScrollView;
    private GameObject ExtScrollView;

    private Master mMaster
    {
        get { return Map.master; }
    }

    /// <summary>
    /// Zero means no general is selected. ChooseClick sets it and AfterExit resets it, so reopening
    /// the window rebuilds the list in Init.
    /// </summary>
    public ulong ChooseId { get; private set; }

    public override bool Init(params object[] parms)
    {
        base.Init(parms);
        FigherGradeLevel = Kernel<ConfigLoaderManager>.Instance().GetGradeLevel();
        MetempsychosisLevel = Kernel<ConfigLoaderManager>.Instance().GetTransformLevel();

        // Walks two levels up from each item parent to reach its scroll view object.
        DetailedExtScrollView = mDetailedGeneralIconParent.transform.parent.parent.gameObject;
        ExtScrollView = mGeneralHeadParent.transform.parent.parent.gameObject;

        // The title survives between openings, so it is instantiated once under CurrencyParent and
        // only refreshed on later Init calls.
        if (TitleObj == null)
        {
            var t = Instantiate(title.gameObject, CurrencyParent);
            t.transform.localPosition = Vector3.zero;
            TitleObj = t.GetComponent<CurrencyTitle>();
        }
        if (TitleObj != null)
        {
            TitleObj.UpdateSelf();
        }

        if (ChooseId == 0)
        {
            ShowList();
        }

        //挑选武将更新数据
        var list = mMaster.GetGeneralLogicDic.GetSortList();
        // Subscribes a general only while its index is at most ObjList.Count. For example, with 5
        // generals and 3 pooled detailed items, indices 0 to 3 are hooked; if only the simple list
        // was built, ObjList is empty and only index 0 is hooked.
        for (int i = 0; i < list.Count; i++)
        {
            if (i <= ObjList.Count)
            {
                list[i].ChangeGeneralAction += UpdateAttr;
            }
        }
        // The same method-group delegate is removed in AfterExit, which works because delegates on
        // the same target and method compare equal.
        mMaster.GetCurrency.RefreshAction += TitleObj.UpdateSelf;

        return true;
    }

    public override void AfterExit()
    {
        ChooseId = 0;
        var list = mMaster.GetGeneralLogicDic.GetSortList();
        // Uses the same index condition as Init, but ObjList may have grown since then; removing a
        // handler that was never added is a no-op for C# events.
        for (int i = 0; i < list.Count; i++)
        {
            if (i <= ObjList.Count)
            {
                 list[i].ChangeGeneralAction -= UpdateAttr;
            }
        }
        mMaster.GetCurrency.RefreshAction -= TitleObj.UpdateSelf;
        base.AfterExit();
    }


    /// <summary>
    /// Switches between the detailed and simple list, rebuilding only when the mode actually
    /// changes.
    /// </summary>
    public void ShowDetailedClick(bool bo)
    {
        if (IsShowDetailed != bo)
        {
            IsShowDetailed = bo;
            ShowList();
        }
    }

    public void LevelUpClick()
    {
        GeneralLogic general = Map.master.GetGeneralLogicDic.GetValueT(ChooseId);
        if (general == null)
        {
            MyDebug.LogError("武将里面没有此Id的武将-->" + ChooseId);
            return;
        }
        var levelConf = Kernel<ConfigLoaderManager>.Instance().GetLevelUpGeneral(general.Attr.Level);
        if (levelConf == null)
        {
            MyDebug.LogError("英雄等级超出限制+" + general.Attr.Level);
            return;
        }
        // Compares the experience still missing against the jade currency. For example, needing
        // 1000 with 600 held leaves 400 to cover; with 300 jade the method only logs a warning.
        if ((levelConf.GeneralLevelUpExp - general.Attr.Exp) > mMaster.GetCurrency.m_SpiritOfJade)
        {
            MyDebug.LogWarning("经验不足 不可以升级");
            return;
        }
        // The client only sends the request here; the level itself is not changed locally.
        Kernel<NetworkManager>.Instance().Send_Fighter_LevelUp(ChooseId);
    }

    public void GradeUpClick()
    {
        GeneralLogic general = Map.master.GetGeneralLogicDic.GetValueT(ChooseId);
        if (general != null)
        {
            var general1 = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(general.TempletID);
            if (general1 != null)
            {
                // The count of the general's own item must reach the config count for its current
                // trans level, or a one-button prompt opens instead of the request.
                int count = mMaster.GetPackage.GetItemCount(general1.GeneralItemId);
                if (count < general1.GetGradeCount(general.Attr.Translevel))
                {
                    Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", new object[] { TipType.TipType_OneButton,
                        Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400037), null, null });
                    return;
                }
                Kernel<NetworkManager>.Instance().Send_Fighter_Grade_Level(ChooseId);
            }
        }
    }

    public void TransUpClick()
    {
        GeneralLogic general = Map.master.GetGeneralLogicDic.GetValueT(ChooseId);
        if (general != null)
        {
            var general1 = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(general.TempletID);
            if (general1 != null)
            {
                int count = mMaster.GetPackage.GetItemCount(general1.GeneralItemId);
                // Same item as grade up, but the required count comes from GetMetempsychosisCount
                // for the trans level.
                if (count < general1.GetMetempsychosisCount(general.Attr.Translevel))
                {
                    Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", new object[] { TipType.TipType_OneButton,
                        Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400037), null, null });
                    return;
                }
                Kernel<NetworkManager>.Instance().Send_Fighter_Trans_Level(ChooseId);
            }
        }
    }

    public void CloseClick()
    {
        // Opens WindowGate with no parameters.
        Kernel<UIManager>.Instance().OpenWindow("WindowGate", new object[0]);
    }

    /// <summary>
    /// Stores the sort type and rebuilds only on a change, so GetSortList reorders by the new key.
    /// </summary>
    public void SwapShowtype(int typeid)
    {
        if (showtypes != typeid)
        {
            showtypes = typeid;
            ShowList();
        }
    }

    public void OpenShowtypeClick()
    {
        ShowtypeObj.SetActive(true);
    }

    public void CloseShowtypeClick()
    {
        ShowtypeObj.SetActive(false);
    }

    /// <summary>
    /// Unlike the other toggles, this always rebuilds, even if the value is unchanged, and flips
    /// the two indicator objects to opposite states.
    /// </summary>
    public void SwapShowGeneral(bool Show)
    {
        IsGeneral = Show;
        ShowGeneralObj[0].SetActive(IsGeneral);
        ShowGeneralObj[1].SetActive(!IsGeneral);
        ShowList();
    }

    /// <summary>
    /// Forces the experience text to 100 and tweens the bar to full over 0.3 seconds, then opens
    /// the attribute window with the level-up data once the tween completes.
    /// </summary>
    public void TryLevelShowAnimation(LevelUpChangeAttr data)
    {
        Exp.text = "100";
        DOTween.To(() => ExpImage.fillAmount, x =>
        {
            ExpImage.fillAmount = x;
        }, 1, 0.3f).onComplete = () =>
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowGeneraAttribute", new object[] { data, null, 0 });
        };
    }

    /// <summary>
    /// Hides the button for the current mode and shows the one that switches to the other mode.
    /// </summary>
    private void ShowList()
    {
        if (IsShowGeneral)
        {
            if (IsShowDetailed)
            {
                InitBigList();
                DetailedButton.SetActive(false);
                SimplicityButton.SetActive(true);
            }
            else
            {
                InitList();
                DetailedButton.SetActive(true);
                SimplicityButton.SetActive(false);
            }
        }
    }



    /// <summary>
    /// 详细界面显示武将
    /// </summary>
    private void InitBigList()
    {
        // Clears every button's selected state before items are reassigned, so the highlight can
        // be set again at the end.
        var groups = mDetailedGeneralIconParent.GetComponent<BaseButtonGroup>();
        groups.SetAllMemberOff();

        int tempPos = 0;
        ExtScrollView.gameObject.SetActive(false);
        DetailedExtScrollView.gameObject.SetActive(true);
        // Both later lines index this list with tempPos, so the rebuild needs at least one general
        // and a sort type GetSortList handles.
        List<GeneralLogic> generalList = GetSortList();
        int x = 0;
        for (; x < generalList.Count; x++)
        {
            // A new item is created only when the pool is shorter than the list; otherwise an
            // existing item is reactivated and re-initialised with a new id.
            if (ObjList.Count <= x)
            {
                GameObject res = Instantiate(mDetailedGeneralIcon.gameObject, mDetailedGeneralIconParent.transform);
                DetailedGeneralIcon GeneralObj = res.GetComponent<DetailedGeneralIcon>();
                if (GeneralObj != null)
                {
                    GeneralObj.gameObject.SetActive(true);
                    GeneralObj.ClickAction = ChooseClick;
                    GeneralObj.Init(generalList[x].instanceId, IsGeneral);
                    GeneralObj.GetComponent<BaseButton>().group = groups;
                    ObjList.Add(GeneralObj);
                }
            }
            else
            {
                ObjList[x].gameObject.SetActive(true);
                ObjList[x].Init(generalList[x].instanceId, IsGeneral);
            }

            // Tracks where the current selection lands after sorting. tempPos stays 0 if it is not
            // found, so the first general becomes selected.
            if (ChooseId == generalList[x].instanceId)
            {
                tempPos = x;
            }
        }
        // Continues from the list length and hides any pooled items beyond it.
        for (; x < ObjList.Count; x++)
        {
            ObjList[x].gameObject.SetActive(false);
        }
        // Reselects the tracked general, which refreshes the details, then highlights its item in
        // the button group.
        ChooseClick(generalList[tempPos].instanceId);
        mDetailedGeneralIconParent.SetTargetOn(ObjList[tempPos].GetComponent<BaseButton>());
    }

    /// <summary>
    /// 简单界面显示武将
    /// </summary>
    private void InitList()
    {
        // Same steps as InitBigList, but for the simple head items and the other scroll view.
        var groups = mGeneralHeadParent.GetComponent<BaseButtonGroup>();
        groups.SetAllMemberOff();

        int tempPos = 0;
        ExtScrollView.gameObject.SetActive(true);
        DetailedExtScrollView.gameObject.SetActive(false);
        List<GeneralLogic> generalList = GetSortList();
        int x = 0;
        for (; x < generalList.Count; x++)
        {
            if (ObjHeadList.Count <= x)
            {
                GameObject res = Instantiate(mGeneralHead.gameObject, mGeneralHeadParent.transform);
                GeneralHead GeneralObj = res.GetComponent<GeneralHead>();
                if (GeneralObj != null)
                {
                    GeneralObj.gameObject.SetActive(true);
                    GeneralObj.ClickAction = ChooseClick;
                    GeneralObj.Init(generalList[x].instanceId, IsGeneral);
                    GeneralObj.GetComponent<BaseButton>().group = groups;
                    ObjHeadList.Add(GeneralObj);
                }
            }
            else
            {
                ObjHeadList[x].gameObject.SetActive(true);
                ObjHeadList[x].Init(generalList[x].instanceId, IsGeneral);
            }

            if (ChooseId == generalList[x].instanceId)
            {
                tempPos = x;
            }
        }
        for (; x < ObjHeadList.Count; x++)
        {
            ObjHeadList[x].gameObject.SetActive(false);
        }
        ChooseClick(generalList[tempPos].instanceId);
        mGeneralHeadParent.SetTargetOn(ObjHeadList[tempPos].GetComponent<BaseButton>());
    }

    /// <summary>
    /// 挑选武将
    /// </summary>
    /// <param name="id"></param>
    private void ChooseClick(ulong id)
    {
        // The model and job icon are reloaded only when the id changes, but UpdateAttr still runs
        // on a repeat click so the details refresh.
        if (ChooseId != id)
        {
            ChooseId = id;
            GeneralLogic general = Map.master.GetGeneralLogicDic.GetValueT(ChooseId);
            if (general != null)
            {
                var csfConfig = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(general.TempletID);
                // The icon resource depends on the general's grade. A new load starts only if its
                // name differs from the last one, and the old icon is returned to the pool; Update
                // spawns the new one.
                if (csfConfig != null && !JobIconName.Equals(csfConfig.GetJobResName(general.Attr.Grade)))
                {
                    JobIconName = csfConfig.GetJobResName(general.Attr.Grade);
                    JobIconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(JobIconName);
                    if (JobIcon != null)
                    {
                        Kernel<MapPool>.Instance().DespawnObj(JobIcon.transform);
                        JobIcon = null;
                    }
                }
                if (csfConfig != null)
                {
                    string resName = csfConfig.GetResNameInWar(general.Attr.Grade);
                    // Only the player's own general is built with the skin made from the player's
                    // cloth and face ids.
                    if (ChooseId == Map.master.GeneralId)
                    {
                        mModel.Init(transform.localScale, resName, Helper.GetSkinName(Map.master.m_ClothId, Map.master.m_FaceId));
                    }
                    else
                    {
                        mModel.Init(transform.localScale, resName);
                    }
                }
                
            }
            else
            {
                MyDebug.LogError("武将里面没有此Id的武将-->" + ChooseId);
                // Returns before UpdateAttr, leaving the panel showing the previous data.
                return;
            }
        }
        UpdateAttr();
    }

    /// <summary>
    /// 更新武将属性 等
    /// </summary>
    private void UpdateAttr()
    {
        GeneralLogic general = Map.master.GetGeneralLogicDic.GetValueT(ChooseId);
        if (general == null)
        {
            MyDebug.LogError("武将里面没有此Id的武将-->" + ChooseId);
            return;
        }
        //刷新基本属性
        var general1 = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(general.TempletID);
        if (general1 != null)
        {
            // A NameId of -1 makes the panel show the player's entity name instead of a language
            // string.
            GeneralName.text = general1.NameId == -1 ? Map.master.entityName : Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(general1.NameId);
        }
        var levelConf = Kernel<ConfigLoaderManager>.Instance().GetLevelUpGeneral(general.Attr.Level);
        if (levelConf == null)
        {
            MyDebug.LogError("英雄等级超出限制+" + general.Attr.Level);
            return;
        }
        Lv.text = general.Attr.Level.ToString();
        // Progress shown as a truncated percent: 250 out of 1000 experience gives text 25 and fill
        // 0.25. A zero requirement would divide by zero, so it shows a language text and a full
        // bar instead.
        if (levelConf.GeneralLevelUpExp != 0)
        {
            Exp.text = ((int)(((float)general.Attr.Exp / (float)levelConf.GeneralLevelUpExp) * 100)).ToString();
            ExpImage.fillAmount = ((float)general.Attr.Exp / (float)levelConf.GeneralLevelUpExp);
        }
        else
        {
            Exp.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11100002);
            ExpImage.fillAmount = 1;
        }
        // mlistAttribute needs at least nine entries, filled in this fixed order of bonus
        // attributes.
        mlistAttribute[0].text = general.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus.ToString();
        mlistAttribute[1].text = general.Attr.mOfficerAttrs.mBasicsAttr.PowerPlus.ToString();
        mlistAttribute[2].text = general.Attr.mOfficerAttrs.mBasicsAttr.TechniquePlus.ToString();
        mlistAttribute[3].text = general.Attr.mOfficerAttrs.mBasicsAttr.SpeedPlus.ToString();
        mlistAttribute[4].text = general.Attr.mOfficerAttrs.mBasicsAttr.LuckyPlus.ToString();
        mlistAttribute[5].text = general.Attr.mOfficerAttrs.mBasicsAttr.GarrisonPlus.ToString();
        mlistAttribute[6].text = general.Attr.mOfficerAttrs.mBasicsAttr.MagicAgainestPlus.ToString();
        mlistAttribute[7].text = general.Attr.mOfficerAttrs.mBasicsAttr.PhysicalPlus.ToString();
        mlistAttribute[8].text = general.Attr.mOfficerAttrs.mBasicsAttr.MoveAbilityPlus.ToString();
        
        UpgradeExp.text = (levelConf.GeneralLevelUpExp - general.Attr.Exp).ToString();
        // Both cost texts read "item name*count", using the general's own item and counts from its
        // current trans level.
        FigherGradeLevelText.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(Kernel<ConfigLoaderManager>.Instance().GetItemConfig(general1.GeneralItemId).NameId) + "*" +
            general1.GetGradeCount(general.Attr.Translevel).ToString();
        MetempsychosisText.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(Kernel<ConfigLoaderManager>.Instance().GetItemConfig(general1.GeneralItemId).NameId) + "*" +
            general1.GetMetempsychosisCount(general.Attr.Translevel).ToString();
        ShowOperationButton();
    }

    private void Update()
    {
        // Polled every frame. The loader is cleared before spawning, so each finished load spawns
        // at most one icon.
        if (JobIconLoader != null && JobIconLoader.IsDone())
        {
            JobIconLoader = null;

            Transform trans = Kernel<MapPool>.Instance().SpawnObj(JobIconName, JobIconParent);
            if (trans != null)
            {
                JobIcon = trans.gameObject;
                // Resets the pooled transform so the icon sits exactly on JobIconParent.
                JobIcon.transform.localPosition = Vector3.zero;
                JobIcon.transform.localScale = new Vector3(1f, 1f, 1f);
                JobIcon.transform.localRotation = Quaternion.identity;
            }
        }
    }

    /// <summary>
    /// 界面上的规定操作
    /// </summary>
    private void ShowOperationButton()
    {
        // At most one of the three buttons is shown. With IsGeneral true and nothing selected,
        // they are left as they were.
        if (!IsGeneral)
        {
            OperationButton[0].SetActive(false);
            OperationButton[1].SetActive(false);
            OperationButton[2].SetActive(false);
        }
        else
        {
            if (ChooseId != 0)
            {
                GeneralLogic general = mMaster.GetGeneralLogicDic.GetValueT(ChooseId);
                if (general == null)
                {
                    MyDebug.LogError("所选择的武将Id在武将里面不存在---》" + ChooseId);
                    return;
                }
                OperationButton[0].SetActive(false);
                OperationButton[1].SetActive(false);
                OperationButton[2].SetActive(false);
                // Checks run in order: grade up needs the grade level and Grade 1, then trans up
                // needs the trans level, and otherwise level up shows. For example, with a grade
                // level of 30, a level-30 general of Grade 2 skips grade up.
                if (general.Attr.Level == FigherGradeLevel && general.Attr.Grade == 1)
                {
                    OperationButton[1].SetActive(true);
                }
                else if (general.Attr.Level == MetempsychosisLevel)
                {
                    OperationButton[2].SetActive(true);
                }
                else
                {
                    OperationButton[0].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 获取排序列表
    /// </summary>
    private List<GeneralLogic> GetSortList()
    {
        // OrderBy is stable and returns a new list, so generals with equal keys keep the order
        // given by the dictionary's sorted list.
        var list = mMaster.GetGeneralLogicDic.GetSortList();
        switch ((Status.Generalsort)showtypes)
        {
            case Status.Generalsort.Bug_Back:
                return list.OrderBy(s => s.Index).ToList();
            case Status.Generalsort.TransLevel_Earlier:
                return list.OrderBy(s => s.Attr.Translevel).ToList();
            case Status.Generalsort.Profession_Earlier:
                // Looks up each general's config to sort by job type.
                return list.OrderBy(s => s.GetConf().JobType).ToList();
        }
        return null;
    }
}
