/*
 * Runs the first-login page. Enter shows the page and clears all three fields. Guest login
 * registers through login.EasyRegAcount. Confirm login validates the inputs, saves the credentials
 * and sends a registration request. Update polls that request each frame and logs in through
 * AuthAcct on success, or hands the error code to HandleWebError.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UFramework;

/// <summary>
/// 首次登陆页
/// </summary>
public class FirstLoginCompoment : MonoBehaviour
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

    public void Enter()
    {
        gameObject.SetActive(true);

        // Each field is cleared separately, so a missing field does not stop the others from being
        // reset.
        if (null != mAccountInputField)
        {
            mAccountInputField.text = string.Empty;
        }

        if (null != mPasswordInputField)
        {
            mPasswordInputField.text = string.Empty;
        }

        if (null != mPasswordConfirmInputField)
        {
            mPasswordConfirmInputField.text = string.Empty;
        }
    }

    public void Exit()
    {
        gameObject.SetActive(false);
    }

    public void OnClickGuestLogin()
    {
        Kernel<WorldManager>.Instance().login.EasyRegAcount();
    }

    public void OnClickConfirmLogin()
    {
        // Like the registration page, all three fields must be wired or the click is ignored.
        if (null == mAccountInputField || null == mPasswordInputField || null == mPasswordConfirmInputField )
        {
            return;
        }
        
        if (string.IsNullOrEmpty(mAccountInputField.text) || string.IsNullOrEmpty(mPasswordInputField.text))
        {//帐号或密码为空
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, 
                Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11510000), null, null);
            return;
        }

        // Ordinal, case-sensitive comparison between the confirm field and the password field.
        if (!string.Equals(mPasswordConfirmInputField.text, mPasswordInputField.text))
        {//确认密码和原密码不一致
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton,
                Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11510004), null, null);
            return;
        }

        // Both account and password are checked by CheckAcctPwdValid here, and both failures show
        // the same text 11400035.
        if (!Utility.CheckAcctPwdValid(mAccountInputField.text))
        {
            //帐号不合法 
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, 
                Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400035), null, null);
            return;
        }

        if (!Utility.CheckAcctPwdValid(mPasswordConfirmInputField.text))
        {
            //密码不合法
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton,
            Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400035), null, null);
            return;
        }

        // Saved so Update can authenticate with them once the registration reply arrives.
        _tempAccount = mAccountInputField.text;
        _tempPassword = mPasswordConfirmInputField.text;
        // The new request replaces _regAcctWebReq, and Update picks it up on a later frame.
        _regAcctWebReq = Kernel<WorldManager>.Instance().login.RegisterAcct( _tempAccount, _tempPassword );
        _regAcctWebReq.Send();
    }

    void Update()
    {
        // Polls each frame until the request reports it is done.
        if ( null != _regAcctWebReq && _regAcctWebReq.isDone)
        {
            // A network or HTTP error is only logged; the request is then dropped and nothing else
            // happens.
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

            // The JSON reply must carry an integer "err" field; ErrorCode.Success leads to login.
            int errCode = int.Parse(jsonData["err"].ToString());
            if (errCode == (int)ErrorCode.Success)
            {//验证成功, 请求后台登录

                Kernel<WorldManager>.Instance().login.AuthAcct(_tempAccount, _tempPassword);
            }
            else
            {
                Kernel<NetworkManager>.Instance().mMessage.HandleWebError( errCode );
            }
            // Disposed and nulled so the finished request is handled only once.
            _regAcctWebReq.Dispose();
            _regAcctWebReq = null;
        }
    }
}
