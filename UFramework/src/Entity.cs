/*
 * Entity is an abstract base for world objects that pairs a logical position, kept in _currentPos,
 * with a WorldSprite that displays it. Initialize creates the sprite and then applies body,
 * position and direction; ResstMyself reapplies a parameter set to the same instance; Uninitialize
 * deletes the sprite. Initialize must run first, because nearly every other method reads m_sprite;
 * most of them log an error and return a default when it is null. Grid and world coordinates are
 * converted through MapHelper. MoveToXY switches the war state to Move while the sprite animates,
 * and restores it when the move completes.
 */
using System;
using UnityEngine;

public abstract class Entity
{
    /// <summary>
    /// The sprite this entity creates in Initialize and hands to WorldSprite.Delete in
    /// Uninitialize.
    /// </summary>
    protected WorldSprite m_sprite = null;
    /// <summary>
    /// The entity's logical world position, which setters update even when the sprite is not
    /// synced.
    /// </summary>
    protected Vector2 _currentPos = Vector2.zero;

    public ulong instanceId { get; private set; }
    public string entityName { get; protected set; }
    public EntityType entityType { get; protected set; }

    protected Entity() { }

    /// <summary>
    /// 初始化实体
    /// </summary>
    public virtual bool Initialize<T>(EntityParam param) where T : WorldSprite
    {
        instanceId = param.instanceId;
        entityName = param.name;
        // The sprite must exist before SetPosition and SetDirection below, since both forward to
        // it; it starts in the Standby action.
        m_sprite = WorldSprite.Create<T>(instanceId, entityName).SetParent().SetAction(ActionType.Standby);
        // A supplied spriteRes takes precedence over spriteResName. If both are absent, no body is
        // loaded and nothing is logged here, unlike in ResstMyself.
        if (param.spriteRes == null)
        {
            if (!string.IsNullOrEmpty(param.spriteResName))
                m_sprite.LoadBody(param.spriteResName);
        }
        else
        {
            m_sprite.InjectBody(param.spriteRes);
        }

        SetPosition(param.pos.x, param.pos.y);
        SetDirection(param.direction);

        return true;
    }

    /// <summary>
    /// 反初始化实体
    /// </summary>
    public virtual void Uninitialize()
    {
        if (m_sprite != null)
        {
            WorldSprite.Delete(ref m_sprite);
        }
    }

    public virtual bool ResstMyself(EntityParam param)
    {
        // A reset reuses the existing sprite rather than creating one, so it only applies to the
        // instance it was built for.
        if (this.instanceId != param.instanceId)
        {
            MyDebug.LogError("实例Id不一致，不可被重置");
            return false;
        }

        // entityType and instanceId are kept; only the name, body, position and direction are
        // reapplied.
        entityName = param.name;
        if (param.spriteRes == null)
        {
            if (!string.IsNullOrEmpty(param.spriteResName))
                m_sprite.LoadBody(param.spriteResName);
            else
                MyDebug.LogError(string.Format("The spriteResName shouldn't be null when init entity[type = {0}, instanceID = {1}]!", entityType, instanceId));
        }
        else
        {
            m_sprite.InjectBody(param.spriteRes);
        }

        SetPosition(param.pos.x, param.pos.y);
        SetDirection(param.direction);

        return true;
    }

    public virtual void Update()
    {

    }

    /// <summary>
    /// 设置实体位置
    /// </summary>
    public virtual void SetPosition(float x, float y, bool syncSpritePos = true)
    {
        _currentPos.x = x;
        _currentPos.y = y;
        // Passing false updates only _currentPos, so the sprite stays where it is until something
        // pushes the position to it.
        if (syncSpritePos)
        {
            if (m_sprite != null)
            {
                m_sprite.SetPosition(_currentPos);
            }
            else
            {
                MyDebug.LogError(string.Format("The entity[type = {0}, instanceID = {1}, name = {2}] 's sprite shouldn't be null!", entityType, instanceId, entityName));
            }

        }
    }

    /// <summary>
    /// Convenience overload that splits the vector and keeps the same sync behaviour.
    /// </summary>
    public virtual void SetPosition(Vector2 pos, bool syncSpritePos = true) { SetPosition(pos.x, pos.y, syncSpritePos); }

    /// <summary>
    /// 获取实体位置
    /// </summary>
    public Vector2 GetPosition()
    {
        // Returns Vector2.zero whenever the sprite is missing, even if _currentPos holds another
        // value.
        if (m_sprite == null)
        {
            MyDebug.LogError(string.Format("The entity[type = {0}, instanceID = {1}, name = {2}] 's sprite shouldn't be null!", entityType, instanceId, entityName));
            return Vector2.zero;
        }

        return _currentPos;
    }

    public bool IsPositionValid(TileMap map,float x,float y)
    {
        return MapHelper.CheckPosIsValied(map, x, y);
    }

    /// <summary>
    /// 设置实体XY逻辑坐标
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public void SetXY(int x, int y, bool syncSpritePos = true)
    {
        // Converts grid cell coordinates to a world position before storing them.
        var pos = MapHelper.GetPosByXY(x, y);
        SetPosition(pos.x, pos.y, syncSpritePos);
    }

