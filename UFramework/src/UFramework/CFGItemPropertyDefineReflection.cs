/*
 * Builds the protobuf file descriptor for the item property define messages once and exposes it
 * through the static Descriptor property. The static constructor decodes an embedded Base64 blob
 * into a serialized descriptor. It then passes that descriptor to FileDescriptor.FromGeneratedCode
 * with an empty dependency list and type info for two message classes. The position of each type
 * entry is the index that MessageTypes uses for that class.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace UFramework {

  /// <summary>Holder for reflection information generated from CFG_ItemPropertyDefine.proto</summary>
  public static class CFGItemPropertyDefineReflection {
    #region Descriptor
    /// <summary>File descriptor for CFG_ItemPropertyDefine.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this runs the static constructor first, so a caller never sees the field before it
      // is set.
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static CFGItemPropertyDefineReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChxDRkdfSXRlbVByb3BlcnR5RGVmaW5lLnByb3RvEgp1RnJhbWV3b3JrIuQB",
            "ChZDRkdfSXRlbVByb3BlcnR5RGVmaW5lEgoKAmlkGAEgASgFEgsKA2F0axgC",
            "IAEoBRIOCgZwaHlEZWYYAyABKAUSDgoGbWFnRGVmGAQgASgFEgsKA2hpdBgF",
            "IAEoBRINCgVkb2RnZRgGIAEoBRIQCghhdGtTcGVlZBgHIAEoBRIPCgdSYW5n",
            "TWluGAggASgFEg8KB1JhbmdNYXgYCSABKAUSDgoGd2VpZ2h0GAogASgFEgwK",
            "BGtpbGwYCyABKAUSEQoJa2lsbERvZGdlGAwgASgFEhAKCFByb3BlcnR5GA0g",
            "ASgFIlEKHENGR19JdGVtUHJvcGVydHlEZWZpbmVfQVJSQVkSMQoFaXRlbXMY",
            "ASADKAsyIi51RnJhbWV3b3JrLkNGR19JdGVtUHJvcGVydHlEZWZpbmViBnBy",
            "b3RvMw=="));
      // The type entries give the C# property names behind each message's fields: thirteen for
      // CFG_ItemPropertyDefine and a single Items list for the _ARRAY wrapper. The trailing nulls
      // supply no oneof names, nested enums or nested types.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_ItemPropertyDefine), global::UFramework.CFG_ItemPropertyDefine.Parser, new[]{ "Id", "Atk", "PhyDef", "MagDef", "Hit", "Dodge", "AtkSpeed", "RangMin", "RangMax", "Weight", "Kill", "KillDodge", "Property" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_ItemPropertyDefine_ARRAY), global::UFramework.CFG_ItemPropertyDefine_ARRAY.Parser, new[]{ "Items" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
