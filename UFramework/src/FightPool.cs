/*
 * Keeps fight prefabs in two PoolManager spawn pools. Initialize creates a common pool for the
 * names in CommonResName, and OnResLoaded creates a temporary pool the first time it gets a prefab
 * outside that list. Initialize and PreLoadTempRes each queue a load operation, and Update
 * advances these every frame until they report done. OnResLoaded files each prefab it receives
 * under its name in one pool or the other. SpawnObj, DespawnObj and DespawnPool check the common
 * pool first, then the temporary one, and UnloadAllTempRes drops the temporary pool and its names.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;


public class FightPool : Kernel<FightPool>, PoolInterface
{
    public SpawnPool CommonPool { get; private set; }
    public SpawnPool TmpPool { get; private set; }

    /// <summary>
    /// Decides where OnResLoaded puts a prefab: a name listed here goes to CommonPool and every
    /// other name goes to TmpPool.
    /// </summary>
    public List<string> CommonResName = new List<string>();
    /// <summary>
    /// Temporary names recorded by PreLoadTempRes; being a set, repeated preloads store each name
    /// once, and only UnloadAllTempRes empties it.
    /// </summary>
    public HashSet<string> TmpResName = new HashSet<string>();

    /// <summary>
    /// Load operations still running; Update ticks them and removes each one once IsDone returns
    /// true.
    /// </summary>
    private List<AssetBundleLoadOperation> _InProgressOperations = new List<AssetBundleLoadOperation>();

    void Awake()
    {
        AssignInstance();
    }

    /// <summary>
    /// Creates the common pool under this object and queues a load of every current CommonResName
    /// entry. It must run before SpawnObj, DespawnObj or OnResLoaded, which read CommonPool without
    /// a null check.
    /// </summary>
    public PoolResLoadOperation Initialize()
    {
        CommonPool = PoolManager.Pools.Create("FightCommonPool");
        CommonPool.group.parent = transform;

        FightPoolResLoadOperation operation = new FightPoolResLoadOperation(this, CommonResName);
        _InProgressOperations.Add(operation);
        return operation;
    }

    /// <summary>
    /// Logs and returns null when neither pool holds a prefab of that name, which includes a name
    /// whose preload has not finished yet.
    /// </summary>
    public Transform SpawnObj(string resName, Transform parent)
    {
        if (CommonPool.prefabs.ContainsKey(resName))
        {
            return CommonPool.Spawn(resName, parent);
        }
        else if (TmpPool != null && TmpPool.prefabPools.ContainsKey(resName))
        {
            return TmpPool.Spawn(resName, parent);
        }
        else
        {
            MyDebug.LogError(string.Format("比试缓存池中没有找到对应资源名[{0}]", resName));
            return null;
        }
    }

    /// <summary>
    /// A transform spawned by neither pool is ignored; an owned one is moved under its pool's group
    /// before being despawned.
    /// </summary>
    public void DespawnObj(Transform trans)
    {
        if(CommonPool.IsSpawned(trans))
        {
            trans.SetParent(CommonPool.group, false);
            CommonPool.Despawn(trans);
        }
        else if(TmpPool != null && TmpPool.IsSpawned(trans))
        {
            trans.SetParent(TmpPool.group, false);
            TmpPool.Despawn(trans);
        }
    }

    public void DespawnPool(string poolname)
    {
        if (CommonPool != null && CommonPool.prefabPools.ContainsKey(poolname))
        {
            var tempPool = CommonPool.prefabPools[poolname];
            if (tempPool == null) return;
            // Walks backwards because Despawn removes the instance from spawned; a forward pass
            // over [A, B, C] would despawn A, then C at index 1, and skip B.
            for (int i = tempPool.spawned.Count - 1; i >= 0; i--)
            {
                tempPool.spawned[i].SetParent(CommonPool.group, false);
                CommonPool.Despawn(tempPool.spawned[i]);
            }
        }
        else if (TmpPool != null && TmpPool.prefabPools.ContainsKey(poolname))
        {
            var tempPool = TmpPool.prefabPools[poolname];
            if (tempPool == null) return;
            for (int i = tempPool.spawned.Count - 1; i >= 0; i--)
            {
                tempPool.spawned[i].SetParent(TmpPool.group, false);
                TmpPool.Despawn(tempPool.spawned[i]);
            }
        }
        else
        {
            MyDebug.LogError(string.Format("比试缓存池中不存在预设[{0}]", poolname));
        }
    }

    public void OnResLoaded(GameObject pfb)
    {
        //1.已经存在，可能多个资源依赖同一个资源，加载触发了多次事件，不需要重复加载
        //2.资源名重复，同名但是不同实体，暂时没有处理
        if (CommonPool.prefabPools.ContainsKey(pfb.name) || (TmpPool != null && TmpPool.prefabPools.ContainsKey(pfb.name)))
            return;

        // Each prefab pool preloads 5 instances; with culling on, despawned instances above a
        // total of 5 are destroyed after a 20-second delay, so 12 idle copies shrink back to 5.
        PrefabPool prefabPool = new PrefabPool(pfb.transform);
        prefabPool.preloadAmount = 5;
        prefabPool.cullDespawned = true;
        prefabPool.cullAbove = 5;
        prefabPool.cullDelay = 20;

        if (CommonResName.Contains(pfb.name))
        {
            CommonPool.CreatePrefabPool(prefabPool);
        }
        else
        {
            if (TmpPool == null)
            {
                // Created on the first non-common prefab and parented here; UnloadAllTempRes sets
                // TmpPool back to null, so this branch runs again afterwards.
                TmpPool = PoolManager.Pools.Create("FightTempPool");
                TmpPool.group.parent = transform;
            }
            TmpPool.CreatePrefabPool(prefabPool);
        }
    }

    public PoolResLoadOperation PreLoadTempRes(List<string> resnames)
    {
        // Records only names absent from both lists, but the operation below still gets the full
        // list; a prefab that reaches OnResLoaded twice is dropped by its duplicate check.
        for (int i = 0; i < resnames.Count; i++)
        {
            string name = resnames[i];
            if (!CommonResName.Contains(name) && !TmpResName.Contains(name))
                TmpResName.Add(name);
        }

        PoolResLoadOperation operation = null;

        operation = new FightPoolResLoadOperation(this, resnames);
        _InProgressOperations.Add(operation);

        return operation;
    }

    public void UnloadAllTempRes()
    {
        // Does nothing when no temporary prefab was ever pooled, and TmpResName then keeps its
        // contents.
        if (TmpPool != null)
        {
            PoolManager.Pools.Destroy(TmpPool.poolName);
            TmpPool = null;
            TmpResName.Clear();
        }
    }

    public void DespawnAllCommonIns()
    {
        if (CommonPool != null)
        {

            // Idle and active instances are both moved back under the pool group before
            // DespawnAll; these loops only change parents, not the lists, so counting forward
            // skips nothing.
            foreach (var pair in CommonPool.prefabPools)
            {
                for (int i = 0; i < pair.Value.despawned.Count; i++)
                {
                   pair.Value.despawned[i].SetParent(CommonPool.group, false);
                }
                for (int i = 0; i < pair.Value.spawned.Count; i++)
                {
                    pair.Value.spawned[i].SetParent(CommonPool.group, false);
                }
            }

            CommonPool.DespawnAll();
        }
    }

    /// <summary>
    /// Wraps the single name in a one-item list.
    /// </summary>
    public PoolResLoadOperation PreLoadTempRes(string resname)
    {
        List<string> list = new List<string>();
        list.Add(resname);
        return PreLoadTempRes(list);
    }


    void Update()
    {
        // i moves on only when the current operation stays; after RemoveAt the next one shifts
        // into slot i, so with [A, B] and A done, B moves to 0 and is still ticked this frame.
        for (int i = 0; i < _InProgressOperations.Count; )
        {
            _InProgressOperations[i].Update();
            if (_InProgressOperations[i].IsDone())
                _InProgressOperations.RemoveAt(i);
            else
                i++;
        } 
    }

}
