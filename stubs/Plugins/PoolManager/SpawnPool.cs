// Stand-in for PoolManager's PathologicalGames.SpawnPool and PrefabsDict: spawns copies of its prefabs and takes them back.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public sealed class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        public readonly PrefabsDict prefabs = new PrefabsDict();

        public readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();

        private bool _dontDestroyOnLoad;

        // The pool's own transform: idle instances wait under it.
        public Transform group
        {
            get { return transform; }
        }

        public bool dontDestroyOnLoad
        {
            get { return _dontDestroyOnLoad; }
            set
            {
                _dontDestroyOnLoad = value;
                if (value)
                    DontDestroyOnLoad(gameObject);
            }
        }

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            string name = prefabPool.prefab.name;
            if (prefabPools.ContainsKey(name))
            {
                Debug.LogWarning(string.Format("SpawnPool {0}: a PrefabPool for '{1}' already exists", poolName, name));
                return;
            }
            prefabPool.spawnPool = this;
            prefabPools.Add(name, prefabPool);
            prefabs.Add(name, prefabPool.prefab);
            prefabPool.Preload();
        }

        // Activates an idle copy of the prefab, or a new one, under parent (the pool's group when null).
        public Transform Spawn(string prefabName, Transform parent)
        {
            PrefabPool prefabPool = prefabPools[prefabName];
            Transform inst = prefabPool.SpawnInstance();
            inst.SetParent(parent != null ? parent : group, false);
            Transform prefab = prefabPool.prefab;
            inst.localPosition = prefab.localPosition;
            inst.localRotation = prefab.localRotation;
            inst.localScale = prefab.localScale;
            // This stub sends no OnSpawned message to the new instance, unlike the real SpawnPool,
            // which broadcasts it on spawn.
            inst.gameObject.SetActive(true);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            Despawn(instance, group);
        }

        // Deactivates the instance and parks it under parent until it is spawned again.
        public void Despawn(Transform instance, Transform parent)
        {
            foreach (PrefabPool prefabPool in prefabPools.Values)
            {
                if (prefabPool.DespawnInstance(instance))
                {
                    // No OnDespawned message is sent here, unlike the real SpawnPool, which
                    // broadcasts it when an instance goes back to the pool.
                    instance.SetParent(parent, false);
                    return;
                }
            }
            Debug.LogError(string.Format("SpawnPool {0}: {1} hasn't been spawned by this pool", poolName, instance.name));
        }

        public void DespawnAll()
        {
            foreach (PrefabPool prefabPool in new List<PrefabPool>(prefabPools.Values))
            {
                for (int i = prefabPool.spawned.Count - 1; i >= 0; i--)
                    Despawn(prefabPool.spawned[i]);
            }
        }

        public bool IsSpawned(Transform instance)
        {
            foreach (PrefabPool prefabPool in prefabPools.Values)
            {
                if (prefabPool.spawned.Contains(instance))
                    return true;
            }
            return false;
        }

        void Update()
        {
            foreach (PrefabPool prefabPool in prefabPools.Values)
                prefabPool.Cull(Time.deltaTime);
        }

        void OnDestroy()
        {
            PoolManager.Pools.Remove(this);
            foreach (PrefabPool prefabPool in prefabPools.Values)
                prefabPool.DestroyInstances();
            prefabPools.Clear();
        }
    }

    /// <summary>
    /// This stub offers only ContainsKey, while the real PrefabsDict also has an indexer,
    /// TryGetValue and the other dictionary members.
    /// </summary>
    public class PrefabsDict
    {
        private readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

        public bool ContainsKey(string prefabName)
        {
            return prefabs.ContainsKey(prefabName);
        }

        internal void Add(string prefabName, Transform prefab)
        {
            prefabs.Add(prefabName, prefab);
        }
    }
}
