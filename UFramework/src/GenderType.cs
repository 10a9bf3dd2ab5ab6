/// <summary>
/// Gender values Male 0 and Female 1, tagged with protobuf schema names.
/// </summary>
public enum GenderType
{
    [Google.Protobuf.Reflection.OriginalName("GenderType_Male")]
    Male = 0, 
    [Google.Protobuf.Reflection.OriginalName("GenderType_Female")]
    Female = 1,
}
