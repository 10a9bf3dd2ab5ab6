/*
 * Runs the pre-battle deployment phase of a grid battle. Enter marks the player's spawn tiles and
 * places the player's generals, either from a fighter list passed in args[0] or at random on spawn
 * tiles. It then positions the camera and opens either the ready window or a guidance flow. Update
 * counts CurTimer down; at zero it packs each general's instance id and tile XY into PackageBody
 * and sends NmWarPreparedReq. While CurState is None, Update also turns mouse input into taps,
 * holds and drags on the player's generals, or into camera panning. m_posGeneralDic,
 * m_fightGenerals and _bornPoints are shared placement state that Enter, SyncFightGeneral and the
 * drop handlers read and update.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;

public class WarReadyState : WarStateBehavior
{
    /// <summary>
    /// Sprite under the pointer at mouse-down, set only when its General belongs to Map.master. It
    /// stays null for empty ground or another side's general, and in that case a drag pans the
    /// camera instead.
    /// </summary>
    private WarSprite _touchedCamp1Sprite = null;
    /// <summary>
    /// Sprite whose move and attack grid is currently drawn. ExpandWarSprite folds any previous one
    /// first, so at most one is expanded.
    /// </summary>
    private WarSprite _curExpandedSprite = null;

    /// <summary>
    /// Per-press state, reset on each mouse-down: the last pointer position, the press start in
    /// real time, whether movement passed the 4-pixel threshold, and whether the press was held for
    /// over a second.
    /// </summary>
    private Vector3 _mousePrevPos = new Vector3();
    private float _mouseDownTiming = 0f;
    private bool _mouseDragged = false;
    private bool _mouseHolded = false;

    /// <summary>
    /// Maps a tile index to the entity standing on it; used to tell free spawn tiles from occupied
    /// ones on drop and tap.
    /// </summary>
    public Dictionary<int, Entity> m_posGeneralDic = new Dictionary<int, Entity>();
    /// <summary>
    /// One slot per fighter position, with null for an empty slot. The submit code strips the nulls
    /// in place, after which indices no longer match the original slots.
    /// </summary>
    public List<General> m_fightGenerals = new List<General>();
    /// <summary>
    /// Indices of this side's spawn tiles. Random placement draws an entry and removes it;
    /// DeleateGeneral returns a deleted general's tile here.
    /// </summary>
    private List<int> _bornPoints = new List<int>();

    public GameObject gridSpriteRoot { get; private set; }
    public GameObject routeSpriteRoot { get; private set; }

    //准备阶段剩余时间
    public float CurTimer { get; private set; }
    //是否能进行位置调整
    public bool CanAdjustStandPosition = true;

    /// <summary>
    /// args[0] may carry a List&lt;NetMessage.WarFighterInfo&gt; giving a fixed layout; without it
    /// the team is placed at random.
    /// </summary>
    public override void Enter(params object[] args)
    {
        // An existing root is reused by name, otherwise created. It is reset to the origin with no
        // rotation so that children placed with map positions as localPosition are not offset.
        gridSpriteRoot = GameObject.Find("GridSpriteRoot");
        if (gridSpriteRoot == null)
            gridSpriteRoot = new GameObject("GridSpriteRoot");
        gridSpriteRoot.transform.localPosition = new Vector3(0, 0, 0);
        gridSpriteRoot.transform.localRotation = Quaternion.identity;
        routeSpriteRoot = GameObject.Find("RouteSpriteRoot");
        if (routeSpriteRoot == null)
            routeSpriteRoot = new GameObject("RouteSpriteRoot");
        routeSpriteRoot.transform.localPosition = new Vector3(0, 0, 0);
        routeSpriteRoot.transform.localRotation = Quaternion.identity;

        // Placement is re-enabled on every Enter.
        CanAdjustStandPosition = true;

        CurState = InnerState.None;
        War war = Kernel<WorldManager>.Instance().war;
        Master pHero = Map.master;
        // With no master, war or map, nothing is placed and no window is opened.
        if (pHero == null || war == null || war.CurrentMap == null)
            return;

        // Update counts this down each frame and auto-submits when it reaches zero.
        CurTimer = war.WarTemplet.TimeLengthInPrepare;

        TileMap map = war.CurrentMap;

        List<TileEventData> tileDatas = map.TileDatas;
        if (tileDatas != null)
        {
            _bornPoints.Clear();
            for (int idx = 0; idx < tileDatas.Count; idx++)
            {
                TileEventData tileData = tileDatas[idx];
                // The side code is 1 when the player is hero A of the war and 2 otherwise; only
                // tiles whose BornTp matches it become spawn points.
                int type = war.HeroInstanceId_A == pHero.instanceId ? 1 : 2;
                if (tileData.BornTp == type)
                {
                    _bornPoints.Add(idx);
                    // Each spawn tile gets a pooled marker under gridSpriteRoot; Exit despawns
                    // these markers.
                    Transform sprTrans = Kernel<WarPool>.Instance().SpawnBornGrid(gridSpriteRoot.transform);
                    if (sprTrans != null)
                    {
                        sprTrans.transform.localPosition = MapHelper.GetPosByIdx(war.CurrentMap, idx);
                    }
                }
            }

            List<NetMessage.WarFighterInfo> fightoInfos = null;
            // The "as" cast yields null for anything other than the expected list, which falls
            // back to random placement.
            if(args.Length > 0)
            {
                fightoInfos = args[0] as List<NetMessage.WarFighterInfo>;
            }

            m_fightGenerals = new List<General>();
            if(fightoInfos == null || fightoInfos.Count == 0)
            {
                List<GeneralLogic> allGenerals = new List<GeneralLogic>();
                // Zero ids are empty team slots and are skipped, so allGenerals is compacted: team
                // ids [7, 0, 9] give [gen7, gen9].
                ulong[] generals = pHero.GetTeamLogic.CurTeams();
                for (int i = 0; i < generals.Length; i++)
                {
                    if (generals[i] == 0)
                        continue;
                    allGenerals.Add(pHero.GetGeneralLogicDic.GetValueT(generals[i]));
                }

                // Exactly MaxFighterCnt slots are created. Slot i stays null when there is no i-th
                // general, that general is dead, or spawn tiles have run out. Example:
                // MaxFighterCnt 5, two live generals and three spawn tiles give [g, g, null, null,
                // null] with one tile left.
                for (int i = 0; i < war.WarTemplet.MaxFighterCnt; i++)
                {
                    m_fightGenerals.Add(null);
                    if (i >= allGenerals.Count)
                        continue;

                    GeneralLogic gen = allGenerals[i];
                    if (gen.IsDead())
                    {
                        continue;
                    }

                    if (_bornPoints.Count == 0)
                    {
                        continue;
                    }

                    // The chosen entry is removed by its list position at the end of the
                    // iteration, so no two generals get the same tile.
                    int randomBornIdx = Random.Range(0, _bornPoints.Count);
                    int bornIdx = _bornPoints[randomBornIdx];
                    General general = war.CreateGeneralInMap(bornIdx, gen, Map.master.instanceId, false);
                    m_fightGenerals[i] = general;
                    if (m_posGeneralDic.ContainsKey(bornIdx))
                    {
                        m_posGeneralDic[bornIdx] = general;
                    }
                    else
                    {
                        m_posGeneralDic.Add(bornIdx, general);
                    }
                    _bornPoints.RemoveAt(randomBornIdx);
                }
            }
            else
            {
                // Server layout: one slot per fighter info, with the tile taken from PosX/PosY.
                // Remove by value takes that tile out of the free spawn points if it is listed.
                for (int i = 0; i < fightoInfos.Count; i++)
                {
                    m_fightGenerals.Add(null);
                    int bornIdx = MapHelper.GetIdxByXY(war.CurrentMap, (int)fightoInfos[i].PosX, (int)fightoInfos[i].PosY);
                    General general = war.CreateGeneralInMap(bornIdx, Map.master.GetGeneralLogicDic.GetValueT(fightoInfos[i].FighterInstanceId), Map.master.instanceId, false);
                    m_fightGenerals[i] = general;
                    if (m_posGeneralDic.ContainsKey(bornIdx))
                    {
                        m_posGeneralDic[bornIdx] = general;
                    }
                    else
                    {
                        m_posGeneralDic.Add(bornIdx, general);
                    }
                    _bornPoints.Remove(bornIdx);
                } 
            }
        }

        InitCameraPos();

        // Guide war: UIAnim blocks input, because Update only handles the mouse in None, until the
        // talk window's callback runs. The callback then submits at once, and WindowWarReady is
        // never opened.
        if (war.WarTemplet.WarID == Guidance.GUID_WAR_TID)
        {
            SwitchState(InnerState.UIAnim);
            Kernel<UIManager>.Instance().OpenWindow("WindowBlackTalk", Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11190841), (Action)delegate ()
            {
                SwitchState(InnerState.None);
                // list aliases m_fightGenerals, so removing null slots shrinks the field itself.
                List<General> list = m_fightGenerals;
                for(int i = list.Count - 1; i >= 0; i--)
                {
                    if(list[i] == null)
                    {
                        list.RemoveAt(i);
                    }
                }
                // With no generals nothing is sent; the state is already back to None, so input
                // and the countdown continue.
                if(list.Count == 0)
                {
                    MyDebug.Log("必须有武将上阵才能开始战斗!");
                    return;
                }


                // Packet layout: a uint count, then MAX_FIGHTERS_INWAR fixed records of (ulong
                // instanceId, uint X, uint Y), with unused records zero-filled. Example: 2
                // generals and a maximum of 5 give count 2, two real records and three records of
                // (0, 0, 0).
                PackageBody.Reset();
                PackageBody.WriteUint((uint)list.Count);
                for (int k = 0; k < StringLeng.MAX_FIGHTERS_INWAR; k++)
                {
                    if (k < list.Count)
                    {
                        General general = list[k];
                        XY pos = general.GetXY();
                        PackageBody.WriteUlong(general.instanceId);
                        PackageBody.WriteUint((uint)pos.X);
                        PackageBody.WriteUint((uint)pos.Y);
                    }
                    else
                    {
                        PackageBody.WriteUlong(0);
                        PackageBody.WriteUint(0);
                        PackageBody.WriteUint(0);
                    }
                }
                Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmWarPreparedReq);
                // This state stops the timer from submitting again, and through the SwitchState
                // override it marks the ready window.
                SwitchState(InnerState.WatiForEnemyReady);
            });

            // Logged right after the window opens, before its callback has sent anything.
            MyDebug.Log("已经发送了战棋准备完成的请求");
        }
        else if(war.WarTemplet.WarID == Guidance.KEZHI_GUID_WAR_TID)
        {
            // This guide war opens the normal ready window. If its guidance should play, PauseAnim
            // freezes the timer and input until the guidance window's callback restores None.
            Kernel<UIManager>.Instance().OpenWindow("WindowWarReady", this);
            if (Guidance.IsPlayGuid(GuidType.GuidType_KeZhi_, Map.master.instanceId, Map.master.m_MasterLevel))
            {
                SwitchState(InnerState.PauseAnim);
                Kernel<UIManager>.Instance().OpenWindow("WindowNoviceGuidance", GuidType.GuidType_KeZhi_, (Action) (() => 
                {
                    SwitchState(InnerState.None);
                }), true); 
            }
        }
        else
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowWarReady", this); 
        }
    }

    /// <summary>
    /// Closes the ready window, folds any expanded sprite, despawns the spawn markers, then
    /// destroys this component, so its placement state does not carry into a later Enter.
    /// </summary>
    public override void Exit()
    {
        // The UIManager instance is checked first because it may no longer exist when the state
        // exits.
        if (Kernel<UIManager>.Instance())
            Kernel<UIManager>.Instance().CloseWindow("WindowWarReady");

        FoldExpandedSprite();

        Kernel<WarPool>.Instance().DespawnAllBornGrid();

        Destroy(this);
    }

    void Update()
    {
        // The countdown runs in every state except PauseAnim while the timer is positive,
        // including UIAnim and WatiForEnemyReady.
        if (CurState != InnerState.PauseAnim && CurTimer > 0f)
        {
            CurTimer -= Time.deltaTime;
            // On expiry, the current placement is submitted unless it has already been sent; the
            // packing matches the guide callback in Enter.
            if (CurTimer <= 0f && CurState != InnerState.WatiForEnemyReady)
            {
                List<General> list = m_fightGenerals;
                for(int i = list.Count - 1; i >= 0; i--)
                {
                    if(list[i] == null)
                    {
                        list.RemoveAt(i);
                    }
                }
                // No placed generals means surrender; PauseAnim then stops both the timer and
                // input handling.
                if(list.Count == 0)
                {
                    Kernel<WorldManager>.Instance().war.SendWarSurrenderReq();
                    SwitchState(InnerState.PauseAnim);
                    return;
                }

                PackageBody.Reset();
                PackageBody.WriteUint((uint)list.Count);
                for (int k = 0; k < StringLeng.MAX_FIGHTERS_INWAR; k++)
                {
                    if (k < list.Count)
                    {
                        General general = list[k];
                        XY pos = general.GetXY();
                        PackageBody.WriteUlong(general.instanceId);
                        PackageBody.WriteUint((uint)pos.X);
                        PackageBody.WriteUint((uint)pos.Y);
                    }
                    else
                    {
                        PackageBody.WriteUlong(0);
                        PackageBody.WriteUint(0);
                        PackageBody.WriteUint(0);
                    }
                }
                Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmWarPreparedReq);
                SwitchState(InnerState.WatiForEnemyReady);
                // Zeroing the timer keeps this branch from running again.
                CurTimer = 0;
                return;
            }
        }

        // Frames with two touches skip all tap, hold and drag handling.
        if (Input.touchCount == 2)
        {
            return;
        }

        if(!CanAdjustStandPosition)
        {
            return;
        }

        InnerState state = CurState;
        // Input is handled only in None; the animation, guidance and waiting states ignore it.
        if (state != InnerState.None)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            _mousePrevPos = Input.mousePosition;
            _mouseDownTiming = Time.realtimeSinceStartup;
            _mouseDragged = false;
            _mouseHolded = false;
            _touchedCamp1Sprite = null;
 
            //点击到精灵
            Vector3 hitPoint = UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero-direction ray on the General layer acts as a point hit test at the pointer's
            // world position.
            RaycastHit2D hit = Physics2D.Raycast((Vector2)hitPoint, Vector2.zero, 1000f, 1 << UnityEngine.LayerMask.NameToLayer("General"));
            if (hit.collider != null)
            {
                GameObject gameObject = hit.collider.gameObject;
                WarSprite warSprite = gameObject.GetComponent<WarSprite>();
                if (warSprite != null)
                {
                    General stdAtklWarEntity = warSprite.GetEntity<General>();
                    // Only the player's own generals can be picked up; touching an enemy leaves
                    // the field null, so a drag pans the map.
                    if (stdAtklWarEntity != null && stdAtklWarEntity.HeroInstanceId == Map.master.instanceId)
                    {
                        _touchedCamp1Sprite = warSprite;
                    }
                }
            }

            return;
        }

        if (Input.GetMouseButton(0))   //鼠标按下并且移动, 拖动地图或拖动精灵
        {
            Vector3 oMousePosDeltaOfScreen = Input.mousePosition - _mousePrevPos;
            // 16 is the squared pixel distance, a 4-pixel radius. Inside it, before any drag, the
            // press counts as a hold once it lasts over 1 second of real time. The held sprite
            // then tweens to the pointer over 0.5 s and is expanded. Repeated hold frames redraw
            // nothing, because ExpandWarSprite returns early for the already-expanded sprite.
            if (!_mouseDragged && oMousePosDeltaOfScreen.sqrMagnitude <= 16)
            {
                if (Time.realtimeSinceStartup - _mouseDownTiming > 1.0f)
                {
                    _mouseHolded = true;
                    if (_touchedCamp1Sprite != null)
                    {
                        Vector3 objWldPos = UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        _touchedCamp1Sprite.transform.DOMove(new Vector3(objWldPos.x, objWldPos.y, _touchedCamp1Sprite.transform.position.z), 0.5f);

                        ExpandWarSprite(_touchedCamp1Sprite);
                    }
                }

                return;
            }

            //拖动地图
            Vector3 mouseScreenPosition1 = UnityEngine.Camera.main.ScreenToWorldPoint((Vector3)new Vector2(_mousePrevPos.x, _mousePrevPos.y));
            Vector3 mouseScreenPosition2 = UnityEngine.Camera.main.ScreenToWorldPoint((Vector3)new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            oMousePosDeltaOfScreen = mouseScreenPosition2 - mouseScreenPosition1;

            _mouseDragged = true;

            if (_touchedCamp1Sprite != null)
            {
                General stdAtklWarEntity = _touchedCamp1Sprite.GetEntity<General>();
                if (stdAtklWarEntity.HeroInstanceId == Map.master.instanceId)
                {
                    Vector3 objWldPos = UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // Completing any hold tween before snapping stops the tween from pulling the
                    // sprite away from the pointer. Only the sprite moves here; the entity's
                    // position changes on release in OnDraged.
                    _touchedCamp1Sprite.transform.DOKill(true);
                    _touchedCamp1Sprite.SetPosition(objWldPos.x, objWldPos.y);
                    ExpandWarSprite(_touchedCamp1Sprite);
                }
            }
            else
            {
                //地图拖动逻辑
                Vector3 normalVec = oMousePosDeltaOfScreen.normalized;
                // The camera moves against the pointer's world delta, so the map follows the
                // finger.
                Camera.main.transform.position = Camera.main.transform.position - oMousePosDeltaOfScreen;
            }

            // Updating the previous position each frame makes the next delta per frame rather than
            // since the press began.
            _mousePrevPos = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))    //鼠标抬起
        {
            // Release outcomes: a tap (no drag, no hold) goes to the click handlers; a hold
            // without a drag snaps the sprite back to its entity and folds; a drag goes to
            // OnDraged.
            War war = Kernel<WorldManager>.Instance().war;

            if (!_mouseDragged && !_mouseHolded)
            {
                if (_touchedCamp1Sprite != null)
                {
                    OnClickedCamp1WarSprite(_touchedCamp1Sprite);
                }
                else
                {
                    OnClickedEmptyField();
                }
            }
            else if (!_mouseDragged)
            {
                if (_touchedCamp1Sprite != null)
                {
                    _touchedCamp1Sprite.SyncEntityPosition();
                }

                if (_curExpandedSprite != null)
                {
                    FoldExpandedSprite();
                }
            }
            else
            {
                OnDraged();
            }
        }
    }

    /// <summary>
    /// Does nothing when no sprite is expanded. Otherwise it snaps the sprite back to its entity if
    /// they differ, which undoes a hold or a dropped drag, and it clears the field grid.
    /// </summary>
    private void FoldExpandedSprite()
    {
        if (_curExpandedSprite == null)
            return;

        Entity expandSpriteEntity = _curExpandedSprite.GetEntity();
        if (expandSpriteEntity != null)
        {
            if (_curExpandedSprite.GetPosition() != expandSpriteEntity.GetPosition())
            {
                _curExpandedSprite.SyncEntityPosition();
            }
        }
        _curExpandedSprite = null;
		ClearMoveAndAtkFieldGrid();
    }

    /// <summary>
    /// The previous expansion is folded first, keeping a single drawn field. CalcMoveAndAtkField
    /// runs before drawing, which reads the general's PassableGridXYs and AtkGridXYs.
    /// </summary>
    private void ExpandWarSprite(WarSprite spr)
    {
        if (_curExpandedSprite == spr)
        {
            return;
        }

        FoldExpandedSprite();
        _curExpandedSprite = spr;

        General general = spr.GetEntity<General>();
        Kernel<WorldManager>.Instance().war.CalcMoveAndAtkField(general);
		DrawGeneralMoveAndAtkFieldGrid(general);
    }

    /// <summary>
    /// A tap toggles: tapping the expanded sprite folds it, and tapping a general when none is
    /// expanded expands it. Tapping a different general while one is expanded does nothing.
    /// </summary>
    private void OnClickedCamp1WarSprite(WarSprite clickedSpr)
    {
        if (_curExpandedSprite == clickedSpr)
        {
            FoldExpandedSprite();
        }
        else if (_curExpandedSprite == null)
        {
            ExpandWarSprite(clickedSpr);
        }
        else
        {

        }
    }

    /// <summary>
    /// Exchanges two entities' positions and their keys in m_posGeneralDic, stopping the scan once
    /// both keys are found. Example: A on tile 12 and B on tile 15 give dict[12]=B and dict[15]=A.
    /// If an entity is not in the map its key stays -1, and only the other entry is rewritten.
    /// </summary>
    void Swap(Entity entity1, Entity entity2)
    {
        if (entity1 == null || entity2 == null)
            return;

        Vector2 pos1 = entity1.GetPosition();
        entity1.SetPosition(entity2.GetPosition());
        entity2.SetPosition(pos1);

        int pos1Key = -1;
        int pos2Key = -1;
        foreach(KeyValuePair<int, Entity> kv in m_posGeneralDic)
        {
            if(kv.Value == entity1)
            {
                pos1Key = kv.Key;
            }
            else if(kv.Value == entity2)
            {
                pos2Key = kv.Key;
            }
            if(pos1Key != -1 && pos2Key != -1)
            {
                break;
            }
        }
        if(pos1Key != -1)
        {
            m_posGeneralDic[pos1Key] = entity2;
        }
        if(pos2Key != -1)
        {
            m_posGeneralDic[pos2Key] = entity1;
        }
    }

    /// <summary>
    /// Moves the entity to tile bornIdx and re-keys it in m_posGeneralDic by finding its old entry
    /// by value.
    /// </summary>
    void ResetGeneralBornPoint(Entity entity, int bornIdx)
    {
        if (entity == null)
            return;
        entity.SetPosition(MapHelper.GetPosByIdx(Kernel<WorldManager>.Instance().war.CurrentMap, bornIdx));
        foreach (KeyValuePair<int, Entity> kv in m_posGeneralDic)
        {
            if(kv.Value == entity)
            {
                m_posGeneralDic.Remove(kv.Key);
                // The break right after Remove is required, because continuing to enumerate a
                // modified Dictionary throws.
                break;
            }
        }
        if (m_posGeneralDic.ContainsKey(bornIdx))
        {
            m_posGeneralDic[bornIdx] = entity;
        }
        else
        {
            m_posGeneralDic.Add(bornIdx, entity);
        }
    }

    /// <summary>
    /// Matches by instanceId, returns the general's tile to _bornPoints and drops its entry,
    /// deletes the entity from the war, then clears slot i. The break after Remove is needed for
    /// the same enumeration reason as in ResetGeneralBornPoint.
    /// </summary>
    void DeleateGeneral(int i, General general)
    {
        foreach (KeyValuePair<int, Entity> keyValue in m_posGeneralDic)
        {
            if (keyValue.Value.instanceId == general.instanceId)
            {
                _bornPoints.Add(keyValue.Key);
                m_posGeneralDic.Remove(keyValue.Key);
                break;
            }
        }

        WorldManager game = Kernel<WorldManager>.Instance();
        if(game != null)
        {
            War war = game.war;
            if(war != null)
            {
                war.DeleteEntity(general.instanceId);
            }
        }

        if(i < m_fightGenerals.Count)
        {
            m_fightGenerals[i] = null;
        }
    }

    // 同步英雄配置
    public void SyncFightGeneral(List<GeneralLogic> selectGeneralList, List<int> generalPosList)
    {
        if (selectGeneralList == null || selectGeneralList.Count == 0)
            return;
        if (selectGeneralList.Count != m_fightGenerals.Count)
            return;

        War war = Kernel<WorldManager>.Instance().war;

        // 先删掉要删除的
        for (int i = 0; i < selectGeneralList.Count; i++)
        {
            GeneralLogic gene = selectGeneralList[i];
            if (gene == null || (m_fightGenerals[i] != null && m_fightGenerals[i].instanceId != gene.instanceId))
            {
                General general = m_fightGenerals[i];
                if (general != null)
                    DeleateGeneral(i, general);
            }
        }

        // 再创建新增的
        for (int i = 0; i < selectGeneralList.Count; i++)
        {
            GeneralLogic gene = selectGeneralList[i];
            if (gene != null)
            {
                if (m_fightGenerals[i] == null)
                {
                    int bornIdx = -1;
                    General general = null;
                    //选择站立位置，否则随机
                    if (i < generalPosList.Count && generalPosList[i] != -1)
                    {
                        bornIdx = generalPosList[i];
                        general = war.CreateGeneralInMap(bornIdx, gene, Map.master.instanceId, false);
                        _bornPoints.Remove(bornIdx);
                    }
                    else
                    {
                        if (_bornPoints.Count == 0)
                            continue;
                        int randomBornIdx = Random.Range(0, _bornPoints.Count);
                        bornIdx = _bornPoints[randomBornIdx];
                        general = war.CreateGeneralInMap(bornIdx, gene, Map.master.instanceId, false); 
                        _bornPoints.RemoveAt(randomBornIdx);
                    }
                    if (general != null)
                    {
                        if (!m_posGeneralDic.ContainsKey(bornIdx))
                        {
                            m_posGeneralDic.Add(bornIdx, general);
                        }
                        else
                        {
                            m_posGeneralDic[bornIdx] = general;
                        }
                        m_fightGenerals[i] = general;
                    }
                } 
            }
        }
    }

    /// <summary>
    /// Only acts while a sprite is expanded. A tap on a free spawn tile of the player's side moves
    /// that general there; any other tap only folds.
    /// </summary>
    private void OnClickedEmptyField()
    {
        War war = Kernel<WorldManager>.Instance().war;
        if (_curExpandedSprite != null)
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            int idx = MapHelper.GetIdxByPos(war.CurrentMap, pos);
            XY objXY = MapHelper.GetXYByPos(pos);

            if (MapHelper.CheckXYIsValied(war.CurrentMap, objXY))
            {
                int type = war.HeroInstanceId_A == Map.master.instanceId ? 1 : 2;
                if (idx >= 0 && idx < war.CurrentMap.TileDatas.Count)
                {
                    if (war.CurrentMap.TileDatas[idx].BornTp == type && !m_posGeneralDic.ContainsKey(idx))
                    {
                        ResetGeneralBornPoint(_curExpandedSprite.GetEntity(), idx);
                    } 
                }
            }

            // Folding after the move makes FoldExpandedSprite snap the sprite to the entity's new
            // tile.
            FoldExpandedSprite();
        }
    }

    /// <summary>
    /// Drop outcomes on one of the player's spawn tiles: if another general stands there, the two
    /// swap; if it is free, the general moves there; if it is the general's own tile, the sprite
    /// snaps back. The dragged sprite was expanded during the drag, so the final fold syncs it to
    /// its entity, which returns it to its old tile when no case applied.
    /// </summary>
    private void OnDraged()
    {
        if (_touchedCamp1Sprite == null)
        {
            return;
        }

        War war = Kernel<WorldManager>.Instance().war;
        General selectGeneral = _touchedCamp1Sprite.GetEntity<General>();

        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        int idx = MapHelper.GetIdxByPos(war.CurrentMap, pos);

        if (MapHelper.CheckPosIsValied(war.CurrentMap, pos) && idx < war.CurrentMap.TileDatas.Count)
        {
            int type = war.HeroInstanceId_A == Map.master.instanceId ? 1 : 2;
            if (war.CurrentMap.TileDatas[idx].BornTp == type)
            {
                if (m_posGeneralDic.ContainsKey(idx) && m_posGeneralDic[idx] != selectGeneral)
                {
                    Swap(selectGeneral, m_posGeneralDic[idx]);
                }
                else if(!m_posGeneralDic.ContainsKey(idx))
                {
                    ResetGeneralBornPoint(selectGeneral, idx);
                }
                else
                {
                    _touchedCamp1Sprite.SyncEntityPosition();
                }
            }
        }

        FoldExpandedSprite();
    }

    /// <summary>
    /// Pass one draws a move marker on each passable cell. It skips cells that are also in attack
    /// range and hold a general this unit would target (an enemy, or an ally for a medic); pass two
    /// marks those cells.
    /// </summary>
    private void DrawGeneralMoveAndAtkFieldGrid(General general)
    {
        if (general == null)
        {
            MyDebug.LogError("绘制武将的移动和进攻区域时,传入的武将引用不能为空!");
            return;
        }

        War war = Kernel<WorldManager>.Instance().war;
        bool medic = general.GetJob() == eGeneralJobType.EmEGeneralJobTypeMedic;

        foreach (XY atkXY in general.PassableGridXYs)
        {
            if (general.AtkGridXYs.Contains(atkXY))
            {
                General pGeneral = war.GetGeneralByXY(atkXY);
                if (pGeneral != null && pGeneral != general)
                {
                    // A medic targets its own side and any other job targets the other side;
                    // either match skips the move marker.
                    if (medic ? pGeneral.HeroInstanceId == general.HeroInstanceId : pGeneral.HeroInstanceId != general.HeroInstanceId)
                    {
                        continue;
                    }
                }
            }

            Vector2 gridPos = (Vector2)MapHelper.GetPosByXY(atkXY);

            Transform sprTrans = Kernel<WarPool>.Instance().SpawnMoveGrid(gridSpriteRoot.transform);
            if (sprTrans != null)
            {
                sprTrans.transform.name = string.Format("Move_{0}_{1}", atkXY.X, atkXY.Y);
                sprTrans.transform.localPosition = gridPos;
            }
        }

        foreach (XY atkXY in general.AtkGridXYs)
        {
            General pGeneral = war.GetGeneralByXY(atkXY);

            // Pass two skips empty cells already drawn as move cells, and occupied cells whose
            // general this job cannot target.
            if (general.PassableGridXYs.Contains(atkXY) && pGeneral == null)
            {
                continue;
            }

            if (pGeneral != null)
            {
                if (medic && pGeneral.HeroInstanceId != general.HeroInstanceId)
                {
                    continue;
                }
                else if (!medic && pGeneral.HeroInstanceId == general.HeroInstanceId)
                {
                    continue;
                }
            }

            Vector2 gridPos = (Vector2)MapHelper.GetPosByXY(atkXY);
            Vector2 bestPos;

            Transform sprTrans = null;
            if (general.GetJob() != eGeneralJobType.EmEGeneralJobTypeMedic)
            {
                // An enemy in range that FindBestPosToAtk can reach gets an enemy marker; every
                // other attack-range cell gets a plain attack marker. The medic branch mirrors
                // this with cure and friend markers.
                if (pGeneral != null && pGeneral.HeroInstanceId != general.HeroInstanceId && war.FindBestPosToAtk(general, general.GetPosition(), gridPos, out bestPos))
                {
                    sprTrans = Kernel<WarPool>.Instance().SpawnEnemyGrid(gridSpriteRoot.transform);
                    if (sprTrans != null)
                        sprTrans.transform.name = string.Format("AtkEnemy_{0}_{1}", atkXY.X, atkXY.Y);
                }
                else
                {
                    sprTrans = Kernel<WarPool>.Instance().SpawnAtkGrid(gridSpriteRoot.transform);
                    if (sprTrans != null)
                        sprTrans.transform.name = string.Format("Atk_{0}_{1}", atkXY.X, atkXY.Y);
                }
            }
            else
            {
                if (pGeneral != null && pGeneral.HeroInstanceId == general.HeroInstanceId && war.FindBestPosToAtk(general, general.GetPosition(), gridPos, out bestPos))
                {
                    sprTrans = Kernel<WarPool>.Instance().SpawnCureGrid(gridSpriteRoot.transform);
                    if (sprTrans != null)
                        sprTrans.transform.name = string.Format("Cure_{0}_{1}", atkXY.X, atkXY.Y);
                }
                else
                {
                    sprTrans = Kernel<WarPool>.Instance().SpawnFriendGrid(gridSpriteRoot.transform);
                    if (sprTrans != null)
                        sprTrans.transform.name = string.Format("Friend_{0}_{1}", atkXY.X, atkXY.Y);
                }
            }

            if (sprTrans != null)
            {
                sprTrans.transform.localPosition = gridPos;
            }
        }
    }

    /// <summary>
    /// Despawns all five kinds of field markers; the spawn-tile markers stay until Exit.
    /// </summary>
    public void ClearMoveAndAtkFieldGrid()
    {
        WarPool pool = Kernel<WarPool>.Instance();
        if (pool != null)
        {
            pool.DespawnAllMoveGrid();
            pool.DespawnAllAtkGrid();
            pool.DespawnAllEnemyGrid();
            pool.DespawnAllFriendGrid();
            pool.DespawnAllCureGrid();
        }
    }

    /// <summary>
    /// Tiles with a CameraFlag from 1 to 9 define ordered camera points, with flag n stored at
    /// index n-1 and gaps padded with zero vectors. The camera keeps its z and jumps to the point
    /// at index 0 when any flag exists. Example: flag 2 on tile 40 and flag 1 on tile 7 give [pos7,
    /// pos40], so the camera goes to tile 7.
    /// </summary>
    private void InitCameraPos()
    {
        WorldManager game = Kernel<WorldManager>.Instance();
        if (game == null)
            return;

        War war = game.war;
        if (war == null)
            return;

        CameraController camera = GameObject.FindObjectOfType<CameraController>();
        if (camera != null)
        {
            Vector3 pos = camera.transform.position;
            List<Vector3> cameraFlagList = new List<Vector3>();

            List<TileEventData> tileDatas = war.CurrentMap.TileDatas;
            if (tileDatas != null)
            {
                for (int idx = 0; idx < tileDatas.Count; idx++)
                {
                    TileEventData tileData = tileDatas[idx];
                    if (tileData.CameraFlag != 0 && tileData.CameraFlag < 10)
                    {
                        int idv = tileData.CameraFlag % 10;
                        for(int i = cameraFlagList.Count; i < idv; i++)
                        {
                            cameraFlagList.Add(Vector3.zero);
                        }
                        Vector2 cameraPos = MapHelper.GetPosByIdx(war.CurrentMap, idx);
                        cameraFlagList[idv - 1] = new Vector3(cameraPos.x, cameraPos.y, pos.z);
                    }
                }
            }

            if(cameraFlagList.Count > 0)
            {
                camera.transform.position = cameraFlagList[0];
            }
        }
    }

    /// <summary>
    /// After the base switch, entering WatiForEnemyReady tells the ready window, if it is open, to
    /// show the ready state.
    /// </summary>
    public override void SwitchState(InnerState state)
    {
        base.SwitchState(state);

        if (state == InnerState.WatiForEnemyReady)
        {
            WindowWarReady window = Kernel<UIManager>.Instance().GetWindow<WindowWarReady>("WindowWarReady");
            if (window != null)
            {
                window.SetReady();
            }
        }
    }
}
