/*********************
 * 通用ITEM类
 * 在玩家信息中存在的ITEM
 * ********************/
public class ItemNormal : ItemBase
{
    public ItemNormal()
        : base()
    {
    }

    /// <summary>
    /// No general can use a normal item, whichever general is passed.
    /// </summary>
    public override bool IsUsed(GeneralLogic General)
    {
        return false;
    }
}
