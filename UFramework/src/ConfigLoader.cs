/*
 * Loads one protobuf config table from an asset bundle without blocking, and lets a coroutine wait
 * for it. Load stores the table name and starts the asset request. Something must then call Update
 * repeatedly; the typed subclass polls the request, parses the TextAsset bytes into a T and hands
 * the result to OnLoaded. Only after that does it set isLoaded, which ends keepWaiting.
 */
using UnityEngine;

/// <summary>
/// 配置表加载器抽象类
/// </summary>
public abstract class ConfigLoader : CustomYieldInstruction
{
    /// <summary>
    /// 资源加载对象
    /// </summary>
    protected AssetBundleLoadAssetOperation m_loadOP;

    /// <summary>
    /// 设置配置表名称
    /// </summary>
    public string tableName { get; private set; }

    /// <summary>
    /// 配置表是否已加载
    /// </summary>
    public bool isLoaded { get; protected set; }

    /// <summary>
    /// 是否持续等待
    /// </summary>
    public override bool keepWaiting
    {
        // As a CustomYieldInstruction, the loader can be the target of yield return in a
        // coroutine, which resumes once isLoaded turns true.
        get { return !isLoaded; }
    }

    /// <summary>
    /// 加载该类管理的单个配置表
    /// </summary>
    /// <param name="tableName"></param>
    public void Load(string tableName)
    {
        // A null or empty name is rejected before any request starts, so tableName and m_loadOP
        // keep their earlier values.
        if (string.IsNullOrEmpty(tableName))
        {
            Debug.LogError("加载配置表之前必须先设置表名！");
            return;
        }

        this.tableName = tableName;
        isLoaded = false;
        m_loadOP = Kernel<AssetBundleManager>.Instance().LoadAssetAsync(
            this.tableName,
            typeof(Object)
        );
    }

    public abstract void Update();
}

/// <summary>
/// 配置表加载器基类
/// </summary>
public abstract class ConfigLoaderT<T> : ConfigLoader where T : Google.Protobuf.IMessage<T>, new()
{
    /// <summary>
    /// 序列化解析后的泛型类
    /// </summary>
    protected T m_t;

    /// <summary>
    /// 定时更新
    /// </summary>
    public override void Update()
    {
        // 判断资源是否加载完成
        if(m_loadOP != null && m_loadOP.IsDone())
        {
            // 获取资源对象
            Object bundle = m_loadOP.GetAsset<Object>();
            if (bundle is TextAsset)
            {
                TextAsset textbundle = bundle as TextAsset;

                // 反序列化 protobuf 二进制资源
                Google.Protobuf.MessageParser<T> table = new Google.Protobuf.MessageParser<T>(delegate ()
                {
                    return new T();
                });
                // The parser creates a fresh T through the factory delegate and merges the bytes
                // into it.
                m_t = table.ParseFrom(textbundle.bytes);

                // 判断反序列化后的泛型类是否有效
                if (m_t == null)
                {
                    Debug.LogError(string.Format("反序列化配置表[{0}]失败，因为配置表泛型不匹配！", tableName));
                }
                else
                {
                    // 调用配置表加载完成回调
                    OnLoaded(m_t);
                    // isLoaded is set only after OnLoaded, so a waiting coroutine resumes after
                    // the subclass has handled the table.
                    isLoaded = true;
                }
            }
            else
            {
                Debug.LogError(string.Format("反序列化配置表[{0}]失败，因为读取到的资源不是一个配置表资源！", tableName));
            }

            // The request is cleared on success and failure alike, so each request is handled
            // once. After a failure isLoaded stays false, and later Update calls do nothing until
            // Load is called again.
            m_loadOP = null;
        }
    }

    /// <summary>
    /// 配置表加载完成
    /// </summary>
    protected abstract void OnLoaded(T table);
}
