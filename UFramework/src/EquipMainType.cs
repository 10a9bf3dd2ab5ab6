/// <summary>
/// 装备主类型(CFG_ItemEquip.MainClassType), 即eEquipMainClassType的值
/// </summary>
public enum EquipMainType
{
    /// <summary>
    /// Values equal eEquipMainClassType's, so an int MainClassType casts or compares directly.
    /// </summary>
    EquipMainTypeWeapon = (int)eEquipMainClassType.Weapon,
    EquipMainTypeArmor = (int)eEquipMainClassType.Armor,
}
