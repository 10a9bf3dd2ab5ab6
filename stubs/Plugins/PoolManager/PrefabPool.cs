// Stand-in for PoolManager's PathologicalGames.PrefabPool: the spawned and idle copies of one prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        public Transform prefab;
        // Copies made when the pool is created.
        public int preloadAmount = 1;
        // Whether idle copies above cullAbove are destroyed once cullDelay seconds have passed.
        public bool cullDespawned = false;
        public int cullAbove = 50;
        public int cullDelay = 60;

        internal SpawnPool spawnPool;
        private readonly List<Transform> _spawned = new List<Transform>();
        private readonly List<Transform> _despawned = new List<Transform>();
        private int made;
        private float overTime;

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        public List<Transform> spawned
        {
            get { return _spawned; }
        }

        public List<Transform> despawned
        {
            get { return _despawned; }
        }

        internal void Preload()
        {
            for (int i = _spawned.Count + _despawned.Count; i < preloadAmount; i++)
            {
                Transform inst = MakeInstance();
                inst.SetParent(spawnPool.group, false);
                inst.gameObject.SetActive(false);
                _despawned.Add(inst);
            }
        }

        internal Transform SpawnInstance()
        {
            Transform inst;
            if (_despawned.Count > 0)
            {
                inst = _despawned[0];
                _despawned.RemoveAt(0);
            }
            else
            {
                inst = MakeInstance();
            }
            _spawned.Add(inst);
            return inst;
        }

        internal bool DespawnInstance(Transform inst)
        {
            if (!_spawned.Remove(inst))
                return false;
            _despawned.Add(inst);
            inst.gameObject.SetActive(false);
            return true;
        }

        internal void Cull(float deltaTime)
        {
            // This stub counts only idle copies against cullAbove and destroys every one above it
            // in a single pass; the real PrefabPool counts spawned plus idle instances and
            // destroys at most cullMaxPerPass per cullDelay.
            if (!cullDespawned || _despawned.Count <= cullAbove)
            {
                overTime = 0;
                return;
            }
            overTime += deltaTime;
            if (overTime < cullDelay)
                return;
            overTime = 0;
            while (_despawned.Count > cullAbove)
            {
                Transform inst = _despawned[0];
                _despawned.RemoveAt(0);
                Object.Destroy(inst.gameObject);
            }
        }

        internal void DestroyInstances()
        {
            foreach (Transform inst in _despawned)
                if (inst != null) Object.Destroy(inst.gameObject);
            foreach (Transform inst in _spawned)
                if (inst != null) Object.Destroy(inst.gameObject);
            _despawned.Clear();
            _spawned.Clear();
        }

        private Transform MakeInstance()
        {
            GameObject go = Object.Instantiate(prefab.gameObject);
            made++;
            go.name = prefab.name + made.ToString("000");
            return go.transform;
        }
    }
}
