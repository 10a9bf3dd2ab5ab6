/*
 * Transition dialog for a gate. Init expects exactly one TransGate parameter; it shows the gate's
 * head icon, name and talk text, and hides Skip until the text animation ends. OpenGate, the
 * animation's callback, then shows Skip and picks the option set through OpenButton. MoveGate
 * checks the target map's visit condition against the master's passed wars, then either replaces
 * the talk with a notice or sends a change-map request. Closing resets the options to 0 and clears
 * the master's head tag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UFramework;

/// <summary>
/// 过渡界面
/// </summary>
public class WindowTransGate : WindowBase
{
    public Radio m_Talk;
    public TalkAnimation m_TalkAnimation;
    public Text GateName;
    public GameObject Skip;
    private TransGate mGate;
    public IconHeadModel mIconHeadModel;

    public override bool Init(params object[] parms)
    {
        base.Init(parms);
        // Any other parameter count is logged and returns false. A single parameter that is not a
        // TransGate returns false without a log.
        if (parms.Length == 1)
        {
            if (parms[0] is TransGate)
            {
                mGate = parms[0] as TransGate;
                Skip.SetActive(false);
                mIconHeadModel.Init(mGate.TransGateconf.GateHead);
                GateName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(mGate.TransGateconf.Name);
                m_TalkAnimation.ShowTextAnimation(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(mGate.TransGateconf.GateTalk), true, OpenGate);
                return true;
            }
        }
        else
        {
            MyDebug.LogError("传入的参数不正确");
        }
        return false;
    }

    void OpenGate()
    {
        Skip.SetActive(true);
        OpenButton();
    }

    public void CloseClick()
    {
        CloseSubTalk();
        Kernel<UIManager>.Instance().CloseWindow(m_name, false);
    }

    public void OpenButton()
    {
        CFG_TransferGate curGateConfig = mGate.TransGateconf;
        if (curGateConfig == null)
        {
            return;
        }
        bool isWar = false;
        if (curGateConfig.WarIds != null && curGateConfig.WarIds.Count > 0)
        {
            isWar = true;
        }

        ConfigLoaderManager ConfigLoaderMgr = Kernel<ConfigLoaderManager>.Instance();
        CFG_Map curMap = ConfigLoaderMgr.GetMapConfig(curGateConfig.GateMapId);
        if (curMap != null && curGateConfig.TargetMapId != -1)
        {
            CFG_Map targetMap = ConfigLoaderMgr.GetMapConfig(curGateConfig.TargetMapId);
            if (targetMap != null)
            {
                // Uses the same cases as the head tag in ListenMasterEnterGate. A war gate always
                // gets radio 4; otherwise the MapTp 1 to 0 case gets 1 and every other case gets
                // 2. With an unresolved map or a target of -1, the radio is left as it was.
                if (curMap.MapTp == 1 && targetMap.MapTp == 0)
                {
                    //进主城
                    m_Talk.SetRadio(isWar ? 4 : 1);
                }
                else
                {
                    //进地图
                    m_Talk.SetRadio(isWar ? 4 : 2);
                }
            }
        }
    }
    public void ChallengeClick()
    {
        // Copies the gate's war ids into a new list, which becomes the parameter of the wars info
        // window.
        List<int> Challenge = new List<int>();
        for (int i = 0;i < mGate.TransGateconf.WarIds.Count;i++)
        {
            Challenge.Add(mGate.TransGateconf.WarIds[i]);
        }
        Kernel<UIManager>.Instance().OpenWindow("WindowWarsInfo", Challenge);
    }

    public void MoveGate()
    {
        int mapId = mGate.TransGateconf.TargetMapId;
        var map = Kernel<ConfigLoaderManager>.Instance().GetMapConfig(mapId);
        if (map == null)
        {
            return;
        }
        // A condition of 0 means none. Any other value must be in the master's PassedWarSet, e.g.
        // a condition of 12 requires 12 to be present.
        int visitConditionId = map.VisistCondition;
        if (visitConditionId != 0)
        {
            //进入副本条件校验
            if (!Map.master.PassedWarSet.Contains((uint)visitConditionId))
            {
                // On failure, the notice is shown in the open WindowTransGate found by name, and
                // no request is sent.
                WindowTransGate windowTransGate = Kernel<UIManager>.Instance().GetWindow<WindowTransGate>("WindowTransGate");
                if (windowTransGate != null)
                {
                    windowTransGate.SetTalk(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig((int)eLanguageStatic.NeedPassMap));
                }
                return;
            }
        }

        // Movement stops first. The reset PackageBody then receives the target map id and the two
        // target coordinates in this order before the change-map request goes out.
        Map.master.StopActiveMove();
        PackageBody.Reset();
        PackageBody.WriteUint((uint)mapId);//目标地图Id
        PackageBody.WriteFloat(mGate.TransGateconf.TargetPos.x);//目标地图坐标
        PackageBody.WriteFloat(mGate.TransGateconf.TargetPos.y);//目标副本坐标
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmChangeMapReq);
        MyDebug.Log(string.Format("发送传送门请求访问消息给服务器,目标地图:[{0}]", mGate.TransGateconf.TargetMapId));
    }
    private void CloseSubTalk()
    {
        m_Talk.SetRadio(0);
        // Clears whatever gate or camp tag the master carries.
        Map.master.SetHeadTag(HeroHeadTag.NoneTag);
    }
    public void SetTalk(string str)
    {
        // Replays the talk animation with the new text; when it ends, OpenGate runs again, showing
        // Skip and the options.
        m_TalkAnimation.ShowTextAnimation(str, true, OpenGate);
    }
}
