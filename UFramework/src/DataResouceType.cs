/// <summary>
/// 结算窗口给AwardHead的资源Id, 即所奖励货币的eCurrencyType值
/// </summary>
public enum DataResouceType
{
    /// <summary>
    /// Each member's value is the matching eCurrencyType value, so an int from either enum casts
    /// straight to the other.
    /// </summary>
    DataResouceType_Wood = (int)eCurrencyType.Wood,
    DataResouceType_Irom = (int)eCurrencyType.Ore,
    DataResouceType_Zbean = (int)eCurrencyType.SpiritOfJade,
    DataResouceType_Food = (int)eCurrencyType.Acer,
    DataResouceType_None = (int)eCurrencyType.Copper,
}
