/// <summary>
/// Map kinds World 0 and City 1, with protobuf schema names.
/// </summary>
public enum MapType
{
    [Google.Protobuf.Reflection.OriginalName("MapType_World")]
    World = 0, 
    [Google.Protobuf.Reflection.OriginalName("MapType_City")]
    City = 1,
}
