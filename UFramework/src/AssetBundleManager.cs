using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using Mono.Xml;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

/// <summary>
/// You have to initialize the asset bundle manager befor any loads of asset.
/// </summary>
public class AssetInAssetBundle
{
    public string assetName;
    public string assetBundleName;
}

public class AssetBundleInfo
{
    public string assetBundleName;
    public string assetBundlePath;
    public Hash128 assetBundleHash;
}

public class LoadedAssetBundle
{
    public AssetBundle m_AssetBundle;
    public int m_ReferencedCount;

    public LoadedAssetBundle(AssetBundle assetBundle)
    {
        m_AssetBundle = assetBundle;
        m_ReferencedCount = 1;
    }
}

public class AssetBundleManager : Kernel<AssetBundleManager>
{
    /// <summary>
    /// AssetBundleManifest object. 
    /// </summary>
    private AssetBundleManifest m_AssetBundleManifest;
    /// <summary>
    /// Asset bundle root path.
    /// </summary>
    private string m_LocalAssetBundleRootPath = string.Empty;
    private string m_RemoteAssetBundleRootPath = string.Empty;
    /// <summary>
    /// 下载目录
    /// </summary>
    private const string m_RemoteAssetBundleUrl = "http://203.0.113.10/";
    /// <summary>
    /// Definition the variations which occur in asset bundle names to be loaded.
    /// </summary>
    private string[] m_Variants = new string[] {};
    /// <summary>
    /// Use to store the asset bundle name and asset bundle key-value pairs locally.
    /// </summary>
    private Dictionary<string, string> m_AssetRecords = new Dictionary<string, string>();
    private Dictionary<string, AssetBundleInfo> m_AssetBundleInfos = new Dictionary<string, AssetBundleInfo>();
    /// <summary>
    /// Loaded asset bundle Dictionary.
    /// </summary>
    public Dictionary<string, LoadedAssetBundle> m_LoadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();
    /// <summary>
    /// Download www Dictionary.
    /// </summary>
    private Dictionary<string, WWW> m_DownloadingWWWs = new Dictionary<string, WWW>();
    /// <summary>
    /// Store the errors Dictionary while downloading.
    /// </summary>
    private Dictionary<string, string> m_DownloadingErrors = new Dictionary<string, string>();
    /// <summary>
    /// Switch the schedule of per framework, one by one.
    /// </summary>
    private List<AssetBundleLoadOperation> m_InProgressOperations = new List<AssetBundleLoadOperation>();
    /// <summary>
    /// The asset bundle has dependencies Dictionary.
    /// </summary>
    private Dictionary<string, string[]> m_Dependencies = new Dictionary<string, string[]>();

    private List<string> m_keysToRemove = new List<string>();

    private WWW m_DownloadingAssetRecordWWW = null;
    /// <summary>
    /// Variants which is used to define the active variants.
    /// </summary>
    public string[] Variants
    {
        get { return m_Variants; }
        set { m_Variants = value; }
    }

    /// <summary>
    /// Get the platform file name.
    /// </summary>
    /// <param name="platform">Platform.</param>
    private static string GetPlatformFolderForAssetBundles(RuntimePlatform platform)
    {
        switch (platform)
        {
            case RuntimePlatform.Android:
                return "Android";
            case RuntimePlatform.IPhonePlayer:
                return "iOS";
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                return "Windows";
            default:
                return null;
        }
    }

    public static string GetLocalAssetBundlesPath(string platformFolder)
    {
        string fullPath = string.Empty;
        fullPath = string.Format("{0}/AssetBundles/{1}/", Application.streamingAssetsPath, platformFolder);
        Debug.Log("fullPath = " + fullPath);

        return fullPath;
    }

    /// <summary>
    /// Load the asset async from asset bundle.
    /// </summary>
    /// <returns>The asset async.</returns>
    /// <param name="assetName">Asset name.</param>
    /// <param name="type">Asset type.</param>
    public AssetBundleLoadAssetOperation LoadAssetAsync(string assetName, Type type)
    {
        if (string.IsNullOrEmpty(assetName) || assetName.ToLower().Equals("null"))
        {
            Debug.LogError(string.Format("The asset's name shouldn't be null or empty!", assetName));
            return null;
        }

        AssetBundleLoadAssetOperation operation = null;
        if (!m_AssetRecords.ContainsKey(assetName))
        {
            Debug.LogError(string.Format("There is no asset with name \"{0}\" in asset records dictionary!", assetName));
            return null;
        }
        
        string assetBundleName = m_AssetRecords[assetName];
        if (!m_AssetBundleInfos.ContainsKey(assetBundleName))
        {
            Debug.LogError(string.Format("Failed to find the path of asset bundle with name {0}!", assetBundleName));
            return null;
        }

        LoadAssetBundle(assetBundleName);
        operation = new AssetBundleLoadAssetOperationFull(assetBundleName, assetName, type);
        m_InProgressOperations.Add(operation);

        return operation;
    }

