/*
 * Holds the protobuf reflection data for the formation table messages. The static constructor
 * decodes an embedded serialized file descriptor once. It then registers CFG_Formation, its nested
 * LockAttr and CFG_Formation_ARRAY with their parsers and property names, so the message classes
 * can find their descriptors through Descriptor.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace UFramework {

  /// <summary>Holder for reflection information generated from CFG_Formation.proto</summary>
  public static class CFGFormationReflection {

    #region Descriptor
    /// <summary>File descriptor for CFG_Formation.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Set only by the static constructor. The runtime runs that constructor before the first
    /// access to Descriptor, so the getter never returns an unset value.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    static CFGFormationReflection() {
      // The Base64 text is split into pieces, joined with string.Concat, and then decoded into the
      // raw descriptor bytes.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChNDRkdfRm9ybWF0aW9uLnByb3RvEgp1RnJhbWV3b3JrIvMBCg1DRkdfRm9y",
            "bWF0aW9uEgoKAmlkGAEgASgFEhQKDEdlbmVyYWxDb3VudBgCIAEoBRIWCg5V",
            "bmxvY2tpbmdMZXZlbBgDIAEoBRIxCgVBdHRycxgEIAMoCzIiLnVGcmFtZXdv",
            "cmsuQ0ZHX0Zvcm1hdGlvbi5Mb2NrQXR0chIQCghMZXZlbEV4cBgFIAMoBRIN",
            "CgVJbmRleBgGIAEoBRIOCgZFZmZlY3QYByABKAkaRAoITG9ja0F0dHISEAoI",
            "QXR0clR5cGUYASABKAUSEQoJQXR0ckNvdW50GAIgASgFEhMKC1VubG9ja0xl",
            "dmVsGAMgASgFIj8KE0NGR19Gb3JtYXRpb25fQVJSQVkSKAoFaXRlbXMYASAD",
            "KAsyGS51RnJhbWV3b3JrLkNGR19Gb3JtYXRpb25iBnByb3RvMw=="));
      // The empty array means this descriptor depends on no other files. The property-name arrays
      // are paired with each message's fields in their order, and the two top-level entries follow
      // the order of the message declarations, because descriptor lookups by index depend on that
      // order.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_Formation), global::UFramework.CFG_Formation.Parser, new[]{ "Id", "GeneralCount", "UnlockingLevel", "Attrs", "LevelExp", "Index", "Effect" }, null, null, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_Formation.Types.LockAttr), global::UFramework.CFG_Formation.Types.LockAttr.Parser, new[]{ "AttrType", "AttrCount", "UnlockLevel" }, null, null, null)}),
            new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_Formation_ARRAY), global::UFramework.CFG_Formation_ARRAY.Parser, new[]{ "Items" }, null, null, null)
          }));
    }
    #endregion

  }

}

#endregion Designer generated code
