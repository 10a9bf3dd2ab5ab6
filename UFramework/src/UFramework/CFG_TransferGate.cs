/*
 * Defines a transfer-gate config row as a protobuf message with ten wire fields, along with the
 * code to copy, compare, hash, size, write and read it. Parser creates an empty instance and fills
 * it through MergeFrom(CodedInputStream). WriteTo and CalculateSize skip exactly the same
 * default-valued fields, which keeps the computed size equal to the bytes written. TargetPos,
 * GatePos and WarIds are extra plain fields outside the wire format: serialization, copying,
 * equality and hashing never touch them, so they hold only what other code writes into them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using UnityEngine;

namespace UFramework {

  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  public sealed class CFG_TransferGate : pb::IMessage<CFG_TransferGate> {
    /// <summary>
    /// Every parse starts from a fresh instance made by this factory, so a parsed row has zero
    /// TargetPos and GatePos and an empty WarIds until loader code fills them.
    /// </summary>
    private static readonly pb::MessageParser<CFG_TransferGate> _parser = new pb::MessageParser<CFG_TransferGate>(() => new CFG_TransferGate());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<CFG_TransferGate> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 picks the first message type in that file descriptor. This holds only while this
      // message stays first in its definition.
      get { return CFGTransferGateReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CFG_TransferGate() {
    }

    /// <summary>
    /// Copies only the ten wire fields, and strings are shared because they are immutable. The copy
    /// keeps default TargetPos, GatePos and WarIds, so a clone of a loaded row has zero vectors and
    /// an empty list.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CFG_TransferGate(CFG_TransferGate other) : this() {
      iD_ = other.iD_;
      name_ = other.name_;
      gateMapId_ = other.gateMapId_;
      gatePoint_ = other.gatePoint_;
      targetMapId_ = other.targetMapId_;
      targetPoint_ = other.targetPoint_;
      rotation_ = other.rotation_;
      warIdStr_ = other.warIdStr_;
      gateTalk_ = other.gateTalk_;
      gateHead_ = other.gateHead_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CFG_TransferGate Clone() {
      return new CFG_TransferGate(this);
    }

    /// <summary>Field number for the "ID" field.</summary>
    public const int IDFieldNumber = 1;
    private int iD_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int ID {
      get { return iD_; }
      set {
        iD_ = value;
      }
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 2;
    private int name_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Name {
      get { return name_; }
      set {
        name_ = value;
      }
    }

    /// <summary>Field number for the "GateMapId" field.</summary>
    public const int GateMapIdFieldNumber = 3;
    private int gateMapId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int GateMapId {
      get { return gateMapId_; }
      set {
        gateMapId_ = value;
      }
    }

    /// <summary>Field number for the "GatePoint" field.</summary>
    public const int GatePointFieldNumber = 4;
    /// <summary>
    /// CheckNotNull throws ArgumentNullException on null, so the string fields are never null. That
    /// lets the Length checks in GetHashCode, WriteTo, CalculateSize and MergeFrom run without null
    /// guards.
    /// </summary>
    private string gatePoint_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string GatePoint {
      get { return gatePoint_; }
      set {
        gatePoint_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Not a wire field. It stays a public field rather than a property so loader code can assign
    /// .x, .y and .z directly; through a property the compiler would reject that, because Vector3
    /// is a struct.
    /// </summary>
    public Vector3 TargetPos = Vector3.zero;

    public Vector3 GatePos = Vector3.zero;

    /// <summary>Field number for the "TargetMapId" field.</summary>
    public const int TargetMapIdFieldNumber = 5;
    private int targetMapId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int TargetMapId {
      get { return targetMapId_; }
      set {
        targetMapId_ = value;
      }
    }

    /// <summary>Field number for the "TargetPoint" field.</summary>
    public const int TargetPointFieldNumber = 6;
    private string targetPoint_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string TargetPoint {
      get { return targetPoint_; }
      set {
        targetPoint_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Rotation" field.</summary>
    public const int RotationFieldNumber = 7;
    private int rotation_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Rotation {
      get { return rotation_; }
      set {
        rotation_ = value;
      }
    }

    /// <summary>Field number for the "WarIdStr" field.</summary>
    public const int WarIdStrFieldNumber = 8;
    private string warIdStr_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string WarIdStr {
      get { return warIdStr_; }
      set {
        warIdStr_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Not a wire field. Clone and both MergeFrom overloads leave it untouched, so entries persist
    /// for the life of the instance.
    /// </summary>
    public scg::List<int> WarIds = new scg::List<int>();

    /// <summary>Field number for the "GateTalk" field.</summary>
    public const int GateTalkFieldNumber = 9;
    private int gateTalk_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int GateTalk {
      get { return gateTalk_; }
      set {
        gateTalk_ = value;
      }
    }

    /// <summary>Field number for the "GateHead" field.</summary>
    public const int GateHeadFieldNumber = 10;
    private string gateHead_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string GateHead {
      get { return gateHead_; }
      set {
        gateHead_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as CFG_TransferGate);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(CFG_TransferGate other) {
      // Null never equals a message, and the same reference shortcuts to true before any field is
      // compared.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ID != other.ID) return false;
      if (Name != other.Name) return false;
      if (GateMapId != other.GateMapId) return false;
      // String != compares by content, so two separately parsed rows with the same text compare
      // equal.
      if (GatePoint != other.GatePoint) return false;
      if (TargetMapId != other.TargetMapId) return false;
      if (TargetPoint != other.TargetPoint) return false;
      if (Rotation != other.Rotation) return false;
      if (WarIdStr != other.WarIdStr) return false;
      if (GateTalk != other.GateTalk) return false;
      if (GateHead != other.GateHead) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, which keeps hashes consistent with Equals
      // over the same ten fields. For example, a row with only ID = 5 set hashes to 1 ^ 5 = 4.
      int hash = 1;
      if (ID != 0) hash ^= ID.GetHashCode();
      if (Name != 0) hash ^= Name.GetHashCode();
      if (GateMapId != 0) hash ^= GateMapId.GetHashCode();
      if (GatePoint.Length != 0) hash ^= GatePoint.GetHashCode();
      if (TargetMapId != 0) hash ^= TargetMapId.GetHashCode();
      if (TargetPoint.Length != 0) hash ^= TargetPoint.GetHashCode();
      if (Rotation != 0) hash ^= Rotation.GetHashCode();
      if (WarIdStr.Length != 0) hash ^= WarIdStr.GetHashCode();
      if (GateTalk != 0) hash ^= GateTalk.GetHashCode();
      if (GateHead.Length != 0) hash ^= GateHead.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Renders the wire fields as JSON for logs, so TargetPos, GatePos and WarIds never appear in
      // the output.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag byte is (field number << 3) | wire type. ID (field 1, varint) gives 8, GatePoint
      // (field 4, length-delimited) gives 34, and GateHead (field 10) gives 82. A field holding 0
      // or "" is not written at all.
      if (ID != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ID);
      }
      if (Name != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Name);
      }
      if (GateMapId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(GateMapId);
      }
      if (GatePoint.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(GatePoint);
      }
      if (TargetMapId != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(TargetMapId);
      }
      if (TargetPoint.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(TargetPoint);
      }
      if (Rotation != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(Rotation);
      }
      if (WarIdStr.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(WarIdStr);
      }
      if (GateTalk != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(GateTalk);
      }
      if (GateHead.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(GateHead);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Each present field costs one tag byte, since field numbers up to 15 fit in one byte, plus
      // the size of its value. For example, ID = 300 adds 1 + 2 = 3 bytes. Every condition here
      // must match WriteTo, or the reported size will differ from what is written.
      int size = 0;
      if (ID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ID);
      }
      if (Name != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Name);
      }
      if (GateMapId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GateMapId);
      }
      if (GatePoint.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GatePoint);
      }
      if (TargetMapId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetMapId);
      }
      if (TargetPoint.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TargetPoint);
      }
      if (Rotation != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Rotation);
      }
      if (WarIdStr.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(WarIdStr);
      }
      if (GateTalk != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GateTalk);
      }
      if (GateHead.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(GateHead);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(CFG_TransferGate other) {
      // Merging null is a no-op.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a field back to 0 or "".
      if (other.ID != 0) {
        ID = other.ID;
      }
      if (other.Name != 0) {
        Name = other.Name;
      }
      if (other.GateMapId != 0) {
        GateMapId = other.GateMapId;
      }
      if (other.GatePoint.Length != 0) {
        GatePoint = other.GatePoint;
      }
      if (other.TargetMapId != 0) {
        TargetMapId = other.TargetMapId;
      }
      if (other.TargetPoint.Length != 0) {
        TargetPoint = other.TargetPoint;
      }
      if (other.Rotation != 0) {
        Rotation = other.Rotation;
      }
      if (other.WarIdStr.Length != 0) {
        WarIdStr = other.WarIdStr;
      }
      if (other.GateTalk != 0) {
        GateTalk = other.GateTalk;
      }
      if (other.GateHead.Length != 0) {
        GateHead = other.GateHead;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. A tag that repeats overwrites
      // the earlier value, so the last one wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags are skipped, and their data is discarded because the message has nowhere
          // to keep it.
          default:
            input.SkipLastField();
            break;
          case 8: {
            ID = input.ReadInt32();
            break;
          }
          case 16: {
            Name = input.ReadInt32();
            break;
          }
          case 24: {
            GateMapId = input.ReadInt32();
            break;
          }
          case 34: {
            GatePoint = input.ReadString();
            break;
          }
          case 40: {
            TargetMapId = input.ReadInt32();
            break;
          }
          case 50: {
            TargetPoint = input.ReadString();
            break;
          }
          case 56: {
            Rotation = input.ReadInt32();
            break;
          }
          case 66: {
            WarIdStr = input.ReadString();
            break;
          }
          case 72: {
            GateTalk = input.ReadInt32();
            break;
          }
          case 82: {
            GateHead = input.ReadString();
            break;
          }
        }
      }
    }
  }
  #endregion
}
#endregion Designer generated code
