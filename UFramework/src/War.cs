/*
 * Runs one grid battle. Enter or Recover start async loads of the scene and its tile-data text,
 * and leave a one-shot callback in _sceneLoadingOver. Update waits for effect preloads and both
 * loads, reads the TileMap, builds the A* grid in Init, and then runs the callback, which enters
 * Ready or Start. In Start, Update counts the round timer down and the Parse methods mark generals
 * done. Once every general of CurOperatorInsId is done, CheckCanFinishThisRound sends the
 * round-free request, and ParseWarNextRoundMsg then calls SwitchRound. Each cell's stand value (0
 * empty, 1 side A, 2 side B) is written by SyncGeneralXY and DeleteEntity and read by pathing and
 * reach checks.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using UFramework;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 战棋逻辑主类。
/// </summary>
public class War : World
{
    /// <summary>
    /// 战斗奖励。
    /// </summary>
    public class WarReward
    {
        /// <summary>
        /// Filled only by ParseWarEndResMsg, in the order the fields arrive on the wire. The first
        /// six values are the first-clear group and the last six are the per-battle group.
        /// </summary>
        public WarReward(uint passFirstWood, uint passFirstOre, uint passFirstSpiritOfJade, uint passFirstAcer, uint passFirstCopper, List<WarRewardItem> passFirstRewards, uint passWood, uint passOre, uint passSpiritOfJade, uint passAcer, uint passCopper, List<WarRewardItem> passRewards)
        {
            PassFirstWood = passFirstWood;
            PassFirstOre = passFirstOre;
            PassFirstSpiritOfJade = passFirstSpiritOfJade;
            PassFirstAcer = passFirstAcer;
            PassFirstCopper = passFirstCopper;
            PassFirstRewards = passFirstRewards;

            PassWood = passWood;
            PassOre = passOre;
            PassSpiritOfJade = passSpiritOfJade;
            PassAcer = passAcer;
            PassCopper = passCopper;
            PassRewards = passRewards;
        }

        /// <summary>
        /// All amounts are zero and both lists are empty rather than null, so a reader can iterate
        /// the reward lists without checking them.
        /// </summary>
        public WarReward()
        {
            PassFirstWood = 0;
            PassFirstOre = 0;
            PassFirstSpiritOfJade = 0;
            PassFirstAcer = 0;
            PassFirstCopper = 0;
            PassFirstRewards = new List<WarRewardItem>();

            PassWood = 0;
            PassOre = 0;
            PassSpiritOfJade = 0;
            PassAcer = 0;
            PassCopper = 0;
            PassRewards = new List<WarRewardItem>();
        }

        /// <summary>
        /// Every amount has a private setter and is assigned only in the constructors, so a reward
        /// cannot change after it is built.
        /// </summary>
        public UInt32 PassFirstWood
        {
            get;
            private set;
        }
        public UInt32 PassFirstOre
        {
            get;
            private set;
        }
        public UInt32 PassFirstSpiritOfJade
        {
            get;
            private set;
        }
        public UInt32 PassFirstAcer
        {
            get;
            private set;
        }
        public UInt32 PassFirstCopper
        {
            get;
            private set;
        }
        public List<WarRewardItem> PassFirstRewards
        {
            get;
            private set;
        }

        public UInt32 PassWood
        {
            get;
            private set;
        }
        public UInt32 PassOre
        {
            get;
            private set;
        }
        public UInt32 PassSpiritOfJade
        {
            get;
            private set;
        }
        public UInt32 PassAcer
        {
            get;
            private set;
        }
        public UInt32 PassCopper
        {
            get;
            private set;
        }
        public List<WarRewardItem> PassRewards
        {
            get;
            private set;
        }
    }
    public class WarRewardItem
    {
        /// <summary>
        /// Built only for reward slots whose template id is nonzero; empty slots in the fixed-size
        /// wire table never become items.
        /// </summary>
        public WarRewardItem(UInt64 insId, UInt32 templeteId, UInt32 cnt)
        {
            ItemInstanceID = insId;
            ItemTemplateID = templeteId;
            ItemCount = cnt;
        }

        public UInt64 ItemInstanceID
        {
            get;
            private set;
        }
        public UInt32 ItemTemplateID
        {
            get;
            private set;
        }
        public UInt32 ItemCount
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Only Ready, Start and End have a state component in SwitchState. Init is set directly by
    /// Init() so that a following SwitchState(Ready) is not skipped as "same state".
    /// </summary>
    public enum emWarState
    {
        Init = 0,           //战棋初始化
        Ready = 1,          //玩家预备行动状态
        Start = 2,          //本方可以开始掷骰走动
        End = 3,            //战斗结束
    }

    /// <summary>
    /// 战旗当前的状态
    /// </summary>
    public emWarState CurState
    {
        get;
        private set;
    }
    ///<summary>
    ///回合操作是否已经提交（为了防止重复发包）
    /// </summary>
    private bool _isReqingGiveupThisRound = true;
    /// <summary>
    /// The backing field starts as true, so the round timer in Update does not run until Init or
    /// ParseWarNextRoundMsg sets it to false.
    /// </summary>
    public bool IsReqingGiveupThisRound
    {
        get
        {
            return _isReqingGiveupThisRound;
        }
        private set
        {
            _isReqingGiveupThisRound = value;
            // Setting true while in Start also tells the start-state component to give up. Setting
            // false, or setting true in any other state, only stores the flag.
            if (value && CurState == emWarState.Start)
            {
                // SwitchState adds a WarStartState whenever it enters Start, so in Start
                // StateBehavior holds that component type.
                WarStartState sbehavior = StateBehavior as WarStartState;
                sbehavior.Giveup();
            }
        }
    }

    /// <summary>
    /// 下一回合开始前的等待
    /// </summary>
    public bool IsWaitNextRoundBegin { set; get; }

    /// <summary>
    /// 战旗模板
    /// </summary>
    public UFramework.CFG_War WarTemplet
    {
        // Set by Enter and Recover from the war config. Enter reuses it without reloading when the
        // id repeats, and Leave clears it only when it has a scene resource name.
        get;
        private set;
    }

    /// <summary>
    /// 战旗需要加载的地图等资源
    /// </summary>
    public AssetBundleLoadLevelOperationBase warSceneLoader
    {
        // Together with warEventDataLoader, this is polled in Update. Both must exist and be done
        // before the map is built, and both are then set to null so that block runs once per load.
        get;
        private set;
    }

    /// <summary>
    /// 战旗需要加载的地图界面数据
    /// </summary>
    public AssetBundleLoadAssetOperation warEventDataLoader
    {
        get;
        private set;
    }

    /// <summary>
    /// 战斗中效果资源加载
    /// </summary>
    private List<PoolResLoadOperation> _allEffectLoaderList = new List<PoolResLoadOperation>();

    /// <summary>
    /// 战棋移动结束时的回调
    /// </summary>
    public Action<Entity> OnEntityMoved;

    /// <summary>
    /// 战棋战斗结束后的回调通知
    /// </summary>
    public Action<UInt64, UInt64> OnGeneralAtk;

    /// <summary>
    /// 战斗播放过程
    /// </summary>
    public FightFlow CurFightFlow
    {
        // Update advances the flow each frame while it is set. CompleteFightFlow clears it and
        // then re-checks whether the round can end.
        get;
        private set;
    }

    /// <summary>
    /// 需要设置的战斗流程
    /// </summary>
    /// <param name="fightFlow"></param>
    public void SetFightFlow(FightFlow fightFlow)
    {
        CurFightFlow = fightFlow;
    }

    /// <summary>
    /// 战斗流程结束时的处理
    /// </summary>
    public void CompleteFightFlow()
    {
        // The flow is cleared first so that any round-end check that runs afterwards sees no fight
        // in progress.
        CurFightFlow = null;
        CheckCanFinishThisRound();
    }

    /// <summary>
    /// 收到战棋移动并战斗协议
    /// </summary>
    public Action OnParsedMoveAndFightCmd;
    /// <summary>
    /// 收到战棋战斗协议
    /// </summary>
    public Action OnParsedFightCmd;
    /// <summary>
    /// 收到战棋移动协议
    /// </summary>
    public Action<UInt64> OnParsedMoveCmd;
    /// <summary>
    /// 收到休息协议
    /// </summary>
    public Action<UInt64> OnParsedIdleCmd;

    /// <summary>
    /// A component on _warStateBehaviorRoot, replaced on each SwitchState. Its inner CurState gates
    /// both the timer in Update and CheckCanFinishThisRound, which act only when it is None or not
    /// PauseAnim.
    /// </summary>
    public WarStateBehavior StateBehavior;

    /// <summary>
    /// 战斗类型
    /// </summary>
    public WarType WarTp
    {
        get
        {
            // A war without a template counts as type 0.
            return (WarType)(WarTemplet == null ? 0 : WarTemplet.WarType);
        }
    }

    /// <summary>
    /// 敌人的阵型
    /// </summary>
    public FormationLogic eFormationLogic;

    /// <summary>
    /// 预加载效果资源加载完成
    /// </summary>
    public Action EffectLoadedListener;
    /// <summary>
    /// 消息队列是被打断进来的战斗加载进度队列, 为空表示正常的战斗流程
    /// </summary>
    public List<KeyValuePair<Protocol, Byte[]>> MsgPool
    {
        // Created by PushMsg, Recover or Enter and set to null by Leave. CheckCanFinishThisRound
        // and the Recover callback scan it for a queued NmWarEndRes and then hold back their
        // requests.
        get;
        private set;
    }

    /// <summary>
    /// A方的掌门实例ID
    /// </summary>
    public UInt64 HeroInstanceId_A { get; private set; }

    /// <summary>
    /// B方的掌门实例ID
    /// </summary>
    public UInt64 HeroInstanceId_B { get; private set; }

    /// <summary>
    /// A方的掌门名字
    /// </summary>
    public string HeroName_A { get; private set; }

    /// <summary>
    /// B方的掌门名字
    /// </summary>
    public string HeroName_B { get; private set; }

    /// <summary>
    /// 当前轮谁在操作
    /// </summary>
    public UInt64 CurOperatorInsId { get; private set; }

    /// <summary>
    /// 当前回合数
    /// </summary>
    public uint CurRound { get; private set; }
    /// <summary>
    /// 战斗AI, 此字段只为了能返回给UI界面. 让其知道状态
    /// </summary>
    public static bool IsAutoModel = false;
    /// <summary>
    /// 寻路算法
    /// </summary>
    public A_STAR.AStar WayFinder;

    public void SetAutoMode(bool isAuto)
    {
        // The flag is static, so it is shared by every War and survives Leave, except in the guide
        // war, where Leave switches it off.
        IsAutoModel = isAuto;
        if (isAuto)
        {
            // The tile attribute tooltip is hidden when the AI takes over.
            if (DispatchHideTileAttrMsg != null)
            {
                DispatchHideTileAttrMsg();
            }
            // The AI manager is created once, for the master's instance id, and then reused.
            // Turning auto off only stops it.
            if (MasterAIMgr == null)
            {
                MasterAIMgr = new AIManager(this, Map.master.instanceId);
            }
            if (!MasterAIMgr.IsRunning)
            {
                MasterAIMgr.Start();
            }
        }
        else
        {
            if (MasterAIMgr != null)
            {
                MasterAIMgr.Stop();
            }
        }
    }

    /// <summary>
    /// 获取逃跑点位, Inavid 表示没找到
    /// </summary>
    /// <param name="escapSide"> 阵本营的信息, 有2中取值 1: A阵营逃跑点 2: B阵营逃跑点</param>
    /// <returns></returns>
    public XY GetEscapePos(int escapSide)
    {
        // A linear scan over TileDatas that returns the first tile whose RallyTp equals the side.
        // For example, side 2 returns the first tile with RallyTp 2 in list order. If no tile
        // matches, the result is XY.InvalidValue.
        XY searchRes = XY.InvalidValue;
        for (int i = 0; i < CurrentMap.TileDatas.Count; i++)
        {
            TileEventData tileData = CurrentMap.TileDatas[i];
            if (tileData.RallyTp == escapSide)
            {
                searchRes = new XY(tileData.X, tileData.Y);
                break;
            }
        }
        return searchRes;
    }

    /// <summary>
    /// 获取B方逃跑点
    /// </summary>
    public XY GetBEscapePos()
    {
        // Same scan as GetEscapePos with the side fixed to 2.
        XY searchRes = XY.InvalidValue;
        for (int i = 0; i < CurrentMap.TileDatas.Count; i++)
        {
            TileEventData tileData = CurrentMap.TileDatas[i];
            //如果是B阵营调整集合点, 则是B方逃跑点
            if (tileData.RallyTp == 2)
            {
                searchRes = new XY(tileData.X, tileData.Y);
                break;
            }
        }
        return searchRes;
    }

    /// <summary>
    /// 获取A方逃跑点
    /// </summary>
    public XY GetAEscapePos()
    {
        // Same scan as GetEscapePos with the side fixed to 1.
        XY searchRes = XY.InvalidValue;
        for (int i = 0; i < CurrentMap.TileDatas.Count; i++)
        {
            TileEventData tileData = CurrentMap.TileDatas[i];
            //如果是A阵营调整集合点, 则是A方逃跑点
            if (tileData.RallyTp == 1)
            {
                searchRes = new XY(tileData.X, tileData.Y);
                break;
            }
        }
        return searchRes;
    }

    /// <summary>
    /// 某个单元格是否能让该武将通过
    /// </summary>
    /// <param name="general">武将引用</param>
    /// <param name="xy">要检查的单元格</param>
    public bool CheckXYCanPassed(General general, XY xy)
    {
        if (CurrentMap == null)
        {
            return false;
        }
        // The general's own side is 1 when its hero is HeroInstanceId_A and 2 otherwise, the same
        // numbering SyncGeneralXY writes into the cells.
        int selfStandState = general.HeroInstanceId == HeroInstanceId_A ? 1 : 2;
        if (MapHelper.CheckXYIsValied(CurrentMap, xy))
        {
            A_STAR.Cell cell = _AStarCells[xy.X, xy.Y];
            // Cells held by an enemy block movement, while empty cells and cells held by the own
            // side pass if walkable. For example, a side-2 general is blocked at a cell with stand
            // 1 but may pass a cell with stand 2. This is why allies can be walked through while
            // enemies cannot.
            if (cell.stand != 0 && cell.stand != selfStandState)
            {
                return false;
            }
            return cell.walkable;
        }
        return false;
    }

    /// <summary>
    /// 删除实体, 同时清除其所站的单元格
    /// </summary>
    public override void DeleteEntity(UInt64 instanceID)
    {
        // The cell is cleared from the general's current position before the base removes it, so
        // later path and reach checks see the cell as free. Non-general entities go straight to
        // the base.
        General general = GetEntity<General>(instanceID);
        if (general != null)
        {
            XY xy = general.GetXY();
            if (MapHelper.CheckXYIsValied(CurrentMap, xy))
            {
                _AStarCells[xy.X, xy.Y].stand = 0;
            }
        }
        base.DeleteEntity(instanceID);
    }

    /// <summary>
    /// 删除战场上所有的实体
    /// </summary>
    public void ClearAllEntities()
    {
        // The ids are copied first so the loop does not enumerate m_entityDic while DeleteEntity
        // runs on it.
        List<UInt64> instanceIds = new List<UInt64>();
        foreach (UInt64 instanceId in m_entityDic.Keys)
        {
            instanceIds.Add(instanceId);
        }
        for (int i = 0; i < instanceIds.Count; i++)
        {
            DeleteEntity(instanceIds[i]);
        }
    }

    /// <summary>
    /// 缓存一条战斗消息
    /// </summary>
    public void PushMsg(Protocol proto, Byte[] bytes)
    {
        // The pool is created on first use, so messages can be queued before Enter or Recover has
        // run.
        if (MsgPool == null)
        {
            MsgPool = new List<KeyValuePair<Protocol, Byte[]>>();
        }
        MsgPool.Add(new KeyValuePair<Protocol, Byte[]>(proto, bytes));
    }

    /// <summary>
    /// 武将是否可以落到该单元格上
    /// </summary>
    public bool CanLandToTile(General general, XY xy)
    {
        // Passable set membership is tested first, so the grid is indexed only with cells that
        // CalcMoveAndAtkField already checked for bounds. Unlike CheckXYCanPassed, a cell held by
        // the own side is also rejected, because a general may pass through allies but not stop on
        // them.
        if (general != null && general.PassableGridXYs.Contains(xy) && _AStarCells[xy.X, xy.Y].stand == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 该位置是否可以站人
    /// </summary>
    public bool IsPositionStand(int x, int y)
    {
        // A cell can take a general only when it is in bounds, walkable and held by no side; any
        // failed test returns false.
        if (!MapHelper.CheckXYIsValied(CurrentMap, x, y))
        {
            return false;
        }
        A_STAR.Cell cell = _AStarCells[x, y];
        if (!cell.walkable)
        {
            return false;
        }
        if (cell.stand != 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 获取站在某个单元格上的武将
    /// </summary>
    public General GetGeneralByXY(XY xy)
    {
        // Matches by each general's own XY, not by the stand grid, and returns the first match in
        // entity list order, or null.
        List<General> generals = GetEntities<General>();
        for (int i = 0; i < generals.Count; i++)
        {
            General general = generals[i];
            if (general.GetXY() == xy)
            {
                return general;
            }
        }
        return null;
    }

    /// <summary>
    /// 检测目标位置是否在武将的攻击范围内
    /// </summary>
    public bool CheckInAtkField(General atkGeneral, Vector2 targetPos)
    {
        if (atkGeneral == null)
        {
            MyDebug.LogError("检测目标位置是否在武将的攻击范围内时, 传入的武将引用不能为空!");
            return false;
        }
        // The target's world position is turned into a cell and looked up in AtkGridXYs, so the
        // answer reflects the last CalcMoveAndAtkField run for this general.
        return atkGeneral.AtkGridXYs.Contains(MapHelper.GetXYByPos(targetPos));
    }

    /// <summary>
    /// 在战棋地图上创建一个武将
    /// </summary>
    public General CreateGeneralInMap(int bornIdx, GeneralLogic generalLogic, UInt64 heroInstannceId, bool isReinForcement = false)
    {
        // Both the direction check and the entity creation go through WorldManager's war instance,
        // not through this.
        War war = Kernel<WorldManager>.Instance().war;
        GeneralParam param = new GeneralParam();
        param.instanceId = generalLogic.instanceId;
        param.templateID = generalLogic.TempletID;
        // Generals of hero A get direction value 3 and all others get 7.
        param.direction = (DirectionType)(heroInstannceId == war.HeroInstanceId_A ? 3 : 7);
        param.attrs = generalLogic.Attr;
        // The instance id makes the name unique per general.
        param.name = string.Format("general_1_{0}", generalLogic.instanceId);
        param.activeSkillTIds = new List<int>();
        param.IsReinforcements = isReinForcement;
        for (int i = 0; i < generalLogic.ActiveSkills.Count; i++)
        {
            param.activeSkillTIds.Add(generalLogic.ActiveSkills[i].ID);
        }
        param.Items = generalLogic.GetUseItem();
        // The spawn cell index is turned into a world position; CreateEntity later derives the
        // general's cell back from that position.
        param.pos = MapHelper.GetPosByIdx(war.CurrentMap, bornIdx);
        param.heroId = heroInstannceId;
        param.clothId = generalLogic.ClothId;
        param.faceId = generalLogic.FaceId;
        Entity entity = Kernel<WorldManager>.Instance().war.CreateEntity(EntityType.General, param);
        return (General)entity;
    }

    /// <summary>
    /// 创建战棋上的实体
    /// </summary>
    public override Entity CreateEntity(EntityType type, EntityParam param)
    {
        // Creation is refused, with a null result, in three cases: for a duplicate instance id,
        // for any type other than General, and for parameters that are not GeneralParam.
        Entity entity = GetEntity(param.instanceId);
        if (entity != null)
        {
            MyDebug.LogError(string.Format("创建实体失败！不能重复创建相同实体[instanceID = {0}, name = {1}]！ EntitType = {2}", param.instanceId, param.name, type.ToString()));
            return null;
        }
        if (type != EntityType.General)
        {
            Debug.LogError(string.Format("创建实体失败！试图在战旗上创建一个不属于战棋的类型为[{0}]的实体！", type));
            return null;
        }
        if (!(param is GeneralParam))
        {
            MyDebug.LogError("创建玩家失败！传入的实体初始化参数不匹配！");
            return null;
        }
        General general = new General();
        general.SetWar(this);
        entity = general;
        // If sprite initialization fails, the general is dropped before it is registered or marked
        // on the grid.
        if (!entity.Initialize<GeneralSprite>(param))
        {
            return null;
        }
        // Previous position and target both come from the same position, so clearing and then
        // marking touch one cell, and the net effect is that the spawn cell is marked with the
        // general's side.
        SyncGeneralXY(general, MapHelper.GetXYByPos(general.GetPosition()), true);
        //敌方武将的位置或攻击移动能力变化时, 通知外部
        if (Map.master != null && general.HeroInstanceId != Map.master.instanceId)
        {
            general.OnPositionChanged += () =>
            {
                if (OnGeneralAtkOrMoveAbilityChanged != null)
                {
                    OnGeneralAtkOrMoveAbilityChanged();
                }
            };
            // Fires at most once per change list. The loop returns at the first MoveAbility or
            // AtkDistance entry, even when both are present.
            general.m_attrs.ChangeAttrAction += (List<BaseAttrType> list) =>
            {
                for (int i = 0; i < list.Count; i++)
                {
                    BaseAttrType attrType = list[i];
                    if (attrType == BaseAttrType.MoveAbility || attrType == BaseAttrType.AtkDistance)
                    {
                        if (OnGeneralAtkOrMoveAbilityChanged != null)
                        {
                            OnGeneralAtkOrMoveAbilityChanged();
                        }
                        return;
                    }
                }
            };
            OnEntityRemovedEvent += (UInt64 instanceId) =>
            {
                if (instanceId == general.instanceId && OnGeneralAtkOrMoveAbilityChanged != null)
                {
                    OnGeneralAtkOrMoveAbilityChanged();
                }
            };
        }
        if (OnEntityCreatedEvent != null)
        {
            OnEntityCreatedEvent(entity);
        }
        // The entity is added to m_entityDic only after OnEntityCreatedEvent has been raised.
        m_entityDic.Add(param.instanceId, entity);
        return entity;
    }

    /// <summary>
    /// 发送战斗休息协议
    /// </summary>
    /// <param name="round">第几轮</param>
    /// <param name="entityId">操作者Id</param>
    public void SendWarIdleReq(UInt32 round, UInt64 entityId)
    {
        // The body is written as entity id then round, and the write order must match what the
        // server reads.
        PackageBody.Reset();
        PackageBody.WriteUlong(entityId);
        PackageBody.WriteUint(round);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmWarIdleReq);
        MyDebug.Log(string.Format("战棋成功发送休息包: 在第[{0}]回合中, [{1}]武将选择休息 ", round, entityId));
    }

    /// <summary>
    /// 发送开始战斗请求
    /// </summary>
    public void SendPveStartReq(int warId)
    {
        CFG_War warConfig = Kernel<ConfigLoaderManager>.Instance().GetWarConfig(warId);
        // Without enough stamina for the war's challenge cost, a one-button prompt is shown and
        // nothing is sent. When the config is missing, the check is skipped and the request is
        // still sent.
        if (null != warConfig && Map.master.m_phy < warConfig.ChallengeCost)
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton
    , Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400031), null, null);
            return;
        }

        // The master's active movement is stopped before the start request goes out.
        var master = Map.master;
        if (null != master)
        {
            master.StopActiveMove();
        }

        PackageBody.Reset();
        PackageBody.WriteUint((UInt32)warId);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmPveStartReq);
    }

    /// <summary>
    /// 发送战棋移动请求
    /// </summary>
    /// <param name="round">第几轮</param>
    /// <param name="entityId">移动的实体Id</param>
    /// <param name="x">移动到的单元格X</param>
    /// <param name="y">移动到的单元格Y</param>
    public void SendWarMoveReq(UInt32 round, UInt64 entityId, UInt32 x, UInt32 y)
    {
        // The body layout is id, x, y, round; the round comes last here, unlike in the
        // move-and-fight request.
        PackageBody.Reset();
        PackageBody.WriteUlong(entityId);
        PackageBody.WriteUint(x);
        PackageBody.WriteUint(y);
        PackageBody.WriteUint(round);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmWarMoveReq);
        MyDebug.Log(string.Format("战棋成功发送移动包 [{0}] 移动到 X:[{1}] Y:[{2}]列", entityId, x, y));
    }

    /// <summary>
    /// 发送放弃本回合操作请求
    /// </summary>
    public void SendWarRoundGiveupReq(UInt32 round)
    {
        // On even rounds, every general on the field, of either side, updates its active skill
        // before the request is sent.
        if ((round % 2) == 0)
        {
            foreach (var KV in this.m_entityDic)
            {
                var entity = KV.Value;
                if (entity is General)
                {
                    var general = entity as General;
                    general.UpdateActiveSkill();
                }
            }
        }
        PackageBody.Reset();
        PackageBody.WriteUint(round);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmWarRoundGiveupReq);
        MyDebug.Log(string.Format("战棋成功发送放弃第[{0}]回合的操作包", round));
        // Setting the flag stops the timer countdown and, in Start, makes the start-state
        // component give up.
        IsReqingGiveupThisRound = true;
    }

    /// <summary>
    /// 发送投降请求
    /// </summary>
    public void SendWarSurrenderReq()
    {
        // The surrender request carries an empty body; only the protocol id identifies it.
        PackageBody.Reset();
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmWarSurrenderReq);
        IsReqingGiveupThisRound = true;
        MyDebug.Log("战棋成功发送投降请求");
    }

    /// <summary>
    /// 发送战棋打斗请求
    /// </summary>
    /// <param name="round">第几轮</param>
    /// <param name="fighterAInsId">攻击方的武将实体Id</param>
    /// <param name="fighterBInsId">防守方的武将实体Id</param>
    /// <param name="skillTID">使用技能的Tid</param>
    public void SendWarFightReq(UInt32 round, UInt64 fighterAInsId, UInt64 fighterBInsId, UInt32 skillTID)
    {
        // The body layout is attacker, defender, round, skill.
        PackageBody.Reset();
        PackageBody.WriteUlong(fighterAInsId);
        PackageBody.WriteUlong(fighterBInsId);
        PackageBody.WriteUint(round);
        PackageBody.WriteUint(skillTID);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmWarFightReq);
        MyDebug.Log(string.Format("战棋成功发送比试包: 请求: [{0}] 使用技能[{1}] 攻击 [{2}]", fighterAInsId, skillTID, fighterBInsId));
    }

    /// <summary>
    /// 发送战棋移动并战斗请求
    /// </summary>
    /// <param name="round">第几轮</param>
    /// <param name="fighterAInsId">移动的武将Id</param>
    /// <param name="x">要移动到X坐标</param>
    /// <param name="y">要移动到Y坐标</param>
    /// <param name="fighterBInsId">攻击方的武将实体Id</param>
    /// <param name="skillTID">使用技能的Tid</param>
    public void SendWarMoveAndFightReq(UInt32 round, UInt64 fighterAInsId, UInt32 x, UInt32 y, UInt64 fighterBInsId,
        UInt32 skillTID)
    {
        // Here the round comes first, then mover, target cell, defender and skill.
        PackageBody.Reset();
        PackageBody.WriteUint(round);
        PackageBody.WriteUlong(fighterAInsId);
        PackageBody.WriteUint(x);
        PackageBody.WriteUint(y);
        PackageBody.WriteUlong(fighterBInsId);
        PackageBody.WriteUint(skillTID);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmWarMoveFightReq);
        MyDebug.Log(string.Format("战棋成功发送(移动并比试)请求: [{0}] 移动到 X:[{1}],Y:[{2}]列 并 使用技能[{3}] 攻击 [{4}]",
            fighterAInsId, x, y, skillTID, fighterBInsId));
    }

    /// <summary>
    /// 发送在当前回合进入下一个回合操作的请求
    /// </summary>
    public void SendWarCurrentRoundFreeReq(uint round)
    {
        // This request is sent by CheckCanFinishThisRound once all generals of the operator are
        // done. On even rounds the active skills are updated first, as in the give-up request.
        if ((round % 2) == 0)
        {
            foreach (var KV in this.m_entityDic)
            {
                var entity = KV.Value;
                if (entity is General)
                {
                    var general = entity as General;
                    general.UpdateActiveSkill();
                }
            }
        }
        // The flag makes CheckCanFinishThisRound return early and pauses the timer, so the request
        // is sent once. ParseWarNextRoundMsg clears the flag.
        IsWaitNextRoundBegin = true;
        PackageBody.Reset();
        PackageBody.WriteUint(round);
        Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmWarRoundFreeReq);
        MyDebug.Log(string.Format("当前英雄已经完成本回合的操作,成功发送了[{0}]回合Free的请求", round));
    }

    /// <summary>
    /// 解析战棋移动响应消息
    /// </summary>
    /// <param name="bytes">服务器返回过来的消息体</param>
    public void ParseWarMoveResMsg(Byte[] bytes)
    {
        // The layout is error code then general id, with the target x and y following only on
        // success.
        int readIdx = 0;
        int errCode = ReadData.ReadInt(bytes, ref readIdx);
        UInt64 generalInsId = ReadData.ReadUlong(bytes, ref readIdx);
        General general = GetEntity<General>(generalInsId);
        if (errCode == 0)
        {
            UInt32 newPosX = ReadData.ReadUint(bytes, ref readIdx);
            UInt32 newPosY = ReadData.ReadUint(bytes, ref readIdx);
            MyDebug.Log(string.Format("解析[MSG_WAR_MOVERes], 将实体[{0}]移动到[{1},{2}]", generalInsId, newPosX, newPosY));
            if (general == null)
            {
                MyDebug.Log(string.Format("消息[MSG_WAR_MOVERes]中没有发现实例ID[{0}]的武将", generalInsId));
            }
            else
            {
                MyDebug.Log("解析战棋移动消息成功");
                //移动本方武将
                if (Map.master != null && !general.IsReinforcements && general.HeroInstanceId == Map.master.instanceId && !IsAutoModel)
                {
                    general.SetXY((int)newPosX, (int)newPosY);
                    general.CommpletedThisRound = true;
                    CheckCanFinishThisRound();
                }
                else
                {
                    general.MoveToXY((int)newPosX, (int)newPosY, () =>
                    {
                        general.CommpletedThisRound = true;
                        CheckCanFinishThisRound();
                    }
                    );
                }
                //派送移动成功事件, 更新移动力可显示的武将
                if (OnEntityMoved != null)
                {
                    // Fired as soon as the move starts, before any walk animation has finished.
                    OnEntityMoved((Entity)general);
                }
            }

            // This handler also fires when the general was not found, but never for an error
            // reply.
            if (OnParsedMoveCmd != null)
            {
                OnParsedMoveCmd(generalInsId);
            }
        }
        else
        {
            MyDebug.Log(string.Format("移动试响应失败, 错误码:[{0}]", (ErrorCode)errCode));
            //不管成功还是失败, 只要解析一次, 就设为完成, 结束本回合的操作
            if (general != null)
            {
                general.CommpletedThisRound = true;
                CheckCanFinishThisRound();
            }
        }
    }

    /// <summary>
    /// 解析战棋进入下一轮消息
    /// </summary>
    /// <param name="bytes">服务器返回过来的消息体</param>
    public void ParseWarNextRoundMsg(Byte[] bytes)
    {
        // The layout is round then the id of the hero whose turn it is.
        int readIdx = 0;
        UInt32 round = ReadData.ReadUint(bytes, ref readIdx);
        UInt64 handlerId = ReadData.ReadUlong(bytes, ref readIdx);
        MyDebug.Log(string.Format("~~~~~~~~~~~~~~~解析完进入下一回合[{0}]该英雄[{1}]的消息~~~~~~~~~~~", round, handlerId));
        IsWaitNextRoundBegin = false;
        //不管是不愿意，要强制开始下一回合
        IsReqingGiveupThisRound = false;
        SwitchRound(round, handlerId);
    }

    /// <summary>
    /// 解析战棋武将休息消息
    /// </summary>
    /// <param name="bytes">服务器返回过来的消息体</param>
    public void ParseWarGeneralIdleResMsg(Byte[] bytes)
    {
        MyDebug.Log("解析战棋武将休息消息");
        int readIdx = 0;
        UInt64 generalInsId = ReadData.ReadUlong(bytes, ref readIdx);
        General general = GetEntity<General>(generalInsId);
        if (general != null)
        {
            general.CommpletedThisRound = true;
            // The round-end check runs only for generals of the current operator; an idle reply
            // for the other side only marks its general.
            if (general.HeroInstanceId == CurOperatorInsId)
            {
                CheckCanFinishThisRound();
            }
        }
        else
        {
            MyDebug.LogError(string.Format("在解析战棋武将休息消息时. 没有找到对应的武将[{0}]", generalInsId));
        }

        // Listeners get the id even when no such general exists.
        if (OnParsedIdleCmd != null)
        {
            OnParsedIdleCmd(generalInsId);
        }
    }

    /// <summary>
    /// 解析战棋结束响应消息
    /// </summary>
    /// <param name="bytes">服务器返回过来的消息体</param>
    public void ParseWarEndResMsg(Byte[] bytes)
    {
        // Only results 2 and 3 carry the reward body; any other result reaches the End state with
        // a null reward.
        int readIdx = 0;
        UInt32 result = ReadData.ReadUint(bytes, ref readIdx);

        WarReward warReward = null;
        // Cleared so the flag does not remain set when the End state is entered.
        IsReqingGiveupThisRound = false;
        if (result == 3 || result == 2)
        {
            //1. 通关获得沉木资源数量
            UInt32 passFirstWood = ReadData.ReadUint(bytes, ref readIdx);
            //2. 通关获得凝铁资源数量
            UInt32 passFirstOre = ReadData.ReadUint(bytes, ref readIdx);
            //3.通关获得木灵玉资源数
            UInt32 passFirstSpiritOfJade = ReadData.ReadUint(bytes, ref readIdx);
            //4.通关获得白金精资源数
            UInt32 passFirstAcer = ReadData.ReadUint(bytes, ref readIdx);
            //5.通关获得黄铜精资源数
            UInt32 passFirstCopper = ReadData.ReadUint(bytes, ref readIdx);
            //6.通关获得资源表
            List<WarRewardItem> passFirstRewards = new List<WarRewardItem>();
            // The table always has MAX_WAR_REWARD_NUMBER slots of instance id, template id and
            // count. Every slot is read so the offset lands on the next group, but a slot whose
            // template id is 0 is dropped. For example, with two filled slots the list holds 2
            // items even though all slots were consumed.
            for (int i = 0; i < StringLeng.MAX_WAR_REWARD_NUMBER; i++)
            {
                UInt64 instanceID = ReadData.ReadUlong(bytes, ref readIdx);
                UInt32 templateID = ReadData.ReadUint(bytes, ref readIdx);
                UInt32 count = ReadData.ReadUint(bytes, ref readIdx);
                if (templateID != 0)
                {
                    passFirstRewards.Add(new WarRewardItem(instanceID, templateID, count));
                }
            }

            //7.通过战斗获得沉木资源数量
            UInt32 passWood = ReadData.ReadUint(bytes, ref readIdx);
            //8.通过战斗获得凝铁资源数量
            UInt32 passOre = ReadData.ReadUint(bytes, ref readIdx);
            //9.通关获得木灵玉资源数
            UInt32 passSpiritOfJade = ReadData.ReadUint(bytes, ref readIdx);
            //10.通过战斗获得白金精资源数
            UInt32 passAcer = ReadData.ReadUint(bytes, ref readIdx);
            //11.通过战斗获得黄铜精资源数
            UInt32 passCopper = ReadData.ReadUint(bytes, ref readIdx);
            //12.通过战斗获得资源表
            List<WarRewardItem> passRewards = new List<WarRewardItem>();
            // The per-battle reward table has the same fixed-slot layout as the first-clear table.
            for (int i = 0; i < StringLeng.MAX_WAR_REWARD_NUMBER; i++)
            {
                UInt64 instanceID = ReadData.ReadUlong(bytes, ref readIdx);
                UInt32 templateID = ReadData.ReadUint(bytes, ref readIdx);
                UInt32 count = ReadData.ReadUint(bytes, ref readIdx);
                if (templateID != 0)
                {
                    passRewards.Add(new WarRewardItem(instanceID, templateID, count));
                }
            }
            warReward = new WarReward(passFirstWood, passFirstOre, passFirstSpiritOfJade, passFirstAcer, passFirstCopper, passFirstRewards,
                passWood, passOre, passSpiritOfJade, passAcer, passCopper, passRewards);
        }

        //战斗结果
        SwitchState(emWarState.End, (WarResultType)(int)result, warReward);
    }

    /// <summary>
    /// 创建一条战斗记录
    /// </summary>
    /// <param name="bytes">服务器返回过来的战斗数据</param>
    /// <param name="offset">战斗数据的偏移</param>
    /// <returns>返回创建的战斗记录</returns>
    private FightAnimation CreatFightAnimation(Byte[] bytes, ref int offset)
    {
        // Each record is fighter id, skill id, crit flag, then an attacker value and a defender
        // value, and both values are stored as Hp changes.
        UInt64 fighterInsId = ReadData.ReadUlong(bytes, ref offset);
        int skillTypeId = ReadData.ReadInt(bytes, ref offset);
        bool isCrit = ReadData.ReadBool(bytes, ref offset);
        FightAnimation fightAnimation = new FightAnimation(fighterInsId, skillTypeId, isCrit);
        int atkData = ReadData.ReadInt(bytes, ref offset);
        int defData = ReadData.ReadInt(bytes, ref offset);

        fightAnimation.SetAktFixAttr(BaseAttrType.Hp, atkData);
        fightAnimation.SetDefFixAttr(BaseAttrType.Hp, defData);
        return fightAnimation;
    }
    /// <summary>
    /// 解析战棋移动并战斗响应消息
    /// </summary>
    /// <param name="bytes">服务器返回过来的消息体</param>
    public void ParseWarMoveAndFightResMsg(Byte[] bytes)
    {
        MyDebug.Log("正在解析战棋移动并比试消息");
        int readIdx = 0;
        int errCode = ReadData.ReadInt(bytes, ref readIdx);
        // The fight header is read before the error code is checked, so the attacker id is also
        // available for the failure branch.
        NetMessage.FightBase fightBaseData = NetMessage.ReadFightBase(bytes, ref readIdx);
        if (errCode == 0)
        {
            // On success the body goes on with the destination tile, a one-byte count, and that
            // many fight data entries.
            UInt32 tileX = ReadData.ReadUint(bytes, ref readIdx);
            UInt32 tileY = ReadData.ReadUint(bytes, ref readIdx);
            byte dataCount = ReadData.ReadByte(bytes, ref readIdx);
            List<NetMessage.FightData> dataList = new List<NetMessage.FightData>();
            for (int i = 0; i < dataCount; i++)
            {
                dataList.Add(NetMessage.ReadFightData(bytes, ref readIdx));
            }
            // The attack event and the fight flow are only set up while the attacking general
            // still exists.
            General general = GetEntity<General>(fightBaseData.AtkFighterInsId);
            if (general != null)
            {
                if (OnGeneralAtk != null)
                {
                    OnGeneralAtk(fightBaseData.AtkFighterInsId, fightBaseData.DfsFighterInsId);
                }
                // The destination tile goes to the flow; the plain fight reply passes
                // XY.InvalidValue instead.
                FightFlow fightFlow = new FightFlow(fightBaseData, dataList, new XY((int)tileX, (int)tileY));
            }
        }
        else
        {
            MyDebug.Log(string.Format("移动并比试响应失败, 错误码:[{0}]", (ErrorCode)errCode));
            //不管成功还是失败, 只要解析一次, 就设为完成, 结束本回合的操作
            var general = GetEntity<General>(fightBaseData.AtkFighterInsId);
            if (general != null)
            {
                general.CommpletedThisRound = true;
                CheckCanFinishThisRound();
            }
        }
        // Raised for success and failure alike, after the round state was updated.
        if (OnParsedMoveAndFightCmd != null)
        {
            OnParsedMoveAndFightCmd();
        }
    }

    /// <summary>
    /// 解析战棋战斗响应消息
    /// </summary>
    /// <param name="bytes">服务器返回过来的消息体</param>
    public void ParseWarFightResMsg(Byte[] bytes)
    {
        MyDebug.Log("正在解析战棋比试消息");
        int readIdx = 0;
        int errCode = ReadData.ReadInt(bytes, ref readIdx);
        NetMessage.FightBase fightBaseData = NetMessage.ReadFightBase(bytes, ref readIdx);
        if (errCode == 0)
        {
            // Unlike the move-and-fight reply, there is no tile in the body, and the flow is built
            // without checking that the attacker exists.
            byte dataCount = ReadData.ReadByte(bytes, ref readIdx);
            List<NetMessage.FightData> dataList = new List<NetMessage.FightData>();
            for (int i = 0; i < dataCount; i++)
            {
                dataList.Add(NetMessage.ReadFightData(bytes, ref readIdx));
            }
            if (OnGeneralAtk != null)
            {
                OnGeneralAtk(fightBaseData.AtkFighterInsId, fightBaseData.DfsFighterInsId);
            }
            FightFlow fightFlow = new FightFlow(fightBaseData, dataList, XY.InvalidValue);
        }
        else
        {
            MyDebug.Log(string.Format("战棋比试消息错误码:[{0}]", errCode));
            //不管成功还是失败, 只要解析一次, 就设为完成, 结束本回合的操作
            var general = GetEntity<General>(fightBaseData.AtkFighterInsId);
            if (general != null)
            {
                general.CommpletedThisRound = true;
                CheckCanFinishThisRound();
            }
        }
        if (OnParsedFightCmd != null)
        {
            OnParsedFightCmd();
        }
    }

    /// <summary>
    /// 解析战棋实体死亡同步消息
    /// </summary>
    /// <param name="bytes">服务器返回过来的消息体</param>
    public void ParseFighterDeadSyncMsg(Byte[] bytes)
    {
        int readIdx = 0;
        UInt64 fighterInstanceID = ReadData.ReadUlong(bytes, ref readIdx);
        int res = ReadData.ReadInt(bytes, ref readIdx);
        // Deleting the entity also frees its cell in the stand grid.
        this.DeleteEntity(fighterInstanceID);
    }

    /// <summary>
    /// 解析战棋援军同步消息
    /// </summary>
    /// <param name="bytes">服务器返回过来的消息体</param>
    /// <param name="endAction">当战斗获得援军要加载援军之后, 要调用的方法</param>
    public void ParseReinForcement(Byte[] bytes, Action endAction)
    {
        // The layout is camp, story id, count, then count fighter details; camp 3 means the
        // reinforcements join hero A, any other value hero B.
        int readIdx = 0;
        UInt16 campType = ReadData.ReadUshort(bytes, ref readIdx);
        UInt32 storyId = ReadData.ReadUint(bytes, ref readIdx);
        UInt32 count = ReadData.ReadUint(bytes, ref readIdx);
        // A count of zero or above MAX_FIGHTERS_INWAR returns before endAction is stored or
        // called.
        if (count == 0 || count > StringLeng.MAX_FIGHTERS_INWAR)
        {
            MyDebug.Log(string.Format("解析援军协议时发现服务器发送过来的援军数量[{0}]不对, 必须要 > 0 并且小于MAX_FIGHTER_INWAR", count));
            return;
        }
        MyDebug.Log(string.Format("此次给[{0}]方新增援军[{1}]名, 剧情ID为:[{2}]", campType == 3 ? "A" : "B", count, storyId));

        //需要等待的结束数, 一个是等待援军特效加载ok之后才能继续; 第二个是等待剧情播放结束
        int endRef = storyId == 0 ? 1 : 2;
        // Update calls this once, after all pending effect loaders have finished and at least one
        // of them finished in that frame.
        EffectLoadedListener = () =>
        {
            endRef--;
            if (endRef > 0)
            {
                return;
            }
            if (endAction != null)
            {
                endAction();
            }
        };
        //读援军, 创建援军并加载援军的特效
        for (int i = 0; i < count; i++)
        {
            NetMessage.WarFighterDetail generalLogic = Kernel<NetworkManager>.Instance().mMessage.CreateWarFighterDetail(bytes, ref readIdx);
            int bornIdx = MapHelper.GetIdxByXY(CurrentMap, (int)generalLogic.PosX, (int)generalLogic.PosY);
            // Reinforcements are created at once with the reinforcement flag, so move replies for
            // them always animate.
            var general = CreateGeneralInMap(bornIdx, generalLogic.General,
                campType == 3 ? HeroInstanceId_A : HeroInstanceId_B, true);
            general.HeroName = generalLogic.HeroName;
            LoadGeneralEffect(general);
        }
        if (storyId > 0)
        {
            // While the story plays, the inner state is UIAnim, and CheckCanFinishThisRound
            // requires None, so the round cannot end during the story. The state goes back to None
            // when the window closes.
            StateBehavior.SwitchState(WarStateBehavior.InnerState.UIAnim);
            Kernel<UIManager>.Instance().OpenWindow("WindowStoryTalk", (int)storyId, new
                Action(() =>
                {
                    endRef--;
                    if (endRef > 0)
                    {
                        return;
                    }
                    StateBehavior.SwitchState(WarStateBehavior.InnerState.None);
                    if (endAction != null)
                    {
                        endAction();
                    }
                }));
        }
    }

    /// <summary>
    /// 游戏使用的寻路数据
    /// </summary>
    private A_STAR.Cell[,] _AStarCells;

    /// <summary>
    /// 游戏状态机对象集合。
    /// </summary>
    GameObject _warStateBehaviorRoot;

    /// <summary>
    /// 更新时钟。
    /// </summary>
    public Action<float, int> UpdateTimerListener;

    /// <summary>
    /// 回合计时器。
    /// </summary>
    float _roundTimer;

    /// <summary>
    /// 切换回合时调用
    /// </summary>
    public Action<UInt64, uint> SwitchRoundDelegate;

    /// <summary>
    /// 回合切换动画
    /// </summary>
    public Action PlayRoundAnimDelegate;

    /// <summary>
    /// 武将攻击距离或者移动距离发生变化时
    /// </summary>
    public Action OnGeneralAtkOrMoveAbilityChanged;

    /// <summary>
    /// 资源加载完之后调用
    /// </summary>
    private Action _sceneLoadingOver;

    /// <summary>
    /// 属性提示界面的数据项。
    /// </summary>
    private SlotAttrs _tileAttr = new SlotAttrs();

    /// <summary>
    /// 上一个所属Tile的坐标
    /// </summary>
    private XY _lastTileXY = XY.InvalidValue;

    //收集完数据后派送
    public Action<SlotAttrs> DispatchShowTileAttrMsg;
    public Action DispatchHideTileAttrMsg;

    /// <summary>
    /// 当前的战旗地图
    /// </summary>
    public TileMap CurrentMap;

    /// <summary>
    /// 战局流程AI管理模块
    /// </summary>
    public AIManager MasterAIMgr;

    public War(WorldManager worldMgr) : base(worldMgr)
    {

    }

    /// <summary>
    /// 初始化战斗数据
    /// </summary>
    private void Init()
    {
        if (CurrentMap != null)
        {
            // The grid is sized to the map and filled in x-major order; a cell is walkable only
            // when the map's collision at that cell is Passable.
            A_STAR.Cell[,] cells = new A_STAR.Cell[CurrentMap.mapWidth, CurrentMap.mapHeight];
            for (int x = 0; x < CurrentMap.mapWidth; x++)
            {
                for (int y = 0; y < CurrentMap.mapHeight; y++)
                {
                    A_STAR.Cell cell = new A_STAR.Cell();
                    XY xy = new XY(x, y);
                    cell.walkable = CurrentMap.GetCollisionByXY(xy) == eMapCollisionType.Passable;
                    cells[x, y] = cell;
                }
            }
            _AStarCells = cells;
            // The path finder keeps the same cell array, so the stand values written later by
            // SyncGeneralXY affect its searches.
            WayFinder = new A_STAR.AStar(cells, false);
        }
        else
        {
            WayFinder = null;
            _AStarCells = null;
        }
        // Generals that already exist are stamped onto the new grid, for example when Enter
        // restarts a war whose template id is unchanged.
        foreach (Entity entity in m_entityDic.Values)
        {
            General general = entity as General;
            if (general != null)
            {
                SyncGeneralXY(general, general.GetXY(), true);
            }
        }
        // The flags are reset before the state becomes Init, so no Giveup call can be triggered
        // here.
        IsReqingGiveupThisRound = false;
        IsWaitNextRoundBegin = false;
        _lastTileXY = XY.InvalidValue;
        _roundTimer = 0f;
        CurState = emWarState.Init;
        // The old component is exited and then destroyed with its root. A fresh root must exist
        // before any SwitchState, because SwitchState adds components to it.
        if (StateBehavior != null)
        {
            StateBehavior.Exit();
        }
        StateBehavior = null;
        if (_warStateBehaviorRoot != null)
        {
            GameObject.Destroy(_warStateBehaviorRoot);
        }
        _warStateBehaviorRoot = new GameObject("WarStateBehavior");
    }

    /// <summary>
    /// Rebuilds a war after reconnecting. curRoundNum below 0 means a new war that does not wait, 0
    /// a new war that waits for the enemy to be ready, and above 0 a battle already under way.
    /// Every list is read inside the deferred callback, so it must stay unchanged until the scene
    /// has loaded.
    /// </summary>
    public void Recover(
        //战场实例ID
        UInt64 warInsId,
        //战场模板ID
        int warTemplateId,
        //A方的掌门实例ID,
        UInt64 heroInstanceId_A,
        //B方的掌门实例ID,
        UInt64 heroInstanceId_B,
        //当前回合数, 当是0， 代表当前战场不是创建出来进入选将界面的，
        //而是要一进来就开始战斗, 修正数和B的实际数量要对的上才行
        //<=0 代表 没有进入战斗， 相反 当 > 0 则代表此用户开始过战斗，并且中途退出了
        int curRoundNum,

        //已经度过的时间
        float passedTimeSec,
        //轮到操作人的实例ID
        UInt64 curOperatorInsId,
        //我自己的所有武将信息
        List<NetMessage.WarFighterInfo> myFighters,
        //我自己武将的操作状态信息
        List<bool> isMyFighterOperated,
        //我自己武将的知道对应的主动技能 CD
        int[] myFighterActiveSkillCD,
        //我自己的援军武将信息
        List<NetMessage.WarFighterDetail> myReinforcementFighterDetails,
        //我自己援军武将的操作状态信息
        List<bool> isMyReinforcementFighterRest,
        //敌人的所有武将信息
        List<NetMessage.WarFighterDetail> enemyFighters,
        //敌人的武将操作状态信息
        List<bool> isEnemyFighterOperated,
        //敌方阵型
        FormationLogic enemyFormationLogic,
        //所有的战斗Buff信息
        List<NetMessage.FighterBuffInfo> allFighterBuffInfos)
    {
        base.Enter(warTemplateId);

        // The pool must exist before messages that arrive during loading are queued, and before
        // the callback scans it.
        if (MsgPool == null)
        {
            MsgPool = new List<KeyValuePair<Protocol, Byte[]>>();
        }
        this.HeroInstanceId_A = heroInstanceId_A;
        this.HeroInstanceId_B = heroInstanceId_B;
        // Negative values clamp to round 0, while the callback still uses the raw value. For
        // example, -1 gives CurRound 0 but skips the wait-for-enemy step.
        CurRound = (UInt32)(curRoundNum < 0 ? 0 : curRoundNum);
        CurOperatorInsId = curOperatorInsId;
        eFormationLogic = enemyFormationLogic;
        //从配置表中获取战旗场景信息
        WarTemplet = Kernel<ConfigLoaderManager>.Instance().GetWarConfig(warTemplateId);
        // Without a config, or without a scene name, nothing is loaded and no callback is set.
        if (WarTemplet == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(WarTemplet.WarResName))
        {
            MyDebug.LogError(string.Format("战棋[{0}]配置表里没有配置资源名！", WarTemplet.WarID));
            return;
        }
        _cameraShake = null;
        //开始加场景资源
        warSceneLoader = Kernel<AssetBundleManager>.Instance().LoadLevelAsync(WarTemplet.WarResName, true, true);
        //开始加载场景数据
        warEventDataLoader = Kernel<AssetBundleManager>.Instance().LoadAssetAsync(WarTemplet.DataResName, typeof(TextAsset));

        _allEffectLoaderList.Clear();
        // Skill effects are preloaded only for a battle already under way, for enemies, own
        // generals and reinforcements. Update holds back the scene setup and the callback until
        // these finish.
        if (curRoundNum > 0)
        {
            for (int i = 0; i < enemyFighters.Count; i++)
            {
                GeneralLogic generalLogic = enemyFighters[i].General;
                LoadGeneralEffect(generalLogic);
            }
            for (int i = 0; i < myFighters.Count; i++)
            {
                // Own generals are looked up in the master's general dictionary by fighter
                // instance id, not taken from the message.
                GeneralLogic generalLogic = Map.master.GetGeneralLogicDic.GetValueT(myFighters[i].FighterInstanceId);
                LoadGeneralEffect(generalLogic);
            }
            for (int i = 0; i < myReinforcementFighterDetails.Count; i++)
            {
                GeneralLogic generalLogic = myReinforcementFighterDetails[i].General;
                LoadGeneralEffect(generalLogic);
            }
        }

        //资源加载完之后调用
        _sceneLoadingOver = () =>
        {
            //初始化战局的掌门进度, 如果经过了一段时间, 则把间隔的回合时间减除已经经过的部分
            if (WarTemplet.WarType == 1)
            {
                // Only war type 1 subtracts the time already spent. For example, 30 seconds per
                // round with 12 passed leaves 18. With 40 passed the timer becomes -10, which
                // leads to the give-up branch below.
                _roundTimer = WarTemplet.TimeLengthInRound - passedTimeSec;
            }
            else
            {
                _roundTimer = WarTemplet.TimeLengthInRound;
            }
            //创建地方武将
            for (int i = 0; i < enemyFighters.Count; i++)
            {
                NetMessage.WarFighterDetail enemyFighter = enemyFighters[i];
                int bornIdx = MapHelper.GetIdxByXY(CurrentMap, (int)enemyFighter.PosX, (int)enemyFighter.PosY);
                // Enemy generals belong to whichever of A and B is not the master.
                var general = CreateGeneralInMap(bornIdx, enemyFighter.General,
                    Map.master.instanceId == heroInstanceId_A ? heroInstanceId_B : heroInstanceId_A);
                general.HeroName = enemyFighter.HeroName;
                // The enemy's done flags are applied only when B is the current operator;
                // otherwise every enemy general starts the round not done.
                if (curRoundNum > 0)
                {
                    //如果是B方, 所有武将操作标记
                    bool isOperated = HeroInstanceId_B == this.CurOperatorInsId ? isEnemyFighterOperated[i] : false;
                    general.CommpletedThisRound = isOperated;
                }
            }
            
            //如果是新创建的战局
            if (curRoundNum <= 0)
            {
                //那么就进入准备状态
                SwitchState(emWarState.Ready, myFighters);
                //如果自己是战局创建者, 则等待对方准备ok
                if (curRoundNum == 0)
                {
                    // Only the creator of a new war (round 0) waits for the enemy; a negative
                    // round goes straight into Ready.
                    StateBehavior.SwitchState(WarStateBehavior.InnerState.WatiForEnemyReady);
                }
            }
            else
            {
                // Own generals are placed on the map only in the under-way branch; in the new-war
                // branch they go to the Ready state as myFighters.
                for (int i = 0; i < myFighters.Count; i++)
                {
                    NetMessage.WarFighterInfo myFighter = myFighters[i];
                    int bornIdx = MapHelper.GetIdxByXY(CurrentMap, (int)myFighter.PosX, (int)myFighter.PosY);
                    var general = CreateGeneralInMap(bornIdx, Map.master.GetGeneralLogicDic.GetValueT(myFighter.FighterInstanceId), Map.master.instanceId);
                    general.HeroName = myFighter.HeroName;
                    //同步自己武将主动技能的CD
                    general.SyncActiveSkillCD(myFighterActiveSkillCD[i]);
                    //如果是自己, 所有武将操作标记
                    bool isOperated = HeroInstanceId_A == CurOperatorInsId ? isMyFighterOperated[i] : false;
                    // Own done flags count only when A is the current operator.
                    general.CommpletedThisRound = isOperated;
                }
                for (int i = 0; i < myReinforcementFighterDetails.Count; i++)
                {
                    NetMessage.WarFighterDetail myReinforcementFighterDetail = myReinforcementFighterDetails[i];
                    int bornIdx = MapHelper.GetIdxByXY(CurrentMap, (int)myReinforcementFighterDetail.PosX, (int)myReinforcementFighterDetail.PosY);
                    // Reinforcements keep the reinforcement flag they carry on the wire, and their
                    // skill cooldown is taken from the cooldown array by their list index.
                    var general = CreateGeneralInMap(bornIdx, myReinforcementFighterDetail.General, Map.master.instanceId, myReinforcementFighterDetail.IsReinforcement);
                    general.HeroName = myReinforcementFighterDetail.HeroName;
                    //同步自己武将主动技能的CD
                    general.SyncActiveSkillCD(myFighterActiveSkillCD[i]);
                    //如果是自己, 所有武将操作标记
                    bool isOperated = HeroInstanceId_A == CurOperatorInsId ? isMyReinforcementFighterRest[i] : false;
                    general.CommpletedThisRound = isOperated;
                }
                //否则就退出Ready状态（对外）
                SwitchState(emWarState.Start, false);
                // A round whose time is already used up is given up at once, unless an end message
                // is queued. In that case the whole callback returns, so the buff restore and
                // skill setup below are skipped.
                if (_roundTimer <= 0.0f)
                {
                    //如果我已经回合结束了，并且服务器没发来终止战斗的消息, 那么先
                    //强制放弃操作进入下一个回合
                    for (int i = 0; i < MsgPool.Count; i++)
                    {
                        if (MsgPool[i].Key == Protocol.NmWarEndRes)
                        {
                            return;
                        }
                    }
                    SendWarRoundGiveupReq(this.CurRound);
                }
                else
                {
                    // With time left, the round may already be complete from the restored done
                    // flags, so it is checked right away.
                    CheckCanFinishThisRound();
                }

                for (int i = 0; i < allFighterBuffInfos.Count; i++)
                {
                    NetMessage.FighterBuffInfo info = allFighterBuffInfos[i];
                    General general = this.GetEntity<General>(info.FighterInstanceID);
                    if (general != null)
                    {
                        // Each saved buff is recreated from its template, attached, shown as an
                        // icon, and then given its active effect values.
                        Buff buff = new Buff((int)info.BuffTemplateID);
                        general.m_BuffLogin.Add(buff);
                        general.SetBuffIcon(buff.Tid, true);
                        for (int j = 0; j < info.ActiveEffects.Length; j++)
                        {
                            NetMessage.FighterBuffInfo.BuffEffectInfo BuffEffect = info.ActiveEffects[j];
                            buff.AddBuffEffect((eEffectType)BuffEffect.EffectType, BuffEffect.EffectValue);
                        }
                    }
                    else
                    {
                        MyDebug.LogError(string.Format("战场恢复重连时, 没有找到需要恢复的buff[{1}]的武将[{0}]", info.FighterInstanceID, info.BuffTemplateID));
                    }
                }
                //初始化所有武将的技能状态
                InitGeneralSkillInThisRound();
            }
        };
        //播放默认战斗背景音乐
        Kernel<AudioManager>.Instance().PlayBgMusic(this.WarTemplet.BgMusic);

    }
    /// <summary>
    /// Starts a battle for two heroes. The scene and its data load asynchronously, and Ready is
    /// entered from the callback once Update has built the map.
    /// </summary>
    public void Enter(int id, UInt64 aInstanceId, UInt64 bInstanceId, string aHeroName, string bHeroName)
    {
        MyDebug.Log("War Enter.");
        base.Enter(id);
        HeroInstanceId_A = aInstanceId;
        HeroInstanceId_B = bInstanceId;
        HeroName_A = aHeroName;
        HeroName_B = bHeroName;
        //如果传入的场景模板数据没有变化，直接初始化，可以用于快速复活。
        if (WarTemplet != null && WarTemplet.WarID == id)
        {
            // The same template as before skips reloading: the grid is rebuilt from the loaded map
            // and Ready is entered immediately.
            Init();
            SwitchState(emWarState.Ready);
            return;
        }

        //从配置表中获取战旗场景信息
        WarTemplet = Kernel<ConfigLoaderManager>.Instance().GetWarConfig(id);
        if (WarTemplet == null)
        {
            return;
        }
        // The guide war resets the master's guide progress each time it is entered.
        if (WarTemplet.WarID == Guidance.GUID_WAR_TID)
        {
            Guidance.ClearWarGuide(Map.master.instanceId);
        }

        if (string.IsNullOrEmpty(WarTemplet.WarResName))
        {
            MyDebug.LogError(string.Format("战棋[{0}]配置表里没有配置资源名！", WarTemplet.WarID));
            return;
        }
        // The old camera shake is dropped so ShakeCamera does nothing until Update finds the new
        // scene's component.
        _cameraShake = null;
        if (MsgPool == null)
        {
            MsgPool = new List<KeyValuePair<Protocol, byte[]>>();
        }
        //加场景资源
        warSceneLoader = Kernel<AssetBundleManager>.Instance().LoadLevelAsync(WarTemplet.WarResName, true, true);

        //开始加载场景数据
        warEventDataLoader = Kernel<AssetBundleManager>.Instance().LoadAssetAsync(WarTemplet.DataResName, typeof(TextAsset));

        //资源加载完之后调用
        _sceneLoadingOver = () =>
        {
            SwitchState(emWarState.Ready);
        };

        //播放默认战斗背景音乐
        Kernel<AudioManager>.Instance().PlayBgMusic(this.WarTemplet.BgMusic);

    }

    /// <summary>
    /// 退出地图逻辑。
    /// </summary>
    public override void Leave()
    {
        MyDebug.Log("War Leave.");

        // Only the guide war switches auto mode off on leave; elsewhere the static flag carries
        // over.
        if (WarTemplet != null && WarTemplet.WarID == Guidance.GUID_WAR_TID)
        {
            SetAutoMode(false);
        }
        // The state components go away with their root, and CurState is set to End so later round
        // checks and timer ticks do nothing.
        GameObject.Destroy(_warStateBehaviorRoot);
        _warStateBehaviorRoot = null;
        StateBehavior = null;
        CurState = emWarState.End;
        SwitchRoundDelegate = null;
        MsgPool = null;
        OnGeneralAtkOrMoveAbilityChanged = null;
        _cameraShake = null;
        _tileAttr.Clear();
        // The scene is unloaded only when the template has a scene name, and WarTemplet is cleared
        // only then, so a later Enter with the same id may take the fast path.
        if (WarTemplet != null && !string.IsNullOrEmpty(WarTemplet.WarResName))
        {
            //解除关联该战场脚本影响的物件
            m_worldMgr.LeaveFight();

            SceneManager.UnloadSceneAsync(WarTemplet.WarResName);
            WarTemplet = null;
        }
        // The entity dictionary is cleared after the base leave, even if entries are left in it.
        base.Leave();
        m_entityDic.Clear();

        Kernel<WarPool>.Instance().UnloadAllTempRes();
        Kernel<WarPool>.Instance().DespawnAllCommonIns();

        // Every general of the master gets its blood back after the battle.
        foreach (var item in Map.master.GetGeneralLogicDic.GetSortList())
        {
            item.Attr.RecoveryOfBlood();
        }

        _sceneLoadingOver = null;
        warSceneLoader = null;
        _allEffectLoaderList.Clear();
        warEventDataLoader = null;
        // The battle UI is hidden, and the world map is shown again with its own music.
        Kernel<UIManager>.Instance().HideScene(eSceneType.eSceneType_War);
        Map mp = Kernel<WorldManager>.Instance().map;
        if (mp != null)
        {
            mp.Show();
        }
        if (mp != null)
        {
            Kernel<AudioManager>.Instance().PlayBgMusic(mp.mapConfig.Sound);
        }
    }

    private BaseAttrType TranslateTileAttrTpToBaseAttrTp(eTileAttrType tp)
    {
        // Maps nine tile attribute kinds to combat attributes; any other kind gives None.
        BaseAttrType resAttr = BaseAttrType.None;
        switch (tp)
        {
            case eTileAttrType.AddAtk: //增加攻击类型
                resAttr = BaseAttrType.Atk;
                break;
            case eTileAttrType.AddPhysicsDef://增加物理防御
                resAttr = BaseAttrType.PhysicsDefense;
                break;
            case eTileAttrType.AddSpellDef://增加法术防御
                resAttr = BaseAttrType.SpellDefense;
                break;
            case eTileAttrType.AddHit://增加命中
                resAttr = BaseAttrType.Hit;
                break;
            case eTileAttrType.AddAvodRate://增加闪避
                resAttr = BaseAttrType.AvoidRate;
                break;
            case eTileAttrType.AddAtkSpeed://增加攻速
                resAttr = BaseAttrType.AtkSpeed;
                break;
            case eTileAttrType.AddKill://增加连击
                resAttr = BaseAttrType.Killrate;
                break;
            case eTileAttrType.AddKillAvoidance://增加连击躲避
                resAttr = BaseAttrType.KillAvoidance;
                break;
            case eTileAttrType.AddMoveAbility: //增加移动力
                resAttr = BaseAttrType.MoveAbility;
                break;
        }
        return resAttr;
    }

    /// <summary>
    /// 获取某个坐标单元格上的属性
    /// </summary>
    /// <param name="xy">要查询的坐标单元格</param>
    /// <param name="attr">返回地块属性</param>
    /// <returns>某单元格上是否有属性加成</returns>
    public bool GetTileAttr(XY xy, ref SlotAttrs attr)
    {
        bool hasAttr = false;
        if (CurrentMap != null)
        {
            // TileDatas is indexed by the cell index, so the tile data list must follow the map's
            // cell order; an index past the end counts as "no attribute".
            int idx = MapHelper.GetIdxByXY(CurrentMap, xy);
            //防止数据配置错误
            if (idx < CurrentMap.TileDatas.Count)
            {
                TileEventData tileData = CurrentMap.TileDatas[idx];
                // An AttrTp of 0 means the tile has no bonus. The attr argument is only added to
                // and never cleared here, so callers pass a fresh or cleared set.
                if (tileData.AttrTp != 0)
                {
                    hasAttr = true;
                    CFG_TileAttr tileAttrConf = Kernel<ConfigLoaderManager>.Instance().GetTileAttr(tileData.AttrTp);
                    attr.SetAttrs(tileAttrConf);
                }
            }
        }
        return hasAttr;
    }

    /// <summary>
    /// 记录武将的XY坐标
    /// </summary>
    /// <param name="general"></param>
    /// <param name="xy"></param>
    /// <param name="clearPrevPos"></param>
    public void SyncGeneralXY(General general, XY xy, bool clearPrevPos = true)
    {
        //地图数据为空, 保证单元测试通过
        if (CurrentMap != null && !MapHelper.CheckXYIsValied(CurrentMap, xy))
        {
            // A position outside the map is skipped and nothing on the grid changes. Without a map
            // the check is skipped entirely.
            MyDebug.Log(string.Format("该武将位置无效, 所在单元格的X[{0}],Y[{1}]已经越界:", xy.X, xy.Y));
            return; //直接跳过, 因为有时提供的位置有误
        }
        if (_AStarCells != null)
        {
            // The previous cell comes from the general's current world position, so this must be
            // called before the general's position moves to xy. Otherwise the target cell is
            // cleared and then marked again.
            if (clearPrevPos)
            {
                XY prevXy = MapHelper.GetXYByPos(general.GetPosition());
                // Both index tests check only the upper bound of the grid.
                if (prevXy.X < _AStarCells.GetLength(0) && prevXy.Y < _AStarCells.GetLength(1))
                {
                    _AStarCells[prevXy.X, prevXy.Y].stand = 0;
                }
            }
            if (xy.X < _AStarCells.GetLength(0) && xy.Y < _AStarCells.GetLength(1))
            {
                // The cell is marked 1 for side A and 2 for any other hero.
                _AStarCells[xy.X, xy.Y].stand = general.HeroInstanceId == HeroInstanceId_A ? 1 : 2;
            }
        }
    }

    /// <summary>
    /// Found or added on the TileMap's parent when the scene finishes loading, and set to null on
    /// Enter, Recover and Leave, so shakes are ignored while no scene is ready.
    /// </summary>
    private CameraShake _cameraShake;

    /// <summary>
    /// 驱动摄像机做一个震动抖动动作。
    /// </summary>
    public void ShakeCamera()
    {
        if (_cameraShake != null)
        {
            _cameraShake.Play(0.05f, 0.2f);
        }
    }

    /// <summary>
    /// Runs in stages, in order: effect loaders, the scene and data loaders, the one-shot
    /// _sceneLoadingOver callback, the round timer, and the fight flow. Each early return skips
    /// every later stage for that frame, so the timer never runs while anything is still loading.
    /// </summary>
    public override void Update()
    {
        if (!isActive)
        {
            return;
        }

        base.Update();

        //加载完效果资源才算是资源加载完了
        bool isSuccLoadAnyEffect = false;
        // A finished loader is removed without advancing the index, so the element that moves into
        // its place is checked next.
        for (int i = 0; i < _allEffectLoaderList.Count;)
        {
            PoolResLoadOperation loader = _allEffectLoaderList[i];
            if (loader.IsDone())
            {
                isSuccLoadAnyEffect = true;
                _allEffectLoaderList.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
        if (_allEffectLoaderList.Count > 0)
        {
            return;
        }
        // The listener fires only when some loader finished in this frame, so a listener set when
        // no loaders are pending waits for a later preload. It is cleared before the call so it
        // can install a new one.
        if (isSuccLoadAnyEffect && EffectLoadedListener != null)
        {
            Action effectLoadedListener = EffectLoadedListener;
            EffectLoadedListener = null;
            effectLoadedListener();
        }

        if (warSceneLoader != null && warSceneLoader.IsDone() &&
            warEventDataLoader != null && warEventDataLoader.IsDone())
        {
            if (Kernel<WorldManager>.Instance().map != null)
            {
                Kernel<WorldManager>.Instance().map.Hide();
            }
            // The TileMap and the CameraController are both searched only under the first root
            // object of the loaded scene.
            CurrentMap = null;
            Scene scene = SceneManager.GetSceneByName(warSceneLoader.LevelName);
            TileMap tileMap = null;
            GameObject[] gameObjects = scene.GetRootGameObjects();
            tileMap = gameObjects[0].GetComponentInChildren<TileMap>();
            if (tileMap == null)
            {
                MyDebug.Log(string.Format("在场景[{0}]中没有找到TileMap脚本", scene.name));
            }
            else
            {
                _cameraShake = tileMap.transform.parent.gameObject.GetComponent<CameraShake>();
                if (_cameraShake == null)
                {
                    _cameraShake = tileMap.transform.parent.gameObject.AddComponent<CameraShake>();
                }
            }
            CurrentMap = tileMap;
            //传递数据
            TextAsset asset = warEventDataLoader.GetAsset<TextAsset>();
            if (asset != null)
            {
                // The tile data text is read as a JSON list of TileEventData; a missing asset
                // leaves the map with an empty list and logs an error.
                CurrentMap.TileDatas = JsonMapper.ToObject<List<TileEventData>>(new JsonReader(asset.text));
            }
            else
            {
                CurrentMap.TileDatas = new List<TileEventData>();
                Debug.LogError("没有找到地图数据文件" + WarTemplet.DataResName);
            }

            #region 生成属性要素
            ConfigLoaderManager configMgr = Kernel<ConfigLoaderManager>.Instance();
            for (int i = 0; i < CurrentMap.TileDatas.Count; i++)
            {
                TileEventData tileData = CurrentMap.TileDatas[i];
                // Each tile with a configured attribute gets an icon object under the map's
                // Building child, placed on the tile's cell.
                if (tileData.AttrTp != 0)
                {
                    CFG_TileAttr tileAttrConf = configMgr.GetTileAttr(tileData.AttrTp);
                    if (tileAttrConf != null)
                    {
                        //创建一个提示加成的地块属性
                        GameObject tileAttr = new GameObject(string.Format("TileAttr_{0}_{1}", tileData.X, tileData.Y));
                        IconHeadModel script = tileAttr.AddComponent<IconHeadModel>();
                        script.Init(tileAttrConf.Resname);
                        tileAttr.transform.SetParent(CurrentMap.transform.Find("Building"), false);
                        tileAttr.transform.SetPositionAndRotation(MapHelper.GetPosByXY(tileData.X, tileData.Y), Quaternion.identity);
                    }
                }
            }
            #endregion

            //加载完场景之后立刻卸载
            warSceneLoader = null;
            // Both loaders are set to null so this setup block runs once per load.
            warEventDataLoader = null;

            //场景镜头
            CameraController cameraCtrl = gameObjects[0].GetComponentInChildren<CameraController>();
            if (cameraCtrl == null)
            {
                MyDebug.LogError(string.Format("战棋场景[{0}]中的摄像机上没有挂上 CameraController 脚本！", WarTemplet.WarResName));
            }
            else
            {
                cameraCtrl.MaxViewHeight = WarTemplet.ViewHeightMax;
                cameraCtrl.CurrentMap = tileMap;
                cameraCtrl.MinViewHeight = WarTemplet.ViewHeightMin;
                //地图数据要求更高之后，可以移动改变视距的方法到战斗外面
                cameraCtrl.InitOrthogSize();
                // The camera limits come from the war template, and the culling mask is set for
                // the war view.
                cameraCtrl.InitCullingMask(CameraController.MaskType.War);
            }
            //初始化战斗数据
            Init();

            // Init runs before the war scene UI is entered and before the callback below, so the
            // grid exists when generals are created.
            Kernel<UIManager>.Instance().EnterScene(eSceneType.eSceneType_War);
        }
        else if (warSceneLoader != null || warEventDataLoader != null)
        {
            //等待加载
            return;
        }
        //资源加载完之后调用回调
        if (_sceneLoadingOver != null)
        {
            // The callback runs in the same frame in which the map was set up, or, when no scene
            // load was pending as after BeginRound, as soon as the effect loaders are done. The
            // return skips the timer for that frame.
            _sceneLoadingOver();
            _sceneLoadingOver = null;
            return;
        }
        // The timer counts down only in Start, outside PauseAnim, while time remains and no
        // give-up or next-round request is pending.
        if (CurState == emWarState.Start && StateBehavior.CurState != WarStateBehavior.InnerState.PauseAnim &&
            _roundTimer > 0.0f && IsReqingGiveupThisRound == false && IsWaitNextRoundBegin == false)
        {
            _roundTimer -= UnityEngine.Time.deltaTime;
            // The value is clamped to zero so the exact check below fires. For example, 0.01 left
            // minus a frame of 0.016 gives -0.006, which becomes 0. Once at 0, the > 0 test stops
            // further ticks, so the give-up is sent only once.
            _roundTimer = Mathf.Max(0.0f, _roundTimer);

            if (UpdateTimerListener != null)
            {
                UpdateTimerListener(_roundTimer, (int)CurRound);
            }

            //当回合时间结束了, 如果这时还没操作, 发放弃消息给服务器,强制结束本回合
            if (Map.master != null && _roundTimer == 0.0f && CurOperatorInsId == Map.master.instanceId)
            {
                // In the guide war with an active guide step, running out of time ends the guide
                // by going back to login instead of giving up.
                if (WarTemplet.WarID == Guidance.GUID_WAR_TID &&
                    WindowNewcomerBattle.sGuideState != 0)
                {
                    //中断新手引导
                    Kernel<WorldManager>.Instance().EnterLogin(0);
                    return;
                }
                //先把自财的所有武将操作完成标记为真
                foreach (var item in m_entityDic)
                {
                    // Every general of the operator is marked done before the give-up, so a later
                    // round-end check does not wait on any of them.
                    var general = item.Value as General;
                    if (general == null || general.HeroInstanceId != CurOperatorInsId)
                    {
                        continue;
                    }
                    general.CommpletedThisRound = true;
                }
                SendWarRoundGiveupReq(CurRound);
            }
        }

        // The fight flow advances every active frame that gets this far, whatever the timer state.
        if (CurFightFlow != null)
        {
            CurFightFlow.Update();
        }
    }

    /// <summary>
    /// 寻找从一个点到另一个点的最短路径
    /// </summary>
    /// <param name="startPos">路径的起始点</param>
    /// <param name="endPos">路径的终止点</param>
    /// <param name="farestDis">路径的最远距离</param>
    /// <returns></returns>
    public List<XY> FindPath(Vector3 startPos, Vector3 endPos, int farestDis)
    {
        if (CurrentMap == null)
        {
            return null;
        }
        // The world positions are turned into cells; a start equal to the end returns null rather
        // than a one-cell path.
        XY startXY = MapHelper.GetXYByPos(startPos);
        XY endXY = MapHelper.GetXYByPos(endPos);

        if (startXY == endXY)
        {
            return null;
        }
        if (_AStarCells == null || this.WayFinder == null)
        {
            return null;
        }
        // The side passed to the search is the current operator's, not the mover's, so cells held
        // by the operator's side count as passable.
        int warPosStandState = CurOperatorInsId == HeroInstanceId_A ? 1 : 2;

        List<A_STAR.PathNode> resPathNodes = this.WayFinder.FindPath(warPosStandState, startXY.X, startXY.Y, endXY.X,
            endXY.Y);
        // A path is accepted only if it has at most farestDis + 1 nodes; for example, farestDis 3
        // allows up to 4 nodes.
        if (resPathNodes.Count > (farestDis + 1)) //找出的路径长度比武将可行动的单元格要长, 找不到路径
        {
            return null;
        }
        List<XY> resPath = new List<XY>();
        foreach (A_STAR.PathNode item in resPathNodes)
        {
            resPath.Add(new XY(item.x, item.y));
        }
        return resPath;
    }

    /// <summary>
    /// 寻找从一个点到另一个点的最短路径
    /// </summary>
    /// <param name="startXY">路径的起始点</param>
    /// <param name="endXY">路径的终止点</param>
    /// <param name="farestDis">路径的最远距离</param>
    /// <returns></returns>
    public List<XY> FindPath(XY startXY, XY endXY, int farestDis)
    {
        // Same search as the world-position overload, without its map and same-cell checks.
        if (_AStarCells == null || this.WayFinder == null)
        {
            return null;
        }
        int warPosStandState = CurOperatorInsId == HeroInstanceId_A ? 1 : 2;

        List<A_STAR.PathNode> resPathNodes = this.WayFinder.FindPath(warPosStandState, startXY.X, startXY.Y, endXY.X,
            endXY.Y);
        if (resPathNodes.Count > (farestDis + 1)) //找出的路径长度比武将可行动的单元格要长, 找不到路径
        {
            return null;
        }
        List<XY> resPath = new List<XY>();
        foreach (A_STAR.PathNode item in resPathNodes)
        {
            resPath.Add(new XY(item.x, item.y));
        }
        return resPath;
    }

    /// <summary>
    /// 计算武将的移动区域和攻击距离的格子
    /// </summary>
    /// <param name="general">武将引用</param>
    public void CalcMoveAndAtkField(General general)
    {
        if (WarTemplet == null)
        {
            return;
        }
        //武将的逻辑位置
        XY curOccupyXY = MapHelper.GetXYByPos(general.GetPosition());
        //获取逻辑位置的地块属性加成
        SlotAttrs attrsOfTile = new SlotAttrs();
        // The bonus of the tile the general stands on is added into its combat attributes, so the
        // reach depends on where it stands now.
        GetTileAttr(curOccupyXY, ref attrsOfTile);

        //获取武将加上地块属性后的综合属性
        AdvancedAttr advanceAttrs = general.ComputingCombatAttributes(attrsOfTile);

        HashSet<XY> moveResultSet = new HashSet<XY>();

        // Breadth-first search in layers: layer i holds the cells first reached in i steps, and
        // tmp keeps every visited cell so no cell is added twice. For example, TwoMoveAbility 2 on
        // open ground gives 1 + 4 + 8 = 13 cells.
        moveResultSet.Add(curOccupyXY);

        HashSet<XY> tmp = new HashSet<XY>();
        tmp.Add(curOccupyXY);
        List<List<XY>> aa = new List<List<XY>>();
        aa.Add(new List<XY>());
        aa[0].Add(curOccupyXY);
        int i = 0;
        for (; i < advanceAttrs.TwoMoveAbility; i++)
        {
            List<XY> bb = new List<XY>();
            aa.Add(bb);
            for (int j = 0; j < aa[i].Count; j++)
            {
                XY xy = aa[i][j];
                for (int k = 0; k < 4; k++)
                {
                    XY dir = XY.Zero;
                    switch (k)
                    {
                        case 0:
                            dir = new XY(0, 1);
                            break;
                        case 1:
                            dir = new XY(0, -1);
                            break;
                        case 2:
                            dir = new XY(-1, 0);
                            break;
                        case 3:
                            dir = new XY(1, 0);
                            break;
                        default:
                            break;
                    }
                    XY newXY = xy + dir;
                    // Allies may be passed through and enemies block, per CheckXYCanPassed, so
                    // cells held by allies also end up in the set.
                    if (!tmp.Contains(newXY) && CheckXYCanPassed(general, newXY))//是否在移动的单元格范围内
                    {
                        tmp.Add(newXY);
                        bb.Add(newXY);
                        moveResultSet.Add(newXY);
                    }
                }
            }
        }
        general.PassableGridXYs = moveResultSet;

        i = 0;
        HashSet<XY> atkGridXYs = new HashSet<XY>();
        int minAtkDis = general.GetConf().MinAtkDis;
        int maxAtkDis = general.GetConf().MaxAtkDis;
        MyDebug.Log("攻击距离:" + minAtkDis + " -- " + maxAtkDis);

        // Every reachable cell that is empty, or the cell the general stands on, is used as a
        // place to attack from. Cells held by allies are passed through but not attacked from.
        foreach (XY tmpXY in general.PassableGridXYs)
        {
            if (curOccupyXY != tmpXY && _AStarCells[tmpXY.X, tmpXY.Y].stand != 0)
            {
                continue;
            }
            i = 0;
            aa.Clear();
            aa.Add(new List<XY>());
            aa[0].Add(tmpXY);
            // The expansion ignores walkability and checks only map bounds, so attacks reach over
            // walls and units. It runs maxAtkDis layers from each origin.
            for (; i < maxAtkDis; i++)
            {
                List<XY> bb = new List<XY>();
                aa.Add(bb);
                for (int j = 0; j < aa[i].Count; j++)
                {
                    XY xy = aa[i][j];
                    for (int k = 0; k < 4; k++)
                    {
                        XY dir = XY.Zero;
                        switch (k)
                        {
                            case 0:
                                dir = new XY(0, 1);
                                break;
                            case 1:
                                dir = new XY(0, -1);
                                break;
                            case 2:
                                dir = new XY(-1, 0);
                                break;
                            case 3:
                                dir = new XY(1, 0);
                                break;
                            default:
                                break;
                        }
                        XY newXY = xy + dir;
                        if (MapHelper.CheckXYIsValied(CurrentMap, newXY))
                        {
                            bb.Add(newXY);
                            // Only cells at Manhattan distance from the origin of at least
                            // minAtkDis are kept, and the general's own cell is never kept. For
                            // example, min 2 and max 2 from (5,5) keep the distance-2 diamond such
                            // as (5,7) and (6,6), and drop (5,6) and (5,5).
                            if (newXY != curOccupyXY && Mathf.Abs(newXY.X - tmpXY.X) + Mathf.Abs(newXY.Y - tmpXY.Y) >= minAtkDis && !atkGridXYs.Contains(newXY))
                            {
                                atkGridXYs.Add(newXY);
                            }
                        }
                    }
                }
            }
        }
        general.AtkGridXYs = atkGridXYs;
    }

    /// <summary>
    /// 根据移动到的世界屏幕位置, 来决定是否显示该武将单元格的属性加成
    /// </summary>
    /// <param name="worldPos"></param>
    public void FocusTile(Vector2 worldPos)
    {
        XY xy = MapHelper.GetXYByPos(worldPos);
        // Nothing is redone while the pointer stays on the same cell; otherwise the attribute set
        // is cleared and refilled, and then shown or hidden.
        if (xy == _lastTileXY)
        {
            return;
        }
        _lastTileXY = xy;
        _tileAttr.Clear();
        if (GetTileAttr(xy, ref _tileAttr))
        {
            if (DispatchShowTileAttrMsg != null)
            {
                DispatchShowTileAttrMsg(_tileAttr);
            }
        }
        else
        {
            if (DispatchHideTileAttrMsg != null)
            {
                DispatchHideTileAttrMsg();
            }
        }
    }

    /// <summary>
    ///  获得敌方所有武将的可移动位置和攻击范围
    /// </summary>
    /// <returns></returns>
    public HashSet<XY> GetAllEnemyDanagerField()
    {
        HashSet<XY> dangerField = new HashSet<XY>();
        foreach (var item in m_entityDic)
        {
            var general = item.Value as General;
            if (general != null && general.HeroInstanceId != Map.master.instanceId)
            {
                // This recomputes each enemy general's own PassableGridXYs and AtkGridXYs, so
                // earlier results stored on those generals are replaced. The return value is the
                // union of both sets over all enemies.
                CalcMoveAndAtkField(general);
                foreach (var atkGridXY in general.AtkGridXYs)
                {
                    if (!dangerField.Contains(atkGridXY))
                    {
                        dangerField.Add(atkGridXY);
                    }
                }
                foreach (var passGridXY in general.PassableGridXYs)
                {
                    if (!dangerField.Contains(passGridXY))
                    {
                        dangerField.Add(passGridXY);
                    }
                }
            }
        }
        return dangerField;
    }

    /// <summary>
    /// 寻找到要去攻击的最佳位置
    /// </summary>
    /// <param name="atkGeneral">要去攻击的武将引用</param>
    /// <param name="atkPos">要去攻击的武将逻辑位置</param>
    /// <param name="targetPos">要去攻击的目标逻辑位置</param>
    /// <param name="bestPos">要去攻击的最佳逻辑位置</param>
    /// <returns>true / false, 如果没有找到要去攻击的最佳逻辑位置的话, 则返回原始位置</returns>
    public bool FindBestPosToAtk(General atkGeneral, Vector2 atkPos, Vector2 targetPos, out Vector2 bestPos)
    {
        bestPos = Vector2.zero;
        // When the map or the general is missing, the result is false with a zero position; after
        // that, bestPos starts as the attacker's own position.
        if (CurrentMap == null)
        {
            return false;
        }

        if (atkGeneral == null)
        {
            return false;
        }

        //获取自己逻辑位置的地块属性加成
        SlotAttrs selfAttrsOfTile = new SlotAttrs();
        GetTileAttr(MapHelper.GetXYByPos(atkPos), ref selfAttrsOfTile);

        //获取武将加上地块属性后的综合属性
        XY targetXY = MapHelper.GetXYByPos(targetPos);

        bestPos = atkPos;
        XY bestPosXY = MapHelper.GetXYByPos(bestPos);

        int distance = Mathf.Abs(targetXY.X - bestPosXY.X) + Mathf.Abs(targetXY.Y - bestPosXY.Y);
        int minAtkDis = atkGeneral.GetConf().MinAtkDis;
        int maxAtkDis = atkGeneral.GetConf().MaxAtkDis;
        // The current position is kept when the target is already within [MinAtkDis, MaxAtkDis] by
        // Manhattan distance.
        if (distance >= minAtkDis && distance <= maxAtkDis)
        {
            return true;
        }

        // With distance at int.MinValue, the first cell in range always passes, and the method
        // returns at the first empty in-range cell in PassableGridXYs enumeration order; it does
        // not search for the nearest or the farthest. For example, with range 1..1, attacker at
        // (2,2) and target at (5,2), some reachable empty neighbour of (5,2) is chosen.
        distance = int.MinValue;
        foreach (var item in atkGeneral.PassableGridXYs)
        {
            Vector2 tmpPos = MapHelper.GetPosByXY(item);
            XY xy = targetXY - item;
            int tmpDis = Mathf.Abs(xy.X) + Mathf.Abs(xy.Y);
            if (tmpDis >= minAtkDis && tmpDis <= maxAtkDis && tmpDis > distance)
            {
                if (_AStarCells[item.X, item.Y].stand == 0)
                {
                    distance = tmpDis;
                    bestPos = tmpPos;
                    return true;
                }
            }
        }

        // With no empty cell in range, bestPos stays at the attacker's position and the method
        // returns false.
        return false;
    }

    /// <summary>
    /// 开始战局的逻辑操作
    /// </summary>
    /// <param name="operatorInsId">操作方</param>
    public void BeginRound(UInt64 operatorInsId)
    {
        // Effect preloads are queued for every general on the field. The switch to Start waits in
        // _sceneLoadingOver, which Update runs only after all of these loaders are done.
        foreach (var item in m_entityDic.Values)
        {
            if (!(item is General))
            {
                continue;
            }
            General general = item as General;
            LoadGeneralEffect(general);
        }

        //资源加载完之后调用
        _sceneLoadingOver = () =>
        {
            this.CurOperatorInsId = operatorInsId;
            SwitchState(emWarState.Start);
        };
    }

    private void LoadGeneralEffect(GeneralLogic general)
    {
        // The names are deduplicated across the normal skill and all active skills, so each
        // general gets one preload request without repeats. The normal skill may be null; active
        // skill entries may not.
        List<string> effectNames = new List<string>();
        //加载所有效果
        CFG_Skill skillConfig = general.NormalSkill;
        if (skillConfig != null)
        {
            if (!effectNames.Contains(skillConfig.AtkEffect))
            {
                effectNames.Add(skillConfig.AtkEffect);
            }
            if (!effectNames.Contains(skillConfig.AtkEffectKnocking))
            {
                effectNames.Add(skillConfig.AtkEffectKnocking);
            }
            if (!effectNames.Contains(skillConfig.AtkWeaponEffect))
            {
                effectNames.Add(skillConfig.AtkWeaponEffect);
            }
            if (!effectNames.Contains(skillConfig.AtkWeaponEffectKnocking))
            {
                effectNames.Add(skillConfig.AtkWeaponEffectKnocking);
            }
            if (!effectNames.Contains(skillConfig.BulletEffect))
            {
                effectNames.Add(skillConfig.BulletEffect);
            }
            if (!effectNames.Contains(skillConfig.DefEffect))
            {
                effectNames.Add(skillConfig.DefEffect);
            }
            if (!effectNames.Contains(skillConfig.DefEffectKnocking))
            {
                effectNames.Add(skillConfig.DefEffectKnocking);
            }
        }

        List<CFG_Skill> activeSkill = general.ActiveSkills;
        for (int i = 0; i < activeSkill.Count; i++)
        {
            CFG_Skill skill = activeSkill[i];
            if (!effectNames.Contains(skill.AtkEffect))
            {
                effectNames.Add(skill.AtkEffect);
            }
            if (!effectNames.Contains(skill.AtkEffectKnocking))
            {
                effectNames.Add(skill.AtkEffectKnocking);
            }
            if (!effectNames.Contains(skill.AtkWeaponEffect))
            {
                effectNames.Add(skill.AtkWeaponEffect);
            }
            if (!effectNames.Contains(skill.AtkWeaponEffectKnocking))
            {
                effectNames.Add(skill.AtkWeaponEffectKnocking);
            }
            if (!effectNames.Contains(skill.BulletEffect))
            {
                effectNames.Add(skill.BulletEffect);
            }
            if (!effectNames.Contains(skill.DefEffect))
            {
                effectNames.Add(skill.DefEffect);
            }
            if (!effectNames.Contains(skill.DefEffectKnocking))
            {
                effectNames.Add(skill.DefEffectKnocking);
            }
        }
        // The loader is tracked so Update can hold back scene setup and fire EffectLoadedListener
        // once it completes.
        PoolResLoadOperation loader = Kernel<WarPool>.Instance().PreLoadTempRes(effectNames);
        _allEffectLoaderList.Add(loader);
    }

    /// <summary>
    /// Same collection as the GeneralLogic overload, but the skill configs are read through each
    /// skill object's Template.
    /// </summary>
    private void LoadGeneralEffect(General general)
    {
        List<string> effectNames = new List<string>();
        //加载所有效果
        CFG_Skill skillConfig = general.NormalSkill.Template;
        if (skillConfig != null)
        {
            if (!effectNames.Contains(skillConfig.AtkEffect))
            {
                effectNames.Add(skillConfig.AtkEffect);
            }
            if (!effectNames.Contains(skillConfig.AtkEffectKnocking))
            {
                effectNames.Add(skillConfig.AtkEffectKnocking);
            }
            if (!effectNames.Contains(skillConfig.AtkWeaponEffect))
            {
                effectNames.Add(skillConfig.AtkWeaponEffect);
            }
            if (!effectNames.Contains(skillConfig.AtkWeaponEffectKnocking))
            {
                effectNames.Add(skillConfig.AtkWeaponEffectKnocking);
            }
            if (!effectNames.Contains(skillConfig.BulletEffect))
            {
                effectNames.Add(skillConfig.BulletEffect);
            }
            if (!effectNames.Contains(skillConfig.DefEffect))
            {
                effectNames.Add(skillConfig.DefEffect);
            }
            if (!effectNames.Contains(skillConfig.DefEffectKnocking))
            {
                effectNames.Add(skillConfig.DefEffectKnocking);
            }
        }

        var activeSkillList = general.ActiveSkillList;
        for (int i = 0; i < activeSkillList.Count; i++)
        {
            CFG_Skill skill = activeSkillList[i].Template;
            if (!effectNames.Contains(skill.AtkEffect))
            {
                effectNames.Add(skill.AtkEffect);
            }
            if (!effectNames.Contains(skill.AtkEffectKnocking))
            {
                effectNames.Add(skill.AtkEffectKnocking);
            }
            if (!effectNames.Contains(skill.AtkWeaponEffect))
            {
                effectNames.Add(skill.AtkWeaponEffect);
            }
            if (!effectNames.Contains(skill.AtkWeaponEffectKnocking))
            {
                effectNames.Add(skill.AtkWeaponEffectKnocking);
            }
            if (!effectNames.Contains(skill.BulletEffect))
            {
                effectNames.Add(skill.BulletEffect);
            }
            if (!effectNames.Contains(skill.DefEffect))
            {
                effectNames.Add(skill.DefEffect);
            }
            if (!effectNames.Contains(skill.DefEffectKnocking))
            {
                effectNames.Add(skill.DefEffectKnocking);
            }
        }
        PoolResLoadOperation loader = Kernel<WarPool>.Instance().PreLoadTempRes(effectNames);
        _allEffectLoaderList.Add(loader);
    }

    /// <summary>
    /// 切换状态机。
    /// </summary>
    public void SwitchState(emWarState state, params object[] args)
    {
        // Switching to the current state does nothing. The previous component is only exited here;
        // it stays on the root until Init or Leave destroys the root.
        if (CurState == state)
        {
            return;
        }
        if (StateBehavior != null)
        {
            StateBehavior.Exit();
        }
        CurState = state;
        switch (state)
        {
            case emWarState.Ready:
                StateBehavior = _warStateBehaviorRoot.AddComponent<WarReadyState>();
                break;

            case emWarState.Start:
                StateBehavior = _warStateBehaviorRoot.AddComponent<WarStartState>();
                break;

            case emWarState.End:
                // Entering End sets the timer to zero, so no further countdown or automatic
                // give-up can happen.
                _roundTimer = 0f;
                StateBehavior = _warStateBehaviorRoot.AddComponent<WarEndState>();
                break;

            // Init has no component: the old behaviour has already been exited and CurState
            // changed, and nothing new is entered.
            default:
                MyDebug.LogError(string.Format("战棋切换状态机时进入了一个未知的状态:[{0}]", state.ToString()));
                return;
        }
        // The arguments go unchanged to the new component. Recover passes the fighter list to
        // Ready and false to Start.
        StateBehavior.Enter(args);
    }

    /// <summary>
    /// 初始化本回合的战旗信息
    /// </summary>
    public void InitCurrentRound()
    {
        // Sets the full round time from the template; SwitchRound sets the timer to 0, so this
        // call is what starts the countdown again.
        _roundTimer = WarTemplet.TimeLengthInRound;
    }
    /// <summary>
    /// 回合开始时初始化战场上所有的武将激活技能
    /// </summary>
    public void InitGeneralSkillInThisRound()
    {
        MyDebug.Log("~~~~~~~~~~~~~~回合开始时,所有操作方的武将技能的选择~~~~~~~~~~~~~~~");
        foreach (var item in m_entityDic)
        {
            var entity = item.Value;
            if (entity is General)
            {
                var general = entity as General;
                // Only the current operator's generals choose their skill for the round; the other
                // side's generals are not touched.
                if (general.HeroInstanceId == CurOperatorInsId)
                {
                    general.ConfirmCurrentSkill();
                    if (general.CurrentActiveSkill == general.NormalSkill)
                    {
                        MyDebug.Log(string.Format("武将[{0}]本轮可以使用普攻[{1}]", general.instanceId, general.CurrentActiveSkill.Template.ID));
                    }
                    else
                    {
                        MyDebug.Log(string.Format("武将[{0}]本轮可以使用主动技能[{1}]", general.instanceId, general.CurrentActiveSkill.Template.ID));
                    }
                }
            }
        }
        MyDebug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
    }

    /// <summary>
    /// 进入下一回合
    /// </summary>
    /// <param name="round">第round个回合</param>
    /// <param name="handlerId">轮到handlerId操作</param>
    public void SwitchRound(uint round, UInt64 handlerId)
    {
        // An operator who is neither hero A nor hero B is rejected, and the round, the operator
        // and the timer stay as they were.
        if (handlerId != HeroInstanceId_A && handlerId != HeroInstanceId_B)
        {
            MyDebug.LogError(string.Format("切换回合时, 该回合的操作人[{0}],并不属于该战场", handlerId));
            return;
        }
        CurRound = round;
        MyDebug.Log(string.Format("轮到操作人[{0}], 进行第[{1}]回合的操作", handlerId, round));
        CurOperatorInsId = handlerId;
        // The timer stops at 0 until InitCurrentRound refills it, so the new operator is not timed
        // out in the gap.
        _roundTimer = 0;

        InitGeneralSkillInThisRound();
        if (SwitchRoundDelegate != null)
        {
            SwitchRoundDelegate(handlerId, round);
        }
    }

    /// <summary>
    /// 检查是否能走到下一回合
    /// </summary>
    public void CheckCanFinishThisRound()
    {
        // Returns early in four cases: while a round-free request is pending, outside Start, while
        // the state component is busy (inner state not None), or while any general of the current
        // operator is not done. For example, with three generals of which two are done, nothing is
        // sent; when the third finishes, the request goes out once.
        if(IsWaitNextRoundBegin)
        {
            return; //如果还在等待下一回合的开始
        }
        if (CurState != emWarState.Start || StateBehavior.CurState != WarStateBehavior.InnerState.None)
        {
            return; //如果战斗还没开始, 或者不在逻辑操作回合, 则直接跳出
        }
        foreach (var item in m_entityDic)
        {
            var entity = item.Value;
            if (entity is General)
            {
                var general = entity as General;
                if (general.HeroInstanceId == CurOperatorInsId && !general.CommpletedThisRound)
                {
                    return;
                }
            }
        }
        //通知服务器, 自己已经走完所有流程, 如果下一回合的确轮到对方或者自己, 则会收到
        for (int i = 0; i < MsgPool.Count; i++)
        {
            // A queued end message means the battle is over, so no round-free request is sent;
            // MsgPool must already exist here.
            if (MsgPool[i].Key == Protocol.NmWarEndRes)
            {
                return;
            }
        }
        // Sending sets IsWaitNextRoundBegin, so repeated checks in the same round return at the
        // first test.
        SendWarCurrentRoundFreeReq(this.CurRound);
    }
}
