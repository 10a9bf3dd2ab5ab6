/*
 * Builds and exposes the protobuf file descriptor for the CFG_AI messages. The static constructor
 * decodes the embedded descriptor bytes once. It links them to the CLR types CFG_AI and
 * CFG_AI_ARRAY, their parsers and property names. Descriptor returns the result.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace UFramework {

  /// <summary>Holder for reflection information generated from CFG_AI.proto</summary>
  public static partial class CFGAIReflection {
    #region Descriptor
    static CFGAIReflection() {
      // The Base64 chunks are joined into one string before decoding, so their order matters.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CgxDRkdfQUkucHJvdG8SCnVGcmFtZXdvcmsiiwEKBkNGR19BSRIKCgJJRBgB",
            "IAEoBRIOCgZlc2NhcGUYAiABKAUSDAoEbW92ZRgDIAEoBRIOCgZhdHRhY2sY",
            "BCABKAUSEwoLbW92ZV9hdHRhY2sYBSABKAUSDwoHdXNlSXRlbRgGIAEoBRIP",
            "CgdleWVTaG90GAcgASgFEhAKCGVzY2FwZUNEGAggASgFIjEKDENGR19BSV9B",
            "UlJBWRIhCgVpdGVtcxgBIAMoCzISLnVGcmFtZXdvcmsuQ0ZHX0FJYgZwcm90",
            "bzM="));
      // The empty FileDescriptor array means this descriptor declares no dependency files.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_AI), global::UFramework.CFG_AI.Parser, new[]{ "ID", "Escape", "Move", "Attack", "MoveAttack", "UseItem", "EyeShot", "EscapeCD" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_AI_ARRAY), global::UFramework.CFG_AI_ARRAY.Parser, new[]{ "Items" }, null, null, null)
          }));
    }
    #endregion

    #region Static variables
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The static constructor runs before the first access, so this getter never sees the field
    /// unset.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    #endregion
  }
}

#endregion Designer generated code
