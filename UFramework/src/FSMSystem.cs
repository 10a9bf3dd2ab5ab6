/*
 * Drives one active state chosen from a set of named, registered states. During setup, states are
 * registered (the first becomes the default) along with transitions, each guarded by a condition
 * group. Enable then copies Any State transitions into every state and starts the default state.
 * Each Run first checks the current state's transitions against the input parameters and switches
 * to the first one that passes, then runs whichever state is now current. Plain parameters persist
 * across frames. Trigger parameters are cleared once a taken transition tests them, and all
 * parameters are cleared when the machine returns to the default state.
 */
using System.Collections.Generic;

/// <summary>
/// 状态机系统
/// </summary>
public class FSMSystem<T> where T : FSMState
{
    /// <summary>
    /// 任意状态常量
    /// </summary>
    public static readonly string anyStateName = "Any State";

    /// <summary>
    /// 状态转换事件
    /// </summary>
    public FSMStateTransitionEvent TransitionEvent;

    /// <summary>
    /// 是否启用状态机
    /// </summary>
    protected bool m_isEnable = false;

    /// <summary>
    /// 是否暂停执行
    /// </summary>
    private bool m_isPaused = false;

    /// <summary>
    /// 输入的参数
    /// </summary>
    protected Dictionary<string, FSMParam> m_inputParams = new Dictionary<string, FSMParam>();

    /// <summary>
    /// 当前状态
    /// </summary>
    protected T m_curState;

    /// <summary>
    /// 任意状态的统一切换条件控制
    /// </summary>
    protected List<FSMTransition> m_anyStateTransitionList = new List<FSMTransition>();

    /// <summary>
    /// 默认状态名称
    /// </summary>
    protected string m_defaultStateName = string.Empty;

    /// <summary>
    /// 存储所有状态的字典
    /// </summary>
    protected Dictionary<string, T> m_stateDict = new Dictionary<string, T>();

    /// <summary>
    /// Index of the transition being taken in the current state's list
    /// </summary>
    private int m_takenTransitionIndex = -1;

    // ----- 方法-----

    /// <summary>
    /// 启用
    /// </summary>
    public void Enable()
    {
        // Enable needs at least one registered state; without one it returns and the machine stays
        // disabled, so Run and Input do nothing.
        if (string.IsNullOrEmpty(m_defaultStateName))
        {
            return;
        }
        if (!m_stateDict.ContainsKey(m_defaultStateName))
        {
            return;
        }
        // Any State transitions are appended after each state's own transitions, so a state's own
        // transitions are checked first. A state never receives an Any State transition that leads
        // to itself. The buffer is cleared afterwards, so Any State transitions or states added
        // after Enable are not merged.
        for (int i = 0; i < m_anyStateTransitionList.Count; i++)
        {
            foreach (FSMState state in m_stateDict.Values)
            {
                if (!m_anyStateTransitionList[i].nextStateName.Equals(state.name))
                {
                    state.stateTransitionList.Add(m_anyStateTransitionList[i]);
                }
            }
        }
        m_anyStateTransitionList.Clear();
        // The default state is started directly: no TransitionEvent is raised, and existing input
        // parameters are kept.
        m_curState = m_stateDict[m_defaultStateName];
        m_curState.Start();
        m_isEnable = true;
    }

    /// <summary>
    /// 禁用
    /// </summary>
    public void Disable()
    {
        // The current state's End is not called here. Input parameters stay until ClearInput or a
        // later transition into the default state.
        m_curState = null;
        m_isEnable = false;
    }

