/*
 * Lists base attribute kinds with fixed integer values, and each carries the protobuf name it was
 * declared with through OriginalName. The values are not contiguous: 1 to 10, then 51 to 59, 61,
 * 62 and 100, with no 60. Code that casts integers or loops over a range must not assume a dense
 * sequence. The numbers are what gets serialized, so changing one changes how stored or received
 * values are read.
 */
#pragma warning disable 1591, 0612
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;
#region Messages
public enum BaseAttrType {
  [pbr::OriginalName("BaseAttrType_None")] None = 0,
  [pbr::OriginalName("BaseAttrType_Hp")] Hp = 1,
  [pbr::OriginalName("BaseAttrType_Power")] Power = 2,
  [pbr::OriginalName("BaseAttrType_Technique")] Technique = 3,
  [pbr::OriginalName("BaseAttrType_Speed")] Speed = 4,
  [pbr::OriginalName("BaseAttrType_Lucky")] Lucky = 5,
  [pbr::OriginalName("BaseAttrType_Garrison")] Garrison = 6,
  [pbr::OriginalName("BaseAttrType_MagicAgainest")] MagicAgainest = 7,
  [pbr::OriginalName("BaseAttrType_Physical")] Physical = 8,
  [pbr::OriginalName("BaseAttrType_MoveAbility")] MoveAbility = 9,
  [pbr::OriginalName("BaseAttrType_AtkDistance")] AtkDistance = 10,
  /// <summary>
  /// The numbering jumps here from 10 to 51.
  /// </summary>
  [pbr::OriginalName("BaseAttrType_NearAtkDistance")] NearAtkDistance = 51,
  [pbr::OriginalName("BaseAttrType_FarAtkDistance")] FarAtkDistance = 52,
  [pbr::OriginalName("BaseAttrType_AtkSpeed")] AtkSpeed = 53,
  [pbr::OriginalName("BaseAttrType_Atk")] Atk = 54,
  [pbr::OriginalName("BaseAttrType_PhysicsDefense")] PhysicsDefense = 55,
  [pbr::OriginalName("BaseAttrType_SpellDefense")] SpellDefense = 56,
  [pbr::OriginalName("BaseAttrType_Hit")] Hit = 57,
  [pbr::OriginalName("BaseAttrType_Killrate")] Killrate = 58,
  [pbr::OriginalName("BaseAttrType_AvoidRate")] AvoidRate = 59,
  [pbr::OriginalName("BaseAttrType_KillAvoidance")] KillAvoidance = 61,
  [pbr::OriginalName("BaseAttrType_Weight")] Weight = 62,
  [pbr::OriginalName("BaseAttrType_Life")] Life = 100,
}

#endregion

#endregion Designer generated code
