/*
 * A battle-map unit built on Entity. It pairs game data (config template, attributes, equipment,
 * skills and buffs) with a GeneralSprite that plays its animations. Initialize must run first: it
 * loads the template and attributes, builds the skills, subscribes to attribute changes and
 * initializes the sprite, and Uninitialize removes that subscription. Attacks go from NearAtk or
 * FarAtk into PlayAtkAction, which hands the sprite a map of animation-event callbacks; these
 * apply HP changes, hurt or dodge reactions, knockback or swaps, then chain to the next AtkData
 * entry before the caller's end action runs. GeneralState works as an action lock that attacks
 * require to be Normal and completion callbacks reset to Normal. The manually driven Update
 * repaints the gray/normal look after the round flag changes and starts queued Spine effects once
 * their resources have preloaded.
 */
using UFramework;
using System;
using System.Collections.Generic;
using UnityEngine;

public class General : Entity
{
    /// <summary>
    /// Action lock for the unit: NearAtk and FarAtk refuse to start unless it is Normal, and each
    /// animation's completion callback sets it back to Normal.
    /// </summary>
    public enum State
    {
        Normal, //常规等待
        MoveTo, //移动中
        MoveBack, //返回中
        Hurt,   //受击中
        Dodge,  //闪避中
        Atk,    //正在攻击播放中
        Anim,   //正在播放动画
    }

    /// <summary>
    /// Plays a list of Spine effect resources one after another under a transform, then calls the
    /// completion callback; resources are preloaded in the constructor and Update polls IsDone
    /// before starting playback.
    /// </summary>
    public class SpineEffectSequence
    {
        PoolResLoadOperation _loadResOperation;
        /// <summary>
        /// Facing captured when the sequence is queued; L mirrors every spawned effect by negating
        /// its local X scale.
        /// </summary>
        DirectionType _dir = DirectionType.R;
        public SpineEffectSequence(List<string> resnames, DirectionType dir, System.Action completeCB)
        {
            
            SpineResNames = resnames;
            OnCompletedAction = completeCB;
            _dir = dir;
            // Preloading starts immediately, so IsDone can turn true on a later frame without
            // further calls.
            _loadResOperation = Kernel<WarPool>.Instance().PreLoadTempRes(resnames);
        }

        public System.Action OnCompletedAction { get; private set; }
        public List<string> SpineResNames { get; private set; }

        /// <summary>
        /// Reports false while no load operation exists, so such a sequence stays queued and never
        /// starts.
        /// </summary>
        public bool IsDone {
            get {
                if (_loadResOperation == null) return false;
                return _loadResOperation.IsDone();
            }
        }

        /// <summary>
        /// Consumes SpineResNames from the front by recursion: spawn the head, remove it, wait for
        /// its "play" animation on track 0 to complete, despawn it, then recurse; with two names
        /// the callback fires after the second finishes. If spawning returns null the chain stops
        /// there and OnCompletedAction is not invoked.
        /// </summary>
        public void PlaySpineAnimation(Transform transform)
        {
            if (SpineResNames.Count > 0)
            {
                var trans = Kernel<WarPool>.Instance().SpawnObj(SpineResNames[0], transform);
                if (null == trans) return;
                trans.localPosition = Vector3.zero;
                var lsc = trans.localScale;
                if (_dir == DirectionType.L) lsc.x *= -1;
                trans.localScale = lsc;
                // Removing the head only after a successful spawn is what moves the recursion
                // forward; a failed spawn leaves the name in place.
                SpineResNames.RemoveAt(0);
                var skeletonAnimation = trans.GetComponent<Spine.Unity.SkeletonAnimation>();
                if (null != skeletonAnimation)
                {
                    skeletonAnimation.AnimationState.SetAnimation(0, "play", false);
                    // Declared as null first so the lambda can refer to itself and unsubscribe.
                    Spine.AnimationState.TrackEntryDelegate onComplete = null;
                    onComplete = (trackEntry) =>
                    {
                        // Unsubscribing before despawning keeps a pooled object that is reused
                        // later from running this handler again.
                        skeletonAnimation.AnimationState.Complete -= onComplete;
                        Kernel<WarPool>.Instance().DespawnObj(trans);
                        PlaySpineAnimation(transform);
                    };
                    skeletonAnimation.AnimationState.Complete += onComplete;
                }
                else
                {
                    // Without a SkeletonAnimation the spawned object is left in place and the next
                    // resource starts at once.
                    PlaySpineAnimation(transform);
                }
            }
            else
            {
                // Reached when the list is empty, either at the start or after the last effect
                // completes.
                if (null != OnCompletedAction) OnCompletedAction();
            }
        }
    }
    
    
   

    /// <summary>
    /// The Entity sprite cast to GeneralSprite in Initialize; null when the sprite is of another
    /// type.
    /// </summary>
    public GeneralSprite GenSprite { get; private set; }

    private State _currentState;
    /// <summary>
    /// Set at initialization and on every flip of the round-completion flag; Update clears it once
    /// it has repainted the sprite gray or normal.
    /// </summary>
    private bool _dirty = false;
    /// <summary>
    /// Remaining rounds before the escape AI may run, loaded from the AI config in Initialize and
    /// counted down by UpdateAIEscapeCD.
    /// </summary>
    private int _escapeCD = 0;

    protected CFG_General Templet;
    //动态的武将数据，包含了装备和血量之类的
    private GeneralAttrs attrs;

	public List<ItemBase> m_Items;//武将身上的装备集合

    public System.Action OnPositionChanged;

	public HashSet<XY> PassableGridXYs = new HashSet<XY>(); //能站脚的点-包括敌人（不包括障碍物）
	public HashSet<XY> AtkGridXYs = new HashSet<XY>();      //能打到敌人的点（所有地图点都可以，除了障碍物）

	/// <summary>
	/// The setter acts only on a real change, and entering Normal returns the sprite to its idle
	/// animation; assigning Normal while already Normal does not re-idle it.
	/// </summary>
	public State GeneralState
    {
        get { return _currentState; }
        set
        {
            if(_currentState != value)
            {
                _currentState = value;
                if(_currentState == State.Normal)
                {
                    //执行回复静止动画的操作 
                    GenSprite.Idle();
                }
            }
        }
    }

    /// <summary>
    /// 武将是否能执行撤退AI
    /// </summary>
    public bool CanAIEscape()
    {
        // The escape AI may run once the countdown reaches zero.
        return _escapeCD <= 0;
    }

    /// <summary>
    /// 武将撤退AI冷却时间-1
    /// </summary>
    public void UpdateAIEscapeCD()
    {
        // Counts down by one per call and never goes below zero: 2 becomes 1, then 0, and stays 0.
        _escapeCD -= 1;
        if (_escapeCD < 0)
        {
            _escapeCD = 0;
        }
    }

