/*
 * Shows the camp upgrade page: current and next-level icons and levels, per-resource production
 * with the increase, general capacity, and the upgrade cost, with each amount marked red when the
 * player lacks it. UpdateMasterCampInfo runs on Enter and on every master camp info update until
 * Exit unsubscribes it. It stops early at the top level, where UpgradeCost is empty, or when the
 * next level has no config, leaving the labels as they were. OnClickConfirm repeats the
 * affordability check for every cost entry before sending the upgrade request, so the button state
 * alone does not gate the request.
 */
using System;
using System.Collections.Generic;
using UFramework;
using UiExtComponent;
using UnityEngine;
using UnityEngine.UI;

public class CampUpgradePage : CampSubPage
{
    //当前营地
    public IconHeadModel mCurCampIcon;
    public IconHeadModel mNewCampIcon;

    public Text mCurCampLevelLabel;
    public Text mNewCampLevelLabel;

    public List<Text> mCurHarvestTextList;
    public List<Image> mCurHarvestProgressList;
    public List<Text> mNewAddTextList;

    public Text mCurGeneralCntLabel;
    public Text mNewGeneralCntLabel;

    public List<Text> mCostResources;
    public BaseButton mConfirmBtn;

    public override void Enter()
    {
        base.Enter();
        Master master = Map.master;
        if (master != null)
        {
            master.OnMasterCampInfoUpdate += UpdateMasterCampInfo;
        }
        UpdateMasterCampInfo();
    }

    public override void Exit()
    {
        Master master = Map.master;
        if (master != null)
        {
            master.OnMasterCampInfoUpdate -= UpdateMasterCampInfo;
        }

        base.Exit();
    }

    void UpdateMasterCampInfo()
    {
        Master master = Map.master;
        if (master == null || master.CampInfo == null)
        {
            return;
        }

        var configMgr = Kernel<ConfigLoaderManager>.Instance();
        CFG_Campsite curCampsiteCfg = configMgr.GetCampsiteConfig(master.CampInfo.CampLv);
        if (curCampsiteCfg == null)
        {
            return;
        }

        if (curCampsiteCfg.UpgradeCost.Count == 0)
        {
            return;
        }

        // The next level's config is looked up by CampLv + 1, and both configs must exist for the
        // comparison.
        CFG_Campsite newCampsiteCfg = configMgr.GetCampsiteConfig(master.CampInfo.CampLv + 1);
        if (newCampsiteCfg == null)
        {
            return;
        }

        if (mCurCampIcon != null)
        {
            mCurCampIcon.Init(curCampsiteCfg.UIResName);
        }

        if (mNewCampIcon != null)
        {
            mNewCampIcon.Init(newCampsiteCfg.UIResName);
        }

        if (mCurCampLevelLabel != null)
        {
            mCurCampLevelLabel.text = curCampsiteCfg.Lv.ToString();
        }

        if (mNewCampLevelLabel != null)
        {
            mNewCampLevelLabel.text = newCampsiteCfg.Lv.ToString();
        }

        for (int i = 0; i < StringLeng.MAX_CAMPSITERESOURCES; i++)
        {
            // Both configs are indexed for every slot up to MAX_CAMPSITERESOURCES, so each MakeRes
            // must hold at least that many entries.
            int curMakeV = curCampsiteCfg.MakeRes[i].Cv;
            int newMakeV = newCampsiteCfg.MakeRes[i].Cv;
            // The increase is shown with a plus sign: 100 now and 150 next shows "+50".
            int addMakeV = newMakeV - curMakeV;

            if (i < mCurHarvestTextList.Count && mCurHarvestTextList[i] != null)
            {
                mCurHarvestTextList[i].text = curMakeV.ToString();
            }

            if (i < mNewAddTextList.Count && mNewAddTextList[i] != null)
            {
                mNewAddTextList[i].text = string.Format("+{0}", addMakeV);
            }

            if (i < mCurHarvestProgressList.Count && mCurHarvestProgressList[i] != null)
            {
                // The bar shows current production as a share of next-level production; 100 of 150
                // fills about 0.67.
                mCurHarvestProgressList[i].fillAmount = (float) (curMakeV) / newMakeV;
            }
        }

        if (mCurGeneralCntLabel != null)
        {
            mCurGeneralCntLabel.text = curCampsiteCfg.FigtherNum.ToString();
        }

        if (mNewGeneralCntLabel != null)
        {
            mNewGeneralCntLabel.text = newCampsiteCfg.FigtherNum.ToString();
        }

        if (mCostResources != null)
        {
            bool allEnough = true;
            // Only the first min(mCostResources.Count, UpgradeCost.Count) costs are checked here,
            // and extra labels are left untouched.
            for (int i = 0; i < mCostResources.Count; i++)
            {
                if (i < curCampsiteCfg.UpgradeCost.Count)
                {
                    var cost = curCampsiteCfg.UpgradeCost[i];

                    //货币是否足够
                    bool isEnough = master.GetCurrency.MoneyIsEnough((eCurrencyType) cost.Ct, cost.Cv);

                    var costResLabel = mCostResources[i];
                    if (costResLabel != null)
                    {
                        costResLabel.text = cost.Cv.ToString();
                        costResLabel.color = isEnough == false ? Color.red : Color.white;
                    }

                    // allEnough stays false once any checked cost is short. The confirm button is
                    // set on each pass, so its final state covers all checked costs; with no
                    // checked cost its state does not change.
                    allEnough &= isEnough;
                    if (mConfirmBtn != null)
                    {
                        mConfirmBtn.state = allEnough ? ButtonStateType.Normal : ButtonStateType.Disabled;
                    }
                }
            }
        }
    }

    public void OnClickConfirm()
    {
        Master master = Map.master;
        if (master == null || master.CampInfo == null)
        {
            return;
        }

        var configMgr = Kernel<ConfigLoaderManager>.Instance();
        if (configMgr == null)
        {
            return;
        }

        CFG_Campsite cfg = configMgr.GetCampsiteConfig(master.CampInfo.CampLv);
        if (cfg == null)
        {
            return;
        }

        //材料数量不对
        for (int i = 0; i < cfg.UpgradeCost.Count; i++)
        {
            var cost = cfg.UpgradeCost[i];

            //货币是否足够
            bool isEnough = master.GetCurrency.MoneyIsEnough((eCurrencyType) cost.Ct, cost.Cv);
            // Any unaffordable cost ends the method without a message; the upgrade request is sent
            // only when every UpgradeCost entry passes.
            if (!isEnough)
            {
                return;
            }
        }

        var networkMgr = Kernel<NetworkManager>.Instance();
        if (networkMgr != null)
        {
            networkMgr.SendCampUpgradeReq();
        }
    }

    public void OnClickBack()
    {
        if (_windowCamp != null)
        {
            _windowCamp.SwitchSubPage(WindowCamp.eSubPage.MAIN);
        }
    }
}
