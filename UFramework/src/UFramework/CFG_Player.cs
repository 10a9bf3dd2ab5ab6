/*
 * Defines a protocol buffers message for one player config row, together with the code that
 * copies, compares, hashes, sizes, writes and parses it. Scalar and string fields follow proto3
 * rules: a field equal to its default (0, 0F or an empty string) is not written, sized or merged,
 * and hashing skips it. MasterLevel is a repeated int field written packed. WriteTo and
 * CalculateSize must agree field by field, and MergeFrom(CodedInputStream) must accept each tag
 * WriteTo emits. m_playerHeadRes is an extra list that sits outside the message.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace UFramework {

  #region Messages
  /// <summary>
  /// Implements IMessage&lt;CFG_Player&gt;, so the Google.Protobuf runtime works with it through
  /// Parser, WriteTo, CalculateSize and the two MergeFrom overloads.
  /// </summary>
  public sealed class CFG_Player : pb::IMessage<CFG_Player> {
    /// <summary>
    /// The factory gives each parse a fresh, all-default instance, which MergeFrom then fills from
    /// the input.
    /// </summary>
    private static readonly pb::MessageParser<CFG_Player> _parser = new pb::MessageParser<CFG_Player>(() => new CFG_Player());

    /// <summary>Field number for the "ID" field.</summary>
    public const int IDFieldNumber = 1;
    /// <summary>
    /// Field 1 is a varint, so its wire tag is 1 &lt;&lt; 3 | 0 = 8, the value WriteTo emits and
    /// MergeFrom matches.
    /// </summary>
    private int iD_;

    /// <summary>Field number for the "job" field.</summary>
    public const int JobFieldNumber = 2;
    private int job_;

    /// <summary>Field number for the "Sex" field.</summary>
    public const int SexFieldNumber = 3;
    private int sex_;

    /// <summary>Field number for the "ResNameInMap" field.</summary>
    public const int ResNameInMapFieldNumber = 4;
    /// <summary>
    /// Strings start as "" rather than null, so the Length checks in WriteTo, CalculateSize,
    /// MergeFrom and GetHashCode never meet null; the property setters keep it that way.
    /// </summary>
    private string resNameInMap_ = "";

    /// <summary>Field number for the "HeadIconRes" field.</summary>
    public const int HeadIconResFieldNumber = 5;
    private string headIconRes_ = "";

    /// <summary>
    /// Not a protobuf field: it is not written, parsed, copied by the copy constructor, compared or
    /// hashed. CFG_Player_Loader fills it by splitting HeadIconRes on commas, and a Clone starts
    /// with it empty.
    /// </summary>
    public scg::List<string> m_playerHeadRes = new scg::List<string>();

    /// <summary>Field number for the "PhyInterval" field.</summary>
    public const int PhyIntervalFieldNumber = 6;
    private int phyInterval_;

    /// <summary>Field number for the "MaxPhy" field.</summary>
    public const int MaxPhyFieldNumber = 7;
    private int maxPhy_;

    /// <summary>Field number for the "MoveSpeedCity" field.</summary>
    public const int MoveSpeedCityFieldNumber = 8;
    /// <summary>
    /// Floats use wire type 5 (fixed 32 bits), so field 8 gets tag 8 &lt;&lt; 3 | 5 = 69 and always
    /// takes 4 bytes after its tag.
    /// </summary>
    private float moveSpeedCity_;

    /// <summary>Field number for the "MoveSpeedWorld" field.</summary>
    public const int MoveSpeedWorldFieldNumber = 9;
    private float moveSpeedWorld_;

    /// <summary>Field number for the "PlayerGeneralID" field.</summary>
    public const int PlayerGeneralIDFieldNumber = 10;
    private int playerGeneralID_;

    /// <summary>Field number for the "OwnedGenerals" field.</summary>
    public const int OwnedGeneralsFieldNumber = 11;
    private string ownedGenerals_ = "";

    /// <summary>Field number for the "MapId" field.</summary>
    public const int MapIdFieldNumber = 12;
    private int mapId_;

    /// <summary>Field number for the "PosX" field.</summary>
    public const int PosXFieldNumber = 13;
    private float posX_;

    /// <summary>Field number for the "PosY" field.</summary>
    public const int PosYFieldNumber = 14;
    private float posY_;

    /// <summary>Field number for the "ItemIds" field.</summary>
    public const int ItemIdsFieldNumber = 15;
    private string itemIds_ = "";

    /// <summary>Field number for the "MasterLevel" field.</summary>
    public const int MasterLevelFieldNumber = 16;
    /// <summary>
    /// The codec tag 130 is 16 &lt;&lt; 3 | 2, the length-delimited form, so WriteTo emits
    /// MasterLevel packed: one tag, one length, then every value as a varint.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_masterLevel_codec
        = pb::FieldCodec.ForInt32(130);
    /// <summary>
    /// Readonly and exposed only through a getter, so callers change its contents in place; the
    /// copy constructor is the one place that assigns a different list.
    /// </summary>
    private readonly pbc::RepeatedField<int> masterLevel_ = new pbc::RepeatedField<int>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Player() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Player(CFG_Player other) : this() {
      iD_ = other.iD_;
      job_ = other.job_;
      sex_ = other.sex_;
      resNameInMap_ = other.resNameInMap_;
      headIconRes_ = other.headIconRes_;
      phyInterval_ = other.phyInterval_;
      maxPhy_ = other.maxPhy_;
      moveSpeedCity_ = other.moveSpeedCity_;
      moveSpeedWorld_ = other.moveSpeedWorld_;
      playerGeneralID_ = other.playerGeneralID_;
      ownedGenerals_ = other.ownedGenerals_;
      mapId_ = other.mapId_;
      posX_ = other.posX_;
      posY_ = other.posY_;
      itemIds_ = other.itemIds_;
      // Cloning the repeated field gives the copy its own list, so adding to one message's
      // MasterLevel does not change the other.
      masterLevel_ = other.masterLevel_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CFG_Player> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Resolves to the first message type declared in the descriptor held by CFGPlayerReflection;
      // that index must match the position of CFG_Player in that file.
      get { return global::UFramework.CFGPlayerReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Player Clone() {
      return new CFG_Player(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ID {
      get { return iD_; }
      set {
        iD_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Job {
      get { return job_; }
      set {
        job_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Sex {
      get { return sex_; }
      set {
        sex_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ResNameInMap {
      get { return resNameInMap_; }
      set {
        // ProtoPreconditions.CheckNotNull throws ArgumentNullException for null, so a string field
        // can be cleared only by assigning "".
        resNameInMap_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string HeadIconRes {
      get { return headIconRes_; }
      set {
        headIconRes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PhyInterval {
      get { return phyInterval_; }
      set {
        phyInterval_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxPhy {
      get { return maxPhy_; }
      set {
        maxPhy_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float MoveSpeedCity {
      get { return moveSpeedCity_; }
      set {
        moveSpeedCity_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float MoveSpeedWorld {
      get { return moveSpeedWorld_; }
      set {
        moveSpeedWorld_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PlayerGeneralID {
      get { return playerGeneralID_; }
      set {
        playerGeneralID_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OwnedGenerals {
      get { return ownedGenerals_; }
      set {
        ownedGenerals_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MapId {
      get { return mapId_; }
      set {
        mapId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float PosX {
      get { return posX_; }
      set {
        posX_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float PosY {
      get { return posY_; }
      set {
        posY_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ItemIds {
      get { return itemIds_; }
      set {
        itemIds_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> MasterLevel {
      get { return masterLevel_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns a non-CFG_Player argument into null, which the typed overload answers
      // with false.
      return Equals(other as CFG_Player);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CFG_Player other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared one by one in field-number order, and the first difference returns
      // false.
      if (ID != other.ID) return false;
      if (Job != other.Job) return false;
      if (Sex != other.Sex) return false;
      if (ResNameInMap != other.ResNameInMap) return false;
      if (HeadIconRes != other.HeadIconRes) return false;
      if (PhyInterval != other.PhyInterval) return false;
      if (MaxPhy != other.MaxPhy) return false;
      if (MoveSpeedCity != other.MoveSpeedCity) return false;
      if (MoveSpeedWorld != other.MoveSpeedWorld) return false;
      if (PlayerGeneralID != other.PlayerGeneralID) return false;
      if (OwnedGenerals != other.OwnedGenerals) return false;
      if (MapId != other.MapId) return false;
      if (PosX != other.PosX) return false;
      if (PosY != other.PosY) return false;
      if (ItemIds != other.ItemIds) return false;
      // RepeatedField equality compares count and each element in order, so [1,2] and [2,1]
      // differ.
      if(!masterLevel_.Equals(other.masterLevel_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each non-default field's hash; an int's hash is its own value, so
      // a message with only ID = 5 hashes to 1 ^ 5 ^ MasterLevel's hash.
      int hash = 1;
      if (ID != 0) hash ^= ID.GetHashCode();
      if (Job != 0) hash ^= Job.GetHashCode();
      if (Sex != 0) hash ^= Sex.GetHashCode();
      if (ResNameInMap.Length != 0) hash ^= ResNameInMap.GetHashCode();
      if (HeadIconRes.Length != 0) hash ^= HeadIconRes.GetHashCode();
      if (PhyInterval != 0) hash ^= PhyInterval.GetHashCode();
      if (MaxPhy != 0) hash ^= MaxPhy.GetHashCode();
      if (MoveSpeedCity != 0F) hash ^= MoveSpeedCity.GetHashCode();
      if (MoveSpeedWorld != 0F) hash ^= MoveSpeedWorld.GetHashCode();
      if (PlayerGeneralID != 0) hash ^= PlayerGeneralID.GetHashCode();
      if (OwnedGenerals.Length != 0) hash ^= OwnedGenerals.GetHashCode();
      if (MapId != 0) hash ^= MapId.GetHashCode();
      if (PosX != 0F) hash ^= PosX.GetHashCode();
      if (PosY != 0F) hash ^= PosY.GetHashCode();
      if (ItemIds.Length != 0) hash ^= ItemIds.GetHashCode();
      // The repeated field is always mixed in, even when it is empty.
      hash ^= masterLevel_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON via JsonFormatter.ToDiagnosticString for display in logs and
      // debuggers.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ID != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ID);
      }
      if (Job != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Job);
      }
      if (Sex != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Sex);
      }
      if (ResNameInMap.Length != 0) {
        // 34 is 4 << 3 | 2; WriteString then emits the UTF-8 byte length as a varint, followed by
        // the bytes.
        output.WriteRawTag(34);
        output.WriteString(ResNameInMap);
      }
      if (HeadIconRes.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(HeadIconRes);
      }
      if (PhyInterval != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(PhyInterval);
      }
      if (MaxPhy != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(MaxPhy);
      }
      if (MoveSpeedCity != 0F) {
        // 69 marks field 8 as fixed32; WriteFloat emits the four little-endian bytes of the float.
        output.WriteRawTag(69);
        output.WriteFloat(MoveSpeedCity);
      }
      if (MoveSpeedWorld != 0F) {
        output.WriteRawTag(77);
        output.WriteFloat(MoveSpeedWorld);
      }
      if (PlayerGeneralID != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(PlayerGeneralID);
      }
      if (OwnedGenerals.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(OwnedGenerals);
      }
      if (MapId != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(MapId);
      }
      if (PosX != 0F) {
        output.WriteRawTag(109);
        output.WriteFloat(PosX);
      }
      if (PosY != 0F) {
        output.WriteRawTag(117);
        output.WriteFloat(PosY);
      }
      if (ItemIds.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(ItemIds);
      }
      masterLevel_.WriteTo(output, _repeated_masterLevel_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ID != 0) {
        // ComputeInt32Size counts varint bytes: ID = 300 needs 2, giving 3 with the tag, while any
        // negative value is sign-extended to 64 bits and takes 10.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ID);
      }
      if (Job != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Job);
      }
      if (Sex != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Sex);
      }
      if (ResNameInMap.Length != 0) {
        // ComputeStringSize covers the length prefix and the UTF-8 bytes, so "abc" counts 1 + 3 =
        // 4, plus 1 for the tag.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ResNameInMap);
      }
      if (HeadIconRes.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(HeadIconRes);
      }
      if (PhyInterval != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PhyInterval);
      }
      if (MaxPhy != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxPhy);
      }
      if (MoveSpeedCity != 0F) {
        // A float always takes 4 bytes on the wire, whatever its value.
        size += 1 + 4;
      }
      if (MoveSpeedWorld != 0F) {
        size += 1 + 4;
      }
      if (PlayerGeneralID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PlayerGeneralID);
      }
      if (OwnedGenerals.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OwnedGenerals);
      }
      if (MapId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MapId);
      }
      if (PosX != 0F) {
        size += 1 + 4;
      }
      if (PosY != 0F) {
        size += 1 + 4;
      }
      if (ItemIds.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ItemIds);
      }
      // The codec's size includes the two-byte tag 130 and the length prefix, and adds nothing for
      // an empty list.
      size += masterLevel_.CalculateSize(_repeated_masterLevel_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CFG_Player other) {
      if (other == null) {
        return;
      }
      if (other.ID != 0) {
        ID = other.ID;
      }
      if (other.Job != 0) {
        Job = other.Job;
      }
      if (other.Sex != 0) {
        Sex = other.Sex;
      }
      if (other.ResNameInMap.Length != 0) {
        ResNameInMap = other.ResNameInMap;
      }
      if (other.HeadIconRes.Length != 0) {
        HeadIconRes = other.HeadIconRes;
      }
      if (other.PhyInterval != 0) {
        PhyInterval = other.PhyInterval;
      }
      if (other.MaxPhy != 0) {
        MaxPhy = other.MaxPhy;
      }
      if (other.MoveSpeedCity != 0F) {
        MoveSpeedCity = other.MoveSpeedCity;
      }
      if (other.MoveSpeedWorld != 0F) {
        MoveSpeedWorld = other.MoveSpeedWorld;
      }
      if (other.PlayerGeneralID != 0) {
        PlayerGeneralID = other.PlayerGeneralID;
      }
      if (other.OwnedGenerals.Length != 0) {
        OwnedGenerals = other.OwnedGenerals;
      }
      if (other.MapId != 0) {
        MapId = other.MapId;
      }
      if (other.PosX != 0F) {
        PosX = other.PosX;
      }
      if (other.PosY != 0F) {
        PosY = other.PosY;
      }
      if (other.ItemIds.Length != 0) {
        ItemIds = other.ItemIds;
      }
      // Repeated values are appended, not replaced: [1] merged with [2, 3] becomes [1, 2, 3].
      masterLevel_.Add(other.masterLevel_);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // SkipLastField uses the wire type in the last tag to step over the unknown value.
            input.SkipLastField();
            break;
          case 8: {
            ID = input.ReadInt32();
            break;
          }
          case 16: {
            Job = input.ReadInt32();
            break;
          }
          case 24: {
            Sex = input.ReadInt32();
            break;
          }
          case 34: {
            // Parsed strings go through the property setter, so they get the same null check as
            // values assigned in code.
            ResNameInMap = input.ReadString();
            break;
          }
          case 42: {
            HeadIconRes = input.ReadString();
            break;
          }
          case 48: {
            PhyInterval = input.ReadInt32();
            break;
          }
          case 56: {
            MaxPhy = input.ReadInt32();
            break;
          }
          case 69: {
            // 69 is the fixed32 tag for field 8; a float sent with any other wire type reaches the
            // default branch and is skipped.
            MoveSpeedCity = input.ReadFloat();
            break;
          }
          case 77: {
            MoveSpeedWorld = input.ReadFloat();
            break;
          }
          case 80: {
            PlayerGeneralID = input.ReadInt32();
            break;
          }
          case 90: {
            OwnedGenerals = input.ReadString();
            break;
          }
          case 96: {
            MapId = input.ReadInt32();
            break;
          }
          case 109: {
            PosX = input.ReadFloat();
            break;
          }
          case 117: {
            PosY = input.ReadFloat();
            break;
          }
          case 122: {
            ItemIds = input.ReadString();
            break;
          }
          // 130 carries a packed block and 128 a single unpacked varint; AddEntriesFrom reads
          // either form by its tag, so both encodings parse into the same list.
          case 130:
          case 128: {
            masterLevel_.AddEntriesFrom(input, _repeated_masterLevel_codec);
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