    /// <summary>
    /// 获取该武将升级所需要经验值
    /// </summary>
    public float GetUpLevelExp()
    {
        // Takes the base experience from the level-up config for the current level and scales it
        // by the multiplier for the transform level; with a base of 100, Transform2 of 1.5 and
        // Translevel 2 the result is 150. Transform levels outside 0 to 3 give 0.
        var _currentConf = Kernel<ConfigLoaderManager>.Instance().GetLevelUpGeneral(attrs.Level);
        switch (attrs.Translevel)
        {
            case 0:
                return _currentConf.GeneralLevelUpExp;
            case 1:
                return _currentConf.GeneralLevelUpExp * _currentConf.Transform1;
            case 2:
                return _currentConf.GeneralLevelUpExp * _currentConf.Transform2;
            case 3:
                return _currentConf.GeneralLevelUpExp * _currentConf.Transform3;
        }
        return 0;
    }

    private EquipAttr mEquipAttr = new EquipAttr();
    private BuffAttrs mBuffAttrs = new BuffAttrs();
    public BuffLogin m_BuffLogin = new BuffLogin();//buff管理器


    /// <summary>
    ///  玩家的属性
    /// </summary>
    public GeneralAttrs m_attrs
    {
        // Logs an error and returns null when no attributes have been assigned yet.
        get
        {
            if(attrs == null)
            {
                MyDebug.LogError("m_attrs 为空");
                return null;
            }
            return attrs;
        }
        set
        {
            attrs = value;
        }
    }



    /// <summary>
    /// 主动技能模块
    /// </summary>
    public List<ActiveSkill> ActiveSkillList { get; private set; }
    public ActiveSkill NormalSkill { get; private set; }
    public ActiveSkill CurrentActiveSkill { get; private set; }
    /// <summary>
    /// Reads from CurrentActiveSkill, which Initialize sets to the normal skill and
    /// ConfirmCurrentSkill can later replace.
    /// </summary>
    public uint CurrentActiveSkillTID
    {
        get
        {
            return (uint)(CurrentActiveSkill.Template.ID);
        }
    }
    /// <summary>
    /// ComputingCombatAttributes treats a buff id of 0 as no buff, so this value is used directly
    /// as the self-buff argument.
    /// </summary>
    public int CurrentActiveSkillSelfBuffTID
    {
        get
        {
            return CurrentActiveSkill.Template.BuffOnMyself;
        }
    }
    public int CurrentActiveSkillTargetBuffTID
    {
        get
        {
            return CurrentActiveSkill.Template.BuffOnTarget;
        }
    }

    //敌将所在战场
    public War CurrentWar { get; private set; }
	
	/// <summary>
	///  服务器武将实例ID
	/// </summary>
	public ulong HeroInstanceId {
		get ; private set; }

    /// <summary>
    /// 武将脸部
    /// </summary>
    public short FaceId { get; private set; }

    /// <summary>
    /// 武将衣服
    /// </summary>
    public short ClothId { get; private set; }

    /// <summary>
    /// 武将名字
    /// </summary>
    public string HeroName { get; set; }

    public bool IsReinforcements { get; private set; }

    /// <summary>
    /// Backing field read directly by Update to choose between the gray and normal look.
    /// </summary>
    private bool _isCommpletedThisRound;
    public bool CommpletedThisRound
    {
        get
        {
            return _isCommpletedThisRound;
        }
        set
        {
            // Only a real transition in either direction marks the sprite for repaint; assigning
            // the value it already holds changes nothing.
            if (_isCommpletedThisRound && false == value)
            {
                // 按我自己的想象是：当置为过了变为false时同步，那么从上一次检测到下一次检测中间会有0.2~0.3秒来刷新状态
                _dirty = true;
            }
            else if (false == _isCommpletedThisRound && true == value)
            {
                _dirty = true;
            }
            _isCommpletedThisRound = value;
        }
    }


    /// <summary>
    /// Reads tile attributes at the logical grid cell; without an active war the default SlotAttrs
    /// is returned.
    /// </summary>
    public SlotAttrs GetCurentTileAttr()
    {
        SlotAttrs attr = new SlotAttrs();
        War war = Kernel<WorldManager>.Instance().war;
        if (war != null)
        {
            war.GetTileAttr(GetXY(), ref attr);
            //传入的xy位置错误导致防御为空，返回一个为0的attr
            return attr;
        }
        return attr;
    }

    /// <summary>
    /// 获取目前武将身下所在的地块
    /// </summary>
    public SlotAttrs GetCurrentSpriteTileAttr()
    {
        // Uses the cell under the sprite's current drawn position instead of the logical XY, which
        // can differ while a move is animating because MoveToXY updates the logical cell first.
        SlotAttrs attr = new SlotAttrs();
        //获取战斗系统
        War war = Kernel<WorldManager>.Instance().war;
        if (war != null)
        {
            //将数据attr传入
            war.GetTileAttr(MapHelper.GetXYByPos(m_sprite.GetPosition()), ref attr);
            //传入的xy位置错误导致防御为空，返回一个为0的attr
            return attr;
        }
        return attr;
    }

    //设置武将所属的战场
    public void SetWar(War war)
    {
        // A null war is rejected and the previous CurrentWar is kept.
        if (war == null)
        {
            MyDebug.LogError("不能设置武将所属的棋盘(war)引用为空!");
            return;
        }
        CurrentWar = war;
    }


