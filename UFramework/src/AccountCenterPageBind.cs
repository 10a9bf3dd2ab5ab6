/*
 * Binds the current account to a name and password the player enters. OnClickBind checks the three
 * input fields and sends the bind request. Update polls that request each frame and, on success,
 * logs in with the new credentials. The pending request and the credentials it carries are kept in
 * fields until a reply arrives.
 */
using System;
using UFramework;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class AccountCenterPageBind : AccountCenterPageBase
{
    /// <summary>
    /// Holds at most one pending request; it is set back to null once its reply is handled.
    /// </summary>
    UnityWebRequest _bindAcctWebReq = null;
    /// <summary>
    /// These keep the submitted credentials so the later login uses what was sent, not what the
    /// fields hold by then.
    /// </summary>
    string _tempAccount;
    string _tempPassword;

    public InputField mAccountInputField;
    public InputField mPasswordInputField;
    public InputField mPasswordConfirmInputField;

    public override void Init(AccountCenter center)
    {
        PageTp = AccountCenter.ChildPageTp.AccountBind;
        base.Init(center);
    }

    public void OnClickBind()
    {
        if (mAccountInputField == null || mPasswordInputField == null || mPasswordConfirmInputField == null)
        {
            return;
        }

        // Only the account and first password are checked for emptiness; an empty confirmation
        // then fails the match check below.
        if (string.IsNullOrEmpty(mAccountInputField.text) ||
            string.IsNullOrEmpty(mPasswordInputField.text))
        {
            //账号或者密码都不为空
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton,
                Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11510000), null, null);
            return;
        }

        if (!string.Equals(mPasswordConfirmInputField.text, mPasswordInputField.text))
        {
            //两次密码输入不一致
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton,
                Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11510004), null, null);
            return;
        }

        // The account and the confirmation are checked by the same validity test; the first
        // password equals the confirmation by this point.
        if (!Utility.CheckAcctPwdValid(mAccountInputField.text))
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton,
                Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400035), null, null);

            return;
        }

        if (!Utility.CheckAcctPwdValid(mPasswordConfirmInputField.text))
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton,
                Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400035), null, null);
            return;
        }

        _tempAccount = mAccountInputField.text;
        _tempPassword = mPasswordConfirmInputField.text;
        // Starting a new bind disposes of any request still pending, so only the latest reply is
        // acted on.
        if (_bindAcctWebReq != null)
        {
            _bindAcctWebReq.Dispose();
        }
        _bindAcctWebReq = Kernel<WorldManager>.Instance().login.BindAcct(_tempAccount, _tempPassword);
        _bindAcctWebReq.Send();
    }

    public void OnClickClose()
    {
        Exit();
        if (Center != null)
        {
            Center.Exit();
        }
    }

    void Update()
    {
        // The reply is read by polling isDone here instead of a callback.
        if (_bindAcctWebReq != null && _bindAcctWebReq.isDone)
        {
            if (_bindAcctWebReq.isNetworkError || _bindAcctWebReq.isHttpError)
            {
                MyDebug.LogError("HTTP请求出错:" + _bindAcctWebReq.error);
                _bindAcctWebReq.Dispose();
                _bindAcctWebReq = null;
                return;
            }

            string jsonString = _bindAcctWebReq.downloadHandler.text;
            LitJson.JsonData json_reader = LitJson.JsonMapper.ToObject(new LitJson.JsonReader(jsonString));
            // The JSON body must hold an "err" field; int.Parse throws if its text is not an
            // integer.
            int err = int.Parse(json_reader["err"].ToString());
            if (err == 0)
            {
                // An err of 0 is success, and the player is then logged in with the account and
                // password just bound.
                Kernel<WorldManager>.Instance().login.AuthAcct(_tempAccount, _tempPassword);
            }
            else
            {
                //注册请求除了通用错误码外，没有特殊处理
                Kernel<NetworkManager>.Instance().mMessage.HandleWebError(err);
            }

            _bindAcctWebReq.Dispose();
            _bindAcctWebReq = null;
        }
    }
}
