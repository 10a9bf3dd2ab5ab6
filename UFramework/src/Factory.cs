/*
 * Lets code create products by key instead of by concrete type. Factory<T> declares a single
 * Produce method. MultiFactory keeps a dictionary from any key object to one such factory:
 * RegisterFactory and UnregisterFactory maintain the map, and Produce(name) forwards the call to
 * the matching factory.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 抽象工厂
/// </summary>
public abstract class Factory<T>
{
    /// <summary>
    /// 生产产品
    /// </summary>
    /// <returns></returns>
    public abstract T Produce();
}

/// <summary>
/// 多抽象工厂
/// </summary>
public class MultiFactory<T, R> where T : Factory<R>
{
    /// <summary>
    /// 工厂集合
    /// </summary>
    protected Dictionary<object, T> m_factories = new Dictionary<object, T>();

    /// <summary>
    /// 注册一个工厂
    /// </summary>
    /// <param name="name"></param>
    /// <param name="factory"></param>
    public void RegisterFactory(object name, T factory)
    {
        // Keys use the dictionary's default equality. Registering a duplicate key is logged, and
        // the first factory stays registered.
        if(m_factories.ContainsKey(name))
        {
            Debug.LogError("Factory Error: Impossible to register a factory '" + name + "' because it is already been registed!");
            return;
        }
        m_factories.Add(name, factory);
    }

    /// <summary>
    /// 取消注册一个工厂
    /// </summary>
    /// <param name="name"></param>
    public void UnregisterFactory(object name)
    {
        if (!m_factories.ContainsKey(name))
        {
            Debug.LogError("Factory Error: Impossible to unregister a factory '" + name + "' because it is not been registed!");
            return;
        }
        m_factories.Remove(name);
    }

    /// <summary>
    /// 生产一个指定名称工厂的产品
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public R Produce(object name)
    {
        if(!m_factories.ContainsKey(name))
        {
            // An unknown key returns default(R), which is null for reference types, without
            // logging anything.
            return default(R);
        }
        return m_factories[name].Produce();
    }
}
