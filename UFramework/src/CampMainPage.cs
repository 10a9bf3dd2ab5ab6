/*
 * Drives the camp window's main page, which shows the player's own camp. It displays name, level,
 * icon, per-resource harvest amounts with progress bars, amounts lost to raids, a countdown until
 * the camp is full, the harvest, strike camp and upgrade buttons, the recruited generals and a
 * new-report flag. Enter subscribes UpdateMasterCampInfo to the master's camp info updates and
 * CampBattleReportSync to pushed reports, then refreshes both the camp panel and the generals;
 * Exit unsubscribes. Between updates, Update rewrites only the countdown each frame. Each method
 * reads the campsite config for the current camp level and returns early when the master, its camp
 * info or that config is missing.
 */
using System;
using System.Collections.Generic;
using UFramework;
using UiExtComponent;
using UnityEngine;
using UnityEngine.UI;

//营地主界面
public class CampMainPage : CampSubPage
{
    /// <summary>
    /// Shared by all instances; the new-report flag is shown whenever this differs from the camp
    /// info's ReportCnt.
    /// </summary>
    public static short sReadedReportCnt = 0;

    //当前扎营状态
    public Text NameText;
    public Text LevelText;
    public IconHeadModel CampIcon;

    public List<Text> HarvestTextList;
    public List<Image> HarvestProgressList;

    public List<Text> RobTextList;
    public List<Image> RobProgressList;

    public Text HarvestTimerText;

    public BaseButton GetResourceBtn;
    public BaseButton StrikeCampBtn;

    public GameObject GotResourceRoot;
    public GameObject GotResourceTimerRoot;
    public Text TimerText;

    //下方招兵状态
    public Text GeneralCntText;
    public UnityEngine.Object CampGeneralHeadPfb;
    public GameObject NewBattleReportFlag;

    public Transform GeneralHeadContainer;
    public BaseButton UpgradeBtn;

    public List<GeneralHead> _generalHeads = new List<GeneralHead>();

    public void OnClickGain()
    {
        Master master = Map.master;
        if (master == null || master.CampInfo == null)
        {
            return;
        }

        CFG_Campsite campsiteCfg = Kernel<ConfigLoaderManager>.Instance().GetCampsiteConfig(master.CampInfo.CampLv);
        if (campsiteCfg == null)
        {
            return;
        }

        //条件1: 是否当天领取过
        bool everGot = master.CampInfo.RecvYMD == Utility.GetCustomTimeValue();

        //条件2: 时间是否足够
        bool enough = !everGot && master.CampInfo.CampSecTimer >= campsiteCfg.Time;

        // Harvest needs two things: RecvYMD must not match Utility.GetCustomTimeValue(), and
        // CampSecTimer must have reached the config Time. It sends the same strike camping request
        // as OnClickStrikeCamp, and WindowCamp closes itself when that request succeeds.
        if (enough)
        {
            var networkMgr = Kernel<NetworkManager>.Instance();
            if (networkMgr != null)
            {
                networkMgr.SendStrikeCampingReq();
            }
        }
        else
        {
            MyDebug.LogError("不能收获, 必须满足:1当日还未收获; 2扎营时间足够");
            return;
        }
    }

    public void OnClickUpgrade()
    {
        Master master = Map.master;
        if (master == null || master.CampInfo == null)
        {
            return;
        }

        CFG_Campsite campsiteCfg = Kernel<ConfigLoaderManager>.Instance().GetCampsiteConfig(master.CampInfo.CampLv);
        if (campsiteCfg == null)
        {
            return;
        }

        // An empty UpgradeCost marks the top level, so the upgrade page is not opened there;
        // UpdateMasterCampInfo disables the button in the same case.
        if (campsiteCfg.UpgradeCost.Count == 0)
        {
            return;
        }

        if (_windowCamp != null)
        {
            _windowCamp.SwitchSubPage(WindowCamp.eSubPage.UPGRAGE);
        }
    }

    public void OnClickStrikeCamp()
    {
        Master master = Map.master;
        if (master == null || master.CampInfo == null)
        {
            return;
        }

        var networkMgr = Kernel<NetworkManager>.Instance();
        if (networkMgr != null)
        {
            networkMgr.SendStrikeCampingReq();
        }
    }

    public void OnClickBattleReport()
    {
        // Hiding the flag here lasts only until the next camp info refresh recomputes it from
        // sReadedReportCnt.
        if (NewBattleReportFlag != null)
        {
            NewBattleReportFlag.SetActive(false);
        }

        if (_windowCamp != null)
        {
            _windowCamp.SwitchSubPage(WindowCamp.eSubPage.BATTLEREPORT);
        }
    }

