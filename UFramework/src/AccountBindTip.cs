/*
 * Shows a prompt to a player whose account name starts with '@', offering to enter the game with
 * the stored credentials or to open the account centre's bind page. Enter must run first, since it
 * sets Center, which the bind button uses.
 */
using UFramework;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class AccountBindTip : MonoBehaviour
{
    public Text mNameText;

    public AccountCenter Center { get; private set; }

    public void Enter(AccountCenter center)
    {
        var login = Kernel<WorldManager>.Instance().login;
        // Only an account whose first character is '@' gets the prompt; any other account is
        // logged and the panel stays hidden.
        if (login.Account.IndexOf('@') != 0)
        {
            MyDebug.LogError(string.Format("玩家账号[{0}]非游客账号,不能打开提示", login.Account));
            return;
        }

        Center = center;
        if (Center == null)
        {
            // If no centre is passed in, the first AccountCenter found in the scene is used.
            Center = FindObjectOfType<AccountCenter>();
        }

        if (mNameText != null)
        {
            // The leading '@' is dropped, so "@abc" is shown as "abc".
            mNameText.text = login.Account.Substring(1);
        }

        gameObject.SetActive(true);
    }

    public void Exit()
    {
        gameObject.SetActive(false);
    }

    public void OnClickEnterGame()
    {
        var login = Kernel<WorldManager>.Instance().login;
        if (!string.IsNullOrEmpty(login.Account))
        {
            login.AuthAcct(login.Account, login.Password);
        }
    }

    public void OnClickBindAccount()
    {
        if (Center != null)
        {
            Center.Enter(AccountCenter.ChildPageTp.AccountBind);
        }

        // The tip is hidden even when there is no centre to open.
        Exit();
    }

    public void OnClickClose()
    {
        Exit();
    }
}
