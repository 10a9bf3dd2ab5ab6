/*
 * Runs the world map: Enter looks up the map config, starts asynchronous loads of the scene and
 * its tile data, and registers UI, network and camping listeners. Update finishes setup only once
 * the static MasterData flag is true and both loads are done: it places the shared static master,
 * finds the TileMap, loads tile events, wires the camera and pointer triggers, and builds an AStar
 * grid. Pointer handlers split a press into a tap, which moves the master, or a long touch held
 * 0.15 seconds, reported through three events. Static helpers create and destroy the master and
 * convert between world and tile coordinates.
 */
using A_STAR;
using DG.Tweening;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UFramework;
using Kernel = Kernel<WorldManager>;
using UnityEngine.SceneManagement;

public class Map : World
{
    /// <summary>
    /// Set in Enter and cleared once Update has consumed it, so a non-null value marks a pending
    /// map setup.
    /// </summary>
    private AssetBundleLoadLevelOperationBase _sceneLoader;
    private GameObject _sceneRoot;
    private Camera m_camera;
    /// <summary>
    /// Long-touch tracking: set by OnTouchDown, advanced in Update, reset by OnTouchUp.
    /// </summary>
    private bool m_isTouching;
    private bool m_isLongTouching;
    private float m_touchTime;
    /// <summary>
    /// Invoked with screen positions once a press has become a long touch.
    /// </summary>
    public Action<Vector2> longTouchDownEvent;
    public Action<Vector2> longTouchDragEvent;
    public Action<Vector2> longTouchUpEvent;
    public AssetBundleLoadAssetOperation _mapDataLoader;
    public static RenderTexture sMapTexture;
    /// <summary>
    /// Shared across worlds: Login destroys it on Enter, and CreateMaster makes or resets it.
    /// </summary>
    public static Master master;
    /// <summary>
    /// Update will not finish map setup until this is true; nothing in this class sets it.
    /// </summary>
    public static bool MasterData;
    private Vector2 m_touchPos = Vector2.zero;
    /// <summary>
    /// Entry position stored by Enter and applied to the master once loading finishes.
    /// </summary>
    private Vector2 m_EnteredPos = Vector2.zero;

    public Map(WorldManager worldMgr)
        : base(worldMgr)
    {
        // The static texture is replaced each time a Map is constructed, sized to the screen at
        // that moment.
        sMapTexture = new RenderTexture(Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32);
    }

    #region 外部接口

    public CFG_Map mapConfig { get; private set; }
    public TileMap CurrentTileMap { get; set; }
    public AStar WayFinder { get; set; }

    public void Enter(int id, float posX, float posY)
    {
        MyDebug.Log("Map Enter.");
        base.Enter(id);

        mapConfig = Kernel<ConfigLoaderManager>.Instance().GetMapConfig(id);
        // base.Enter runs before this check, so a missing config or resource name leaves the world
        // entered with no map loading.
        if (mapConfig == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(mapConfig.MapResName))
        {
            MyDebug.LogError(string.Format("地图[{0}]配置表里没有配置地图资源名！", mapConfig.MapID));
            return;
        }

        //重置
        CurrentTileMap = null;
        // Cleared so nothing reads the previous map's grid while the new one loads.
        WayFinder = null;

        m_EnteredPos.x = posX;
        m_EnteredPos.y = posY;

        // master is used here directly, so it must exist before Enter is called.
        master.SetScale(mapConfig.Scale);

        _sceneLoader = null;
        _mapDataLoader = null;
        AssetBundleManager assetManager = Kernel<AssetBundleManager>.Instance();
        if (assetManager != null)
        {
            #region 场景预制件
            // The loads start only when the asset manager exists; otherwise both loaders stay null
            // and Update never completes setup.
            _sceneLoader = assetManager.LoadLevelAsync(mapConfig.MapResName, false, true);
            #endregion

            #region 地图行走区域
            _mapDataLoader = assetManager.LoadAssetAsync(mapConfig.DataResName, typeof(TextAsset));
            #endregion
        }
        // 播放地图音乐
        AudioManager audioManager = Kernel<AudioManager>.Instance();
        audioManager.PlayBgMusic(mapConfig.Sound);

        WindowNameHead head = Kernel<UIManager>.Instance().GetWindow<WindowNameHead>("WindowNameHead");
        if (head != null)
            head.TaskArrowPfb.SetMapId = id;

        // Leave and Hide remove these listeners, and Show adds them again.
        RegisterEventListener();
    }

