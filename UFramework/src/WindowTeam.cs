/*
 * Edits fighter lineups. A pooled, sorted list of general icons is shown, and a long press adds a
 * general to the selected lineup. The team heads remove generals through GeneralTeam. Edits write
 * into the array GetTeams returns and raise IsChange; the lineup is sent to the server when
 * another lineup is picked or the window closes. ChooseTeamId selects which lineup is shown and
 * edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UFramework;
using UiExtComponent;
using UnityEngine;

/// <summary>
/// 队伍
/// </summary>
public class WindowTeam : WindowBase
{
    public GeneralIcon mGeneralHeadPfb;
    public Transform mContent;
    public List<TeamHead> mTeamList;
    /// <summary>
    /// Pooled icons; entries past the sorted list's length are hidden.
    /// </summary>
    List<GeneralIcon> mGeneraList = new List<GeneralIcon>();
    public BaseButtonGroup mBaseButtonGroup;

    public Radio UsedBtn;
    public Radio UseTitle;
    public BaseButtonGroup TitleGroup;
    /// <summary>
    /// Set by any add or remove, including one that changes nothing, and cleared once the lineup is
    /// sent.
    /// </summary>
    bool IsChange;
    int ChooseTeamId;//选中的阵容id
    bool IsShowJobSort = true;//是否是按职业排序
    public override bool Init(params object[] parms)
    {
        base.Init(parms);
        InitGeneral();
        ChooseTeamId = 0;
        TitleGroup.SetTargetOn(0);
        InitTeamGeneral();
        for (int i = 0; i < mTeamList.Count; i++)
        {
            mTeamList[i].CallBackAction = GeneralTeam;
        }
        IsChange = false;
        return true;
    }
    void InitGeneral()
    {
        var list = GetGeneralSort();
        for (int i = 0; i < list.Count; i++)
        {
            if (i >= mGeneraList.Count)
            {
                var Genral = Instantiate(mGeneralHeadPfb, mContent);
                mGeneraList.Add(Genral);
                Genral.LongClickAction = ChooseGeneralCallBack;
                Genral.GetComponent<BaseButton>().group = mBaseButtonGroup;
            }
            mGeneraList[i].gameObject.SetActive(true);
            mGeneraList[i].Init(list[i].instanceId, ChooseTeamId);
            // Every shown icon's button is reset to Normal here, unlike UpdateGeneral, which sets
            // the state only on new icons.
            mGeneraList[i].GetComponent<BaseButton>().state = ButtonStateType.Normal;
        }
        for (int i = list.Count; i < mGeneraList.Count; i++)
            mGeneraList[i].gameObject.SetActive(false);
    }
    public void UpdateGeneral()
    {
        var list = GetGeneralSort();
        for (int i = 0; i < list.Count; i++)
        {
            if (i >= mGeneraList.Count)
            {
                var Genral = Instantiate(mGeneralHeadPfb, mContent);
                mGeneraList.Add(Genral);
                Genral.LongClickAction = ChooseGeneralCallBack;
                Genral.GetComponent<BaseButton>().group = mBaseButtonGroup;
                Genral.GetComponent<BaseButton>().state = ButtonStateType.Normal;
            }
            mGeneraList[i].gameObject.SetActive(true);
            mGeneraList[i].Init(list[i].instanceId, ChooseTeamId);
        }
        for (int i = list.Count; i < mGeneraList.Count; i++)
            mGeneraList[i].gameObject.SetActive(false);
    }
    /// <summary>
    /// 初始化选中阵容的武将
    /// </summary>
    void InitTeamGeneral()
    {
        // mTeamList needs at least as many entries as the returned array has slots.
        var tlist = Map.master.GetTeamLogic.GetTeams(ChooseTeamId);
        for (int i = 0; i < tlist.Length; i++)
        {
            mTeamList[i].Init(tlist[i]);
        }
        UpdateBtn();
    }
    /// <summary>
    /// 更新使用状态
    /// </summary>
    public void UpdateBtn()
    {
        if (ChooseTeamId == Map.master.GetTeamLogic.ActiveId)
        {
            // Radio 1 marks that the shown lineup is the active one.
            UsedBtn.SetRadio(1);
        }
        else
        {
            UsedBtn.SetRadio(0);
        }
        // The title radio is indexed by the active lineup id itself.
        UseTitle.SetRadio(Map.master.GetTeamLogic.ActiveId);
    }
    /// <summary>
    /// 获得排序后
    /// </summary>
    List<GeneralLogic> GetGeneralSort()
    {
        List<GeneralLogic> GeneralList = Map.master.GetGeneralLogicDic.GetSortList();
        // By job, the order is JobType ascending; otherwise it is Star descending. OrderBy keeps
        // ties in GetSortList order.
        return IsShowJobSort ? GeneralList.OrderBy(s => s.GetConf().JobType).ToList() : GeneralList.OrderByDescending(s => s.GetConf().Star).ToList();
    }
    /// <summary>
    /// 选择武将加入阵容
    /// </summary>
    void ChooseGeneralCallBack(ulong Id, Transform Tra)
    {
        GeneralTeam(true, Id);
    }
    /// <summary>
    /// A slot holding 0 is empty. Adding fills the first empty slot, and nothing is added when the
    /// lineup is full or already holds the id. Removing clears the first slot holding the id.
    /// </summary>
    void GeneralTeam(bool IsAdd, ulong Id)
    {
        IsChange = true;
        var mTeam = Map.master.GetTeamLogic.GetTeams(ChooseTeamId);
        if (IsAdd)
        {
            if (!mTeam.Contains(Id))
            {
                for (int i = 0; i < mTeam.Length; i++)
                {
                    if (mTeam[i] == 0)
                    {
                        mTeam[i] = Id;
                        break;
                    }
                }
            }
        }
        else
        {
            if (mTeam.Contains(Id))
            {
                for (int i = 0; i < mTeam.Length; i++)
                {
                    if (mTeam[i] == Id)
                    {
                        mTeam[i] = 0;
                        break;
                    }
                }
            }
        }
        // Both the team heads and the icons are redrawn, since an icon's look depends on the
        // selected lineup.
        InitTeamGeneral();
        UpdateGeneral();
    }
    /// <summary>
    /// 使用队伍
    /// </summary>
    public void UseTeamClick()
    {
        // Makes the selected lineup the active one on the server.
        Kernel<NetworkManager>.Instance().Send_Fighter_Active(ChooseTeamId);
    }
    /// <summary>
    /// 切换阵容
    /// </summary>
    public void SwapTeamClick(int Team)
    {
        // Any pending edit is sent for the old lineup before ChooseTeamId changes, so it goes to
        // the right id.
        if (IsChange)
        {
            //设置阵容
            Kernel<NetworkManager>.Instance().Send_Fighter_Ganduo(ChooseTeamId);
            IsChange = false;
        }
        if (ChooseTeamId != Team)
        {
            ChooseTeamId = Team;
            InitTeamGeneral();
            UpdateGeneral();
        }
    }
    public void CloseClick()
    {
        if (IsChange)
        {
            //设置阵容
            Kernel<NetworkManager>.Instance().Send_Fighter_Ganduo(ChooseTeamId);
            IsChange = false;
        }
        Kernel<UIManager>.Instance().CloseWindow(m_name);
    }
    /// <summary>
    /// The list is redrawn only when the sort mode actually changes.
    /// </summary>
    public void GeneraoSortClick(bool IsJob)
    {
        if (IsShowJobSort != IsJob)
        {
            IsShowJobSort = IsJob;
            UpdateGeneral();
        }
    }
}
