/*
 * Moves the handler general to the end of the manager's enemy path through a server request, then
 * waits for that general's move confirmation before idling. Start only clears the flags, and the
 * request is sent on the first Update, so the path is read at that moment. Update returns none
 * while waiting and idle once confirmed. It returns give-up when the path is missing or empty.
 * Otherwise it sends the move, subscribes a self-removing handler that filters by fighter id, and
 * returns none. A missing war or handler is logged and falls back to idle. Stop detaches a pending
 * handler.
 */
using static NetMessage;
using System.Collections.Generic;
using UFramework;

/// <summary>
/// AI自动战斗状态 - 移动
/// </summary>
public class AIStateMove : AIStateBehavior
{
    /// <summary>
    /// 状态管理器
    /// </summary>
    private AIManager _mgr;

    /// <summary>
    /// 等待服务器响应
    /// </summary>
    private bool _waitingServerResp;

    /// <summary>
    /// 时候可以进入状态-闲置
    /// </summary>
    private bool _readyToStop;

    /// <summary>
    /// Keeps the pending handler so that Stop can remove it from the war's move event.
    /// </summary>
    private System.Action<ulong> _action;

    private AIStateMove() {
    }

    public AIStateMove(AIManager mgr) {
        if (mgr == null) {
            MyDebug.LogError("初始化AIStateMove时, 传入的AIManager不能为空!");
        }
        StateTp = eAIStateType.AI_STATE_MOVE;
        _mgr = mgr;
    }

    public override void Start() {
        _waitingServerResp = false;
        _readyToStop = false;
    }

    public override void Stop() {
        if (_action != null) {
            _mgr.CurrentWar.OnParsedMoveCmd -= _action;
            _action = null;
        }
    }

    public override eAIStateType Update(float timeInterval) {
        // Checked before the path so that a sent request is never repeated while its answer is
        // pending.
        if (_waitingServerResp) {
            return eAIStateType.AI_STATE_NONE;
        }
        //
        if (_readyToStop) {
            return eAIStateType.AI_STATE_IDLE;
        }
        //
        List<A_STAR.PathNode> path = _mgr.EnemyPath;
        if (path == null || path.Count == 0) {
            // No path means there is nowhere to go, so the turn is given up instead.
            return eAIStateType.AI_STATE_GIVEUP;
        }
        // Only the final node is sent as the destination; the intermediate nodes are not used
        // here.
        A_STAR.PathNode targetPos = path[path.Count - 1];
        //
        War warMgr = _mgr.CurrentWar;
        if (warMgr != null) {
            General gen = _mgr.Handler;
            if (gen != null) {
                warMgr.SendWarMoveReq(warMgr.CurRound, gen.instanceId, (uint)targetPos.x, (uint)targetPos.y);
                //
                System.Action<ulong> action = null;
                // The id check matters because the event fires for every fighter's move, not only
                // for this general.
                action = (ulong operatorFighterId) => {
                    if (operatorFighterId == gen.instanceId) {
                        _waitingServerResp = false;
                        _readyToStop = true;
                        //
                        warMgr.OnParsedMoveCmd -= action;
                    }
                };
                warMgr.OnParsedMoveCmd += action;
                _action = action;
                // From here Update keeps returning none until the handler sets the ready flag, and
                // the next update after that returns idle.
                _waitingServerResp = true;
                return eAIStateType.AI_STATE_NONE;
            }
            else {
                MyDebug.LogError("_mgr.Handler == null");
            }
        }
        else {
            MyDebug.LogError("_mgr.CurrentWar == null");
        }
        // Reached only after a logged missing war or handler, so the machine rests in idle instead
        // of retrying every frame.
        return eAIStateType.AI_STATE_IDLE;
    }
}
