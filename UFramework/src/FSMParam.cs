/// <summary>
/// 输入参数
/// </summary>
public class FSMParam
{
    /// <summary>
    /// 参数名称
    /// </summary>
    public string key;

    /// <summary>
    /// 数值
    /// </summary>
    public object value;

    /// <summary>
    /// 是否脉冲
    /// </summary>
    public bool trigger;
}
