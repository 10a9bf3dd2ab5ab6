/*
 * Maintains overhead name labels for map entities. Init subscribes to the map's entity create,
 * destroy and remove events once, guarded by IsFirst; Exit unsubscribes and re-arms the guard.
 * Player and NPC labels are pooled: each label is taken from a waiting queue or cloned from its
 * template, tracked in a use list, and on removal returned to the queue and deactivated. The
 * master uses the single MsterPfb instance instead of the pool. FixedUpdate creates the master
 * label if it is still missing, then calls MyUpdate on every active label and on the task arrow.
 */
using System.Collections;
using System.Collections.Generic;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class WindowNameHead: WindowBase
{
    public GameObject mPanel;
    /// <summary>
    /// Camera of the CameraController, looked up in Init and retried in FixedUpdate while it is
    /// null; each label receives it on initialisation.
    /// </summary>
    Camera mCamera;
    public MapNameHead PlayerPfb;
    public MpaMasterNameHead MsterPfb;
    public TaskGuideArrow TaskArrowPfb;
    MapNameHead mMasterHead;

    #region 玩家
    /// <summary>
    /// Idle player labels waiting for reuse; UsePlayObj holds the ones currently shown.
    /// </summary>
    Queue<MapNameHead> WaitPlayObj = new Queue<MapNameHead>();
    List<MapNameHead> UsePlayObj = new List<MapNameHead>();
    /// <summary>
    /// True while the map events are not subscribed, which keeps repeated Init calls from
    /// subscribing twice.
    /// </summary>
    bool IsFirst =true;
    #endregion


    #region NPC头
    public MapNpcHead NpcPfb;
    Queue<MapNpcHead> WaitNpcObj = new Queue<MapNpcHead>();
    List<MapNpcHead> UseNpcObj = new List<MapNpcHead>();
    #endregion

    public void SetActive(bool IsActive)
    {
        mPanel.SetActive(IsActive);
    }
    public override bool Init(params object[] parms)
    {
        if (IsFirst)
        {
            Kernel<WorldManager>.Instance().map.OnEntityCreatedEvent += CreatNameHead;
            Kernel<WorldManager>.Instance().map.OnEntityDestroyedEvent += Remove;
            Kernel<WorldManager>.Instance().map.OnEntityRemovedEvent += Remove;
            IsFirst = false;
        }
        base.Init(parms);
        CameraController cc = GameObject.FindObjectOfType<CameraController>();
        if (cc != null)
        {
            mCamera = cc.gameObject.GetComponent<Camera>();
        }
        return true;
    }

    public override void Exit()
    {
        if (!IsFirst)
        {
            Kernel<WorldManager>.Instance().map.OnEntityCreatedEvent -= CreatNameHead;
            Kernel<WorldManager>.Instance().map.OnEntityDestroyedEvent -= Remove;
            Kernel<WorldManager>.Instance().map.OnEntityRemovedEvent -= Remove;
            IsFirst = true;
        }
        base.Exit();
    }

    void FixedUpdate()
    {
        if (mCamera == null)
        {
            CameraController cc = GameObject.FindObjectOfType<CameraController>();
            if (cc != null)
            {
                mCamera = cc.gameObject.GetComponent<Camera>();
            }
        }
        // Covers a master that already existed before the create event was subscribed, so its
        // label is still set up.
        if (mMasterHead == null && Map.master != null)
        {
            CreatNameHead((Entity)Map.master);
        }
        for (int i = 0; i < UsePlayObj.Count; i++)
        {
            UsePlayObj[i].MyUpdate();
        }
        if (mMasterHead != null)
        {
            mMasterHead.MyUpdate();
        }
        for (int i = 0; i < UseNpcObj.Count; i++)
        {
            UseNpcObj[i].MyUpdate();
        }
        TaskArrowPfb.MyUpdate();
    }

    /// <summary>
    /// Only master and player entities get labels here; every other entity type is ignored.
    /// </summary>
    public void CreatNameHead(Entity mEntity)
    {
        switch (mEntity.entityType)
        {
            case EntityType.Master:
                {
                    // The master label is the template object itself, and the task arrow is
                    // initialised for the same entity.
                    MsterPfb.InitMaster(mEntity, mCamera);
                    mMasterHead = MsterPfb;
                    mMasterHead.gameObject.SetActive(true);
                    TaskArrowPfb.InitTask(mEntity);
                }
                break;
            case EntityType.Player:
                {
                    MapNameHead mp = GetNullObj();
                    mp.InitHero(mEntity, mCamera);
                    UsePlayObj.Add(mp);
                    mp.gameObject.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// New labels are cloned beside the template, under the same parent.
    /// </summary>
    MapNameHead GetNullObj()
    {
        if (WaitPlayObj.Count == 0)
        {         
            GameObject mp = GameObject.Instantiate(PlayerPfb.gameObject, PlayerPfb.transform.parent);
            MapNameHead Thead = mp.GetComponent<MapNameHead>();
            return Thead;
        }
        else
        {
            return WaitPlayObj.Dequeue();
        }
    }

    /// <summary>
    /// Linear search by id: only the first matching player label goes back to the pool, and an
    /// unknown id does nothing. The master label is not in UsePlayObj, so it is never removed here.
    /// </summary>
    void Remove(ulong id)
    {
        for (int i = 0; i < UsePlayObj.Count; i++)
        {
            if (UsePlayObj[i].IsEqual(id))
            {
                WaitPlayObj.Enqueue(UsePlayObj[i]);
                UsePlayObj[i].gameObject.SetActive(false);
                UsePlayObj.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// NPC labels come only through this overload and RemoveNpc; the map entity events do not reach
    /// them.
    /// </summary>
    public void CreatNameHead(NpcInMap npc)
    {
        MapNpcHead mp = GetNpcObj();
        mp.Init(npc, mCamera);
        UseNpcObj.Add(mp);
        mp.gameObject.SetActive(true);
    }

    MapNpcHead GetNpcObj()
    {
        if (WaitNpcObj.Count == 0)
        {
            GameObject mp = GameObject.Instantiate(NpcPfb.gameObject, NpcPfb.transform.parent);
            MapNpcHead Thead = mp.GetComponent<MapNpcHead>();
            return Thead;
        }
        else
        {
            return WaitNpcObj.Dequeue();
        }
    }

    /// <summary>
    /// Same pooling as Remove, but for NPC labels matched by their int id.
    /// </summary>
    public void RemoveNpc(int id)
    {
        for (int i = 0; i < UseNpcObj.Count; i++)
        {
            if ( UseNpcObj[i].IsEqual(id))
            {
                WaitNpcObj.Enqueue(UseNpcObj[i]);
                UseNpcObj[i].gameObject.SetActive(false);
                UseNpcObj.RemoveAt(i);
                break;
            }
        }
    }
}
