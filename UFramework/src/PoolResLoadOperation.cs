/*
 * Starts asynchronous GameObject loads through AssetBundleManager, one per name, and passes each
 * finished asset to the OnResLoaded hook, which subclasses override. Update polls every loader
 * slot and sets it to null once handled, so each asset is delivered once. IsDone turns true when
 * every slot is null, so an owner keeps calling Update until then.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;


public class PoolResLoadOperation : AssetBundleLoadOperation
{
    /// <summary>
    /// One slot per requested name; null marks a handled slot, and a null list means there is
    /// nothing to load.
    /// </summary>
    private List<AssetBundleLoadAssetOperation> ResLoaders;
    public List<string> Resnames { get; private set; }

    public PoolResLoadOperation() : base()
    {
        // With no loaders, IsDone is true at once and Update does nothing.
        ResLoaders = null;
    }

    public PoolResLoadOperation(List<string> resNames) : base()
    {
        ResLoaders = new List<AssetBundleLoadAssetOperation>();
        Resnames = new List<string>();

        for (int i = 0; i < resNames.Count; i++)
        {
            Resnames.Add(resNames[i]);
            ResLoaders.Add(Kernel<AssetBundleManager>.Instance().LoadAssetAsync(resNames[i], typeof(GameObject)));
        }
    }

    /// <summary>
    /// This overload leaves Resnames null.
    /// </summary>
    public PoolResLoadOperation(string resName) : base()
    {
        ResLoaders = new List<AssetBundleLoadAssetOperation>();
        ResLoaders.Add(Kernel<AssetBundleManager>.Instance().LoadAssetAsync(resName, typeof(GameObject)));
    }

    public override bool IsDone()
    {
        if (ResLoaders != null)
        {
            for (int i = 0; i < ResLoaders.Count; i++)
            {
                if (ResLoaders[i] != null)
                {
                    return false;
                }
            }
        }

        return true;
    }

    public override void Update()
    {
        if (ResLoaders != null)
        {
            for (int i = 0; i < ResLoaders.Count; i++)
            {
                if (ResLoaders[i] != null && ResLoaders[i].IsDone())
                {
                    GameObject pfb = ResLoaders[i].GetAsset<GameObject>();
                    // A load that yields no GameObject still clears its slot, so the operation can
                    // finish without calling the hook for it.
                    if (pfb != null)
                    {
                        OnResLoaded(pfb);
                    }
                    ResLoaders[i] = null;
                }
            }
        }
    }

    protected virtual void OnResLoaded(GameObject pfb)
    {

    }
}
