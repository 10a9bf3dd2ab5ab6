/*
 * Manages the formation-slot screen. It tracks one selected slot index and shows one of three
 * panels for it: a chooser when the slot has no formation, a viewer when it has one, or the setup
 * panel after a template is picked. The selected index lives in SelectSolt, and writing it through
 * SetSelectSolt refreshes the panels only when the value changes. Init selects slot 0, creates the
 * currency title once, marks each slot's lock state from the player config and then refreshes the
 * panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UFramework;


public class WindowBattleArray : WindowBase
{
    public Transform CurrencyParent;
    public CurrencyTitle title;

    private CurrencyTitle TitleObj;

    public List<CreatRoleModel> mCreatRoleModel;

    public BattleArraies mBattleArraies;
    public ChooseBattleArray mChooseBattleArray;
    public WatchBattleArray mWatchBattleArray;
    public SetBattleArray mSetBattleArray;


    /// <summary>
    /// Starts at -1, so the first assignment of 0 in Init counts as a change and triggers a
    /// refresh.
    /// </summary>
    int SelectSolt = -1;
    /// <summary>
    /// Write-only. Assigning the index that is already selected does nothing, so clicking the
    /// current slot again does not rebuild the panels.
    /// </summary>
    private int SetSelectSolt
    {
        set
        {
            if (SelectSolt != value)
            {
                SelectSolt = value;
                UpdateWindow();
            }
        }
    }
    private FormationLogic GetFormation
    {
        get
        {
            return Map.master.GetFormation;
        }
    }
    public override bool Init(params object[] parms)
    {
        SetSelectSolt = 0;

        if (TitleObj == null)
        {
            GameObject tempObj = Instantiate(title.gameObject, CurrencyParent);
            tempObj.transform.localPosition = Vector3.zero;
            TitleObj = tempObj.GetComponent<CurrencyTitle>();
        }
        if (TitleObj != null)
        {
            TitleObj.UpdateSelf();
        }
        InitFormationSlot();
        UpdateWindow();
        return base.Init(parms);
    }
    void UpdateWindow()
    {
        mBattleArraies.gameObject.SetActive(true);
        mBattleArraies.Init();

        // The index must fall inside UnLockList. For example, with 3 entries an index of 3 only
        // logs the error and leaves every panel as it was.
        if (GetFormation.UnLockList.Count > SelectSolt)
        {
            if (GetFormation.UnLockList[SelectSolt].UseFormation == null)
            {
                mChooseBattleArray.gameObject.SetActive(true);
                mChooseBattleArray.Init();
                mWatchBattleArray.gameObject.SetActive(false);
            }
            else
            {
                mChooseBattleArray.gameObject.SetActive(false);
                mWatchBattleArray.gameObject.SetActive(true);
                mWatchBattleArray.Init(SelectSolt, mCreatRoleModel);
            }
            mSetBattleArray.gameObject.SetActive(false);
        }
        else
        {
            MyDebug.LogError("选择了错误的格子");
        }
    }
    /// <summary>
    /// Hides the list, chooser and viewer so only the setup panel shows. The setup panel gets the
    /// current slot, the picked template id and the shared role models; GoBack restores the normal
    /// view through UpdateWindow.
    /// </summary>
    public void ChooseNewFormationClick(int Tid)
    {
        mSetBattleArray.gameObject.SetActive(true);
        mSetBattleArray.Init(SelectSolt, Tid, mCreatRoleModel,transform);
        mBattleArraies.gameObject.SetActive(false);
        mChooseBattleArray.gameObject.SetActive(false);
        mWatchBattleArray.gameObject.SetActive(false);
    }
    public void CloseClick()
    {
        mBattleArraies.Reset();
        Kernel<UIManager>.Instance().OpenWindow("WindowGate");
    }
    public void GoBack()
    {
        UpdateWindow();
    }
    public void ResetClick()
    {
        // Only sends the request for the selected slot; nothing on screen is refreshed here.
        Kernel<NetworkManager>.Instance().Send_Formation_UnActive(SelectSolt);
    }
    public void SetChooseSlot(int Index)
    {
        SetSelectSolt = Index;
    }
    void InitFormationSlot()
    {
        CFG_Player tempPlayer = Map.master.GetConfHero();
        for (int i = 0; i < GetFormation.UnLockList.Count; i++)
        {
            // Slot i is locked when its required master level in MasterLevel[i] is above the
            // current level. For example, a requirement of 10 at level 8 locks the slot.
            // MasterLevel needs at least as many entries as UnLockList.
            GetFormation.UnLockList[i].IsLock = tempPlayer.MasterLevel[i] > Map.master.m_MasterLevel;
        }
    }
}
