/*
 * Declares an object pool contract: spawn and despawn Transforms by resource name, preload or
 * unload temporary resources, and report loads through PoolResLoadOperation.
 */
using System.Collections.Generic;
using UnityEngine;

public interface PoolInterface
{
    PoolResLoadOperation Initialize();

    Transform SpawnObj(string resName, Transform parent);

    void DespawnObj(Transform trans);

    void DespawnPool(string poolname);

    void OnResLoaded(GameObject pfb);

    PoolResLoadOperation PreLoadTempRes(string resname);

    PoolResLoadOperation PreLoadTempRes(List<string> resname);

    void UnloadAllTempRes();

    void DespawnAllCommonIns();
}
