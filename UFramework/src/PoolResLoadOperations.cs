/*
 * Three thin load operations, one each for a MapPool, a FightPool and a LoginPool, that pass
 * resource names to the shared PoolResLoadOperation base and hand every loaded prefab to their
 * pool's OnResLoaded. The pool reference is set once by the constructor. An operation built with
 * the parameterless constructor has no pool, so the prefabs it loads are dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapPoolResLoadOperation : PoolResLoadOperation
{
    private MapPool _pool;
    public MapPoolResLoadOperation() { }
    public MapPoolResLoadOperation(MapPool pool, List<String> resNames)
        : base(resNames)
    {
        this._pool = pool;
    }
    public MapPoolResLoadOperation(MapPool pool, String resName)
        : base(resName)
    {
        this._pool = pool;
    }
    /// <summary>
    /// Null check covers the parameterless constructor, where _pool is never assigned.
    /// </summary>
    protected override void OnResLoaded(GameObject pfb)
    {
        if (this._pool != null)
            this._pool.OnResLoaded(pfb);
    }
}
public class FightPoolResLoadOperation : PoolResLoadOperation
{
    private FightPool _pool;
    public FightPoolResLoadOperation() { }
    public FightPoolResLoadOperation(FightPool pool, List<String> resNames)
        : base(resNames)
    {
        this._pool = pool;
    }
    public FightPoolResLoadOperation(FightPool pool, String resName)
        : base(resName)
    {
        this._pool = pool;
    }
    /// <summary>
    /// Same forwarding as the map variant, to the FightPool.
    /// </summary>
    protected override void OnResLoaded(GameObject pfb)
    {
        if (this._pool != null)
            this._pool.OnResLoaded(pfb);
    }
}

public class LoginPoolResLoadOperation : PoolResLoadOperation
{
    private LoginPool _pool;
    public LoginPoolResLoadOperation() { }
    public LoginPoolResLoadOperation(LoginPool pool, List<String> resNames)
        : base(resNames)
    {
        this._pool = pool;
    }
    public LoginPoolResLoadOperation(LoginPool pool, String resName)
        : base(resName)
    {
        this._pool = pool;
    }
    /// <summary>
    /// Same forwarding as the map variant, to the LoginPool.
    /// </summary>
    protected override void OnResLoaded(GameObject pfb)
    {
        if (this._pool != null)
            this._pool.OnResLoaded(pfb);
    }
}
