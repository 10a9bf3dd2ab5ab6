/*
 * Defines the lifecycle every state follows. Start and RePlay clear IsEnded and the live timer;
 * Run adds the frame time until a subclass marks the state ended; End resets the same fields.
 * FSMStateGroup plays a list of child states one after another inside a single state: it moves to
 * the next child when the current one ends, and ends itself after the last child.
 */
using System.Collections.Generic;

/// <summary>
/// 状态基类
/// </summary>
public abstract class FSMState
{
    /// <summary>
    /// 状态名称
    /// </summary>
    public string name { get; set; }

	/// <summary>
	/// 状态活着的时间
	/// </summary>
	public float liveTime { get; private set; }

    /// <summary>
    /// 是否已完成
    /// </summary>
    public bool IsEnded { get; protected set; }

	/// <summary>
	/// 所有转换过程
	/// </summary>
	public List<FSMTransition> stateTransitionList = new List<FSMTransition>();

	/// <summary>
	/// 状态开始前的处理
	/// </summary>
	public virtual void Start()
    {
        IsEnded = false;
		liveTime = 0f;
	}

	/// <summary>
	/// 状态循环中的处理
	/// </summary>
	/// <param name="deltaTime"></param>
	public virtual bool Run(float deltaTime)
    {
        // Returns false once the state has ended, so overrides can call base.Run and skip their
        // own work; liveTime then stops growing.
        if (IsEnded)
        {
            return false;
        }

        liveTime += deltaTime;

        return true;
    }

	/// <summary>
	/// 状态结束前的处理
	/// </summary>
	public virtual void End(string nextStateName)
    {
        // End also clears IsEnded, so a state that a transition has left can later be started
        // again from a clean condition.
        IsEnded = false;
		liveTime = 0f;
	}

	/// <summary>
	/// 重新播放
	/// </summary>
	public virtual void RePlay()
    {
        IsEnded = false;
		liveTime = 0f;
	}

	/// <summary>
	/// 刷新
	/// </summary>
	public virtual void Refresh()
    { }
}

/// <summary>
/// 状态组，堆叠式顺序结构
/// 
/// <remarks>
/// 子状态结束时调用该子状态End函数（主用于状态子状态的播放图片结束事件处理）然后转向下一个子状态，直到所有子状态结束整个状态组才结束然后调用 End 函数
/// 如果播放中调用了RePlay则子状态从第一个子状态重新开始（可以用于循环播放动画）
/// </remarks>
/// </summary>
public class FSMStateGroup<T> : FSMState where T : FSMState
{
    /// <summary>
    /// 子状态容器
    /// </summary>
    private List<T> m_children = new List<T>();

    /// <summary>
    /// 当前运行的子状态
    /// </summary>
    private T m_curState;

    /// <summary>
    /// 当前子状态的Index
    /// </summary>
    private int m_curStateIndex = 0;

	public FSMStateGroup()
	{ }

    /// <summary>
    /// 添加子状态
    /// </summary>
    /// <param name="name"></param>
    /// <param name="state"></param>
    public void AddState(string name, T state)
    {
        // Children play in the order they were added, and the first child added becomes the
        // current one.
        m_children.Add(state);
        if (m_curState == null)
        {
            m_curState = state;
            m_curStateIndex = 0;
        }
    }

    /// <summary>
    /// Start restarts only the current child. It rewinds to the first child only once every child
    /// has finished; RePlay always does that.
    /// </summary>
    public override void Start()
    {
        base.Start();
        if (m_curState != null)
        {
            if (m_curStateIndex >= m_children.Count)
            {
                m_curStateIndex = 0;
                m_curState = m_children[0];
            }
            m_curState.Start();
        }
    }

	public override bool Run(float deltaTime)
	{
		if(!base.Run(deltaTime))
		{
			return false;
		}
        if (m_curState != null)
        {
            // The child runs first and is checked afterwards, so a child that ends during this Run
            // hands over in the same frame. The old child's End receives the next child's name
            // before the next child starts. With three children, the third one ending pushes the
            // index to 3, sets the group's IsEnded, and leaves the third child as current.
            m_curState.Run(deltaTime);
            //变更为完成状态
            if (m_curState.IsEnded)
            {
                //取出其他状态
                m_curStateIndex += 1;
                if (m_curStateIndex >= 0 && m_curStateIndex < m_children.Count)
                {
                    var nextState = m_children[m_curStateIndex];
                    m_curState.End(nextState.name);
                    m_curState = nextState;
                    m_curState.Start();
                }
                else
                {
                    IsEnded = true;
                }
            }
        }
		return true;
    }

    public override void End(string nextStateName)
    {
        base.End(nextStateName);
        if (m_curState != null)
        {
            // Ending the group also ends whichever child is current, and passes along the group's
            // next state name.
            m_curState.End(nextStateName);
        }
    }

    public override void RePlay()
    {
        base.RePlay();
        if (m_curState != null)
        {
            // Indexing child 0 is safe here, because m_curState is set only after a child has been
            // added.
            var nextState = m_children[0];
            m_curStateIndex = 0;
            m_curState.End(nextState.name);
            m_curState = nextState;
            m_curState.Start();
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        if (m_curState != null)
        {
            m_curState.Refresh();
        }
    }
}
