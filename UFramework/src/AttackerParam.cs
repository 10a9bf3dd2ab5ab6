/// <summary>
/// Abstract RangerParam subtype that declares no members of its own.
/// </summary>
public abstract class AttackerParam : RangerParam
{

}
