#pragma warning disable 1591, 0612
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;
#region Messages
/// <summary>
/// Eight directions with values 1 to 8, running clockwise from U (1) through R (3), D (5) and L
/// (7). None is 0.
/// </summary>
public enum DirectionType {
  [pbr::OriginalName("DirectionType_None")] None = 0,
  [pbr::OriginalName("DirectionType_U")] U = 1,
  [pbr::OriginalName("DirectionType_RU")] Ru = 2,
  [pbr::OriginalName("DirectionType_R")] R = 3,
  [pbr::OriginalName("DirectionType_RD")] Rd = 4,
  [pbr::OriginalName("DirectionType_D")] D = 5,
  [pbr::OriginalName("DirectionType_LD")] Ld = 6,
  [pbr::OriginalName("DirectionType_L")] L = 7,
  [pbr::OriginalName("DirectionType_LU")] Lu = 8,
}

#endregion

#endregion Designer generated code
