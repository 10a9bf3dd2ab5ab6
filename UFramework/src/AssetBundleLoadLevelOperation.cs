/*
 * Loads a scene once its asset bundle is available. Update polls the manager for the loaded bundle
 * and, when it appears, starts a single asynchronous scene load, either additive or replacing the
 * current scene. IsDone ends the wait when that load completes, or when the bundle lookup returned
 * an error before any load started.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// 资源包加载逻辑基类。
/// </summary>
public abstract class AssetBundleLoadLevelOperationBase : AssetBundleLoadOperation
{
    protected bool m_isAdditive;

    /// <summary> 下载资源的请求 </summary>
    protected AsyncOperation m_Request;

    public AssetBundleLoadLevelOperationBase(string levelName, bool isAdditive, bool isActive)
    {
        LevelName = levelName;
        m_isAdditive = isAdditive;
    }

    public string LevelName
    {
        get;
        protected set;
    }
}

/// <summary>
/// 资源包加载场景逻辑。
/// </summary>
public class AssetBundleLoadLevelOperation : AssetBundleLoadLevelOperationBase
{
    protected string m_AssetBundleName;
    protected string m_DownloadingError;

    public AssetBundleLoadLevelOperation(string assetbundleName, string levelName, bool isAdditive, bool isActive)
        : base(levelName, isAdditive, isActive)
    {
        m_AssetBundleName = assetbundleName;
    }

    public override void Update()
    {
        Debug.Log(string.Format("Unsimulate loading scene '{0}' - {1}", m_AssetBundleName, 1));
        // Once the scene request exists, Update does nothing more, so the scene load is started
        // only once.
        if (m_Request != null)
            return;
        Debug.Log(string.Format("Unsimulate loading scene '{0}' - {1}", m_AssetBundleName, 2));
        LoadedAssetBundle bundle = Kernel<AssetBundleManager>.Instance().GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
        // While the bundle is missing, m_Request stays null and Update keeps polling on later
        // frames.
        if (bundle != null)
        {
            Debug.Log(string.Format("Unsimulate loading scene '{0}' - {1}", m_AssetBundleName, 3));
            if (m_isAdditive)
                m_Request = SceneManager.LoadSceneAsync(LevelName, LoadSceneMode.Additive);
            else
                m_Request = SceneManager.LoadSceneAsync(LevelName);
        }
    }

    public override bool IsDone()
    {
        // Return if meeting downloading error.
        // m_DownloadingError might come from the dependency downloading.
        if (m_Request == null && m_DownloadingError != null)
        {
            Debug.LogError(m_DownloadingError);
            return true;
        }
        if (m_Request != null)
        {
            Debug.Log(string.Format("Unsimulate loading scene '{0}' - progress = {1}", m_AssetBundleName, m_Request.progress));
        }

        bool retV = m_Request != null && m_Request.isDone;
        // Progress jumps straight to the maximum on completion and stays at its initial value
        // until then.
        if (retV)
        {
            m_curProgress = m_maxProgress;
        }

        return retV;
    }
}