    void UpdateMasterCampInfo()
    {
        Master master = Map.master;
        if (master == null || master.CampInfo == null)
        {
            return;
        }

        var configMgr = Kernel<ConfigLoaderManager>.Instance();

        if (NameText != null)
        {
            NameText.text = string.Format(configMgr.GetLanguageConfig(11400025), master.entityName);
        }

        if (LevelText != null)
        {
            LevelText.text = master.CampInfo.CampLv.ToString();
        }

        CFG_Campsite campsiteCfg = configMgr.GetCampsiteConfig(master.CampInfo.CampLv);
        if (campsiteCfg == null)
        {
            return;
        }

        if (CampIcon != null)
        {
            CampIcon.Init(campsiteCfg.UIResName);
        }

        // Indexes MakeRes and LostResources for every slot up to MAX_CAMPSITERESOURCES, so both
        // must hold at least that many entries. The UI lists may be shorter and are
        // bounds-checked.
        for (int i = 0; i < StringLeng.MAX_CAMPSITERESOURCES; i++)
        {
            int makeV = campsiteCfg.MakeRes[i].Cv;
            int lostV = master.CampInfo.LostResources[i];
            if (i < HarvestTextList.Count && HarvestTextList[i] != null)
            {
                Text makeLabel = HarvestTextList[i];
                makeLabel.text = makeV.ToString();
            }

            if (i < HarvestProgressList.Count && HarvestProgressList[i] != null)
            {
                Image makeProgress = HarvestProgressList[i];
                //若今日已领取资源
                if (master.CampInfo.RecvYMD == Utility.GetCustomTimeValue())
                {
                    makeProgress.fillAmount = 0;
                }
                //若已扎满资源数量
                else if (master.CampInfo.CampSecTimer >= campsiteCfg.Time)
                {
                    makeProgress.fillAmount = 1;
                }
                else
                {
                    // Before the camp is full, the bar is the elapsed fraction times the share not
                    // lost. Example: Time 3600, CampSecTimer 1800, makeV 100 and lostV 20 give 0.5
                    // × 80/100 = 0.4.
                    float remainTimer = master.CampInfo.CampSecTimer == 0 ? 0 : (float) master.CampInfo.CampSecTimer / campsiteCfg.Time;
                    int leftCnt = makeV - lostV;
                    float leftPercent = remainTimer * (makeV == 0 ? 0 : (float) leftCnt / makeV);
                    makeProgress.fillAmount = leftPercent;
                }
            }

            if (i < RobTextList.Count && RobTextList[i] != null)
            {
                Text lostLabel = RobTextList[i];
                // A lost amount shows as a negative number, such as "-20"; the label is empty when
                // nothing was lost.
                if (lostV > 0)
                {
                    lostLabel.text = string.Format("-{0}", lostV);
                }
                else
                {
                    lostLabel.text = string.Empty;
                }
            }

            if (i < RobProgressList.Count && RobProgressList[i] != null)
            {
                Image lostProgress = RobProgressList[i];
                // Fraction of production lost: 20 of 100 fills 0.2, and zero production fills 0.
                lostProgress.fillAmount = makeV == 0 ? 0 : (float) (lostV) / makeV;
            }
        }

        bool hasGot = master.CampInfo.RecvYMD == Utility.GetCustomTimeValue();
        if (GotResourceRoot != null)
        {
            GotResourceRoot.SetActive(hasGot);
        }

        if (GotResourceTimerRoot != null)
        {
            GotResourceTimerRoot.SetActive(!hasGot);
        }

        if (TimerText != null && !hasGot)
        {
            if (master.CampInfo.CampSecTimer >= campsiteCfg.Time)
            {
                TimerText.text = "00:00:00";
            }
            else
            {
                // The remaining seconds become the ticks of a DateTime so they can be formatted as
                // HH:mm:ss.
                TimerText.text = new System.DateTime(System.TimeSpan.FromSeconds((int) (campsiteCfg.Time - master.CampInfo.CampSecTimer)).Ticks).ToString("HH:mm:ss");
            }
        }

        // full means the camp can be harvested now; only in that state does the harvest button
        // replace the strike camp button.
        bool full = !hasGot && master.CampInfo.CampSecTimer >= campsiteCfg.Time;
        if (StrikeCampBtn != null)
        {
            StrikeCampBtn.gameObject.SetActive(!full);
        }

        if (GetResourceBtn != null)
        {
            GetResourceBtn.gameObject.SetActive(full);
        }

        if (UpgradeBtn != null)
        {
            // With no upgrade cost the camp is at the top level, so the button is disabled and
            // labelled as full.
            UpgradeBtn.state = campsiteCfg.UpgradeCost.Count == 0 ? ButtonStateType.Disabled : ButtonStateType.Normal;
            var upgradeLabel = UpgradeBtn.GetComponentInChildren<Text>();
            if (upgradeLabel != null)
            {
                if (campsiteCfg.UpgradeCost.Count == 0)
                {
                    upgradeLabel.text = "等级已满";
                }
                else
                {
                    upgradeLabel.text = "升级";
                }
            }
        }

        if (NewBattleReportFlag != null)
        {
            NewBattleReportFlag.SetActive(sReadedReportCnt != master.CampInfo.ReportCnt);
        }
    }

