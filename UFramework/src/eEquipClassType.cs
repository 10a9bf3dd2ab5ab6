/// <summary>
/// 装备主类型(CFG_ItemEquip.MainClassType)中的坐骑, 排在eEquipMainClassType的武器和防具之后
/// </summary>
public enum eEquipClassType
{
    EquestrianShip = 3,
}
