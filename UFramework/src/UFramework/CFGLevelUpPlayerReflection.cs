/*
 * Sets up the schema for the player level table. A static holder decodes an embedded serialized
 * schema once, on first use, and registers two message types with it: a player row with Level,
 * PlayerLevelUpExp, TalentPoint, NewFunction and CampFireCount, and a wrapper holding the rows in
 * Items.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace UFramework {

  /// <summary>Holder for reflection information generated from CFG_LevelUpPlayer.proto</summary>
  public static class CFGLevelUpPlayerReflection {
    #region Descriptor
    /// <summary>File descriptor for CFG_LevelUpPlayer.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Filled by the static constructor and returned by Descriptor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    static CFGLevelUpPlayerReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChdDRkdfTGV2ZWxVcFBsYXllci5wcm90bxIKdUZyYW1ld29yayJ9ChFDRkdf",
            "TGV2ZWxVcFBsYXllchINCgVMZXZlbBgBIAEoBRIYChBQbGF5ZXJMZXZlbFVw",
            "RXhwGAIgASgFEhMKC1RhbGVudFBvaW50GAMgASgFEhMKC05ld0Z1bmN0aW9u",
            "GAQgASgJEhUKDUNhbXBGaXJlQ291bnQYBSABKAUiRwoXQ0ZHX0xldmVsVXBQ",
            "bGF5ZXJfQVJSQVkSLAoFaXRlbXMYASADKAsyHS51RnJhbWV3b3JrLkNGR19M",
            "ZXZlbFVwUGxheWVyYgZwcm90bzM="));
      // Reads the Parser of both message classes, so those types must be loadable here. The entry
      // order fixes their MessageTypes indices at 0 and 1.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_LevelUpPlayer), global::UFramework.CFG_LevelUpPlayer.Parser, new[]{ "Level", "PlayerLevelUpExp", "TalentPoint", "NewFunction", "CampFireCount" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_LevelUpPlayer_ARRAY), global::UFramework.CFG_LevelUpPlayer_ARRAY.Parser, new[]{ "Items" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