    void UpdateGeneral()
    {
        Master master = Map.master;
        if (master == null || master.CampInfo == null)
        {
            return;
        }

        CFG_Campsite campsiteCfg = Kernel<ConfigLoaderManager>.Instance().GetCampsiteConfig(master.CampInfo.CampLv);
        if (campsiteCfg == null)
        {
            return;
        }

        // Shows at most FigtherNum generals from the sorted list. For example, FigtherNum 5 with 8
        // generals shows the first 5 and "5/5", while 3 generals show "3/5".
        int maxCnt = campsiteCfg.FigtherNum;
        List<GeneralLogic> generalList = Map.master.GetGeneralLogicDic.GetSortList();
        int curCnt = Mathf.Min(maxCnt, generalList.Count);

        if (GeneralCntText != null)
        {
            GeneralCntText.text = string.Format("{0}/{1}", curCnt, maxCnt);
        }

        List<GeneralLogic> curGeneralList = new List<GeneralLogic>();
        for (int i = 0; i < curCnt; i++)
        {
            curGeneralList.Add(generalList[i]);
        }

        int headIndex = 0;
        // Existing heads are re-bound by index, surplus heads are destroyed, and null entries are
        // dropped without advancing headIndex.
        while (headIndex < _generalHeads.Count)
        {
            var head = _generalHeads[headIndex];
            if (head != null)
            {
                if (headIndex < curGeneralList.Count)
                {
                    head.Init(curGeneralList[headIndex].instanceId, true);
                    var btn = head.GetComponent<BaseButton>();
                    if (btn != null)
                    {
                        // Disabling the head buttons keeps the heads display only.
                        btn.state = ButtonStateType.Disabled;
                    }

                    ++headIndex;
                }
                else
                {
                    DestroyImmediate(head.gameObject);
                    _generalHeads.RemoveAt(headIndex);
                }
            }
            else
            {
                _generalHeads.RemoveAt(headIndex);
            }
        }

        for (int i = _generalHeads.Count; i < curGeneralList.Count; i++)
        {
            if (CampGeneralHeadPfb != null)
            {
                var tempObj = Instantiate(CampGeneralHeadPfb) as GameObject;
                var generalComp = tempObj.GetComponent<GeneralHead>();
                if (generalComp != null)
                {
                    generalComp.Init(curGeneralList[i].instanceId, true);
                    var btn = generalComp.GetComponent<BaseButton>();
                    if (btn != null)
                    {
                        btn.state = ButtonStateType.Disabled;
                    }

                    // Parented only after Init; an instance without a GeneralHead is destroyed
                    // instead of being left in the container.
                    tempObj.transform.SetParent(GeneralHeadContainer);
                    _generalHeads.Add(generalComp);
                }
                else
                {
                    DestroyImmediate(tempObj);
                }
            }
        }
    }

    public override void Enter()
    {
        base.Enter();

        Master master = Map.master;
        if (master != null)
        {
            master.OnMasterCampInfoUpdate += UpdateMasterCampInfo;
        }

        NetworkManager networkMgr = Kernel<NetworkManager>.Instance();
        if (networkMgr != null)
        {
            // The handler only raises the new-report flag and ignores the report's contents.
            networkMgr.OnCampBattleReportSync += CampBattleReportSync;
        }

        UpdateMasterCampInfo();
        UpdateGeneral();
    }

    public override void Exit()
    {
        base.Exit();

        Master master = Map.master;
        if (master != null)
        {
            master.OnMasterCampInfoUpdate -= UpdateMasterCampInfo;
        }

        NetworkManager networkMgr = Kernel<NetworkManager>.Instance();
        if (networkMgr != null)
        {
            networkMgr.OnCampBattleReportSync -= CampBattleReportSync;
        }
    }

    void CampBattleReportSync(CampBattleReport newReport)
    {
        if (NewBattleReportFlag != null)
        {
            NewBattleReportFlag.SetActive(true);
        }
    }

    void Update()
    {
        Master master = Map.master;
        if (master == null || master.CampInfo == null)
        {
            return;
        }

        // Runs every frame while the page is active and repeats the config lookup, so the
        // countdown tracks CampSecTimer between camp info updates.
        CFG_Campsite campsiteCfg = Kernel<ConfigLoaderManager>.Instance().GetCampsiteConfig(master.CampInfo.CampLv);
        if (campsiteCfg == null)
        {
            return;
        }

        //条件1: 是否当天领取过
        bool everGot = master.CampInfo.RecvYMD == Utility.GetCustomTimeValue();
        if (TimerText != null && !everGot)
        {
            if (master.CampInfo.CampSecTimer >= campsiteCfg.Time)
            {
                TimerText.text = "00:00:00";
            }
            else
            {
                // Splits the remaining seconds by integer division: 3725 seconds gives 1 hour, 2
                // minutes and 5 seconds, shown as "01:02:05". Hours are not wrapped, so 90000
                // seconds shows "25:00:00".
                int leftSecs = (int) (campsiteCfg.Time - master.CampInfo.CampSecTimer);
                int leftHours = leftSecs / 3600;
                int leftMins = (leftSecs - leftHours * 3600) / 60;
                int leftSecsInMin = leftSecs % 60;
                TimerText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", leftHours, leftMins, leftSecsInMin);
            }
        }
    }
}
