/*
 * Builds the protobuf file descriptor for two mask-word message types from a serialized
 * descriptor, once, when the class is first used, and exposes it through Descriptor. The static
 * constructor links CFG_MaskWord to its properties Id and Word, and CFG_MaskWord_ARRAY to Items,
 * using each type's Parser.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace UFramework {

  /// <summary>Holder for reflection information generated from CFG_MaskWord.proto</summary>
  public static class CFGMaskWordReflection {
    #region Descriptor
    /// <summary>
    /// Assigned only by the static constructor, so Descriptor is set as soon as the class is
    /// touched.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>File descriptor for CFG_MaskWord.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }

    static CFGMaskWordReflection() {
      // The Base64 text is split over several literals and joined before decoding; it must stay
      // exactly as written for the descriptor to parse.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChJDRkdfTWFza1dvcmQucHJvdG8SCnVGcmFtZXdvcmsiKAoMQ0ZHX01hc2tX",
            "b3JkEgoKAmlkGAEgASgFEgwKBFdvcmQYAiABKAkiPQoSQ0ZHX01hc2tXb3Jk",
            "X0FSUkFZEicKBWl0ZW1zGAEgAygLMhgudUZyYW1ld29yay5DRkdfTWFza1dv",
            "cmRiBnByb3RvMw=="));
      // The empty array means this descriptor depends on no other file. Each property-name list
      // must follow the declared field order of its message.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_MaskWord), global::UFramework.CFG_MaskWord.Parser, new[]{ "Id", "Word" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_MaskWord_ARRAY), global::UFramework.CFG_MaskWord_ARRAY.Parser, new[]{ "Items" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
