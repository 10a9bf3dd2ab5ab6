/*
 * Login window that chooses the first-time or returning login panel by whether the Login object
 * already holds an account, and shows the chosen server's name and status. Enter sets up the
 * panels and the binding tip, refreshes the server display, hides the server list and initializes
 * the role model, then calls base.Enter. UpdateDefaultServer finds the server whose Num equals
 * GetServerNum, and Update calls it again whenever that number differs from the one last shown.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Google.Protobuf;

public class WindowLogin : WindowBase
{
    public FirstLoginCompoment mFirstLoginCompomentRoot;
    public SecondLoginCompoment mSecLoginCompomentRoot;
    public ServerListCompoment mSeverListCompoment;
    public Text mServerNameText;
    /// <summary>
    /// Indexed by server Status value; only the entry whose index equals the status is active.
    /// </summary>
    public List<GameObject> mServerStatusObjs = new List<GameObject>();
    public AccountCenter mCenter;
    //账号绑定提示信息的base
    public AccountBindTip mBindingTip;
    public CreatRoleModel mModel;

    /// <summary>
    /// -1 until a server is found. While no match exists it keeps its old value, so Update retries
    /// on every frame.
    /// </summary>
    private int _serverNum = -1;

    public override void Enter(bool isPlayAnim = true)
    {
        Login connect = Kernel<WorldManager>.Instance().login;
        if (string.IsNullOrEmpty(connect.Account))
        {
            mFirstLoginCompomentRoot.Enter();
            mSecLoginCompomentRoot.Exit();
        }
        else
        {
            mFirstLoginCompomentRoot.Exit();
            mSecLoginCompomentRoot.Enter();
        }
        // The binding tip appears only for accounts whose first character is '@'.
        if (!string.IsNullOrEmpty(connect.Account) && connect.Account.IndexOf('@') == 0)
        {
            if (mBindingTip != null)
            {
                mBindingTip.Enter(mCenter);
            }
        }
        else
        {
            if (mBindingTip != null)
            {
                mBindingTip.Exit();
            }
        }
        UpdateDefaultServer();

        if (mSeverListCompoment != null)
        {
            mSeverListCompoment.gameObject.SetActive(false);
        }

        //创角模块初始化
        mModel.Init(this.transform.localScale);

        base.Enter(isPlayAnim);
    }


    public void OnClickShowServerList()
    {
        if (mSeverListCompoment != null)
        {
            mSeverListCompoment.gameObject.SetActive(true);
            mSeverListCompoment.Enter();
        }
    }

    public void UpdateDefaultServer()
    {
        Login connect = Kernel<WorldManager>.Instance().login;
        ServerInfo tInfo = connect.mServerList.Find((ServerInfo info) =>
        {
            return info.Num == connect.GetServerNum();
        });
        if (tInfo != null)
        {
            _serverNum = tInfo.Num;
            if (mServerNameText != null)
            {
                // New servers get a localized text after their name.
                if (tInfo.Status == (ushort)TRANSFSERVERSTATUS.TS_NEW)
                {
                    mServerNameText.text = string.Format("{0} {1}", tInfo.Name, 
                        Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400050));
                }
                else
                {
                    mServerNameText.text = tInfo.Name;
                }
            }
        }

        // With no matching server, all status objects are hidden and the name text keeps its
        // previous value.
        for (int tIndex = 0; tIndex < mServerStatusObjs.Count; ++tIndex)
        {
            if(tInfo != null && tInfo.Status == tIndex)
            {
                mServerStatusObjs[tIndex].SetActive(true);
            }
            else
            {
                mServerStatusObjs[tIndex].SetActive(false);
            }
        }
    }
    public void OnClickAccountCenter()
    {
        if (mCenter != null)
        {
            mCenter.Enter();
        }
    }
    /// <summary>
    /// Runs each frame while enabled and returns early when WorldManager or its login object is
    /// missing.
    /// </summary>
    void Update()
    {
        if (Kernel<WorldManager>.Instance() == null) { return; }

        Login connect = Kernel<WorldManager>.Instance().login;
        if (connect == null) { return; }

        if (_serverNum != connect.GetServerNum())
        {
            UpdateDefaultServer();
        }
    }
}