    /// <summary>
    /// 设置实体XY逻辑坐标
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public virtual void MoveToXY(int x, int y, Action action = null)
    {
        var pos = MapHelper.GetPosByXY(x, y);
        // The logical position jumps to the target at once, so GetPosition and GetXY report the
        // destination while the sprite is still moving.
        _currentPos.x = pos.x;
        _currentPos.y = pos.y;


        // On this path _currentPos has already changed, the war state is not switched, and the
        // callback is never invoked.
        if (m_sprite == null)
        {
            MyDebug.LogError(string.Format("The entity[type = {0}, instanceID = {1}, name = {2}] 's sprite shouldn't be null!", entityType, instanceId, entityName));
            return;
        }
        // The global war state stays in Move until realAction runs after MoveToPos completes.
        Kernel<WorldManager>.Instance().war.StateBehavior.SwitchState(WarStateBehavior.InnerState.Move);
        Action realAction = () => 
        {
            // Snaps the sprite exactly onto the target, then returns the war state to None before
            // the caller's callback runs.
            m_sprite.SetPosition(_currentPos);
            Kernel<WorldManager>.Instance().war.StateBehavior.SwitchState(WarStateBehavior.InnerState.None);

            if (action != null)
            {
                action.Invoke();
            }
        };
        m_sprite.MoveToPos(_currentPos, realAction);
    }

    /// <summary>
    /// 获取实体XY逻辑坐标
    /// </summary>
    public XY GetXY()
    {
        // Derived from _currentPos rather than from the sprite, so it reflects the target of a
        // move in progress.
        return MapHelper.GetXYByPos(_currentPos);
    }

    public bool IsXYValid(TileMap map,int x, int y)
    {
        return MapHelper.CheckXYIsValied(map, x, y);
    }

    /// <summary>
    /// 设置实体方向
    /// </summary>
    public virtual void SetDirection(DirectionType dir)
    {
        if (m_sprite == null)
        {
            MyDebug.LogError(string.Format("The entity[type = {0}, instanceID = {1}, name = {2}] 's sprite shouldn't be null!", entityType, instanceId, entityName));
            return;
        }
        m_sprite.SetDirection(dir);
    }

    /// <summary>
    /// 通过方向向量设置方向
    /// </summary>
    /// <param name="fAxisX"></param>
    /// <param name="fAxisY"></param>
    public void SetDirection(float fAxisX, float fAxisY)
    {
        // SignedAngle measures from the +x axis in degrees, counter-clockwise positive, within
        // ±180. Each of the eight directions covers a 45° sector centred on its axis. For example,
        // (1,1) gives 45 and maps to Ru, (0,-1) gives -90 and maps to D, and (-1,0) gives 180 and
        // maps to L.
        Vector2 currentDir = Vector2.right;
        Vector2 tagetDir = new Vector2(fAxisX, fAxisY);
        float signAngle = Vector2.SignedAngle(currentDir, tagetDir);
        if (signAngle >= -22.5 && signAngle < 22.5)
        {
            SetDirection(DirectionType.R);
        }
        else if (signAngle >= 22.5 && signAngle < 67.5)
        {
            SetDirection(DirectionType.Ru);
        }
        else if (signAngle >= 67.5 && signAngle < 112.5)
        {
            SetDirection(DirectionType.U);
        }
        else if (signAngle >= 112.5 && signAngle < 157.5)
        {
            SetDirection(DirectionType.Lu);
        }
        else if (signAngle >= 157.5 || signAngle < -157.5)
        {
            SetDirection(DirectionType.L);
        }
        else if (signAngle >= -157.5 && signAngle < -112.5)
        {
            SetDirection(DirectionType.Ld);
        }
        else if (signAngle >= -112.5 && signAngle < -67.5)
        {
            SetDirection(DirectionType.D);
        }
        else if (signAngle >= -67.5 && signAngle < -22.5)
        {
            SetDirection(DirectionType.Rd);
        }
    }

    public void SetDirection(Vector2 dir)
    {
        SetDirection(dir.x, dir.y);
    }

    /// <summary>
    /// 获取实体方向
    /// </summary>
    public DirectionType GetDirection()
    {
        if (m_sprite == null)
        {
            MyDebug.LogError(string.Format("The entity[type = {0}, instanceID = {1}, name = {2}] 's sprite shouldn't be null!", entityType, instanceId, entityName));
            // Falls back to D when there is no sprite.
            return DirectionType.D;
        }
        return m_sprite.GetDirection();
    }

    /// <summary>
    /// 设置实体状态
    /// </summary>
    public virtual void SetState(ActionType state)
    {
        if (m_sprite == null)
        {
            MyDebug.LogError(string.Format("The entity[type = {0}, instanceID = {1}, name = {2}] 's sprite shouldn't be null!", entityType, instanceId, entityName));
            return;
        }
        m_sprite.SetAction(state);
    }

    /// <summary>
    /// 获取实体状态
    /// </summary>
    public ActionType GetState()
    {
        if (m_sprite == null)
        {
            MyDebug.LogError(string.Format("The entity[type = {0}, instanceID = {1}, name = {2}] 's sprite shouldn't be null!", entityType, instanceId, entityName));
            // Falls back to Standby, the same action Initialize gives a new sprite.
            return ActionType.Standby;
        }
        return m_sprite.GetAction();
    }

    public Transform GetTransform()
    {
        if (m_sprite == null)
        {
            MyDebug.LogError(string.Format("The entity[type = {0}, instanceID = {1}, name = {2}] 's sprite shouldn't be null!", entityType, instanceId, entityName));
            // Callers receive null here and must check for it before using the transform.
            return null;
        }
        return m_sprite.transform;
    }

    /// <summary>
    /// 设置实体的动画表现资源
    /// </summary>
    /// <param name="resName"></param>
    public void LoadSpriteBody(string resName)
    {
        if (m_sprite == null)
        {
            MyDebug.LogError(string.Format("The entity[type = {0}, instanceID = {1}, name = {2}] 's sprite shouldn't be null!", entityType, instanceId, entityName));
            return;
        }
        // Unlike the spriteRes path in Initialize, this always loads by resource name.
        m_sprite.LoadBody(resName);
    }

    public void SetScale(float mScale)
    {
        m_sprite.SetScale(mScale);
    }
}
