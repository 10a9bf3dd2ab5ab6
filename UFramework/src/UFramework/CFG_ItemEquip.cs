/*
 * Holds one equipment row as a protobuf message with fifteen int32 fields, id through move. An
 * _ARRAY message carries a repeated list of those rows. A static reflection holder decodes the
 * embedded descriptor once, and both messages reach it by index through their Descriptor
 * properties. Parser and MergeFrom(CodedInputStream) read tagged varints into the properties, and
 * WriteTo and CalculateSize emit and measure the same fields. Clone, Equals and GetHashCode work
 * field by field. A zero field counts as absent: it is not written, not merged and does not change
 * the hash.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace UFramework {

  

  /// <summary>Holder for reflection information generated from CFG_ItemEquip.proto</summary>
  public static class CFGItemEquipReflection {
    #region Descriptor
    /// <summary>File descriptor for CFG_ItemEquip.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this runs the static constructor first, so the field is always set by the time it
      // is returned.
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static CFGItemEquipReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChNDRkdfSXRlbUVxdWlwLnByb3RvEgp1RnJhbWV3b3JrIosCCg1DRkdfSXRl",
            "bUVxdWlwEgoKAmlkGAEgASgFEhUKDW1haW5DbGFzc1R5cGUYAiABKAUSFAoM",
            "c3ViQ2xhc3NUeXBlGAMgASgFEhMKC2VsZW1lbnRUeXBlGAQgASgFEhIKCnRy",
            "YW5zTGV2ZWwYBSABKAUSCwoDYXRrGAYgASgFEg4KBnBoeURlZhgHIAEoBRIO",
            "CgZtYWdEZWYYCCABKAUSCwoDaGl0GAkgASgFEg0KBWRvZGdlGAogASgFEhAK",
            "CGF0a1NwZWVkGAsgASgFEg4KBndlaWdodBgMIAEoBRIMCgRraWxsGA0gASgF",
            "EhEKCWtpbGxEb2RnZRgOIAEoBRIMCgRtb3ZlGA8gASgFIj8KE0NGR19JdGVt",
            "RXF1aXBfQVJSQVkSKAoFaXRlbXMYASADKAsyGS51RnJhbWV3b3JrLkNGR19J",
            "dGVtRXF1aXBiBnByb3RvMw=="));
      // CFG_ItemEquip is the first type entry and CFG_ItemEquip_ARRAY the second; these positions
      // are the indexes 0 and 1 their Descriptor properties use. The name arrays tell the runtime
      // which C# property backs each field.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_ItemEquip), global::UFramework.CFG_ItemEquip.Parser, new[]{ "Id", "MainClassType", "SubClassType", "ElementType", "TransLevel", "Atk", "PhyDef", "MagDef", "Hit", "Dodge", "AtkSpeed", "Weight", "Kill", "KillDodge", "Move" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_ItemEquip_ARRAY), global::UFramework.CFG_ItemEquip_ARRAY.Parser, new[]{ "Items" }, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  /// <summary>
  /// Fields are plain ints with no range checks: any value, negative included, is stored,
  /// serialized and compared as given.
  /// </summary>
  public sealed class CFG_ItemEquip : pb::IMessage<CFG_ItemEquip> {
    /// <summary>
    /// The parser creates each instance from this factory and then fills it through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<CFG_ItemEquip> _parser = new pb::MessageParser<CFG_ItemEquip>(() => new CFG_ItemEquip());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_ItemEquip() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_ItemEquip(CFG_ItemEquip other) : this() {
      // All fifteen fields are ints copied by value, so the copy shares no state with other.
      id_ = other.id_;
      mainClassType_ = other.mainClassType_;
      subClassType_ = other.subClassType_;
      elementType_ = other.elementType_;
      transLevel_ = other.transLevel_;
      atk_ = other.atk_;
      phyDef_ = other.phyDef_;
      magDef_ = other.magDef_;
      hit_ = other.hit_;
      dodge_ = other.dodge_;
      atkSpeed_ = other.atkSpeed_;
      weight_ = other.weight_;
      kill_ = other.kill_;
      killDodge_ = other.killDodge_;
      move_ = other.move_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CFG_ItemEquip> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 matches the first type entry registered in CFGItemEquipReflection.
      get { return global::UFramework.CFGItemEquipReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_ItemEquip Clone() {
      // Delegates to the copy constructor, so a field added to the class must also be copied there
      // or clones will lose it.
      return new CFG_ItemEquip(this);
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      // No validation; 0 is accepted but is treated as unset by WriteTo, CalculateSize and
      // MergeFrom.
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "mainClassType" field.</summary>
    public const int MainClassTypeFieldNumber = 2;
    private int mainClassType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MainClassType {
      get { return mainClassType_; }
      // MainClassType, SubClassType and ElementType are raw ints here; nothing in this class maps
      // them to named values.
      set {
        mainClassType_ = value;
      }
    }

    /// <summary>Field number for the "subClassType" field.</summary>
    public const int SubClassTypeFieldNumber = 3;
    private int subClassType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SubClassType {
      get { return subClassType_; }
      set {
        subClassType_ = value;
      }
    }

    /// <summary>Field number for the "elementType" field.</summary>
    public const int ElementTypeFieldNumber = 4;
    private int elementType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ElementType {
      get { return elementType_; }
      set {
        elementType_ = value;
      }
    }

    /// <summary>Field number for the "transLevel" field.</summary>
    public const int TransLevelFieldNumber = 5;
    private int transLevel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TransLevel {
      get { return transLevel_; }
      set {
        transLevel_ = value;
      }
    }

    /// <summary>Field number for the "atk" field.</summary>
    public const int AtkFieldNumber = 6;
    private int atk_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Atk {
      get { return atk_; }
      set {
        atk_ = value;
      }
    }

    /// <summary>Field number for the "phyDef" field.</summary>
    public const int PhyDefFieldNumber = 7;
    private int phyDef_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PhyDef {
      get { return phyDef_; }
      set {
        phyDef_ = value;
      }
    }

    /// <summary>Field number for the "magDef" field.</summary>
    public const int MagDefFieldNumber = 8;
    private int magDef_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MagDef {
      get { return magDef_; }
      set {
        magDef_ = value;
      }
    }

    /// <summary>Field number for the "hit" field.</summary>
    public const int HitFieldNumber = 9;
    private int hit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Hit {
      get { return hit_; }
      set {
        hit_ = value;
      }
    }

    /// <summary>Field number for the "dodge" field.</summary>
    public const int DodgeFieldNumber = 10;
    private int dodge_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Dodge {
      get { return dodge_; }
      set {
        dodge_ = value;
      }
    }

    /// <summary>Field number for the "atkSpeed" field.</summary>
    public const int AtkSpeedFieldNumber = 11;
    private int atkSpeed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AtkSpeed {
      get { return atkSpeed_; }
      set {
        atkSpeed_ = value;
      }
    }

    /// <summary>Field number for the "weight" field.</summary>
    public const int WeightFieldNumber = 12;
    private int weight_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Weight {
      get { return weight_; }
      set {
        weight_ = value;
      }
    }

    /// <summary>Field number for the "kill" field.</summary>
    public const int KillFieldNumber = 13;
    private int kill_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Kill {
      get { return kill_; }
      set {
        kill_ = value;
      }
    }

    /// <summary>Field number for the "killDodge" field.</summary>
    public const int KillDodgeFieldNumber = 14;
    private int killDodge_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int KillDodge {
      get { return killDodge_; }
      set {
        killDodge_ = value;
      }
    }

    /// <summary>Field number for the "move" field.</summary>
    public const int MoveFieldNumber = 15;
    private int move_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Move {
      get { return move_; }
      set {
        move_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A null argument, or one of another type, becomes null through as and so yields false.
      return Equals(other as CFG_ItemEquip);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CFG_ItemEquip other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same instance returns true before any field is compared.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared in field-number order and the first mismatch returns false, so all
      // fifteen must match.
      if (Id != other.Id) return false;
      if (MainClassType != other.MainClassType) return false;
      if (SubClassType != other.SubClassType) return false;
      if (ElementType != other.ElementType) return false;
      if (TransLevel != other.TransLevel) return false;
      if (Atk != other.Atk) return false;
      if (PhyDef != other.PhyDef) return false;
      if (MagDef != other.MagDef) return false;
      if (Hit != other.Hit) return false;
      if (Dodge != other.Dodge) return false;
      if (AtkSpeed != other.AtkSpeed) return false;
      if (Weight != other.Weight) return false;
      if (Kill != other.Kill) return false;
      if (KillDodge != other.KillDodge) return false;
      if (Move != other.Move) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Starts at 1 and XORs in each nonzero field's hash. Int32.GetHashCode returns the value
      // itself, so a row with only Id = 7 hashes to 1 ^ 7 = 6. Equal rows always hash alike, but
      // different rows can collide.
      if (Id != 0) hash ^= Id.GetHashCode();
      if (MainClassType != 0) hash ^= MainClassType.GetHashCode();
      if (SubClassType != 0) hash ^= SubClassType.GetHashCode();
      if (ElementType != 0) hash ^= ElementType.GetHashCode();
      if (TransLevel != 0) hash ^= TransLevel.GetHashCode();
      if (Atk != 0) hash ^= Atk.GetHashCode();
      if (PhyDef != 0) hash ^= PhyDef.GetHashCode();
      if (MagDef != 0) hash ^= MagDef.GetHashCode();
      if (Hit != 0) hash ^= Hit.GetHashCode();
      if (Dodge != 0) hash ^= Dodge.GetHashCode();
      if (AtkSpeed != 0) hash ^= AtkSpeed.GetHashCode();
      if (Weight != 0) hash ^= Weight.GetHashCode();
      if (Kill != 0) hash ^= Kill.GetHashCode();
      if (KillDodge != 0) hash ^= KillDodge.GetHashCode();
      if (Move != 0) hash ^= Move.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero fields are skipped, and reading one back yields 0 either way. Each tag is the field
      // number << 3 with wire type 0 (varint): Id gives 1 << 3 = 8 and Move gives 15 << 3 = 120.
      // Every tag stays below 128 and fits in one byte.
      if (Id != 0) {
        output.WriteRawTag(8);
        // WriteInt32 sign-extends a negative value to a ten-byte varint, so negative stats cost
        // far more space than small positive ones.
        output.WriteInt32(Id);
      }
      if (MainClassType != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(MainClassType);
      }
      if (SubClassType != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(SubClassType);
      }
      if (ElementType != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(ElementType);
      }
      if (TransLevel != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(TransLevel);
      }
      if (Atk != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Atk);
      }
      if (PhyDef != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(PhyDef);
      }
      if (MagDef != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(MagDef);
      }
      if (Hit != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(Hit);
      }
      if (Dodge != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(Dodge);
      }
      if (AtkSpeed != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(AtkSpeed);
      }
      if (Weight != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(Weight);
      }
      if (Kill != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(Kill);
      }
      if (KillDodge != 0) {
        output.WriteRawTag(112);
        output.WriteInt32(KillDodge);
      }
      if (Move != 0) {
        // Move's tag 120 is the last that fits in one byte. A sixteenth field would need a
        // two-byte tag and a matching change to the 1 + in CalculateSize.
        output.WriteRawTag(120);
        output.WriteInt32(Move);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Mirrors WriteTo: the same zero checks, plus one byte per tag and the varint length of the
      // value. For example Id = 300 adds 1 + 2 = 3 bytes, and Atk = -1 adds 1 + 10 = 11.
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (MainClassType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MainClassType);
      }
      if (SubClassType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SubClassType);
      }
      if (ElementType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ElementType);
      }
      if (TransLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TransLevel);
      }
      if (Atk != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Atk);
      }
      if (PhyDef != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PhyDef);
      }
      if (MagDef != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MagDef);
      }
      if (Hit != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Hit);
      }
      if (Dodge != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Dodge);
      }
      if (AtkSpeed != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AtkSpeed);
      }
      if (Weight != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Weight);
      }
      if (Kill != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Kill);
      }
      if (KillDodge != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(KillDodge);
      }
      if (Move != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Move);
      }
      // An all-zero row has size 0 and writes no bytes.
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CFG_ItemEquip other) {
      // A null source leaves this message unchanged.
      if (other == null) {
        return;
      }
      // Only nonzero fields overwrite, so a zero in other never clears a value here. For example,
      // merging {Atk = 0, Hit = 3} into {Atk = 5, Hit = 1} gives Atk 5 and Hit 3.
      if (other.Id != 0) {
        Id = other.Id;
      }
      if (other.MainClassType != 0) {
        MainClassType = other.MainClassType;
      }
      if (other.SubClassType != 0) {
        SubClassType = other.SubClassType;
      }
      if (other.ElementType != 0) {
        ElementType = other.ElementType;
      }
      if (other.TransLevel != 0) {
        TransLevel = other.TransLevel;
      }
      if (other.Atk != 0) {
        Atk = other.Atk;
      }
      if (other.PhyDef != 0) {
        PhyDef = other.PhyDef;
      }
      if (other.MagDef != 0) {
        MagDef = other.MagDef;
      }
      if (other.Hit != 0) {
        Hit = other.Hit;
      }
      if (other.Dodge != 0) {
        Dodge = other.Dodge;
      }
      if (other.AtkSpeed != 0) {
        AtkSpeed = other.AtkSpeed;
      }
      if (other.Weight != 0) {
        Weight = other.Weight;
      }
      if (other.Kill != 0) {
        Kill = other.Kill;
      }
      if (other.KillDodge != 0) {
        KillDodge = other.KillDodge;
      }
      if (other.Move != 0) {
        Move = other.Move;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag yields 0 at the end of the input, ending the loop. A repeated tag overwrites the
      // property, so the last value read wins. Fields absent from the input keep their current
      // values.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and their data discarded, and so is a known field number
            // sent with a different wire type (tag 10 for field 1, say).
            input.SkipLastField();
            break;
          case 8: {
            // Tag 8 is field 1 as a varint, the same tag WriteTo emits for Id.
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            MainClassType = input.ReadInt32();
            break;
          }
          case 24: {
            SubClassType = input.ReadInt32();
            break;
          }
          case 32: {
            ElementType = input.ReadInt32();
            break;
          }
          case 40: {
            TransLevel = input.ReadInt32();
            break;
          }
          case 48: {
            Atk = input.ReadInt32();
            break;
          }
          case 56: {
            PhyDef = input.ReadInt32();
            break;
          }
          case 64: {
            MagDef = input.ReadInt32();
            break;
          }
          case 72: {
            Hit = input.ReadInt32();
            break;
          }
          case 80: {
            Dodge = input.ReadInt32();
            break;
          }
          case 88: {
            AtkSpeed = input.ReadInt32();
            break;
          }
          case 96: {
            Weight = input.ReadInt32();
            break;
          }
          case 104: {
            Kill = input.ReadInt32();
            break;
          }
          case 112: {
            KillDodge = input.ReadInt32();
            break;
          }
          case 120: {
            // Tag 120 is field 15, the highest field number read.
            Move = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Wraps a list of CFG_ItemEquip rows under field 1, so a whole equipment table can be parsed or
  /// written as one message.
  /// </summary>
  public sealed class CFG_ItemEquip_ARRAY : pb::IMessage<CFG_ItemEquip_ARRAY> {
    private static readonly pb::MessageParser<CFG_ItemEquip_ARRAY> _parser = new pb::MessageParser<CFG_ItemEquip_ARRAY>(() => new CFG_ItemEquip_ARRAY());
    /// <summary>
    /// Field 1 with wire type 2 gives tag (1 &lt;&lt; 3) | 2 = 10. Each row is written as a
    /// length-prefixed embedded CFG_ItemEquip and read back through that class's Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::UFramework.CFG_ItemEquip> _repeated_items_codec
        = pb::FieldCodec.ForMessage(10, global::UFramework.CFG_ItemEquip.Parser);
    private readonly pbc::RepeatedField<global::UFramework.CFG_ItemEquip> items_ = new pbc::RepeatedField<global::UFramework.CFG_ItemEquip>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_ItemEquip_ARRAY() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_ItemEquip_ARRAY(CFG_ItemEquip_ARRAY other) : this() {
      // items_ is readonly and can only be replaced in a constructor; Clone gives the copy its own
      // list rather than the list held by other.
      items_ = other.items_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CFG_ItemEquip_ARRAY> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 matches the second type entry registered in CFGItemEquipReflection.
      get { return global::UFramework.CFGItemEquipReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_ItemEquip_ARRAY Clone() {
      return new CFG_ItemEquip_ARRAY(this);
    }

    /// <summary>Field number for the "items" field.</summary>
    public const int ItemsFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::UFramework.CFG_ItemEquip> Items {
      get { return items_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CFG_ItemEquip_ARRAY);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CFG_ItemEquip_ARRAY other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // List equality checks count and each row in order, so the same rows in a different order
      // are not equal.
      if(!items_.Equals(other.items_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Uses only the list's hash, which keeps it consistent with Equals comparing the list.
      hash ^= items_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing. Each row costs a one-byte tag, a length varint and the row's
      // own CalculateSize bytes.
      items_.WriteTo(output, _repeated_items_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Uses the same codec as WriteTo, so the computed size equals the bytes written.
      size += items_.CalculateSize(_repeated_items_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CFG_ItemEquip_ARRAY other) {
      if (other == null) {
        return;
      }
      // Appends the other message's rows after the existing ones. Rows are not matched by Id, so
      // several rows with the same Id can end up in the list.
      items_.Add(other.items_);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any other tag, including field 1 with a non-length-delimited wire type, is skipped
            // and its data dropped.
            input.SkipLastField();
            break;
          case 10: {
            // Each tag-10 record parses one row and appends it, keeping the input order.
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