    /// <summary>
    /// Fails when the base setup fails, when param is not a GeneralParam, or when the template id
    /// has no config; otherwise it fills identity, attributes, skills and visuals in order and
    /// finishes by syncing the HP bar.
    /// </summary>
    public override bool Initialize<T>(EntityParam param)
    {
        entityType = EntityType.General;
        if (!base.Initialize<T>(param)) return false;
        if (!(param is GeneralParam)) return false;
        GenSprite = m_sprite as GeneralSprite;
        GeneralParam generalParam = (GeneralParam)param;
        HeroInstanceId = generalParam.heroId;
       
        Templet = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(generalParam.templateID);
        if (Templet == null)
        {
            return false;
        }
        //获取在AI表里武将的逃跑冷却时间
        _escapeCD = AIHelper.GetAIConfig(Templet.AI).EscapeCD;

        //玩家武将的属性
        m_attrs = generalParam.attrs;
        // Every general enters battle at full HP.
        m_attrs.CurrentHp = m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus;

        m_Items = generalParam.Items;
        FaceId = generalParam.faceId;
        ClothId = generalParam.clothId;
        // The player's own general takes the master's entity name; others use the supplied name
        // or, when it is empty, the language text for the template's name id.
        if (generalParam.instanceId == Map.master.GeneralId)
        {
            HeroName = Map.master.entityName;
        }
        else
        {
            HeroName = string.IsNullOrEmpty(generalParam.heroName) ? Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(Templet.NameId) : generalParam.heroName;
        }
        IsReinforcements = generalParam.IsReinforcements;
        ActiveSkillList = new List<ActiveSkill>();
        for (int i = 0; i < generalParam.activeSkillTIds.Count; i++)
        {
            ActiveSkillList.Add(new ActiveSkill(generalParam.activeSkillTIds[i], instanceId));
        }

        // The template's default skill is the fallback for FindReadyActivedSkill and becomes the
        // starting current skill.
        NormalSkill = new ActiveSkill(Templet.DefSkillID, instanceId);
        if (NormalSkill == null)
        {
            MyDebug.LogError(string.Format("创建武将[{0}]({1})时,没有找到普攻技能[{2}]", Templet.ID, HeroName, Templet.DefSkillID));
            return false;
        }
        CurrentActiveSkill = NormalSkill;

        // Forces the first Update to paint the normal or gray look.
        _dirty = true;

        // The body is loaded here only when the param names no sprite resource; the grade selects
        // which war resource is used.
        if (string.IsNullOrEmpty(generalParam.spriteResName))
        {
            LoadSpriteBody(Templet.GetResNameInWar(m_attrs.Grade));
        }
        // Paired with the removal in Uninitialize so HP changes keep the slider in step.
        attrs.ChangeAttrAction += OnAttrChanged;
        m_sprite.Init(this);

        // Only the first active skill's cooldown is wired to the sprite display, and it is shown
        // right away with the skill's current timer.
        if (ActiveSkillList.Count > 0)
        {
            //创造技能的冷却时间
            ActiveSkillList[0].OnCDChanged = (cd) =>
            {
                GenSprite.ChangeSkillCD(cd);
            };
            GenSprite.ChangeSkillCD(ActiveSkillList[0].Timer);
        }
        SyncHp();
        return true;

    }

    public override void Uninitialize()
    {
        // Unsubscribe before the base teardown so attribute changes no longer reach this unit.
        attrs.ChangeAttrAction -= OnAttrChanged;
        base.Uninitialize();
    }

    
	/// <summary>
	/// 刷新属性
	/// </summary>
	/// <param name="attrs"></param>
	private void OnAttrChanged(List<BaseAttrType> attrs)
    {
        // Only HP changes are handled; any other attribute type in the list is ignored.
        for (int i = 0; i < attrs.Count; i++)
        {
            BaseAttrType refreshAttr = attrs[i];
            switch (refreshAttr)
            {
                case BaseAttrType.Hp:
                    if (this.m_sprite != null && m_sprite is GeneralSprite)
                    {
                        SyncHp();
                    }
                    break;
            }
        }
    }

    public CFG_General GetConf()
    {
        return Templet;
    }

    /// <summary>
    /// When a map exists and the position falls outside it, the unit is placed at the origin cell
    /// instead. The war's cell mapping is synced before the base position update, and listeners are
    /// notified last.
    /// </summary>
    public override void SetPosition(float posX, float posY, bool syncSpritePos = true)
    {
        if (CurrentWar == null)
        {
            MyDebug.LogError("逻辑错误,该武将没有在任何地图中!");
            return;
        }

        var xy = MapHelper.GetXYByPos(posX, posY);
        if (CurrentWar.CurrentMap != null && !MapHelper.CheckXYIsValied(CurrentWar.CurrentMap, xy))
        {
            Debug.Log(string.Format("设置武将位置时,发现传入的posX[{0}], posY[{1}]无效", posX, posY));
            // 重计算
            posX = posY = 0;
            xy = XY.Zero;
        }
        CurrentWar.SyncGeneralXY(this, xy, true);
        base.SetPosition(posX, posY, syncSpritePos);
        if (OnPositionChanged != null) OnPositionChanged();
    }

    /// <summary>
    /// Only the first active skill receives server cooldown values, matching the one cooldown shown
    /// on the sprite.
    /// </summary>
    public void SyncActiveSkillCD(int cd)
    {
        if (ActiveSkillList.Count > 0)
        {
            ActiveSkillList[0].SyncCD(cd);
        }
    }

    /// <summary>
    /// Returns the first skill in list order whose state is Ready, falling back to the normal
    /// attack when none is ready.
    /// </summary>
    public ActiveSkill FindReadyActivedSkill()
    {

        for (int i = 0; i < ActiveSkillList.Count; i++)
        {
            ActiveSkill item = ActiveSkillList[i];
            if (item.CurrentState == ActiveSkill.StateType.Ready)
            {
                return item;
            }
        }
        return NormalSkill;
    }

    /// <summary>
    /// Melee attack. The attacker turns toward the defender's column; when adjacent on the same row
    /// it attacks in place, otherwise it rushes to a point beside the defender, attacks and
    /// returns, and it restores its facing and optionally marks the round complete at the end.
    /// </summary>
    public void NearAtk(General dfsGeneral, List<AtkData> atkDataList, bool needCompleteThisRound)
    {
        //武将状态不是等待的时候不能播放任何行为
        if (GeneralState != State.Normal)
        {
            MyDebug.Log(string.Format("当前武将[{0}](模板ID:{1})正在播放动画[{2}], 不能进行进程攻击!", instanceId, GetConf().ID, GeneralState));
            return;
        }

        //进行朝向判断（包括进攻者和防守方）
        XY dfsXY = dfsGeneral.GetXY();
        XY atkXY = MapHelper.GetXYByPos(m_sprite.GetPosition());
        DirectionType orgDir = GetDirection();
        DirectionType tmpDir = orgDir;
        // Offset from the defender where the rush stops: a defender to the left gives +0.48 (stop
        // on its right), a defender to the right gives -0.48, and the same column picks the side
        // from the defender's facing, R giving +0.48 and L giving -0.48.
        var realHitPos = new UnityEngine.Vector2(0.48f, 0);
        if (dfsXY.X < atkXY.X)
        {
            tmpDir = DirectionType.L;
        }
        else if (dfsXY.X > atkXY.X)
        {
            tmpDir = DirectionType.R;
            realHitPos *= -1;
        }
        else
        {
            realHitPos *= dfsGeneral.GetDirection() == DirectionType.R ? 1 : -1;
        }

        if (tmpDir != orgDir)
        {
            SetDirection(tmpDir);
        }
        //进行位置判断
        if (dfsXY.Y == atkXY.Y && Mathf.Abs(dfsXY.X - atkXY.X) == 1)
        {
            //如果相邻则直接攻击
            PlayAtkAction(atkDataList, 0, () =>
            {
                GeneralState = State.Normal;
                if (tmpDir != orgDir)
                {
                    SetDirection(orgDir);
                }
                if (needCompleteThisRound)
                {
                    CommpletedThisRound = true;
                }
            });
        }
        else
        {
            //否则进行冲锋攻击（前进+攻击+返回）
            var hitPos = dfsGeneral.m_sprite.GetPosition() + realHitPos;
            var generalSprite = m_sprite as GeneralSprite;
            // The rush goes through MoveTo, Atk (set by PlayAtkAction), MoveBack and finally
            // Normal, so no new action can start until it returns.
            GeneralState = State.MoveTo;
            generalSprite.RushToPos(hitPos, () =>
            {
                PlayAtkAction(atkDataList, 0, () =>
                {
                    GeneralState = State.MoveBack;
                    generalSprite.BackToPos(() =>
                    {
                        GeneralState = State.Normal;
                        if (tmpDir != orgDir)
                        {
                            SetDirection(orgDir);
                        }
                        if (needCompleteThisRound)
                        {
                            CommpletedThisRound = true;
                        }
                    });
                });
            });
        }
    }


