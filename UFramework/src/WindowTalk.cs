/*
 * Drives an NPC or mission dialogue window. Init picks where the lines come from: an NPC's
 * configured talk, or language entries chosen by the state of a mission. SetTalk and Init fill
 * mTalk, and SetAnimation shows one line at a time while advancing CurUseCount. Each line hands
 * m_TalkAnimation a callback, and once the last line is on screen that callback shows one action
 * button: task, reward, shop, treatment, or the NoThing marker. NextClick, BeforClick and
 * SkipClick move CurUseCount and re-enter SetAnimation, while UseCount records how far the player
 * has already read. The click handlers at the end send mission requests to the game server, open
 * shop or prompt windows, or rebuild the dialogue.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对话界面
/// </summary>
public class WindowTalk : WindowBase
{
    #region UI相关组件
    /// <summary>
    /// Radio whose selected index OpenSubTalk sets from the NPC function type, or to 7 when the NPC
    /// has mission talk; CloseSubTalk resets it to 0.
    /// </summary>
    public Radio m_Talk;
    /// <summary>
    /// Plays each line's text; PlayOver is called on it before most moves to another line, and the
    /// callback given to ShowTextAnimation decides which action button appears.
    /// </summary>
    public TalkAnimation m_TalkAnimation;
    public Text NpcName;
    /// <summary>
    /// Skip button: NextClick shows it when advancing past the first line of a dialogue longer than
    /// two lines, and it is hidden whenever an action button is revealed or the window is reset.
    /// </summary>
    public GameObject Skip;
    /// <summary>
    /// Action buttons (award, task, shop, treatment, nothing): SetAnimation hides them as each line
    /// starts, and the line callbacks reveal them only once the last line has been shown.
    /// </summary>
    public GameObject AwardObj;
    public GameObject TaskObj;
    public GameObject OpenShop;
    public GameObject OpenTreatment;
    public GameObject NoThing;
    /// <summary>
    /// Portrait of whoever speaks the current line, set per line from its NameType.
    /// </summary>
    public IconHeadModel mIconHeadModel;
    /// <summary>
    /// NPC
    /// </summary>
    NPC mNpc;
    #endregion
    /// <summary>
    /// 对话内容
    /// </summary>
    List<CFG_Npc.Talk> mTalk = new List<CFG_Npc.Talk>();
    /// <summary>
    /// 当前对话
    /// </summary>
    int CurUseCount;
    /// <summary>
    /// 已阅的信息
    /// </summary>
    int UseCount;
    /// <summary>
    /// 当前任务
    /// </summary>
    int TaskId;
    /// <summary>
    /// Accepts three call shapes. A single NPC gives the full mission-aware dialogue with the
    /// sub-talk closed. A single int mission id gives that mission's talk. An NPC plus any second
    /// argument gives the NPC's plain talk list with the sub-talk opened. Any other argument count
    /// leaves the window with no lines and only the buttons hidden.
    /// </summary>
    public override bool Init(params object[] parms)
    {
        base.Init(parms);
        // Every button starts hidden; the animation callbacks reveal the right one when the final
        // line has been displayed.
        TaskObj.SetActive(false);
        AwardObj.SetActive(false);
        OpenShop.SetActive(false);
        OpenTreatment.SetActive(false);
        NoThing.SetActive(false);
        Skip.SetActive(false);

        if (parms.Length == 1)
        {
            if (parms[0] is NPC)
            {
                mNpc = (NPC)parms[0];
                // Opens the shop novice guidance on top when that guidance is still pending for
                // the player and this NPC has a function other than None or Collection.
                if (Guidance.IsPlayGuid(GuidType.GuidType_Shop_, Map.master.instanceId, Map.master.m_MasterLevel) && mNpc.Npcconf.NpcFunct.FunctionType != eNpcFunctionType.None&& mNpc.Npcconf.NpcFunct.FunctionType != eNpcFunctionType.Collection)
                {
                    Kernel<UIManager>.Instance().OpenWindow("WindowNoviceGuidance", GuidType.GuidType_Shop_, null, true);
                }
                // SetTalk must fill mTalk before SetAnimation, which reads mTalk[CurUseCount] and
                // throws on an empty list.
                SetTalk();
                SetAnimation();
                CloseSubTalk();
            }
            else if (parms[0] is int)
            {
                // Only the accepted-list check selects the text here: an accepted mission uses
                // GetTalkId and every other state uses TalkId, whereas SetTalk also looks at
                // completion and the target NPC.
                TaskId = (int)parms[0];
                CFG_Mission cit = Kernel<ConfigLoaderManager>.Instance().GetMissionConfig(TaskId);
                if (Map.master.GetTask.Accpet.Contains(TaskId))
                {
                    // One language entry holds several lines separated by "/|"; replacing that
                    // pair with '&' lets a single-character Split cut it, so "Hi/|Bye" becomes two
                    // Talk entries "Hi" and "Bye". Any '&' already in the text also splits.
                    string str = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(cit.GetTalkId).Replace("/|", "&");
                    string[] languages = str.Split('&');
                    for (int i = 0; i < languages.Length; i++)
                    {
                        mTalk.Add(new CFG_Npc.Talk(languages[i]));
                    }
                }
                else
                {
                    // Same split as above, applied to the mission's TalkId entry.
                    string str = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(cit.TalkId).Replace("/|", "&");
                    string[] languages = str.Split('&');
                    for (int i = 0; i < languages.Length; i++)
                    {
                        mTalk.Add(new CFG_Npc.Talk(languages[i]));
                    }
                }

                SetAnimation();
                CloseSubTalk();
            }
        }

        if (parms.Length == 2)
        {
            // The second argument is never read; parms[0] is cast directly, so a first argument
            // that is not an NPC throws InvalidCastException.
            mNpc = (NPC)parms[0];
            if (Guidance.IsPlayGuid(GuidType.GuidType_Shop_, Map.master.instanceId, Map.master.m_MasterLevel) && mNpc.Npcconf.NpcFunct.FunctionType != eNpcFunctionType.None && mNpc.Npcconf.NpcFunct.FunctionType != eNpcFunctionType.Collection)
            {
                Kernel<UIManager>.Instance().OpenWindow("WindowNoviceGuidance", GuidType.GuidType_Shop_, null, true);
            }

            UseCount = 0;
            CurUseCount = 0;
            mTalk.Clear();
            TaskId = 0;
            // Unlike the one-argument NPC path, this one opens the sub-talk radio and head tag. It
            // uses only the NPC's configured talk, and TaskId stays 0, so every line's callback is
            // OpenNextButton.
            OpenSubTalk();
            for (int i = 0; i < mNpc.Npcconf.TalkList.Count; i++)
            {
                mTalk.Add(mNpc.Npcconf.TalkList[i]);
            }
            SetAnimation();
        }

        return true;
    }
    /// <summary>
    /// 关闭界面前的时候
    /// </summary>
    public override void AfterExit()
    {
        // Clears the radio and the master's head tag before the base class finishes closing, so no
        // dialogue tag remains once the window is gone.
        CloseSubTalk();
        base.AfterExit();
    }
    /// <summary>
    /// 重置对话
    /// </summary>
    public void ResetMyself()
    {
        // Ends the current text animation before the lines are rebuilt.
        m_TalkAnimation.PlayOver();
        TaskObj.SetActive(false);
        AwardObj.SetActive(false);
        OpenShop.SetActive(false);
        OpenTreatment.SetActive(false);
        NoThing.SetActive(false);
        Skip.SetActive(false);

        // Rebuilds the lines from the NPC's current mission state and restarts at the first line.
        SetTalk();
        SetAnimation();
        CloseSubTalk();
    }
    /// <summary>
    /// 设置对话
    /// </summary>
    private void SetTalk()
    {
        // Both counters restart at zero because SetAnimation indexes mTalk by CurUseCount.
        UseCount = 0;
        CurUseCount = 0;
        mTalk.Clear();

        // A nonzero id means this NPC has mission talk for the player; zero falls back to the
        // NPC's configured talk list.
        TaskId = Map.master.GetTask.GetMissionTalk(mNpc.Tid);
        string str = string.Empty;
        if (TaskId == 0)
        {
            for (int i = 0; i < mNpc.Npcconf.TalkList.Count; i++)
            {
                mTalk.Add(mNpc.Npcconf.TalkList[i]);
            }
        }
        else
        {
            CFG_Mission cit = Kernel<ConfigLoaderManager>.Instance().GetMissionConfig(TaskId);
            // Order matters: the accepted list is checked first, so GetMission is only queried for
            // ids outside it. Text choice: accepted uses GetTalkId, completed uses TalkId, in
            // progress with a target NPC uses TargetalkId, otherwise TalkId.
            if (Map.master.GetTask.Accpet.Contains(TaskId))
            {
                str = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(cit.GetTalkId).Replace("/|", "&");
                string[] languages = str.Split('&');
                for (int i = 0; i < languages.Length; i++)
                {
                    mTalk.Add(new CFG_Npc.Talk(languages[i]));
                }
            }
            else if (Map.master.GetTask.GetMission(TaskId).IsComplete)
            {
                str = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(cit.TalkId).Replace("/|", "&");
                string[] languages = str.Split('&');
                for (int i = 0; i < languages.Length; i++)
                {
                    mTalk.Add(new CFG_Npc.Talk(languages[i]));
                }
            }
            else if (!Map.master.GetTask.GetMission(TaskId).IsComplete && Map.master.GetTask.GetMission(TaskId).GetConf.TargetNpc != 0)
            {
                str = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(cit.TargetalkId).Replace("/|", "&");
                string[] languages = str.Split('&');
                for (int i = 0; i < languages.Length; i++)
                {
                    mTalk.Add(new CFG_Npc.Talk(languages[i]));
                }
            }
            else
            {
                // In progress with no target NPC uses TalkId, the same entry as a completed
                // mission.
                str = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(cit.TalkId).Replace("/|", "&");
                string[] languages = str.Split('&');
                for (int i = 0; i < languages.Length; i++)
                {
                    mTalk.Add(new CFG_Npc.Talk(languages[i]));
                }
            }
        }
    }
    /// <summary>
    /// 设置动画
    /// </summary>
    private void SetAnimation()
    {
        // Skip is left as it is; only the action buttons are hidden while a new line plays.
        TaskObj.SetActive(false);
        AwardObj.SetActive(false);
        OpenShop.SetActive(false);
        OpenTreatment.SetActive(false);
        NoThing.SetActive(false);
        // Throws unless CurUseCount is below mTalk.Count. NextClick returns at the end of the
        // list, and BeforClick and SkipClick set it to a valid index before calling here.
        string str = mTalk[CurUseCount].Msg;
        if (mTalk[CurUseCount].Msg.Contains("{0}"))
        {
            // Lines containing "{0}" get the player's entity name substituted.
            str = String.Format(str, Map.master.entityName);
        }
        // Callback choice: an accepted mission or one still in progress leads to OpenGetTask, and
        // a completed one to OpenAward. A nonzero TaskId outside the accepted list is either
        // complete or not, so the final else is reached only when TaskId is 0.
        if (TaskId != 0 && Map.master.GetTask.Accpet.Contains(TaskId))
        {
            m_TalkAnimation.ShowTextAnimation(str, true, OpenGetTask);
        }
        else if (TaskId != 0 && Map.master.GetTask.GetMission(TaskId).IsComplete)
        {
            m_TalkAnimation.ShowTextAnimation(str, true, OpenAward);
        }
        else if (TaskId != 0 && !Map.master.GetTask.GetMission(TaskId).IsComplete)
        {
            m_TalkAnimation.ShowTextAnimation(str, true, OpenGetTask);
        }       
        else
        {
            // UseCount is the furthest point already read, and the flag is true only for a line
            // not read before. Example: after reading three lines UseCount is 3; BeforClick back
            // to index 1 gives CurUseCount 1, which differs, so false is passed.
            if (UseCount == CurUseCount)
            {
                m_TalkAnimation.ShowTextAnimation(str, true, OpenNextButton);
            }
            else
            {
                m_TalkAnimation.ShowTextAnimation(str, false, OpenNextButton);
            }
        }

        // NameType 0 means the player speaks: the name is the player's, and the portrait is the
        // current general's talk resource for its grade and face. Any other value is an NPC config
        // id that supplies both name and portrait.
        NpcName.text = mTalk[CurUseCount].NameType == 0 ? Map.master.entityName : Kernel<ConfigLoaderManager>.Instance().GetNpcConfig(mTalk[CurUseCount].NameType).NpcName;
        if (mTalk[CurUseCount].NameType == 0)
        {
            GeneralLogic gl = Map.master.GetGeneralLogicDic.GetValueT(Map.master.GeneralId);
            mIconHeadModel.Init(gl.GetConf().GetTalkRes(gl.Attr.Grade,gl.FaceId));
        }
        else
        {
            //NPC的头像
            mIconHeadModel.Init(Kernel<ConfigLoaderManager>.Instance().GetNpcConfig(mTalk[CurUseCount].NameType).TalkRes);
        }
        // After this increment CurUseCount is both the index of the next line and the number of
        // lines shown, so CurUseCount == mTalk.Count means the last line is on screen; every
        // callback and click handler relies on this.
        CurUseCount++;
    }
    /// <summary>
    /// 打开下一步的按钮
    /// </summary>
    private void OpenNextButton()
    {
        // Acts only once the last line is shown. Grocery, Weapon, Cloth and Pub show OpenShop,
        // Doctor shows OpenTreatment, Collection shows nothing, and None shows NoThing.
        if (mTalk.Count == CurUseCount && mNpc.Npcconf.NpcFunct.FunctionType != eNpcFunctionType.None)
        {
            Skip.SetActive(false);
            switch (mNpc.Npcconf.NpcFunct.FunctionType)
            {
                case eNpcFunctionType.Grocery:
                    OpenShop.SetActive(true);
                    break;
                case eNpcFunctionType.Weapon:
                    OpenShop.SetActive(true);
                    break;
                case eNpcFunctionType.Doctor:
                    OpenTreatment.SetActive(true);
                    break;
                case eNpcFunctionType.Cloth:
                    OpenShop.SetActive(true);
                    break;
                case eNpcFunctionType.Pub:
                    OpenShop.SetActive(true);
                    break;
            }
        }
        else if (mTalk.Count == CurUseCount && mNpc.Npcconf.NpcFunct.FunctionType == eNpcFunctionType.None)
        {
            Skip.SetActive(false);
            NoThing.SetActive(true);
        }
        // Keeps UseCount at the highest count of lines shown, so going back never lowers it.
        if (UseCount < CurUseCount)
        {
            UseCount = CurUseCount;
        }
    }
    /// <summary>
    /// 打开奖励按钮
    /// </summary>
    private void OpenAward()
    {
        // Before the last line this falls back to OpenNextButton, which at that point only updates
        // UseCount, since mTalk.Count differs from CurUseCount.
        if (mTalk.Count == CurUseCount)
        {
            Skip.SetActive(false);
            AwardObj.SetActive(true);
        }
        else
        {
            OpenNextButton();
        }
    }
    /// <summary>
    /// 打开接收任务按钮
    /// </summary>
    private void OpenGetTask()
    {
        // Same pattern as OpenAward, but reveals the task button.
        if (mTalk.Count == CurUseCount)
        {
            Skip.SetActive(false);
            TaskObj.SetActive(true);
        }
        else
        {
            OpenNextButton();
        }
    }
    /// <summary>
    /// 打开子对话
    /// </summary>
    private void OpenSubTalk()
    {
        // Mission talk for this NPC takes precedence over its function, giving head tag Task and
        // radio index 7.
        bool end = Map.master.GetTask.GetMissionTalk(mNpc.Tid) != 0;


        if (end)
        {
            Map.master.SetHeadTag(HeroHeadTag.Task);
            m_Talk.SetRadio(7);
        }
        else
        {
          
            // The radio index is the numeric value of the function type, so the radio's options
            // line up with that enum's values.
            m_Talk.SetRadio((int)mNpc.Npcconf.NpcFunct.FunctionType);
            switch (mNpc.Npcconf.NpcFunct.FunctionType)
            {
                case eNpcFunctionType.None:
                    Map.master.SetHeadTag(HeroHeadTag.Dialog);
                    break;
                case eNpcFunctionType.Weapon:
                    Map.master.SetHeadTag(HeroHeadTag.DialogSmithy);
                    break;
                case eNpcFunctionType.Grocery:
                    Map.master.SetHeadTag(HeroHeadTag.DialogGrocery);
                    break;
                case eNpcFunctionType.Doctor:
                    Map.master.SetHeadTag(HeroHeadTag.DialogHospital);
                    break;
                case eNpcFunctionType.Pub:
                    Map.master.SetHeadTag(HeroHeadTag.Pub);
                    break;
                case eNpcFunctionType.Collection:
                    Map.master.SetHeadTag(HeroHeadTag.Collect);
                    break;
                case eNpcFunctionType.Cloth:
                    Map.master.SetHeadTag(HeroHeadTag.DialogClothing);
                    break;

                default:
                    break;
            }
        }
    }
    /// <summary>
    /// 关闭子类型界面
    /// </summary>
    private void CloseSubTalk()
    {
        // Radio index 0 with NoneTag is the resting state restored on the NPC open path, on reset
        // and on exit.
        m_Talk.SetRadio(0);
        Map.master.SetHeadTag(HeroHeadTag.NoneTag);
    }


    /// <summary>
    /// 下一句
    /// </summary>
    public void NextClick()
    {
        // A click after the only line of a one-line dialogue with no mission and no NPC function
        // closes the window, since no action button appears in that case.
        if (CurUseCount == mTalk.Count && mTalk.Count == 1 && TaskId == 0 && mNpc.Npcconf.NpcFunct.FunctionType == eNpcFunctionType.None)
        {
            Kernel<UIManager>.Instance().CloseWindow(m_name);
            return;
        }
        // Once the last line is shown, further clicks do nothing and the action buttons take over.
        if (CurUseCount == mTalk.Count)
        {
            return;
        }
        // CurUseCount 1 means the first line is shown; with three or more lines, Skip appears as
        // the second line starts.
        if (CurUseCount == 1 && mTalk.Count > 2)
        {
            Skip.SetActive(true);
        }
        m_TalkAnimation.PlayOver();
        SetAnimation();

    }
    /// <summary>
    /// 点击上一步
    /// </summary>
    public void BeforClick()
    {
        // CurUseCount is one past the shown line, so the previous line sits at CurUseCount - 2.
        // Example: showing index 2 (CurUseCount 3) sets 1, and SetAnimation then shows index 1 and
        // leaves CurUseCount at 2. A value below 2 means the first line is showing.
        if (CurUseCount < 2)
        {
            return;
        }
        CurUseCount -= 2;
        SetAnimation();
    }
    /// <summary>
    /// 跳过
    /// </summary>
    public void SkipClick()
    {
        Skip.SetActive(false);
        // Jumps to the last index and sets UseCount equal to it, so the line is treated as unread.
        // After SetAnimation's increment, CurUseCount equals mTalk.Count and the final callback
        // can reveal the action button.
        CurUseCount = mTalk.Count - 1;
        UseCount = CurUseCount;
        m_TalkAnimation.PlayOver();
        SetAnimation();
    }
    /// <summary>
    /// 点击领取奖励
    /// </summary>
    public void GetAwardClick()
    {

        PackageBody.Reset();
        // The request body is just the mission id; the window is not closed here.
        PackageBody.WriteInt(TaskId);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmMissionSubmitReq);
    }
    /// <summary>
    /// 点击接收任务
    /// </summary>
    public void GetTaskClick()
    {
        // For an accepted mission, sends the accept request and closes. Otherwise only the type of
        // the mission's first target picks the action.
        if (Map.master.GetTask.Accpet.Contains(TaskId))
        {
            //领取接受任务
            PackageBody.Reset();
            PackageBody.WriteInt(TaskId);
            Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmMissionAcceptReq);
            Kernel<UIManager>.Instance().CloseWindow(m_name);
            return;
        }
        else
        {
            Mission mis = Map.master.GetTask.GetMission(TaskId);
            if (mis.IsComplete)
            {
                // A completed mission is meant to show the award button instead, so reaching here
                // only logs an error and closes.
                MyDebug.LogError("已经完成的任务不可以进入这里");
                Kernel<UIManager>.Instance().CloseWindow(m_name);
                return;
            }
            else if (mis.GetConf.mMissionTarget[0].type == eMissionTargetType.Clearance)
            {               
                Master master = Map.master;
                if (master == null) return;
                List<GeneralLogic> list = master.GetGeneralLogicDic.GetSortList();
                // j becomes true if any general in the list is not dead; with none alive, the
                // battle request is not sent.
                bool j = false;
                for (int i = 0; i < list.Count; i++)
                {
                    if (!list[i].IsDead())
                    {
                        j = true;
                    }
                }
                if (!j)
                {
                    MyDebug.LogError("没有可以出战的武将!");
                    return;
                }
                // TransId serves as the battle id for Clearance targets and as the map id for
                // VisitCity targets.
                Kernel<WorldManager>.Instance().war.SendPveStartReq(mis.GetConf.TransId);
                return;
            }
            else if (mis.GetConf.mMissionTarget[0].type == eMissionTargetType.VisitCity)
            {
                int mapId = mis.GetConf.TransId;
                CFG_Map cit = Kernel<ConfigLoaderManager>.Instance().GetMapConfig(mapId);
                if (cit == null) return;
                int cou = cit.VisistCondition;
                // A nonzero VisistCondition must be in the player's PassedWarSet before travel.
                // Otherwise a language message is set on the transport gate window when that
                // window exists, and nothing is sent.
                if (cou != 0)                
                {                   
                    if (!Map.master.PassedWarSet.Contains((uint)cou))
                    {
                        WindowTransGate wtg = Kernel<UIManager>.Instance().GetWindow<WindowTransGate>("WindowTransGate");
                        if (wtg != null)
                        {
                            wtg.SetTalk(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400122));
                        }                      
                        return;
                    }
                }               
                // The change-map body is the map id as a uint, then the destination X and Y floats
                // from the mission config. Target types other than Clearance and VisitCity send
                // nothing.
                PackageBody.Reset();
                PackageBody.WriteUint((uint)mapId);
                PackageBody.WriteFloat(mis.GetConf.PointX);
                PackageBody.WriteFloat(mis.GetConf.PointY);
                Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmChangeMapReq);
                MyDebug.Log(string.Format("发送传送门请求访问消息给服务器,目标地图:[{0}]", mis.GetConf.TransId));
            }
        }
    }
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void CloseClick()
    {
        Kernel<UIManager>.Instance().CloseWindow(m_name);
    }

    /// <summary>
    /// 打开商店
    /// </summary>
    public void OpenTheShop()
    {
        // Pub NPCs open the pub window and every other function opens the buy shop; both receive
        // the NPC's function id.
        if (mNpc.Npcconf.NpcFunct.FunctionType == eNpcFunctionType.Pub)
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowPub", mNpc.Npcconf.NpcFunct.NpcFunctionId);
        }
        else
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowShopBuy", mNpc.Npcconf.NpcFunct.NpcFunctionId);
        }
    }
    /// <summary>
    /// 打开治疗界面
    /// </summary>
    public void OpenTheTreatment()
    {
        List<GeneralLogic> list = Map.master.GetGeneralLogicDic.GetSortList();
        Dictionary<eCurrencyType, int> d = new Dictionary<eCurrencyType, int>();
        // Totals the healing cost per currency across all generals: dead ones add ReliveCost,
        // living ones below HpMaxPlus add RestoreCost, and healthy ones add nothing. Example: two
        // dead generals costing 100 of currency A each plus one wounded costing 20 of B give {A:
        // 200, B: 20}.
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].IsDead())
            {
                if (d.ContainsKey((eCurrencyType)list[i].GetConf().ReliveCost.TpId))
                {
                    d[(eCurrencyType)list[i].GetConf().ReliveCost.TpId] = d[(eCurrencyType)list[i].GetConf().ReliveCost.TpId] + list[i].GetConf().ReliveCost.Count;
                }
                else
                {
                    d.Add((eCurrencyType)list[i].GetConf().ReliveCost.TpId, list[i].GetConf().ReliveCost.Count);
                }
            }
            else
            {
                if (list[i].Attr.CurrentHp != list[i].Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus)
                {
                    if (d.ContainsKey((eCurrencyType)list[i].GetConf().RestoreCost.TpId))
                    {
                        d[(eCurrencyType)list[i].GetConf().RestoreCost.TpId] = d[(eCurrencyType)list[i].GetConf().RestoreCost.TpId] + list[i].GetConf().RestoreCost.Count;
                    }
                    else
                    {
                        d.Add((eCurrencyType)list[i].GetConf().RestoreCost.TpId, list[i].GetConf().RestoreCost.Count);
                    }
                }
            }
        }
        string str = string.Empty;
        bool isAdd = true;
        foreach (var item in d.Keys)
        {
            // Currency names come from the other-item config of type 1, keyed by the currency
            // value, and each entry is appended as " name*amount ".
            CFG_OtherItem itemconfig = Kernel<ConfigLoaderManager>.Instance().GetOtherItem(1, (int)item);

            str = str + string.Format(" {0}*{1} ", Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(itemconfig.ItemName), d[(eCurrencyType)item].ToString());
            // Once one currency is short, isAdd stays false and later currencies are not checked.
            if (isAdd)
            {
                isAdd = Map.master.GetCurrency.MoneyIsEnough((eCurrencyType)item, d[(eCurrencyType)item]);
            }
        }
        string stmpTips = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400038), str);
        // When nobody needs healing, a one-button notice opens. When a currency is short, another
        // language line is appended after "/t" and a two-button prompt shows the formatted cost
        // list.
        if (d.Count == 0)
        {                    
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400040) ,null,null);
        }
        else if (!isAdd)
        {        
            stmpTips = stmpTips + "/t" + Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400039);
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_TwoButton, stmpTips,  null, null);
           
        }

        // This variant closes the dialogue after the checks; OpenTheTreatmentClick runs the same
        // checks and leaves the window open.
        Kernel<UIManager>.Instance().CloseWindow(m_name);
    }

    /// <summary>
    /// 获得新的任务
    /// </summary>
    public void GetNewTask()
    {
        // When TaskId is 0, nothing happens.
        if (TaskId != 0)
        {
            CFG_Mission cit = Kernel<ConfigLoaderManager>.Instance().GetMissionConfig(TaskId);
            if (mNpc == null)
            {
                Kernel<UIManager>.Instance().CloseWindow(m_name);
                return;
            }
            // Applies to MissionType 1 with a follow-up ActivMission. The dialogue restarts
            // instead of closing if that follow-up is in the player's Thread list and still
            // involves this NPC: in progress and delivered by it, or complete and targeted at or
            // delivered by it. In every other case the window closes.
            if (cit.MissionType == 1 && cit.ActivMission != 0)
            {
                CFG_Mission citq = Kernel<ConfigLoaderManager>.Instance().GetMissionConfig(cit.ActivMission);
                for (int i = 0; i < Map.master.GetTask.Thread.Count; i++)
                {
                    if (Map.master.GetTask.Thread[i].MissionId == citq.ID)
                    {
                        if ((!Map.master.GetTask.Thread[i].IsComplete && citq.DeliverNpcId == mNpc.Tid) || (Map.master.GetTask.Thread[i].IsComplete && (citq.TargetNpc == mNpc.Tid || citq.DeliverNpcId == mNpc.Tid)))
                        {
                            TaskObj.SetActive(false);
                            AwardObj.SetActive(false);
                            OpenShop.SetActive(false);
                            NoThing.SetActive(false);
                            Skip.SetActive(false);
                            // SetTalk re-reads this NPC's mission talk and restarts the dialogue
                            // at its first line.
                            SetTalk();
                            SetAnimation();
                            return;
                        }
                    }
                }
            }
            Kernel<UIManager>.Instance().CloseWindow(m_name);
        }
    }

    /// <summary>
    /// 重置对话
    /// </summary>
    public void OpenTask()
    {
        // Rebuilds and replays the dialogue from the NPC's current state.
        ResetMyself();
    }
    /// <summary>
    /// 打开商店
    /// </summary>
    public void OpenShopClick()
    {
        if (mNpc.Npcconf.NpcFunct.FunctionType == eNpcFunctionType.Pub)
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowPub", mNpc.Npcconf.NpcFunct.NpcFunctionId);
        }
        else
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowShopBuy", mNpc.Npcconf.NpcFunct.NpcFunctionId);
        }

    }
    /// <summary>
    /// 出售界面
    /// </summary>
    public void OpenSellShopClick()
    {
        // Opens the sell window with no arguments, independent of the NPC's function.
        Kernel<UIManager>.Instance().OpenWindow("WindowShopSell");
    }
    /// <summary>
    /// 打开治疗界面
    /// </summary>
    public void OpenTheTreatmentClick()
    {
        // Same cost totals and prompts as OpenTheTreatment, without closing the window afterwards.
        List<GeneralLogic> list = Map.master.GetGeneralLogicDic.GetSortList();
        Dictionary<eCurrencyType, int> d = new Dictionary<eCurrencyType, int>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].IsDead())
            {
                if (d.ContainsKey((eCurrencyType)list[i].GetConf().ReliveCost.TpId))
                {
                    d[(eCurrencyType)list[i].GetConf().ReliveCost.TpId] = d[(eCurrencyType)list[i].GetConf().ReliveCost.TpId] + list[i].GetConf().ReliveCost.Count;
                }
                else
                {
                    d.Add((eCurrencyType)list[i].GetConf().ReliveCost.TpId, list[i].GetConf().ReliveCost.Count);
                }
            }
            else
            {
                if (list[i].Attr.CurrentHp != list[i].Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus)
                {
                    if (d.ContainsKey((eCurrencyType)list[i].GetConf().RestoreCost.TpId))
                    {
                        d[(eCurrencyType)list[i].GetConf().RestoreCost.TpId] = d[(eCurrencyType)list[i].GetConf().RestoreCost.TpId] + list[i].GetConf().RestoreCost.Count;
                    }
                    else
                    {
                        d.Add((eCurrencyType)list[i].GetConf().RestoreCost.TpId, list[i].GetConf().RestoreCost.Count);
                    }
                }
            }
        }
        string str = string.Empty;
        bool isAdd = true;
        foreach (var item in d.Keys)
        {
            CFG_OtherItem itemconfig = Kernel<ConfigLoaderManager>.Instance().GetOtherItem(1, (int)item);

            str = str + string.Format(" {0}*{1} ", Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(itemconfig.ItemName), d[(eCurrencyType)item].ToString());
            if (isAdd)
            {
                isAdd = Map.master.GetCurrency.MoneyIsEnough((eCurrencyType)item, d[(eCurrencyType)item]);
            }
        }
        string stmpTips = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400038), str);
       

        if (d.Count == 0)
        {                   
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400040), null, null);
        }
        else if (!isAdd)
        {                
            stmpTips = stmpTips + "/t" + Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400039);
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_TwoButton, stmpTips, null, null);            
        }
    }
}
