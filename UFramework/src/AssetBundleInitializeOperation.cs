/*
 * Drives asset bundle start-up as a state machine that advances one step on each Update call until
 * IsDone sees Done or Failed. It first loads the local manifest bundle. If remote checking is on,
 * it then loads the server manifest, compares each listed bundle's hash with what the manager
 * already holds, and fetches the differing bundles one at a time. It finishes by loading the asset
 * record. A failure on the remote side switches back to the local manifest and the local asset
 * record, and only a failure with local data ends in Failed. All loading goes through the instance
 * returned by Kernel<AssetBundleManager>.Instance(), and each state polls it instead of waiting.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// AssetBundle初始化操作。
/// </summary>
public class AssetBundleInitializeOperation : AssetBundleLoadOperation
{
    /// <summary>
    /// Update normally visits these steps in declared order. The two record steps are alternative
    /// endings, and Done and Failed are the terminal states IsDone checks for.
    /// </summary>
    public enum AssetBundleInitializeProgress
    {
        Start,                          // 开始。
        DownloadLocalManifestAssetBundle,
        LoadLocalManifestAsset,         
        DownloadRemoteManifestAssetBundle,
        LoadRemoteManifestAsset,        // 加载清单文件资源。
        DownloadAssetBundles,
        DownloadLocalAssetRecord,
        DownloadRemoteAssetRecord,
        Done,                           // 完成。
        Failed
    }

    protected bool m_IsOpenRemote;
    protected string m_ManifestName;
    /// <summary>
    /// Name of the bundle being fetched in DownloadAssetBundles; an empty value means no fetch is
    /// in flight, so the next queued name can be taken.
    /// </summary>
    protected string m_DownloadingAssetBundleName = string.Empty;
    /// <summary>
    /// These error strings are filled by GetLoadedAssetBundle. A null bundle with an empty error
    /// means the load is still running, and a non-empty error means it failed.
    /// </summary>
    protected string m_DownloadLocalManifestAssetBundleError;
    protected string m_DownloadRemoteManifestAssetBundleError;
    protected string m_DownloadRemoteAssetBundleError;
    protected AssetBundleRequest m_LocalManifestRequest;
    protected AssetBundleRequest m_RemoteManifestRequest;
    /// <summary> 本地AB信息 </summary>
    private AssetBundleManifest m_LocalAssetBundleManifest;
    /// <summary> 远端AB信息 </summary>
    private AssetBundleManifest m_RemoteAssetBundleManifest;
    /// <summary> AB初始化流程步骤 </summary>
    private AssetBundleInitializeProgress m_Progress;
    /// <summary> 需要下载的AB列表 </summary>
    private List<string> m_NeedDownloadAssetBundles = new List<string>();
    public AssetBundleInitializeProgress Progress
    {
        get { return m_Progress; }
    }
    /// <summary>
    /// 构造方法。
    /// </summary>
    public AssetBundleInitializeOperation(string ManifestName, bool IsOpenRemote = false)
    {
        m_ManifestName = ManifestName;
        m_IsOpenRemote = IsOpenRemote;
    }

    public override void Update()
    {
        switch (m_Progress)
        {
            case AssetBundleInitializeProgress.Start:
                // Only starts the manifest bundle load; the next state polls for the result on
                // later frames.
                Kernel<AssetBundleManager>.Instance().LoadAssetBundleManifest(true);
                m_Progress = AssetBundleInitializeProgress.DownloadLocalManifestAssetBundle;
                Debug.Log("AssetBundleManager - Init Start.");
                break;
            case AssetBundleInitializeProgress.DownloadLocalManifestAssetBundle:
                // If the bundle is still missing and there is no error, the state stays put and
                // polls again next frame. A non-empty error fails start-up, because there is no
                // earlier manifest to fall back to.
                LoadedAssetBundle localManifestAB = Kernel<AssetBundleManager>.Instance().GetLoadedAssetBundle(m_ManifestName, out m_DownloadLocalManifestAssetBundleError);
                if (localManifestAB != null)
                {
                    // Unity stores the manifest object inside a manifest bundle under the asset
                    // name AssetBundleManifest.
                    m_LocalManifestRequest = localManifestAB.m_AssetBundle.LoadAssetAsync("AssetBundleManifest", typeof(AssetBundleManifest));
                    m_Progress = AssetBundleInitializeProgress.LoadLocalManifestAsset;
                }
                else if (!string.IsNullOrEmpty(m_DownloadLocalManifestAssetBundleError))
                {
                    m_Progress = AssetBundleInitializeProgress.Failed;
                }
                Debug.Log("AssetBundleManager - Download local manifest.");
                break;
            case AssetBundleInitializeProgress.LoadLocalManifestAsset:
                // Without a request there is no local manifest to wait for, so start-up fails.
                if (m_LocalManifestRequest == null)
                {
                    m_Progress = AssetBundleInitializeProgress.Failed;
                }
                else if (m_LocalManifestRequest.isDone)
                {
                    // The as-cast yields null if the loaded asset is not an AssetBundleManifest,
                    // and that value is passed on unchanged.
                    m_LocalAssetBundleManifest = m_LocalManifestRequest.asset as AssetBundleManifest;
                    // 拿到了本地的AB总清单。
                    Kernel<AssetBundleManager>.Instance().OnLocalAssetBundleManifestDownloaded(m_LocalAssetBundleManifest);
                    // 是否需要检查更新。
                    if (m_IsOpenRemote == true)
                    {
                        // The manifest bundle is unloaded and requested again with argument false;
                        // the next state polls the same m_ManifestName for the result.
                        Kernel<AssetBundleManager>.Instance().UnloadAssetBundleManifest();
                        Kernel<AssetBundleManager>.Instance().LoadAssetBundleManifest(false);
                        // 检查文件列表的清单文件更新。
                        m_Progress = AssetBundleInitializeProgress.DownloadRemoteManifestAssetBundle;
                    }
                    else
                    {
                        // Without remote checking, the local asset record is requested straight
                        // away and no hashes are compared.
                        Kernel<AssetBundleManager>.Instance().DownloadAssetRecord(true);
                        m_Progress = AssetBundleInitializeProgress.DownloadLocalAssetRecord;
                    }
                }
                Debug.Log("AssetBundleManager - Load local manifest.");
                break;
            case AssetBundleInitializeProgress.DownloadRemoteManifestAssetBundle:
                // Uses the same polling rule as the local step, but an error here is not fatal.
                // The kept local manifest is handed back to the manager and start-up continues
                // with the local asset record.
                LoadedAssetBundle remoteManifestAB = Kernel<AssetBundleManager>.Instance().GetLoadedAssetBundle(m_ManifestName, out m_DownloadRemoteManifestAssetBundleError);
                if (remoteManifestAB != null)
                {
                    m_RemoteManifestRequest = remoteManifestAB.m_AssetBundle.LoadAssetAsync("AssetBundleManifest",typeof (AssetBundleManifest));
                    m_Progress = AssetBundleInitializeProgress.LoadRemoteManifestAsset;
                }
                else if (!string.IsNullOrEmpty(m_DownloadRemoteManifestAssetBundleError))
                {
                    //远端AB清单读取失败，使用本地缓存资源。
                    Kernel<AssetBundleManager>.Instance().OnLocalAssetBundleManifestDownloaded(m_LocalAssetBundleManifest);
                    Kernel<AssetBundleManager>.Instance().DownloadAssetRecord(true);
                    m_Progress = AssetBundleInitializeProgress.DownloadLocalAssetRecord;
                }
                Debug.Log("AssetBundleManager - Download remote manifest.");
                break;
            case AssetBundleInitializeProgress.LoadRemoteManifestAsset:
                if (m_RemoteManifestRequest == null || (m_RemoteManifestRequest.isDone && !(m_RemoteManifestRequest.asset is AssetBundleManifest)))
                {
                    //远端AB清单读取失败，使用本地缓存资源。
                    Kernel<AssetBundleManager>.Instance().OnLocalAssetBundleManifestDownloaded(m_LocalAssetBundleManifest);
                    Kernel<AssetBundleManager>.Instance().DownloadAssetRecord(true);
                    m_Progress = AssetBundleInitializeProgress.DownloadLocalAssetRecord;
                }
                else if (m_RemoteManifestRequest.isDone)
                {
                    m_RemoteAssetBundleManifest = m_RemoteManifestRequest.asset as AssetBundleManifest;
                    // Builds the download queue. A bundle is queued when the manager has no info
                    // for it or when its stored hash differs from the server's. For example, with
                    // local {a:h1, b:h2} and remote {a:h1, b:h3, c:h4}, b and c are queued and a
                    // is skipped.
                    string[] abs = m_RemoteAssetBundleManifest.GetAllAssetBundles();
                    for (int i = 0; i < abs.Length; i++)
                    {
                        AssetBundleInfo abInfo = Kernel<AssetBundleManager>.Instance().GetAssetBundleInfo(abs[i]);
                        // 之前加载过，看hash值是否一样。
                        if (abInfo != null)
                        {
                            Hash128 localhash = abInfo.assetBundleHash;
                            Hash128 remotehash = m_RemoteAssetBundleManifest.GetAssetBundleHash(abs[i]);
                            if (!localhash.Equals(remotehash))
                            {
                                m_NeedDownloadAssetBundles.Add(abs[i]);
                            }

                        }
                        else
                        {
                            m_NeedDownloadAssetBundles.Add(abs[i]);
                        }
                    }
                    // The manager is switched to the remote manifest before the first bundle fetch
                    // starts in the next state.
                    Kernel<AssetBundleManager>.Instance().UnloadAssetBundleManifest();
                    Kernel<AssetBundleManager>.Instance().OnRemoteAssetBundleManifestDownloaded(m_RemoteAssetBundleManifest);
                    m_Progress = AssetBundleInitializeProgress.DownloadAssetBundles;
                }
                Debug.Log("AssetBundleManager - Load local manifest.");
                break;
            case AssetBundleInitializeProgress.DownloadAssetBundles:
                // Bundles are fetched one at a time. When idle, this step takes the head of the
                // queue and starts its load; on later frames it polls that name until the load
                // finishes or fails.
                if (string.IsNullOrEmpty(m_DownloadingAssetBundleName))
                {
                    if (m_NeedDownloadAssetBundles.Count == 0)
                    {
                        // 如果没有需要下载的资源，需要看看asset记录文件有没有更新
                        Kernel<AssetBundleManager>.Instance().DownloadAssetRecord(false);
                        m_Progress = AssetBundleInitializeProgress.DownloadRemoteAssetRecord;
                    }
                    else
                    {
                        m_DownloadingAssetBundleName = m_NeedDownloadAssetBundles[0];
                        m_NeedDownloadAssetBundles.RemoveAt(0);
                        Kernel<AssetBundleManager>.Instance().LoadAssetBundle(m_DownloadingAssetBundleName, false);
                    }
                }
                else
                {
                    LoadedAssetBundle dlAB = Kernel<AssetBundleManager>.Instance().GetLoadedAssetBundle(m_DownloadingAssetBundleName, out m_DownloadRemoteAssetBundleError);
                    // A null bundle with no error means the fetch is still running, so nothing
                    // changes this frame.
                    if (dlAB == null)
                    {
                        // One failed bundle abandons the rest of the queue and puts the manager
                        // back on the local manifest. Bundles fetched earlier are left as they
                        // are.
                        if (!string.IsNullOrEmpty(m_DownloadRemoteAssetBundleError))
                        {
                            // 远端AB文件读取失败，使用本地缓存的资源
                            Kernel<AssetBundleManager>.Instance().OnLocalAssetBundleManifestDownloaded(m_LocalAssetBundleManifest);
                            Kernel<AssetBundleManager>.Instance().DownloadAssetRecord(true);
                            m_Progress = AssetBundleInitializeProgress.DownloadLocalAssetRecord;
                        }
                    }
                    else
                    {
                        // 卸载没用的依赖包。
                        Kernel<AssetBundleManager>.Instance().UnloadAssetBundle(m_DownloadingAssetBundleName);
                        // Clearing the name lets the next frame take the following queue entry.
                        m_DownloadingAssetBundleName = string.Empty;
                    }
                }
                Debug.Log("AssetBundleManager - Download assetbundle.");
                break;
            case AssetBundleInitializeProgress.DownloadRemoteAssetRecord:
                // Waits until the record load has stopped. If it stopped without a loaded record,
                // start-up falls back to the local manifest and the local record.
                if (!Kernel<AssetBundleManager>.Instance().IsLoadingAssetRecord())
                {
                    if (Kernel<AssetBundleManager>.Instance().IsAssetRecordLoaded())
                    {
                        m_Progress = AssetBundleInitializeProgress.Done;
                    }
                    else
                    {
                        // 远端AB文件读取失败，使用本地缓存的资源
                        Kernel<AssetBundleManager>.Instance().OnLocalAssetBundleManifestDownloaded(m_LocalAssetBundleManifest);
                        Kernel<AssetBundleManager>.Instance().DownloadAssetRecord(true);
                        m_Progress = AssetBundleInitializeProgress.DownloadLocalAssetRecord;
                    }
                }
                Debug.Log("AssetBundleManager - Download remote asset record.");
                break;
            case AssetBundleInitializeProgress.DownloadLocalAssetRecord:
                // The local record is the last resort; if it is not loaded either, start-up ends
                // in Failed.
                if (!Kernel<AssetBundleManager>.Instance().IsLoadingAssetRecord())
                {
                    if (Kernel<AssetBundleManager>.Instance().IsAssetRecordLoaded())
                    {
                        m_Progress = AssetBundleInitializeProgress.Done;
                    }
                    else
                    {
                        m_Progress = AssetBundleInitializeProgress.Failed;
                    }
                }
                Debug.Log("AssetBundleManager - Download local asset record.");
                break;
            case AssetBundleInitializeProgress.Done:
                // Terminal state; further Update calls only log.
                Debug.Log("AssetBundleManager - Init done.");
                break;
            default:
                // Catches Failed and any unexpected value, and keeps the state at Failed.
                m_Progress = AssetBundleInitializeProgress.Failed;
                Debug.Log("AssetBundleManager - Init failed.");
                break;
        }
    }

    /// <summary>
    /// Failed also counts as done, so a coroutine yielding on this operation stops waiting. Callers
    /// must read Progress to tell success from failure.
    /// </summary>
    public override bool IsDone()
    {
        if (m_Progress == AssetBundleInitializeProgress.Done ||
            m_Progress == AssetBundleInitializeProgress.Failed)
        {
            return true;
        }
        return false;
    }
}