    /// <summary>
    /// 进行远程攻击
    /// </summary>
    /// <param name="dfsGeneral">被攻击对象</param>
    /// <param name="atkDataList">攻击数据</param>
    /// <param name="needCompleteThisRound">是否参与这回合</param>
    public void FarAtk(General dfsGeneral, List<AtkData> atkDataList, bool needCompleteThisRound)
    {
        //武将状态不是等待的时候不能播放任何行为
        if (GeneralState != State.Normal)
        {
            MyDebug.Log(string.Format("当前武将[{0}](模板ID:{1})正在播放动画[{2}], 不能进行远程攻击!", instanceId, GetConf().ID, GeneralState));
            return;
        }
        // Ranged attack: the attacker faces the target by world x (equal x keeps the current
        // facing), plays the attack without moving, then restores its facing before going back to
        // Normal.
        UnityEngine.Vector2 _targetLocation = dfsGeneral.m_sprite.GetPosition();
        UnityEngine.Vector2 _actionLocation = GetPosition();
        DirectionType orgDir = GetDirection();
        DirectionType tmpDir = orgDir;
        if (_targetLocation.x < _actionLocation.x)
        {
            tmpDir = DirectionType.L;
        }
        else if (_targetLocation.x > _actionLocation.x)
        {
            tmpDir = DirectionType.R;
        }

        if (tmpDir != orgDir)
        {
            SetDirection(tmpDir);
        }
        PlayAtkAction(atkDataList, 0, () =>
        {
            if (tmpDir != orgDir)
            {
                SetDirection(orgDir);
            }
            GeneralState = State.Normal;
            MyDebug.Log(needCompleteThisRound);
            if (needCompleteThisRound)
            {
                CommpletedThisRound = true;

            }
        });
    }



    /// <param name="atkDataList">攻击数据</param>
    /// <param name="dataIdx">当前攻击第几次</param>
    /// <param name="endAction">动作结束</param>
    public void PlayAtkAction(List<AtkData> atkDataList, int dataIdx, System.Action endAction)
    {
        // Plays the attack for atkDataList[dataIdx] and, when that entry finishes, recurses to the
        // next index until the list is exhausted, then runs endAction. The list must hold an entry
        // at dataIdx, and a critical entry picks the template's critical attack action.
        var generalSprite = m_sprite as GeneralSprite;
        var atkData = atkDataList[dataIdx];
        string atkAction = atkData.IsCritical ? Templet.AtkActionCrit : Templet.AtkAction;
        // A fresh map per entry; the sprite invokes these callbacks as the named animation events
        // fire.
        Dictionary<AtkActionEventTp, System.Action> evtFuncMap = new Dictionary<AtkActionEventTp, System.Action>();
        GeneralState = State.Atk;
        System.Action completeAction = () =>
        {
            // dataIdx is a captured copy, so the increment only advances this chain: with two
            // entries (a double attack) index 0 completes, index 1 plays, then endAction runs.
            dataIdx += 1;
            if (atkDataList.Count > dataIdx)
            {
                MyDebug.Log(string.Format("[{0}]播放攻击动作", instanceId));
                PlayAtkAction(atkDataList, dataIdx, endAction);
            }
            else
            {
                if (null != endAction) endAction();
            }
        };

        // CastWay 1 takes the ranged branch; every other value plays as melee with hit and effect
        // events.
        if (atkData.SkillTemplate.CastWay != 1)
        {
            //近战
            System.Action hitAction = () =>
            {
                //造成吸血
                if (atkData.AtkSuckBloodValue > 0)
                {
                    MyDebug.Log("吸血:" + atkData.AtkSuckBloodValue);
                    HpChange((int)atkData.AtkSuckBloodValue);
                    generalSprite.PlayHpFloatingEffect((int)atkData.AtkSuckBloodValue);
                }
                for (int i = 0; i < atkData.TargetDataList.Count; i++)
                {
                    var targetData = atkData.TargetDataList[i];
                    //[受击灰血文本]
                    if (targetData.LifeChange != 0)
                    {
                        targetData.Target.HpChange(targetData.LifeChange);
                        MyDebug.Log("受击掉血" + targetData.LifeChange);
                        targetData.Target.PlayFloatingHpEffect(targetData.LifeChange);
                    }

                    //没有闪避并且不是医生的情况下播放受击动画
                    if (GetJob() != eGeneralJobType.EmEGeneralJobTypeMedic && !targetData.IsDodge)
                    {
                        targetData.Target.PlayHurtAction(targetData.IsCritical, targetData.SkillTemplate);
                    }
                    else if (targetData.IsDodge)
                    {
                        //被攻击者闪避了
                        targetData.Target.PlayDodgeAction();
                    }
                    //处理反伤
                    if (targetData.DfsBounceDamage > 0)
                    {
                        // Bounce damage is stored as a positive amount and applied to the attacker
                        // as HP loss.
                        HpChange(-(int)targetData.DfsBounceDamage);
                        MyDebug.Log(string.Format("反伤"+ targetData.DfsBounceDamage));
                        PlayFloatingHpEffect(-(int)targetData.DfsBounceDamage);
                    }

                    //受击者有击退技能
                    if (targetData.IsBeatback)
                    {
                        MyDebug.Log("击退");
                        // Knockback direction is worked out from the attacker's logical cell.
                        targetData.Target.Beatback(atkData.AtkGeneral.GetXY());
                    }
                    else if (targetData.IsTransposition)
                    {
                        MyDebug.Log("交换位置");
                        Transposition(targetData.Target);
                    }

                }
            };
            // Queues a one-resource Spine sequence, using the skill's knocking effect on a
            // critical hit.
            System.Action effectAction = () =>
            {
                var resnames = new List<string>();
                var atkEffectRes = atkData.IsCritical ? atkData.SkillTemplate.AtkEffectKnocking : atkData.SkillTemplate.AtkEffect;
                if (atkData.IsCritical)
                {
                    MyDebug.Log("播放暴击攻击特效:" + atkEffectRes);
                }
                else
                {
                    MyDebug.Log("播放普攻攻击特效:" + atkEffectRes);
                }
                resnames.Add(atkEffectRes);
                PlaySpineSequence(resnames, null);
            };
            evtFuncMap.Add(AtkActionEventTp.Effect, effectAction);
            evtFuncMap.Add(AtkActionEventTp.Hit, hitAction);
            evtFuncMap.Add(AtkActionEventTp.Complete, completeAction);
        }
        else
        {
            //远程
            evtFuncMap.Add(AtkActionEventTp.Bullet, () =>
            {
                int remainBullets = atkData.TargetDataList.Count;
                System.Action bulletComplete = () =>
                {
                    remainBullets -= 1;
                    if (remainBullets == 0) completeAction();
                };
                for (int i = 0; i < atkData.TargetDataList.Count; i++)
                {
                    var targetData = atkData.TargetDataList[i];
                    generalSprite.FireBullet(targetData.SkillTemplate.BulletEffect, targetData.SkillTemplate.BulletPoint, targetData.Target.GetPosition(), atkData, targetData, bulletComplete);
                }
            });
        }


        // Registered for both melee and ranged so dodging targets react as soon as the attack
        // animation begins.
        evtFuncMap.Add(AtkActionEventTp.Start, () =>
        {
            for (int i = 0; i < atkData.TargetDataList.Count; i++)
            {
                var targetData = atkData.TargetDataList[i];
                if (targetData.IsDodge)
                {
                    //被攻击者闪避了
                    targetData.Target.PlayDodgeAction();
                }
            }
        });
        MyDebug.Log(string.Format("[{0}]播放攻击动作", instanceId));
        generalSprite.PlayAtkAction(atkAction, evtFuncMap);
    }

