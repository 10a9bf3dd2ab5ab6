/*
 * Shows another hero's details and offers a challenge. Init takes the Hero and fills the name and
 * head icon from it at once. It then subscribes to the other-hero-info event and asks the network
 * for that hero's details. When the details arrive, the level, experience text and experience bar
 * are filled. Exit removes the subscription. A click anywhere on the window or on the close button
 * closes it, and the challenge button sends a challenge request for the hero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UFramework;
public class WindowInteractive : WindowBase, UnityEngine.EventSystems.IPointerClickHandler
{
    public Text m_nameText;

    public Text m_levelText;

    public Image m_expProgressImg;

    public Text m_expText;

    public IconHeadModel m_headIcon;

    private Hero _hero;

    public override bool Init(params object[] parms)
    {
        if (parms.Length == 0 || !(parms[0] is Hero))
        {
            MyDebug.LogError(string.Format("打开交互界面[{0}]时, 第一个参数请传入需要交互的Hero引用", m_name));
            return false;
        }

        _hero = (Hero)parms[0];

        NetworkManager networkMng = Kernel<NetworkManager>.Instance();
        if (networkMng != null)
        {
            // The handler is subscribed before the request is sent, so it is in place whenever the
            // answer arrives.
            networkMng.OnOtherHeroInfoChecked += InitWithOtherHeroInfo;
            networkMng.SendCheckOtherHeroReq(_hero.instanceId);
        }

        InitWithHero();

        return base.Init(parms);
    }

    public override void Exit()
    {
        NetworkManager networkMng = Kernel<NetworkManager>.Instance();
        if (networkMng != null)
        {
            networkMng.OnOtherHeroInfoChecked -= InitWithOtherHeroInfo;
        }

        base.Exit();
    }

    // 使用英雄详细信息来初始化
    private void InitWithOtherHeroInfo(List<OtherHeroInfo> otherInfos)
    {
        if (_hero == null
            || otherInfos == null
            || otherInfos.Count == 0)
        {
            return;
        }

        // 这里考虑到以后要支持多英雄同时观察,将这个返回的列表设计为列表
        OtherHeroInfo info = null;
        // The reply is a list; only the entry whose InsId matches this window's hero is used, and
        // a reply without that entry changes nothing.
        for (int i = 0; i < otherInfos.Count; ++i )
        {
            if (otherInfos[i] != null
                && otherInfos[i].InsId == _hero.instanceId)
            {
                info = otherInfos[i];
                break;
            }
        }

        if (info == null)
        {
            return;
        }
        if (m_levelText != null)
        {
            m_levelText.text = info.Level.ToString();
        }

        if (m_expText != null)
        {
            m_expText.text = info.CurExp.ToString();
        }

        if (m_expProgressImg != null)
        {
            CFG_LevelUpPlayer playerLevelConf = Kernel<ConfigLoaderManager>.Instance().GetLevelUpPlayer(info.Level);
            if (playerLevelConf != null)
            {
                // Fill is current over required experience, e.g. 250 of 1000 gives 0.25; a
                // required value of 0 shows a full bar instead of dividing by zero.
                m_expProgressImg.fillAmount = playerLevelConf.PlayerLevelUpExp == 0 ? 1 : info.CurExp / (float)playerLevelConf.PlayerLevelUpExp;
            }
            else
            {
                MyDebug.LogError(string.Format("窗口[{0}]在初始化英雄[{1}]的实例ID时,没有找到对应等级[{2}]的英雄升级配置", m_name, info.InsId, info.Level));
            }
        }
    }

    private void InitWithHero()
    {
        if (_hero == null)
        {
            return;
        }

        if (m_nameText != null)
        {
            m_nameText.text = _hero.entityName;
        }

        if (m_headIcon != null)
        {
            m_headIcon.Init(_hero.GetHeadIconRes());
        }
    }

    public void OnClickChallenge()
    {
        if (_hero == null)
        {
            return;
        }

        NetworkManager networkMng = Kernel<NetworkManager>.Instance();
        networkMng.SendHeroChallengeReq(_hero.instanceId);
    }

    public void OnClickClose()
    {
        Kernel<UIManager>.Instance().CloseWindow(m_name);
    }

    /// <summary>
    /// Any click that reaches this window's own handler closes it.
    /// </summary>
    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        Kernel<UIManager>.Instance().CloseWindow(m_name);
    }
}