    /// <summary>
    /// Async to load asset bundle and scene.
    /// </summary>
    /// <returns>The level async.</returns>
    /// <param name="levelName">Level name.</param>
    /// <param name="isAdditive">If set to <c>true</c> is additive.</param>
    /// <param name="isActive">If set to <c>true</c> is active.</param>
    public AssetBundleLoadLevelOperationBase LoadLevelAsync(string levelName, bool isAdditive, bool isActive)
    {
        if (!m_AssetRecords.ContainsKey(levelName))
        {
            Debug.LogError(string.Format("There is no scene with name \"{0}\" in asset records dictionary!", levelName));
            return null;
        }

        string assetBundleName = m_AssetRecords[levelName];
        AssetBundleLoadLevelOperationBase operation = null;
        Debug.Log(string.Format("Unsimulate loading scene '{0}'", levelName));

        if (!m_AssetBundleInfos.ContainsKey(assetBundleName))
        {
            Debug.LogError(string.Format("Failed to find the path of asset bundle with name {0}!", assetBundleName));
            return null;
        }

        // Load the asset from local disk or remote web server.
        LoadAssetBundle(assetBundleName);
        operation = new AssetBundleLoadLevelOperation(assetBundleName, levelName, isAdditive, isActive);
        m_InProgressOperations.Add(operation);

        return operation;
    }

    /// <summary>
    /// Get loaded asset bundle if the asset bundle isn't null.
    /// </summary>
    /// <returns>The loaded asset bundle.</returns>
    /// <param name="assetBundleName">Asset bundle name.</param>
    /// <param name="error">Errors.</param>
    public LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
    {
        if (m_DownloadingErrors.TryGetValue(assetBundleName, out error))
            return null;

        LoadedAssetBundle bundle = null;
        m_LoadedAssetBundles.TryGetValue(assetBundleName, out bundle);
        if (bundle == null)
            return null;

        // No dependencies are recorded, only the bundle itself is required.
        string[] dependencies = null;
        if (!m_Dependencies.TryGetValue(assetBundleName, out dependencies))
            return bundle;

        // Make sure all dependencies are loaded
        foreach (var dependency in dependencies)
        {
            if (m_DownloadingErrors.TryGetValue(dependency, out error))
                return bundle;

            // Wait all the dependent assetBundles being loaded.
            LoadedAssetBundle dependentBundle;
            m_LoadedAssetBundles.TryGetValue(dependency, out dependentBundle);
            if (dependentBundle == null)
                return null;
        }

        return bundle;
    }

    /// <summary>
    /// Load the asset bundle locally or remotely
    /// </summary>
    /// <param name="assetBundleName">Asset bundle name.</param>
    /// <param name="isLoadDependencies">If set to <c>true</c> is load dependencies.</param>
    public void LoadAssetBundle(string assetBundleName, bool isLoadDependencies = true)
    {
        // Remap the asset bundle name if there is active variants.
        assetBundleName = RemapVariantName(assetBundleName);

        // If the asset bundle hasn't already been loaded or is loading, load it.
        bool isAlreadyProcessed = LoadAssetBundleInternal(assetBundleName, m_AssetBundleInfos[assetBundleName].assetBundlePath);

        // If we need to load dependencies do it now.
        if (isLoadDependencies)
        {
            if (isAlreadyProcessed)
                LoadDependencies(assetBundleName);
        }
    }

    public void UnloadAssetBundle(string assetBundleName)
    {
        UnloadAssetBundleInternal(assetBundleName);
        if (!m_LoadedAssetBundles.ContainsKey(assetBundleName))
            UnloadDependencies(assetBundleName);
    }

