// Stand-in for PoolManager's PathologicalGames.PoolManager and SpawnPoolsDict: the spawn pools by name.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        // Makes a new GameObject holding a SpawnPool named poolName.
        public SpawnPool Create(string poolName)
        {
            var go = new GameObject(poolName + "Pool");
            SpawnPool pool = go.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            pools[poolName] = pool;
            return pool;
        }

        // Destroys the pool's GameObject together with every instance it made.
        public bool Destroy(string poolName)
        {
            SpawnPool pool;
            if (!pools.TryGetValue(poolName, out pool))
            {
                Debug.LogError(string.Format("PoolManager: Unable to destroy '{0}'. Not in PoolManager", poolName));
                return false;
            }
            pools.Remove(poolName);
            Object.Destroy(pool.gameObject);
            return true;
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool registered;
            if (pool.poolName != null && pools.TryGetValue(pool.poolName, out registered) && registered == pool)
                pools.Remove(pool.poolName);
        }
    }
}
