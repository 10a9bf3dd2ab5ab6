/// <summary>
/// 闲置状态
/// 为避免执行一系列操作时，过度拥挤导致人们混乱
/// 因此状态操作基本结束后，跳转到此状态进行一些间隔
/// </summary>
public class AIStateIdle : AIStateBehavior
{
    /// <summary>
    /// 状态管理器
    /// </summary>
    private AIManager _mgr;

    /// <summary>
    /// idle状态持续最大时间间隔
    /// </summary>
    private const float _maxIdleTime = 1f;

    /// <summary>
    /// 当前idle状态已存活时间
    /// </summary>
    private float _curIdleTime;

    private AIStateIdle() {
    }

    /// <summary>
    /// The private parameterless constructor forces every instance through this one, which stores
    /// the manager that Update later passes to the state decision.
    /// </summary>
    public AIStateIdle(AIManager mgr) {
        if (mgr == null) {
            MyDebug.LogError("初始化AIStateIdle时, 传入的AIManager不能为空!");
        }
        StateTp = eAIStateType.AI_STATE_IDLE;
        _mgr = mgr;
    }

    public override void Start() {
        // Resetting on each entry makes every visit to idle wait the full interval again.
        _curIdleTime = 0;
    }

    public override void Stop() {
    }

    public override eAIStateType Update(float timeInterval) {
        _curIdleTime += timeInterval;
        // Example: with 0.3 s frames the totals are 0.3, 0.6, 0.9 and then 1.2, so only the fourth
        // update reaches 1 and asks AIHelper.StateDecision for the next state.
        if (_curIdleTime >= _maxIdleTime) {
            return AIHelper.StateDecision(_mgr);
        }
        else {
            return eAIStateType.AI_STATE_NONE;
        }
    }
}
