/*****
 * 消耗品ITEM
 * 武将背包用
 * *****/
public class ItemConsume : ItemBase
{
    UFramework.CFG_ItemConsume ConsumeConf;

    public ItemConsume()
        : base()
    {
    }

    /// <summary>
    /// Consume table row for the template id, loaded lazily and cached like GetBaseConf.
    /// </summary>
    public UFramework.CFG_ItemConsume GetConsumeConf
    {
        get
        {
            if (ConsumeConf == null)
            {
                ConsumeConf = Kernel<ConfigLoaderManager>.Instance().GetItemConsumeConfig((int)templeteId);
            }

            return ConsumeConf;
        }
    }

    /// <summary>
    /// 消耗品统一给true
    /// </summary>
    public override bool IsUsed(GeneralLogic General)
    {
        // Any general passes, including null, because the argument is never read.
        return true;
    }
}
