/*
 * Base for world sprites. Create builds a named GameObject carrying the component and its entity
 * id. LoadBody starts an asynchronous asset load that Update polls each frame. When the load
 * finishes, OnBodyLoaded instantiates the body, attaches it under the sprite, replaces any
 * previous body and applies a pending Spine skin. Position setters also recompute the renderers'
 * sorting order from the new position. Entity lookups go through WorldManager's map.
 */
using DG.Tweening;
using UnityEngine;

public abstract class WorldSprite : MonoBehaviour
{
    GameObject m_bodyGameObject;
    /// <summary>
    /// Non-null only while a body load is pending; Update clears it once the load is done.
    /// </summary>
    AssetBundleLoadAssetOperation m_bodyLoadOperation;
    /// <summary>
    /// Name of the pending load, used to reject duplicates and then copied into bodyResName.
    /// </summary>
    string m_bodyLoadResName;

    protected DirectionType m_dir = DirectionType.D;
    ActionType m_Act = ActionType.Standby;
	/// <summary>
	/// Empty means no skin is applied.
	/// </summary>
	string mSkinId = string.Empty;

    /// <summary>
    /// Only a flag here; subclasses turn it into visuals.
    /// </summary>
    protected bool _isGray = false;

    #region Property

    protected string entityName { get; private set; }
    protected ulong entityID { get; private set; }
    protected GameObject myGameObject { get; private set; }
    protected Transform myTransform { get; private set; }
    protected string bodyResName { get; private set; }

    /// <summary>
    /// Layer that SetPosition assigns to every child renderer.
    /// </summary>
    protected virtual string SortingLyrName
    {
        get { return "Building"; }
    }

    #endregion

    #region Public

    /// <summary>
    /// The new object is a scene root; SetParent must be called to move it under spriteRoot. Only
    /// MapSprite instances take the map config scale.
    /// </summary>
    public static T Create<T>(ulong entityID, string entityName) where T : WorldSprite
    {
        GameObject entityObj = new GameObject(entityName);
        T entitySprite = entityObj.AddComponent<T>();
        entitySprite.entityName = entityName;
        entitySprite.entityID = entityID;
        entitySprite.myGameObject = entitySprite.gameObject;
        entitySprite.myTransform = entitySprite.transform;

        if (Kernel<WorldManager>.Instance().map.mapConfig != null)
        {           
            if (entitySprite is MapSprite)
            {
                entitySprite.SetScale(Kernel<WorldManager>.Instance().map.mapConfig.Scale);
            }
        }

        return entitySprite;
    }

    /// <summary>
    /// Taking the reference by ref lets this method null the caller's variable. Destroy only takes
    /// effect at the end of the frame.
    /// </summary>
    public static void Delete(ref WorldSprite t)
    {
        t.Uninitialize();
        GameObject.Destroy(t.myGameObject);
        t = null;
    }

    public virtual void Init(Entity entity)
    {

    }

    public virtual void Uninitialize()
    {
    }
    
    public virtual T GetEntity<T>() where T : Entity
    {
        return Kernel<WorldManager>.Instance().map.GetEntity<T>(entityID);
    }
    public virtual Entity GetEntity()
    {
        return Kernel<WorldManager>.Instance().map.GetEntity(entityID);
    }

    public virtual WorldSprite SetParent()
    {
        // With true, the world position is kept when reparenting.
        this.myTransform.SetParent(Kernel<WorldManager>.Instance().spriteRoot, true);
        return this;
    }

