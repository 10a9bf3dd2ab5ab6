/*
 * Asks the server to end the handler general's action and waits for that general's idle
 * confirmation before handing control to the idle state. Start sends the idle request for the
 * current round and subscribes a handler to the war's parsed-idle event. The handler ignores
 * confirmations for other fighters and removes itself after the first match. Update returns none
 * while waiting, and returns idle once confirmed or once Start has found no war or handler. Stop
 * detaches a handler that is still pending.
 */
using static NetMessage;

/// <summary>
/// AI自动战斗状态 - 放弃操作
/// </summary>
public class AIStateGiveup : AIStateBehavior
{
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
    /// Keeps the subscribed handler so that Stop can detach it if the state is left before the
    /// server answers.
    /// </summary>
    private System.Action<ulong> _action;

    private AIStateGiveup() {
    }

    public AIStateGiveup(AIManager mgr) {
        if (mgr == null) {
            MyDebug.LogError("AIStateGiveup, 传入的AIManager不能为空!");
        }
        StateTp = eAIStateType.AI_STATE_GIVEUP;
        _mgr = mgr;
    }

    public override void Start() {
        _waitingServerResp = false;
        _readyToStop = false;
        //
        War warMgr = _mgr.CurrentWar;
        if (warMgr == null) {
            MyDebug.LogError("AIManager.CurrentWar is null!");
            // Without a war no request can be sent, so the state is marked finished and the next
            // Update moves straight to idle.
            _readyToStop = true;
            return;
        }
        //
        General gen = _mgr.Handler;
        if (gen == null) {
            MyDebug.LogError("AIManager.Handler is null!");
            _readyToStop = true;
            return;
        }
        //
        warMgr.SendWarIdleReq(warMgr.CurRound, gen.instanceId);
        //
        System.Action<ulong> action = null;
        // The delegate is declared as null first so the lambda can refer to itself and unsubscribe
        // after the matching confirmation.
        action = (ulong operatorFighterId) => {
            if (operatorFighterId == gen.instanceId) {
                _waitingServerResp = false;
                _readyToStop = true;
                //
                warMgr.OnParsedIdleCmd -= action;
            }
        };
        warMgr.OnParsedIdleCmd += action;
        _action = action;
        // The flag is raised only after the request is sent and the handler attached, so Update
        // holds with none until the handler clears it.
        _waitingServerResp = true;
    }

    public override void Stop() {
        if (_action != null) {
            _mgr.CurrentWar.OnParsedIdleCmd -= _action;
            _action = null;
        }
    }

    public override eAIStateType Update(float timeInterval) {
        if (_waitingServerResp) {
            return eAIStateType.AI_STATE_NONE;
        }
        if (_readyToStop) {
            return eAIStateType.AI_STATE_IDLE;
        }
        return eAIStateType.AI_STATE_NONE;
    }
}
