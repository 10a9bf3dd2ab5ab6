/*
 * Performs no work on entry or exit, and every Update returns idle, so the state machine leaves
 * this state on its first update.
 */
using static NetMessage;

/// <summary>
/// AI自动战斗状态 - 使用道具
/// </summary>
public class AIStateUseItem : AIStateBehavior
{
    /// <summary>
    /// 状态管理器
    /// </summary>
    private AIManager _mgr;

    private AIStateUseItem() {
    }

    public AIStateUseItem(AIManager mgr) {
        if (mgr == null) {
            MyDebug.LogError("初始化AIStateUseItem时, 传入的AIManager不能为空!");
        }
        StateTp = eAIStateType.AI_STATE_USEITEM;
        _mgr = mgr;
    }

    public override void Start() {
    }

    public override void Stop() {
    }

    public override eAIStateType Update(float timeInterval) {
        return eAIStateType.AI_STATE_IDLE;
    }
}