    /// <summary>
    /// 播放受击动作
    /// </summary>
    public void PlayHurtAction(bool isCritical, CFG_Skill skillTemplet)
    {

        // Enters Hurt until the template's defense action (its critical variant on a critical hit)
        // completes, and queues the skill's defense effect alongside it.
        if (null != m_sprite)
        {
            var generalSprite = m_sprite as GeneralSprite;
            GeneralState = State.Hurt;
            MyDebug.Log(string.Format("[{0}]播放受击动作", instanceId));
            //受击动作改成设定行为，不要在美术上写死
            generalSprite.PlayAction(isCritical ? Templet.DefActionCrit : Templet.DefAction, () =>
            {
                MyDebug.Log(string.Format("[{0}]受击动作完成", instanceId));
                GeneralState = State.Normal;
            }, false);

            var resnames = new List<string>();
            resnames.Add(isCritical ? skillTemplet.DefEffectKnocking : skillTemplet.DefEffect);
            PlaySpineSequence(resnames, null);
        }

    }

    /// <summary>
    /// 播放闪避动作
    /// </summary>
    public void PlayDodgeAction()
    {
        // Enters Dodge until the template's dodge action completes; nothing happens without a
        // sprite.
        if (null != m_sprite)
        {
            var generalSprite = m_sprite as GeneralSprite;
            GeneralState = State.Dodge;
            MyDebug.Log(string.Format("[{0}]播放闪避动作", instanceId));
            generalSprite.PlayAction(Templet.DodgeAction, () =>
            {
                GeneralState = State.Normal;
            }, false);

        }
    }

    /// <summary>
    /// 播放头顶掉血表现
    /// </summary>
    public void PlayFloatingHpEffect(int lifeChange)
    {
        // A zero change shows no floating number.
        if (lifeChange == 0) return;
        if (null != m_sprite)
        {
            var generalSprite = m_sprite as GeneralSprite;
            generalSprite.PlayHpFloatingEffect(lifeChange);
        }
    }

    /// <summary>
    /// 交换位置
    /// </summary>
    /// <param name="target">交换的对象</param>
    public void Transposition(General target)
    {
        //获取交换对象的XY和交换对象的位置
        War war = Kernel<WorldManager>.Instance().war;
        // The target's cell and position are captured before BeatTo moves it, since afterwards
        // they would hold this general's old place.
        var targetXy = target.GetXY();
        var targerPos = target.GetPosition();
        //交换位置
        target.BeatTo(GetPosition());
        // This general is then mapped to the target's old cell, and its position is set directly
        // without a walking animation.
        war.SyncGeneralXY(this, targetXy, false);
        //目标二次矫正
        _currentPos = targerPos;
        GenSprite.FocusPos(_currentPos);
    }

    /// <summary>
    /// 被击退
    /// </summary>
    /// <param name="fromXY">进攻者坐标</param>
    public void Beatback(XY fromXY)
    {

        // Pushes the unit one cell away from the attacker, testing X first, so a diagonal attacker
        // pushes horizontally: attacker (2,5) and self (3,4) give (4,4), while an attacker in the
        // same column with a larger Y gives Y-1. The same cell, leaving the map, a non-passable
        // tile or an occupied cell each log an error and leave the unit in place.
        XY dfsXY = GetXY();
        XY backXY = dfsXY;
        if (fromXY.X < dfsXY.X)
        {
            backXY = dfsXY + new XY(1, 0);
        }
        else if (fromXY.X > dfsXY.X)
        {
            backXY = dfsXY + new XY(-1, 0);
        }
        else if (fromXY.Y > dfsXY.Y)
        {
            backXY = dfsXY + new XY(0, -1);
        }
        else if (fromXY.Y < dfsXY.Y)
        {
            backXY = dfsXY + new XY(0, 1);
        }
        else
        {
            MyDebug.LogError(string.Format("被击退计算击退方向时发现进攻的方位和自己的方位不符合击退规则:[{0}]->[{1}]", fromXY, dfsXY));
            return;
        }

        War war = Kernel<WorldManager>.Instance().war;
        if (!MapHelper.CheckXYIsValied(war.CurrentMap, backXY))
        {
            MyDebug.LogError(string.Format("被击退计算击退方向时发现受击方再退会超出地图范围:[{0}]->[{1}]", fromXY, dfsXY));
            return;
        }
        if (war.CurrentMap.GetCollisionByXY(backXY) != eMapCollisionType.Passable)
        {
            MyDebug.LogError(string.Format("被击退计算击退方向时发现受击方再退会被阻挡:[{0}]->[{1}]", fromXY, dfsXY));
            return;
        }
        if (war.GetGeneralByXY(backXY) != null)
        {
            MyDebug.LogError(string.Format("被击退计算击退方向时发现退避的目标位置已经站了武将了:[{0}]->[{1}]", fromXY, dfsXY));
            return;
        }
        UnityEngine.Vector2 backPos = MapHelper.GetPosByXY(backXY);
        BeatTo(backPos);
    }

    /// <summary>
    /// Updates the logical cell and stored position first, then lets the sprite animate the push.
    /// </summary>
    public void BeatTo(UnityEngine.Vector2 toPos)
    {
        XY xy = MapHelper.GetXYByPos(toPos);
        CurrentWar.SyncGeneralXY(this, xy, true);
        _currentPos = toPos;
        GenSprite.BeatTo(toPos);
    }

