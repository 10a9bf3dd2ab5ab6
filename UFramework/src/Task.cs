/*
 * Caches the player's received missions in three lists by mission type, tracks the mission
 * selected for navigation, and answers per-NPC questions about talk targets and marker state.
 * Mission pairs a server id with its progress targets and a lazily loaded config; MissionTarget
 * holds one counter. AddTask and Refresh also auto-submit finished missions that need no delivery
 * NPC, or queue them for a forced talk popup. GetPopTalk hands out those queued ids in arrival
 * order. TaskCallBack is invoked after most changes so listeners can redraw.
 */
using System;
using System.Collections.Generic;
using UFramework;

//任务数据类--缓存以接收的所有任务
public class Task 
{
    private int mMissionId;

    /// <summary>
    /// Every assignment invokes TaskCallBack, even when the value is unchanged. 0 means no
    /// selection, as GetPointMission handles.
    /// </summary>
    public int MissionId//当前点击的任务~在导航中显示的任务
    {
        get
        {
            return mMissionId;
        }
        set
        {
            mMissionId = value;
            if (TaskCallBack != null)
                TaskCallBack();
        }
    }

    public Action TaskCallBack;

    /// <summary>
    /// FIFO queue of mission ids waiting for a forced talk popup; duplicates are kept.
    /// </summary>
    private List<int> PopTaskId = new List<int>();
    public List<Mission> Thread = new List<Mission>();
    public List<Mission> Branch = new List<Mission>();
    public List<Mission> Daily = new List<Mission>();
    /// <summary>
    /// Ids of acceptable missions, matched through their config only; no Mission object is stored
    /// for them.
    /// </summary>
    public List<int> Accpet = new List<int>();
    public List<int> Complete = new List<int>();

    //添加任务
    public void AddTask(Mission data)
    {
        // A finished mission with DeliverNpcId 0 has no NPC to hand in at. ForceTalkType 0 or 1
        // submits it to the server right away, 2 or 3 queues it for a popup, and other values do
        // nothing here.
        if (data.IsComplete && data.GetConf.DeliverNpcId == 0)
        {
            if (data.GetConf.ForceTalkType == 1 || data.GetConf.ForceTalkType == 0)
            {
                PackageBody.Reset();

                // The packet body written after PackageBody.Reset carries only the mission id.
                PackageBody.WriteInt(data.MissionId);
                Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmMissionSubmitReq);
            }
            else if (data.GetConf.ForceTalkType == 2 || data.GetConf.ForceTalkType == 3)
            {
                PopTaskId.Add(data.MissionId);

            }
        }
        // Missions of any other type are not stored, and they skip both the callback and the
        // guidance check.
        switch (data.Missiontype)
        {
            case eMissionType.Thread:
                Thread.Add(data);
                break;
            case eMissionType.Branch:
                Branch.Add(data);
                break;
            case eMissionType.Day:
                Daily.Add(data);
                break;
            default:
                return;
        }
        if (TaskCallBack != null)
            TaskCallBack();

