/// <summary>
/// 状态切换
/// </summary>
public class FSMTransition
{
    /// <summary>
    /// 下一个状态名称
    /// </summary>
    public string nextStateName;

    /// <summary>
    /// 条件组
    /// </summary>
    public FSMConditionGroup conditionGroup;
}