    /// <summary>
    /// 重绘武将精灵坐标 重写父类方法
    /// </summary>
    public override void MoveToXY(int x, int y, System.Action action = null)
    {
        // Validates the target cell, then syncs the war mapping and stored position before the
        // animation starts, so game logic already sees the destination while the sprite is still
        // moving. MoveTo holds until the base move finishes; then the state returns to Normal, the
        // sprite snaps to the entity position, and listeners and the optional callback run.
        if (CurrentWar == null)
        {
            MyDebug.LogError("逻辑错误,该武将没有在任何地图中!");
            return;
        }
        XY xy = new XY(x, y);
        if (!MapHelper.CheckXYIsValied(CurrentWar.CurrentMap, xy))
        {
            MyDebug.LogError(string.Format("武将函数MoveToXY,中传入的X[{0}], Y[{1}]无效", x, y));
            return;
        }

        CurrentWar.SyncGeneralXY(this, xy, true);
        _currentPos = MapHelper.GetPosByXY(xy);
        GeneralState = State.MoveTo;
        base.MoveToXY(x, y, () =>
        {
            GeneralState = State.Normal;
            GenSprite.SyncEntityPosition();
            if (null != OnPositionChanged)
            {
                OnPositionChanged();
            }
            if(null != action)
            {
                action();
            }
        });
    }

    /// <summary>
    /// 进行掉血操作（0为回复）
    /// </summary>
    /// <param name="HpCount">血量</param>
    public void HpChange(int HpCount)
    {
        // Adds a signed amount (positive heals, negative damages) and clamps to 0..HpMaxPlus: 90 +
        // 20 with a max of 100 gives 100, and 5 - 12 gives 0. The slider is synced afterwards.
        attrs.CurrentHp += HpCount;
        if (attrs.CurrentHp > m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus)
        {
            attrs.CurrentHp = m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus;
        }
        if (attrs.CurrentHp <= 0)
        {
            attrs.CurrentHp = 0;
        }
        SyncHp();
    }

    /// <summary>
    /// Does nothing unless the sprite is a GeneralSprite.
    /// </summary>
    public void SyncHp()
    {
        GeneralSprite generalSprite = m_sprite as GeneralSprite;
        if (generalSprite != null)
        {
            generalSprite.SyncHpSlider(attrs.CurrentHp, m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus);
        }
    }

    public void ShowHpSlider()
    {
        GeneralSprite generalSprite = m_sprite as GeneralSprite;
        if (generalSprite != null)
        {
            generalSprite.ShowHpSlider();
        }
    }

    public void ShowCareerIcon()
    {
        GeneralSprite generalSprite = m_sprite as GeneralSprite;
        if (null != generalSprite)
        {
            generalSprite.ShowCareerIcon();
        }
    }

    public void ShowSkillCD()
    {
        GeneralSprite generalSprite = m_sprite as GeneralSprite;
        if (null != generalSprite)
        {
            generalSprite.ShowSkillCD();
        }
    }


    /// <summary>
    /// 计算自己对ID为EId的敌Will造成的防御值、命中率、闪避率、以及是否可以攻击第二次
    /// </summary>
    public void GetFightAttrForE(ulong EId, ref FightAttrForEnemy data, SlotAttrs mOtherAttr, SlotAttrs eOtherAttr)
    {
        #region 基本

        // Fills data with the job, element and weapon coefficients against the target and copies
        // them into the shared relationship fields. It then computes both sides' combat attributes
        // (only this side gets the current skill's self buff) and derives attack, hit and crit
        // values, plus whether a second attack happens.
        ItemEquip myWeapone = null;
        ItemEquip enemyWeapone = null;

        General obj = this;
        if (obj == null)
        {
            MyDebug.LogError("传入的实例Id不存在");
            return;
        }
        // The target is looked up in the WorldManager's war, not in CurrentWar.
        Entity target = Kernel<WorldManager>.Instance().war.GetEntity(EId);
        if (target == null)
        {
            MyDebug.LogError("传入的实例Id不存在");
            return;
        }

        if (obj == null || !(target is General))
        {
            Debug.LogError("居然不是武将，，，奇怪的实例Id---> ----->" + EId);
            return;
        }

        General me = obj;
        General en = (General)target;


        //拿到当前武将的武器
        myWeapone = me.GetWeapon();
        //拿到敌军武将的武器
        enemyWeapone = en.GetWeapon();
        //获取敌我之间的战术克制系数
        data.Isjob = Kernel<ConfigLoaderManager>.Instance().GetJobRelationship((eGeneralJobType)me.GetConf().JobType, (eGeneralJobType)en.GetConf().JobType);
        //获取敌我之间的属性克制系数
        data.IsElement = Kernel<ConfigLoaderManager>.Instance().GetElementRelationship((eElementType)(myWeapone == null ? 0 : myWeapone.GetEquipConf.ElementType), (eElementType)(enemyWeapone == null ? 0 : enemyWeapone.GetEquipConf.ElementType));
        //获取敌我之间的武器克制系数
        data.IsWeapon = Kernel<ConfigLoaderManager>.Instance().GetWeaponRelationship((eEquipSubClassType)(myWeapone == null ? 0 : myWeapone.GetEquipConf.SubClassType), (eEquipSubClassType)(enemyWeapone == null ? 0 : enemyWeapone.GetEquipConf.SubClassType));

        // These fields are shared instance state, overwritten on each call, so they always
        // describe the last target evaluated.
        m_elementRelationship.UpdateMyself(data.IsElement);
        m_weaponRelationship.UpdateMyself(data.IsWeapon);
        m_jobRelationship.UpdateMyself(data.Isjob);

        //取得自身和敌人的负克制关系
        e_weaponRelationship.UpdateMyself(-data.IsWeapon);
        e_jobRelationship.UpdateMyself(-data.Isjob);

        #endregion



        AdvancedAttr MeCombatAttr = ComputingCombatAttributes(mOtherAttr, CurrentActiveSkillSelfBuffTID);

        AdvancedAttr EnemyCombatAttr = en.ComputingCombatAttributes(eOtherAttr, 0);

        int meatk;
        //如果敌将是武将因为最后一步存在克制系数 所以最后只剩下2个
        if (me.GetConf().Type == 1)
        {
            // Type 1 subtracts physical defense and scales by job only: Atk 50 plus weapon 5 minus
            // defense 20 gives 35, and a job factor of 1.2 gives 42. Other types subtract spell
            // defense and also apply the element factor.
            meatk = (int)((MeCombatAttr.Atk + m_weaponRelationship.weapon - EnemyCombatAttr.PhysicsDefense) * m_jobRelationship.atk);
        }
        else
        {//敌将非武将的时候存在3个克制关系
            meatk = (int)((MeCombatAttr.Atk + m_weaponRelationship.weapon - EnemyCombatAttr.SpellDefense) * m_jobRelationship.atk * m_elementRelationship.atk);
        }

        // Attack never drops below 1, so even a fully blocked hit deals damage.
        data.atk = meatk <= 1 ? 1 : meatk;

        //计算命中
        int hitvalue = (int)((MeCombatAttr.Hit + m_weaponRelationship.hit) * m_jobRelationship.hit - ((EnemyCombatAttr.AvoidRate + e_weaponRelationship.hit) < 0.0f ? 0.0f : (EnemyCombatAttr.AvoidRate + e_weaponRelationship.hit)) * e_jobRelationship.hit);
        data.hit = hitvalue <= 0 ? 0 : hitvalue;

        //计算暴击 首先+防守方的过滤系数
        int killvalue = (int)((MeCombatAttr.Killrate + m_weaponRelationship.kill) * m_jobRelationship.kill - (EnemyCombatAttr.KillAvoidance));
        data.kill = killvalue <= 0 ? 0 : killvalue;
        //计算双击
        data.IsDouble = MeCombatAttr.AtkSpeed - EnemyCombatAttr.AtkSpeed >= 4;


    }