        // Mission 1091 opens the door guidance window only when Guidance.IsPlayGuid allows it for
        // the master's instance id and level.
        if (data.MissionId == 1091 && Guidance.IsPlayGuid(GuidType.GuidType_Door_, Map.master.instanceId, Map.master.m_MasterLevel))
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowNoviceGuidance", GuidType.GuidType_Door_, null, true);
        }
    }

    /// <summary>
    /// Removes the first mission with this id, searching Thread, then Branch, then Daily, and
    /// invokes TaskCallBack once for the removal. If it was also the selected mission, the setter
    /// fires the callback an extra time. An id found in no list only clears the selection.
    /// </summary>
    public void ReMove(int MissionId)
    {
        if (MissionId == 1060)//接了祭酒的任务 龙珠引导
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowNoviceGuidance", GuidType.GuidType_Team_, null, true);
        }
        if (this.MissionId == MissionId)
            this.MissionId = 0;
        for (int i = 0; i < Thread.Count; i++)
        {
            if (Thread[i].MissionId == MissionId)
            {
                Thread.Remove(Thread[i]);
                if (TaskCallBack != null)
                    TaskCallBack();
                return;
            }
        }
        for (int i = 0; i < Branch.Count; i++)
        {
            if (Branch[i].MissionId == MissionId)
            {
                Branch.Remove(Branch[i]);
                if (TaskCallBack != null)
                    TaskCallBack();
                return;
            }
        }
        for (int i = 0; i < Daily.Count; i++)
        {
            if (Daily[i].MissionId == MissionId)
            {
                Daily.Remove(Daily[i]);

                if (TaskCallBack != null)
                    TaskCallBack();
                
                return;
            }
        }
       
    }

    /// <summary>
    /// Applies the same submit-or-popup rule as AddTask, so repeated refreshes of a finished popup
    /// mission queue its id again. It then replaces the stored mission of the same id and type in
    /// place. A mission not already in its list is not added, and no callback fires.
    /// </summary>
    public void Refresh(Mission data)
    {
        if (data.IsComplete && data.GetConf.DeliverNpcId == 0)
        {
            if (data.GetConf.ForceTalkType == 1 || data.GetConf.ForceTalkType == 0)
            {
                PackageBody.Reset();

                PackageBody.WriteInt(data.MissionId);
                Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmMissionSubmitReq);
            }
            else if (data.GetConf.ForceTalkType == 2 || data.GetConf.ForceTalkType == 3)
            {
                PopTaskId.Add(data.MissionId);

            }
        }
        //刷新任务
        switch (data.Missiontype)
        {
            case eMissionType.Thread:
                for (int i = 0; i < Thread.Count; i++)
                {
                    if (Thread[i].MissionId == data.MissionId)
                    {
                        Thread[i] = data;
                        if (TaskCallBack != null)
                            TaskCallBack();
                        return;
                    }
                }
                break;
            case eMissionType.Branch:
                for (int i = 0; i < Branch.Count; i++)
                {
                    if (Branch[i].MissionId == data.MissionId)
                    {
                        Branch[i] = data;
                        if (TaskCallBack != null)
                            TaskCallBack();
                        return;
                    }
                }
                break;
            case eMissionType.Day:
                for (int i = 0; i < Daily.Count; i++)
                {
                    if (Daily[i].MissionId == data.MissionId)
                    {
                        Daily[i] = data;
                        if (TaskCallBack != null)
                            TaskCallBack();
                        return;
                    }
                }
                break;
        }
    }

    //通过NpcId获得对应的任务
    public int GetMissionTalk(int NpcId)
    {
        // Returns the config ID of the first match, checking Thread, Branch and Daily in that
        // order. A finished mission matches its delivery NPC and an unfinished one its target NPC.
        // Acceptable ids are checked last, matched by GetNpcId, and 0 means nothing matched.
        for (int i = 0; i < Thread.Count; i++)
        {
            if (Thread[i].IsComplete && Thread[i].GetConf.DeliverNpcId == NpcId)
                return Thread[i].GetConf.ID;
            if (!Thread[i].IsComplete && Thread[i].GetConf.TargetNpc == NpcId)
                return Thread[i].GetConf.ID;
        }
        for (int i = 0; i < Branch.Count; i++)
        {
            if (Branch[i].IsComplete && Branch[i].GetConf.DeliverNpcId == NpcId)
                return Branch[i].GetConf.ID;
            if (!Branch[i].IsComplete && Branch[i].GetConf.TargetNpc == NpcId)
                return Branch[i].GetConf.ID;
        }
        for (int i = 0; i < Daily.Count; i++)
        {
            if (Daily[i].IsComplete && Daily[i].GetConf.DeliverNpcId == NpcId)
                return Daily[i].GetConf.ID;
            if (!Daily[i].IsComplete && Daily[i].GetConf.TargetNpc == NpcId)
                return Daily[i].GetConf.ID;
        }
        for (int i = 0; i < Accpet.Count; i++)
        {
            CFG_Mission config = Kernel<ConfigLoaderManager>.Instance().GetMissionConfig(Accpet[i]);
            if (config.GetNpcId == NpcId)
                return Accpet[i];
        }
        return 0;
    }
    //通过NpcId获得对应的任务状态
    public int GetState(int NpcId)
    {
        // States are tested in priority order across all lists. Ready to hand in gives 0 for
        // Thread, 1 for Branch and 2 for Daily. Acceptable gives the config MissionType plus 2, so
        // a type of 1 yields 3. An unfinished mission that delivers to or targets this NPC gives
        // 6, 7 or 8, and -1 means none.
        for (int i = 0; i < Thread.Count; i++)
        {
            if (Thread[i].IsComplete && Thread[i].GetConf.DeliverNpcId == NpcId)
                return 0;
        }
        for (int i = 0; i < Branch.Count; i++)
        {
            if (Branch[i].IsComplete && Branch[i].GetConf.DeliverNpcId == NpcId)
                return 1;
        }
        for (int i = 0; i < Daily.Count; i++)
        {
            if (Daily[i].IsComplete && Daily[i].GetConf.DeliverNpcId == NpcId)
                return 2;
        }
        for (int i = 0; i < Accpet.Count; i++)
        {
            CFG_Mission config = Kernel<ConfigLoaderManager>.Instance().GetMissionConfig(Accpet[i]);
            if (config.GetNpcId == NpcId)
                return config.MissionType + 2;//任务类型和NPC状态相差2
        }
        for (int i = 0; i < Thread.Count; i++)
        {
            if (Thread[i].GetConf.DeliverNpcId == NpcId || (Thread[i].GetConf.TargetNpc == NpcId && !Thread[i].IsComplete))
                return 6;
        }
        for (int i = 0; i < Branch.Count; i++)
        {
            if (Branch[i].GetConf.DeliverNpcId == NpcId || (Branch[i].GetConf.TargetNpc == NpcId && !Branch[i].IsComplete))
                return 7;
        }
        for (int i = 0; i < Daily.Count; i++)
        {
            if (Daily[i].GetConf.DeliverNpcId == NpcId || (Daily[i].GetConf.TargetNpc == NpcId && !Daily[i].IsComplete))
                return 8;
        }
        return -1;
    }

    //通过任务Id获得对应任务
    public Mission GetMission(int Id)
    {
        // Matches on the config's ID rather than the MissionId field, and returns null when no
        // stored mission matches.
        for (int i = 0; i < Thread.Count; i++)
        {
            if (Thread[i].GetConf.ID == Id)
                return Thread[i];
        }
        for (int i = 0; i < Branch.Count; i++)
        {
            if (Branch[i].GetConf.ID == Id)
                return Branch[i];
        }
        for (int i = 0; i < Daily.Count; i++)
        {
            if (Daily[i].GetConf.ID == Id)
                return Daily[i];
        }
        return null;
    }

    //通过战斗Id获得对应的任务类型
    public eMissionType GetTaskForWar(int WarId)
    {
        // Always returns None; the war id is not consulted.
        return eMissionType.None;
    }

    //是否显示----通过NpcId来判断是否显示Npc
    public bool IsShowHideNpc(int NpcId)
    {
        // True if any stored mission lists this NPC in its config ActiveNpc, whatever its
        // progress.
        for (int i = 0; i < Thread.Count; i++)
        {
            if (Thread[i].GetConf.ActiveNpc.Contains(NpcId))
                return true;
        }
        for (int i = 0; i < Branch.Count; i++)
        {
            if (Branch[i].GetConf.ActiveNpc.Contains(NpcId))
                return true;
        }
        for (int i = 0; i < Daily.Count; i++)
        {
            if (Daily[i].GetConf.ActiveNpc.Contains(NpcId))
                return true;
        }

        return false;
    }

    //获取目标任务
    public Mission GetPointMission()
    {
        // With no selection, falls back to the first Thread, then Branch, then Daily mission. A
        // selected id that is no longer held returns null.
        if (mMissionId == 0)
        {
            if (Thread.Count != 0)
                return Thread[0];
            if (Branch.Count != 0)
                return Branch[0];
            if (Daily.Count != 0)
                return Daily[0];
            else
                return null;
        }
        return GetMission(MissionId);
    }


    //看到就可以显示
    public void AddAccpet(int id)
    {
        // ForceTalkType 1 or 3 also queues a popup for the newly acceptable mission. The id is
        // added even if it is already present.
        Accpet.Add(id);
        CFG_Mission mission = Kernel<ConfigLoaderManager>.Instance().GetMissionConfig(id);
        if (mission.ForceTalkType == 1 || mission.ForceTalkType == 3)
            PopTaskId.Add(id);
    }

    public int GetPopTalk()
    {
        // Returns queued popup ids oldest first; 0 means the queue is empty.
        int missionid = 0;
        if (PopTaskId.Count != 0)
        {
            missionid = PopTaskId[0];
            PopTaskId.RemoveAt(0);
        }
        return missionid;
    }
}

