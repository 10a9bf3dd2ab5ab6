/*
 * Hosts the camp sub pages and switches between them. eSubPage values are used directly as indices
 * into mSubPageList, so the list must be ordered MAIN, UPGRAGE, BATTLEREPORT. Enter hands the
 * window to every sub page, subscribes to the strike camping success event, closes the map main
 * window and opens the main page. A successful strike camping response closes this window.
 */
using System.Collections.Generic;
using UnityEngine;

public class WindowCamp : WindowBase
{
    public enum eSubPage
    {
        NONE = -1,
        MAIN = 0,
        UPGRAGE = 1,
        BATTLEREPORT = 2
    }

    eSubPage DEFAULT_PAGE = eSubPage.MAIN;

    public eSubPage SubPageType { get; private set; }

    CampSubPage _currentSubPage;
    public List<CampSubPage> mSubPageList;

    public override bool Init(params object[] parms)
    {
        // Starting at NONE lets the first SwitchSubPage(MAIN) pass the same-page check.
        SubPageType = eSubPage.NONE;
        return base.Init(parms);
    }

    public override void Enter(bool isPlayAnim = true)
    {
        base.Enter(isPlayAnim);

        foreach (var subPage in mSubPageList)
        {
            subPage.Init(this);
        }

        var networkMgr = Kernel<NetworkManager>.Instance();
        if (networkMgr != null)
        {
            networkMgr.OnStrikeCampingResSuccessed += OnStrikeCampingResSuccessed;
        }
        
        UIManager uiMgr = Kernel<UIManager>.Instance();
        if (uiMgr != null)
        {
            uiMgr.CloseWindow("WindowMapMain", false);
        }

        SwitchSubPage(DEFAULT_PAGE);
    }

    public override void Exit()
    {   
        base.Exit();

        var networkMgr = Kernel<NetworkManager>.Instance();
        if (networkMgr != null)
        {
            networkMgr.OnStrikeCampingResSuccessed -= OnStrikeCampingResSuccessed;
        }
    }

    void OnStrikeCampingResSuccessed(ulong campsiteId, bool gotResource, int[] lostResource)
    {
        var uiManager = Kernel<UIManager>.Instance();
        uiManager.CloseWindow(m_name, false);
    }

    public void SwitchSubPage(eSubPage sub)
    {
        // Switching to the current page does nothing; otherwise the old page exits before the new
        // one enters. NONE casts to -1, which is not a valid index here.
        if (SubPageType == sub)
        {
            return;
        }

        SubPageType = sub;
        if (_currentSubPage != null)
        {
            _currentSubPage.Exit();
        }

        _currentSubPage = mSubPageList[(int) sub];
        _currentSubPage.Enter();
    }
}
