/*
 * Runs one fight turn for an AI general: Start asks the current war to fight the enemy with the
 * handler's active skill, then waits for the parsed fight command; Update returns NONE while
 * waiting and IDLE after it arrives. Stop drops the subscription if no command came.
 */
using static NetMessage;
using UFramework;

public class AIStateFight : AIStateBehavior
{
    private AIManager _mgr;

    /// <summary>
    /// 是否正在等待服务器响应
    /// </summary>
    private bool _waitingServerResp;

    /// <summary>
    /// 跳转到闲置状态
    /// </summary>
    private bool _readyToStop;

    private System.Action _action;

    private AIStateFight() {
    }

    public AIStateFight(AIManager mgr) {
        if (mgr == null) {
            MyDebug.LogError("构造AIStateFight, 传入的AIManager不能为空!");
        }
        StateTp = eAIStateType.AI_STATE_FIGHT;
        _mgr = mgr;
    }

    public override void Start() {
        _waitingServerResp = false;
        // Set before the checks, so an early return on a missing war, handler or enemy makes
        // Update go straight to idle.
        _readyToStop = true;
        //
        War warMgr = _mgr.CurrentWar;
        if (warMgr == null) {
            MyDebug.LogError("AIManager.CurrentWar is null!");
            return;
        }
        //
        General my = _mgr.Handler;
        if (my == null) {
            MyDebug.LogError("AIManager.Handler is null!");
            return;
        }
        //
        General enemy = _mgr.Enemy;
        if (enemy == null) {
            MyDebug.LogError("AIManager.Enemy is null!");
            return;
        }
        //
        warMgr.SendWarFightReq(warMgr.CurRound, my.instanceId, enemy.instanceId, my.CurrentActiveSkillTID);
        //
        System.Action action = null;
        // Declared first so the lambda can unsubscribe itself after the first fight command.
        action = () => {
            _waitingServerResp = false;
            _readyToStop = true;
            //
            warMgr.OnParsedFightCmd -= action;
        };
        _readyToStop = false;
        warMgr.OnParsedFightCmd += action;
        _action = action;
        _waitingServerResp = true;
    }

    public override void Stop() {
        if (_action != null) {
            // Removing a delegate that already unsubscribed itself does nothing, so this also runs
            // harmlessly after the callback.
            _mgr.CurrentWar.OnParsedFightCmd -= _action;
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
