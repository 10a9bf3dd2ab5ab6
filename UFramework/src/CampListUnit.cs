/*
 * Shows one other player's camp as a list row and sends a plunder request for it when clicked.
 * Init fills the hero head, name, camp level and camp icon. For each resource slot it also shows
 * the amount one raid would take and the amount the camp makes, limited by the slot count in the
 * campsite config for that level. OnClick runs local checks before sending: the player's own camp
 * info must exist, the raid count must not have reached the limit for the player's level, and at
 * least one resource slot must give a nonzero raid amount.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class CampListUnit : MonoBehaviour
{
    CampFullInfo _info;

    public IconHeadModel HeroHead;
    public IconHeadModel CampIcon;

    public Text HeroNameLabel;
    public Text CampLevel;

    public List<Text> RabLabels = new List<Text>();
    public List<Text> HarvestLabels = new List<Text>();

    public void Init(CampFullInfo info)
    {
        // Reference check: binding the same info object again does nothing, and a null info clears
        // the binding and leaves the row unchanged.
        if (_info == info)
        {
            return;
        }
        _info = info;
        if (info == null)
        {
            return;
        }

        var configMgr = Kernel<ConfigLoaderManager>.Instance();
        CFG_Player playerCfg = configMgr.GetPlayerConfig(info.HeroTemplateID);
        if (HeroHead != null && playerCfg.m_playerHeadRes.Count > 0)
        {
            HeroHead.Init(playerCfg.m_playerHeadRes[0]);
        }

        if (HeroNameLabel != null)
        {
            HeroNameLabel.text = info.HeroNickname;
        }

        if (CampLevel != null)
        {
            CampLevel.text = info.CampLv.ToString();
        }

        CFG_Campsite campCfg = configMgr.GetCampsiteConfig(info.CampLv);
        if (CampIcon != null && campCfg != null)
        {
            CampIcon.Init(campCfg.UIResName);
        }

        // Stops at the shorter label list and skips slots beyond the config's MakeRes count. For
        // example, with 3 label pairs and 2 configured resources only slots 0 and 1 are written.
        for (int i = 0; i < RabLabels.Count && i < HarvestLabels.Count; i++)
        {
            var rabLabel = RabLabels[i];
            var harvestLabel = HarvestLabels[i];

            if (rabLabel != null && harvestLabel != null && campCfg != null && i < campCfg.MakeRes.Count)
            {
                rabLabel.text = _info.GetOnceRabValueInReal(i).ToString();
                harvestLabel.text = _info.GetResMakeValue(i).ToString();
            }
        }
    }

    //掠夺该扎营点
    public void OnClick()
    {
        if (_info == null)
        {
            return;
        }

        var configMgr = Kernel<ConfigLoaderManager>.Instance();
        var networkMgr = Kernel<NetworkManager>.Instance();
        if (networkMgr == null || configMgr == null)
        {
            return;
        }

        Master master = Map.master;
        if (master == null || master.CampInfo == null)
        {
            return;
        }

        //检查次数是否足够
        if (master.CampInfo.RobCount == configMgr.GetLevelUpPlayer(master.m_MasterLevel).CampFireCount)
        {
            MyDebug.LogError("掠夺次数不足");
            return;
        }

        //掠夺该目标后付是否可以拿到资源
        bool haveRes = false;
        // One nonzero slot is enough to allow the raid.
        for (int i = 0; i < StringLeng.MAX_CAMPSITERESOURCES; i++)
        {
            if (_info.GetOnceRabValueInReal(i) != 0)
            {
                haveRes = true;
                break;
            }
        }

        if (!haveRes)
        {
            MyDebug.LogError(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400026));
            return;
        }

        networkMgr.SendCampPlunderReq(_info.CampsiteInstanceId, _info.HeroId);
    }
}
