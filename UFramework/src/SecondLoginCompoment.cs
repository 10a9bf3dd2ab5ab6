/*
 * Runs the start-game page for a returning player. Enter and Exit toggle its GameObject. The enter
 * click re-authenticates with the account and password already stored on Login.
 */
using UnityEngine;
using UFramework;

/// <summary>
/// 第二次登陆页（开始游戏页）
/// </summary>
public class SecondLoginCompoment : MonoBehaviour
{

    public void Enter()
    {
        gameObject.SetActive(true);
    }

    public void Exit()
    {
        gameObject.SetActive(false);
    }

    public void OnClickEnter()
    {
        Login login = Kernel<WorldManager>.Instance().login;
        // With no stored account the click does nothing.
        if (!string.IsNullOrEmpty(login.Account))
        {
            login.AuthAcct(login.Account, login.Password);
        }
    }
}
