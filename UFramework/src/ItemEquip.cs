/*********************
 * 装备ITEM类
 * 在玩家武将信息中存在的ITEM(装备)
 * ********************/
public class ItemEquip : ItemBase
{
    UFramework.CFG_ItemEquip EquipConf;

    public ItemEquip()
        : base()
    {
    }

    /// <summary>
    /// Equip table row for the template id, cached after the first non-null lookup.
    /// </summary>
    public UFramework.CFG_ItemEquip GetEquipConf
    {
        get
        {
            if (EquipConf == null)
            {
                EquipConf = Kernel<ConfigLoaderManager>.Instance().GetItemEquipConfig((int)templeteId);
            }

            return EquipConf;
        }
    }


    /// <summary>
    /// 检查该道具是否可以被给定武将使用
    /// 1 如果Item主类型是坐骑则返回TRUE
    /// 2 Item子类型确定是否可以装备 
    /// </summary>
    public override bool IsUsed(GeneralLogic General)
    {
        // Mounts skip the other checks. For anything else, the item's SubType must share a bit
        // with the general's HoldWeapons mask (0b0100 and 0b0110 overlap), and the equipment's
        // TransLevel must not exceed the general's.
        if (GetEquipConf.MainClassType == (int)eEquipClassType.EquestrianShip)
        {
            return true;
        }

        //取得装备可以装备的种类，和武将可以装备的做按位与比较
        if ((GetBaseConf.SubType & General.GetConf().HoldWeapons) != 0
            && GetEquipConf.TransLevel <= General.Attr.Translevel)
        {
            return true;
        }

        return false;
    }
}
