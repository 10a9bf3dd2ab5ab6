/// <summary>
/// Seven GuidType members numbered 0 to 6 explicitly, without protobuf name attributes.
/// </summary>
public enum GuidType
{
    GuidType_Move_ = 0,
    GuidType_Atk_ = 1,
    GuidType_Shop_ = 2,
    GuidType_Team_ = 3,
    GuidType_Door_ = 4,
    GuidType_FinishGuideBattle_ = 5,
    GuidType_KeZhi_ = 6
}
