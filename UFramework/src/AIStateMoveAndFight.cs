/*
 * Sends one combined move-and-attack request for the handler general and waits for the war's
 * confirmation before idling. The destination is the last node of the manager's enemy path. The
 * request also carries the manager's enemy and the general's current active skill. Start only
 * clears the flags, and the request goes out on the first Update. An empty path leads to give-up.
 * A missing war, handler or enemy is logged and falls back to idle. Unlike the move state, the
 * confirmation event carries no fighter id, so the first move-and-fight confirmation of any kind
 * ends the wait. Stop detaches a handler that is still pending.
 */
using static NetMessage;
using System.Collections.Generic;
using UFramework;

/// <summary>
/// AI自动战斗状态 - 移动并攻击
/// </summary>
public class AIStateMoveAndFight : AIStateBehavior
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
    /// The event takes no arguments, so this handler cannot tell whose command was confirmed.
    /// </summary>
    private System.Action _action;

    private AIStateMoveAndFight() {
    }

    public AIStateMoveAndFight(AIManager mgr) {
        if (mgr == null) {
            MyDebug.LogError("初始化AIStateMoveAndFight时, 传入的AIManager不能为空!");
        }
        StateTp = eAIStateType.AI_STATE_MOVE_FIGHT;
        _mgr = mgr;
    }

    public override void Start() {
        _waitingServerResp = false;
        _readyToStop = false;
    }

    public override void Stop() {
        if (_action != null) {
            _mgr.CurrentWar.OnParsedMoveAndFightCmd -= _action;
            _action = null;
        }
    }

    public override eAIStateType Update(float timeInterval) {
        // Checked first so that a request that has already been sent is not repeated while its
        // answer is pending.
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
            // Without a path there is no position to attack from, so the turn is given up.
            return eAIStateType.AI_STATE_GIVEUP;
        }
        A_STAR.PathNode targetPos = path[path.Count - 1];
        //
        War warMgr = _mgr.CurrentWar;
        if (warMgr != null) {
            General me = _mgr.Handler;
            if (me != null) {
                // The target is the manager's enemy, which is separate from the path's end; the
                // path only gives the position to stand on.
                General enemy = _mgr.Enemy;
                if (enemy != null) {
                     warMgr.SendWarMoveAndFightReq(
                        warMgr.CurRound, 
                        me.instanceId,
                        (uint) targetPos.x, 
                        (uint) targetPos.y,
                        enemy.instanceId, 
                        me.CurrentActiveSkillTID
                     );
                    //
                    System.Action action = null;
                    // There is no fighter check here, so any parsed move-and-fight command
                    // completes this state and removes the handler.
                    action = () => {
                        _waitingServerResp = false;
                        _readyToStop = true;
                        //
                        warMgr.OnParsedMoveAndFightCmd -= action;
                    };
                    warMgr.OnParsedMoveAndFightCmd += action;
                    _action = action;
                    // Update returns none from now on until the handler runs, and after that it
                    // returns idle.
                    _waitingServerResp = true;
                    return eAIStateType.AI_STATE_NONE;
                }
                else {
                    MyDebug.LogError("_mgr.Enemy == null");
                }
            }
            else {
                MyDebug.LogError("_mgr.Handler == null");
            }
        }
        else {
            MyDebug.LogError("_mgr.CurrentWar == null");
        }
        // Reached only after one of the logged null cases, so the machine idles instead of
        // retrying the request each frame.
        return eAIStateType.AI_STATE_IDLE;
    }
}
