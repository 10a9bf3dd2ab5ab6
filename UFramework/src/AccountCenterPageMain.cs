/*
 * Opening page of the account centre: it shows the current account and switches the centre to the
 * register, sign or bind page.
 */
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class AccountCenterPageMain : AccountCenterPageBase
{
    public Text AcctText;

    public override void Init(AccountCenter center)
    {
        PageTp = AccountCenter.ChildPageTp.Main;
        base.Init(center);
    }

    public override void Enter()
    {
        if (AcctText != null)
        {
            var login = Kernel<WorldManager>.Instance().login;
            // The account label's parent is hidden when there is no account name.
            AcctText.transform.parent.gameObject.SetActive(!string.IsNullOrEmpty(login.Account));
            // An account starting with '@' is shown through a language-config format string,
            // without the '@'.
            if (login.Account.IndexOf('@') == 0)
            {
                AcctText.text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11510005), login.Account.Substring(1));
            }
            else
            {
                AcctText.text = login.Account;
            }
        }

        // The base call activates the page after its label is filled.
        base.Enter();
    }

    public void OnClickReg()
    {
        Center.Switch(AccountCenter.ChildPageTp.Register);
    }

    public void OnClickSign()
    {
        Center.Switch(AccountCenter.ChildPageTp.AccountSign);
    }

    public void OnClickBind()
    {
        Center.Switch(AccountCenter.ChildPageTp.AccountBind);
    }

    public void OnClickClose()
    {
        // The page is closed first, then the whole centre.
        Exit();
        if (Center != null)
        {
            Center.Exit();
        }
    }
}
