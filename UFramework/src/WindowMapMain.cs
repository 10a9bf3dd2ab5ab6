/*
 * Drives the main map HUD from Map.master. AfterEnter subscribes to NPC, gate and campsite entry
 * events and to the master's stamina, renown and task callbacks, then fills the task panel, level,
 * renown bar, stamina and mail indicator; Exit removes those subscriptions. Entering an NPC, gate
 * or campsite sets a head tag on the master and opens a matching window. Collection NPCs first run
 * a two-second fill bar and then send a touch request to the game server. Update polls each frame:
 * it syncs the new-info flag, lazily loads the pathfinding icon and shows it only while an auto
 * mission is set, and opens a pending talk once no war is active.
 */
using System.Text;
using DG.Tweening;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class WindowMapMain : WindowBase
{
    public Text TaskName;
    public IconHeadModel mTaskIcon;
    public GameObject m_newInfoFlag;//推荐信息标记
    public JoystickControler m_joystickControler;
    public Text MisstionTarget;//任务文本
    public IconHeadModel m_headIcon;//玩家头像
    public GameObject mCollectObj;
    public Text mPhyTimeText;
    public Text mPhyText;
    public Image mPhyImage;
    public CreatRoleModel mCreat;
    public Text mRenownExpText;
    public Image mRenownExpImage;
    public Image mFillImage;
    public Text mHeroLel;
    public GameObject mMailobj;
    public Transform XunLuTra;
    /// <summary>
    /// A language config id for a pending talk: Update opens WindowBlackTalk with it once the war
    /// is inactive, then resets it to 0 so it opens only once.
    /// </summary>
    public int BlackId = 0; //== 0 不出现小黑

    /// <summary>
    /// Pending preload of the Task_XunLu resource. It is non-null only from the request in Update
    /// until the frame on which IsDone reports true, so at most one load is in flight.
    /// </summary>
    private PoolResLoadOperation XunLuLoader = null;
    /// <summary>
    /// Spawned pathfinding icon under XunLuTra. Once it is set, Update only toggles its active
    /// state and starts no further loads.
    /// </summary>
    private GameObject XunLuIcon = null;

    /// <summary>
    /// ListenTask colours the mission target text green when the mission is complete and yellow
    /// otherwise.
    /// </summary>
    private readonly Color GreenColor = new Color(0.2196f, 0.9372f, 0.3882f);
    private readonly Color YellowColor = new Color(0.9215f, 0.7372f, 0.6f);

    public override void AfterEnter()
    {
        base.AfterEnter();
        #region 推荐信息（隐藏ui）
        if (m_newInfoFlag != null)
        {
            // With no network manager, NewInfos cannot be read, so the flag is simply hidden.
            if (Kernel<NetworkManager>.Instance() != null)
            {
                m_newInfoFlag.SetActive(Kernel<NetworkManager>.Instance().NewInfos.Count > 0);
            }
            else
            {
                m_newInfoFlag.SetActive(false);
            }
        }
        #endregion
        if (m_joystickControler != null)
        {
            m_joystickControler.Hide();
        }

        #region 事件监听
        // These are static events on the sprite classes plus instance events on Map.master, and
        // Exit removes each of them. AfterEnter and Exit must therefore stay paired, or repeated
        // entries would stack duplicate handlers.
        NpcSprite.OnMasterEnterNpc += ListenMasterEnterNpc;
        GateSprite.OnMasterEnterGate += ListenMasterEnterGate;
        CampsiteSprite.OnMasterEnterCampsite += ListenMasterEnterCampRegion;
        CampsiteSprite.OnMasterExitCampsite += ListenMasterExitCampRegion;
        Map.master.PhyAction += SetPhyTime;
        Map.master.OnRenownChange += UpdateRenown;
        #endregion
        // The divisor is the level-up requirement of the master's current level. For example, 150
        // renown against a requirement of 600 shows "150/600" and a fill of 0.25, thanks to the
        // float cast.
        CFG_LevelUpPlayer levelConfig = Kernel<ConfigLoaderManager>.Instance().GetLevelUpPlayer(Map.master.m_MasterLevel);
        StringBuilder sb = new StringBuilder();
        mRenownExpText.text = sb.AppendFormat("{0}/{1}", Map.master.m_RenownExp, levelConfig.PlayerLevelUpExp).ToString();
        mHeroLel.text = Map.master.m_MasterLevel.ToString();
        mRenownExpImage.fillAmount = Map.master.m_RenownExp / (float)levelConfig.PlayerLevelUpExp;
        #region 任务
        // Runs once now to fill the task panel, then again through TaskCallBack whenever the task
        // data changes.
        ListenTask();
        mCreat.Init(transform.localScale);
        Map.master.GetTask.TaskCallBack += ListenTask;
        #endregion
        if (m_headIcon != null)
        {
            m_headIcon.Init(Map.master.getPlayerHeadIcon());
        }
        // Called directly so the stamina texts and bar are filled before any PhyAction fires.
        SetPhyTime();
        // The mail icon shows whenever the count of new mail is non-zero.
        mMailobj.SetActive(Map.master.GetMail.NewCount != 0);
    }

    public override void Exit()
    {
        base.Exit();
        NpcSprite.OnMasterEnterNpc -= ListenMasterEnterNpc;
        CampsiteSprite.OnMasterEnterCampsite -= ListenMasterEnterCampRegion;
        CampsiteSprite.OnMasterExitCampsite -= ListenMasterExitCampRegion;
        GateSprite.OnMasterEnterGate -= ListenMasterEnterGate;
        // The master may already be gone by the time the window exits; the static sprite events
        // above are removed in either case.
        if (Map.master != null)
        {
            Map.master.PhyAction -= SetPhyTime;
            Map.master.OnRenownChange -= UpdateRenown;
            Map.master.GetTask.TaskCallBack -= ListenTask;
        }
    }

    private void ListenMasterEnterCampRegion(Campsite campsite)
    {
        // Sets the camp tag first, then opens the campsite talk window with the campsite as its
        // parameter.
        Map.master.SetHeadTag(HeroHeadTag.Camp);
        Kernel<UIManager>.Instance().OpenWindow("WindowCampsiteTalk", campsite);
    }

    private void ListenMasterExitCampRegion()
    {
        // Clears the tag only when the campsite path set it. A Visit or Leave tag set by a gate
        // stays untouched.
        if (Map.master.CurHeadTag == HeroHeadTag.Camp || Map.master.CurHeadTag == HeroHeadTag.CampAndRob)
        {
            Map.master.SetHeadTag(HeroHeadTag.NoneTag);
        }
    }

    //切到大地图
    public void OpenGeneral()
    {
        Kernel<UIManager>.Instance().OpenWindow("WindowGate");
    }

    private void ListenMasterEnterNpc(NPC npc)
    {
        // Collection NPCs run a timed fill bar; every other function type opens the talk window.
        eNpcFunctionType npcfunctype = npc.Npcconf.NpcFunct.FunctionType;
        switch (npcfunctype)
        {
            case eNpcFunctionType.Collection:
                mCollectObj.SetActive(true);
                // Tweens the fill from its current value to 1 over 2 seconds. On completion, the
                // bar is reset to 0 so the next collection starts empty.
                DOTween.To(() =>
                {
                    return mFillImage.fillAmount;
                }, x =>
                {
                    mFillImage.fillAmount = x;
                }, 1, 2f).onComplete = () =>
                {
                    Map.master.StopActiveMove();
                    mCollectObj.SetActive(false);
                    mFillImage.fillAmount = 0;
                    // PackageBody is shared, so it is reset before writing; the request then
                    // carries only the NPC config id.
                    PackageBody.Reset();
                    PackageBody.WriteInt(npc.Npcconf.ID);
                    Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmTouchNpcReq);
                };
                break;
            default:
                // A non-zero mission talk for this NPC's Tid opens the talk window with the npc
                // alone. Otherwise the extra "Talk" argument is passed.
                if (Map.master.GetTask.GetMissionTalk(npc.Tid) != 0)
                {
                    Kernel<UIManager>.Instance().OpenWindow("WindowTalk", npc);
                }
                else
                {
                    Kernel<UIManager>.Instance().OpenWindow("WindowTalk", npc, "Talk");
                }
                break;
        }
    }

    private void ListenMasterEnterGate(TransGate gate)
    {
        // A gate without config is ignored entirely: no head tag is set and no window opens.
        var gateConfig = gate.TransGateconf;
        if (gateConfig == null)
        {
            return;
        }
        // Any configured war id marks this as a war gate, which selects the AndStage variants of
        // the tags.
        bool isWar = false;
        if (gateConfig.WarIds != null && gateConfig.WarIds.Count > 0)
        {
            isWar = true;
        }

        ConfigLoaderManager ConfigLoaderMgr = Kernel<ConfigLoaderManager>.Instance();
        CFG_Map curMap = ConfigLoaderMgr.GetMapConfig(gateConfig.GateMapId);
        // The tag is set only when both map configs resolve and the target id is not -1. Otherwise
        // the previous tag is kept, but the gate window still opens.
        if (curMap != null && gateConfig.TargetMapId != -1)
        {
            CFG_Map targetMap = ConfigLoaderMgr.GetMapConfig(gateConfig.TargetMapId);
            if (targetMap != null)
            {
                // Example: a gate from a map with MapTp 1 to one with MapTp 0 that has wars sets
                // VisitAndStage. Any other pair without wars, e.g. 0 to 1, sets Leave.
                if (curMap.MapTp == 1 && targetMap.MapTp == 0)
                {
                    //进主城
                    Map.master.SetHeadTag(isWar ? HeroHeadTag.VisitAndStage : HeroHeadTag.Visit);
                }
                else
                {
                    //进地图
                    Map.master.SetHeadTag(isWar ? HeroHeadTag.LeaveAndStage : HeroHeadTag.Leave);
                }
            }
        }
        // WindowTransGate makes the same map-type choice again to pick its radio options.
        Kernel<UIManager>.Instance().OpenWindow("WindowTransGate", gate);
    }

    //根据高亮计算当前任务，并且更新领取信息
    private void ListenTask()
    {
        Task tk = Map.master.GetTask;
        // GetPointMission supplies the highlighted mission. With none, the whole task panel (the
        // parent of TaskName) is hidden.
        Mission targetMission = tk.GetPointMission();
        if (targetMission == null)
        {
            TaskName.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            TaskName.transform.parent.gameObject.SetActive(true);
            TaskName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(targetMission.GetConf.Name);
            // Mission types other than thread, branch and daily keep whatever icon was set before.
            switch (targetMission.GetConf.MissionType)
            {
                case (int)eMissionType.Thread:
                    mTaskIcon.Init("MainZ");
                    break;
                case (int)eMissionType.Branch:
                    mTaskIcon.Init("MainC");
                    break;
                case (int)eMissionType.Day:
                    mTaskIcon.Init("MainRC");
                    break;
            }
            MisstionTarget.text = targetMission.GetTarget();
            MisstionTarget.color = targetMission.IsComplete ? GreenColor : YellowColor;
        }
    }
    //打开任务窗口
    public void OpenTaskWindowClick()
    {
        Kernel<UIManager>.Instance().OpenWindow("WindowTask");
    }

    public void OpenTeamWindowClick()
    {
        Kernel<UIManager>.Instance().OpenWindow("WindowTeam");
    }

    public void OpenMailClick()
    {
        // When mail still needs loading, only the list request is sent and no window opens here.
        // Otherwise the mail window opens directly.
        if (Map.master.GetMail.IsNeedLoad())
        {
            PackageBody.Reset();
            Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmMailListReq);
        }
        else
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowMail");
        }
    }

    #region 推荐信息（隐藏ui）
    /// <summary>
    /// 显示一条推荐的信息
    /// </summary>
    public void OnClickNewInfoFlag()
    {
        NetworkManager mgr = Kernel<NetworkManager>.Instance();
        if (mgr == null)
        {
            return;
        }

        if (mgr.NewInfos == null || mgr.NewInfos.Count == 0)
        {
            return;
        }

        // Handles one entry per click, oldest first. The head of NewInfos is shown and then
        // removed, even when its protocol is unknown and only logged.
        UnreadInfo info = mgr.NewInfos[0];

        switch (info.m_proto)
        {
            case Protocol.NmChallengeForwardInviteSyn:
                {
                    Kernel<UIManager>.Instance().OpenWindow("WindowChallengeReply", info);
                }
                break;
            default:
                {
                    MyDebug.LogError(string.Format("遇到未知消息[{0}]:", info.m_proto));
                }
                break;
        }

        mgr.NewInfos.RemoveAt(0);
    }
    #endregion

    private void Update()
    {
        #region 推荐信息（隐藏ui）
        if (m_newInfoFlag != null)
        {
            // Refreshed every frame, so the flag hides as soon as OnClickNewInfoFlag empties
            // NewInfos.
            m_newInfoFlag.SetActive(Kernel<NetworkManager>.Instance().NewInfos.Count > 0);
        }
        #endregion
        #region 寻路免费购买loader
        // When the load finishes, the loader is cleared first so the spawn happens once. The icon
        // is then placed at the anchor, and its scale, sorting order and layer are set so it
        // renders on the UI layer.
        if(XunLuLoader != null && XunLuLoader.IsDone())
        {
            XunLuLoader = null;
            XunLuIcon = Kernel<MapPool>.Instance().SpawnObj("Task_XunLu",XunLuTra).gameObject;
            if(XunLuIcon != null)
            {
                XunLuIcon.transform.localPosition = Vector3.zero;
                XunLuIcon.transform.localScale = Vector3.one;
                XunLuIcon.GetComponent<MeshRenderer>().sortingOrder = 0;
                XunLuIcon.layer = LayerMask.NameToLayer("UI_General");
            }
        }
        // Visibility follows IsAutoMissonId: shown while it is non-zero, hidden at 0. SetActive is
        // called only when the state actually differs.
        if(XunLuIcon != null)
        {
            if(Map.master.IsAutoMissonId != 0 && !XunLuIcon.activeSelf)
            {
                XunLuIcon.SetActive(true);
            }
            else if(Map.master.IsAutoMissonId == 0 && XunLuIcon.activeSelf)
            {
                XunLuIcon.SetActive(false);
            }
        }
        else
        {
            // With neither an icon nor a pending load, a preload starts; the spawn follows on a
            // later frame once it completes.
            if(XunLuIcon == null && XunLuLoader == null)
            {
                XunLuLoader = Kernel<MapPool>.Instance().PreLoadTempRes("Task_XunLu");
            }
        }
        #endregion
        // The pending talk waits until the world's war is not active.
        if(!Kernel<WorldManager>.Instance().war.isActive && BlackId != 0)
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowBlackTalk",Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(BlackId));
            BlackId = 0;
        }
    }

    private void SetPhyTime()
    {
        // At full stamina, or when SetPhyTime is -1, a fixed language text replaces the countdown.
        // Otherwise the remaining time, formatted by Utility.GetCountDown, is inserted into a
        // language template.
        if (Map.master.m_phy == Map.master.MaxPhy || (int)Map.master.SetPhyTime == -1)
        {
            mPhyTimeText.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400029);
        }
        else
        {
            StringBuilder sb = new StringBuilder(string.Empty);
            mPhyTimeText.text = sb.AppendFormat(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400030), Utility.GetCountDown((int)Map.master.SetPhyTime ,2)).ToString();
        }
        StringBuilder sp = new StringBuilder(string.Empty);
        mPhyText.text = sp.AppendFormat("{0} / {1}", Map.master.m_phy, Map.master.MaxPhy).ToString();
        // Float division for the bar: 30 of 120 stamina gives 0.25.
        mPhyImage.fillAmount = Map.master.m_phy / (float)Map.master.MaxPhy;
    }

    private void UpdateRenown(bool Isup)
    {
        // The level text is refreshed only when Isup is true. The experience text and bar are
        // recomputed on every call against the current level's requirement, as in AfterEnter.
        if(Isup == true)
        {
            mHeroLel.text = Map.master.m_MasterLevel.ToString();
            MyDebug.LogWarning("升级咯");
        }
        CFG_LevelUpPlayer levelConfig = Kernel<ConfigLoaderManager>.Instance().GetLevelUpPlayer(Map.master.m_MasterLevel);
        StringBuilder sb = new StringBuilder();
        mRenownExpText.text = sb.AppendFormat("{0}/{1}",Map.master.m_RenownExp, levelConfig.PlayerLevelUpExp).ToString();
        mRenownExpImage.fillAmount = Map.master.m_RenownExp / (float)levelConfig.PlayerLevelUpExp;
    }

    public void AutoFindMission()
    {
        // Starts pathfinding toward the highlighted mission's id; this expects GetPointMission to
        // return a mission.
        Map.master.AutoPathfinding(Map.master.GetTask.GetPointMission().MissionId);
    }

    public void OpenGeneralEquipClick()
    {
        Kernel<UIManager>.Instance().OpenWindow("WindowGeneralEquiment");
    }
}
