/*
 * Defines asset load operations that hand back a typed asset through GetAsset. The editor
 * simulation variant wraps an object that is already available and reports itself finished on the
 * first check.
 */
using UnityEngine;


/// <summary>
/// 资源加载操作
/// </summary>
public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
{
    /// <summary>
    /// 构造方法
    /// </summary>
    protected AssetBundleLoadAssetOperation()
    {

    }

    /// <summary>
    /// 获取已加载的资源。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public abstract T GetAsset<T>() where T : UnityEngine.Object;
}

/// <summary>
/// 在编辑器模拟的资源加载请求。
/// </summary>
public class AssetBundleLoadAssetOperationSimulation : AssetBundleLoadAssetOperation
{
    /// <summary> 资源 </summary>
    private Object m_SimulatedObject;

    /// <summary>
    /// 构造方法。
    /// </summary>
    /// <param name="simulatedObject">模拟对象。</param>
    public AssetBundleLoadAssetOperationSimulation(Object simulatedObject)
    {
        m_SimulatedObject = simulatedObject;
    }

    public override void Update()
    {
        // Do nothing.
    }

    public override bool IsDone()
    {
        // Finishes on the first check and sets progress to full, so a coroutine yielding on it
        // resumes without waiting.
        m_curProgress = m_maxProgress;
        return true;
    }

    public override T GetAsset<T>()
    {
        return m_SimulatedObject as T;
    }
}
