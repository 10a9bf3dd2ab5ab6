/*
 * Runs the login world: Enter restores the saved account, password and server number, loads the
 * login scene, and connects to a login server to fetch the game server list, which ReceiveCallBack
 * parses before closing that socket. Account requests go over HTTP: EasyRegAcount and AuthAcct
 * start requests that Update polls each frame, and a successful device registration feeds straight
 * into AuthAcct. A successful authentication promotes the temporary credentials, checks the ban
 * time and the chosen server's status, then connects to that game server. PlayerPrefs writes are
 * deferred through two flags that Update consumes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using LitJson;
using UFramework;
using Kernel = Kernel<WorldManager>;

public class Login : World
{
    /// <summary>
    /// LOGIN_SCENE_NAME is loaded in Enter and unloaded in Leave; the other three are PlayerPrefs
    /// keys that Enter reads and Update writes.
    /// </summary>
    public static readonly string LOGIN_SCENE_NAME = "Login";
    public static readonly string ACCOUNT_KEY_NAME = "AccountNumber";
    public static readonly string PASSWORD_KEY_NAME = "Password";
    public static readonly string SERVER_NUM_NAME = "ServerId";


    /// <summary>
    /// 账号
    /// </summary>
    public string Account
    {
        get;
        private set;
    }

    /// <summary>
    /// 密码
    /// </summary>
    public string Password
    {
        get;
        private set;
    }

    /// <summary>
    /// 临时账号
    /// </summary>
    public string TempAccount
    {
        // Set by AuthAcct and BindAcct, and copied into Account only when an authentication
        // response reports err 0.
        get;
        private set;
    }

    /// <summary>
    /// 临时密码
    /// </summary>
    public string TempPassword
    {
        get;
        private set;
    }

    /// <summary>
    /// 账号信息
    /// </summary>
    public AuthAcctInfo AcctInfo
    {
        get;
        private set;
    }

    /// <summary>
    /// 账号信息json串
    /// </summary>
    public string AcctInfoJson
    {
        // Holds the whole raw authentication response text, not only its info object.
        get;
        private set;
    }

    public int GetServerNum()
    {
        return _serverNum;
    }

    public void SaveServeInfoToLocation()
    {
        // Only raises a flag; the server number is written to PlayerPrefs and passed to the
        // setServer call on the next Update.
        _needSaveServerData = true;
    }

    public void SetServerNum(int serverNum)
    {
        // Passing the current number is a no-op, so ReceiveCallBack's fallback call with
        // _serverNum itself changes nothing.
        if (_serverNum == serverNum)
        {
            return;
        }
        // A number is accepted only if it appears in the list built by ReceiveCallBack; otherwise
        // it is logged and the old number kept, e.g. asking for 7 when the list holds 3 and 5
        // leaves _serverNum unchanged.
        if (mServerList == null || mServerList.FindIndex((ServerInfo info) =>
        {
            return info.Num == serverNum;
        }) < 0)
        {
            MyDebug.Log(string.Format("找不到对应的服务器编号[{0}]", serverNum));
            return;
        }
        _serverNum = serverNum;
    }

    public void EasyRegAcount()
    {
        // Registers a quick account tied to this device id with pf fixed at 1; the request is only
        // started here, and Update reads the response and, on success, calls AuthAcct with the
        // returned credentials.
        string devId = SystemInfo.deviceUniqueIdentifier;
        int eh = 1;
        // All web calls in this class use the second WebServers entry of server url config 0.
        CFG_ServerUrl config = Kernel<ConfigLoaderManager>.Instance().GetServerUrlConfig(0);
        string webUrl = string.Empty;
        webUrl = config.WebServers[1].Url;
        string url = string.Format("{0}easy_acct?devId={1}&pf={2}", webUrl, devId, eh);
        _easyAcctWebReq = UnityWebRequest.Get(url);
        _easyAcctWebReq.Send();
    }

    public void AuthAcct(string tempAcct, string tempPassword)
    {
        // The credentials are held as temporary values until the response arrives, so a failed
        // attempt leaves Account and Password as they were.
        TempAccount = tempAcct;
        TempPassword = tempPassword;
        CFG_ServerUrl config = Kernel<ConfigLoaderManager>.Instance().GetServerUrlConfig(0);
        string webUrl = string.Empty;
        webUrl = config.WebServers[1].Url;
        string url = string.Format("{0}auth_acct_pwd?acct={1}&pwd={2}", webUrl, UnityWebRequest.EscapeURL(tempAcct), UnityWebRequest.EscapeURL(tempPassword));
        // The request is kept in _authAcctWebReq, which Update polls, reads and disposes.
        _authAcctWebReq = UnityWebRequest.Get(url);
        _authAcctWebReq.Send();
    }

    /// <summary>
    /// 绑定账号
    /// </summary>
    /// <param name="newAcct">新账号</param>
    /// <param name="newPassword">新密码</param>
    public UnityWebRequest BindAcct(string newAcct, string newPassword)
    {
        // The request is returned unsent, so the caller must send and dispose it; the current
        // Account and Password identify the account being bound, and phone is always 0.
        TempAccount = newAcct;
        TempPassword = newPassword;
        CFG_ServerUrl config = Kernel<ConfigLoaderManager>.Instance().GetServerUrlConfig(0);
        string webUrl = string.Empty;
        webUrl = config.WebServers[1].Url;
        string url = string.Format("{0}bind_acct?acct={1}&pwd={2}&nacct={3}&npwd={4}&phone={5}", webUrl, Account, Password, newAcct, newPassword, 0);

        return  UnityWebRequest.Get(url);
    }

    /// <summary>
    /// 注册账号
    /// </summary>
    /// <param name="acct">新账号</param>
    /// <param name="pwd">新密码</param>
    public UnityWebRequest RegisterAcct(string acct, string pwd)
    {
        // Returns an unsent request like BindAcct, carrying the device id, pf 1 and phone 0, and
        // leaves the temporary and saved credentials untouched.
        CFG_ServerUrl config = Kernel<ConfigLoaderManager>.Instance().GetServerUrlConfig(0);
        string webUrl = string.Empty;
        webUrl = config.WebServers[1].Url;
        string devId = SystemInfo.deviceUniqueIdentifier;
        int eh = 1;
        string url = string.Format("{0}reg_acct?devId={1}&pf={2}&acct={3}&pwd={4}&phone={5}", webUrl, devId, eh, acct, pwd, 0);
        return  UnityWebRequest.Get(url);
    }

    public Login(WorldManager worldMgr)
        : base(worldMgr)
    {

    }

    #region 外部接口

    public override void Enter(int id)
    {
        // Re-entering an active login world does nothing.
        if (isActive)
        {
            return;
        }
        base.Enter(id);

        // PlayerPrefs returns an empty string and 0 for missing keys, so a first run starts with
        // empty credentials and server number 0, which ReceiveCallBack replaces with the first
        // listed server when 0 is not in the list.
        Account = PlayerPrefs.GetString(ACCOUNT_KEY_NAME);
        Password = PlayerPrefs.GetString(PASSWORD_KEY_NAME);
        _serverNum = PlayerPrefs.GetInt(SERVER_NUM_NAME);
        //防止上一个世界加载的资源骨骼动画引用丢失
        Map.DestoryMaster();


         // The scene loads asynchronously; Update opens the login window once this operation
         // reports done.
         _sceneLoader = SceneManager.LoadSceneAsync(LOGIN_SCENE_NAME);

		CFG_ServerUrl config = Kernel<ConfigLoaderManager>.Instance().GetServerUrlConfig(0);
		string ip = string.Empty;
		int port = 0;
		ip = config.LoginServers[1].Ip;
		port = config.LoginServers[1].Port;
		
		// Any existing connection is closed before connecting to the second LoginServers entry of
		// config 0, and ReceiveCallBack is passed as the receive handler so the server list
		// response lands there.
		Kernel<NetworkManager>.Instance().CloseSocket();
		Kernel<NetworkManager>.Instance().ConnectTo(ip, port, (string str, int type)=>
		{
			// Type 0 is treated as a successful connect: the packet buffer is reset and a server
			// list request is sent; types 1 and 2 are only logged.
			if(type == 0)
			{
				PackageBody.Reset();
				Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmGameserverListReq);
			}
			else if (type == 1)
			{
				MyDebug.Log("~~~~~~~~~~~~~~~~服务器拒绝连接: " + str);
			}
			else if (type == 2)
			{
				MyDebug.Log("~~~~~~~~~~~~~~~~Socket连接错误: " + str);
			}
		}, (string str, int type)=>
		{
			MyDebug.Log("连接断开 ---------------------------------- " + (str == null ? string.Empty : str));
		}, ReceiveCallBack);
    }
    #endregion

    #region 内部方法

    //开启场景相关的窗口
    void OpenWindows()
    {
        List<string> windowList = new List<string>();
        windowList.Add("WindowLogin");
        Kernel<UIManager>.Instance().EnterScene(eSceneType.eSceneType_Login, windowList);
    }

    //关闭场景相关的窗口
    void CloseWindows()
    {
        Kernel<UIManager>.Instance().CloseWindow("WindowLogin", false);
    }
    public override void Leave()
    {
        if (!isActive)
        {
            return;
        }

        base.Leave();

        // Pool resources and instances used by the login scene are released before the scene
        // itself is unloaded.
        Kernel<LoginPool>.Instance().UnloadAllTempRes();

        Kernel<LoginPool>.Instance().DespawnAllCommonIns();

        CloseWindows();

        SceneManager.UnloadSceneAsync(LOGIN_SCENE_NAME);
        // Clearing the loader means Update no longer treats the scene load as pending.
        _sceneLoader = null;
        if (_easyAcctWebReq != null)
            _easyAcctWebReq.Dispose();
        _easyAcctWebReq = null;
    }


	public void ReceiveCallBack(short msgid,byte[] bytes,int aa)
	{
		// The message id is cast to Protocol; only the server list response is handled, anything
		// else is logged as an error.
		Protocol p = (Protocol)msgid;
		switch(p)
		{
			case Protocol.NmGameserverListRes:
				// Each response replaces the whole list.
				mServerList = new List<ServerInfo>();
				// len is the read offset advanced by every ReadData call, so fields must be read
				// in exactly this order: count, then per server its number, status, port,
				// fixed-length ip and fixed-length name.
				int len = 0;
				UInt16 listLen = ReadData.ReadUshort(bytes, ref len);
				bool bFind = false;
				for (int i = 0; i < listLen;i++ )
				{
					UInt16 num = ReadData.ReadUshort(bytes, ref len); //服编号
					// Records whether the saved server number is still offered.
					if(num == _serverNum)
						bFind = true;
					UInt16 serversta = ReadData.ReadUshort(bytes, ref len);//服状态
					UInt16 port = ReadData.ReadUshort(bytes, ref len);//port
					string serverip = ReadData.ReadString(bytes, ref len, (int)StringLeng.SEVERIP_LEN);//server ip
					 string name = ReadData.ReadString(bytes, ref len, (int)StringLeng.SEVERNAME_LEN);//server name
					mServerList.Add(new ServerInfo(num,serversta,port,serverip,name));
				}
				// If the saved number is absent, the first listed server is selected, e.g. saved 0
				// with servers 3 and 5 selects 3; otherwise the saved number stands, and an empty
				// list keeps the current number.
				if( !bFind && mServerList.Count > 0)
					SetServerNum(mServerList[0].Num);
                else
                    SetServerNum(_serverNum);
				// The login socket is needed only for the list, so it is closed once the list is
				// read.
				Kernel<NetworkManager>.Instance().CloseSocket();
				break;
			default:
				MyDebug.LogError("登录服收到无效的协议号+" + p.ToString());
				break;
		}

	}

    /// <summary>
    /// -1 until Enter reads the saved value.
    /// </summary>
    private int _serverNum = -1;

    /// <summary>
    /// SetServerNum and the connect after authentication both look servers up in this list by
    /// number.
    /// </summary>
    public List<ServerInfo> mServerList = new List<ServerInfo>();

    public override void Update()
    {
        base.Update();

        // Runs once per scene load, because the loader is cleared before the windows are opened.
        if (_sceneLoader != null && _sceneLoader.isDone)
        {
            _sceneLoader = null;

            // 场景加载完打开窗口
            OpenWindows();
        }
        if (_easyAcctWebReq != null && _easyAcctWebReq.isDone)
        {
            // On a transport or HTTP error the request is logged and dropped, and the early return
            // skips the rest of this frame's Update, including the save flags, which are then
            // handled on a later frame.
            if (_easyAcctWebReq.isNetworkError || _easyAcctWebReq.isHttpError)
            {
                MyDebug.LogError("HTTP请求出错:" + _easyAcctWebReq.error);
                _easyAcctWebReq.Dispose();
                _easyAcctWebReq = null;
                return;
            }
            string str = _easyAcctWebReq.downloadHandler.text;
            JsonData jsData = JsonMapper.ToObject(new JsonReader(str));
            // The response is JSON whose err field is 0 on success; any other code goes to the
            // network message error handler.
            int err = int.Parse(jsData["err"].ToString());

            if (err == 0)
            {
                // The server-generated credentials are stored directly and then authenticated,
                // which chains the second request.
                Account = jsData["info"]["acct"].ToString();
                Password = jsData["info"]["pwd"].ToString();
                AuthAcct(Account, Password);
            }
            else
            {
                Kernel<NetworkManager>.Instance().mMessage.HandleWebError(err);
            }
            _easyAcctWebReq.Dispose();
            _easyAcctWebReq = null;
        }

        if (_authAcctWebReq != null && _authAcctWebReq.isDone)
        {
            if (_authAcctWebReq.isNetworkError || _authAcctWebReq.isHttpError)
            {
                MyDebug.LogError("HTTP请求出错:" + _authAcctWebReq.error);
                _authAcctWebReq.Dispose();
                _authAcctWebReq = null;
                return;
            }
            string str = _authAcctWebReq.downloadHandler.text;
            JsonData jsData = JsonMapper.ToObject(new JsonReader(str));
            int err = int.Parse(jsData["err"].ToString());

            if (err == 0)
            {
                // Only now do the temporary credentials become the current ones and get flagged
                // for saving.
                Account = TempAccount;
                Password = TempPassword;
                _needSaveAcctData = true;
                AcctInfoJson = str;
                // The info object is serialized again and mapped onto AuthAcctInfo by field name.
                AcctInfo = JsonMapper.ToObject<AuthAcctInfo>(jsData["info"].ToJson());

                //禁用
                if (AcctInfo.ban > AcctInfo.now)
                {
                    //提示封号解封时间
                    Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox",
                        TipType.TipType_OneButton,
                        Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400035), null, null);
                    // A ban time later than the server's current time stops the login with a
                    // prompt; the credentials were already flagged, so they are still saved on a
                    // later frame even though this return skips the save step.
                    _authAcctWebReq.Dispose();
                    _authAcctWebReq = null;
                    return;
                }

                // 找到当前选中的服务器地址尝试连接
                ServerInfo info = mServerList.Find((ServerInfo p) =>
                {
                    return p.Num == _serverNum;
                });

                // The server chosen via SetServerNum is looked up; if none matches, nothing
                // further happens.
                if (info != null)
                {
                    // Status 0 and status 3 each show a prompt and block the connect; any other
                    // status proceeds.
                    if (info.Status == 0)  //维护
                    {
                        Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox",
                            TipType.TipType_OneButton,
                            Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400033), null, null);
                    }
                    else if (info.Status == 3) //无效
                    {
                        Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox",
                            TipType.TipType_OneButton,
                            Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400034), null, null);
                    }
                    else
                    {
                        // The login connection is closed and a game server connection opened with
                        // the handlers of NetworkManager's message object.
                        Kernel<NetworkManager>.Instance().CloseSocket();
                        NetMessage nm = Kernel<NetworkManager>.Instance().mMessage;
                        Kernel<NetworkManager>.Instance().ConnectTo(info.Ip, info.Port, nm.ConnectCallBack, nm.DisconnectCallBack, nm.ReceiveCallBack);
                    }
                }
            }
            else
            {
                Kernel<NetworkManager>.Instance().mMessage.HandleWebError(err);
            }
            _authAcctWebReq.Dispose();
            _authAcctWebReq = null;
        }

        if (_needSaveAcctData)
        {
            // Persists the credentials and reports the user; an account whose first character is
            // '@' is reported as anonymous, any other as registered.
            PlayerPrefs.SetString(PASSWORD_KEY_NAME, Password);
            PlayerPrefs.SetString(ACCOUNT_KEY_NAME, Account);
            TapDB.setUser(AcctInfo.id.ToString(),
                Account.IndexOf('@') == 0 ? TGTUserType.TGTTypeAnonymous : TGTUserType.TGTTypeRegistered,
                TGTUserSex.TGTSexUnknown, 0, AcctInfo.acct.ToString());
            _needSaveAcctData = false;
        }
        if (_needSaveServerData)
        {
            // Writes whatever _serverNum holds on this frame.
            PlayerPrefs.SetInt(SERVER_NUM_NAME, _serverNum);
            TapDB.setServer(_serverNum.ToString());
            _needSaveServerData = false;
        }
    }
    #endregion

    #region 内部成员
    AsyncOperation _sceneLoader;
    UnityWebRequest _easyAcctWebReq;
    UnityWebRequest _authAcctWebReq;
    /// <summary>
    /// Set by a successful authentication and by SaveServeInfoToLocation respectively, and cleared
    /// after the write in Update.
    /// </summary>
    bool _needSaveAcctData;
    bool _needSaveServerData;
    #endregion
}
