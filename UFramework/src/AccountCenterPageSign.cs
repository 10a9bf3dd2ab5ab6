/*
 * Runs the account login page. OnClickLogin sends the account and password straight to
 * login.AuthAcct after checking that both fields are filled, and shows a prompt otherwise. Closing
 * the page also exits the owning AccountCenter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UFramework;

/// <summary>
/// 帐号登录页
/// </summary>
public class AccountCenterPageSign : AccountCenterPageBase
{
    public InputField mAccountInputField;
    public InputField mPasswordInputField;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="center"></param>
    public override void Init(AccountCenter center)
    {
        // Sets this page's type before base initialization runs.
        PageTp = AccountCenter.ChildPageTp.AccountSign;

        base.Init(center);
    }

    public void OnClickLogin()
    {
        // If either field is unwired, the click silently does nothing.
        if (null == mAccountInputField || null == mPasswordInputField)
        {
            return;
        }

        if (string.IsNullOrEmpty(mAccountInputField.text) ||
            string.IsNullOrEmpty(mPasswordInputField.text))
        {
            //帐号或密码为空
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, 
                Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11510000), null, null);
            return;
        }

        // No format check is done here, unlike registration; only emptiness is rejected before
        // authenticating.
        Kernel<WorldManager>.Instance().login.AuthAcct(mAccountInputField.text, 
                                        mPasswordInputField.text);
    }

    public void OnClickClose()
    {
        // Hides this page first, then also exits the center if one was assigned in Init.
        Exit();

        if (null != Center)
        {
            Center.Exit();    //显示开始游戏按钮
        }
    }
}
