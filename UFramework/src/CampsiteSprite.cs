/*
 * Drives a campsite entity's map object. It keeps one spawned child object per camp slot in step
 * with level bytes pushed in through CampLevelSync. It also watches the master's distance to raise
 * enter and exit events. Level data is only stored on sync and is applied on a later Update, once
 * the world map, its tile map and the managers are available, so a sync can arrive before the map
 * is ready. Entry fires only after SetActive has armed the sprite and the master's click target is
 * this entity. Leaving range fires the exit event and clears the master's current campsite id.
 */
using System.Collections.Generic;
using UnityEngine;
using UFramework;

public class CampsiteSprite : WorldSprite
{
    /// <summary>
    /// Raised with the Campsite entity when the master reaches this campsite after clicking it; it
    /// fires only if a handler is attached.
    /// </summary>
    public static System.Action<Campsite> OnMasterEnterCampsite = null;

    /// <summary>
    /// 表示没进入传送门
    /// </summary>
    public static System.Action OnMasterExitCampsite;

    /// <summary>
    /// IsEntered holds last frame's in-range result. IsActiveAction is set by SetActive and cleared
    /// once the enter check runs or the master leaves, so one arming yields at most one enter
    /// event.
    /// </summary>
    private bool IsEntered = false;
    private bool IsActiveAction = false;
    protected MeshRenderer m_renderer;

    /// <summary>
    /// One entry per camp slot: Key is the level last applied and Value is the spawned object, or
    /// null. The array is created lazily by CampLevelSync.
    /// </summary>
    KeyValuePair<int, GameObject>[] _camps;

    /// <summary>
    /// Pending level bytes indexed by slot; null when nothing is waiting to be applied.
    /// </summary>
    byte[] _newLevelDatas;

    public void CampLevelSync(byte[] newLevelDatas)
    {
        // Every slot starts at level 0 with no object, so a first sync only spawns objects where
        // the byte is nonzero.
        if (_camps == null)
        {
            _camps = new KeyValuePair<int, GameObject>[StringLeng.MAX_CAMPSITE_BASEINFO_CAMPS];
            for (int i = 0; i < StringLeng.MAX_CAMPSITE_BASEINFO_CAMPS; i++)
            {
                _camps[i] = new KeyValuePair<int, GameObject>(0, null);
            }
        }

        _newLevelDatas = newLevelDatas;
    }

    protected override void OnBodyLoaded(GameObject spriteObj)
    {
        base.OnBodyLoaded(spriteObj);

        if (spriteObj == null)
            return;

        // Children already on the Shadow layer keep it; all others, including this object itself,
        // are moved to Entity.
        Transform[] allChild = this.gameObject.GetComponentsInChildren<Transform>();
        foreach (var child in allChild)
        {
            if (child.gameObject.layer != LayerMask.NameToLayer("Shadow"))
                child.gameObject.layer = LayerMask.NameToLayer("Entity");
        }
        m_renderer = spriteObj.GetComponent<MeshRenderer>();
        if (m_renderer != null)
        {
            m_renderer.sortingLayerName = "Building";
        }

        // An existing BoxCollider2D is reused or one is added, and it is made a trigger so the
        // body has a collider without physically blocking anything.
        BoxCollider2D boxCollider = spriteObj.GetComponent<BoxCollider2D>();
        if (boxCollider == null)
            boxCollider = spriteObj.AddComponent<BoxCollider2D>();

        boxCollider.isTrigger = true;

        // Reapplies the current position now that the body exists.
        SetPosition(GetPosition());
    }