    public override void Leave()
    {
        MyDebug.Log("Map Leave.");
        // Detaching the camera target stops it following the master after the map is left.
        if (m_camera != null)
        {
            CameraController camController = m_camera.GetComponent<CameraController>();
            if (camController != null)
            {
                camController.Target = null;
            }
        }
        CurrentTileMap = null;
        WayFinder = null;
        // The scene is unloaded only when a config with a resource name was loaded.
        if (mapConfig != null && !string.IsNullOrEmpty(mapConfig.MapResName))
        {
            SceneManager.UnloadSceneAsync(mapConfig.MapResName);
            mapConfig = null;
        }
        _sceneLoader = null;

        UnregisterEventListener();
        CloseWindows();
        base.Leave();
    }

    // 注册事件监听
    private void RegisterEventListener()
    {
        // UI管理事件
        UIManager uiMgr = Kernel<UIManager>.Instance();
        if (uiMgr != null)
        {
            uiMgr.WindowClosedListener += OnWindowClosed;
        }

        // 网络管理事件
        NetworkManager netMgr = Kernel<NetworkManager>.Instance();
        if (netMgr != null)
        {
            netMgr.OnChallengeSendSuccess += OnChallengeSendSuccess;
        }
        //扎营
        if(Map.master != null)
            Map.master.OnMasterCampingStateChanged += CampingListener;
    }

    // 反注册事件监听
    private void UnregisterEventListener()
    {
        UIManager uiMgr = Kernel<UIManager>.Instance();
        if (uiMgr != null)
        {
            uiMgr.WindowClosedListener -= OnWindowClosed;
        }

        NetworkManager netMgr = Kernel<NetworkManager>.Instance();
        if (netMgr != null)
        {
            netMgr.OnChallengeSendSuccess -= OnChallengeSendSuccess;
        }
        //扎营
        if (Map.master != null)
            Map.master.OnMasterCampingStateChanged -= CampingListener;
    }

    private void OnWindowClosed(string windowname)
    {
        //关掉扎营窗口,显示地图主窗口
        if (string.Equals(windowname, "WindowCamp") || string.Equals(windowname, "WindowCampList"))
        {
            // Closing either camp window brings back the main map window.
            UIManager uimgr = Kernel<UIManager>.Instance();
            if (uimgr != null)
            {
                Kernel<UIManager>.Instance().OpenWindow("WindowMapMain");
            }
        }
    }

    private void OnChallengeSendSuccess(ulong targetInsId)
    {
        UIManager uiMgr = Kernel<UIManager>.Instance();
        // After a challenge is sent, the interaction window makes way for the waiting window,
        // which receives the target instance id.
        uiMgr.CloseWindow("WindowInteractive", false);
        uiMgr.OpenWindow("WindowChallengeWait", targetInsId);
    }

