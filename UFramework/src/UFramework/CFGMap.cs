/*
 * Holds one map configuration record of seventeen scalar fields, plus a list wrapper of such
 * records, and reads and writes both in the protobuf binary wire format through Google.Protobuf.
 * WriteTo and CalculateSize emit and size only fields whose value is non-zero or non-empty, so a
 * default field costs no bytes and reads back as its default. MergeFrom(CodedInputStream) reads
 * tags until the input ends. CFG_Map_ARRAY stores the records as repeated field 1 and hands each
 * element to CFG_Map.Parser. Both types find their descriptors by position in
 * CFGMapReflection.Descriptor, so message order there must match.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace UFramework {

  /// <summary>
  ///地图导表结果数据结构
  /// </summary>
  public sealed class CFG_Map : pb::IMessage<CFG_Map> {
    /// <summary>
    /// Shared parser. Its factory makes a fresh empty CFG_Map, which the parser then fills through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<CFG_Map> _parser = new pb::MessageParser<CFG_Map>(() => new CFG_Map());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Map() {
    }

    /// <summary>
    /// Copies every field. Any field added to this type must also be added here and to Equals,
    /// GetHashCode, WriteTo, CalculateSize and both MergeFrom overloads, or clones and round trips
    /// will silently drop it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Map(CFG_Map other) : this() {
      mapID_ = other.mapID_;
      mapNameID_ = other.mapNameID_;
      mapDescID_ = other.mapDescID_;
      mapType_ = other.mapType_;
      mapResName_ = other.mapResName_;
      dataResName_ = other.dataResName_;
      nodeCol_ = other.nodeCol_;
      nodeRow_ = other.nodeRow_;
      bornX_ = other.bornX_;
      bornY_ = other.bornY_;
      viewHeightMin_ = other.viewHeightMin_;
      viewHeightMax_ = other.viewHeightMax_;
      scale_ = other.scale_;
      sound_ = other.sound_;
      mapTp_ = other.mapTp_;
      minmapRes_ = other.minmapRes_;
      visistCondition_ = other.visistCondition_;
    }

    /// <summary>
    /// One parser is shared by every caller; Parser.ParseFrom builds a CFG_Map from bytes or a
    /// stream.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CFG_Map> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 is this type's position among the messages of the CFGMapReflection file
      // descriptor; CFG_Map_ARRAY uses index 1.
      get { return global::UFramework.CFGMapReflection.Descriptor.MessageTypes[0]; }
    }

    /// <summary>
    /// Explicit interface member, so code holding an IMessage reaches the same static descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Goes through the copy constructor, so later changes to the clone's fields leave this
    /// instance unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Map Clone() {
      return new CFG_Map(this);
    }

    /// <summary>Field number for the "MapID" field.</summary>
    public const int MapIDFieldNumber = 1;
    private int mapID_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MapID {
      get { return mapID_; }
      set {
        mapID_ = value;
      }
    }

    /// <summary>Field number for the "MapNameID" field.</summary>
    public const int MapNameIDFieldNumber = 2;
    private int mapNameID_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MapNameID {
      get { return mapNameID_; }
      set {
        mapNameID_ = value;
      }
    }

    /// <summary>Field number for the "MapDescID" field.</summary>
    public const int MapDescIDFieldNumber = 3;
    private int mapDescID_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MapDescID {
      get { return mapDescID_; }
      set {
        mapDescID_ = value;
      }
    }

    /// <summary>Field number for the "MapType" field.</summary>
    public const int MapTypeFieldNumber = 4;
    private int mapType_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MapType {
      get { return mapType_; }
      set {
        mapType_ = value;
      }
    }

    /// <summary>Field number for the "MapResName" field.</summary>
    public const int MapResNameFieldNumber = 5;
    /// <summary>
    /// String fields start as "" and their setters reject null, so the Length checks in
    /// GetHashCode, WriteTo, CalculateSize and MergeFrom never meet a null.
    /// </summary>
    private string mapResName_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MapResName {
      get { return mapResName_; }
      set {
        // CheckNotNull throws ArgumentNullException for null and otherwise returns the value, so
        // assigning null fails before the field changes.
        mapResName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DataResName" field.</summary>
    public const int DataResNameFieldNumber = 6;
    private string dataResName_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DataResName {
      get { return dataResName_; }
      set {
        dataResName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "NodeCol" field.</summary>
    public const int NodeColFieldNumber = 7;
    private int nodeCol_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NodeCol {
      get { return nodeCol_; }
      set {
        nodeCol_ = value;
      }
    }

    /// <summary>Field number for the "NodeRow" field.</summary>
    public const int NodeRowFieldNumber = 8;
    private int nodeRow_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NodeRow {
      get { return nodeRow_; }
      set {
        nodeRow_ = value;
      }
    }

    /// <summary>Field number for the "BornX" field.</summary>
    public const int BornXFieldNumber = 9;
    /// <summary>
    /// BornX, BornY and Scale go on the wire as fixed four-byte values rather than varints, which
    /// is why CalculateSize adds a constant 4 for them.
    /// </summary>
    private float bornX_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float BornX {
      get { return bornX_; }
      set {
        bornX_ = value;
      }
    }

    /// <summary>Field number for the "BornY" field.</summary>
    public const int BornYFieldNumber = 10;
    private float bornY_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float BornY {
      get { return bornY_; }
      set {
        bornY_ = value;
      }
    }

    /// <summary>Field number for the "ViewHeightMin" field.</summary>
    public const int ViewHeightMinFieldNumber = 11;
    private int viewHeightMin_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ViewHeightMin {
      get { return viewHeightMin_; }
      set {
        viewHeightMin_ = value;
      }
    }

    /// <summary>Field number for the "ViewHeightMax" field.</summary>
    public const int ViewHeightMaxFieldNumber = 12;
    private int viewHeightMax_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ViewHeightMax {
      get { return viewHeightMax_; }
      set {
        viewHeightMax_ = value;
      }
    }

    /// <summary>Field number for the "Scale" field.</summary>
    public const int ScaleFieldNumber = 13;
    private float scale_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Scale {
      get { return scale_; }
      set {
        scale_ = value;
      }
    }

    /// <summary>Field number for the "Sound" field.</summary>
    public const int SoundFieldNumber = 14;
    private string sound_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Sound {
      get { return sound_; }
      set {
        sound_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MapTp" field.</summary>
    public const int MapTpFieldNumber = 15;
    private int mapTp_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MapTp {
      get { return mapTp_; }
      set {
        mapTp_ = value;
      }
    }

    /// <summary>Field number for the "MinmapRes" field.</summary>
    public const int MinmapResFieldNumber = 16;
    /// <summary>
    /// Field 16 is the first field number that needs a two-byte tag, which shows in WriteTo,
    /// CalculateSize and the parser switch.
    /// </summary>
    private string minmapRes_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MinmapRes {
      get { return minmapRes_; }
      set {
        minmapRes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "VisistCondition" field.</summary>
    public const int VisistConditionFieldNumber = 17;
    private int visistCondition_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int VisistCondition {
      get { return visistCondition_; }
      set {
        visistCondition_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as-cast turns any argument that is not a CFG_Map into null, and the typed overload
      // answers null with false.
      return Equals(other as CFG_Map);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CFG_Map other) {
      // The null and same-reference checks come first; after them the first field that differs
      // ends the comparison.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MapID != other.MapID) return false;
      if (MapNameID != other.MapNameID) return false;
      if (MapDescID != other.MapDescID) return false;
      if (MapType != other.MapType) return false;
      if (MapResName != other.MapResName) return false;
      if (DataResName != other.DataResName) return false;
      if (NodeCol != other.NodeCol) return false;
      if (NodeRow != other.NodeRow) return false;
      // Floats are compared with !=, so 0.0 and -0.0 count as equal here, consistent with the hash
      // and the writer skipping both.
      if (BornX != other.BornX) return false;
      if (BornY != other.BornY) return false;
      if (ViewHeightMin != other.ViewHeightMin) return false;
      if (ViewHeightMax != other.ViewHeightMax) return false;
      if (Scale != other.Scale) return false;
      if (Sound != other.Sound) return false;
      if (MapTp != other.MapTp) return false;
      if (MinmapRes != other.MinmapRes) return false;
      if (VisistCondition != other.VisistCondition) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field, so an all-default message
      // hashes to 1. Equal values in different fields cancel: with MapID = 5 and NodeCol = 5 the
      // same int hash is XORed twice, also leaving 1.
      int hash = 1;
      if (MapID != 0) hash ^= MapID.GetHashCode();
      if (MapNameID != 0) hash ^= MapNameID.GetHashCode();
      if (MapDescID != 0) hash ^= MapDescID.GetHashCode();
      if (MapType != 0) hash ^= MapType.GetHashCode();
      // A string is hashed only when non-empty, matching how WriteTo omits empty strings.
      if (MapResName.Length != 0) hash ^= MapResName.GetHashCode();
      if (DataResName.Length != 0) hash ^= DataResName.GetHashCode();
      if (NodeCol != 0) hash ^= NodeCol.GetHashCode();
      if (NodeRow != 0) hash ^= NodeRow.GetHashCode();
      if (BornX != 0F) hash ^= BornX.GetHashCode();
      if (BornY != 0F) hash ^= BornY.GetHashCode();
      if (ViewHeightMin != 0) hash ^= ViewHeightMin.GetHashCode();
      if (ViewHeightMax != 0) hash ^= ViewHeightMax.GetHashCode();
      if (Scale != 0F) hash ^= Scale.GetHashCode();
      if (Sound.Length != 0) hash ^= Sound.GetHashCode();
      if (MapTp != 0) hash ^= MapTp.GetHashCode();
      if (MinmapRes.Length != 0) hash ^= MinmapRes.GetHashCode();
      if (VisistCondition != 0) hash ^= VisistCondition.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces the library's diagnostic JSON text, meant for logging rather than as a storage
      // format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is (field number << 3) | wire type, written as a varint. MapID is field 1 with
      // wire type 0 (varint), giving 8; fields 2 to 4 give 16, 24 and 32. Fields are written in
      // field-number order, and only when non-default.
      if (MapID != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MapID);
      }
      if (MapNameID != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(MapNameID);
      }
      if (MapDescID != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(MapDescID);
      }
      if (MapType != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(MapType);
      }
      if (MapResName.Length != 0) {
        // 42 is field 5 with wire type 2 (length-delimited): 5 << 3 | 2 = 42. WriteString then
        // writes the UTF-8 byte length followed by the bytes.
        output.WriteRawTag(42);
        output.WriteString(MapResName);
      }
      if (DataResName.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(DataResName);
      }
      if (NodeCol != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(NodeCol);
      }
      if (NodeRow != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(NodeRow);
      }
      // Negative zero compares equal to 0F, so it is not written and reads back as positive zero.
      if (BornX != 0F) {
        // 77 is field 9 with wire type 5 (fixed 32-bit): 72 | 5 = 77. BornY gets 85 and Scale 109
        // the same way.
        output.WriteRawTag(77);
        output.WriteFloat(BornX);
      }
      if (BornY != 0F) {
        output.WriteRawTag(85);
        output.WriteFloat(BornY);
      }
      if (ViewHeightMin != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(ViewHeightMin);
      }
      if (ViewHeightMax != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(ViewHeightMax);
      }
      if (Scale != 0F) {
        output.WriteRawTag(109);
        output.WriteFloat(Scale);
      }
      if (Sound.Length != 0) {
        output.WriteRawTag(114);
        output.WriteString(Sound);
      }
      if (MapTp != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(MapTp);
      }
      if (MinmapRes.Length != 0) {
        // Field 16 with wire type 2 gives 16 << 3 | 2 = 130. That exceeds 127, so it takes two
        // varint bytes, 0x82 then 0x01; the two raw arguments are that encoding.
        output.WriteRawTag(130, 1);
        output.WriteString(MinmapRes);
      }
      if (VisistCondition != 0) {
        // 17 << 3 | 0 = 136, which likewise encodes as the two bytes 0x88 0x01.
        output.WriteRawTag(136, 1);
        output.WriteInt32(VisistCondition);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // The total must equal what WriteTo emits, because the list wrapper's message codec writes
      // each record's length prefix from this value before writing its bytes.
      int size = 0;
      if (MapID != 0) {
        // One tag byte plus the varint size of the value. MapID = 300 needs 2 bytes, giving 3; a
        // negative int32 is sign-extended to 10 bytes, giving 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MapID);
      }
      if (MapNameID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MapNameID);
      }
      if (MapDescID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MapDescID);
      }
      if (MapType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MapType);
      }
      if (MapResName.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes: "abc" gives 1 + 3 = 4,
        // or 5 with the tag.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MapResName);
      }
      if (DataResName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DataResName);
      }
      if (NodeCol != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NodeCol);
      }
      if (NodeRow != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NodeRow);
      }
      if (BornX != 0F) {
        // One tag byte plus the fixed four bytes of a float, whatever its value.
        size += 1 + 4;
      }
      if (BornY != 0F) {
        size += 1 + 4;
      }
      if (ViewHeightMin != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ViewHeightMin);
      }
      if (ViewHeightMax != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ViewHeightMax);
      }
      if (Scale != 0F) {
        size += 1 + 4;
      }
      if (Sound.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Sound);
      }
      if (MapTp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MapTp);
      }
      if (MinmapRes.Length != 0) {
        // Adds 2 rather than 1 because fields 16 and 17 have two-byte tags.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(MinmapRes);
      }
      if (VisistCondition != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(VisistCondition);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CFG_Map other) {
      // A null source merges nothing and leaves this record unchanged.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a field to 0 or ""; to clear
      // a field, assign it directly.
      if (other.MapID != 0) {
        MapID = other.MapID;
      }
      if (other.MapNameID != 0) {
        MapNameID = other.MapNameID;
      }
      if (other.MapDescID != 0) {
        MapDescID = other.MapDescID;
      }
      if (other.MapType != 0) {
        MapType = other.MapType;
      }
      if (other.MapResName.Length != 0) {
        MapResName = other.MapResName;
      }
      if (other.DataResName.Length != 0) {
        DataResName = other.DataResName;
      }
      if (other.NodeCol != 0) {
        NodeCol = other.NodeCol;
      }
      if (other.NodeRow != 0) {
        NodeRow = other.NodeRow;
      }
      if (other.BornX != 0F) {
        BornX = other.BornX;
      }
      if (other.BornY != 0F) {
        BornY = other.BornY;
      }
      if (other.ViewHeightMin != 0) {
        ViewHeightMin = other.ViewHeightMin;
      }
      if (other.ViewHeightMax != 0) {
        ViewHeightMax = other.ViewHeightMax;
      }
      if (other.Scale != 0F) {
        Scale = other.Scale;
      }
      if (other.Sound.Length != 0) {
        Sound = other.Sound;
      }
      if (other.MapTp != 0) {
        MapTp = other.MapTp;
      }
      if (other.MinmapRes.Length != 0) {
        MinmapRes = other.MinmapRes;
      }
      if (other.VisistCondition != 0) {
        VisistCondition = other.VisistCondition;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. If a field appears more
      // than once, it keeps the last value read, because each case simply assigns.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags, including a known field number with a different wire type, are skipped
          // rather than rejected, so input carrying extra fields still parses.
          default:
            input.SkipLastField();
            break;
          case 8: {
            MapID = input.ReadInt32();
            break;
          }
          case 16: {
            MapNameID = input.ReadInt32();
            break;
          }
          case 24: {
            MapDescID = input.ReadInt32();
            break;
          }
          case 32: {
            MapType = input.ReadInt32();
            break;
          }
          case 42: {
            // ReadString decodes a length-prefixed UTF-8 string; assigning through the property
            // keeps the not-null rule.
            MapResName = input.ReadString();
            break;
          }
          case 50: {
            DataResName = input.ReadString();
            break;
          }
          case 56: {
            NodeCol = input.ReadInt32();
            break;
          }
          case 64: {
            NodeRow = input.ReadInt32();
            break;
          }
          case 77: {
            // ReadFloat reads four little-endian bytes, the counterpart of WriteFloat in WriteTo.
            BornX = input.ReadFloat();
            break;
          }
          case 85: {
            BornY = input.ReadFloat();
            break;
          }
          case 88: {
            ViewHeightMin = input.ReadInt32();
            break;
          }
          case 96: {
            ViewHeightMax = input.ReadInt32();
            break;
          }
          case 109: {
            Scale = input.ReadFloat();
            break;
          }
          case 114: {
            Sound = input.ReadString();
            break;
          }
          case 120: {
            MapTp = input.ReadInt32();
            break;
          }
          // The bytes 0x82 0x01 written for MinmapRes decode to the tag value 130, so this case
          // matches the decoded tag, not the raw bytes.
          case 130: {
            MinmapRes = input.ReadString();
            break;
          }
          case 136: {
            VisistCondition = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  ///地图导表结果数据结构数组
  /// </summary>
  public sealed class CFG_Map_ARRAY : pb::IMessage<CFG_Map_ARRAY> {
    /// <summary>
    /// Parser for the list wrapper; it creates an empty CFG_Map_ARRAY to merge into.
    /// </summary>
    private static readonly pb::MessageParser<CFG_Map_ARRAY> _parser = new pb::MessageParser<CFG_Map_ARRAY>(() => new CFG_Map_ARRAY());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Map_ARRAY() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Map_ARRAY(CFG_Map_ARRAY other) : this() {
      // Clone gives the copy its own list, so adding or removing records on one does not change
      // the other.
      items_ = other.items_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CFG_Map_ARRAY> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::UFramework.CFGMapReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Map_ARRAY Clone() {
      return new CFG_Map_ARRAY(this);
    }

    /// <summary>Field number for the "items" field.</summary>
    public const int ItemsFieldNumber = 1;
    /// <summary>
    /// Codec for repeated field 1. Tag 10 is 1 &lt;&lt; 3 | 2; each record is written as a
    /// length-delimited CFG_Map and read back through CFG_Map.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::UFramework.CFG_Map> _repeated_items_codec
        = pb::FieldCodec.ForMessage(10, global::UFramework.CFG_Map.Parser);
    /// <summary>
    /// Readonly and exposed without a setter, so callers change the list in place. It starts empty
    /// rather than null.
    /// </summary>
    private readonly pbc::RepeatedField<global::UFramework.CFG_Map> items_ = new pbc::RepeatedField<global::UFramework.CFG_Map>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::UFramework.CFG_Map> Items {
      get { return items_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CFG_Map_ARRAY);
    }

    /// <summary>
    /// Uses the same null and reference checks as CFG_Map.Equals, then defers to the list
    /// comparison.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CFG_Map_ARRAY other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares the count and then the elements in order through
      // CFG_Map.Equals, so the same records in a different order are unequal.
      if(!items_.Equals(other.items_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Always folds in the list hash, even when the list is empty.
      hash ^= items_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // For each record the codec writes tag 10, the record's size and then its bytes; an empty
      // list writes nothing.
      items_.WriteTo(output, _repeated_items_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Sums the tag, length prefix and record size of every item.
      int size = 0;
      size += items_.CalculateSize(_repeated_items_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CFG_Map_ARRAY other) {
      if (other == null) {
        return;
      }
      // Appends the other list's records after the existing ones instead of replacing them, so
      // merging the same list twice duplicates every record.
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
            // Each tag-10 occurrence adds one record, so records spread through the input are
            // appended in the order read.
            items_.AddEntriesFrom(input, _repeated_items_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
