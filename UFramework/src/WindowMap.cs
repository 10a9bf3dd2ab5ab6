/*
 * Map window that switches between a world view and a region view. The region view shows one map's
 * minimap with a marker for the master. ViewMiniMap reads the map config, starts an asynchronous
 * preload of the minimap from MapPool and computes the real map size. Update waits for that load,
 * spawns the minimap in place of any previous one and derives the real-to-minimap ratio. After
 * that, each frame it places and rotates the master marker while the viewed map is the current
 * one. OnDestroy returns the spawned minimap to the pool.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UFramework;

public class WindowMap : WindowBase
{
    public enum ViewModel
    {
        eRegion,    // 地区
        eWorld      // 世界
    }

    /// <summary>
    /// Changed only through SwitchToViewModel.
    /// </summary>
    public ViewModel CurViewModel { get; private set; }

    public GameObject mWorldRoot;
    public GameObject mRegionRoot;

    // 主角在小地图上的位置
    public RectTransform mMasterTrans; 
    // 小地图根节点
    public Transform mRegionMapRoot;

    // 当前地图的ID
    private int _curMapTId;
    // 小地图的资源名
    private string _miniMapResName;
    // 小地图资源加载器
    private PoolResLoadOperation _resLoader;
    // 小地图实例
    private Transform _regionMapTrans;
    // 当前主城地图的实际尺寸
    private Vector2 _realMapSize;
    // 当前地图的实际尺寸/小地图尺寸
    private Vector2 _mapRatio;
    // 小地图尺寸
    private Vector2 _miniMapSize;
    
    /// <summary>
    /// An int first parameter opens the region view for that map id; anything else opens the world
    /// view. The view is chosen before base.Init runs.
    /// </summary>
    public override bool Init(params object[] parms)
    {
        if (parms.Length == 0)
        {
            SwitchToViewModel(ViewModel.eWorld);
        }
        else if (parms[0] is int)
        {
            int tMapTID = (int)parms[0];
            ViewMiniMap(tMapTID);
        }
        else
        {
            SwitchToViewModel(ViewModel.eWorld);
        }

        return base.Init(parms);
    }

    void Update()
    {
        #region AsyncTryLoadMiniMap

        // 小地图加载成功
        if (_resLoader != null && _resLoader.IsDone())
        {
            // The loader is cleared first, so each completed load spawns exactly one minimap.
            _resLoader = null;

            Transform regionMapTrans = Kernel<MapPool>.Instance().SpawnObj(_miniMapResName, mRegionMapRoot);
            if (regionMapTrans != null)
            {
                // The previous minimap is returned only after the new one spawns; if spawning
                // fails, the old one stays.
                if (_regionMapTrans != null)
                {
                    Kernel<MapPool>.Instance().DespawnObj(_regionMapTrans);
                }
                _regionMapTrans = regionMapTrans;
                _regionMapTrans.localPosition = Vector3.zero;
                _regionMapTrans.localScale = Vector3.one;

                RectTransform rt = _regionMapTrans.gameObject.GetComponent<RectTransform>();
                RawImage ri = regionMapTrans.GetComponent<RawImage>();
                if (ri != null && ri.mainTexture != null)
                {
                    // The rect takes the texture's pixel size when a texture is present.
                    rt.sizeDelta = new Vector2(ri.mainTexture.width, ri.mainTexture.height);
                }

                _miniMapSize = rt.sizeDelta;
                // Example: a real size of 6400x3200 and a minimap of 640x320 give a ratio of (0.1,
                // 0.1).
                _mapRatio = new Vector2(_miniMapSize.x / _realMapSize.x, _miniMapSize.y / _realMapSize.y);
            }
        }
        else if (_resLoader != null)
        {
            // While a load is pending, the marker is not updated.
            return;
        }

        #endregion

        #region AsyncUpdateMasterTransOnMiniMap

        if (CurViewModel == ViewModel.eWorld) { return; }
        
        if (mMasterTrans == null) { return; }

        WorldManager worldMgr = Kernel<WorldManager>.Instance();
        if(worldMgr == null) { return; }

        Map curMap = worldMgr.map;
        // The marker moves only while the viewed map is the map the master is on.
        if (curMap == null || curMap.mapConfig == null || curMap.mapConfig.MapID != _curMapTId) { return; }

        Master master = Map.master;
        if (master == null) { return; }

        // Multiplying by 100 matches _realMapSize, which is also scaled by 100.
        Vector2 masterRealPos = master.GetPosition() * 100;

        Vector2 mappedPos = new Vector2(_mapRatio.x * masterRealPos.x, _mapRatio.y * masterRealPos.y);
        // The offset is half the minimap size. Example: ratio 0.1 and the master at (20,10) give
        // (200,100), which with a 640x320 minimap becomes (-120,-60).
        mMasterTrans.anchoredPosition = mappedPos - _miniMapSize * 0.5f; ;
        // Each step of the direction value turns the marker -45 degrees. Example: value 3 gives
        // -90.
        mMasterTrans.eulerAngles = new Vector3(0, 0, ((int)master.GetDirection() - 1) * -45);

        #endregion
    }

    void OnDestroy()
    {
        MapPool mapPool = Kernel<MapPool>.Instance();
        if(mapPool == null) { return; }

        if (_regionMapTrans != null)
        {
            mapPool.DespawnObj(_regionMapTrans);
            _regionMapTrans = null;
        }
    }

    public void OnClickViewMap(int mapId)
    {
        ViewMiniMap(mapId);
    }
    public void OnClickRegion()
    {
        WorldManager worldMgr = Kernel<WorldManager>.Instance();
        if(worldMgr == null) { return; }

        Map curMap = worldMgr.map;
        if(curMap == null) { return; }

        CFG_Map mapCfg = curMap.mapConfig;
        if(mapCfg == null) { return; }

        ViewMiniMap(mapCfg.MapID);
    }

    public void OnClickWorld()
    {
        SwitchToViewModel(ViewModel.eWorld);
    }

    private void SwitchToViewModel(ViewModel model)
    {
        CurViewModel = model;
        if (mRegionRoot != null)
        {
            mRegionRoot.SetActive(model == ViewModel.eRegion);
        }
        if(mWorldRoot != null)
        {
            mWorldRoot.SetActive(model == ViewModel.eWorld);
        }
    }

    private void ViewMiniMap(int mapTID)
    {
        ConfigLoaderManager cfgMgr = Kernel<ConfigLoaderManager>.Instance();
        if(cfgMgr == null) { return; }

        CFG_Map mapCfg =  cfgMgr.GetMapConfig(mapTID);
        if(mapCfg == null ) { return; }

        _curMapTId = mapTID;
        _miniMapResName = mapCfg.MinmapRes;
        _resLoader = Kernel<MapPool>.Instance().PreLoadTempRes(_miniMapResName);

        // Width is columns and height is rows, each multiplied by sTileHeight and by 100.
        _realMapSize = new Vector2(mapCfg.NodeCol * TileMap.sTileHeight * 100, mapCfg.NodeRow * TileMap.sTileHeight * 100);

        SwitchToViewModel(ViewModel.eRegion);

        if (mMasterTrans != null && 
            Kernel<WorldManager>.Instance() != null &&
            Kernel<WorldManager>.Instance().map != null && 
            Kernel<WorldManager>.Instance().map.mapConfig != null)
        {
            // The marker shows only when the viewed map is the one currently loaded.
            mMasterTrans.gameObject.SetActive(mapCfg.MapID == Kernel<WorldManager>.Instance().map.mapConfig.MapID);
        }
    }

    // 点击关闭按钮
    public void OnClickClose()
    {
        UIManager uiMgr = Kernel<UIManager>.Instance();
        if(uiMgr == null) { return; }

        uiMgr.CloseWindow(m_name, false);
    }
}
