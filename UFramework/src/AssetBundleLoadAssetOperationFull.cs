/*
 * Loads one asset out of an asset bundle. Update polls the manager for the loaded bundle and, when
 * it appears, starts a single asynchronous asset load of the requested type. IsDone ends the wait
 * when that load completes, or when the bundle lookup returned an error before any load started;
 * GetAsset then hands back the loaded asset (null after an error).
 */
using UnityEngine;

/// <summary>
/// 从资源包加载资源的请求。
/// </summary>
public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
{
    protected string m_AssetBundleName;
    protected string m_AssetName;
    protected System.Type m_Type;
    protected string m_DownloadingError;
    protected AssetBundleRequest m_Request;

    public AssetBundleLoadAssetOperationFull(string bundleName, string assetName, System.Type type)
    {
        m_AssetBundleName = bundleName;
        m_AssetName = assetName;
        m_Type = type;
    }

    public override T GetAsset<T>()
    {
        if (m_Request != null && m_Request.isDone)
            return m_Request.asset as T;
        return null;
    }

    public override void Update()
    {
        if (m_Request != null)
            return;

        LoadedAssetBundle bundle = Kernel<AssetBundleManager>.Instance().GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
        if (bundle != null)
            m_Request = bundle.m_AssetBundle.LoadAssetAsync(m_AssetName, m_Type);
    }

    public override bool IsDone()
    {
        if (m_Request == null && m_DownloadingError != null)
        {
            Debug.LogError(m_DownloadingError);
            return true;
        }

        bool retV = m_Request != null && m_Request.isDone;
        if (retV)
        {
            m_curProgress = m_maxProgress;
        }

        return retV;
    }
}
