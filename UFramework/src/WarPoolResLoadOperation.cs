/*
 * Binds a PoolResLoadOperation to a WarPool and forwards each loaded prefab to that pool's
 * OnResLoaded.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;


public class WarPoolResLoadOperation : PoolResLoadOperation
{
    private WarPool _pool;

    /// <summary>
    /// Leaves _pool null and starts no loads, so it is done at once.
    /// </summary>
    public WarPoolResLoadOperation() 
    {
    }

    public WarPoolResLoadOperation(WarPool pool, List<string> resNames) : base(resNames)
    {
        _pool = pool;
    }

    public WarPoolResLoadOperation(WarPool pool, string resName) : base(resName)
    {
        _pool = pool;
    }

    protected override void OnResLoaded(GameObject pfb)
    {
        if (_pool != null)
            _pool.OnResLoaded(pfb);
    }
}