    private void CampingListener()
    {
        if (master == null)
            return;
        // Opens or closes the camp window to match the master's Camping flag whenever that state
        // changes.
        if (master.CheckHeroState(eRoleFlags.Camping))
            Kernel<UIManager>.Instance().OpenWindow("WindowCamp");
        else
            Kernel<UIManager>.Instance().CloseWindow("WindowCamp", false);
    }
    public override void Update()
    {
        base.Update();

        if (master != null)
        {
            // The master updates every frame, whether or not loading has finished.
            master.Update();
        }



        // Setup waits for three conditions: MasterData true, the scene loaded and the tile data
        // loaded.
        if (MasterData && _sceneLoader != null && _sceneLoader.IsDone())
        {
            if (_mapDataLoader != null && _mapDataLoader.IsDone())
            {
                // The master is placed at the position given to Enter before the scene is
                // searched.
                master.SetPosition(m_EnteredPos,true);
                Scene mapScene = UnityEngine.SceneManagement.SceneManager.GetSceneByName(_sceneLoader.LevelName);
                GameObject[] rootObjArr = mapScene.GetRootGameObjects();
                // The first root object with a TileMap anywhere beneath it becomes the scene root.
                for (int i = 0; i < rootObjArr.Length; i++)
                {
                    TileMap _tileMap = rootObjArr[i].GetComponentInChildren<TileMap>();
                    if (_tileMap != null)
                    {
                        _sceneRoot = rootObjArr[i];
                        CurrentTileMap = _tileMap;
                        break;
                    }
                }
                if (_sceneRoot == null || CurrentTileMap == null)
                {
                    // Clearing the loaders stops Update retrying this setup every frame.
                    _sceneLoader = null;
                    _mapDataLoader = null;
                    MyDebug.LogError(string.Format("在场景[{0}]中没有找到TileMap配置", mapScene.name));
                    return;
                }
                TextAsset jsonFile = _mapDataLoader.GetAsset<TextAsset>();
                if (jsonFile != null)
                {
                    // The data asset is a JSON array of TileEventData; if it is missing, an empty
                    // list is used so TileDatas is never left unset.
                    CurrentTileMap.TileDatas = JsonMapper.ToObject<List<TileEventData>>(new JsonReader(jsonFile.text));
                }
                else
                {
                    CurrentTileMap.TileDatas = new List<TileEventData>();
                    Debug.LogError("没有找到世界地图数据文件" + _sceneLoader.LevelName);
                }

                // Cleared before the camera check, so setup runs once even if a later step returns
                // early.
                _sceneLoader = null;
                _mapDataLoader = null;

                CameraController camController = _sceneRoot.GetComponentInChildren<CameraController>();
                if (camController == null)
                {
                    MyDebug.LogError(string.Format("场景[{0}]中的摄像机上没有挂上 CameraController 脚本！", mapScene.name));
                    return;
                }
                camController.InitCullingMask(CameraController.MaskType.Map);
                m_camera = camController.gameObject.GetComponent<Camera>();

                camController.CurrentMap = CurrentTileMap;
                if (master == null)
                {
                    MyDebug.LogError("主角没有加载出来");
                }
                camController.Target = master;
                camController.MaxViewHeight = mapConfig.ViewHeightMax;
                camController.MinViewHeight = mapConfig.ViewHeightMin;
                camController.InitOrthogSize();

                BoxCollider2D boxCollider = CurrentTileMap.gameObject.GetComponent<BoxCollider2D>();
                if (boxCollider == null)
                {
                    boxCollider = CurrentTileMap.gameObject.AddComponent<BoxCollider2D>();
                }
                // The trigger collider covers the whole map from its origin: a 40 by 20 map gets
                // size (40, 20) and offset (20, 10), spanning 0 to 40 and 0 to 20 locally.
                boxCollider.size = new Vector2(CurrentTileMap.MapSceneWidth, CurrentTileMap.MapSceneHeight);
                boxCollider.offset = new Vector2(boxCollider.size.x / 2.0f, boxCollider.size.y / 2.0f);
                boxCollider.isTrigger = true;

                EventTrigger _trigger = CurrentTileMap.gameObject.GetComponent<EventTrigger>();
                if (_trigger == null)
                {
                    _trigger = CurrentTileMap.gameObject.AddComponent<EventTrigger>();
                }
                // Existing entries are cleared so a reused TileMap does not get a second set of
                // pointer callbacks.
                _trigger.triggers.Clear();

                UnityAction<BaseEventData> downcall = new UnityAction<BaseEventData>(OnTouchDown);
                EventTrigger.Entry entry = new EventTrigger.Entry();
                entry.eventID = EventTriggerType.PointerDown;
                entry.callback.AddListener(downcall);
                _trigger.triggers.Add(entry);

                UnityAction<BaseEventData> upcall = new UnityAction<BaseEventData>(OnTouchUp);
                EventTrigger.Entry entry1 = new EventTrigger.Entry();
                entry1.eventID = EventTriggerType.PointerUp;
                entry1.callback.AddListener(upcall);
                _trigger.triggers.Add(entry1);

                UnityAction<BaseEventData> dragcall = new UnityAction<BaseEventData>(OnTouchDrag);
                EventTrigger.Entry entry2 = new EventTrigger.Entry();
                entry2.eventID = EventTriggerType.Drag;
                entry2.callback.AddListener(dragcall);
                _trigger.triggers.Add(entry2);

                master.CurrentMap = CurrentTileMap;

                #region 解析地图
                // The walk grid is indexed [x, y] over mapWidth by mapHeight; a cell is walkable
                // only when its collision type is Passable.
                Cell[,] toMap = new Cell[CurrentTileMap.mapWidth, CurrentTileMap.mapHeight];
                for (int i = 0; i < CurrentTileMap.mapWidth; i++)
                {
                    for (int j = 0; j < CurrentTileMap.mapHeight; j++)
                    {
                        Cell newCell = new Cell();
                        XY xy = new XY(i, j);
                        newCell.walkable = CurrentTileMap.GetCollisionByXY(xy) == eMapCollisionType.Passable ? true : false;
                        toMap[i, j] = newCell;
                    }
                }
                WayFinder = new AStar(toMap, true);
                #endregion

                OpenWindows();

                // A nonzero pending mission id resumes automatic pathfinding once the grid exists.
                if (master.IsAutoMissonId != 0)
                {
                    master.AutoPathfinding(master.IsAutoMissonId);
                }
            }
        }
        // While pressed, time accumulates; at 0.15 seconds, about nine frames at 60 fps, the press
        // becomes a long touch and the down event fires once with the latest position.
        if (m_isTouching && !m_isLongTouching)
        {
            m_touchTime += Time.deltaTime;
            if (m_touchTime >= 0.15f)
            {
                m_isLongTouching = true;
                if (longTouchDownEvent != null)
                    longTouchDownEvent(m_touchPos);
            }
        }
    }
    private void OnTouchDrag(BaseEventData data)
    {
        // Dragging always updates the stored position, but only a long touch forwards it.
        m_touchPos = data.currentInputModule.input.mousePosition;
        if (m_isLongTouching)
        {
            if (longTouchDragEvent != null)
                longTouchDragEvent(m_touchPos);
        }
    }
    private void OnTouchDown(BaseEventData data)
    {
        // A new press clears the master's click target and restarts the timer.
        master.clickTarget = null;
        m_isTouching = true;
        m_isLongTouching = false;
        m_touchTime = 0.0f;
        m_touchPos = data.currentInputModule.input.mousePosition;
    }
    private void OnTouchUp(BaseEventData data)
    {
        if (master != null)
        {
            // Any release stops automatic pathfinding.
            master.StopAutoPathfinding();
        }

        Vector2 pos = data.currentInputModule.input.mousePosition;
        if (m_isLongTouching)
        {
            if (longTouchUpEvent != null)
                longTouchUpEvent(pos);
        }
        else
        {
            // A short press is a tap: the screen point is converted through the map camera and the
            // master moves toward it.
            Vector3 worldpt = m_camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0.0f));
            master.StartTouchMove(worldpt, true);
        }
        // Reset so the next press starts fresh.
        m_isTouching = false;
        m_isLongTouching = false;
        m_touchTime = 0.0f;
        m_touchPos = Vector2.zero;
    }
    private void OpenWindows()
    {
        List<string> windowList = new List<string>();
        windowList.Add("WindowNameHead");
        windowList.Add("WindowLiftoff");
        windowList.Add("WindowChat");
        // The camping state decides whether WindowCamp or WindowMapMain is shown.
        if (master.CheckHeroState(eRoleFlags.Camping))
        {
            windowList.Add("WindowCamp");
        }
        else
        {
            windowList.Add("WindowMapMain");
        }
        windowList.Add("WindowMiniMap");

        // If the battle guide should still play, the map windows are not opened; instead a PVE
        // start for the guide battle is requested, unless the war world is already active.
        bool isPlay = Guidance.IsPlayGuid(GuidType.GuidType_FinishGuideBattle_, master.instanceId, master.m_MasterLevel);
        if (!isPlay)
        {
            Kernel<UIManager>.Instance().EnterScene(eSceneType.eSceneType_Map, windowList);
        }
        else
        {
            if (!Kernel.Instance().war.isActive)
            {
                PackageBody.Reset();
                PackageBody.WriteUint((uint)Guidance.GUID_WAR_TID);
                Kernel<NetworkManager>.Instance().SendToGame((ushort)Protocol.NmPveStartReq);
            }
        }
    }
    private void CloseWindows()
    {
        UIManager uiMgr = Kernel<UIManager>.Instance();
        if (uiMgr != null)
        {
            // Hides the map scene's windows as a group rather than closing them one by one.
            uiMgr.HideScene(eSceneType.eSceneType_Map);
        }
    }

    public void Hide()
    {
        // Hide and Show toggle the scene root and windows without unloading anything, removing and
        // re-adding the listeners to match.
        UnregisterEventListener();

        if (_sceneRoot != null)
        {
            _sceneRoot.SetActive(false);
        }
        CloseWindows();
    }

    public void Show()
    {
        RegisterEventListener();

        if (_sceneRoot != null)
        {
            _sceneRoot.SetActive(true);
        }
        OpenWindows();
    }
    private void Camping(XY centerXY)
    {
    }

    private void StrikeCamping()
    {
    }

    public static Master CreateMaster(EntityParam param)
    {
        // Only a MasterParam is accepted.
        if (!(param is MasterParam))
        {
            Debug.LogError("创建主角失败！传入的实体初始化参数不匹配！");
            return null;
        }
        if (master != null)
        {
            // An existing master is reset with the new parameters and reused rather than rebuilt.
            master.ResstMyself(param);
            return master;
        }
        master = new Master();

        // A failed Initialize clears the static, so no half-built master remains.
        if (!master.Initialize<MasterSprite>(param))
        {
            master = null;
            return null;
        }
        return master;
    }
    public static void DestoryMaster()
    {
        // Uninitializes and clears the static; Login calls this on Enter.
        if (master != null)
        {
            master.Uninitialize();
            master = null;
        }
    }
    #endregion
    #region 内部方法

    #region 内部静态方法
    /// <summary>
    /// 世界坐标到格子坐标的转换比率
    /// </summary>
    private static float m_CoordToTile = 1.25f;

    /// <summary>
    /// 格子坐标到世界坐标的转换比率
    /// </summary>
    private static float m_TileToCoord = 0.4f;

    /// <summary>
    /// 坐标转换成Tile数组的行列值
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public static void CoordinateToTile(float x, float y, out int tileX, out int tileY)
    {
        // Scales by 1.25 and floors, e.g. x 2.0 gives 2.5 and tile 2; a negative input such as
        // -0.1 gives -0.125, floors to -1, and is logged but still returned.
        tileX = Mathf.FloorToInt(x * m_CoordToTile);
        tileY = Mathf.FloorToInt(y * m_CoordToTile);
        if (tileX < 0 || tileY < 0)
        {
            MyDebug.LogError(string.Format("CoordinateToTile Error: x or y less than zero!"));
        }
    }
    /// <summary>
    /// 把Tile数组的行列值转换成坐标
    /// </summary>
    /// <param name="tileX">Tile行</param>
    /// <param name="tileY">Tile列</param>
    public static void TileToCoordinate(int tileX, int tileY, out float x, out float y)
    {
        // Scales by 0.4 with no rounding, e.g. tile 2 gives 0.8 and tile 5 gives 2.0.
        x = tileX * m_TileToCoord;
        y = tileY * m_TileToCoord;
    }
    #endregion

    #endregion
}