    protected bool LoadAssetBundleInternal(string assetBundleName, string assetBundlePath)
    {
        // Check if the asset bundle has already been processed.
        LoadedAssetBundle loadedAssetBundle = null;
        m_LoadedAssetBundles.TryGetValue(assetBundleName, out loadedAssetBundle);

        if (loadedAssetBundle != null)
        {
            loadedAssetBundle.m_ReferencedCount++;
            return false;
        }

        // Check if the asset bundle has already been requested.
        if (m_DownloadingErrors.ContainsKey(assetBundleName))
            return false;

        //Check if www object of the asset bundle has exited.
        if (m_DownloadingWWWs.ContainsKey(assetBundleName))
            return false;

        // Load the asset locally or remotely from web server.
        string url = assetBundlePath;

		WWW download = WWW.LoadFromCacheOrDownload(url, m_AssetBundleManifest.GetAssetBundleHash(assetBundleName), 0);
        m_DownloadingWWWs.Add(assetBundleName, download);

        return true;
    }

    protected void LoadDependencies(string assetBundleName)
    {
        if (m_AssetBundleManifest == null)
        {
            Debug.LogError("Please initialize AssetBundleManifest by calling AssetBundleManager.Initialize()");
            return;
        }

        //Get in dependencies.
        string[] dependencies = m_AssetBundleManifest.GetAllDependencies(assetBundleName);
        if (dependencies.Length == 0)
            return;

        for (int i = 0; i < dependencies.Length; i++)
            dependencies[i] = RemapVariantName(dependencies[i]);

        //Record and load all dependencies.
        m_Dependencies.Add(assetBundleName, dependencies);
        for (int i = 0; i < dependencies.Length; i++)
            LoadAssetBundleInternal(dependencies[i], m_AssetBundleInfos[dependencies[i]].assetBundlePath);
    }

    protected void UnloadDependencies(string assetBundleName)
    {
        // Get dependecies for defined asset bundle.
        string[] dependencies = null;
        if (!m_Dependencies.TryGetValue(assetBundleName, out dependencies))
            return;

        // Unload all the assets which is dependent.
        foreach (var dependency in dependencies)
            UnloadAssetBundleInternal(dependency);
        
        // Remove the asset bundle and its dependencies from the Dictinary.
        m_Dependencies.Remove(assetBundleName);
    }

    protected void UnloadAssetBundleInternal(string assetBundleName)
    {
        string error;
        LoadedAssetBundle bundle = GetLoadedAssetBundle(assetBundleName, out error);
        if (bundle == null)
            return;

        if (--bundle.m_ReferencedCount == 0)
        {
            bundle.m_AssetBundle.Unload(false);
            m_LoadedAssetBundles.Remove(assetBundleName);
        }
    }

    protected string RemapVariantName(string assetBundleName)
    {
        string[] bundlesWithVariant = m_AssetBundleManifest.GetAllAssetBundlesWithVariant();

        // If the asset bundle doesn't have variant, simply return it.
        if (bundlesWithVariant.Contains(assetBundleName) == false)
            return assetBundleName;

        string[] split = assetBundleName.Split('.');

        int bestFit = int.MaxValue;
        int bestFitIndex = -1;

        // Loop all the assetBundles with variant to find the best fit variant assetBundle.
        for (int i = 0; i < bundlesWithVariant.Length; i++)
        {
            string[] curSplit = bundlesWithVariant[i].Split('.');

            if (curSplit[0] != split[0])
                continue;

            int found = Array.IndexOf(m_Variants, curSplit[1]);

            if (found != -1 && found < bestFit)
            {
                bestFit = found;
                bestFitIndex = i;
            }
        }

        if (bestFitIndex != -1)
            return bundlesWithVariant[bestFitIndex];
        else
            return assetBundleName;
    }

    void Update()
    {
        // Collect all the finished WWWs.
        m_keysToRemove.Clear();
        if (m_DownloadingWWWs.Count > 0)
        {
            foreach (var keyValue in m_DownloadingWWWs)
            {
                WWW download = keyValue.Value;

                // If downloading fails.
                if (!string.IsNullOrEmpty(download.error))
                {
                    m_DownloadingErrors.Add(keyValue.Key, download.error);
                    m_keysToRemove.Add(keyValue.Key);
                    continue;
                }

                // If downloading succeeds.
                if (download.isDone)
                {
                    m_LoadedAssetBundles.Add(keyValue.Key, new LoadedAssetBundle(download.assetBundle));
                    m_keysToRemove.Add(keyValue.Key);
                }
            }
        }

        // Remove the finished WWWs.
        for (int i = 0; i < m_keysToRemove.Count; i++)
        {
            string key = m_keysToRemove[i];
            WWW download = m_DownloadingWWWs[key];
            m_DownloadingWWWs.Remove(key);

            download.Dispose();
            download = null;
        }

        for (int i = 0; i < m_InProgressOperations.Count;)
        {
            m_InProgressOperations[i].Update();
            if (m_InProgressOperations[i].IsDone())
            {
                m_InProgressOperations.RemoveAt(i);
            }
            else
                i++;
        }
    }
    
