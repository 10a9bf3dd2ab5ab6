/*
 * Shows a pooled Spine model under IconParent. The resource overloads of Init record the resource
 * and skin, give this object the inverse of the given scale, return any current model to MapPool
 * and start a preload. Update spawns the model once the preload is done, resets its transform,
 * loops ActionName and applies the skin. SetSkin works before or after the spawn. Delete, and the
 * Init overload without a name, return the model to the pool and forget the resource name.
 */
using UnityEngine;

public class UIModel:MonoBehaviour
{
    public Transform IconParent;
    GameObject Model;
    PoolResLoadOperation ModelLoader;
    string ModelName = string.Empty;
    string mSkinId = string.Empty;
    string ActionName = "Standby";

    public void Init(Vector3 V3)
    {
        // The inverse of the given scale cancels it out: (0.5, 0.5, 0.5) becomes (2, 2, 2).
        gameObject.transform.localScale = new Vector3(1 / V3.x, 1 / V3.y, 1 / V3.z);
        mSkinId = string.Empty;
        if (Model != null)
        {
            Kernel<MapPool>.Instance().DespawnObj(Model.transform);
            Model = null;
        }
        ModelName = string.Empty;
        ModelLoader = null;
    }

    public void Init(Vector3 V3, string str)
    {
        // The same resource name does nothing, so repeated calls neither restart the load nor
        // reset the skin.
        if (ModelName != str)
        {
            ModelName = str;
            gameObject.transform.localScale = new Vector3(1 / V3.x, 1 / V3.y, 1 / V3.z);
            mSkinId = string.Empty;
            // 加载
            ModelLoader = Kernel<MapPool>.Instance().PreLoadTempRes( ModelName );

            if (Model != null)
            {
                Kernel<MapPool>.Instance().DespawnObj(Model.transform);
                Model = null;
            }


          
        }
    }

    public void Init(Vector3 V3, string str, string SkinName)
    {
        // A change in either the resource or the skin reloads the model.
        if (ModelName != str || mSkinId!= SkinName)
        {
            ModelName = str;
            gameObject.transform.localScale = new Vector3(1 / V3.x, 1 / V3.y, 1 / V3.z);
            // 加载
            ModelLoader = Kernel<MapPool>.Instance().PreLoadTempRes( ModelName );


            mSkinId = SkinName;
            if (Model != null)
            {
                // The layer goes back to Default before pooling, because Update moved it to
                // UI_General.
                Model.layer = LayerMask.NameToLayer("Default");
                Kernel<MapPool>.Instance().DespawnObj(Model.transform);
                Model = null;
            }
        }

    }

    void OnDestroy()
    {
    }

    public void Close()
    {
       
    }

    void Update()
    {
        // The loader is cleared first, so one preload spawns at most one model.
        if (ModelLoader != null && ModelLoader.IsDone())
        {
            ModelLoader = null;

           Transform spine=Kernel<MapPool>.Instance().SpawnObj(ModelName, IconParent);

           if (spine != null)
           {

               Model = spine.gameObject;
               Model.transform.localPosition = Vector3.zero;
               Model.transform.localScale = new Vector3(1, 1, 1);
               Model.transform.localRotation = Quaternion.identity;
               // Plays on track 0 and loops. ActionName is read only at spawn, so a later
               // SetActionName affects only the next spawn.
               Model.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState.SetAnimation(0, ActionName, true);
               Model.layer = LayerMask.NameToLayer("UI_General");
               // An empty skin id leaves the skeleton's default skin in place.
               if (mSkinId != string.Empty)
               {
                   Model.GetComponent<Spine.Unity.SkeletonAnimation>().Skeleton.SetSkin(mSkinId);
               }
           }


          
            
        }
    }


    public void SetSkin(string str)
    {
        if (mSkinId != str)
        {
            mSkinId = str;
            // With no model yet, the id is only stored, and Update applies it after the spawn.
            if (mSkinId != string.Empty && Model != null)
            {
                Model.GetComponent<Spine.Unity.SkeletonAnimation>().Skeleton.SetSkin(mSkinId);
            }
        }
    }

    public void SetActionName(string strname)
    {
        ActionName = strname;
    }

    public void Delete()
    {

        if (Model != null)
        {
            Model.layer = LayerMask.NameToLayer("Default");
            Kernel<MapPool>.Instance().DespawnObj(Model.transform);
            Model = null;
        }
        // Clearing the name lets the next Init with the same name load it again.
        ModelName = string.Empty;
        ModelLoader = null;

    }
}
