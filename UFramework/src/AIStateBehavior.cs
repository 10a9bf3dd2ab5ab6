/// <summary>
/// Abstract AI state: AIManager calls Start on entry, Update each tick for the next type, Stop on
/// exit.
/// </summary>
public abstract class AIStateBehavior
{
    //用来初始化状态机
    public abstract void Start();

    //状态时行为完成后，状态机在这里运行
    public abstract void Stop();

    //返回状态机之前，在这里执行，不同的状态机根据不同的状态执行不同的动作
    public abstract eAIStateType Update(float timeInterval);

    public eAIStateType StateTp { get; protected set; }
}