    /// <summary>
    /// 计算自己对ID为EId的治疗这用造成的防御值、命中率、闪避率、以及是否可以攻击第二次
    /// </summary>
    public void GetCureAttrForE( ulong EId, ref FightAttrForEnemy data, SlotAttrs mOtherAttr, SlotAttrs eOtherAttr)
    {
        #region 基本

        // Refreshes the same relationship coefficients as GetFightAttrForE, but the result uses
        // only this general's own combat attributes: attack with no defense subtracted and a
        // minimum of 1, hit and crit floored at zero, and never a second action.
        ItemEquip myWeapone = null;
        ItemEquip enemyWeapone = null;

        General obj = this;
        if (obj == null)
        {
            MyDebug.LogError("传入的实例Id不存在");
            return;
        }
        Entity target = Kernel<WorldManager>.Instance().war.GetEntity(EId);
        if (target == null)
        {
            MyDebug.LogError("传入的实例Id不存在");
            return;
        }

        if (obj == null || !(target is General))
        {
            Debug.LogError("居然不是武将，，，奇怪的实例Id---> ----->" + EId);
            return;
        }

        General me = obj;
        General en = (General)target;

        //拿到当前武将的武器
        myWeapone = me.GetWeapon();
        //拿到敌军武将的武器
        enemyWeapone = en.GetWeapon();
        //获取敌我之间的战术克制系数
        data.Isjob = Kernel<ConfigLoaderManager>.Instance().GetJobRelationship((eGeneralJobType)me.GetConf().JobType, (eGeneralJobType)en.GetConf().JobType);
        //获取敌我之间的属性克制系数
        data.IsElement = Kernel<ConfigLoaderManager>.Instance().GetElementRelationship((eElementType)(myWeapone == null ? 0 : myWeapone.GetEquipConf.ElementType), (eElementType)(enemyWeapone == null ? 0 : enemyWeapone.GetEquipConf.ElementType));
        //获取敌我之间的武器克制系数
        data.IsWeapon = Kernel<ConfigLoaderManager>.Instance().GetWeaponRelationship((eEquipSubClassType)(myWeapone == null ? 0 : myWeapone.GetEquipConf.SubClassType), (eEquipSubClassType)(enemyWeapone == null ? 0 : enemyWeapone.GetEquipConf.SubClassType));

        m_elementRelationship.UpdateMyself(data.IsElement);
        m_weaponRelationship.UpdateMyself(data.IsWeapon);
        m_jobRelationship.UpdateMyself(data.Isjob);

        //取得自身和敌人的负克制关系
        e_weaponRelationship.UpdateMyself(-data.IsWeapon);
        e_jobRelationship.UpdateMyself(-data.Isjob);

        #endregion



        AdvancedAttr MeCombatAttr = ComputingCombatAttributes(mOtherAttr, CurrentActiveSkillSelfBuffTID);


        AdvancedAttr EnemyCombatAttr = en.ComputingCombatAttributes(eOtherAttr, 0);



        int meatk;
        //如果敌将是武将因为最后一步存在克制系数 所以最后只剩下2个
        if (me.GetConf().Type == 1)
        {
            meatk = MeCombatAttr.Atk;
        }
        else
        {//敌将非武将的时候存在3个克制关系
            meatk = MeCombatAttr.Atk;
        }

        data.atk = meatk <= 1 ? 1 : meatk;

        //计算命中
        int hitvalue = MeCombatAttr.Hit;
        data.hit = hitvalue <= 0 ? 0 : hitvalue;

        //计算暴击 首先+防守方的过滤系数
        int killvalue = MeCombatAttr.Killrate;
        data.kill = killvalue <= 0 ? 0 : killvalue;
        //技能不存在暴击问题
        data.IsDouble = false;


    }

    /// <summary>
    /// Returns one coefficient against the target: by job, by weapon subclass or by weapon element,
    /// with a missing weapon counted as type 0. Any other restraint type, or a failed lookup,
    /// returns 0.
    /// </summary>
    public int GetRestraint(RestraintType type, ulong EId)
    {
        #region 基本
        General obj = this;
        if (obj == null)
        {
            MyDebug.LogError("传入的实例Id不存在");
            return 0;
        }
        Entity target = Kernel<WorldManager>.Instance().war.GetEntity(EId);
        if (target == null)
        {
            MyDebug.LogError("传入的实例Id不存在");
            return 0;
        }

        if (obj == null || !(target is General))
        {
            Debug.LogError("居然不是武将，，，奇怪的实例Id---> ----->" + EId);
            return 0;
        }

        General me = obj;
        General en = (General)target;

        //获取敌我之间的克制系数
        switch (type)
        {
            case RestraintType.Job:
                return Kernel<ConfigLoaderManager>.Instance().GetJobRelationship((eGeneralJobType)me.GetConf().JobType, (eGeneralJobType)en.GetConf().JobType);
            case RestraintType.Weapon:
                return Kernel<ConfigLoaderManager>.Instance().GetWeaponRelationship((eEquipSubClassType)(me.GetWeapon() == null ? 0 : me.GetWeapon().GetEquipConf.SubClassType), (eEquipSubClassType)(en.GetWeapon() == null ? 0 : en.GetWeapon().GetEquipConf.SubClassType));
            case RestraintType.Element:
                return Kernel<ConfigLoaderManager>.Instance().GetElementRelationship((eElementType)(me.GetWeapon() == null ? 0 : me.GetWeapon().GetEquipConf.ElementType), (eElementType)(en.GetWeapon() == null ? 0 : en.GetWeapon().GetEquipConf.ElementType));
        }
        #endregion
        return 0;
    }
    


	#region Sprite需要的接口

    /// <summary>
    /// Pending effect sequences; Update starts each one once its resources are loaded and then
    /// drops it from this list.
    /// </summary>
    public List<SpineEffectSequence> _allSpineResEffectSequence = new List<SpineEffectSequence>();
	
