/*
 * Base class for entities that walk along a queue of target points. StartPathMove and StopPathMove
 * append MoveNodes, or snap the position when the target is farther than GetMoveFixedDistance.
 * UpdatePathMove, called from Update after the base update, moves the entity toward the queued
 * nodes at the speed for the current map type. When the queue empties while a move is still open,
 * one extrapolated step closes the move.
 */
using System.Collections.Generic;
using UnityEngine;



public abstract class Ranger : Entity
{
    protected float m_moveSpeedCity;
    protected float m_moveSpeedWorld;

    private bool m_isPathMoving = false;
    public struct MoveNode
    {
        public Vector2 pos;
        public DirectionType dir;
    }
    /// <summary>
    /// Length in seconds of the one extrapolated step; it also scales the snap threshold.
    /// </summary>
    const float m_maxMovingTime = 0.1f;

    Vector2 m_moveDir;
    List<MoveNode> m_moveNodes = new List<MoveNode>();

    protected Ranger()
    {
    }

    /// <summary>
    /// Expects a RangerParam. Both speeds are copied and the state starts as Standby; ResstMyself
    /// does the same when an entity is reused.
    /// </summary>
    public override bool Initialize<T>(EntityParam param)
    {
        if (!base.Initialize<T>(param))
            return false;

        RangerParam rangerParam = param as RangerParam;
        m_moveSpeedCity = rangerParam.moveSpeedCity;
        m_moveSpeedWorld = rangerParam.moveSpeedWorld;

        SetState(ActionType.Standby);
        return true;
    }

    public override bool ResstMyself(EntityParam param)
    {
        if (!base.ResstMyself(param))
            return false;

        RangerParam rangerParam = param as RangerParam;
        m_moveSpeedCity = rangerParam.moveSpeedCity;
        m_moveSpeedWorld = rangerParam.moveSpeedWorld;

        SetState(ActionType.Standby);
        return true;
    }

    public override void Update()
    {
        base.Update();
        UpdatePathMove();
    }
    public float GetMoveSpeed()
    {
        // Map type 0 uses the world speed; any other type uses the city speed.
        if (Kernel<WorldManager>.Instance().map.mapConfig.MapType == 0)
            return m_moveSpeedWorld;
        return m_moveSpeedCity;
    }

    public float GetMoveFixedDistance()
    {
        // Speed times 0.1 times 5, which is half a second of travel; at speed 4 the limit is 2
        // units.
        return GetMoveSpeed() * m_maxMovingTime * 5;
    }

    public virtual void StartPathMove(Vector2 dest, DirectionType dir)
    {
        float dist = (dest - GetPosition()).magnitude;

        // When the target is too far, the queue is dropped and the position snaps. m_isPathMoving
        // is not set, so no walk starts.
        if (dist > GetMoveFixedDistance())
        {
            // 使用开始移动节点强行矫正坐标的话，只应该在刚开始1帧左右的过长距离移动产生这种情况。
            // 属于不得已而为之，因为无法拿到期望移动的开始点。自动寻路 & 移动走子 均有可能。
            // 如果断言这里的距离太远，很有可能是逻辑条件错误，使用StopPathMove去提前通知矫正。
            m_moveNodes.Clear();
            SetPosition(dest);

            MyDebug.LogWarning(string.Format("Fixed ranger[name = {0}, instanceID = {1}]'s position by StartPathMove.", entityName, instanceId));
            return;
        }

        MoveNode node = new MoveNode();
        node.pos = dest;
        node.dir = dir;
        m_moveNodes.Add(node);

        m_isPathMoving = true;
        SetState(ActionType.Walk);
    }

    /// <summary>
    /// 这个函数的调用有两种情况
    /// 1.自动寻路/移动走子，到达某个点的时候会立刻矫正，如果异常偏差过大，则强制矫正这个点的位置。
    /// 2.停止移动向量，让人物强制推测位置，这个暂时没用到过
    /// </summary>
    public virtual void StopPathMove(Vector2 dest, DirectionType dir)
    {
        // Only an open move is closed; calls made while idle are ignored.
        if (m_isPathMoving)
        {
            m_isPathMoving = false;
            float dist = (dest - GetPosition()).magnitude;

            if (dist > GetMoveFixedDistance())
            {
                m_moveNodes.Clear();
                SetPosition(dest);

                MyDebug.LogWarning(string.Format("Fixed ranger[name = {0}, instanceID = {1}]'s position by StopPathMove.", entityName, instanceId));
                return;
            }

            MoveNode node = new MoveNode();
            node.pos = dest;
            node.dir = dir;
            m_moveNodes.Add(node);
        }
    }

    public virtual void Teleport(float x, float y)
    {
        // Queued nodes are left untouched.
        SetPosition(x, y);
    }

    protected virtual void UpdatePathMove()
    {
        // If the queue has drained but the move is still open, a point 0.1 s ahead at the current
        // speed along the last movement direction is passed to StopPathMove. That call closes the
        // move and queues the point, so the entity coasts one short step instead of halting at
        // once.
        if(m_isPathMoving && m_moveNodes.Count <= 0)
        {
            Vector2 dest = GetPosition() + m_moveDir.normalized * m_maxMovingTime * GetMoveSpeed();
            StopPathMove(dest, GetDirection());
        }

        if(m_moveNodes.Count <= 0)
        {
            SetState(ActionType.Standby);
            return;
        }

        float moveDistance = GetMoveSpeed() * Time.deltaTime;

        m_moveDir = Vector2.zero;
        // One frame's distance can pass several nodes. At speed 5 and deltaTime 0.02 the budget is
        // 0.1: a node 0.04 away is reached and removed, and the remaining 0.06 carries on toward
        // the next node.
        while(moveDistance > 0 && m_moveNodes.Count > 0)
        {
            // Facing follows the node currently being approached.
            SetDirection(m_moveNodes[0].dir);
            Vector2 dif = m_moveNodes[0].pos - GetPosition();
            float distance = dif.magnitude;

            if(moveDistance >= distance)
            {
                m_moveNodes.RemoveAt(0);
                m_moveDir = dif;
                moveDistance -= distance;
            }
            else
            {
                // Short of the node: the entity moves exactly the remaining budget toward it and
                // the loop ends.
                m_moveDir = dif;
                m_moveDir.Normalize();
                m_moveDir *= moveDistance;
                moveDistance = 0.0f;
            }
            SetPosition(GetPosition() + m_moveDir);
        }
    }
}
