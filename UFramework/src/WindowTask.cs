/*
 * Fills a task window with one row per mission in the player's Thread, Branch or Daily list,
 * chosen by ChooseTitle 0, 1 or 2. Rows are TaskHead clones of a template, reused across switches,
 * with surplus rows hidden. Selecting a row through ChooseClick shows that mission's description,
 * target text and reward slots, and SetTrackTaskIdClick makes it the tracked mission. AddAttribute
 * is a separate small component that shows a value with an optional signed change.
 */
using System;
using System.Collections.Generic;
using UFramework;
using UnityEngine;
using UnityEngine.UI;
using UiExtComponent;
/// <summary>
/// 任务界面
/// </summary>
public class WindowTask : WindowBase
{
    #region UI相关组件
    /// <summary>
    /// Template row cloned under mView whenever more rows are needed.
    /// </summary>
    public TaskHead mHead;
    public GameObject mView;
    public Text MsgName;
    public Text TargetName;
    public AwardHead[] mAward;
    public BaseButtonGroup TitleButton;
    #endregion
    /// <summary>
    /// 当前任务
    /// </summary>
    Mission CurMission;
    /// <summary>
    /// 当前选择的任务类型
    /// </summary>
    int ChooseTitle;
    /// <summary>
    /// Pool of row instances reused across category switches; it only grows, and rows beyond the
    /// current list are hidden.
    /// </summary>
    List<TaskHead> mTaskList = new List<TaskHead>();
    public override bool Init(params object[] parms)
    {
        base.Init(parms);

        // Starts on category 0, the Thread list, with the title button group set to match.
        TitleButton.SetTargetOn(0);
        ChooseTitle = 0;
        InitTak();
        return true;
    }
    /// <summary>
    /// Reads the master's Task on every access instead of caching it.
    /// </summary>
    Task mTask
    {
        get
        {
            return Map.master.GetTask;
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    void InitTak()
    {
        // j counts the rows filled, and inside each loop it equals i.
        int j = 0;
        BaseButtonGroup toggle = mView.GetComponent<BaseButtonGroup>();
        switch (ChooseTitle)
        {
            case 0:
                for (int i = 0; i < mTask.Thread.Count; i++)
                {
                    if (j >= mTaskList.Count)
                    {
                        // A row is created only when the pool runs out, and ChooseClick is
                        // subscribed only at that moment, so reused rows are not subscribed twice.
                        GameObject obj = GameObject.Instantiate(mHead.gameObject, mView.transform);
                        mTaskList.Add(obj.GetComponent<TaskHead>());
                        mTaskList[i].ClickAction += ChooseClick;
                    }
                    mTaskList[j].gameObject.SetActive(true);
                    mTaskList[j].Init(mTask.Thread[i]);
                    // The first row is selected automatically and highlighted in the row group.
                    if (j == 0)
                    {
                        ChooseClick(mTask.Thread[i]);
                        toggle.SetTargetOn(mTaskList[0].GetComponent<BaseButton>());
                    }
                    j++;
                }
                break;
            case 1:
                for (int i = 0; i < mTask.Branch.Count; i++)
                {
                    if (j >= mTaskList.Count)
                    {
                        GameObject obj = GameObject.Instantiate(mHead.gameObject, mView.transform);
                        mTaskList.Add(obj.GetComponent<TaskHead>());
                        mTaskList[j].ClickAction += ChooseClick;
                    }
                    mTaskList[j].gameObject.SetActive(true);
                    mTaskList[j].Init(mTask.Branch[i]);
                    if (j == 0)
                    {
                        ChooseClick(mTask.Branch[i]);
                        toggle.SetTargetOn(mTaskList[0].GetComponent<BaseButton>());
                    }
                    j++;
                }
                break;
            case 2:
                for (int i = 0; i < mTask.Daily.Count; i++)
                {
                    if (j >= mTaskList.Count)
                    {
                        GameObject obj = GameObject.Instantiate(mHead.gameObject, mView.transform);
                        mTaskList.Add(obj.GetComponent<TaskHead>());
                        mTaskList[j].ClickAction += ChooseClick;
                    }
                    mTaskList[j].gameObject.SetActive(true);
                    mTaskList[j].Init(mTask.Daily[i]);
                    if (j == 0)
                    {
                        ChooseClick(mTask.Daily[i]);
                        toggle.SetTargetOn(mTaskList[0].GetComponent<BaseButton>());
                    }
                    j++;
                }
                break;
            default:
                break;
        }
        // Hides rows beyond the current list. When the list is empty but rows exist, the loop
        // starts at 0 and clears the selection with ChooseClick(null).
        for (; j < mTaskList.Count; j++)
        {
            mTaskList[j].gameObject.SetActive(false);
            if (j == 0)
            {
                ChooseClick(null);
            }
        }
    }
    /// <summary>
    /// 选择任务
    /// </summary>
    /// <param name="ChooseMission">选择的任务</param>
    void ChooseClick(Mission ChooseMission)
    {
        CurMission = ChooseMission;

        if (CurMission != null)
        {
            MsgName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(CurMission.GetConf.Describe);
            CFG_Rewards tms = Kernel<ConfigLoaderManager>.Instance().GetRewards(CurMission.GetConf.AwardId);
            // The first tms.Rewards.Count slots are filled and the rest hidden: with 4 slots and 2
            // rewards, slots 0 and 1 show and 2 and 3 hide. Rewards beyond the slot count are not
            // shown.
            for (int i = 0; i < mAward.Length; i++)
            {
                if (i < tms.Rewards.Count)
                {
                    mAward[i].gameObject.SetActive(true);
                    mAward[i].Init(tms.Rewards[i]);
                }
                else
                {
                    mAward[i].gameObject.SetActive(false);
                }
            }
            TargetName.text = CurMission.GetTarget();
        }
        else
        {
            // With no mission selected, every reward slot is hidden and both texts are blanked.
            for (int i = 0; i < mAward.Length; i++)
            {
                mAward[i].gameObject.SetActive(false);
                MsgName.text = string.Empty;
                TargetName.text = string.Empty;
            }
        }
    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void CloseTaskClick()
    {
        Kernel<UIManager>.Instance().CloseWindow(m_name);
    }
    /// <summary>
    /// 设置当前追踪的任务
    /// </summary>
    public void SetTrackTaskIdClick()
    {
        if (CurMission != null)
        {
            // Selecting the mission already being tracked shows a one-button notice and leaves
            // tracking unchanged; with no selection nothing happens.
            if (Map.master.GetTask.MissionId == CurMission.MissionId)
            {
                Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400019), null, null);               
                return;
            }
            Map.master.GetTask.MissionId = CurMission.MissionId;
        }
    }
    /// <summary>
    /// 选择标题
    /// </summary>
    public void ChooseTitleClick(int Type)
    {
        // Clicking the current category does nothing; a different one rebuilds the list and
        // selects its first mission.
        if (ChooseTitle != Type)
        {
            ChooseTitle = Type;
            InitTak();
        }
    }
}

/// <summary>
/// Shows a base value and, when the change is nonzero, the signed change beside it.
/// </summary>
public class AddAttribute : MonoBehaviour
{
    public Text OldCount;
    public GameObject IsAddobj;
    public Text AddCount;


    public void Init(int old,int add)
    {
        OldCount.text = old.ToString();
        if (add != 0)
        {
            IsAddobj.SetActive(true);
            // Positive changes get an explicit "+", and negative ones already carry "-" from
            // ToString, so 5 shows "+5" and -3 shows "-3".
            AddCount.text = (add > 0 ? "+" : "") + add.ToString();
        }
        else
        {
            IsAddobj.SetActive(false);
        }
    }
}
