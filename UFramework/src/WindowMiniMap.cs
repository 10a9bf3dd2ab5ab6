/*
 * Shows the minimap. Init sets the map name and creates one RenderTexture, shared across window
 * instances through a static field and sized from the RawImage's sizeDelta; it hands that texture
 * to the MiniMapCamera if one exists. Update keeps searching for the camera until it is found,
 * then gives it the same texture. Clicking opens the full map window for maps that have a minimap
 * resource.
 */
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class WindowMiniMap : WindowBase
{
    public Entity mMasterEntity;
    public RawImage mRawImage;
    public Text mMapNameText;

    private static RenderTexture s_renderTexture = null;
    private Vector2 _realMapSize;
    private Vector2 _miniMapSize;
    private Vector2 _mapRatio;
    private MiniMapCamera _cameraController;
    public RectTransform _masterTrans;
    private PoolResLoadOperation _resLoader;
    private string _miniMapResName;
    
    public override bool Init(params object[] parms)
    {
        if (!base.Init(parms))
        {
            return false;
        }

        WorldManager wmgr = Kernel<WorldManager>.Instance();
        if (wmgr == null)
        {
            return false;
        }

        Map cmap = wmgr.map;
        if (cmap == null || cmap.CurrentTileMap == null || cmap.mapConfig == null)
        {
            return false;
        }

        if (mMapNameText != null)
        {
            mMapNameText.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(cmap.mapConfig.MapNameID);
        }

        //找到矫正节点  确定渲染贴图宽高
        RectTransform rt = mRawImage.GetComponent<RectTransform>();
        Vector2 rsize = new Vector2(rt.sizeDelta.x, rt.sizeDelta.y);
        // Created only on the first open. Later opens reuse it at its original size, even if the
        // RawImage size has changed.
        if (s_renderTexture == null)
        {
            s_renderTexture = new RenderTexture((int)rsize.x, (int)rsize.y, 24, RenderTextureFormat.ARGB32);
        }
        mRawImage.texture = s_renderTexture;
        _cameraController = GameObject.FindObjectOfType<MiniMapCamera>();
        if (_cameraController != null)
        {
            _cameraController.SetRenderTexture(s_renderTexture);
        }

        return base.Init(parms);
    }

    void Update()
    {
        // Covers a camera that appears after Init; once it is assigned, no further lookups run.
        if (_cameraController == null)
        {
            _cameraController = GameObject.FindObjectOfType<MiniMapCamera>();
            if (_cameraController != null && s_renderTexture != null)
            {
                _cameraController.SetRenderTexture(s_renderTexture);
            }
        }
    }

    public void OnClick()
    {
        Map map = Kernel<WorldManager>.Instance().map;
        // The map window opens with the map id only when the minimap resource name is non-empty
        // and not the literal "null".
        if (map != null && !string.IsNullOrEmpty(map.mapConfig.MinmapRes) && !string.Equals(map.mapConfig.MinmapRes, "null"))
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowMap", map.mapConfig.MapID);
        }
    }
}