    public void PlaySpineSequence(List<string> resnames, System.Action completeCB)
    {
        // The sequence takes the current facing at the moment it is queued, not when it plays.
        _allSpineResEffectSequence.Add(new SpineEffectSequence(resnames, GetDirection(), completeCB));
    }

    #endregion

    #region manual Update

    /// <summary>
    /// CD时间-1
    /// </summary>
    public void UpdateActiveSkill()
    {
        // Ticks every active skill's cooldown once per call; this runs on a manual update, not
        // every frame.
        for (int i = 0; i < ActiveSkillList.Count; i++)
        {
            ActiveSkill item = ActiveSkillList[i];
            item.UpdateCD();
        }
    }

    public void ResetSkillCDAfterUsing(uint skillTID)
    {
        for (int i = 0; i < ActiveSkillList.Count; i++)
        {
            ActiveSkill item = ActiveSkillList[i];
            // Every skill whose template matches is reset, including duplicates.
            if (item.Template.ID == skillTID)
            {
                item.ResetCDAfterUsing();
            }
        }
    }

    public void ConfirmCurrentSkill()
    {
        // Later reads of the current skill's ids and buff ids follow this choice.
        CurrentActiveSkill = FindReadyActivedSkill();
    }

    public void InitWarSpriteDisplayState()
    {
        ShowHpSlider();
        ShowCareerIcon();
        ShowSkillCD();
        // Snaps the sprite onto the entity's stored position after the HP bar, job icon and
        // cooldown are shown.
        GenSprite.SyncEntityPosition();
    }

    public override void Update()
    {
        base.Update();

        // Repaints only while Normal so the gray look is not applied in the middle of an
        // animation; when no sprite exists _dirty stays set and is retried on the next call.
        if (_dirty && GeneralState == General.State.Normal)
        {
            //状态改成这回合已经结束
            if (_isCommpletedThisRound)
            {
                if (m_sprite != null)
                {
                    _dirty = false;
                    m_sprite.SetGray();
                    m_sprite.SyncEntityPosition();
                }
            }
            else
            {
                if (m_sprite != null)
                {
                    _dirty = false;
                    m_sprite.SetNormal();
                }
            }
        }

        if (_allSpineResEffectSequence.Count > 0)
        {
            // The index advances only on the kept entries, because RemoveAt shifts the next
            // sequence into slot i; sequences still loading wait for a later call.
            for (int i = 0; i < _allSpineResEffectSequence.Count; )
            {
                var seq = _allSpineResEffectSequence[i];
                if (seq.IsDone)
                {
                    // After removal the sequence keeps running through its Spine completion
                    // callbacks.
                    seq.PlaySpineAnimation(m_sprite.transform);
                    _allSpineResEffectSequence.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
        }

    }
    #endregion


    /// <summary>
    /// 获取该武将武将武器
    /// </summary>
    /// <returns>武器</returns>
    public ItemEquip GetWeapon()
    {
        //遍历武将身上穿戴的装备
        for (int i = 0; i < m_Items.Count; i++)
        {
            //如果存在的装备是  装备类并且穿戴着
            if (m_Items[i] is ItemEquip)
            {
                // Returns the first item that is equipped and whose main class type is 1.
                ItemEquip itemEquip = m_Items[i] as ItemEquip;
                //如果装备类型是武器类，并且已穿戴
                if (itemEquip.GetEquipConf.MainClassType == 1 && m_Items[i].isEquip)
                {
                    return itemEquip;
                }
            }
        }
        // Callers treat a null weapon as element and subclass type 0.
        return null;
    }

    //这里引用的非常直接了，所以只有武将装备和升级是用到它
    public AdvancedAttr ComputingCombatAttributes(SlotAttrs slot, int buffId = 0)
    {
        // Combines equipment stats from m_Items, active buff effects, the optional static buff's
        // permanent effects and the formation bonus into one AdvancedAttr through the attributes
        // object.
        mEquipAttr.GetEquipItem(m_Items);
        Dictionary<eEffectType, int> mBuffInfoAttr = m_BuffLogin.GetDic();
        if (buffId != 0)
        {
            CFG_Buff staticBuff = Kernel<ConfigLoaderManager>.Instance().GetBuffConfig(buffId);
            for (int j = 0; j < staticBuff.BuffEffects.Count; j++)
            {
                //触发类型是常驻且几率为100则代表常驻
                if (staticBuff.BuffEffects[j].EffectTriggerType == 1 && staticBuff.BuffEffects[j].EffectTriggerOdds == 100)
                {
                    if (mBuffInfoAttr.ContainsKey((eEffectType)staticBuff.BuffEffects[j].EffectType))
                    {
                        mBuffInfoAttr[(eEffectType)staticBuff.BuffEffects[j].EffectType] += staticBuff.BuffEffects[j].EffectValue;
                    }
                    else
                    {
                        mBuffInfoAttr.Add((eEffectType)staticBuff.BuffEffects[j].EffectType, staticBuff.BuffEffects[j].EffectValue);
                    }
                }
            }
        }
        mBuffAttrs.SetEffectDic(mBuffInfoAttr);
        FormationAttr mFormationAttr;
        // The master's own hero reads its formation bonus from the master's formation; any other
        // hero uses the war's eFormationLogic.
        if (HeroInstanceId == Map.master.instanceId)
        {
            mFormationAttr = Map.master.GetFormation.GetGeneralAttr(instanceId);
        }
        else
        {
            mFormationAttr = Kernel<WorldManager>.Instance().war.eFormationLogic.GetGeneralAttr(instanceId);
        }





        var result = attrs.ComputingCombatAttributes(mEquipAttr, mBuffAttrs, slot,mFormationAttr);

        return result;
    }

    /// <summary>
    /// 获取该武将的战术
    /// </summary>
    public eGeneralJobType GetJob()
    {
        // The template's job type read as the job enum; Medic changes how hits react in
        // PlayAtkAction.
        return (eGeneralJobType)Templet.JobType;
    }

    /// <summary>
    /// 设置状态Icon
    /// </summary>
    public void SetBuffIcon(int Tid, bool IsAdd = true)
    {
        GenSprite.SetBuffIcon(Tid, IsAdd);
    }

    #region 计算武将战斗属性——两个地方会用到
    /// <summary>
    /// Own-side coefficient holders, refreshed and then read within each GetFightAttrForE or
    /// GetCureAttrForE call.
    /// </summary>
    private weaponRelationship m_weaponRelationship = new weaponRelationship();
    private jobRelationship m_jobRelationship = new jobRelationship();
    private elementRelationship m_elementRelationship = new elementRelationship();

    /// <summary>
    /// Hold the negated weapon and job coefficients used for the enemy's avoidance term in hit
    /// calculation.
    /// </summary>
    private weaponRelationship e_weaponRelationship = new weaponRelationship();
    private jobRelationship e_jobRelationship = new jobRelationship();
    #endregion
}