    public AssetBundleInitializeOperation Initialize()
    {
        m_LocalAssetBundleRootPath = string.Empty;
        m_RemoteAssetBundleRootPath = string.Empty;
        m_AssetBundleManifest = null;
        m_AssetRecords.Clear();
        m_AssetBundleInfos.Clear();
        foreach (var loaded in m_LoadedAssetBundles.Values)
        {
            if (loaded.m_AssetBundle != null)
                loaded.m_AssetBundle.Unload(false);
        }
        m_LoadedAssetBundles.Clear();
        m_DownloadingWWWs.Clear();
        m_DownloadingErrors.Clear();
        m_InProgressOperations.Clear();
        m_Dependencies.Clear();
        m_DownloadingAssetRecordWWW = null;

        string platformFolder = string.Empty;
        platformFolder = GetPlatformFolderForAssetBundles(Application.platform);

        m_LocalAssetBundleRootPath = GetLocalAssetBundlesPath(platformFolder);

        if (m_RemoteAssetBundleUrl.EndsWith("/"))
        {
            m_RemoteAssetBundleRootPath = string.Format("{0}{1}/", m_RemoteAssetBundleUrl, platformFolder);
        }
        else
        {
            m_RemoteAssetBundleRootPath = string.Format("{0}/{1}/", m_RemoteAssetBundleUrl, platformFolder);
        }

        AssetBundleInitializeOperation operation = new AssetBundleInitializeOperation(platformFolder, false);
        m_InProgressOperations.Add(operation);

        return operation;
    }

    /// <summary>
    /// Load the asset bundle manifest from local path or remote url.
    /// </summary>
    /// <returns>The asset bundle manifest.</returns>
    /// <param name="isLocal">If set to <c>true</c> is local.</param>
    public string LoadAssetBundleManifest(bool isLocal)
    {
        string platformFolder = string.Empty;
        platformFolder = GetPlatformFolderForAssetBundles(Application.platform);

        // The WWW has already exits, so return.
        if (m_DownloadingWWWs.ContainsKey(platformFolder))
        {
            return null;
        }

        // Create the WWW object and add it to m_DownloadingWWWs.
        WWW download = null;
        if (isLocal)
        {
            download = new WWW(string.Format("{0}{1}", m_LocalAssetBundleRootPath, platformFolder));
        }
        else
        {
            download = new WWW(string.Format("{0}{1}", m_RemoteAssetBundleRootPath, platformFolder));
        }

        m_DownloadingWWWs.Add(platformFolder, download);

        return platformFolder;
    }

    public void UnloadAssetBundleManifest()
    {
        string platformFolder = GetPlatformFolderForAssetBundles(Application.platform);

        string error;
        LoadedAssetBundle bundle = GetLoadedAssetBundle(platformFolder, out error);
        if (bundle == null)
        {
            return;
        }

        if (--bundle.m_ReferencedCount == 0)
        {
            bundle.m_AssetBundle.Unload(false);
            m_LoadedAssetBundles.Remove(platformFolder);
        }
    }

    /// <summary>
    /// After the AssetBundleManifest from remote asset bundle is downloaded successfuly, call this func.
    /// </summary>
    /// <param name="manifest">Manifest.</param>
    public void OnRemoteAssetBundleManifestDownloaded(AssetBundleManifest manifest)
    {
        m_AssetBundleManifest = manifest;

        string[] allAssetBundle = manifest.GetAllAssetBundles();
        for (int i = 0; i < allAssetBundle.Length; i++)
        {
            AssetBundleInfo info = null;
            if (m_AssetBundleInfos.ContainsKey(allAssetBundle[i]))
            {
                info = m_AssetBundleInfos[allAssetBundle[i]];
                info.assetBundlePath = string.Format("{0}{1}", m_RemoteAssetBundleRootPath, allAssetBundle[i]);
                info.assetBundleHash = m_AssetBundleManifest.GetAssetBundleHash(allAssetBundle[i]);
            }
            else
            {
                info = new AssetBundleInfo();
                info.assetBundleName = allAssetBundle[i];
                info.assetBundlePath = string.Format("{0}{1}", m_RemoteAssetBundleRootPath, allAssetBundle[i]);
                info.assetBundleHash = m_AssetBundleManifest.GetAssetBundleHash(allAssetBundle[i]);
                m_AssetBundleInfos.Add(allAssetBundle[i], info);
            }
        }
    }

