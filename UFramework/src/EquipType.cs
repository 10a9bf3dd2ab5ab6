/// <summary>
/// 道具主类型(CFG_Item.MainType), 即eItemMainType的值
/// </summary>
public enum EquipType
{
    /// <summary>
    /// Values equal eItemMainType's, so an int MainType read from CFG_Item casts or compares
    /// straight to these members.
    /// </summary>
    EmEquipTypeEquipItem = (int)eItemMainType.EmItemMainTypeEquip,
    EmEquipTypeConsumablesItem = (int)eItemMainType.EmItemMainTypeConsume,
    EmEquipTypeBook = (int)eItemMainType.EmItemMainTypeNormal,
}
