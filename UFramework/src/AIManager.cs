/*
 * Runs one side's AI as a state machine over AIStateBehavior objects keyed by eAIStateType. The
 * constructor registers one instance of each state, with idle as the default. Start enters idle,
 * each Update lets the current state report the next type, and Stop ends the current one. When no
 * state is current, Update calls AIHelper.StateDecision, which also fills Handler, Enemy and
 * EnemyPath for the states to read.
 */
using System.Collections.Generic;


public class AIManager {

    private AIStateBehavior                  _curState;
    private AIStateBehavior                  _defaultState;
    private Dictionary<eAIStateType, AIStateBehavior> _aiStateBehaviorDic;
    private bool                             _isRunning;

    private AIManager() {}

    public AIManager(War war, ulong operatorId)
    {
        // A null war is only logged; construction goes on, and StateDecision then returns
        // AI_STATE_NONE.
        if (war == null)
        {
            MyDebug.LogError("构造AIManager的时候, 传入的战棋引用不能为空!");
        }

        this.CurrentWar = war;
        this.OperatorHeroInstanceID = operatorId;

        _aiStateBehaviorDic = new Dictionary<eAIStateType, AIStateBehavior>();

        //添加默认行为
        AIStateIdle idle = new AIStateIdle(this);
        _defaultState = idle;
        // Dictionary.Add throws on a duplicate key, so each registered state needs a distinct
        // StateTp.
        _aiStateBehaviorDic.Add(eAIStateType.AI_STATE_IDLE, idle);
        
        //添加放弃
        AIStateBehavior giveUpState = new AIStateGiveup(this);
        _aiStateBehaviorDic.Add(giveUpState.StateTp, giveUpState);

        //添加移动行为
        AIStateBehavior moveState = new AIStateMove(this);
        _aiStateBehaviorDic.Add(moveState.StateTp, moveState);

        //添加战斗行为
        AIStateBehavior fightState = new AIStateFight(this);
        _aiStateBehaviorDic.Add(fightState.StateTp, fightState);

        //添加移动攻击行为
        AIStateBehavior moveAndFightState = new AIStateMoveAndFight(this);
        _aiStateBehaviorDic.Add(moveAndFightState.StateTp, moveAndFightState);

        //添加逃跑行为
        AIStateBehavior escapesState = new AIStateEscape(this);
        _aiStateBehaviorDic.Add(escapesState.StateTp, escapesState);

        AIStateBehavior useItemState = new AIStateUseItem(this);
        _aiStateBehaviorDic.Add(useItemState.StateTp, useItemState);
    }

    //属性 战局类赋值
    public War CurrentWar { get; private set; }

    //赋值
    public ulong OperatorHeroInstanceID { get; private set; }

    //AI是否正在运行
    public bool IsRunning
    {
        get { return _isRunning; }
    }

    //AI选取的敌人随从， 可攻击 移动路径为空
    public General Enemy { get; set; }

    //AI执行者的随从
    public General Handler { get; set; }

    //从路径中选择出来的将要移动的路径, 可移动
    public List<A_STAR.PathNode> EnemyPath { get; set; }

    //获取给宏的状态机
    public AIStateBehavior GetStateBehavior(eAIStateType stateTp)
    {
        AIStateBehavior node = null;
        // An unregistered type logs and returns null; Update then has no current state and decides
        // afresh on the next tick.
        if (!_aiStateBehaviorDic.TryGetValue(stateTp, out node))
        {
            MyDebug.LogError(string.Format("AIManager 中没有所需求的状态机[{0}]", stateTp.ToString()));
        }

        return node;
    }

    //启动AI机制
    public void Start()
    {
        if (_isRunning)
        {
            MyDebug.LogError("AIManager正在运行中, 不能调用Start函数");

            return;
        }

        // A second Start only logs; idle is the first state entered on each start.
        _isRunning = true;
        _curState = _defaultState;
        _curState.Start();
    }

    //状态轮转
    public void Update(float timeInterval)
    {
        if (!_isRunning)
        {
            return;
        }

        if (_curState != null)
        {
            //用Update来驱动状态枚举的更新
            eAIStateType currTp = _curState.Update(timeInterval);

            //返回STATE_TYPE_NONE表示此次无状态转换
            //如果返回的类型和当前类型一样, 也表示此次无状态转换
            if (currTp == eAIStateType.AI_STATE_NONE ||
                currTp == _curState.StateTp)
            {
                return;
            }

            // The old state is stopped before the new one is looked up and started, so listeners
            // such as escape's move callback are released first.
            _curState.Stop();

            _curState = GetStateBehavior(currTp);
        }
        else
        {
            // Reached after a failed lookup; the decided state is started in this same tick.
            eAIStateType selectedState = AIHelper.StateDecision(this);

            _curState = GetStateBehavior(selectedState);
        }

        if (_curState == null)
        {
            return;
        }

        _curState.Start();
    }

    //停止AI机制
    public void Stop()
    {
        if (!_isRunning)
        {
            return;
        }

        // Clearing the current state means a later Start re-enters idle.
        _isRunning = false;

        if (_curState != null)
        {
            _curState.Stop();
            _curState = null;
        }
    }
}