    public virtual WorldSprite SetPosition(float x, float y)
    {
        // Z is always 0. Sorting is derived from the new local position.
        this.myTransform.localPosition = new Vector3(x, y, 0);

		int rendererSortOrder;
			rendererSortOrder = MapHelper.GetSortingZByPos(GetPosition());

        var rList2 = transform.GetComponentsInChildren<SpriteRenderer>();

        for (int i = 0; i < rList2.Length; i++)
        {
            rList2[i].sortingLayerName = SortingLyrName;
            rList2[i].sortingOrder = rendererSortOrder;
        }

        var rList3 = transform.GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < rList3.Length; i++)
        {
            rList3[i].sortingLayerName = SortingLyrName;
            rList3[i].sortingOrder = rendererSortOrder;
        }
        return this;
    }

    public virtual void MoveToXY(int x, int y, System.Action action)
    { }

    public virtual void SyncEntityPosition()
    {
        var entity = GetEntity();
        if (entity != null)
        {
            // Completing the tween runs its callback, such as MoveToPos's final SetPosition and
            // action, before snapping to the entity position.
            if (DOTween.IsTweening(myTransform))
            {
                myTransform.DOKill(true);
            }
            SetPosition(entity.GetPosition());
        }
        else
        {
            MyDebug.LogError(string.Format("精灵没有找到实体:[{0}]", this.entityID));
        }
    }

    public WorldSprite SetPosition(Vector2 pos)
    {
        SetPosition(pos.x, pos.y);
        return this;
    }

    public Vector2 GetPosition()
    {
        // The z component is dropped.
        return this.myTransform.localPosition;
    }

    public virtual WorldSprite SetDirection(DirectionType directionTp)
    {
        m_dir = directionTp;
        return this;
    }

    public DirectionType GetDirection()
    {
        return m_dir;
    }

    public string GetDirectionTypeForString()
    {
        switch (m_dir)
        {
            case DirectionType.U:
                return "DirectionType_U";
            case DirectionType.Ru:
                return "DirectionType_RU";
            case DirectionType.R:
                return "DirectionType_R";
            case DirectionType.Rd:
                return "DirectionType_RD";
            case DirectionType.D:
                return "DirectionType_D";
            case DirectionType.Ld:
                return "DirectionType_LD";
            case DirectionType.L:
                return "DirectionType_L";
            case DirectionType.Lu:
                return "DirectionType_LU";
            default:
                // Unlisted directions give an empty string.
                return string.Empty;
        }
    }

    public virtual void MoveToPos(Vector3 posTo, System.Action action = null)
    {
        Vector3 posFrom = this.transform.position;
        // Takes 0.2 s per 0.84 units, so a distance of 1.68 takes 0.4 s.
        float distance = Vector2.Distance(posFrom,posTo);
        // Completes any earlier tween and its callback before starting this one.
        this.transform.DOKill(true);
        this.transform.DOMove(posTo, 0.2f * distance/ 0.84f).SetEase(DG.Tweening.Ease.OutQuad).onComplete = () =>
            {
                 SetPosition(posTo);
                if (action != null)
                {
                    action();
                }
            };

    }
    #region Inner Utils

    public virtual WorldSprite SetAction(ActionType actionTp)
    {
        m_Act = actionTp;
        return this;
    }

    public ActionType GetAction()
    {
        return m_Act;
    }

    /// <summary>
    /// Skips asynchronous loading. bodyResName is then taken from whatever m_bodyLoadResName holds.
    /// </summary>
    public WorldSprite InjectBody(GameObject bodyObj)
    {
        OnBodyLoaded(bodyObj);
        return this;
    }

    public WorldSprite LoadBody(string resName)
    {
        if (string.IsNullOrEmpty(resName))
        {
            return this;
        }

        // Only a still-pending load of the same name is rejected. The name is cleared after
        // loading, so the same resource can be loaded again later. A different name replaces the
        // pending operation, and the earlier result is dropped.
        if (resName.Equals(m_bodyLoadResName))
        {
            
            MyDebug.LogError("不要频繁的重复加载同一个精灵！");
            return this;
        }

        m_bodyLoadOperation = Kernel<AssetBundleManager>.Instance().LoadAssetAsync(resName, typeof(UnityEngine.Object));
        if (m_bodyLoadOperation == null)
        {
            // On failure the name is not recorded, so a later retry is not treated as a duplicate.
            MyDebug.LogError(string.Format("加载精灵失败！资源名为:[{0}]", resName));
            return this;
        }
        m_bodyLoadResName = resName;

        return this;
    }

    protected virtual void OnBodyLoaded(GameObject bodyObj)
    {
        if (bodyObj == null)
        {
            MyDebug.LogError(string.Format("Failed to load sprite[{0}]!", bodyResName));
            return;
        }

        if (m_bodyGameObject != null)
        {
            // The previous body is destroyed before the new one is attached.
            GameObject.Destroy(m_bodyGameObject);
        }

        this.m_bodyGameObject = bodyObj;
        // With false, the local transform is kept and then reset to identity below.
        this.m_bodyGameObject.transform.SetParent(myTransform, false);

        this.m_bodyGameObject.transform.localPosition = Vector3.zero;
        this.m_bodyGameObject.transform.localRotation = Quaternion.identity;
        this.m_bodyGameObject.transform.localScale = Vector3.one;
        this.bodyResName = m_bodyLoadResName;

        // Applies a skin set with SetSkin before the body existed.
        if (mSkinId != string.Empty)
        {
            Spine.Unity.SkeletonAnimation spineSA = m_bodyGameObject.GetComponent<Spine.Unity.SkeletonAnimation>();
            if (spineSA != null)
            {
                spineSA.Skeleton.SetSkin(mSkinId);
            }
        }
    }
    protected virtual void Update()
    {
        if (m_bodyLoadOperation != null)
        {
            // Polled once per frame. A null asset reaches OnBodyLoaded as null and is only logged.
            if (m_bodyLoadOperation.IsDone())
            {
                Object rawPrefab = m_bodyLoadOperation.GetAsset<Object>();
                GameObject bodyObject = rawPrefab != null ? GameObject.Instantiate(rawPrefab) as GameObject : null;

                this.OnBodyLoaded(bodyObject);
                // The name is cleared after OnBodyLoaded, which copies it into bodyResName.
                m_bodyLoadOperation = null;
                m_bodyLoadResName = string.Empty;
            }
        }
    }

    public virtual void SetGray()
    {
        _isGray = true;
    }

    public virtual void SetNormal()
    {
        _isGray = false;
    }

    #endregion
    #endregion


    #region 属性获取
    public void SetScale(float mScale)
    {
        // Uniform scale on all three axes.
        myTransform.localScale = new Vector3(mScale, mScale, mScale);
    }

    public void SetSkin(string str)
    {
        if (mSkinId != str)
        {
            mSkinId = str;
            // Without a body, the skin is only stored and applied when the body loads. An empty
            // name is stored but leaves the current body's skin unchanged.
            if (mSkinId != string.Empty && m_bodyGameObject != null)
            {
                Spine.Unity.SkeletonAnimation spineSA = m_bodyGameObject.GetComponent<Spine.Unity.SkeletonAnimation>();
                spineSA.Skeleton.SetSkin(mSkinId);
            }
        }
    }
    #endregion
    
}
