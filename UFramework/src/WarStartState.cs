/*
 * Runs the local player's turn in a grid battle. Each frame, Update reads mouse or touch input and
 * turns taps, one-second holds and drags on generals into a selected ("expanded") general. The
 * selected general gets drawn move and attack tiles, a route, and fight or cure flags, and the
 * player's choice becomes move, fight or move-and-fight requests sent through mWar. Queued server
 * messages are taken from mWar.MsgPool one per frame, and only while the inner state is None, so
 * camera tweens, UI windows and fight animations hold back both messages and input until their
 * callbacks reset the state. Enter finds or creates the grid and route roots and subscribes to
 * war, fight and network events, and Exit removes those subscriptions. The touched sprite,
 * expanded sprite, attack target and finger path are shared across the handlers, and most actions
 * end in FoldExpandingSprite, which clears the selection, flags, grids and route.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class WarStartState : WarStateBehavior
{
    /// <summary>
    /// World units per second used to turn a distance into a tween time in MoveCameraToPos and
    /// PlayStartCameraAnim; for example, a 15-unit move takes 1.5 s.
    /// </summary>
    private float _cameraSpeed = 10f;

    /// <summary>
    /// The sprite hit by the raycast on the last mouse down, and its General. Both are written only
    /// through SetTouchedGeneralSprite so they stay in step.
    /// </summary>
    private GeneralSprite _touchedGeneralSprite = null;
    private General _touchedGeneral = null;

    /// <summary>
    /// The general whose move and attack field is drawn. Code that reads _curExpandingGeneral
    /// checks _curExpandingGeneralSprite first, so the two must be set and cleared together, as
    /// ExpandGeneralSprite and FoldExpandingSprite do.
    /// </summary>
    private GeneralSprite _curExpandingGeneralSprite = null;
    private General _curExpandingGeneral = null;

    /// <summary>
    /// The tile the current attack would be launched from. NearOrAtk compares it with the general's
    /// entity tile to choose between a plain fight request and a move-and-fight request. Clearing
    /// the target resets it to XY.InvalidValue.
    /// </summary>
    private XY _curAtkXY = XY.InvalidValue;

    /// <summary>
    /// Screen position from the last mouse down or drag frame. Update measures per-frame movement
    /// against it and moves it only after a frame that counts as a drag.
    /// </summary>
    private Vector3 _mousePrevPos;
    /// <summary>
    /// Time of the last mouse down in realtimeSinceStartup seconds. Holding more than 1 s without a
    /// drag sets _mouseHolded.
    /// </summary>
    private float _mouseDownTiming = 0f;
    private bool _mouseDragged;
    private bool _mouseHolded;
    /// <summary>
    /// Tiles the finger has crossed during the current drag, in order. It is cleared on mouse down
    /// and mouse up, extended or cut back in OnDragingMyGeneralSprite, and scanned in OnDragStopped
    /// for a tile to attack from.
    /// </summary>
    private List<XY> _fingerPath = new List<XY>();
    
    /// <summary>
    /// Last non-null or null target given to SetCurAtkTarget. The area-of-effect flags are rebuilt
    /// only when this changes, and a second tap on the same target in NearOrAtk sends the attack.
    /// </summary>
    private General _curAtkTarget = null;
    /// <summary>
    /// The single fight flag and single cure flag are spawned once and then hidden, re-parented and
    /// re-shown. Area-of-effect flags are spawned from WarPool per target and despawned on every
    /// rebuild or clear.
    /// </summary>
    private Transform _fightFlag = null;
    private Transform _cureFlag = null;
    private List<Transform> _aoeFightFlag = new List<Transform>();
    private List<Transform> _aoeCureFlag = new List<Transform>();

    public CameraController _cameraController;
    /// <summary>
    /// UI callbacks for general, PK and cure info panels; every call site in this class checks for
    /// null before invoking.
    /// </summary>
    public Action<General, SlotAttrs> ShowGeneralInfoListener;
    public Action HideGeneralInfoListener;
    public Action<General, SlotAttrs, General, SlotAttrs> ShowPKInfoListener;
    public Action HidePKInfoListener;
    public Action<General, SlotAttrs, General, SlotAttrs> ShowCureInfoListener;
    public Action<ulong, General, General> ShowCureInfoListener2;
    public Action HideCureInfoListener;

    public WarStartState()
    {
    }

    /// <summary>
    /// Keeps _touchedGeneral equal to the sprite's General, or null when the sprite is null.
    /// </summary>
    private void SetTouchedGeneralSprite(GeneralSprite sprite)
    {
        _touchedGeneralSprite = sprite;
        if (sprite != null)
        {
            _touchedGeneral = sprite.GetEntity<General>();
        }
        else
        {
            _touchedGeneral = null;
        }
    }

    /// <summary>
    /// With a null target, hides both flags, despawns all area flags and hides PK and cure info.
    /// Otherwise it places a fight flag (non-medic attacker, target of a different owner) or a cure
    /// flag (medic, target of the same owner) on mainTarget, then rebuilds area flags if the target
    /// changed. skillTemplet is read only when mainTarget is non-null, so callers clearing the
    /// target pass null for it.
    /// </summary>
    public void SetCurAtkTarget(General mainTarget, XY atkXY, UFramework.CFG_Skill skillTemplet)
    {
        if (mainTarget == null)
        {
            // Flags are deactivated rather than despawned so the next target can reuse them; the
            // area lists are emptied so the next rebuild starts clean.
            WarPool mWarPool = Kernel<WarPool>.Instance();
            if (_fightFlag != null) _fightFlag.gameObject.SetActive(false);
            if (_cureFlag != null) _cureFlag.gameObject.SetActive(false);
            for (int i = 0; i < _aoeCureFlag.Count; i++)
            {
                mWarPool.DespawnObj(_aoeCureFlag[i]);
            }
            for (int i = 0; i < _aoeFightFlag.Count; i++)
            {
                mWarPool.DespawnObj(_aoeFightFlag[i]);
            }
            _aoeCureFlag.Clear();
            _aoeFightFlag.Clear();

            if (HidePKInfoListener != null)
            {
                HidePKInfoListener();
            }
            if (HideCureInfoListener != null)
            {
                HideCureInfoListener();
            }
        }
        else
        {
            // The attacker is the expanded general, so a non-null target requires
            // ExpandGeneralSprite to have run first; OnDragingMyGeneralSprite expands the touched
            // sprite before calling here for that reason.
            General atkGeneral = _curExpandingGeneral;
            int atkRangeType = skillTemplet.AttackRangeType;
            int atkRangeValue = skillTemplet.AttackRangeValue;
            bool isCureFlag = false;
            bool isValidTarget = false;
            // A target that fits neither rule (for example a medic pointing at an enemy) gets no
            // main flag and leaves isValidTarget false, which also skips the area search below.
            if (atkGeneral.GetJob() != eGeneralJobType.EmEGeneralJobTypeMedic && mainTarget.HeroInstanceId != atkGeneral.HeroInstanceId)
            {
                isValidTarget = true;
                if (HideGeneralInfoListener != null)
                {
                    HideGeneralInfoListener();
                }
                if (_fightFlag == null)
                {
                    // First use spawns the flag under the target's parent; later calls re-parent
                    // the existing flag and reactivate it, because the null-target path only
                    // deactivates it.
                    _fightFlag = Kernel<WarPool>.Instance().SpawnFightFlag(mainTarget.GetTransform().parent);
                    
                }
                else
                {
                    _fightFlag.SetParent(mainTarget.GetTransform().parent);
                    _fightFlag.gameObject.SetActive(true);
                }

                if (_fightFlag != null)
                {
                    // Placed 0.7 units above the target in the parent's local space, the same
                    // offset used for the cure flag and area flags.
                    _fightFlag.transform.localPosition = mainTarget.GetTransform().localPosition + new Vector3(0, 0.7f, 0);
                    
                }

                if (ShowPKInfoListener != null)
                {
                    // The attacker's panel uses the attributes of atkXY, the tile it will attack
                    // from, which can differ from its current tile when a move comes first; the
                    // target uses its current tile.
                    SlotAttrs tileAttr = new SlotAttrs();
                    Kernel<WorldManager>.Instance().war.GetTileAttr(atkXY, ref tileAttr);
                    ShowPKInfoListener(atkGeneral, tileAttr, mainTarget, mainTarget.GetCurentTileAttr());
                }
            }
            else if (atkGeneral.GetJob() == eGeneralJobType.EmEGeneralJobTypeMedic && mainTarget.HeroInstanceId == atkGeneral.HeroInstanceId)
            {
                isCureFlag = true;
                isValidTarget = true;
                if (HideGeneralInfoListener != null)
                {
                    HideGeneralInfoListener();
                }
                if (_cureFlag == null)
                {
                    _cureFlag = Kernel<WarPool>.Instance().SpawnCureFlag(mainTarget.GetTransform().parent);
                }
                else
                {
                    _cureFlag.SetParent(mainTarget.GetTransform().parent);
                    _cureFlag.gameObject.SetActive(true);
                }

                if (_cureFlag != null)
                {
                    _cureFlag.transform.localPosition = mainTarget.GetTransform().localPosition + new Vector3(0, 0.7f, 0);

                }

                if (ShowCureInfoListener != null)
                {
                    SlotAttrs tileAttr = new SlotAttrs();
                    Kernel<WorldManager>.Instance().war.GetTileAttr(atkXY, ref tileAttr);
                    ShowCureInfoListener(atkGeneral, tileAttr, mainTarget, mainTarget.GetCurentTileAttr());
                }
            }

            // Area flags depend only on the target: choosing the same target from another tile
            // keeps the old area flags.
            if (_curAtkTarget != mainTarget)
            {
                WarPool mWarPool = Kernel<WarPool>.Instance();
                for (int i = 0; i < _aoeCureFlag.Count; i++)
                {
                    mWarPool.DespawnObj(_aoeCureFlag[i]);
                }
                for (int i = 0; i < _aoeFightFlag.Count; i++)
                {
                    mWarPool.DespawnObj(_aoeFightFlag[i]);
                }
                _aoeCureFlag.Clear();
                _aoeFightFlag.Clear();

                // Area flags go into the list matching the flag kind, so the despawn loops above
                // find them on the next rebuild or clear.
                List<Transform> curAOEFlag = isCureFlag ? _aoeCureFlag : _aoeFightFlag;
                List<Transform> extraEnemys = new List<Transform>();

                War war = Kernel<WorldManager>.Instance().war;

                XY fixedMainTargetXY = mainTarget.GetXY();
                // A range type of 0, or a target that is not valid, leaves extraEnemys empty and
                // only the main flag shows.
                if (isValidTarget && atkRangeType != 0)
                {
                    // Manhattan distance from the attack tile to the main target; for example,
                    // attacking from (3,3) at (3,4) gives 1.
                    int mainTargetDis = Mathf.Abs(fixedMainTargetXY.X - atkXY.X) + Mathf.Abs(fixedMainTargetXY.Y - atkXY.Y);
                    XY mainTargetNorDir = XY.GetNormalDirection(atkXY, fixedMainTargetXY);
                    foreach (General general in war.GetEntities<General>())
                    {
                        // Only generals that share the main target's HeroInstanceId and are not
                        // the main target itself are candidates for area flags.
                        if (!(general.HeroInstanceId == mainTarget.HeroInstanceId && general.instanceId != mainTarget.instanceId))
                            continue;

                        XY generalXY = general.GetXY();
                        int generalDis = Mathf.Abs(generalXY.X - atkXY.X) + Mathf.Abs(generalXY.Y - atkXY.Y);
                        XY generalNorDir = XY.GetNormalDirection(atkXY, generalXY);
                        switch ((eAttackRangeType)atkRangeType)
                        {
                            // Around: nothing is added when the main target is within 1 tile of
                            // the attack tile. Otherwise any candidate within 2 × range value of
                            // the attack tile is added; with value 1 that is every candidate at
                            // distance 2 or less.
                            case eAttackRangeType.Around:
                                if (mainTargetDis < 2)
                                    continue;
                                int aroundExtraMaxDis = atkRangeValue * 2;
                                if (generalDis <= aroundExtraMaxDis)
                                    extraEnemys.Add(general.GetTransform());
                                break;
                            // Line: the main target must be adjacent. When it is above or below
                            // the attacker (same X), candidates on its row are added; when it is
                            // beside the attacker (same Y), candidates on its column are added.
                            // For example, attacker (3,3), target (3,4), value 2 adds (2,4) and
                            // (4,4) (distance 2) but not (1,4) (distance 3).
                            case eAttackRangeType.Line:
                                //main target离攻击者太远,没有其他实体可以被波及
                                if (mainTargetDis > 1 || generalDis > atkRangeValue)
                                    continue;
                                if (fixedMainTargetXY.X == atkXY.X && generalXY.Y == fixedMainTargetXY.Y)
                                    extraEnemys.Add(general.GetTransform());
                                else if (fixedMainTargetXY.Y == atkXY.Y && generalXY.X == fixedMainTargetXY.X)
                                    extraEnemys.Add(general.GetTransform());
                                break;
                            // Beeline: the main target must be adjacent, and a candidate counts
                            // when it lies in the same direction from the attack tile and farther
                            // than the target. For example, attacker (3,3), target (3,4), value 3
                            // adds (3,5) and (3,6).
                            case eAttackRangeType.Beeline:
                                //main target离攻击者太远,没有其他实体可以被波及
                                if (mainTargetDis > 1 || generalDis > atkRangeValue)
                                    continue;
                                if (generalNorDir == mainTargetNorDir && generalDis > mainTargetDis)
                                    extraEnemys.Add(general.GetTransform());
                                break;
                        }
                    }
                }

                // Each extra target gets a flag of the same kind as the main flag, spawned under
                // that target's parent and raised by the same 0.7 offset.
                for (int i = 0; i < extraEnemys.Count; i++)
                {
                    Transform root = extraEnemys[i].parent;
                    Transform extra = isCureFlag ? mWarPool.SpawnCureFlag(root) : mWarPool.SpawnFightFlag(root);

                    curAOEFlag.Add(extra);
                    if (extra != null)
                    {
                        extra.localPosition = extraEnemys[i].localPosition + new Vector3(0, 0.7f, 0);
                        extra.gameObject.SetActive(true);
                    }
                }
            }
        }


        // Both the clearing path and the target path end here, so clearing also resets _curAtkXY
        // to XY.InvalidValue.
        _curAtkTarget = mainTarget;
        _curAtkXY = atkXY;
    }
    
    /// <summary>
    /// Parent for move, attack, enemy, friend, cure and danger grids; found or created in Enter.
    /// </summary>
    public GameObject gridSpriteRoot
    {
        get; private set;
    }

    /// <summary>
    /// Parent for route pieces drawn by DrawRoute; found or created in Enter.
    /// </summary>
    public GameObject routeSpriteRoot
    {
        get; private set;
    }
   
    /// <summary>
    /// Marks the local player's generals as done for the round whenever another player is
    /// operating, and clears the flag on every other general. This keeps them from being dragged or
    /// held on an opponent's turn.
    /// </summary>
    public void ReadyToOperate()
    {
        War war = Kernel<WorldManager>.Instance().war;
        List<General> genenals = war.GetEntities<General>();
        for (int i = 0; i < genenals.Count; i++)
        {
            var spr = genenals[i];
            if (spr == null)
                continue;
            if (spr.HeroInstanceId != war.CurOperatorInsId && Map.master.instanceId == spr.HeroInstanceId)
            {
                spr.CommpletedThisRound = true;
            }
            else
            {
                spr.CommpletedThisRound = false;
            }
        }
    }

    /// <summary>
    /// Returns at once when nothing is expanded. Otherwise it clears the attack target and flags,
    /// forgets the expanded general, and despawns field grids and route pieces.
    /// </summary>
    void FoldExpandingSprite()
    {
        if (_curExpandingGeneralSprite == null)
            return;
        SetCurAtkTarget(null, XY.InvalidValue, null);

        _curExpandingGeneralSprite = null;
        _curExpandingGeneral = null;
        ClearMoveAndAtkFieldGrid();
        ClearRoute();
        if (HideGeneralInfoListener != null)
            HideGeneralInfoListener();
    }

    /// <summary>
    /// Tapping or dragging the already expanded sprite returns early, so drag frames do not
    /// recompute the field. A different sprite folds the previous one before its own field is
    /// calculated and drawn.
    /// </summary>
    void ExpandGeneralSprite(GeneralSprite spr)
    {
        if (_curExpandingGeneralSprite == spr)
            return;

        FoldExpandingSprite();

        _curExpandingGeneralSprite = spr;
        _curExpandingGeneral = spr.GetEntity<General>();

        War war = Kernel<WorldManager>.Instance().war;
        // CalcMoveAndAtkField is called before drawing, because DrawGeneralMoveAndAtkFieldGrid
        // reads the general's PassableGridXYs and AtkGridXYs.
        war.CalcMoveAndAtkField(_curExpandingGeneral);
        DrawGeneralMoveAndAtkFieldGrid(_curExpandingGeneral);

        CameraFollowEntity(_curExpandingGeneral);

        if (ShowGeneralInfoListener != null)
            ShowGeneralInfoListener(_touchedGeneral, _touchedGeneral.GetCurentTileAttr());
    }

    /// <summary>
    /// 点击敌方所在的位置,并且处于攻击范围内
    /// </summary>
    void NearOrAtk(General tarGeneral)
    {
        // Works in two taps. The first tap on a target inside the attack field selects it, and if
        // the sprite's tile is out of range, moves the sprite to the best attack tile and draws
        // the route. A second tap on the same target sends the request and folds. Targets outside
        // the attack field do nothing.
        War war = Kernel<WorldManager>.Instance().war;
        Vector2 clickPos = tarGeneral.GetPosition();
        XY curXY = _curExpandingGeneral.GetXY();
        Vector2 curPos = _curExpandingGeneral.GetPosition();
        if (war.CheckInAtkField(_curExpandingGeneral, clickPos))
        {
            if (_curAtkTarget != tarGeneral)
            {
                // Uses the sprite's position rather than the entity's, because the sprite can sit
                // on a tile the player moved it to locally before any move was confirmed.
                XY curXY1 = MapHelper.GetXYByPos(_curExpandingGeneralSprite.GetPosition());
                XY tarXY = MapHelper.GetXYByPos(clickPos);
                XY minusXY = curXY1 - tarXY;
                // Manhattan distance to the target. For example, MinAtkDis 1, MaxAtkDis 1 and a
                // target 2 tiles away fails the range test, so a better tile is searched for.
                int curMHDis = Mathf.Abs(minusXY.X) + Mathf.Abs(minusXY.Y);
                int minAtkDis = _curExpandingGeneral.GetConf().MinAtkDis;
                int maxAtkDis = _curExpandingGeneral.GetConf().MaxAtkDis;
                // 若当前位置无法攻击到目标
                if (curMHDis > maxAtkDis || curMHDis < minAtkDis)
                {
                    Vector2 bestPos;
                    if (war.FindBestPosToAtk(_curExpandingGeneral, curPos, clickPos, out bestPos))
                    {
                        ClearRoute();
                        // The route is found with the TwoMoveAbility computed from the general's
                        // combat attributes on its current tile, the same move value used by the
                        // other FindPath calls in this class.
                        List<XY> passableRoute = war.FindPath(curPos, bestPos, _curExpandingGeneral.ComputingCombatAttributes(_curExpandingGeneral.GetCurentTileAttr()).TwoMoveAbility);
                        if (passableRoute != null && passableRoute.Count > 0)
                            DrawRoute(passableRoute);

                        XY newXY = MapHelper.GetXYByPos(bestPos);
                        if (curXY1 != newXY)
                        {
                            // The Move state stops Update from handling input and messages until
                            // MoveToPos's callback returns the state to None.
                            SwitchState(InnerState.Move);
                            _curExpandingGeneralSprite.MoveToPos(bestPos, delegate () { SwitchState(InnerState.None); });
                        }
                        SetCurAtkTarget(tarGeneral, newXY, _curExpandingGeneral.CurrentActiveSkill.Template);
                    }
                }
                else
                {
                    SetCurAtkTarget(tarGeneral, curXY1, _curExpandingGeneral.CurrentActiveSkill.Template);
                }
            }
            else
            {
                // In the guide war, an attack goes out only while the guide state is 0, or while
                // it is 2 and the target is the guide's designated general; otherwise the tap only
                // folds.
                if (war.WarTemplet.WarID != Guidance.GUID_WAR_TID || WindowNewcomerBattle.sGuideState == 0 ||
                    (WindowNewcomerBattle.sGuideState == 2 && tarGeneral.GetConf().ID == Guidance.ATK_GUID_TARGET_GENERAL_TID))
                {
                    //! 先移动再发攻击请求,就算攻击取消也会导致与服务端状态不一致,暂时想不到好的解决方案.因此设计上必须保证一笔原子性请求
                    if (_curAtkXY != curXY)
                    {
                        // _curAtkXY was set on the first tap. Comparing it with the entity's tile,
                        // not the sprite's, picks one combined move-and-fight request whenever the
                        // attack needs a move.
                        mWar.SendWarMoveAndFightReq((uint)war.CurRound, _curExpandingGeneral.instanceId, (uint)_curAtkXY.X, (uint)_curAtkXY.Y, tarGeneral.instanceId, _curExpandingGeneral.CurrentActiveSkillTID);
                    }
                    else
                    {
                        mWar.SendWarFightReq((uint)war.CurRound, _curExpandingGeneral.instanceId, tarGeneral.instanceId, _curExpandingGeneral.CurrentActiveSkillTID);
                    }
                }
                // Folding also clears the target, so a third tap starts the selection again.
                FoldExpandingSprite();
            }
        }
    }

    /// <summary>
    /// 点击的武将是自己的武将
    /// </summary>
    void OnClickedMyGeneral()
    {
        // Four cases: nothing expanded, so expand this general. Tapping the expanded general again
        // confirms a pending local move. A medic expanded and tapping an ally tries to cure it.
        // Any other own general snaps the expanded sprite back and folds.
        War war = Kernel<WorldManager>.Instance().war;
        // 若当前没有扩展的武将,则弹出武将投射出的格子
        if (_curExpandingGeneralSprite == null)
        {
            ExpandGeneralSprite(this._touchedGeneralSprite);
        }
        // 若点击的目标是已经弹出格子的武将
        else if (_curExpandingGeneralSprite == _touchedGeneralSprite)
        {
            Vector2 curPos = _curExpandingGeneralSprite.GetPosition();
            XY curPos2XY = MapHelper.GetXYByPos(curPos);

            // A sprite away from its entity position was moved locally by OnClickedEmptyField. The
            // move request is sent only if that tile can be landed on; otherwise the sprite snaps
            // back to its entity.
            if (curPos != _curExpandingGeneral.GetPosition())
            {
                if (war.WarTemplet.WarID != Guidance.GUID_WAR_TID || WindowNewcomerBattle.sGuideState == 0)
                {
                    if (war.CanLandToTile(_curExpandingGeneral, curPos2XY))
                    {
                        mWar.SendWarMoveReq((uint)war.CurRound, _curExpandingGeneral.instanceId, (uint)curPos2XY.X, (uint)curPos2XY.Y);
                    }
                    else
                    {
                        _curExpandingGeneralSprite.SyncEntityPosition();
                    }
                }
                else
                {
                    // In the guide's move step, any other tile snaps the sprite back instead of
                    // being sent.
                    if (WindowNewcomerBattle.sGuideState == 1 && curPos2XY == new XY(5, 4)) // 移动教学需指定坐标
                    {
                        mWar.SendWarMoveReq((uint)war.CurRound, _curExpandingGeneral.instanceId, (uint)curPos2XY.X, (uint)curPos2XY.Y);
                    }
                    else
                    {
                        _curExpandingGeneralSprite.SyncEntityPosition();
                    }
                }
            }

            FoldExpandingSprite();
        }
        // 若点击了另外的已方武将
        else if (_curExpandingGeneral.HeroInstanceId == _touchedGeneral.HeroInstanceId
              && _curExpandingGeneral.GetJob() == eGeneralJobType.EmEGeneralJobTypeMedic)
        {
            // Only a medic tapping a general with the same owner reaches NearOrAtk from here; the
            // cure path there uses the same range and flag logic as an attack.
            NearOrAtk(_touchedGeneral);
        }
        else
        {
            // A non-medic tapping another own general, or a medic tapping an enemy, leaves no
            // action: the sprite returns to its entity position and the selection closes.
            _curExpandingGeneralSprite.SyncEntityPosition();
            FoldExpandingSprite();
        }
    }

    /// <summary>
    /// 点击的武将是敌方武将
    /// </summary>
    void OnClickedEnemyGeneral()
    {
        // With nothing expanded, the enemy itself is expanded so its ranges show. Tapping the same
        // sprite again, or any enemy while a non-local general is expanded, folds. A non-medic
        // local general attacks through NearOrAtk, and an expanded medic ignores the tap.
        War war = Kernel<WorldManager>.Instance().war;
        // 若当前没有扩展的武将,则弹出武将投射出的格子
        if (_curExpandingGeneralSprite == null)
        {
            ExpandGeneralSprite(this._touchedGeneralSprite);
        }
        // 若点击的目标是已经弹出格子的武将
        else if (_curExpandingGeneralSprite == _touchedGeneralSprite || _curExpandingGeneral.HeroInstanceId != Map.master.instanceId)
        {
            FoldExpandingSprite();
        }
        else if (_curExpandingGeneral.GetJob() != eGeneralJobType.EmEGeneralJobTypeMedic)
        {
            NearOrAtk(_touchedGeneral);
        }
    }

    /// <summary>
    /// 点击空白场地
    /// </summary>
    void OnClickedEmptyField()
    {
        // The target is cleared first in every case, so tapping empty ground drops any selected
        // attack target.
        War war = Kernel<WorldManager>.Instance().war;
        // 如果点击了空白格子
        SetCurAtkTarget(null, XY.InvalidValue, null);

        // For a local general, a landable tile only moves the sprite and draws the route; the move
        // request is sent later, when the player taps the general again in OnClickedMyGeneral.
        if (_curExpandingGeneralSprite != null && _curExpandingGeneral.HeroInstanceId == Map.master.instanceId)
        {
            // The tile is taken again from Input.mousePosition through the main camera, the same
            // conversion Update uses.
            Vector3 WorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            XY selectedXY = MapHelper.GetXYByPos(WorldPos);
            if (!war.CanLandToTile(_curExpandingGeneral, selectedXY))
            {
                // 如果武将原来不在原位，则让武将回到原位
                if (_curExpandingGeneralSprite.GetPosition() != _curExpandingGeneral.GetPosition())
                {
                    _curExpandingGeneralSprite.SyncEntityPosition();
                }

                FoldExpandingSprite();
            }
            else
            {
                // The sprite is sent to the tile's center position from GetPosByXY, not to the raw
                // click point.
                Vector2 pos = MapHelper.GetPosByXY(selectedXY);

                List<XY> passableRoute = war.FindPath(_curExpandingGeneral.GetPosition(), pos, _curExpandingGeneral.ComputingCombatAttributes(_curExpandingGeneral.GetCurentTileAttr()).TwoMoveAbility);
                ClearRoute();
                DrawRoute(passableRoute);
                SwitchState(InnerState.Move);
                _curExpandingGeneralSprite.MoveToPos(pos, delegate () { SwitchState(InnerState.None); });
            }
        }
        else if (_curExpandingGeneralSprite)
        {
            // Any other expanded general, such as an enemy shown for its range, is simply folded.
            FoldExpandingSprite();
        }
    }

    void OnDragingMyGeneralSprite(Vector3 worldPos)
    {
        // Called on every drag frame of an uncompleted local general. It updates the finger path,
        // puts the sprite under the finger, expands it, replaces the path with the pathfinder's
        // route when their lengths differ, and then picks an attack tile and target flag for any
        // general under the finger.
        War war = Kernel<WorldManager>.Instance().war;

        XY tarXY = MapHelper.GetXYByPos(worldPos);
        bool canLandToTile = war.CanLandToTile(this._touchedGeneral, tarXY);
        // 若已经经过,则回退路径,否则添加路径
        if (_fingerPath.Contains(tarXY))
        {
            for (int i = _fingerPath.Count - 1; i >= 0; i--)
            {
                if (_fingerPath[i] == tarXY)
                    break;
                _fingerPath.RemoveAt(i);
            }
        }
        else if (canLandToTile)
        {
            // When the finger skips tiles, the gap is filled with FindPath from the path's last
            // tile. The first returned entry is skipped because it is taken as that last tile, so
            // it is not added twice.
            if (_fingerPath.Count > 0)
            {
                List<XY> tempPath = war.FindPath(_fingerPath[_fingerPath.Count - 1], tarXY, _touchedGeneral.ComputingCombatAttributes(_touchedGeneral.GetCurentTileAttr()).TwoMoveAbility);

                if (tempPath != null && tempPath.Count > 1)
                {
                    for (int i = 1; i < tempPath.Count; i++)
                        _fingerPath.Add(tempPath[i]);
                }
            }
            else
            {
                // The first landable tile starts the path directly.
                _fingerPath.Add(tarXY);
            }
        }

        // DOKill(true) completes any running tween on the sprite so it cannot move the sprite away
        // from the finger after SetPosition.
        _touchedGeneralSprite.transform.DOKill(true);
        _touchedGeneralSprite.SetPosition(worldPos.x, worldPos.y);
        // The highest sort order draws the dragged sprite above the others; Update's mouse-up
        // branch calls ResetRendererSortOrder.
        _touchedGeneralSprite.SetRendererSortOrder(short.MaxValue);

        ExpandGeneralSprite(_touchedGeneralSprite);

        if (HideGeneralInfoListener != null)
            HideGeneralInfoListener();
        // The pathfinder's route from the entity to the finger replaces the finger path when their
        // step counts differ, so a winding drag is straightened out. After this assignment the two
        // variables can hold the same list.
        List<XY> realPassableRoute = war.FindPath(this._touchedGeneral.GetPosition(), worldPos, _touchedGeneral.ComputingCombatAttributes(_touchedGeneral.GetCurentTileAttr()).TwoMoveAbility);
        ClearRoute();
        if (realPassableRoute != null && realPassableRoute.Count > 0)
        {
            if (_fingerPath.Count != realPassableRoute.Count)
                _fingerPath = realPassableRoute;
        }
        List<XY> passableRoute = this._fingerPath;
        if (war.CheckInAtkField(this._touchedGeneral, worldPos))
        {
            General general = war.GetGeneralByXY(tarXY);
            eGeneralJobType curJobType = this._touchedGeneral.GetJob();
            if (general != null
                && general != this._touchedGeneral
                && !(curJobType == eGeneralJobType.EmEGeneralJobTypeMedic && this._touchedGeneral.HeroInstanceId != general.HeroInstanceId)
                && !(curJobType != eGeneralJobType.EmEGeneralJobTypeMedic && this._touchedGeneral.HeroInstanceId == general.HeroInstanceId))
            {
                int minAtkDis = this._touchedGeneral.GetConf().MinAtkDis;
                int maxAtkDis = this._touchedGeneral.GetConf().MaxAtkDis;

                Vector2 bestPos = this._touchedGeneralSprite.GetPosition();
                XY newXY = XY.InvalidValue;
                bool bFound = false;

                // passableRoute is the same list as _fingerPath, so each RemoveAt below also trims
                // the finger path itself back to the chosen attack tile.
                passableRoute = this._fingerPath;
                // 从已经拖动的轨迹上获得最近的一个位置
                for (int i = this._fingerPath.Count - 1; i >= 0; i--)
                {
                    // Scanning back from the newest tile, the first landable tile whose distance
                    // to the target is within [MinAtkDis, MaxAtkDis] wins. For example, with range
                    // 1–1 and target (4,3), tile (5,2) at distance 2 is removed and (4,2) at
                    // distance 1 is chosen.
                    XY pathXY = this._fingerPath[i];
                    int curMHDis = Mathf.Abs(tarXY.X - pathXY.X) + Mathf.Abs(tarXY.Y - pathXY.Y);
                    if (curMHDis >= minAtkDis && curMHDis <= maxAtkDis && war.CanLandToTile(this._touchedGeneral, pathXY))
                    {
                        newXY.X = pathXY.X;
                        newXY.Y = pathXY.Y;
                        bestPos = MapHelper.GetPosByXY(pathXY.X, pathXY.Y);
                        bFound = true;
                        break;
                    }
                    passableRoute.RemoveAt(i);
                }


                XY curXY = this._touchedGeneral.GetXY();
                Vector2 curPos = this._touchedGeneral.GetPosition();
                // If no tile on the drag fits, FindBestPosToAtk searches from the entity's
                // position and the route is recomputed from its current tile.
                if (!bFound)
                {
                    bFound = war.FindBestPosToAtk(this._touchedGeneral, curPos, general.GetPosition(), out bestPos);
                    if (bFound)
                    {
                        newXY = MapHelper.GetXYByPos(bestPos);
                        passableRoute = war.FindPath(curXY, newXY, _touchedGeneral.ComputingCombatAttributes(_touchedGeneral.GetCurentTileAttr()).TwoMoveAbility);
                    }

                }

                if (bFound)
                {
                    // Attacking from another tile shows the flag only when a route to it exists;
                    // attacking from the current tile needs no route.
                    if (newXY != curXY)
                    {
                        //只有在拥有可移动路径时才能攻击
                        if (passableRoute != null && passableRoute.Count > 0)
                        {
                            SetCurAtkTarget(general, newXY, this._touchedGeneral.CurrentActiveSkill.Template);
                        }
                        else
                        {
                            SetCurAtkTarget(null, XY.InvalidValue, null);
                        }
                    }
                    else
                    {
                        SetCurAtkTarget(general, newXY, this._touchedGeneral.CurrentActiveSkill.Template);
                    }
                    
                }
                else
                {
                    SetCurAtkTarget(null, XY.InvalidValue, null);
                }

            }
            else
            {
                SetCurAtkTarget(null, XY.InvalidValue, null);
            }

        }
        else
        {
            SetCurAtkTarget(null, XY.InvalidValue, null);
        }

        // Drawn after the ClearRoute above, so each drag frame shows only the latest route.
        DrawRoute(passableRoute);
    }

    void OnDragStopped()
    {
        // Runs on mouse-up after a drag. Returns early when no sprite was touched or it is not the
        // local player's; Update has already handled generals done for the round.
        War war = Kernel<WorldManager>.Instance().war;
        if (_touchedGeneralSprite == null || _touchedGeneral.HeroInstanceId != Map.master.instanceId)
            return;
        General curGeneral = this._touchedGeneral;
        Vector3 WorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        XY tarXY = MapHelper.GetXYByPos(WorldPos);


        // A landable drop tile means a plain move: the sprite tweens to the tile center and the
        // move request is sent only when the tween finishes, while the Move state blocks other
        // input.
        if (war.CanLandToTile(curGeneral, tarXY))
        {
            if (curGeneral.GetPosition() != _touchedGeneralSprite.GetPosition())
            {
                if (war.WarTemplet.WarID != Guidance.GUID_WAR_TID || WindowNewcomerBattle.sGuideState == 0)
                {
                    Vector2 lastPos = MapHelper.GetPosByXY(tarXY);

                    SwitchState(InnerState.Move);

                    this._touchedGeneralSprite.MoveToPos(lastPos, delegate ()
                    {
                        SwitchState(InnerState.None);
                        mWar.SendWarMoveReq((uint)war.CurRound, curGeneral.instanceId, (uint)tarXY.X, (uint)tarXY.Y);
                    });
                }
                else
                {
                    if (WindowNewcomerBattle.sGuideState == 1 && tarXY == new XY(5, 4)) // 移动教学需指定坐标
                    {
                        Vector2 lastPos = MapHelper.GetPosByXY(tarXY);

                        SwitchState(InnerState.Move);

                        this._touchedGeneralSprite.MoveToPos(lastPos, delegate ()
                        {
                            SwitchState(InnerState.None);
                            mWar.SendWarMoveReq((uint)war.CurRound, curGeneral.instanceId, (uint)tarXY.X, (uint)tarXY.Y);
                        });
                    }
                    else
                    {
                        this._touchedGeneralSprite.SyncEntityPosition();
                    }
                }

            }
            else
            {
                this._touchedGeneralSprite.SyncEntityPosition();
            }
        }
        else
        {
            // A drop on a general the dragged one can act on (an ally for a medic, an enemy
            // otherwise) leads to a fight; any other drop snaps the sprite back.
            General tarGeneral = war.GetGeneralByXY(tarXY);
            if (tarGeneral != null
                && ((curGeneral.GetJob() == eGeneralJobType.EmEGeneralJobTypeMedic && tarGeneral.HeroInstanceId == curGeneral.HeroInstanceId)
                  || (curGeneral.GetJob() != eGeneralJobType.EmEGeneralJobTypeMedic && tarGeneral.HeroInstanceId != curGeneral.HeroInstanceId)))
            {
                int minAtkDis = curGeneral.GetConf().MinAtkDis;
                int maxAtkDis = curGeneral.GetConf().MaxAtkDis;
                MyDebug.Log(string.Format("最近攻击距离[{0}], 最远攻击距离[{1}]", minAtkDis, maxAtkDis));

                // bestPos starts at the entity's position and is replaced by the first fitting
                // finger-path tile or by the FindBestPosToAtk result. Unlike the drag handler,
                // this scan leaves _fingerPath unchanged.
                Vector2 bestPos = curGeneral.GetPosition();
                XY realBestXY = XY.InvalidValue;
                bool ret = false;
                // 从已经拖动的轨迹上获得最近的一个位置
                for (int i = _fingerPath.Count - 1; i >= 0; i--)
                {
                    XY pathXY = _fingerPath[i];
                    int curMHDis = Mathf.Abs(tarXY.X - pathXY.X) + Mathf.Abs(tarXY.Y - pathXY.Y);
                    if (curMHDis >= minAtkDis && curMHDis <= maxAtkDis && war.CanLandToTile(this._touchedGeneral, pathXY))
                    {
                        bestPos = MapHelper.GetPosByXY(pathXY.X, pathXY.Y);
                        realBestXY.X = pathXY.X;
                        realBestXY.Y = pathXY.Y;
                        ret = true;
                        break;
                    }
                }
                MyDebug.Log(string.Format("是否找到[{0}], 最佳攻击位置[{1}]", ret, realBestXY.ToString()));

                if (!ret)
                {
                    ret = war.FindBestPosToAtk(this._touchedGeneral, this._touchedGeneral.GetPosition(), tarGeneral.GetPosition(), out bestPos);
                    MyDebug.Log(string.Format("是否[{0}]重新搜索最佳攻击位置[{1}]", ret, MapHelper.GetXYByPos(bestPos)));
                }

                if (ret)
                {
                    if (war.WarTemplet.WarID != Guidance.GUID_WAR_TID ||
                        WindowNewcomerBattle.sGuideState == 0 ||
                        (WindowNewcomerBattle.sGuideState == 2 && tarGeneral.GetConf().ID == Guidance.ATK_GUID_TARGET_GENERAL_TID))
                    {
                        //! 将攻击位置改为搜索出来的最佳位置, 此时真正的最佳位置会受到移动路径的影响
                        SwitchState(InnerState.Move);

                        // The callback uses the locals curGeneral, tarGeneral and bestPos because
                        // FoldExpandingSprite below runs before the tween ends, and the touched
                        // fields can change on the next mouse down.
                        _touchedGeneralSprite.MoveToPos(bestPos, delegate ()
                        {
                            SwitchState(InnerState.None);
                            XY newXY = MapHelper.GetXYByPos(bestPos);
                            XY curXY = curGeneral.GetXY();

                            // Arriving on a tile other than the entity's sends one move-and-fight
                            // request; staying put sends a fight request only.
                            if (newXY != curXY)
                                mWar.SendWarMoveAndFightReq((uint)war.CurRound, curGeneral.instanceId, (uint)newXY.X, (uint)newXY.Y, tarGeneral.instanceId, curGeneral.CurrentActiveSkillTID);
                            else
                                mWar.SendWarFightReq((uint)war.CurRound, curGeneral.instanceId, tarGeneral.instanceId, curGeneral.CurrentActiveSkillTID);
                        });
                    }
                    else
                    {
                        this._touchedGeneralSprite.SyncEntityPosition();
                    }
                }
                else
                {
                    this._touchedGeneralSprite.SyncEntityPosition();
                }
            }
            else
            {
                this._touchedGeneralSprite.SyncEntityPosition();
            }
        }

        // Runs immediately in every branch, before any MoveToPos callback above fires.
        FoldExpandingSprite();
    }

    void DrawGeneralMoveAndAtkFieldGrid(General general)
    {
        // A null general logs an error and draws nothing.
        if (general == null)
        {
            MyDebug.LogError("绘制武将的移动和进攻区域时,传入的武将引用不能为空!");
            return;
        }

        War war = Kernel<WorldManager>.Instance().war;
        bool gJob = general.GetJob() == eGeneralJobType.EmEGeneralJobTypeMedic;


        // A passable tile is left out of the move grid when it is also an attack tile holding a
        // general the selected one can act on. The second loop draws that tile as an enemy or cure
        // tile instead, so each tile gets one grid.
        foreach (XY xy in general.PassableGridXYs)
        {
            //在显示移动格的同时会显示进攻格,为了取消显示时计算简便,需要剔除
            // 1: 坐标在攻击区域内
            // 2: 有敌对武将
            // 详细说明: 有这些符合条件的会创建进攻格
            if (general.AtkGridXYs.Contains(xy))
            {
                General target = war.GetGeneralByXY(xy);
                // 有一个武将 并且不是自己 
                if (target != null && target != general)
                {
                    // 回复类技能 && 目标是我的 || 攻击类技能 && 目标是敌人
                    if ((gJob == true && target.HeroInstanceId == general.HeroInstanceId) ||
                        (gJob == false && target.HeroInstanceId != general.HeroInstanceId))
                    {
                        continue;
                    }
                }
            }


            Vector2 pos = MapHelper.GetPosByXY(xy);
            Transform grid = Kernel<WarPool>.Instance().SpawnMoveGrid(gridSpriteRoot.transform);

            if (grid != null)
            {
                grid.name = string.Format("Move_{0}_{1}", xy.X, xy.Y);
                grid.localPosition = pos;
            }
        }

        // Attack tiles that are passable and empty already have a move grid, and tiles holding a
        // general the selected one cannot act on get no grid at all.
        foreach (XY xy in general.AtkGridXYs)
        {
            General enemy = war.GetGeneralByXY(xy);

            //首先如果选中的是自己的移动格 || 可移动
            if (general.PassableGridXYs.Contains(xy) && enemy == null)
            {
                continue;
            }
            // 如果的推动范围内有武将,并且是敌对武将 并且正常状态 || 攻击范围内有武将,并且是我的 并且回复状态  就跳过
            if (enemy != null)
            {
                if (gJob && enemy.HeroInstanceId != general.HeroInstanceId)
                {
                    continue;
                }
                else if (!gJob && enemy.HeroInstanceId == general.HeroInstanceId)
                {
                    continue;
                }
            }


            Vector2 pos = MapHelper.GetPosByXY(xy);
            Vector2 bestPosition;
            Transform grid = null;
            // For a non-medic, an enemy it can reach (FindBestPosToAtk succeeds) gets an enemy
            // grid, and every other remaining attack tile gets a plain attack grid. For a medic, a
            // reachable ally gets a cure grid and the rest get friend grids.
            if (general.GetJob() != eGeneralJobType.EmEGeneralJobTypeMedic)
            {
                if (enemy != null && enemy.HeroInstanceId != general.HeroInstanceId &&
                    war.FindBestPosToAtk(general, general.GetPosition(), pos, out bestPosition))
                {
                    grid = Kernel<WarPool>.Instance().SpawnEnemyGrid(gridSpriteRoot.transform);
                    if (grid != null)
                    {
                        grid.name = string.Format("AtkEnemy_{0}_{1}", xy.X, xy.Y);
                    }
                }
                else
                {
                    grid = Kernel<WarPool>.Instance().SpawnAtkGrid(gridSpriteRoot.transform);
                    if (grid != null)
                    {
                        grid.name = string.Format("Atk_{0}_{1}", xy.X, xy.Y);
                    }
                }
            }
            else
            {
                if (enemy != null && enemy.HeroInstanceId == general.HeroInstanceId &&
                    war.FindBestPosToAtk(general, general.GetPosition(), pos, out bestPosition))
                {
                    grid = Kernel<WarPool>.Instance().SpawnCureGrid(gridSpriteRoot.transform);
                    if (grid != null)
                    {
                        grid.name = string.Format("Cure_{0}_{1}", xy.X, xy.Y);
                    }
                }
                else
                {
                    grid = Kernel<WarPool>.Instance().SpawnFriendGrid(gridSpriteRoot.transform);
                    if (grid != null)
                    {
                        grid.name = string.Format("Friend_{0}_{1}", xy.X, xy.Y);
                    }
                }
            }


            if (grid != null)
            {
                grid.localPosition = pos;
            }
        }
    }

    private bool _isShowDangerField = false;
    void DrawAllEnemyDangerField()
    {
        // Does nothing without a WorldManager or war. Otherwise it marks the danger field as
        // shown, despawns the previous danger grids and spawns one grid per tile returned by
        // GetAllEnemyDanagerField.
        WorldManager gameWorld = Kernel<WorldManager>.Instance();

        if (gameWorld == null)
        {
            return;
        }

        War war = gameWorld.war;
        if (war == null)
        {
            return;
        }

        // This flag lets CheckNeedReDrawDangerField redraw the field when a general's attack or
        // move ability changes.
        _isShowDangerField = true;

        if (Kernel<WarPool>.Instance() != null)
        {
            Kernel<WarPool>.Instance().DespawnDangerGrid();
        }

        HashSet<XY> dangerList = war.GetAllEnemyDanagerField();
        foreach (XY xy in dangerList)
        {
            Transform grid = Kernel<WarPool>.Instance().SpawnDangerGrid(gridSpriteRoot.transform);
            if (grid != null)
            {
                grid.name = string.Format("Danger_{0}_{1}", xy.X, xy.Y);
                Vector2 pos = MapHelper.GetPosByXY(xy);
                grid.localPosition = pos;
            }
        }
    }

    public void ClearRoute()
    {
        // Despawns every route piece from WarPool; DrawRoute adds pieces without removing old
        // ones, so callers clear first.
        Kernel<WarPool>.Instance().DespawnAllRouteGrid();
    }

    public void ClearMoveAndAtkFieldGrid()
    {
        // Despawns all five field grid kinds drawn by DrawGeneralMoveAndAtkFieldGrid; danger grids
        // are cleared separately by ClearDangerField.
        WarPool warPool = Kernel<WarPool>.Instance();
        if (warPool != null)
        {
            warPool.DespawnAllMoveGrid();
            warPool.DespawnAllAtkGrid();
            warPool.DespawnAllEnemyGrid();
            warPool.DespawnAllFriendGrid();
            warPool.DespawnAllCureGrid();
        }
    }

    public void ClearDangerField()
    {
        // The shown flag is reset only when the pool exists, in the same check as the despawn.
        if (Kernel<WarPool>.Instance() != null)
        {
            _isShowDangerField = false;
            Kernel<WarPool>.Instance().DespawnDangerGrid();
        }
    }

    void MoveCameraToPos(Vector2 pos2, Action action = null)
    {
        // Without a camera controller nothing happens, including the round animation and action
        // callbacks. Otherwise the CameraAnim state blocks input and messages until the sequence's
        // callback sets None.
        if (_cameraController != null)
        {
            War war = Kernel<WorldManager>.Instance().war;
            CameraFollowEntity(null);
            SwitchState(InnerState.CameraAnim);
            _cameraController.transform.DOKill(true);
            Vector3 pos = new Vector3(pos2.x, pos2.y, _cameraController.transform.position.z);
            var curPos = (Vector2)_cameraController.transform.position;
            var dis = Vector2.Distance(curPos, pos2);
            // Tween time is distance divided by _cameraSpeed; for example, 15 units takes 1.5 s,
            // followed by a 0.3 s pause.
            var time = dis / _cameraSpeed;
            Sequence s = DOTween.Sequence();

            // When the camera's height already matches the map height, no move is queued and the
            // sequence holds only the callback.
            if (_cameraController.GetHeightByCurrentOrthorgSize() != war.CurrentMap.mapHeight)
            {
                s.Append(this._cameraController.transform.DOMove(pos, time));
                s.AppendInterval(0.3f);
            }

            s.AppendCallback(() =>
            {
                SwitchState(InnerState.None);
                if (Kernel<WorldManager>.Instance().war.PlayRoundAnimDelegate != null)
                {
                    Kernel<WorldManager>.Instance().war.PlayRoundAnimDelegate();
                }

                if(action != null)
                {
                    action();
                }
                    
            });
        }
    }

    /// <summary>
    /// Completes and stops any tween running on the camera's transform, so a new camera move or a
    /// drag pan starts from its final position.
    /// </summary>
    void CameraFollowEntity(Entity entity)
    {
        if (_cameraController != null)
        {
            _cameraController.transform.DOKill(true);
        }
    }

    /// <summary>
    /// 绘制当前武将的移动轨迹
    /// </summary>
    /// <param name="list"></param>
    public void DrawRoute(List<XY> list)
    {
        // Each tile gets a start, end, straight or turn piece, rotated from its neighbors. For
        // example, route (2,2),(2,3),(3,3) gives a start at 0°, a turn at 0° (coming from below,
        // leaving toward +X) and an end at −90°.
        if (list == null)
            return;

        War war = Kernel<WorldManager>.Instance().war;

        WarPool.emCommonRes gridType = WarPool.emCommonRes.ROUTE_START;

        WarPool mWarPool = Kernel<WarPool>.Instance();

        for (int i = 0; i < list.Count; i++)
        {
            XY preXY = (i == 0) ? XY.InvalidValue : list[i - 1];
            XY nextXY = (i == list.Count - 1) ? XY.InvalidValue : list[i + 1];
            XY curXY = list[i];
            int angle;
            if (preXY == XY.InvalidValue)
            {
                gridType = WarPool.emCommonRes.ROUTE_START;
                if (nextXY.X == curXY.X)
                {
                    angle = (nextXY.Y < curXY.Y) ? 180 : 0;
                }
                else
                {
                    angle = (nextXY.X > curXY.X) ? -90 : 90;
                }
            }
            else if (nextXY == XY.InvalidValue)
            {
                gridType = WarPool.emCommonRes.ROUTE_END;
                if (preXY.X == curXY.X)
                {
                    angle = (preXY.Y < curXY.Y) ? 0 : 180;
                }
                else
                {
                    angle = (preXY.X < curXY.X) ? -90 : 90;
                }
            }
            else if (preXY.Y == nextXY.Y || preXY.X == nextXY.X)
            {
                // Straight pieces use 90° when both neighbors share a row (horizontal run) and 0°
                // when they share a column.
                gridType = WarPool.emCommonRes.ROUTE_STRAIGHT;
                if (preXY.Y == nextXY.Y)
                {
                    angle = 90;
                }
                else
                {
                    angle = 0;
                }
            }
            else
            {
                //几种情况：
                gridType = WarPool.emCommonRes.ROUTE_TURN;
                // For a turn, the first test tells whether the route enters along the row or along
                // the column; the direction of the exit then picks one of four rotations.
                if (preXY.Y == curXY.Y)
                {
                    if (nextXY.Y < curXY.Y)
                    {
                        angle = (preXY.X < curXY.X) ? -90 : 0;
                    }
                    else
                    {
                        angle = (preXY.X < curXY.X) ? 180 : 90;
                    }

                }
                else
                {
                    if (nextXY.X > curXY.X)
                    {
                        angle = (preXY.Y < curXY.Y) ? 0 : 90;
                    }
                    else
                    {
                        angle = (preXY.Y < curXY.Y) ? -90 : 180;
                    }
                }
            }

            // The pieces are named "x,y,index" under routeSpriteRoot.
            Transform route = mWarPool.SpawnRouteGrid(gridType, routeSpriteRoot.transform);
            if (route != null)
            {
                route.transform.eulerAngles = new Vector3(0, 0, angle);
                route.transform.localPosition = MapHelper.GetPosByXY(curXY);
                route.gameObject.name = string.Format("{0},{1},{2}",curXY.X,curXY.Y,i);
            }
        }
    }

    /// <summary>
    /// 非法操作认输
    /// </summary>
    public void Giveup()
    {
        // Resets everything tied to the current selection: target and flags, camera tween,
        // expanded general, and finally the touched sprite.
        SetCurAtkTarget(null, XY.InvalidValue, null);
        CameraFollowEntity(null);
        FoldExpandingSprite();
        SetTouchedGeneralSprite(null);

    }

    /// <summary>
    /// Pending open of the main war window. Update polls it, subscribes to the danger field show
    /// and hide events once it completes, then nulls it so the subscription happens only once.
    /// </summary>
    private WindowOpenOperation _mainWindowOperate;
    private WindowWarMain _mainWindow;

    void Update()
    {
        if (_mainWindowOperate != null && _mainWindowOperate.IsDone())
        {
            WindowBase window = Kernel<UIManager>.Instance().GetWindow(_mainWindowOperate.WindowName);
            _mainWindow = window as WindowWarMain;

            if (_mainWindow != null)
            {
                _mainWindow.OnDangerFieldDisplayShowed += DrawAllEnemyDangerField;
                _mainWindow.OnDangerFieldDisplayHide += ClearDangerField;
            }

            _mainWindowOperate = null;
        }
        // While a fight flow is running, Update does nothing else: no messages are handled and no
        // input is read.
        if (mWar.CurFightFlow != null)
        {
            return;
        }
        // At most one queued message is handled per frame, and only in state None. A handler that
        // switches state, such as reinforcements or a story window, holds back later messages
        // until its callback restores None.
        if (CurState == InnerState.None && mWar.MsgPool.Count > 0)
        {
            var kvPair = mWar.MsgPool[0];
            mWar.MsgPool.RemoveAt(0);

            NetworkManager NetMgr = Kernel<NetworkManager>.Instance();
            if (NetMgr != null)
            {
                switch (kvPair.Key)
                {
                    case Protocol.NmWarNextRoundRes:
                        mWar.ParseWarNextRoundMsg(kvPair.Value);
                        break;
                    case Protocol.NmWarFightRes:
                        mWar.ParseWarFightResMsg(kvPair.Value);
                        break;
                    case Protocol.NmWarMoveFightRes:
                        mWar.ParseWarMoveAndFightResMsg(kvPair.Value);
                        break;
                    case Protocol.NmWarMoveRes:
                        mWar.ParseWarMoveResMsg(kvPair.Value);
                        break;
                    case Protocol.NmWarIdleRes:
                        mWar.ParseWarGeneralIdleResMsg(kvPair.Value);
                        break;
                    case Protocol.NmFighterAddExpSyn:
                        if (NetMgr.mMessage != null)
                            NetMgr.mMessage.FightChangeExp(kvPair.Value);
                        break;
                    case Protocol.NmFighterLevelupTrySyn:
                        if (NetMgr.mMessage != null)
                            NetMgr.mMessage.FightChangeLevel(kvPair.Value);
                        break;
                    case Protocol.NmFighterDeadSyn:
                        mWar.ParseFighterDeadSyncMsg(kvPair.Value);
                        break;
                    case Protocol.NmWarFightEndSyn:
                        break;
                    // If an end-of-war message is still queued, Update returns for this frame
                    // without sending the free request; the give-up message has already been
                    // removed from the queue.
                    case Protocol.NmWarRoundGiveupRes:
                        for (int i = 0; i < mWar.MsgPool.Count; i++)
                        {
                            if (mWar.MsgPool[i].Key == Protocol.NmWarEndRes)
                                return;
                        }
                        mWar.SendWarCurrentRoundFreeReq((uint)mWar.CurRound);
                        break;
                    case Protocol.NmWarEndRes:
                        mWar.ParseWarEndResMsg(kvPair.Value);
                        // Remaining queued messages are discarded after the war end is handled.
                        mWar.MsgPool.Clear();
                        break;
                    case Protocol.NmMissionReceivedSyn:
                        int checkId =  NetMgr.mMessage.Receive_Syn(kvPair.Value);
                        if(checkId != 0)
                        {
                            // PauseAnim holds messages and input until the story window's close
                            // callback sets None.
                            SwitchState(InnerState.PauseAnim);
                            Kernel<UIManager>.Instance().OpenWindow("WindowStoryTalk", checkId, new Action(delegate ()
                            {
                                SwitchState(InnerState.None);
                            }));
                        }
                        break;
                    case Protocol.NmFormationAddexpSyn:
                        NetMgr.mMessage.Formation_AddExp_War(kvPair.Value);
                        break;
                    case Protocol.NmWarReinforcementFightersSyn:
                        MyDebug.Log("NmWarReinforcement");
                        SwitchState(InnerState.PauseAnim);
                        mWar.ParseReinForcement(kvPair.Value, delegate ()
                        {
                            SwitchState(InnerState.None);
                        });
                        break;
                    case Protocol.NmBuffAddSyn:
                        MyDebug.Log("NmBuffAddSyn");
                        NetMgr.mMessage.AddBuff(kvPair.Value);
                        break;
                    case Protocol.NmBuffDelSyn :
                        NetMgr.mMessage.DelBuff(kvPair.Value);
                        break;
                    case Protocol.NmBuffActiveEffectSyn:
                        MyDebug.Log("NmBuffActiveEffectSyn");
                        NetMgr.mMessage.ActiveEffectBuff(kvPair.Value);
                        break;
                    default:
                        break;
                }
            }
        }
        // 点击相关消息
        if (CurState != InnerState.None)
            return;

        // Input is read only in state None, with fewer or more than two touches, with no pending
        // give-up or next-round wait, and outside auto mode for the AI's turn. The local player
        // must be the current operator, and the pointer must map to a valid map position.
        if (Input.touchCount == 2)
            return;

        if (mWar.IsReqingGiveupThisRound || mWar.IsWaitNextRoundBegin)
            return;

        // In auto mode the AI manager is updated instead of reading input while it is the current
        // operator.
        if (War.IsAutoModel && mWar.MasterAIMgr != null && mWar.CurOperatorInsId == mWar.MasterAIMgr.OperatorHeroInstanceID)
        {
            mWar.MasterAIMgr.Update(Time.deltaTime);
            return;
        }

        if (Map.master == null || mWar.CurOperatorInsId != Map.master.instanceId)
            return;

        Vector3 WorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);


        if (!MapHelper.CheckPosIsValied(mWar.CurrentMap, WorldPos))
            return;

        if (Input.GetMouseButtonDown(0))
        {
            // Mouse down resets the drag and hold tracking and the finger path, then selects a
            // sprite only if the raycast on the "General" layer hits a general that is not a
            // reinforcement and not currently tweening.
            _mousePrevPos = Input.mousePosition;
            _mouseDownTiming = Time.realtimeSinceStartup;
            _mouseDragged = false;
            _mouseHolded = false;
            mWar.FocusTile(WorldPos);
            _fingerPath.Clear();
            SetTouchedGeneralSprite(null);

            RaycastHit2D hit = Physics2D.Raycast(WorldPos, Vector2.zero, 1000f, 1 << LayerMask.NameToLayer("General"));
            if (hit.collider != null)
            {
                GameObject oClicked = hit.collider.gameObject;
                GeneralSprite sprClicked = oClicked.GetComponent<GeneralSprite>();
                if (sprClicked != null)
                {
                    General general = sprClicked.GetEntity<General>();
                    if (general != null && !general.IsReinforcements && !DOTween.IsTweening(sprClicked.transform))
                    {
                        SetTouchedGeneralSprite(sprClicked);
                    }
                }


            }
        }
        else if (Input.GetMouseButton(0))
        {
            // Per-frame movement of 4 pixels or less (squared length 16 or less) counts as
            // standing still, and the frame returns early without moving _mousePrevPos.
            Vector3 moveDir = Input.mousePosition - _mousePrevPos;
            if (moveDir.sqrMagnitude <= Mathf.Pow(4, 2f))
            {
                if (!_mouseDragged)
                {
                    // After more than 1 s still and no drag, an uncompleted local general is
                    // tweened under the finger over 0.5 s and expanded. The Move state set here
                    // blocks input until the tween's OnComplete sets None.
                    if (Time.realtimeSinceStartup - _mouseDownTiming > 1f)
                    {
                        _mouseHolded = true;
                        if (_touchedGeneral != null)
                        {
                            if (!_touchedGeneral.CommpletedThisRound && _touchedGeneral.HeroInstanceId == Map.master.instanceId)
                            {
                                Vector3 posInWorld = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                                _touchedGeneralSprite.transform.DOMove(new Vector3(posInWorld.x, posInWorld.y, _touchedGeneralSprite.transform.position.z), 0.5f).OnComplete(() =>
                                {
                                    SwitchState(InnerState.None);
                                });
                                SwitchState(InnerState.Move);
                                ExpandGeneralSprite(_touchedGeneralSprite);
                                if (HideGeneralInfoListener != null)
                                    HideGeneralInfoListener();
                            }

                        }
                    }
                }
                return;
            }
            // Drag movement is measured in world units between the previous and current pointer
            // positions, so the camera can follow the finger.
            Vector3 prevWorldPos = Camera.main.ScreenToWorldPoint(new Vector2(_mousePrevPos.x, _mousePrevPos.y));
            Vector3 curWorldPos = Camera.main.ScreenToWorldPoint(new Vector2(Input.mousePosition.x, Input.mousePosition.y));


            moveDir = curWorldPos - prevWorldPos;
            _mouseDragged = true;
            mWar.FocusTile(WorldPos);
            if (_touchedGeneralSprite != null)
            {
                // Dragging an uncompleted local general moves the general; dragging anything else,
                // or empty ground, pans the camera against the finger's motion.
                if (!_touchedGeneral.CommpletedThisRound && _touchedGeneral.HeroInstanceId == Map.master.instanceId)
                {
                    OnDragingMyGeneralSprite(WorldPos);
                }
                else
                {
                    Vector3 dir = moveDir.normalized;
                    Camera.main.transform.position -= moveDir;
                }
            }
            else
            {
                Vector3 dir = moveDir.normalized;
                Camera.main.transform.position -= moveDir;
            }
            _mousePrevPos = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Mouse up on a local general restores its sort order first. If it is done for the
            // round, ResetTouchedSprite puts it back and Update returns, leaving _fingerPath to be
            // cleared on the next mouse down.
            if (_touchedGeneralSprite != null)
            {
                if (_touchedGeneral.HeroInstanceId == Map.master.instanceId)
                {
                    _touchedGeneralSprite.ResetRendererSortOrder();
                    if (_touchedGeneral.CommpletedThisRound)
                    {
                        ResetTouchedSprite();
                        return;
                    }
                }
            }
            // A short still press is a tap and goes to the tap handlers. A hold without a drag
            // snaps the sprite back and folds. A drag ends in OnDragStopped.
            if (!_mouseDragged)
            {
                if (!_mouseHolded)
                {
                    if (_touchedGeneralSprite != null)
                    {
                        if (_touchedGeneral.HeroInstanceId == Map.master.instanceId)
                        {
                            // 点击自己的武将
                            OnClickedMyGeneral();
                        }
                        else
                        {
                            OnClickedEnemyGeneral();
                        }
                    }
                    else
                    {
                        OnClickedEmptyField();
                    }
                }
                else
                {
                    if (_touchedGeneralSprite != null)
                        _touchedGeneralSprite.SyncEntityPosition();
                    if (_curExpandingGeneralSprite != null)
                    {
                        FoldExpandingSprite();
                    }
                }

            }
            else
            {
                OnDragStopped();
            }
            // The finger path only matters within one drag, so it is cleared after every release
            // handled here.
            this._fingerPath.Clear();

            // 绘制武器跟随路径
            if (mWar.WarTemplet.WarID == Guidance.GUID_WAR_TID)
            {
                DrawGuideRoute();
            }
        }
    }


    private void ResetTouchedSprite()
    {
        // For a general already done for the round, snaps its sprite back and drops the touched
        // sprite. It folds when that sprite was expanded, and otherwise clears the target, field
        // grids and route directly.
        if (_touchedGeneralSprite != null)
        {
            _touchedGeneralSprite.ResetRendererSortOrder();
            var general = _touchedGeneralSprite.GetEntity<General>();
            if (general != null && general.CommpletedThisRound)
            {
                _touchedGeneralSprite.SyncEntityPosition();
                bool isExpanding = _touchedGeneralSprite == _curExpandingGeneralSprite;
                _touchedGeneralSprite = null;
                if (isExpanding)
                {
                    FoldExpandingSprite();
                }
                else
                {
                    SetCurAtkTarget(null, XY.InvalidValue, null);
                    ClearMoveAndAtkFieldGrid();
                    ClearRoute();
                }
            }
        }
    }

    /// <summary>
    /// Runs when a fight animation ends. It removes the dead general, drops the camera target if it
    /// pointed at it, and marks the attacker done only now, after playback. It then returns to
    /// state None and asks the war to check whether the round can finish.
    /// </summary>
    void FightAnimationOverListener()
    {
        WorldManager worldMgr = Kernel<WorldManager>.Instance();
        War war = worldMgr.war;
        Fight fight = worldMgr.fight;

        if (fight.deadGeneralId != 0)
        {
            worldMgr.war.DeleteEntity(worldMgr.fight.deadGeneralId);
            if (_cameraController != null && _cameraController.Target != null && _cameraController.Target.instanceId == worldMgr.fight.deadGeneralId)
                _cameraController.Target = null;
        }
        if (fight.AttackGeneralId != 0)
        {
            //战斗播放结束后才设置true
            General AttackGeneral = war.GetEntity<General>(fight.AttackGeneralId);
            if(AttackGeneral != null) AttackGeneral.CommpletedThisRound = true;
        }

        SwitchState(InnerState.None);
        war.CheckCanFinishThisRound();
    }

    void WarMoveMsgListener(Entity entity)
    {
        // 若不是自动AI移动人物,则摄像机不进行跟随
        if (entity is General)
        {
            General g = entity as General;
            // Both branches call CameraFollowEntity, with null for the local player's general
            // outside auto mode.
            if (Map.master != null && g.HeroInstanceId == Map.master.instanceId && !War.IsAutoModel)
            {
                CameraFollowEntity(null);
                return;
            }
        }

        CameraFollowEntity(entity);
    }

    IEnumerator PlayChoseAndFightAnim(ulong fighterBId, Action fightAnim)
    {
        // Coroutine: places a selection marker at fighter B's position when it exists, waits 0.7
        // s, runs fightAnim, waits 0.5 s, hides the PK and cure panels and despawns all markers.
        // The waits and fightAnim run even when no entity is found.
        WorldManager worldMgr = Kernel<WorldManager>.Instance();
        if (worldMgr != null)
        {
            War curWar = worldMgr.war;

            Entity im = curWar.GetEntity(fighterBId);
            if (im != null)
            {

                Vector2 curPos = im.GetPosition();
                Transform xz = Kernel<WarPool>.Instance().SpawnChoseMid(null);

                xz.transform.position = curPos;
            }
        }

        yield return new WaitForSeconds(0.7f);

        if (fightAnim != null)
        {
            fightAnim();
        }

        yield return new WaitForSeconds(0.5f);

        if (HidePKInfoListener != null)
        {
            HidePKInfoListener();
        }
        if (HideCureInfoListener != null)
        {
            HideCureInfoListener();
        }
        Kernel<WarPool>.Instance().DespawnAllChoseMid();
    }

    private void LevelChangeListener(ulong entityId, int exp)
    {
        // UIAnim holds messages and input while the experience window is open; its callback
        // returns to None.
        SwitchState(InnerState.UIAnim);
        Kernel<UIManager>.Instance().OpenWindow("WindowGetExp", entityId, exp, new Action(
            delegate ()
            {
                SwitchState(InnerState.None);
            }));

    }

    private void AttrChangeListener(LevelUpChangeAttr attr)
    {
        // Same pattern as LevelChangeListener: the attribute window's close callback returns the
        // state to None.
        SwitchState(InnerState.UIAnim);
        Kernel<UIManager>.Instance().OpenWindow("WindowGeneraAttribute", attr, new Action(delegate ()
        {
            SwitchState(InnerState.None);
        }), 0);
    }

    private void FormationAddExp(ulong Id, List<int> mAddExpList, List<int> mUpLevelList)
    {
        // Each entry of mAddExpList indexes the master's unlocked formations, and their effect
        // names are played in sequence on the general. An upgrade window opens afterward only when
        // mUpLevelList is non-empty, and the state returns to None when everything finishes.
        SwitchState(InnerState.UIAnim);

        List<string> aniList = new List<string>();
        for (int i = 0; i < mAddExpList.Count; i++)
        {
            aniList.Add(Map.master.GetFormation.UnLockList[mAddExpList[i]].UseFormation.Conf.Effect);
        }

        // If the id is not a General, the UIAnim state is released at once so input is not
        // blocked.
        Entity entity = Kernel<WorldManager>.Instance().war.GetEntity(Id);

        if (entity != null && entity is General)
        {
            (entity as General).PlaySpineSequence(aniList, delegate ()
            {
                if (mUpLevelList.Count == 0)
                {
                    SwitchState(InnerState.None);
                }
                else
                {
                    Kernel<UIManager>.Instance().OpenWindow("WindowBattleArrayUpgrade", mUpLevelList, new Action(delegate ()
                    {
                        SwitchState(InnerState.None);
                    }));
                }
            });
        }
        else
        {
            SwitchState(InnerState.None);
        }
    }

    /// <summary>
    /// Redraws the danger field only while it is shown, keeping it current when a general's attack
    /// or move ability changes.
    /// </summary>
    private void CheckNeedReDrawDangerField()
    {
        if (_isShowDangerField)
        {
            DrawAllEnemyDangerField();
        }
    }


    public override void Enter(params object[] args)
    {
        // Existing roots are reused by name, or created when missing. The grid root sits at z −10
        // and the route root at z −100.
        this.gridSpriteRoot = GameObject.Find("GridSpriteRoot");
        if (this.gridSpriteRoot == null)
            this.gridSpriteRoot = new GameObject("GridSpriteRoot");

        this.gridSpriteRoot.transform.localPosition = new Vector3(0, 0, -10);
        this.gridSpriteRoot.transform.localRotation = Quaternion.identity;

        this.routeSpriteRoot = GameObject.Find("RouteSpriteRoot");
        if (this.routeSpriteRoot == null)
            this.routeSpriteRoot = new GameObject("RouteSpriteRoot");

        this.routeSpriteRoot.transform.localPosition = new Vector3(0, 0, -100);
        this.routeSpriteRoot.transform.localRotation = Quaternion.identity;

        _isShowDangerField = false;

        SwitchState(InnerState.None);

        Fight fight = Kernel<WorldManager>.Instance().fight;

        if (fight != null)
        {
            fight.AnimationOver += FightAnimationOverListener;
        }

        // The camera controller is looked up once per entry; MoveCameraToPos and
        // PlayStartCameraAnim do nothing without it.
        _cameraController = FindObjectOfType<CameraController>();
        CameraFollowEntity(null);

        War war = Kernel<WorldManager>.Instance().war;

        war.OnEntityMoved += WarMoveMsgListener;


        //切换等级是战斗的帧同步消息
        Kernel<NetworkManager>.Instance().mMessage.ChangeLevelAction += LevelChangeListener;

        Kernel<NetworkManager>.Instance().mMessage.LevelUpChangeAttrAction += AttrChangeListener;

        Kernel<NetworkManager>.Instance().mMessage.FormationAddExpAction += FormationAddExp;

        // The start camera tour plays when no argument is given or when the first argument is
        // true; the tour ends by switching to round 1.
        if (args.Length == 0 || (bool)args[0])
            PlayStartCameraAnim();

        // _mainWindow is filled in by Update once the main window finishes opening. The guide war
        // opens the newcomer window instead and leaves _mainWindowOperate unset.
        _mainWindow = null;
        // 新手引导
        if (war.WarTemplet.WarID == Guidance.GUID_WAR_TID)
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowNewcomerBattle");
        }
        else
        {
            _mainWindowOperate = Kernel<UIManager>.Instance().OpenWindow("WindowWarMain");
        }


        war.OnGeneralAtkOrMoveAbilityChanged += CheckNeedReDrawDangerField;

        war.SwitchRoundDelegate += SwitchRoundListener;

        List<General> generals = war.GetEntities<General>();
        for (int i = 0; i < generals.Count; ++i)
        {
            if (generals[i] != null)
                generals[i].InitWarSpriteDisplayState();
        }
    }


    /// <summary>
    /// Removes the subscriptions added in Enter and closes the main war window.
    /// </summary>
    public override void Exit()
    {
        War war = Kernel<WorldManager>.Instance().war;
        NetworkManager nMgr = Kernel<NetworkManager>.Instance();

        war.OnEntityMoved -= WarMoveMsgListener;

        nMgr.mMessage.ChangeLevelAction -= LevelChangeListener;
        nMgr.mMessage.LevelUpChangeAttrAction -= AttrChangeListener;

        nMgr.mMessage.FormationAddExpAction -= FormationAddExp;

        if (_mainWindow != null)
        {
            _mainWindow.OnDangerFieldDisplayShowed -= DrawAllEnemyDangerField;
            _mainWindow.OnDangerFieldDisplayHide -= ClearDangerField;
        }

        Kernel<UIManager>.Instance().CloseWindow("WindowWarMain");

        // Unity defers Destroy to the end of the frame, so the cleanup after it still runs.
        UnityEngine.Object.Destroy(this);
        CameraFollowEntity(null);

        if (war != null)
        {
            war.OnGeneralAtkOrMoveAbilityChanged -= CheckNeedReDrawDangerField;

            war.SwitchRoundDelegate -= SwitchRoundListener;
        }

        Fight fight = Kernel<WorldManager>.Instance().fight;

        if (fight != null)
        {
            fight.AnimationOver -= FightAnimationOverListener;
        }
    }

    public void DrawGuideRoute()
    {
        War war = Kernel<WorldManager>.Instance().war;
        // Guide state 1 draws a route from the master's general to the guide move target. State 2
        // draws a route to the tile just left (X − 1) of the designated enemy and appends the
        // enemy's tile, so the route ends on the enemy. Both searches use a move value of 3.
        if (WindowNewcomerBattle.sGuideState == 1)
        {
            this.ClearRoute();
            Vector3 decisionPoint = Vector3.zero;
            List<General> generals = war.GetEntities<General>();
            for (int i = 0; i < generals.Count; ++i)
            {
                General g = generals[i];
                if (g.instanceId == Map.master.GeneralId)
                {
                    decisionPoint = g.GetPosition();
                    break;
                }
            }

            Vector2 targetPoint = MapHelper.GetPosByXY(Guidance.MOVE_GUIDE_TARGET_XY);
            List<XY> route = war.FindPath(decisionPoint, targetPoint, 3);
            if (route != null && route.Count > 0)
            {
                this.DrawRoute(route);
            }
        }

        else if (WindowNewcomerBattle.sGuideState == 2)
        {
            this.ClearRoute();
            Vector3 decisionPoint = Vector3.zero;
            Vector3 targetPoint = decisionPoint;
            List<General> generals = war.GetEntities<General>();
            General enemy = null;
            for (int i = 0; i < generals.Count; ++i)
            {
                General g = generals[i];
                if (g.instanceId == Map.master.GeneralId)
                {
                    decisionPoint = g.GetPosition();
                }
                else if (g.GetConf().ID == Guidance.ATK_GUID_TARGET_GENERAL_TID)
                {
                    targetPoint = MapHelper.GetPosByXY(g.GetXY() - new XY(1, 0));
                    enemy = g;
                }
            }

            List<XY> route = war.FindPath(decisionPoint, targetPoint, 3);
            if (route != null && enemy != null)
                route.Add(enemy.GetXY());  // push enemy xy
            if (route != null && route.Count > 0)
            {
                this.DrawRoute(route);
            }
        }
    }

    void SwitchRoundListener(ulong operatorInsId, uint round)
    {
        // Starting a round resets the inner state and clears every part of the selection before
        // the camera moves.
        War war = Kernel<WorldManager>.Instance().war;
        SwitchState(InnerState.None);

        SetCurAtkTarget(null, XY.InvalidValue, null);
        CameraFollowEntity(null);
        FoldExpandingSprite();

        General general = null;
        General myGeneral = null;
        List<General> generals = war.GetEntities<General>();
        foreach (General tmp in generals)
        {
            // Takes the first general owned by the operator, and separately the master's own main
            // general. On the master's turn the camera goes to the main general instead.
            if (general == null && tmp.HeroInstanceId == operatorInsId)
            {
                general = tmp;
            }
            if (myGeneral == null && Map.master != null && Map.master.GeneralId == tmp.instanceId)
            {
                myGeneral = tmp;
            }
        }
        // 只有轮到我方移动时才跳到我方武将
        if (Map.master != null && Map.master.instanceId == operatorInsId && myGeneral != null)
            general = myGeneral;

        if (general != null)
        {
            MoveCameraToPos(general.GetPosition());
        }
        // These run right after the camera tween is queued, not after it ends; ReadyToOperate then
        // locks the master's generals unless the master operates.
        war.InitCurrentRound();
        ReadyToOperate();
    }

    void PlayStartCameraAnim()
    {
        War war = Kernel<WorldManager>.Instance().war;
        if (_cameraController != null)
        {
            _cameraController.Target = null;
            // Builds two ordered waypoint lists from tiles with a CameraFlag. Flags above 10 go to
            // the second list, and flag % 10 is a 1-based slot; for example, flag 13 fills slot 3
            // of the second list and flag 2 fills slot 2 of the first. Unused slots stay
            // Vector3.zero and are skipped.
            Vector3 startPos = _cameraController.transform.position;

            List<Vector3> posList_1 = new List<Vector3>();
            List<Vector3> posList_2 = new List<Vector3>();

            List<TileEventData> tileDatas = war.CurrentMap.TileDatas;

            if (tileDatas != null)
            {
                for (int i = 0; i < tileDatas.Count; ++i)
                {
                    TileEventData data = tileDatas[i];
                    if (data.CameraFlag != 0)
                    {
                        List<Vector3> plist = null;

                        if (data.CameraFlag > 10)
                        {
                            plist = posList_2;
                        }
                        else
                        {
                            plist = posList_1;
                        }

                        int idx = data.CameraFlag % 10;
                        // The list is padded with zero entries up to the slot, so slots can arrive
                        // in any tile order.
                        for (int j = plist.Count; j < idx; ++j)
                        {
                            plist.Add(Vector3.zero);
                        }

                        Vector2 pos = MapHelper.GetPosByIdx(war.CurrentMap, i);

                        plist[idx - 1] = new Vector3(pos.x, pos.y, startPos.z);
                    }
                }
            }

            Sequence s = DOTween.Sequence();

            int QueueCount = 0;
            
            Vector3 prevPos = Vector3.zero;
            Vector2 curPos = _cameraController.transform.position;

            // When the camera already shows about the whole map height (within 0.2 of that
            // orthographic size), the tour is skipped and round 1 starts from the sequence's
            // callback.
            if (Mathf.Abs(_cameraController.GetOrthorgSize() - CameraController.GetOrthorgSizeRangeByHeight(war.CurrentMap.mapHeight)) <= 0.2f)
            {
                s.AppendCallback(delegate ()
                {
                    SwitchState(InnerState.None);
                    war.SwitchRound(1, war.CurOperatorInsId);
                });
                return;
            }

            // The first non-zero waypoint of the first list becomes the tour's start: the camera
            // jumps there directly and returns there at the end. Each later waypoint is a tween of
            // distance / _cameraSpeed plus a 0.8 s pause.
            for (int i = 0; i < posList_1.Count; i++)
            {
                if (posList_1[i] != Vector3.zero)
                {
                    if (prevPos == Vector3.zero)
                    {
                        prevPos = posList_1[i];
                        _cameraController.transform.position = posList_1[i];
                    }
                    else
                    {
                        QueueCount++;

                        float dis = Vector2.Distance(posList_1[i], curPos);
                        float time = dis / _cameraSpeed;
                        s.Append(this._cameraController.transform.DOMove(posList_1[i], time));
                        s.AppendInterval(0.8f);
                    }
                    curPos = posList_1[i];
                }
            }

            for (int i = 0; i < posList_2.Count; i++)
            {
                if (posList_2[i] != Vector3.zero)
                {
                    QueueCount++;

                    float dis = Vector2.Distance(posList_2[i], curPos);
                    float time = dis / _cameraSpeed;
                    s.Append(this._cameraController.transform.DOMove(posList_2[i], time));
                    s.AppendInterval(0.8f);

                    curPos = posList_2[i];
                }
            }

            // With at least one tween queued, CameraAnim blocks input until the sequence is
            // killed. DOTween kills the sequence when it completes, so onKill then starts round 1;
            // with no tweens, round 1 starts at once.
            if (QueueCount > 0)
            {
                SwitchState(InnerState.CameraAnim);

                float backDis = Vector2.Distance(prevPos, curPos);
                float backTime = backDis / _cameraSpeed;
                s.Append(this._cameraController.transform.DOMove(prevPos, backTime));
                s.onKill = delegate ()
                {
                    SwitchState(InnerState.None);
                    war.SwitchRound(1, war.CurOperatorInsId);
                };
            }
            else
            {
                SwitchState(InnerState.None);
                war.SwitchRound(1, war.CurOperatorInsId);
            }
        }
    }
}
