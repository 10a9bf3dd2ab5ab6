/// <summary>
/// 结算窗口给AwardHead的奖励类型, 即eRewardType的值
/// </summary>
public enum AWARD_TYPE
{
    RESOURCE = (int)eRewardType.Currency,
    ITEM = (int)eRewardType.Item,
}