    /// <summary>
    /// After the AssetBundleManifest from local asset bundle is downloaded successfuly, call this func.
    /// </summary>
    /// <param name="manifest">Manifest.</param>
    public void OnLocalAssetBundleManifestDownloaded(AssetBundleManifest manifest)
    {
        m_AssetBundleManifest = manifest;
        m_AssetBundleInfos.Clear();

        if (m_AssetBundleManifest != null)
        {
            string[] allAssetBundle = manifest.GetAllAssetBundles();
            for (int i = 0; i < allAssetBundle.Length; i++)
            {
                AssetBundleInfo info = new AssetBundleInfo();
                info.assetBundleName = allAssetBundle[i];
                info.assetBundlePath = string.Format("{0}{1}", m_LocalAssetBundleRootPath, allAssetBundle[i]);
                info.assetBundleHash = m_AssetBundleManifest.GetAssetBundleHash(allAssetBundle[i]);
                m_AssetBundleInfos.Add(allAssetBundle[i], info);
            }
        }
    }

    public void DownloadAssetRecord(bool isLocal)
    {
        StartCoroutine(LoadAssetRecord(isLocal));
    }

    public AssetBundleInfo GetAssetBundleInfo(string assetBundleName)
    {
        if (null == m_AssetBundleInfos)
        {
            return null;
        }

        if (!m_AssetBundleInfos.ContainsKey(assetBundleName))
        {
            return null;
        }

        return m_AssetBundleInfos[assetBundleName];
    }

    public bool IsAssetRecordLoaded()
    {
        return m_AssetRecords.Count == 0 ? false : true;
    }

    public bool IsLoadingAssetRecord()
    {
        return m_DownloadingAssetRecordWWW == null ? false : true;
    }

    IEnumerator LoadAssetRecord(bool isLocal)
    {
        m_AssetRecords.Clear();

        if (m_DownloadingAssetRecordWWW != null)
        {
            Debug.LogError("The www is running to download asset record!");
            yield break;
        }

        string assetRecordFileUrl;
        if (isLocal)
        {
            assetRecordFileUrl = string.Format("{0}AssetRecord.xml", m_LocalAssetBundleRootPath);
        }
        else
        {
            assetRecordFileUrl = string.Format("{0}AssetRecord.xml", m_RemoteAssetBundleRootPath);
        }

        m_DownloadingAssetRecordWWW = new WWW(assetRecordFileUrl);
        yield return m_DownloadingAssetRecordWWW;

        if (!string.IsNullOrEmpty(m_DownloadingAssetRecordWWW.error))
        {
            Debug.LogError(m_DownloadingAssetRecordWWW.error);
            m_DownloadingAssetRecordWWW.Dispose();
            m_DownloadingAssetRecordWWW = null;
            yield break;
        }

        string assetRecordXml = m_DownloadingAssetRecordWWW.text;
        SecurityElement root;
        try
        {
            SecurityParser sp = new SecurityParser();
            sp.LoadXml(assetRecordXml);
            root = sp.ToXml();

        }
        catch
        {
            m_DownloadingAssetRecordWWW.Dispose();
            m_DownloadingAssetRecordWWW = null;
            Debug.LogError("Failed to read 'AssetRecord.xml'!");
            yield break;
        }

        foreach (SecurityElement element in root.Children)
        {
            SecurityElement aeElement = element.SearchForChildByTag("Name");
            SecurityElement abElement = element.SearchForChildByTag("AssetBundle");
            if (null == aeElement || null == abElement)
            {
                Debug.LogError("'AssetRecord.xml' has error!");
                continue;
            }

            if (m_AssetRecords.ContainsKey(aeElement.Text))
            {
                Debug.LogError(string.Format("The asset recode xml has a same key [{0}]!", aeElement.Text));
                continue;
            }

            m_AssetRecords.Add(aeElement.Text, abElement.Text);
        }

        m_DownloadingAssetRecordWWW.Dispose();
        m_DownloadingAssetRecordWWW = null;
    }
}