    /// <summary>
    /// RePlay当前状态
    /// </summary>
    public void RePlayRunningState()
    {
        if (m_isEnable && m_curState != null)
        {
            m_curState.RePlay();
        }
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh()
    {
        if (m_isEnable && m_curState != null)
        {
            m_curState.Refresh();
        }
    }

    /// <summary>
    /// 暂停状态机
    /// </summary>
    /// <param name="isPause"></param>
    public void Pause(bool isPause)
    {
        // Pausing blocks only Run. Input, Refresh, RePlayRunningState and a direct call to
        // ReviewStateTransition still take effect.
        m_isPaused = isPause;
    }

    /// <summary>
    /// 注册状态
    /// </summary>
    /// <param name="stateName">状态名称</param>
    /// <param name="state">状态实体</param>
    public void RegisterState(string stateName, T state)
    {
        if (string.IsNullOrEmpty(stateName) || state == null)
        {
            UnityEngine.Debug.LogError("FSM Error: Func param has a error when register a state!");
            return;
        }
        if (m_stateDict.ContainsKey(stateName))
        {
            UnityEngine.Debug.LogError("FSM Error: Register '" + stateName + "' state repeatly!");
            return;
        }
        // The registered name overwrites state.name, and transition lookups and TransitionEvent
        // compare against that name.
        state.name = stateName;
        m_stateDict.Add(stateName, state);
        // The first state registered becomes the default. Enable starts there, and a transition
        // into it clears all parameters.
        if (string.IsNullOrEmpty(m_defaultStateName))
        {
            m_defaultStateName = stateName;
        }
    }

    /// <summary>
    /// 添加状态转换路径
    /// <remarks>必须保证 start 状态已经注册</remarks>
    /// </summary>
    /// <param name="startStateName">起始状态名称</param>
    /// <param name="endStateName">结束状态名称</param>
    /// <param name="conditionGroup">该状态路径的条件组</param>
    public void AddTransition(string startStateName, string endStateName, FSMConditionGroup conditionGroup)
    {
        // A group must test at least one parameter or wait for its state to end; otherwise it
        // would pass on every review.
        if (conditionGroup == null || (conditionGroup.conditions.Count == 0 && !conditionGroup.hasTimeoutCondition))
        {
            UnityEngine.Debug.LogError("FSM Error: Func param has a error when add a transition!");
            return;
        }
        // The Any State name skips the registration check because it does not name a real state.
        if ((!startStateName.Equals(anyStateName)) && (!m_stateDict.ContainsKey(startStateName)))
        {
            UnityEngine.Debug.LogError(string.Format("FSM Error: Can't find the start state[{0}] when add a transition!", startStateName));
            return;
        }
        if (!m_stateDict.ContainsKey(endStateName))
        {
            UnityEngine.Debug.LogError(string.Format("FSM Error: Can't find the end state[{0}] when add a transition!", endStateName));
            return;
        }
        if (startStateName.Equals(endStateName))
        {
            UnityEngine.Debug.LogError(string.Format("FSM Error: The start state[{0}] must be different with the end state!", endStateName));
            return;
        }
        FSMTransition transition = new FSMTransition();
        transition.nextStateName = endStateName;
        transition.conditionGroup = conditionGroup;
        // Any State transitions are only buffered here; Enable later copies them into the
        // registered states.
        if (startStateName.Equals(anyStateName))
        {
            m_anyStateTransitionList.Add(transition);
        }
        else
        {
            FSMState stateTmp = m_stateDict[startStateName];
            stateTmp.stateTransitionList.Add(transition);
        }
    }

    /// <summary>
    /// 获取当前正在运行的状态名称
    /// </summary>
    /// <returns></returns>
    public string GetRunningStateName()
    {
        if (m_curState != null)
        {
            return m_curState.name;
        }
        return string.Empty;
    }

    // ------ 输入 ------

    /// <summary>
    /// 输入变量
    /// </summary>
    /// <param name="key">变量名称</param>
    /// <param name="value">变量数值</param>
    public void Input(string key, int value)
    {
        InputObj(key, value, false);
    }
	/// <summary>
	/// 输入变量
	/// </summary>
	/// <param name="key">变量名称</param>
	/// <param name="value">变量数值</param>
	public void Input(string key, float value)
	{
        InputObj(key, value, false);
    }
	/// <summary>
	/// 输入变量
	/// </summary>
	/// <param name="key">变量名称</param>
	/// <param name="value">变量数值</param>
	public void Input(string key, bool value)
	{
        InputObj(key, value, false);
    }
	/// <summary>
	/// 输入一个脉冲变量
	/// </summary>
	/// <remarks>脉冲变量只会让一个输入变量的值有效一次</remarks>
	/// <param name="key">变量名称</param>
	public void Input(string key)
	{
        // A trigger is stored as true and stays true until one of three things clears it:
        // ResetTrigger, ClearInput, or a taken transition whose conditions name it.
        InputObj(key, true, true);
    }

    /// <summary>
    /// 清空之前输入的变量
    /// </summary>
    public void ClearInput()
    {
        m_inputParams.Clear();
    }

    /// <summary>
    /// 重置脉冲变量
    /// </summary>
    public void ResetTrigger(string key)
    {
        // Only parameters created as triggers are reset; a plain parameter with the same key is
        // left unchanged.
        if (m_inputParams.ContainsKey(key) && m_inputParams[key].trigger)
        {
            m_inputParams[key].value = false;
        }
    }

    #region private

    /// <summary>
    /// 输入参数的处理
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    /// <param name="trigger"></param>
    protected void InputObj(string key, object value, bool trigger)
    {
        // 状态机未启用或参数无效则直接返回
        if (!m_isEnable || m_curState == null || string.IsNullOrEmpty(key))
        {
            // Input given before Enable or while the machine is disabled is dropped, not queued.
            return;
        }

        // 参数池中没有找到这个参数需要新建
        if (!m_inputParams.ContainsKey(key))
        {
            // The trigger flag is fixed the first time a key is seen. A later valued Input on a
            // trigger key just sets it to true again, and a later Input(key) on a plain key stores
            // true as its value: Input("speed", 3) followed by Input("speed") leaves speed holding
            // the boxed bool true.
            FSMParam param = new FSMParam();
            param.key = key;
            param.trigger = trigger;
            if (param.trigger)
            {
                param.value = true;
            }
            else
            {
                param.value = value;
            }
            m_inputParams.Add(key, param);
            return;
        }

        FSMParam oldParam = m_inputParams[key];
        if (oldParam.trigger)
        {
            oldParam.value = true;
        }
        else
        {
            oldParam.value = value;
        }
    }

    #endregion

    /// <summary>
    /// 管理当前状态，执行当前状态下的一些逻辑，完成状态之间的切换
    /// </summary>
    public void Run(float deltaTime)
    {
        // Transitions are checked before the state runs, so after a switch the newly started state
        // gets this frame's Run.
        if (!m_isEnable || m_curState == null || m_isPaused)
        {
            return;
        }
        ReviewStateTransition();
        m_curState.Run(deltaTime);
    }

    /// <summary>
    /// 切换状态的规则条件，遍历当前状态的所有转换路径，如果一个数据都没有（任意状态转换中的任意状态）则什么也不做
    /// </summary>
    public void ReviewStateTransition()
    {
        if (!m_isEnable || m_curState == null)
        {
            return;
        }

        // 遍历所有切换状态路径
        for (int i = 0; i < m_curState.stateTransitionList.Count; i++)
        {
            // 得到切换路径
            FSMTransition trans = m_curState.stateTransitionList[i];
            // 如果是同一个状态不做处理返回
            if (trans.nextStateName.Equals(m_curState.name))
            {
                // Any State copies skip the target state already, and this also skips any stored
                // transition that points back at the current state.
                continue;
            }

            // 得到条件组
            FSMConditionGroup conditionGroup = trans.conditionGroup;
            // 如果条件组有计时条件但是当前状态还没结束则不做处理
            if (conditionGroup.hasTimeoutCondition && !m_curState.IsEnded)
            {
                // A group with the timeout mark is considered only after the current state sets
                // IsEnded. A group holding just that mark and no conditions then passes at once.
                continue;
            }

            // 判断这个路径是否成功最终条件也全部通过
            bool success = true;
            // 遍历所有条件如果全部满足则切换状态
            for (int j = 0; j < conditionGroup.conditions.Count; j++)
            {
                // Every condition must pass, and the first failing one stops the check for this
                // transition.
                FSMCondition condition = conditionGroup.conditions[j];

                // 在输入参数里面存在
                if (m_inputParams.ContainsKey(condition.key))
                {
                    FSMParam param = m_inputParams[condition.key];
                    // 通过一个参数的条件则判断一下一个参数宣布失败
                    if (!condition.IsConform(param.value))
                    {
                        success = false;
                        break;
                    }
                }
				// 输入参数里面没有
				else
				{
					// 使用默认数值判断条件
					var defaultParam = new FSMParam();
					// A parameter never set through Input is tested against a default: false for
					// Bool and 0 for Int and Float. So an Int condition Greate 0 fails until the
					// key is set, while Equal 0 passes from the start.
					defaultParam.key = condition.key;
					defaultParam.trigger = false;
                    switch (condition.valueType)
                    {
                        case FSMValueType.Bool:
                            defaultParam.value = false;
                            break;
                        case FSMValueType.Int:
                            defaultParam.value = 0;
                            break;
                        case FSMValueType.Float:
                            defaultParam.value = 0;
                            break;
                    }
                    if (!condition.IsConform(defaultParam.value))
                    {
                        success = false;
                        break;
                    }
                }
            }
            //切换状态
            if (success)
            {
                // The first passing transition in list order wins and the check stops, so list
                // order sets priority.
                m_takenTransitionIndex = i;
                TransitState(trans.nextStateName);
                break;
            }
        }
    }

    /// <summary>
    /// 切换状态
    /// </summary>
    /// <param name="nextStateName">下一个状态的名称</param>
    private void TransitState(string nextStateName)
    {
        // The next state's Start runs before the previous state's End.
        var preState = (FSMState)m_curState;
        m_curState = m_stateDict[nextStateName];
        m_curState.Start();
        preState.End(nextStateName);
        //过渡到默认状态则表示不需要参数了，清空参数
        if (nextStateName.Equals(m_defaultStateName))
        {
            // A return to the default state wipes every parameter, plain values included.
            m_inputParams.Clear();
        }
        else
        {
            //清除触发器的状态
            for (int i = 0; i < preState.stateTransitionList.Count; ++i)
            {
                // Otherwise only trigger parameters are reset, and only those named by the
                // transition that was taken from the previous state's list; plain values
                // stay. Any State transitions are covered too, because Enable copied them into
                // that list.
                if (i == m_takenTransitionIndex)
                {
                    for (int j = 0; j < preState.stateTransitionList[i].conditionGroup.conditions.Count; ++j)
                    {
                        var key = preState.stateTransitionList[i].conditionGroup.conditions[j].key;
                        if (m_inputParams.ContainsKey(key) && m_inputParams[key].trigger)
                        {
                            m_inputParams[key].value = false;
                        }
                    }
                    break;
                }
            }
        }
        if (TransitionEvent != null)
        {
            // The event fires last, after the parameters have been updated, and receives the
            // previous and new state names.
            TransitionEvent.Invoke(preState.name, nextStateName);
        }
    }
}
