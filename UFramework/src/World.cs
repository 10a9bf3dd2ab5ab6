/*
 * Base for a game world that owns entities keyed by instance id and is live only between Enter and
 * Leave. While it is active, Update ticks every entity, and CreateEntity builds, initializes and
 * stores entities by type, then raises OnEntityCreatedEvent. DeleteEntity and DeleteAllEntities
 * raise a destroyed event before uninitializing and a removed event afterwards. Leave
 * uninitializes and drops all entities without raising any event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class World
{
    public bool isActive { get; protected set; }
    protected WorldManager m_worldMgr;
    /// <summary>
    /// Each live entity under its instance id; CreateEntity refuses an id already present.
    /// </summary>
    protected Dictionary<ulong, Entity> m_entityDic = new Dictionary<ulong, Entity>();
    public Action<Entity> OnEntityCreatedEvent;
    public Action<UInt64> OnEntityDestroyedEvent;
    public Action<UInt64> OnEntityRemovedEvent;

    public World(WorldManager worldMgr)
    {
        m_worldMgr = worldMgr;
        isActive = false;
    }

    public virtual void Enter(int id)
    {
        isActive = true;
    }

    public virtual void Leave()
    {
        isActive = false;

        //删除场景内的所有实体
        foreach (var entity in m_entityDic.Values)
        {
            // Runs inside a foreach over the dictionary, so Uninitialize must not add or remove
            // entities in this world.
            entity.Uninitialize();
        }
        m_entityDic.Clear();
    }

    public virtual void Update()
    {
        if (!isActive)
            return;
        // An entity's Update must not create or delete entities here, because changing the
        // dictionary during this foreach throws.
        foreach(var entity in m_entityDic.Values)
        {
            entity.Update();
        }
    }

    /// <summary>
    /// 根据类型创建一个实体
    /// </summary>
    /// <param name="type"></param>
    /// <param name="param"></param>
    /// <returns></returns>
    public virtual Entity CreateEntity(EntityType type, EntityParam param)
    {
        // Fails while inactive or when instanceId is taken. Each case then requires the matching
        // param subclass, so asking for a Player with a MonsterParam logs and returns null. The
        // entity is stored only after Initialize succeeds, so a failed initialize leaves nothing
        // registered.
        if (!isActive)
        {
            MyDebug.LogError("World 未被 Active，不能操作！");
            return null;
        }
        Entity entity = GetEntity(param.instanceId);
        if (entity != null)
        {
            MyDebug.LogError(string.Format("创建实体失败！不能重复创建相同实体[instanceID = {0}, name = {1}]！ EntitType = {2}", param.instanceId, param.name, type.ToString()));
            return null;
        }
        switch (type)
        {
            case EntityType.Player:
                if (!(param is PlayerParam))
                {
                    MyDebug.LogError(string.Format("创建玩家失败！传入的实体初始化参数不匹配！"));
                    return null;
                }
                entity = new Player();
                if (!entity.Initialize<MapSprite>(param))
                    return null;
                break;

            case EntityType.Monster:
                if (!(param is MonsterParam))
                {
                    MyDebug.LogError(string.Format("创建怪物失败！传入的实体初始化参数不匹配！"));
                    return null;
                }
                entity = new Monster();
                if (!entity.Initialize<MapSprite>(param))
                    return null;
                break;
            case EntityType.Npc:
                if (!(param is NPCParam))
                {
                    MyDebug.LogError(string.Format("创建NPC失败！传入的实体初始化参数不匹配！"));
                    return null;
                }
                entity = new NPC();
                if (!entity.Initialize<NpcSprite>(param))
                    return null;
                break;
            case EntityType.TransferGate:
                if (!(param is TransGateParam))
                {
                    MyDebug.LogError(string.Format("创建传送门失败！传入的实体初始化参数不匹配！"));
                    return null;
                }
                entity = new TransGate();
                if (!entity.Initialize<GateSprite>(param))
                    return null;
                break; 
            case EntityType.Campsite:
                if (!(param is CampsiteParam))
                {
                    MyDebug.LogError(string.Format("创建CampsiteParam失败！传入的实体初始化参数不匹配！"));
                    return null;
                }
                entity = new Campsite();
                // Replaces whatever sprite name the caller set, on the caller's own param object,
                // before initialization.
                param.spriteResName = "Camp_GanZi";
                if (!entity.Initialize<CampsiteSprite>(param))
                    return null;
                break;
            default:
                UnityEngine.Debug.LogError(string.Format("创建实体失败！试图创建一个未知类型[{0}]的实体！", type));
                return null;
        }

        // The created event fires after the entity is stored, so handlers can already find it with
        // GetEntity.
        m_entityDic.Add(param.instanceId, entity);

        if (OnEntityCreatedEvent != null)
        {
            OnEntityCreatedEvent(entity);
        }

        return entity;
    }

    /// <summary>
    /// 删除一个实体
    /// </summary>
    /// <param name="instanceID"></param>
    public virtual void DeleteEntity(ulong instanceID)
    {
        Entity entity = GetEntity(instanceID);
        if (entity == null)
        {
            MyDebug.LogError(string.Format("删除实体时，根据实例id[{0}]未找到实体对象！", instanceID));
            return;
        }
        // Handlers of the destroyed event still see the entity stored and initialized; the removed
        // event comes only after it is gone.
        if (OnEntityDestroyedEvent != null)
        {
            OnEntityDestroyedEvent(instanceID);
        }

        m_entityDic.Remove(instanceID);
        entity.Uninitialize();

        if (OnEntityRemovedEvent != null)
        {
            OnEntityRemovedEvent(instanceID);
        }
    }

    /// <summary>
    /// 删除当前world下的所有实体
    /// 第一个阶段，派发删除事件
    /// 第二个阶段，将Entity做Unintialize处理
    /// </summary>
    public void DeleteAllEntities()
    {
        // Ids are collected only while a destroyed handler is attached, and removed events are
        // raised just for those ids; every entity is uninitialized and cleared either way.
        List<ulong> deletedList = new List<ulong>();
        foreach (var KeyValue in m_entityDic)
        {
            //派发实体删除事件
            if (OnEntityDestroyedEvent != null)
            {
                OnEntityDestroyedEvent(KeyValue.Key);

                deletedList.Add(KeyValue.Key);
            }
            //反初始化
            KeyValue.Value.Uninitialize();
        }

        m_entityDic.Clear();

        //删除实体事件
        if (OnEntityRemovedEvent != null)
        {
            for (int i = 0; i < deletedList.Count; i++)
            {
                OnEntityRemovedEvent(deletedList[i]);
            }
        }
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public Entity GetEntity(ulong instanceID)
    {
        if (m_entityDic.ContainsKey(instanceID))
            return m_entityDic[instanceID];
        return null;
    }

    /// <summary>
    /// Returns null when the id is unknown or its entity is not a T.
    /// </summary>
    public T GetEntity<T>(ulong instanceID) where T : Entity
    {
        if (m_entityDic.ContainsKey(instanceID))
        {
            Entity entity = m_entityDic[instanceID];
            if (entity is T)
                return entity as T;
        }
        return default(T);
    }

    /// <summary>
    /// Builds a new list each call, in dictionary enumeration order.
    /// </summary>
    public List<T> GetEntities<T>() where T : Entity
    {
        List<T> entities = new List<T>();
        foreach (var k in m_entityDic)
        {
            Entity entity = k.Value;
            if (entity is T)
            {
                entities.Add(entity as T);
            }
        }
        return entities;
    }
}
