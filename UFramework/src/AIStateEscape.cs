/*
 * Moves the handler toward its side's rally point and waits for the server to confirm. The first
 * Update trims the path to what can be walked this turn, sends a move request and subscribes to
 * the war's OnParsedMoveCmd. Later Updates return AI_STATE_NONE until that event arrives for the
 * handler, after which the next Update returns AI_STATE_IDLE. Stop unsubscribes any listener still
 * pending.
 */
using System.Collections.Generic;

public class AIStateEscape : AIStateBehavior
{
    private AIManager _mgr;
    private bool      _waitingServerResp;
    private bool      _readyToStop;
    private War       _moveWar;
    private System.Action<ulong> _moveCb;

    private AIStateEscape() {}

    public AIStateEscape(AIManager mgr)
        : base()
    {
        if (mgr == null)
        {
            MyDebug.LogError("初始化AIStateEscape时, 传入的AIManager不能为空!");
        }

        StateTp       = eAIStateType.AI_STATE_ESCAPE;
        _mgr          = mgr;
    }

    public override void Start()
    {
        // Flags are reset on each entry because AIManager reuses the same instance.
        _waitingServerResp = false;
        _readyToStop       = false;
    }

    public override void Stop()
    {
        if (_moveCb != null && _moveWar != null)
        {
            _moveWar.OnParsedMoveCmd -= _moveCb;
        }
        _moveCb  = null;
        _moveWar = null;
    }

    public override eAIStateType Update(float timeInterval)
    {
        if (_waitingServerResp)
        {
            return eAIStateType.AI_STATE_NONE;
        }

        if (_readyToStop)
        {
            return eAIStateType.AI_STATE_IDLE;
        }

        War   war = Kernel<WorldManager>.Instance().war;
        TileMap   map = war.CurrentMap;
        if (map == null)
        {
            return eAIStateType.AI_STATE_GIVEUP;
        }
        // The rally point uses side 1 when hero A is operating, else 2; no rally point means
        // giving up.
        XY toPos = war.GetEscapePos(war.CurOperatorInsId == war.HeroInstanceId_A ? 1 : 2);
        if (toPos == XY.InvalidValue)
        {
            return eAIStateType.AI_STATE_GIVEUP;
        }

        General handler = _mgr.Handler;
        if (handler == null)
        {
            return eAIStateType.AI_STATE_NONE;
        }

        XY handlePos = handler.GetXY();

        List<A_STAR.PathNode> path = war.WayFinder.FindPath(_mgr.OperatorHeroInstanceID == war.HeroInstanceId_A ? 1 : 2,
            handlePos.X, handlePos.Y, toPos.X, toPos.Y);

        if(path.Count == 0)
        {
            return eAIStateType.AI_STATE_GIVEUP;
        }

        //逃跑动作要发协议  原地踏步就可以  求取可以走到的点，然后发送
        int maxStepNum = handler.ComputingCombatAttributes(handler.GetCurentTileAttr(), 0).TwoMoveAbility;

        //源自可以走到的点，从可以走到的点为实际停留开始, 向前查找可停留的最近点
        while (path.Count - 1 > maxStepNum)
        {
            path.RemoveAt(path.Count - 1);
        }

        // The path keeps the start plus TwoMoveAbility steps, then backs off until CanLandToTile
        // accepts the last node; if no node remains the escape is abandoned.
        A_STAR.PathNode stopPoint = path[path.Count - 1];  //可以暂时停留的点
        XY        stopPointInfo = new XY(stopPoint.x, stopPoint.y);
        while (! war.CanLandToTile(handler, stopPointInfo))
        {
            path.RemoveAt(path.Count - 1);
            if (path.Count == 0)
            {
                return eAIStateType.AI_STATE_GIVEUP;
            }

            stopPoint = path[path.Count - 1];
            stopPointInfo.X = stopPoint.x;
            stopPointInfo.Y = stopPoint.y;
        }

        A_STAR.PathNode dest = path[path.Count - 1];   //经过预处理之后最终停留点
        war.SendWarMoveReq(war.CurRound, handler.instanceId, (uint)dest.x, (uint)dest.y);

        //监听qmove动作执行完毕，解锁状态机
        System.Action<ulong> cb = null;       // executed when WarMove command is completed
        // cb is declared first so the delegate can unsubscribe itself; it ignores move events for
        // other fighters, then unlocks the state and updates the escape cooldown.
        cb = delegate(ulong operatorFighterId)
        {
            if (operatorFighterId == handler.instanceId)
            {
                _waitingServerResp = false;
                _readyToStop = true;

                war.OnParsedMoveCmd -= cb;
                _moveCb  = null;
                _moveWar = null;

                //update逃跑冷却时间
                if (handler != null)
                {
                    handler.UpdateAIEscapeCD();
                }
            }
        };

        war.OnParsedMoveCmd += cb;
        // Keeping cb and war lets Stop remove the listener if the state is left before the reply.
        _moveCb  = cb;
        _moveWar = war;

        _waitingServerResp = true;

        return eAIStateType.AI_STATE_NONE;
    }
}
