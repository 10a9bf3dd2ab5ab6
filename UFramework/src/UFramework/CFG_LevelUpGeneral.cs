/*
 * Defines a commander level-up table row and a list wrapper that holds many rows, both read and
 * written in the protobuf binary wire format. A static reflection holder builds a file descriptor
 * once from an embedded serialized schema and links each message type to its parser and property
 * names by position. Loading goes through CFG_LevelUpGeneral_ARRAY.Parser, whose MergeFrom reads
 * every length-delimited item with the row parser. Writing goes the other way through WriteTo, and
 * CalculateSize must report the same byte count. Fields holding zero are never put on the wire, so
 * a missing field and a zero field read back the same.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace UFramework {

  /// <summary>Holder for reflection information generated from CFG_LevelUpGeneral.proto</summary>
  public static class CFGLevelUpGeneralReflection {
    #region Descriptor
    /// <summary>File descriptor for CFG_LevelUpGeneral.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Set once by the static constructor. The Descriptor property above returns it, and each
    /// message class's Descriptor getter indexes into its MessageTypes.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the class is first used, so the descriptor exists before any message
    /// Descriptor getter reads it.
    /// </summary>
    static CFGLevelUpGeneralReflection() {
      // The joined Base64 text decodes to the serialized schema bytes. The pieces must stay intact
      // and in this order, or building the descriptor below fails.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChhDRkdfTGV2ZWxVcEdlbmVyYWwucHJvdG8SCnVGcmFtZXdvcmsinQIKEkNG",
            "R19MZXZlbFVwR2VuZXJhbBINCgVMZXZlbBgBIAEoBRIZChFHZW5lcmFsTGV2",
            "ZWxVcEV4cBgCIAEoBRIPCgdJc0dyYWRlGAMgASgFEhMKC0lzVHJhbnNmb3Jt",
            "GAQgASgFEhIKClRyYW5zZm9ybTEYBSABKAISEgoKVHJhbnNmb3JtMhgGIAEo",
            "AhISCgpUcmFuc2Zvcm0zGAcgASgCEhEKCUF0dGFja0V4cBgIIAEoBRIRCglL",
            "aWxsZWRFeHAYCSABKAUSGgoSQXR0YWNrRm9ybWF0aW9uRXhwGAogASgFEhoK",
            "EktpbGxlZEZvcm1hdGlvbkV4cBgLIAEoBRIdChVsZXZlbHVwQWRkU2tpbGxQ",
            "b2ludHMYDCABKAUiSQoYQ0ZHX0xldmVsVXBHZW5lcmFsX0FSUkFZEi0KBWl0",
            "ZW1zGAEgAygLMh4udUZyYW1ld29yay5DRkdfTGV2ZWxVcEdlbmVyYWxiBnBy",
            "b3RvMw=="));
      // No dependency files are passed. The two type-info entries must keep this order because the
      // row class reads MessageTypes[0] and the array class reads MessageTypes[1]. Each name array
      // lists the CLR properties in field-number order.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_LevelUpGeneral), global::UFramework.CFG_LevelUpGeneral.Parser, new[]{ "Level", "GeneralLevelUpExp", "IsGrade", "IsTransform", "Transform1", "Transform2", "Transform3", "AttackExp", "KilledExp", "AttackFormationExp", "KilledFormationExp", "LevelupAddSkillPoints" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_LevelUpGeneral_ARRAY), global::UFramework.CFG_LevelUpGeneral_ARRAY.Parser, new[]{ "Items" }, null, null, null)
          }));
    }
    #endregion
  }
  #region Messages
  public sealed class CFG_LevelUpGeneral : pb::IMessage<CFG_LevelUpGeneral> {
    /// <summary>
    /// One shared parser whose factory creates an empty row. Parsing fills that row through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<CFG_LevelUpGeneral> _parser = new pb::MessageParser<CFG_LevelUpGeneral>(() => new CFG_LevelUpGeneral());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CFG_LevelUpGeneral> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 ties this class to the first message type in the file descriptor built above.
      get { return global::UFramework.CFGLevelUpGeneralReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_LevelUpGeneral() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_LevelUpGeneral(CFG_LevelUpGeneral other) : this() {
      level_ = other.level_;
      generalLevelUpExp_ = other.generalLevelUpExp_;
      isGrade_ = other.isGrade_;
      isTransform_ = other.isTransform_;
      transform1_ = other.transform1_;
      transform2_ = other.transform2_;
      transform3_ = other.transform3_;
      attackExp_ = other.attackExp_;
      killedExp_ = other.killedExp_;
      attackFormationExp_ = other.attackFormationExp_;
      killedFormationExp_ = other.killedFormationExp_;
      levelupAddSkillPoints_ = other.levelupAddSkillPoints_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_LevelUpGeneral Clone() {
      return new CFG_LevelUpGeneral(this);
    }

    /// <summary>Field number for the "Level" field.</summary>
    public const int LevelFieldNumber = 1;
    /// <summary>
    /// Field 1 is written as a varint under tag 8, which is 1 &lt;&lt; 3 | wire type 0. The other
    /// int fields follow the same pattern: field n uses tag n * 8.
    /// </summary>
    private int level_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    /// <summary>Field number for the "GeneralLevelUpExp" field.</summary>
    public const int GeneralLevelUpExpFieldNumber = 2;
    private int generalLevelUpExp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GeneralLevelUpExp {
      get { return generalLevelUpExp_; }
      set {
        generalLevelUpExp_ = value;
      }
    }

    /// <summary>Field number for the "IsGrade" field.</summary>
    public const int IsGradeFieldNumber = 3;
    /// <summary>
    /// Held as an int rather than a bool, so any nonzero value is written, merged and compared as
    /// it stands.
    /// </summary>
    private int isGrade_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int IsGrade {
      get { return isGrade_; }
      set {
        isGrade_ = value;
      }
    }

    /// <summary>Field number for the "IsTransform" field.</summary>
    public const int IsTransformFieldNumber = 4;
    private int isTransform_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int IsTransform {
      get { return isTransform_; }
      set {
        isTransform_ = value;
      }
    }

    /// <summary>Field number for the "Transform1" field.</summary>
    public const int Transform1FieldNumber = 5;
    /// <summary>
    /// Float fields use wire type 5, a fixed 4-byte value. Field 5 therefore gets tag 5 &lt;&lt; 3
    /// | 5 = 45, field 6 gets 53 and field 7 gets 61.
    /// </summary>
    private float transform1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Transform1 {
      get { return transform1_; }
      set {
        transform1_ = value;
      }
    }

    /// <summary>Field number for the "Transform2" field.</summary>
    public const int Transform2FieldNumber = 6;
    private float transform2_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Transform2 {
      get { return transform2_; }
      set {
        transform2_ = value;
      }
    }

    /// <summary>Field number for the "Transform3" field.</summary>
    public const int Transform3FieldNumber = 7;
    private float transform3_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Transform3 {
      get { return transform3_; }
      set {
        transform3_ = value;
      }
    }

    /// <summary>Field number for the "AttackExp" field.</summary>
    public const int AttackExpFieldNumber = 8;
    private int attackExp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AttackExp {
      get { return attackExp_; }
      set {
        attackExp_ = value;
      }
    }

    /// <summary>Field number for the "KilledExp" field.</summary>
    public const int KilledExpFieldNumber = 9;
    private int killedExp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int KilledExp {
      get { return killedExp_; }
      set {
        killedExp_ = value;
      }
    }

    /// <summary>Field number for the "AttackFormationExp" field.</summary>
    public const int AttackFormationExpFieldNumber = 10;
    private int attackFormationExp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AttackFormationExp {
      get { return attackFormationExp_; }
      set {
        attackFormationExp_ = value;
      }
    }

    /// <summary>Field number for the "KilledFormationExp" field.</summary>
    public const int KilledFormationExpFieldNumber = 11;
    private int killedFormationExp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int KilledFormationExp {
      get { return killedFormationExp_; }
      set {
        killedFormationExp_ = value;
      }
    }

    /// <summary>Field number for the "LevelupAddSkillPoints" field.</summary>
    public const int LevelupAddSkillPointsFieldNumber = 12;
    private int levelupAddSkillPoints_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LevelupAddSkillPoints {
      get { return levelupAddSkillPoints_; }
      set {
        levelupAddSkillPoints_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CFG_LevelUpGeneral);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CFG_LevelUpGeneral other) {
      // A null argument never equals a row. The same reference is equal without comparing fields.
      // Otherwise every field must match exactly.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Level != other.Level) return false;
      if (GeneralLevelUpExp != other.GeneralLevelUpExp) return false;
      if (IsGrade != other.IsGrade) return false;
      if (IsTransform != other.IsTransform) return false;
      if (Transform1 != other.Transform1) return false;
      if (Transform2 != other.Transform2) return false;
      if (Transform3 != other.Transform3) return false;
      if (AttackExp != other.AttackExp) return false;
      if (KilledExp != other.KilledExp) return false;
      if (AttackFormationExp != other.AttackFormationExp) return false;
      if (KilledFormationExp != other.KilledFormationExp) return false;
      if (LevelupAddSkillPoints != other.LevelupAddSkillPoints) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each nonzero field, so zero fields leave it unchanged
      // and equal rows always hash alike. For a row with only Level = 3, the result is 1 ^ 3 = 2.
      int hash = 1;
      if (Level != 0) hash ^= Level.GetHashCode();
      if (GeneralLevelUpExp != 0) hash ^= GeneralLevelUpExp.GetHashCode();
      if (IsGrade != 0) hash ^= IsGrade.GetHashCode();
      if (IsTransform != 0) hash ^= IsTransform.GetHashCode();
      if (Transform1 != 0F) hash ^= Transform1.GetHashCode();
      if (Transform2 != 0F) hash ^= Transform2.GetHashCode();
      if (Transform3 != 0F) hash ^= Transform3.GetHashCode();
      if (AttackExp != 0) hash ^= AttackExp.GetHashCode();
      if (KilledExp != 0) hash ^= KilledExp.GetHashCode();
      if (AttackFormationExp != 0) hash ^= AttackFormationExp.GetHashCode();
      if (KilledFormationExp != 0) hash ^= KilledFormationExp.GetHashCode();
      if (LevelupAddSkillPoints != 0) hash ^= LevelupAddSkillPoints.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Returns the row as JSON text for logs and debugging, not for storage.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each field is written only when nonzero, tag first and then value, in field-number order.
      // These tags must agree with the cases in MergeFrom, or values land in the wrong property on
      // reading.
      if (Level != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Level);
      }
      if (GeneralLevelUpExp != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(GeneralLevelUpExp);
      }
      if (IsGrade != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(IsGrade);
      }
      if (IsTransform != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(IsTransform);
      }
      if (Transform1 != 0F) {
        // Tag 45 is followed by the float's four bytes in little-endian order, with no length
        // prefix.
        output.WriteRawTag(45);
        output.WriteFloat(Transform1);
      }
      if (Transform2 != 0F) {
        output.WriteRawTag(53);
        output.WriteFloat(Transform2);
      }
      if (Transform3 != 0F) {
        output.WriteRawTag(61);
        output.WriteFloat(Transform3);
      }
      if (AttackExp != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(AttackExp);
      }
      if (KilledExp != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(KilledExp);
      }
      if (AttackFormationExp != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(AttackFormationExp);
      }
      if (KilledFormationExp != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(KilledFormationExp);
      }
      if (LevelupAddSkillPoints != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(LevelupAddSkillPoints);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must match WriteTo byte for byte. Every tag fits in one byte because all field numbers are
      // below 16. An int adds its varint length and a float always adds 4. For example, Level =
      // 300 needs a 2-byte varint, so the field costs 3 bytes. A negative int is sign-extended and
      // takes 10 varint bytes.
      int size = 0;
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (GeneralLevelUpExp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GeneralLevelUpExp);
      }
      if (IsGrade != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(IsGrade);
      }
      if (IsTransform != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(IsTransform);
      }
      if (Transform1 != 0F) {
        size += 1 + 4;
      }
      if (Transform2 != 0F) {
        size += 1 + 4;
      }
      if (Transform3 != 0F) {
        size += 1 + 4;
      }
      if (AttackExp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttackExp);
      }
      if (KilledExp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(KilledExp);
      }
      if (AttackFormationExp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttackFormationExp);
      }
      if (KilledFormationExp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(KilledFormationExp);
      }
      if (LevelupAddSkillPoints != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LevelupAddSkillPoints);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CFG_LevelUpGeneral other) {
      // A null source leaves this row unchanged.
      if (other == null) {
        return;
      }
      // Only nonzero source fields overwrite this row, so merging can never reset a field back to
      // zero.
      if (other.Level != 0) {
        Level = other.Level;
      }
      if (other.GeneralLevelUpExp != 0) {
        GeneralLevelUpExp = other.GeneralLevelUpExp;
      }
      if (other.IsGrade != 0) {
        IsGrade = other.IsGrade;
      }
      if (other.IsTransform != 0) {
        IsTransform = other.IsTransform;
      }
      if (other.Transform1 != 0F) {
        Transform1 = other.Transform1;
      }
      if (other.Transform2 != 0F) {
        Transform2 = other.Transform2;
      }
      if (other.Transform3 != 0F) {
        Transform3 = other.Transform3;
      }
      if (other.AttackExp != 0) {
        AttackExp = other.AttackExp;
      }
      if (other.KilledExp != 0) {
        KilledExp = other.KilledExp;
      }
      if (other.AttackFormationExp != 0) {
        AttackFormationExp = other.AttackFormationExp;
      }
      if (other.KilledFormationExp != 0) {
        KilledFormationExp = other.KilledFormationExp;
      }
      if (other.LevelupAddSkillPoints != 0) {
        LevelupAddSkillPoints = other.LevelupAddSkillPoints;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0, which happens at the end of the input or of the
      // enclosing length-delimited item. If a tag repeats, the later value overwrites the earlier
      // one.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Tags with other field numbers or wire types are skipped and discarded, so WriteTo will
          // not reproduce them.
          default:
            input.SkipLastField();
            break;
          case 8: {
            Level = input.ReadInt32();
            break;
          }
          case 16: {
            GeneralLevelUpExp = input.ReadInt32();
            break;
          }
          case 24: {
            IsGrade = input.ReadInt32();
            break;
          }
          case 32: {
            IsTransform = input.ReadInt32();
            break;
          }
          // Tag 45 selects field 5 as a fixed 32-bit float. An int-style tag for this field, such
          // as 40, would fall to the default case and be skipped.
          case 45: {
            Transform1 = input.ReadFloat();
            break;
          }
          case 53: {
            Transform2 = input.ReadFloat();
            break;
          }
          case 61: {
            Transform3 = input.ReadFloat();
            break;
          }
          case 64: {
            AttackExp = input.ReadInt32();
            break;
          }
          case 72: {
            KilledExp = input.ReadInt32();
            break;
          }
          case 80: {
            AttackFormationExp = input.ReadInt32();
            break;
          }
          case 88: {
            KilledFormationExp = input.ReadInt32();
            break;
          }
          case 96: {
            LevelupAddSkillPoints = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  public sealed class CFG_LevelUpGeneral_ARRAY : pb::IMessage<CFG_LevelUpGeneral_ARRAY> {
    /// <summary>
    /// Shared parser for whole tables. Its factory starts from an empty Items list, which MergeFrom
    /// then fills.
    /// </summary>
    private static readonly pb::MessageParser<CFG_LevelUpGeneral_ARRAY> _parser = new pb::MessageParser<CFG_LevelUpGeneral_ARRAY>(() => new CFG_LevelUpGeneral_ARRAY());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CFG_LevelUpGeneral_ARRAY> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 ties this class to the second message type in the same file descriptor.
      get { return global::UFramework.CFGLevelUpGeneralReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_LevelUpGeneral_ARRAY() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_LevelUpGeneral_ARRAY(CFG_LevelUpGeneral_ARRAY other) : this() {
      // The list is duplicated with RepeatedField.Clone, so adding or removing items on the copy
      // leaves the source list unchanged.
      items_ = other.items_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_LevelUpGeneral_ARRAY Clone() {
      return new CFG_LevelUpGeneral_ARRAY(this);
    }

    /// <summary>Field number for the "items" field.</summary>
    public const int ItemsFieldNumber = 1;
    /// <summary>
    /// Codec for field 1 under tag 10, which is 1 &lt;&lt; 3 | wire type 2. Each row is written as
    /// a length prefix followed by the row's bytes, and read back through the row Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::UFramework.CFG_LevelUpGeneral> _repeated_items_codec
        = pb::FieldCodec.ForMessage(10, global::UFramework.CFG_LevelUpGeneral.Parser);
    /// <summary>
    /// Readonly and never null. Callers change the table only through the Items list, since there
    /// is no setter.
    /// </summary>
    private readonly pbc::RepeatedField<global::UFramework.CFG_LevelUpGeneral> items_ = new pbc::RepeatedField<global::UFramework.CFG_LevelUpGeneral>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::UFramework.CFG_LevelUpGeneral> Items {
      get { return items_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CFG_LevelUpGeneral_ARRAY);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CFG_LevelUpGeneral_ARRAY other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // List equality compares the counts and then each row in order, using the row's Equals.
      if(!items_.Equals(other.items_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The list hash covers every row, so the wrapper hash changes when any row's nonzero fields
      // change.
      hash ^= items_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes one tagged, length-prefixed entry per row in list order. An empty list writes no
      // bytes at all.
      items_.WriteTo(output, _repeated_items_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Sums each row's tag byte, length prefix and CalculateSize, matching what WriteTo emits.
      size += items_.CalculateSize(_repeated_items_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CFG_LevelUpGeneral_ARRAY other) {
      if (other == null) {
        return;
      }
      // Appends the other list's rows instead of replacing them, so merging the same source twice
      // duplicates its rows.
      items_.Add(other.items_);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Each tag-10 entry parses one row and appends it. A table of N rows is therefore N
            // entries under the same field number, kept in file order.
            items_.AddEntriesFrom(input, _repeated_items_codec);
            break;
          }
        }
      }
    }

  }

  #endregion


}

#endregion Designer generated code
