/*
 * Base for bundle operations that a coroutine can yield on. keepWaiting stays true until the
 * subclass's IsDone returns true, and progress scales m_curProgress against m_maxProgress.
 */
using UnityEngine;

/// <summary>
/// AB包操作的基类。
/// </summary>
public abstract class AssetBundleLoadOperation: CustomYieldInstruction
{
    protected int m_curProgress;

    /// <summary>
    /// 构造方法。
    /// </summary>
    protected AssetBundleLoadOperation()
    {

    }

    public override bool keepWaiting
    {
        get { return !IsDone(); }
    }

    /// <summary>
    /// 获取完成进度。
    /// </summary>
    public float progress {
        // With the default maximum of 100, an m_curProgress of 50 gives 0.5.
        get { return (float)m_curProgress / m_maxProgress; }
    }

    /// <summary>
    /// 业务更新方法。
    /// 每帧更新。
    /// </summary>
    public  abstract void Update();

    protected int m_maxProgress = 100;

    /// <summary>
    /// 是否完成操作。
    /// </summary>
    /// <returns></returns>
    public abstract bool IsDone();
}
