/*
 * Shows a campsite's dialogue and then its actions. Init stores the Campsite from the first
 * parameter, hides Skip and starts a text animation whose completion calls ShowBtn. ShowBtn
 * reveals Skip, the camp button and, when the campsite can be robbed, the rob button, and sets a
 * hero head tag. The camp button shows a one-button prompt if the site is full and otherwise sends
 * a camping request. The rob button sends a camp view request.
 */
using UFramework;
using UiExtComponent;
using UnityEngine;
using UnityEngine.UI;

public class WindowCampsiteTalk : WindowBase
{
    public TalkAnimation m_TalkAnimation;
    public GameObject Skip;
    public BaseButton m_btnCamp;
    public BaseButton m_robCamp;
    private Campsite _curCampsite;

    public override bool Init(params object[] parms)
    {
        if (parms.Length == 0 || !(parms[0] is Campsite))
        {
            MyDebug.LogError(string.Format("打开窗口[{0}]时, 传入的参数格式必须为: Campsite", m_name));
            return false;
        }

        Campsite campsite = parms[0] as Campsite;
        _curCampsite = campsite;

        Skip.SetActive(false);
        // ShowBtn is passed as the completion callback, so the buttons appear only after the text
        // animation finishes.
        m_TalkAnimation.ShowTextAnimation(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11300098),true, ShowBtn);

        return base.Init(parms);
    }

    private void ShowBtn()
    {
        Skip.SetActive(true);
        if(_curCampsite == null)
        {
            return;
        }

        if(m_btnCamp != null)
        {
            m_btnCamp.gameObject.SetActive(true);
            m_btnCamp.state = ButtonStateType.Normal;
        }

        if(m_robCamp != null && _curCampsite.CanBeRob())
        {
            m_robCamp.gameObject.SetActive(true);
            Map.master.SetHeadTag(HeroHeadTag.CampAndRob);
            m_robCamp.state = ButtonStateType.Normal;
        }
    }

    public void OnClickClose()
    {
        Kernel<UIManager>.Instance().CloseWindow(m_name);
    }

    public void OnClickCamping()
    {
        if (_curCampsite == null)
        {
            return;
        }

        // A full campsite sends no request; the prompt's callbacks are null, so its button only
        // closes it.
        if (_curCampsite.IsFull)
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11510327), null, null);
            return;
        }

        NetworkManager net = Kernel<NetworkManager>.Instance();
        if (net != null)
        {
            net.SendCampingReq(_curCampsite.instanceId);
        }
    }
    public void OnClickRobCamp()
    {
        if(_curCampsite == null)
        {
            return;
        }

        NetworkManager net = Kernel<NetworkManager>.Instance();
        if (net != null)
        {
            net.SendCampViewReq(_curCampsite.instanceId);
        }
    }
}
