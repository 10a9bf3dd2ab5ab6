/*
 * Keeps two PathologicalGames spawn pools for the battle board: a resident common pool filled from
 * CommonResName, and a temporary pool created on demand for other prefabs. Initialize must run
 * first, since spawn, despawn and OnResLoaded read CommonPool without a null check. Initialize and
 * PreLoadTempRes each queue a load operation that Update ticks every frame until it reports done.
 * Each prefab the operation loads comes back through OnResLoaded, which wraps it in a PrefabPool
 * and files it by name. After that, SpawnObj and DespawnObj find the pool that owns a name or
 * instance.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class WarPool : Kernel<WarPool>, PoolInterface
{
	//通用缓存池，需要常驻的预设一起加载
	public List<string> CommonResName = new List<string>
	{
		"grid_1_1",						// 移动格
		"grid_2_1",						// 攻击格
		"grid_3_1",						// 治疗格
		"grid_3_3",						// 同阵营格
		"grid_5_1",						// 出生点
		"grid_4_1",						// 敌方格
		"route_start",					// 路线起始
		"route_end",					// 路线结尾
		"route_turn",					// 路线拐点
		"route_straight",				// 路线笔直
		"mid",							// 焦点
		"HpSliderA",					// 附近血量显示
		"HpSliderB",					// 附近血量显示
		"HpSliderC",					// 附近血量显示,Boss棋局专用
		"chose_mid",					// 选中特效
		"grid_danger",					//危险区特效
		"fightFlag",					//参战标志
		"AddHp",						//治疗标志
		"HpFloating",					//伤害数字
		"SkillCDGizmos",				//主城组件-技能CD
	};

    /// <summary>
    /// Holds names asked for through PreLoadTempRes that are not common ones. It is cleared only by
    /// UnloadAllTempRes, and only when a TmpPool exists.
    /// </summary>
    public HashSet<string> TmpResName = new HashSet<string>();	//临时资源名

	/// <summary>
	/// Only Update removes entries, and only once IsDone is true, so an operation stays referenced
	/// while it loads.
	/// </summary>
	private List<PoolResLoadOperation> _InProgressOperations = new List<PoolResLoadOperation>();

	/// <summary>
	/// Each member's value is its index into CommonResName, so both lists must keep the same order.
	/// For example, GRID_DANGER is 15, which maps to "grid_danger", and OnResLoaded relies on that
	/// to give it a larger preload.
	/// </summary>
	public enum emCommonRes
	{
		GRID_MOVE,
		GRID_ATK,
		GRID_CURE,
		GRID_FRIEND,
		GRID_BORN,
		GRID_ENEMY,
		ROUTE_START,
		ROUTE_END,
		ROUTE_TURN,
		ROUTE_STRAIGHT,
		FOCUS_MID,
		HP_SLIDER_A,
		HP_SLIDER_B,
		HP_SLIDER_C,
		CHOSE_MID,
		GRID_DANGER,
		FIGHT_FLAG,
		CURE_FLAG,
		HP_FLOATING,
		SKILL_CD,
	}
    
#region Properties

	public SpawnPool CommonPool { get; private set; }

	/// <summary>
	/// Stays null until the first non-common prefab is loaded, and UnloadAllTempRes sets it back to
	/// null.
	/// </summary>
	public SpawnPool TmpPool { get; private set; }

#endregion
	
	void Awake()
	{
		AssignInstance();
	}
	
	//1、加载战斗缓存池
	public PoolResLoadOperation Initialize()
	{
		CommonPool = PoolManager.Pools.Create("WarCommonPool");
		CommonPool.group.parent = transform;
		
		// The returned operation passes each loaded prefab to OnResLoaded, and Update keeps it
		// ticking, so callers only poll it.
		var op = new WarPoolResLoadOperation(this, CommonResName);
		_InProgressOperations.Add(op);
		return op;
	}
	
	//从战斗缓存池获取克隆体
	public Transform SpawnObj(string resName, Transform parent)
	{
		// The common pool is checked first, so a name found in both pools spawns from CommonPool.
		// On a miss it logs and returns null, so callers must handle null.
		if (CommonPool.prefabs.ContainsKey(resName))
			return CommonPool.Spawn(resName, parent);
        if (TmpPool != null && TmpPool.prefabPools.ContainsKey(resName))
            return TmpPool.Spawn(resName, parent);

	    MyDebug.LogError(String.Format("战棋缓存池中没有找到对应资源名[{0}]", resName));
        return null;
	}

	public void DespawnObj(Transform trans)
	{
		// The instance is reparented under the pool group with worldPositionStays false before it
		// is despawned. A transform that neither pool spawned is ignored without any message.
		if (CommonPool.IsSpawned(trans))
		{
			trans.SetParent(CommonPool.group, false);
			CommonPool.Despawn(trans);
		}
		else if (TmpPool != null && TmpPool.IsSpawned(trans))
		{
			trans.SetParent(TmpPool.group, false);
			TmpPool.Despawn(trans);
		}
	}

    public void DespawnPool(string poolname)
    {
        // A name in CommonPool never reaches the TmpPool branch, and a name in neither pool only
        // logs an error.
        if (CommonPool != null && CommonPool.prefabPools.ContainsKey(poolname))
        {
            PrefabPool poll = CommonPool.prefabPools[poolname];
            if (poll != null)
            {
                // The loop runs backward because each Despawn takes the instance out of spawned,
                // which would shift the entries not yet visited in a forward loop.
                for (int i = poll.spawned.Count - 1; i >= 0; --i )
                {
                    poll.spawned[i].SetParent(CommonPool.group, false);
                    CommonPool.Despawn(poll.spawned[i]);
                }
            }
        }
        else if (TmpPool != null && TmpPool.prefabPools.ContainsKey(poolname))
        {
            PrefabPool poll = TmpPool.prefabPools[poolname];
            if (poll != null)
            {
                for (int i = poll.spawned.Count - 1; i >= 0; --i)
                {
                    poll.spawned[i].SetParent(TmpPool.group, false);
                    TmpPool.Despawn(poll.spawned[i]);
                }
            }
        }
        else
        {
            MyDebug.LogError(String.Format("战棋缓存池中不存在预设[{0}]", poolname));
        }
    }

    #region 特殊处理接口
    /// <summary>
    /// Each helper looks up its prefab name by enum index, so it depends on the order kept between
    /// emCommonRes and CommonResName.
    /// </summary>
    public Transform SpawnMoveGrid(Transform parent)
    {
		return SpawnObj(CommonResName[(int)emCommonRes.GRID_MOVE], parent);
    }
    public void DespawnAllMoveGrid()
    {
		DespawnPool(CommonResName[(int)emCommonRes.GRID_MOVE]);
    }

    public Transform SpawnFightFlag(Transform parent)
    {
        return SpawnObj(CommonResName[(int)emCommonRes.FIGHT_FLAG], parent);
    }
    public void DespawnAllSpawnFightFlag()
    {
        DespawnPool(CommonResName[(int)emCommonRes.FIGHT_FLAG]);
    }

    public Transform SpawnSkillCD(Transform parent)
    {
        return SpawnObj(CommonResName[(int)emCommonRes.SKILL_CD], parent);
    }
    public void DespawnAllSkillCD()
    {
        DespawnPool(CommonResName[(int)emCommonRes.SKILL_CD]);
    }

    public Transform SpawnCureFlag(Transform parent)
    {
        return SpawnObj(CommonResName[(int)emCommonRes.CURE_FLAG], parent);
    }
    public void DespawnAllSpawnCureFlag()
    {
        DespawnPool(CommonResName[(int)emCommonRes.CURE_FLAG]);
    }

    public Transform SpawnAtkGrid(Transform parent)
    {
        return SpawnObj(CommonResName[(int)emCommonRes.GRID_ATK], parent);
    }
    public void DespawnAllAtkGrid()
    {
        DespawnPool(CommonResName[(int)emCommonRes.GRID_ATK]);
    }

    public Transform SpawnEnemyGrid(Transform parent)
    {
        return SpawnObj(CommonResName[(int)emCommonRes.GRID_ENEMY], parent);
    }
    public void DespawnAllEnemyGrid()
    {
        DespawnPool(CommonResName[(int)emCommonRes.GRID_ENEMY]);
    }

    public Transform SpawnCureGrid(Transform parent)
    {
        return SpawnObj(CommonResName[(int)emCommonRes.GRID_CURE], parent);
    }
    public void DespawnAllCureGrid()
    {
        DespawnPool(CommonResName[(int)emCommonRes.GRID_CURE]);
    }

    public Transform SpawnFriendGrid(Transform parent)
    {
        return SpawnObj(CommonResName[(int)emCommonRes.GRID_FRIEND], parent);
    }
    public void DespawnAllFriendGrid()
    {
        DespawnPool(CommonResName[(int)emCommonRes.GRID_FRIEND]);
    }

    public Transform SpawnHpSliderA(Transform parent)
    {
		return SpawnObj(CommonResName[(int)emCommonRes.HP_SLIDER_A], parent);
    }
    public void DespawnAllSpawnedHpSliderA()
    {
		DespawnPool(CommonResName[(int)emCommonRes.HP_SLIDER_A]);
    }

    public Transform SpawnHpSliderB(Transform parent)
    {
		return SpawnObj(CommonResName[(int)emCommonRes.HP_SLIDER_B], parent);
    }
    public void DespawnAllSpawnedHpSliderB()
    {
		DespawnPool(CommonResName[(int)emCommonRes.HP_SLIDER_B]);
    }

    public Transform SpawnHpSliderC(Transform parent)
    {
		return SpawnObj(CommonResName[(int)emCommonRes.HP_SLIDER_C], parent);
    }
    public void DespawnAllSpawnedHpSliderC()
    {
		DespawnPool(CommonResName[(int)emCommonRes.HP_SLIDER_C]);
    }

    public Transform SpawnBornGrid(Transform parent)
    {
		return SpawnObj(CommonResName[(int)emCommonRes.GRID_BORN], parent);
    }
    public void DespawnAllBornGrid()
    {
		DespawnPool(CommonResName[(int)emCommonRes.GRID_BORN]);
    }

    public Transform SpawnFocusMid(Transform parent)
    {
		return SpawnObj(CommonResName[(int)emCommonRes.FOCUS_MID], parent);
    }

    public Transform SpawnChoseMid(Transform parent)
    {
		return SpawnObj(CommonResName[(int)emCommonRes.CHOSE_MID], parent);
    }
    public void DespawnAllChoseMid()
    {
		DespawnPool(CommonResName[(int)emCommonRes.CHOSE_MID]);
    }

    public Transform SpawnDangerGrid(Transform parent)
    {
        return SpawnObj(CommonResName[(int)emCommonRes.GRID_DANGER], parent);
    }
    public void DespawnDangerGrid()
    {
        DespawnPool(CommonResName[(int)emCommonRes.GRID_DANGER]);
    }

    /// <summary>
    /// em is not limited to the route members, so any emCommonRes value spawns its own entry.
    /// </summary>
    public Transform SpawnRouteGrid(emCommonRes em, Transform parent)
    {
		return SpawnObj(CommonResName[(int)em], parent);
    }
    public void DespawnAllRouteGrid()
    {
		// The range assumes ROUTE_START through ROUTE_STRAIGHT are contiguous (6 to 9). A member
		// inserted between them would also be cleared.
		for(int i = (int)emCommonRes.ROUTE_START; i <= (int)emCommonRes.ROUTE_STRAIGHT; ++i)
		{
			DespawnPool(CommonResName[i]);
		}
    }
    #endregion

	//2、创建战棋缓存池预设
	public void OnResLoaded(GameObject pfb)
	{
		//判断资源是否重复了（典型情形：一个预设被两个以上的资产依赖时）
		if (CommonPool.prefabPools.ContainsKey(pfb.name) || (TmpPool != null && TmpPool.prefabPools.ContainsKey(pfb.name)))
		    return;
		
		// Each prefab keeps up to 3 idle instances, and extras are culled once the 20-unit
		// cullDelay has passed.
		PrefabPool prefabPolls = new PrefabPool(pfb.transform);
		prefabPolls.cullDespawned = true;		//是否销毁多余的闲置实例
		prefabPolls.cullAbove = 3;				//闲置实例的最大数量
		// The danger grid preloads 5 instances and keeps up to 5 idle, while every other prefab
		// preloads 1.
		if (pfb.name.Equals(CommonResName[(int)emCommonRes.GRID_DANGER]))
		{
			prefabPolls.preloadAmount = 5;		//预实例预设数量
			prefabPolls.cullAbove = 5;
		}
		else
		{
			prefabPolls.preloadAmount = 1;
		}
		prefabPolls.cullDelay = 20;				//多长时间之后开始剔除闲置实例
        
		//放进缓存池
		if (CommonResName.Contains(pfb.name))
		{
            // Membership in CommonResName decides the target pool, so a common name requested
            // through PreLoadTempRes still lands in CommonPool.
            CommonPool.CreatePrefabPool(prefabPolls);
		}
		else
		{
            // The temporary pool is created the first time a non-common prefab arrives.
            if (TmpPool == null)
            {
                TmpPool = PoolManager.Pools.Create("WarTempPool");
                TmpPool.group.parent = transform;
            }
            TmpPool.CreatePrefabPool(prefabPolls);
		}
	}

	//加载临时资源
    public PoolResLoadOperation PreLoadTempRes(List<string> resnames)
    {
        // The caller's list is edited in place. Null or empty names are removed, and i is stepped
        // back so the shifted entry is checked; for ["a", "", "b"], "" is removed at i=1 and "b"
        // is read next at i=1.
        for (int i = 0; i < resnames.Count; ++i)
        {
            string resname = resnames[i];
            if (String.IsNullOrEmpty(resname))
            {
                resnames.RemoveAt(i);
                --i;
                continue;
            }
			if(!CommonResName.Contains(resname) && !TmpResName.Contains(resname))
			{
				TmpResName.Add(resname);
			}
        }

        PoolResLoadOperation op = null;
        // The whole list is passed on, common names included, and OnResLoaded skips prefabs that
        // already have a pool.
        op = new WarPoolResLoadOperation(this, resnames);
        _InProgressOperations.Add(op);
        return op;
    }
    public void UnloadAllTempRes()
    {
        if (TmpPool != null)
        {
            // Destroying the pool by name removes its prefab pools together with their instances,
            // so temporary names have to be loaded again before they can spawn.
            PoolManager.Pools.Destroy(TmpPool.poolName);
            TmpPool = null;
            TmpResName.Clear();
        }
    }
    public void DespawnAllCommonIns()
    {
        if (CommonPool != null)
        {
            // Idle and active instances are both reparented under the group first, so DespawnAll
            // leaves every instance in one place.
            foreach (PrefabPool polls in CommonPool.prefabPools.Values)
            {
                for (int i = 0; i < polls.despawned.Count; ++i)
                {
                    polls.despawned[i].SetParent(CommonPool.group, false);
                }
                for (int i = 0; i < polls.spawned.Count; ++i)
                {
                    polls.spawned[i].SetParent(CommonPool.group, false);
                }
            }
            CommonPool.DespawnAll();
        }
    }
    public PoolResLoadOperation PreLoadTempRes(String resname)
    {
        // Wraps the single name in a list so it takes the same removal and recording path as the
        // list version.
        List<string> listRes = new List<string>();
        listRes.Add(resname);
        return PreLoadTempRes(listRes);
    }

	void Update()
	{
		// i advances only when nothing is removed, so the entry that shifts into slot i is still
		// ticked this frame.
		for(int i = 0; i < _InProgressOperations.Count;)
		{
			_InProgressOperations[i].Update();
			if (_InProgressOperations[i].IsDone())
				_InProgressOperations.RemoveAt(i);
			else
				i++;
		}
	}
}