//单个任务类 添加进任务目标列表


public class Mission
{
    public int MissionId;
    public List<MissionTarget> Target = new List<MissionTarget>();
    public eMissionType Missiontype;

    /// <summary>
    /// 获取配置文件，如果还没取过就取配置文件
    /// </summary>
    public CFG_Mission GetConf
    {
        get
        {
            // The first read loads and caches the config. If the loader returns null, the lookup
            // repeats on the next read.
            if (MissionConf == null)
            {
                return MissionConf = Kernel<ConfigLoaderManager>.Instance().GetMissionConfig(MissionId);
            }
            return MissionConf;
        }
    }



    /// <summary>
    /// 任务是否完成
    /// </summary>
    public bool IsComplete 
    {
        get
        {
            // A mission with no targets counts as complete.
            for (int i = 0; i < Target.Count; i++)
            {
                if (!Target[i].IsComplete)
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 获取任务目标内容
    /// </summary>
    /// <returns></returns>
    public string GetTarget()
    {
        // The localized target text is a format string whose {0} receives either the progress text
        // or the completion word.
        string tartget = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(GetConf.Target);
        string temp = string.Empty;
        // Each target overwrites temp, so the last target that sets it decides the progress shown.
        // A None target leaves it unchanged.
        for (int i = 0; i < Target.Count; i++)
        {
            switch (Target[i].mtype)
            {
                case eMissionTargetType.None:
                    //该类型基本上属于自动完成的类型
                    break;


                case eMissionTargetType.Clearance:
                    //0/0
                    temp = "0 / 1";
                    break;


                case eMissionTargetType.TalkNpc:
                    temp = "0 / 1";
                    break;

                case eMissionTargetType.VisitCity:
                    //目前仅限level类地图和主城等,无法到达其他地图.
                    //多个或者单个
                    temp = "0 / 1";
                    break;


                case eMissionTargetType.GetItem:
                    //0/0
                    temp = string.Format("{0} / {1}", Target[i].mCurCount, Target[i].mCount);
                    break;

                case eMissionTargetType.MakeItem:
                    //0/0
                    temp = "0 / 1";
                    break;


                case eMissionTargetType.GetGeneral:
                    //将军i和将军k
                    temp = "0 / 1";
                    break;


                case eMissionTargetType.LevelUp:
                    //提升武将On到OO级
                    temp = "0 / 1";
                    break;

                case eMissionTargetType.GetCurrency:
                    //所拥有的某项资源>=某值
                    temp = "0 / 1";
                    break;


                case eMissionTargetType.KillGeneral:
                    //将军x和将军y
                    temp = string.Format("{0} / {1}", Target[i].mCurCount, Target[i].mCount);
                    break;

                case eMissionTargetType.Trans:
                    //是否可以传送
                    temp = "0 / 1";
                    break;
                case eMissionTargetType.TouchNpc:
                    temp = "0 / 1";
                    break;
                case eMissionTargetType.TouchDoctor:
                    temp = "0 / 1";
                    break;
            }
        }

        //根据IsComplete返回对应的显示效果
        if (IsComplete)
        {
            // Completed missions show the fixed completion text instead of any counter.
            return string.Format(tartget, "完成");
        }
        return string.Format(tartget, temp);
    }
    private CFG_Mission MissionConf;
}
///<summary>
///任务完成目标
///</summary>
public class MissionTarget
{
    public eMissionTargetType mtype;
    public int mTypeId;
    public int mCurCount;
    public int mCount;

    /// <summary>
    /// Stores the counts as given; nothing here limits mCurCount to mCount.
    /// </summary>
    public MissionTarget(eMissionTargetType type, int typeid, int curcount, int count)
    {
        this.mtype = (eMissionTargetType)type;
        this.mTypeId = typeid;
        this.mCurCount = curcount;
        this.mCount = count;
    }
    /// <summary>
    /// 任务目标是否完成
    /// </summary>
    public bool IsComplete 
    {
        get
        {
            // A target whose mCount is 0 or less is complete from the start.
            return mCurCount >= mCount;
        }
    }
}
