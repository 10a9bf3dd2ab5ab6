/*
 * Builds the protobuf file descriptor for the campsite config messages and links it to the
 * generated CFG_Campsite types. LoadProtoTest then fills the shared config cache from the buff and
 * campsite tables: for each source file it stores a deep copy of the message list, then indexes
 * every message by its ID or Lv and by file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using pbr = global::Google.Protobuf.Reflection;

namespace UFramework {
    using UFramework =global::UFramework;

/// <summary>
/// The descriptor is built once, in the static constructor, before any member is first used.
/// </summary>
public static class CFGCampsiteReflection {

  #region Descriptor
  /// <summary>File descriptor for CFG_Campsite.proto</summary>
  public static pbr::FileDescriptor Descriptor {
    // Reading this first runs the static constructor, so the value returned is already built.
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  static CFGCampsiteReflection() {
    // The pieces are joined and Base64-decoded into the serialized descriptor that
    // FromGeneratedCode reads.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
            "ChJDRkdfQ2FtcHNpdGUucHJvdG8SCnVGcmFtZXdvcmsi7AIKDENGR19DYW1w",
            "c2l0ZRIKCgJMdhgBIAEoBRIRCglVSVJlc05hbWUYAiABKAkSEgoKTWFwUmVz",
            "TmFtZRgDIAEoCRISCgpGaWd0aGVyTnVtGAQgASgFEg0KBVdhcklkGAUgASgF",
            "EgwKBFRpbWUYBiABKAUSOAoLVXBncmFkZUNvc3QYByADKAsyIy51RnJhbWV3",
            "b3JrLkNGR19DYW1wc2l0ZS5Db3N0Q29uZmlnEhEKCUZpcmVTY2FsZRgIIAEo",
            "AhIRCglTYXZlU2NhbGUYCSABKAISMwoHTWFrZVJlcxgKIAMoCzIiLnVGcmFt",
            "ZXdvcmsuQ0ZHX0NhbXBzaXRlLlJlc0NvbmZpZxoxCgpDb3N0Q29uZmlnEgoK",
            "AmN0GAEgASgFEgsKA3RpZBgCIAEoBRIKCgJjdhgDIAEoBRowCglSZXNDb25m",
            "aWcSCgoCY3QYASABKAUSCwoDdGlkGAIgASgFEgoKAmN2GAMgASgFIj0KEkNG",
            "R19DYW1wc2l0ZV9BUlJBWRInCgVpdGVtcxgBIAMoCzIYLnVGcmFtZXdvcmsu",
            "Q0ZHX0NhbXBzaXRlYgZwcm90bzM="));

    // No dependency files are passed. Each type info pairs a generated class with its parser and
    // property names in field order, and the nesting (CostConfig and ResConfig under CFG_Campsite,
    // the ARRAY type beside it) has to match the message order in the descriptor bytes.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_Campsite), global::UFramework.CFG_Campsite.Parser, new[]{ "Lv", "UIResName", "MapResName", "FigtherNum", "WarId", "Time", "UpgradeCost", "FireScale", "SaveScale", "MakeRes" }, null, null, new pbr::GeneratedClrTypeInfo[] { new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_Campsite.Types.CostConfig), global::UFramework.CFG_Campsite.Types.CostConfig.Parser, new[]{ "Ct", "Tid", "Cv" }, null, null, null),
          new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_Campsite.Types.ResConfig), global::UFramework.CFG_Campsite.Types.ResConfig.Parser, new[]{ "Ct", "Tid", "Cv" }, null, null, null)}),
          new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_Campsite_ARRAY), global::UFramework.CFG_Campsite_ARRAY.Parser, new[]{ "Items" }, null, null, null)
        }));
  }
  #endregion
}
    /// <summary>
    /// Init has to run before the cache lookups below are read; it fills them from the buff table
    /// first, then the campsite table.
    /// </summary>
    public sealed class LoadProtoTest : UFramework.ConfigSingleton<LoadProtoTest>
    {
        public void Init()
        {
            Serializer serializer = new Serializer();

            // Both Deserialize calls write into this one variable, each replacing what the last
            // one left.
            Dictionary<string, List<IMessage> > arrayClassStrToBinaryDataDict = null;

            /// BUFF
            serializer.Deserialize_CFG_Buff(
                out arrayClassStrToBinaryDataDict);

            foreach (var kv in arrayClassStrToBinaryDataDict)
            {
                // The per-file cache gets a deep copy, while the lookups below keep the original
                // objects, so editing one does not change the other.
                _cache.ClassFileNameToArrayProDict[kv.Key] = Tool.DeepCopy<List<IMessage> >(kv.Value);
                foreach (IMessage serverData in kv.Value)
                {
                    // A later message with the same ID overwrites an earlier one, even across
                    // files.
                    _cache.ID_To_CFG_Buff[( serverData as CFG_Buff ).ID]   = serverData as CFG_Buff;
                    // Overwritten for each message, so each file name ends up mapped to its last
                    // buff.
                    _cache.File_To_CFG_Buff[kv.Key] = _cache.ID_To_CFG_Buff[( serverData as CFG_Buff ).ID];
                }
            }
            /// BUFF

            /// CAMPSITE
            serializer.Deserialize_CFG_Campsite(
                out arrayClassStrToBinaryDataDict);

            foreach (var kv in arrayClassStrToBinaryDataDict)
            {
                _cache.ClassFileNameToArrayProDict[kv.Key] = Tool.DeepCopy <List <IMessage> > (kv.Value);
                foreach (IMessage serverData in kv.Value)
                {
                    // Keyed by Lv; a repeated level keeps the last campsite read.
                    _cache.Lv_To_CFG_Campsite [(serverData as CFG_Campsite).Lv] = serverData as CFG_Campsite;
                    // As with buffs, each file name keeps only its last campsite.
                    _cache.File_To_CFG_Campsite [kv.Key] = _cache.Lv_To_CFG_Campsite [(serverData as CFG_Campsite).Lv];
                }
            }
            /// CAMPSITE
        }
    }
}
