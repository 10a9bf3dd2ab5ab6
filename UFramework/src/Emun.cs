/// <summary>
/// Defines material choices, UI_Default or Gray, and a three-state point type.
/// </summary>
public enum MaterialEnums
{
    UI_Default,
    Gray
}

public enum PointType
{
    None,
    MovePoint,
    MoveNoPoint
}
