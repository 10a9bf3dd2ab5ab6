/*
 * Drives the locally controlled hero. It handles two exclusive kinds of movement: steering in a
 * fixed direction, and following a touch destination through an A* route turned into waypoints
 * that each carry a facing. Update advances whichever kind is active, and during a move it sends
 * the position to the game server about every 0.1 s; stopping sends a separate stop request.
 * Update also runs the stamina timer, ticks camp info and the general logics, and shows task
 * popups. Camping hides the hero and turns input off. Other members check war-unlock conditions
 * and steer auto-pathfinding toward mission points or transfer gates. Initialize must run before
 * Update, because it creates m_Sundry and the click marker that the movement code uses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UFramework;

public class Master : Hero
{
    public ulong CurrentCampsiteInsId { get; set; }

    /// <summary>
    /// NPC.OnTouch sets this after starting a touch move toward that NPC. StartDirectionMove and
    /// Teleport clear it.
    /// </summary>
    public Entity clickTarget { get; set; }

    public CampBattleReport LastCampRobReport { get; set; }

    /// <summary>
    /// Replaced by UpdateCampInfo. Update advances it only while the Camping flag is set.
    /// </summary>
    public MasterCampInfo CampInfo { get; private set; }

    MailLogin m_Mail = new MailLogin();
    public MailLogin GetMail
    {
        get { return m_Mail; }
    }

    /// <summary>
    /// Mission id currently being auto-pathed to, or 0 when none. AutoPathfinding sets it, and
    /// StopAutoPathfinding clears it.
    /// </summary>
    public int IsAutoMissonId { get; private set; }

    /// <summary>
    /// Transfer gate id that the current auto path walks to. It is 0 when the path walks straight
    /// to mission coordinates or when idle.
    /// </summary>
    public int AutoGate { get; private set; }

    /// <summary>
    /// Seconds of movement since the last move-start packet. It is set to -1 on stop, and
    /// StartDirectionMove raises a negative value back to 0.
    /// </summary>
    float m_activeMoveSendTime;

    /// <summary>
    /// True while m_touchMoveNodes is being followed. Each Start*Move call stops the other kind of
    /// move first, so this and a non-zero m_directionMoveDir do not coexist.
    /// </summary>
    bool m_isTouchMoving;

    /// <summary>
    /// Waypoints with precomputed facing. UpdateTouchMove consumes them from the front.
    /// </summary>
    List<Ranger.MoveNode> m_touchMoveNodes = new List<Ranger.MoveNode>();

    /// <summary>
    /// Unit-length steering direction. Vector2.zero means no direction move is active.
    /// </summary>
    Vector2 m_directionMoveDir = Vector2.zero;

    /// <summary>
    /// Last position accepted by DoCollisions. It is used to roll back one or both axes when the
    /// new position hits a block.
    /// </summary>
    Vector2 m_prevPos;

    /// <summary>
    /// Bit flags that DoCollisions combines with | to record which sides blocked the last step.
    /// </summary>
    public enum eCollFlags
    {
        NONE   = 0,
        DOWN   = 1 << 0,
        LEFT   = 1 << 1,
        RIGHT  = 1 << 2,
        UP     = 1 << 3,
    }
    Master.eCollFlags m_collFlags;

    /// <summary>
    /// Collision box relative to the hero position: x spans -0.14 to 0.14 and y spans -0.04 to
    /// 0.08. IsColliding samples it on a 6×6 grid.
    /// </summary>
    Rect CollRect = new Rect(-0.14f, -0.04f, 0.28f, 0.12f);

    Package m_package = new Package();

    CurrencyLogic m_CurrencyLogic;

    public Sundry m_Sundry { get; private set; }
    FormationLogic m_FormationLogic;

    public int m_MasterLevel { get; private set; }
    public int m_RenownExp { get; private set; }

    /// <summary>
    /// Gates StartDirectionMove and StartTouchMove. Show sets it and Hide clears it, so a camping
    /// (hidden) master ignores move requests.
    /// </summary>
    bool m_isEnableInput = false;

    /// <summary>
    /// Update plays the animation once and clears this flag, but only when no war is active and the
    /// attack guide is not playing.
    /// </summary>
    public bool IsPlayTaskComplate = false;

    public ulong GeneralId { get; set; }

    public Action OnMasterCampInfoUpdate;
    /// <summary>
    /// The argument is true only when the level changed, not just the experience.
    /// </summary>
    public Action<bool> OnRenownChange;

    /// <summary>
    /// Invoked by UpdateTouchMove when the waypoint list runs out. Initialize subscribes
    /// AutoPathToArrive here.
    /// </summary>
    public Action ArriveAction;

    HashSet<uint> _passedWarSet = new HashSet<uint>();
    public HashSet<uint> PassedWarSet {
        get {
            return _passedWarSet;
        }
        // Assigning null empties the existing set instead of storing null. Any other value
        // replaces the reference itself, so later changes to the caller's set show up here. Either
        // way OnMasterPassedWarSynced is raised.
        set {
            if (value == null) {
                _passedWarSet.Clear();
            } else {
                _passedWarSet = value;
            }
            if (OnMasterPassedWarSynced != null) {
                OnMasterPassedWarSynced();
            }
        }
    }

    Task m_Task;
    TeamLogic m_TeamLogic;

    public Action OnMasterCampingStateChanged;

    public Action OnMasterPassedWarSynced;

    public TileMap CurrentMap { get; set; }

    public override bool Initialize<T>(EntityParam param)
    {
        if (!base.Initialize<T>(param))
        {
            return false;
        }

        entityType = EntityType.Master;

        // param must be a MasterParam; otherwise p is null and the next line throws.
        MasterParam p = param as MasterParam;
        m_CurrencyLogic = p.Currency;
        m_MasterLevel = p.MasterLevel;
        TapDB.setLevel(m_MasterLevel);
        m_RenownExp = p.RenownExp;

        m_prevPos = GetPosition();

        m_Sundry = new Sundry();
        m_FormationLogic = new FormationLogic(FormationLogic.MaxSlot, instanceId);

        // This makes reaching the end of every touch path, manual or automatic, end
        // auto-pathfinding.
        ArriveAction += new Action(AutoPathToArrive);
        IsAutoMissonId = 0;

        // A master that starts out camping stays without input until it is shown.
        if (!CheckHeroState(eRoleFlags.Camping))
        {
            ActiveInput();
        }
        CreatMousePoint();
        return true;
    }

    /// <summary>
    /// Returns the head resource at m_FaceId. An out-of-range id falls back to entry 0 (for
    /// example, 3 entries and face 5 gives entry 0), and a missing or empty list gives null.
    /// </summary>
    public string getPlayerHeadIcon()
    {
        string icon = null;
        if (m_config.m_playerHeadRes != null && m_config.m_playerHeadRes.Count > 0)
        {
            if (m_FaceId >= 0 && m_FaceId < m_config.m_playerHeadRes.Count)
            {
                return m_config.m_playerHeadRes[ m_FaceId];
            }
            else
            {
                return m_config.m_playerHeadRes[0];
            }
        }
        return icon;
    }

    public void UpdateCampInfo(MasterCampInfo info)
    {
        CampInfo = info;
        if (OnMasterCampInfoUpdate != null)
        {
            OnMasterCampInfoUpdate();
        }
    }

    /// <summary>
    /// Refreshes currency, level and renown from a MasterParam and turns input on even when
    /// camping. It keeps the existing Sundry, formation, click marker and ArriveAction
    /// subscription.
    /// </summary>
    public override bool ResstMyself(EntityParam param)
    {
        if (!base.ResstMyself(param))
        {
            return false;
        }

        entityType = EntityType.Master;

        MasterParam p = param as MasterParam;
        m_CurrencyLogic = p.Currency;
        m_MasterLevel = p.MasterLevel;
        m_RenownExp = p.RenownExp;

        m_prevPos = GetPosition();

        ActiveInput();

        return true;
    }

    public override void Uninitialize()
    {
        base.Uninitialize();
        InactiveInput();
        // The marker object is DontDestroyOnLoad, so it has to be destroyed explicitly here or it
        // outlives the master.
        if (mMouse != null)
        {
            GameObject.Destroy(mMouse.gameObject);
        }
    }

    public override void Update()
    {
        base.Update();
        UpdateDirectionMove();
        UpdateTouchMove();
        m_Sundry.MyUpdate();

        // Stamina regeneration. A positive timer counts down. Once it reaches 0 (any value down to
        // just above -1, which covers overshoot within a frame), one point is added and the timer
        // restarts at RestPhy, or goes to -1 when full. -1 is outside the range, so regeneration
        // stays idle until someone sets a new time. Example: m_phy 99 and MaxPhy 100 gives 100 and
        // then -1.
        if (PhyTime > 0)
        {
            SetPhyTime = PhyTime - Time.deltaTime;
        }
        else if(PhyTime <= 0 && PhyTime > -0.999f)
        { 
            //体力自动增加
            m_phy++;
            if (m_phy == MaxPhy)
            {
                SetPhyTime = -1.0f;
            }
            else
            {
                SetPhyTime = RestPhy;
            }

        }

        if (CheckHeroState(eRoleFlags.Camping) && CampInfo != null)
        {
            CampInfo.Update(Time.deltaTime);
        }

        // Each general logic is updated once per frame, in the order of the sorted list.
        var steamList = GetGeneralLogicDic.GetSortList();
        for (int i = 0; i < steamList.Count;i++ )
        {
            GeneralLogic logic = steamList[i];
            logic.UpdateMyself();
        }

        if (!Kernel<WorldManager>.Instance().war.isActive)
        {
            if (!Guidance.IsPlayGuid(GuidType.GuidType_Atk_, instanceId, m_MasterLevel))
            {
                // A non-zero talk id opens WindowTalk with that id.
                int win = m_Task.GetPopTalk();
                if (win != 0)
                {
                    Kernel<UIManager>.Instance().OpenWindow("WindowTalk", win);
                }
                if (IsPlayTaskComplate)
                {
                    PlayTaskComplate();
                    IsPlayTaskComplate = false;
                }
            }
        }
    }

    /// <summary>
    /// Camping raises the change event and then hides the master, which also turns input off.
    /// </summary>
    public override void AddHeroState(eRoleFlags eflag)
    {
        base.AddHeroState(eflag);
        if (eflag == eRoleFlags.Camping)
        {
            if (OnMasterCampingStateChanged != null)
            {
                OnMasterCampingStateChanged();
            }
            Hide();
        }
    }

    /// <summary>
    /// The whole flag word is replaced, so camping is compared before and after. The event and the
    /// show/hide run only on a real transition; for example, camping before and after does nothing.
    /// </summary>
    public override void SetHeroState(int flag)
    {
        bool wasCamping = CheckHeroState(eRoleFlags.Camping);
        base.SetHeroState(flag);
        bool camping = CheckHeroState(eRoleFlags.Camping);
        if (wasCamping != camping)
        {
            if (OnMasterCampingStateChanged != null)
            {
                OnMasterCampingStateChanged();
            }
            if (camping)
            {
                Hide();
            }
            else
            {
                Show();
            }
        }
    }

    public override void Show()
    {
        base.Show();
        if (m_sprite != null)
        {
            m_sprite.gameObject.SetActive(true);
        }
        ActiveInput();
    }

    public override void Hide()
    {
        base.Hide();
        if (m_sprite != null)
        {
            m_sprite.gameObject.SetActive(false);
        }
        InactiveInput();
    }

    public override void CancelHeroState(eRoleFlags eflag)
    {
        base.CancelHeroState(eflag);
        if (eflag == eRoleFlags.Camping)
        {
            if (OnMasterCampingStateChanged != null)
            {
                OnMasterCampingStateChanged();
            }
            Show();
        }
    }
	
	public void ActiveInput()
    {
        m_isEnableInput = true;
    }
    public void InactiveInput()
    {
        m_isEnableInput = false;
    }

	/// <summary>
	/// Maps the eight directions to grid vectors and normalizes them, so diagonals move at the same
	/// speed: (1,1) becomes about (0.707,0.707). An unlisted direction leaves zero and returns
	/// without moving. A running touch move is stopped first, which sends a stop packet.
	/// </summary>
	public void StartDirectionMove(DirectionType dir)
    {
        if (!m_isEnableInput)
        {
            return;
        }
        if (m_isTouchMoving)
        {
            StopActiveMove();
        }
        Vector2 vDir = Vector2.zero;
        switch (dir)
        {
            case DirectionType.D:
                vDir = new Vector2(0, -1);
                break;
            case DirectionType.L:
                vDir = new Vector2(-1, 0);
                break;
            case DirectionType.Ld:
                vDir = new Vector2(-1, -1);
                break;
            case DirectionType.Lu:
                vDir = new Vector2(-1, 1);
                break;
            case DirectionType.R:
                vDir = new Vector2(1, 0);
                break;
            case DirectionType.Rd:
                vDir = new Vector2(1, -1);
                break;
            case DirectionType.Ru:
                vDir = new Vector2(1, 1);
                break;
            case DirectionType.U:
                vDir = new Vector2(0, 1);
                break;
        }
        if (vDir == Vector2.zero)
        {
            return;
        }

        // Lifts the -1 stop value to 0 so that the first start packet goes out after 0.1 s of
        // movement. Turning during an ongoing move keeps its accumulated time.
        if (m_activeMoveSendTime < 0)
        {
            m_activeMoveSendTime = 0f;
        }
        m_directionMoveDir = vDir.normalized;

        SetDirection(dir);
        SetState(ActionType.Walk);

        Map.master.clickTarget = null;
    }

    public void StartTouchMove(Vector3 dest)
    {
        StartTouchMove(dest,false);
    }

    /// <summary>
    /// Builds a waypoint list from an A* route, but only when the destination tile is Passable.
    /// Route node 0 is skipped and the last node is replaced by the exact destination. Example: a
    /// route [start,a,b,goal] becomes [pos(a),pos(b),dest]. A route of one node gives an empty path
    /// and is treated as failure.
    /// </summary>
    public void StartTouchMove(Vector3 dest, bool isTouchMap)
    {
        if (!m_isEnableInput)
        {
            return;
        }
        if (m_directionMoveDir != Vector2.zero)
        {
            StopActiveMove();
        }
        m_touchMoveNodes.Clear();

        List<Vector2> path = null;
        XY destXY = MapHelper.GetXYByPos(dest.x, dest.y);
        if (Kernel<WorldManager>.Instance().map.CurrentTileMap.GetCollisionByXY(destXY) == eMapCollisionType.Passable)
        {
            List<A_STAR.PathNode> route = Kernel<WorldManager>.Instance().map.WayFinder.FindPath(1, GetXY().X, GetXY().Y, destXY.X, destXY.Y);
            if (route.Count > 0)
            {
                path = new List<UnityEngine.Vector2>();
                for (int i = 1; i < route.Count; ++i)
                {
                    if (i == route.Count - 1)
                    {
                        path.Add(dest);
                    }
                    else
                    {
                        Vector2 pathP = MapHelper.GetPosByXY(route[i].x, route[i].y);
                        path.Add(pathP);
                    }
                }
            }
        }

        // On failure any current move is stopped, and a tap on the map shows the can't-move marker
        // instead of the move marker.
        if (path == null || path.Count <= 0)
        {
            StopActiveMove();
            if (isTouchMap)
            {
                mMouse.ShowType(PointType.MoveNoPoint, (Vector2)dest);
            }
            return;
        }
        if (isTouchMap)
        {
            mMouse.ShowType(PointType.MovePoint, (Vector2)dest);
        }
        // Each waypoint's facing comes from the vector from the previous waypoint, or from the
        // current position for the first one.
        for (int i = 0; i < path.Count; ++i)
        {
            Vector2 p = Vector2.zero;
            if (m_touchMoveNodes.Count <= 0)
            {
                p = (path[i] - GetPosition()).normalized;
            }
            else
            {
                p = (path[i] - m_touchMoveNodes[m_touchMoveNodes.Count - 1].pos).normalized;
            }
            //求出节点之间的朝向
            DirectionType newDir = DirectionType.D;
            // A vertical step picks U or D directly. Otherwise the slope angle is taken in degrees
            // (57.29578 is 180/π), and ±22.5°/±67.5° split it into 45° sectors. atan only spans
            // -90..90, so the sign of y picks the upper or lower set. Examples: (0.6,0.8) gives
            // 53.1°, which is Ru; (-0.6,0.8) gives -53.1°, which is Lu; (-0.6,-0.8) gives 53.1°,
            // which is Ld.
            if (p.x == 0f)
            {
                newDir = p.y > 0f ? DirectionType.U : DirectionType.D;
            }
            else
            {
                float x = p.y / p.x;
                float atan = Mathf.Atan(x) * 57.29578f;

                if (p.y == 0f)
                {
                    newDir = p.x > 0f ? DirectionType.R : DirectionType.L;
                }
                else if (p.y > 0f)
                {
                    if (atan < -67.5f || atan >= 67.5f)
                    {
                        newDir = DirectionType.U;
                    }
                    else if (atan >= 22.5f && atan < 67.5f)
                    {
                        newDir = DirectionType.Ru;
                    }
                    else if (atan >= -67.5f && atan <= -22.5f)
                    {
                        newDir = DirectionType.Lu;
                    }
                    else if (atan >= -22.5 && atan <= 0.0f)
                    {
                        newDir = DirectionType.L;
                    }
                    else if (atan >= 0.0 && atan < 22.5f)
                    {
                        newDir = DirectionType.R;
                    }
                }
                else
                {
                    if (atan < -67.5f || atan >= 67.5f)
                    {
                        newDir = DirectionType.D;
                    }
                    else if (atan >= 22.5f && atan < 67.5f)
                    {
                        newDir = DirectionType.Ld;
                    }
                    else if (atan >= -67.5f && atan <= -22.5f)
                    {
                        newDir = DirectionType.Rd;
                    }
                    else if (atan >= -22.5 && atan <= 0.0f)
                    {
                        newDir = DirectionType.R;
                    }
                    else if (atan >= 0.0 && atan < 22.5f)
                    {
                        newDir = DirectionType.L;
                    }
                }
            }
            Ranger.MoveNode node = new Ranger.MoveNode
            {
                pos = path[i],
                dir = newDir,
            };
            m_touchMoveNodes.Add(node);
        }
        m_isTouchMoving = true;
        SetState(ActionType.Walk);
    }

	/// <summary>
	/// Hides the marker and stops whichever move is active: standby state, send timer back to -1,
	/// and optionally a stop packet of x, y (floats) and facing (int). When neither move is active
	/// only the marker is hidden.
	/// </summary>
	public void StopActiveMove(bool isTellServer)
    {
        mMouse.ShowType(PointType.None, Vector3.zero);
        if (m_directionMoveDir != Vector2.zero)
        {
            m_activeMoveSendTime = -1f;
            m_directionMoveDir = Vector2.zero;
            SetState(ActionType.Standby);
            if (isTellServer)
            {
                PackageBody.Reset();
                PackageBody.WriteFloat(GetPosition().x);
                PackageBody.WriteFloat(GetPosition().y);
                PackageBody.WriteInt((int)GetDirection());
                Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmMapMoveStopReq);
            }
        }
        if (m_isTouchMoving)
        {
            m_isTouchMoving = false;
            m_activeMoveSendTime = -1f;
            m_touchMoveNodes.Clear();
            SetState(ActionType.Standby);
            if (isTellServer)
            {
                PackageBody.Reset();
                PackageBody.WriteFloat(GetPosition().x);
                PackageBody.WriteFloat(GetPosition().y);
                PackageBody.WriteInt((int)GetDirection());
                Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmMapMoveStopReq);
            }
        }
    }
    public void StopActiveMove()
    {
        StopActiveMove(true);
    }

    /// <summary>
    /// Also drops the click target, since the master is no longer walking toward it.
    /// </summary>
    public override void Teleport(float x, float y)
    {
        base.Teleport(x, y);
        clickTarget = null;
    }

    /// <summary>
    /// Moves by dir × speed × deltaTime; for example, speed 2 and 0.05 s gives 0.1 units. When
    /// IsPositionValid rejects the new point, the whole frame is skipped, including the send timer.
    /// </summary>
    void UpdateDirectionMove()
    {
        if (m_directionMoveDir == Vector2.zero)
        {
            return;
        }
        Vector2 newPos = GetPosition() + m_directionMoveDir * GetMoveSpeed()* Time.deltaTime;
        if (!IsPositionValid(CurrentMap, newPos.x, newPos.y))
        {
            return;
        }
        SetPosition(newPos, true);
        DoCollisions();

        // Throttles start packets to one per 0.1 s of movement. The timer resets to 0, dropping
        // the overshoot; with 0.03 s frames a packet goes out on every fourth frame.
        m_activeMoveSendTime += Time.deltaTime;
        if (m_activeMoveSendTime >= 0.1f)
        {
            PackageBody.Reset();
            PackageBody.WriteFloat(GetPosition().x);
            PackageBody.WriteFloat(GetPosition().y);
            PackageBody.WriteInt((int)GetDirection());
            Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmMapMoveStartReq);
            m_activeMoveSendTime = 0f;
        }
    }

    /// <summary>
    /// Spends this frame's walk length across as many waypoints as it reaches. Example: a budget of
    /// 0.5 with nodes 0.3 and 1.0 away reaches the first, then moves 0.2 toward the second. No
    /// collision test runs here. When the list is empty on a later frame, the move ends and
    /// ArriveAction fires.
    /// </summary>
    void UpdateTouchMove()
    {
        if (!m_isTouchMoving)
        {
            return;
        }
        if (m_touchMoveNodes.Count <= 0)
        {
            m_isTouchMoving = false;
            SetState(ActionType.Standby);
            mMouse.ShowType(PointType.None, Vector3.zero);
            if (ArriveAction != null)
            {
                ArriveAction();
            }
            return;
        }
        float walkLength = GetMoveSpeed() * Time.deltaTime;
        Vector2 delta = Vector2.zero;
        while (walkLength > 0f && m_touchMoveNodes.Count > 0)
        {
            SetDirection(m_touchMoveNodes[0].dir);
            Vector2 remain = m_touchMoveNodes[0].pos - GetPosition();
            float remainLength = remain.magnitude;
            if (walkLength >= remainLength)
            {
                m_touchMoveNodes.RemoveAt(0);
                delta = remain;
                walkLength -= remainLength;
            }
            else
            {
                delta = remain;
                delta.Normalize();
                delta *= walkLength;
                walkLength = 0f;
            }
            SetPosition(GetPosition() + delta, true);
        }

        m_activeMoveSendTime += Time.deltaTime;
        if (m_activeMoveSendTime >= 0.1f)
        {
            PackageBody.Reset();
            PackageBody.WriteFloat(GetPosition().x);
            PackageBody.WriteFloat(GetPosition().y);
            PackageBody.WriteInt((int)GetDirection());
            Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmMapMoveStartReq);
            m_activeMoveSendTime = 0f;
        }
    }

    public override void StartPathMove(UnityEngine.Vector2 dest, DirectionType dir)
    {
        // The master moves only through direction and touch moves, so external path-move calls
        // just log an error.
        MyDebug.LogError("该接口不能被调用");
    }

    public override void StopPathMove(UnityEngine.Vector2 dest, DirectionType dir)
    {
        MyDebug.LogError("该接口不能被调用");
    }

    /// <summary>
    /// Left empty so the master is moved only by UpdateDirectionMove and UpdateTouchMove.
    /// </summary>
    protected override void UpdatePathMove()
    {

    }

    /// <summary>
    /// Slides along walls. If the new position collides, the code first tries reverting y, then x,
    /// then both, and flags the blocked side. Example: prev (1,1) and new (1.1,1.1) with (1.1,1)
    /// free keeps x, resets y and flags UP. m_prevPos then becomes the accepted position.
    /// </summary>
    void DoCollisions()
    {
        Vector2 newPos = GetPosition();
        Vector2 theVec;
        m_collFlags = eCollFlags.NONE;
        if (IsColliding(GetPosition()))
        {
            theVec = GetPosition();
            theVec.y = m_prevPos.y;
            if (!IsColliding(theVec))
            {
                newPos.y = m_prevPos.y;
                m_collFlags |= (m_prevPos.y > GetPosition().y ? eCollFlags.DOWN : eCollFlags.UP);
            }
            else
            {
                theVec = GetPosition();
                theVec.x = m_prevPos.x;
                if (!IsColliding(theVec))
                {
                    newPos.x = m_prevPos.x;
                    m_collFlags |= (m_prevPos.x > GetPosition().x ? eCollFlags.LEFT : eCollFlags.RIGHT);
                }
                else
                {
                    newPos = m_prevPos;
                    m_collFlags |= (m_prevPos.y > GetPosition().y ? eCollFlags.DOWN : eCollFlags.UP);
                    m_collFlags |= (m_prevPos.x > GetPosition().x ? eCollFlags.LEFT : eCollFlags.RIGHT);
                }
            }
            SetPosition(newPos, true);
        }
        SetPosition(newPos, true);
        m_prevPos = GetPosition();
    }

    /// <summary>
    /// Samples a 6×6 grid across CollRect, steps of 0.056 in x and 0.024 in y, and reports a
    /// collision if any sample lands on a Block tile. Returns false when the world map or its
    /// current tile map is missing.
    /// </summary>
    bool IsColliding(Vector2 vPos)
    {
        Map map = Kernel<WorldManager>.Instance().map;
        if (map == null || map.CurrentTileMap == null)
        {
            return false;
        }
        Vector3 v3 = Vector3.zero;
        for (int i = 0; i < 6; ++i)
        {
            for (int j = 0; j < 6; ++j)
            {
                v3.x = vPos.x + Mathf.Lerp(CollRect.x, CollRect.x+CollRect.width, i / 5.0f);
                v3.y = vPos.y + Mathf.Lerp(CollRect.y, CollRect.y+CollRect.height, j / 5.0f);
                XY xy = MapHelper.GetXYByPos(v3);
                if (CurrentMap.GetCollisionByXY(xy) == eMapCollisionType.Block)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Package
    /// </summary>
    public Package GetPackage
    {
        // Created on first access, as are the team, currency, task and formation accessors below.
        get
        {
            if (m_package == null)
            {
                m_package = new Package();
            }
            return m_package;
        }
    }

    public TeamLogic GetTeamLogic
    {
        get {
            if (m_TeamLogic == null) {
                m_TeamLogic = new TeamLogic();
            }
            return m_TeamLogic;
        }
    }

    /// <summary>
    /// CurrencyLogic
    /// </summary>
    public CurrencyLogic GetCurrency
    {
        get
        {
            if (m_CurrencyLogic == null)
            {
                m_CurrencyLogic = new CurrencyLogic();
            }
            return m_CurrencyLogic;
        }
    }

    /// <summary>
    /// Task
    /// </summary>
    public Task GetTask
    {
        get {
            if (m_Task == null) {
                m_Task = new Task();
            }
            return m_Task;
        }
    }

    /// <summary>
    /// 武将阵形
    /// </summary>
    public FormationLogic GetFormation
    {
        get
        {
            if (m_FormationLogic == null)
            {
                m_FormationLogic = new FormationLogic(FormationLogic.MaxSlot, instanceId);
            }
            return m_FormationLogic;
        }
    }

    /// <summary>
    /// Returns false only for a condition that is not met: PreWar needs the war id in the passed
    /// set, RenownLv needs level ≥ value (value 10 at level 9 fails), and Misson needs the mission
    /// in the task's Complete collection. None passes. An unknown type or a null condition logs and
    /// fails.
    /// </summary>
    public bool CheckWarOpenConditionReached(UFramework.CFG_War.OpenCondition condition) {
        if (condition != null) {
            switch (condition.eType) {
            case WarOpenType.None:
                // 按道理说是不应该走到这里的
                break;
            case WarOpenType.PreWar:
                if (_passedWarSet != null && !_passedWarSet.Contains((uint)condition.value)) {
                    return false;
                }
                break;
            case WarOpenType.RenownLv:
                if (m_MasterLevel < condition.value) {
                    return false;
                }
                break;
            case WarOpenType.Misson:
                if (!GetTask.Complete.Contains(condition.value)) {
                    return false;
                }
                break;
            default:
                MyDebug.LogError(string.Format("开启条件的开启类型枚举值[{0}]填写有误!", condition.openType));
                return false;
            }
        } else {
            MyDebug.LogError("检测主角关卡开启条件时传入的关卡开启条件引用不能为空!");
            return false;
        }

        // 按道理说如果走到这里, 那么关卡应该可以开启
        return true;
    }

    /// <summary>
    /// A war counts as passed only if its id is in the passed set, compared as uint.
    /// </summary>
    public bool CheckWarPassed(int warTId) {
        if (_passedWarSet != null && _passedWarSet.Contains((uint)warTId)) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// All conditions must hold. An empty condition list means the war is open.
    /// </summary>
    public bool CheckWarOpened(UFramework.CFG_War warCfg) {
        if (warCfg == null) {
            MyDebug.LogError("检查Master是否开启某个关卡的时候. 不能传入空的关卡配置引用");
            return false;
        }

        for (int i = 0; i < warCfg.OpenConditionList.Count; i++) {
            UFramework.CFG_War.OpenCondition condition = warCfg.OpenConditionList[i];

            if (!CheckWarOpenConditionReached(condition)) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// An id with no war config logs and reports the war as not open.
    /// </summary>
    public bool CheckWarOpened(int warTId) {
        UFramework.CFG_War warCfg = Kernel<ConfigLoaderManager>.Instance().GetWarConfig(warTId);
        if (warCfg == null) {
            MyDebug.LogError(string.Format("检查Master是否开启某个关卡的时候. 未在关卡配置中找到需要检查的配置ID[{0}]", warTId));
            return false;
        }

        return CheckWarOpened(warCfg);
    }

    /// <summary>
    /// Only the Flags property is applied, through SetHeroState. Other properties are ignored.
    /// </summary>
    public void SyncRoleProps(Dictionary<eRoleProps, int> props) {
        foreach (KeyValuePair<eRoleProps, int> pair in props) {
            eRoleProps prop = pair.Key;
            int value = pair.Value;

            switch (prop) {
            case eRoleProps.Flags:
                SetHeroState(value);
                break;
            default:
                break;
            }
        }
    }

    /// <summary>
    /// PhyAction is raised only when the whole-second part changes, for example 5.01 to 4.98 but
    /// not 5.9 to 5.8. Casting truncates toward zero, so 0.3 to -0.01 raises nothing.
    /// </summary>
    public float SetPhyTime
    {
        get
        {
            return PhyTime;
        }
        set
        {
            if ((int)PhyTime != (int)value)
            {
                PhyTime = value;
                if (PhyAction != null)
                {
                    PhyAction();
                }
            }
            else
                PhyTime = value;
        }
    }

    public Action PhyAction;
    private float PhyTime;

    /// <summary>
    /// The level-changed flag is computed before overwriting, and the new level is also reported to
    /// TapDB.
    /// </summary>
    public void SetRenown(int level, int exp)
    {
        bool lvChange = m_MasterLevel != level;
        m_MasterLevel = level;
        TapDB.setLevel(level);
        m_RenownExp = exp;
        if (OnRenownChange != null)
        {
            OnRenownChange(lvChange);
        }
    }

    /// <summary>
    /// Only experience changes here, so listeners always get false.
    /// </summary>
    public void SetRenownExp(int exp)
    {
        m_RenownExp = exp;
        if (OnRenownChange != null) {
            OnRenownChange(false);
        }
    }

    /// <summary>
    /// Destination marker created once by CreatMousePoint. It persists across scene loads until
    /// Uninitialize destroys it.
    /// </summary>
    MousePoint mMouse;
    void CreatMousePoint()
    {
        if (mMouse != null)
        {
            return;
        }
        GameObject mPointRes = new GameObject("Point");
        GameObject.DontDestroyOnLoad(mPointRes);
        mMouse = mPointRes.AddComponent<MousePoint>();
    }


    #region 新寻路

    /// <summary>
    /// Picks the tracking target while the mission exists and is incomplete, and the finish target
    /// otherwise. It then asks TaskGuide for the next gate from the current map. A result of 0
    /// means the target is on this map, so the master walks to the mission coordinates. -1 means no
    /// route and clears the mission id. Any other value is a gate id: the master walks to its
    /// position and the id is stored in AutoGate.
    /// </summary>
    public void AutoPathfinding(int TaskTargetId)
    {
        AutoGate = 0;
        CFG_Mission missionConfig = Kernel<ConfigLoaderManager>.Instance().GetMissionConfig(TaskTargetId);
        int nexit = 0;
        if (Map.master.GetTask.GetMission(TaskTargetId) != null && !Map.master.GetTask.GetMission(TaskTargetId).IsComplete)
        {
            nexit= TaskGuide.GetNextGateId(Kernel<WorldManager>.Instance().map.mapConfig.MapID,missionConfig.TrackingId);
        }
        else
        {
            nexit= TaskGuide.GetNextGateId(Kernel<WorldManager>.Instance().map.mapConfig.MapID, missionConfig.FinishTrackingId);
        }
        switch (nexit)
        {
            case 0:
                if (Map.master.GetTask.GetMission(TaskTargetId) != null && !Map.master.GetTask.GetMission(TaskTargetId).IsComplete)
                {
                    IsAutoMissonId = TaskTargetId;
                    Map.master.StartTouchMove(new Vector2(missionConfig.TrackingX, missionConfig.TrackingY));
                }
                else
                {
                    IsAutoMissonId = TaskTargetId;
                    Map.master.StartTouchMove(new Vector2(missionConfig.FinishTrackingX, missionConfig.FinishTrackingY));
                }
                break;
            case -1:
                IsAutoMissonId = 0;
                break;
            default:
                CFG_TransferGate config = Kernel<ConfigLoaderManager>.Instance().GetTransfergateConfig(nexit);
                Map.master.StartTouchMove(config.GatePos);
                IsAutoMissonId = TaskTargetId;
                AutoGate = nexit;
                break;
            
        }
    }


    /// <summary>
    /// Clears both auto-path ids and stops any move, telling the server.
    /// </summary>
    public void StopAutoPathfinding()
    {
        IsAutoMissonId = 0;
        AutoGate = 0;
        StopActiveMove();
    }

    /// <summary>
    /// Clears only the gate, keeping IsAutoMissonId so pathfinding can continue toward the mission.
    /// </summary>
    public void Transmission()
    {
        AutoGate = 0;
    }

    #endregion

    /// <summary>
    /// 到达目的地
    /// </summary>
    public void AutoPathToArrive()
    {
        // Runs through ArriveAction once a touch path empties. Both move kinds are already off by
        // then, so StopActiveMove only hides the marker and sends no packet.
        MyDebug.LogWarning("到达目的地");
        StopAutoPathfinding();
    }

    /// <summary>
    /// Called from Update once per IsPlayTaskComplate request, and forwarded to the master's
    /// sprite.
    /// </summary>
    public void PlayTaskComplate()
    {
        (m_sprite as MasterSprite).PlayTaskComplate();
    }
}