    public void SetActive()
    {
        IsActiveAction = true;
    }
    private bool EnterRange()
    {
        // The squared distance avoids a square root; 0.49 is 0.7 squared. For example, an offset
        // of (0.4, 0.5) gives 0.41 and counts as in range.
        return Vector2.SqrMagnitude(GetPosition()-Map.master.GetPosition())<=0.49f;
    }
    protected override void Update()
    {
        base.Update();

        if (_newLevelDatas != null)
        {
            Map map = Kernel<WorldManager>.Instance().map;
            if (map != null)
            {
                TileMap tilemap = map.CurrentTileMap;
                if (tilemap != null)
                {
                    List<XY> campsNodes = null;
                    // Looks up the tile nodes of this camp's region by the campsite's XY; slot i
                    // is placed on node i.
                    if (tilemap.CampRegions != null)
                    {
                        var camp = GetEntity<Campsite>();
                        if (camp != null)
                        {
                            tilemap.CampRegions.TryGetValue(camp.GetXY(), out campsNodes);
                        }
                    }

                    var configLoader = Kernel<ConfigLoaderManager>.Instance();
                    var matpool = Kernel<MapPool>.Instance();
                    if (configLoader != null && matpool != null)
                    {
                        // Only slots whose level changed are touched. The old object is destroyed,
                        // and a new one is built if the level is nonzero and the region has a node
                        // for that slot. Otherwise the slot records the level with no object, so
                        // it is not revisited until its byte changes again.
                        for (int i = 0; i < StringLeng.MAX_CAMPSITE_BASEINFO_CAMPS; i++)
                        {
                            var level = _camps[i];
                            byte newLevel = _newLevelDatas[i];
                            if (level.Key != newLevel)
                            {
                                if (level.Value != null)
                                {
                                    DestroyImmediate(level.Value);
                                }

                                if (newLevel != 0 && campsNodes != null && i < campsNodes.Count)
                                {
                                    string resName = configLoader.GetCampsiteConfig(newLevel).MapResName;
                                    {
                                        var obj = new GameObject();
                                        obj.transform.localPosition = MapHelper.GetPosByXY(campsNodes[i]);
                                        var pairObj = new KeyValuePair<int, GameObject>(newLevel, obj);
                                        _camps[i] = pairObj;
                                        // The slot on the region's last node gets a bare
                                        // GameObject with no IconHeadModel.
                                        if (i != campsNodes.Count - 1)
                                            obj.AddComponent<IconHeadModel>().Init(resName);
                                    }
                                }
                                else
                                {
                                    _camps[i] = new KeyValuePair<int, GameObject>(newLevel, null);
                                }
                            }
                        }
                        // Cleared only inside this branch, so if the map, tile map or managers are
                        // missing, the same data is retried next frame.
                        _newLevelDatas = null;
                    }
                }
            }
        }

        if (_camps != null)
        foreach (var pair in _camps)
        {
            // AutoSetSortingOrder is attached once per object, on the first frame the object has
            // children and no such component yet.
            if (pair.Value != null && pair.Value.GetComponent<AutoSetSortingOrder>() == null
                && pair.Value.transform.childCount > 0)
            {
                pair.Value.AddComponent<AutoSetSortingOrder>().AutoSetSorting();
            }
        }

        var result = EnterRange();
        // Nothing to do while the range state is unchanged and no click is armed.
        if (IsEntered==result&&!IsActiveAction)
        {
            return;
        }

        // Leaving range disarms any pending click and clears the campsite id before the exit event
        // fires.
        if (IsEntered && IsEntered != result)
        {
            IsEntered = result;
            IsActiveAction = false;
            Map.master.CurrentCampsiteInsId = 0;
            if (OnMasterExitCampsite != null)
                OnMasterExitCampsite();

            return;
        }

        IsEntered = result;
        // Requires all four: a click target exists, the master is in range, the target is this
        // entity, and SetActive armed it. While armed but out of range, this is rechecked every
        // frame until the master arrives.
        if (Map.master.clickTarget != null && IsEntered && Map.master.clickTarget.instanceId==entityID&& IsActiveAction)
        {
            IsActiveAction = false;
            // Without a handler the click is still disarmed, but the click target and movement are
            // left as they are.
            if (OnMasterEnterCampsite != null)
            {
                Map.master.clickTarget = null;
                var ent= GetEntity<Campsite>();
                if (ent!=null)
                {
                    Map.master.StopActiveMove();
                    Map.master.clickTarget = null;
                    Map.master.CurrentCampsiteInsId = entityID;
                    OnMasterEnterCampsite(ent);
                }
                else
                {
                    MyDebug.LogError("这个不是营区");
                }
            }
        }
    }
}
