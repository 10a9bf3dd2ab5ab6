/*
 * Loads a pooled icon under this object by resource name and switches its UI material between gray
 * and default. Init records the name and starts a pool preload, and Update spawns the object once
 * the preload is done. SetMaterial recolors the icon immediately or, through IsNone, once it
 * spawns. Init sets IsNone back to true, so a gray look must be requested with SetMaterial after
 * each Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconHeadModel : MonoBehaviour
{
    GameObject IconModel;
    PoolResLoadOperation IconLoader;
    public string IconName = string.Empty;

    /// <summary>
    /// True selects the default UI material and false the gray one. It is applied on spawn in
    /// Update and in SetMaterial.
    /// </summary>
    bool IsNone;
    public void Init(string IconStr="")
    {
        IsNone = true;
        // An unchanged name with a spawned model returns early, keeping that model and its current
        // material.
        if(IconName==IconStr && IconModel!=null)
        {
            return;
        }
        // An empty name clears the icon: any pending load is dropped and the spawned model goes
        // back to the pool.
        if(IconStr==string.Empty)
        {
            IconName = IconStr;
            IconLoader = null;
            if (IconModel != null)
            {
                Kernel<MapPool>.Instance().DespawnObj(IconModel.transform);
                IconModel = null;
            }
            return;
        }
        IconName = IconStr;
        
        if (IconName != string.Empty)
        {
            // Starts the preload, which also covers the same name while the model is still null.
            // The old model is despawned right away, and the new one appears in a later Update.
            IconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(IconName);
            if (IconModel != null)
            {
                Kernel<MapPool>.Instance().DespawnObj(IconModel.transform);
                IconModel = null;
            }
        }
    }

    void Update()
    {
        if (IconLoader != null && IconLoader.IsDone())
        {
            IconLoader = null;
            
            Transform icon = Kernel<MapPool>.Instance().SpawnObj(IconName, transform);
            // Every transform under the spawned icon takes this holder's layer, so the icon shares
            // the layer of the object it sits under.
            Transform[] ts = icon != null ? icon.GetComponentsInChildren<Transform>() : new Transform[0];
            foreach (Transform t in ts)
            {
                t.gameObject.layer = gameObject.layer;
            }
            if (icon != null)
            {
                IconModel = icon.gameObject;
                IconModel.transform.localPosition = Vector3.zero;
                IconModel.transform.localScale = new Vector3(1f, 1f, 1f);
                IconModel.transform.localRotation = Quaternion.identity;
                if(IsNone==false)
                {
                    Image mAmount = IconModel.GetComponent<Image>();
                    if (mAmount != null)
                        mAmount.material = Kernel<UIManager>.Instance().GetMaterial(MaterialEnums.Gray);
                }
                else
                {
                    Image mAmount = IconModel.GetComponent<Image>();
                    if (mAmount != null)
                        mAmount.material = Kernel<UIManager>.Instance().GetMaterial(MaterialEnums.UI_Default);
                }
            }
        }
    }
    public void SetMaterial(bool IsNoneMeterial)
    {
        // Stored even when no model exists yet, so Update applies it once the icon spawns.
        IsNone = IsNoneMeterial;
        if (IconModel != null)
        {
            if (IsNone == false)
            {
                Image mAmount = IconModel.GetComponent<Image>();
                if (mAmount != null)
                    mAmount.material = Kernel<UIManager>.Instance().GetMaterial(MaterialEnums.Gray);
            }
            else
            {
                Image mAmount = IconModel.GetComponent<Image>();
                if (mAmount != null)
                    mAmount.material = Kernel<UIManager>.Instance().GetMaterial(MaterialEnums.UI_Default);
            }
        }
    }
    void OnDestroy()
    {
    }
}
