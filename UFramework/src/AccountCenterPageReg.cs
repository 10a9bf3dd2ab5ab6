/*
 * Runs the account registration page. OnClickReg checks the three input fields in order: both
 * filled, passwords match, account valid, password valid. The first failed check shows a
 * one-button prompt with a language-config text and stops. If every check passes, the credentials
 * are saved and a registration request from login.RegisterAcct is sent. Update polls that request
 * each frame. When the reply reports success it logs in through AuthAcct with the saved
 * credentials; any other error code goes to HandleWebError.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UFramework;
using System;

/// <summary>
/// 注册帐号页
/// </summary>
public class AccountCenterPageReg : AccountCenterPageBase
{
    public InputField mAccountInputField;
    public InputField mPasswordInputField;
    public InputField mPasswordConfirmInputField;

    /// <summary>
    /// 注册帐号Web请求
    /// </summary>
    UnityWebRequest _regAcctWebReq;

    /// <summary>
    /// 临时保存的账户
    /// </summary>
    string _tempAccount;

    /// <summary>
    /// 临时保存的密码
    /// </summary>
    string _tempPassword;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="center"></param>
    public override void Init(AccountCenter center)
    {
        // The page type is assigned before base.Init runs, so it is already set while base
        // initialization executes.
        PageTp = AccountCenter.ChildPageTp.Register;

        base.Init(center);
    }

    public void OnClickReg()
    {
        // All three fields must be wired; if any is missing, the click does nothing and shows no
        // prompt.
        if (null == mAccountInputField || null == mPasswordInputField
            || null == mPasswordConfirmInputField)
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

        // string.Equals on two strings is an ordinal, case-sensitive comparison, so "Abc" and
        // "abc" count as a mismatch.
        if (!string.Equals(mPasswordConfirmInputField.text, mPasswordInputField.text ))
        {
            //确认密码和原密码不一致
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, 
                Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11510004), null, null);
            return;
        }

        if (!Utility.CheckAcctPwdValid(mAccountInputField.text))
        {
            //帐号不合法 
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, 
                Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400035), null, null);
            return;
        }

        // The confirm field's text is checked here; the check above has already shown it equals
        // the password field.
        if (!Utility.CheckPwdValid(mPasswordConfirmInputField.text))
        {
            //密码不合法 
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, 
                Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400035), null, null);
            return;
        }
        // Kept in fields because Update needs them to log in after the reply arrives, possibly
        // several frames later.
        _tempAccount = mAccountInputField.text;
        _tempPassword = mPasswordConfirmInputField.text;

        // A request left over from an earlier click is disposed, so Update only ever polls the
        // newest one.
        if (null != _regAcctWebReq)
        {
            _regAcctWebReq.Dispose();
        }
        _regAcctWebReq = Kernel<WorldManager>.Instance().login.RegisterAcct( _tempAccount, _tempPassword );
        _regAcctWebReq.Send();
    }

    public void OnClickClose()
    {
        Exit();

        if (null != Center)
        {
            Center.Exit();    //显示开始游戏按钮
        }
    }

    void Update()
    {
        // Nothing happens until the request finishes; a null field means no registration is
        // pending.
        if ( null != _regAcctWebReq && _regAcctWebReq.isDone)
        {
            // Transport and HTTP failures are only logged, with no prompt; clearing the request
            // stops further polling.
            if (_regAcctWebReq.isNetworkError || _regAcctWebReq.isHttpError)
            {
                MyDebug.LogError("HTTP请求出错:" + _regAcctWebReq.error);
                _regAcctWebReq.Dispose();
                _regAcctWebReq = null;
                return;
            }

            string json = _regAcctWebReq.downloadHandler.text;
            LitJson.JsonReader jsonReader = new LitJson.JsonReader(json);
            LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(jsonReader);

            // The reply body must be JSON whose "err" value parses as an int.
            int errCode = int.Parse(jsonData["err"].ToString());
            if (errCode == (int)ErrorCode.Success)
            {//验证成功, 请求后台登录

                Kernel<WorldManager>.Instance().login.AuthAcct(_tempAccount, _tempPassword);
            }
            else
            {
                Kernel<NetworkManager>.Instance().mMessage.HandleWebError( errCode );
            }
            // Cleared after handling so the same finished request is not processed again next
            // frame.
            _regAcctWebReq.Dispose();
            _regAcctWebReq = null;
        }
    }
}
