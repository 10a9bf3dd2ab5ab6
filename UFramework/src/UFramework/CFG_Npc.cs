/*
 * Holds one NPC configuration record as a protobuf message with eight scalar fields, which are
 * read, written, sized, merged, compared and hashed by field tag. Once the fields are set, Init
 * turns them into runtime data. It looks up NameId and TalkId in ConfigLoaderManager's language
 * config to set NpcName and fill TalkList, and it splits AccessLimit into NpcFunct. NpcName,
 * TalkList and NpcFunct are not protobuf fields, so serialization, Equals, GetHashCode and the
 * copy constructor all ignore them.
 */
using System;
using System.Collections.Generic;

using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace UFramework {
  public sealed class CFG_Npc : IMessage<CFG_Npc> {
    /// <summary>
    /// Parser builds each message from a fresh empty instance made by this factory, then fills it
    /// through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly MessageParser<CFG_Npc> _parser = new MessageParser<CFG_Npc>(() => new CFG_Npc());

    /// <summary>
    /// Stays null until Init runs with a non-zero NameId.
    /// </summary>
    public string NpcName;
    #region Constructors
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Npc() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Npc(CFG_Npc other) : this() {
      iD_ = other.iD_;
      nameId_ = other.nameId_;
      npcMapId_ = other.npcMapId_;
      talkId_ = other.talkId_;
      talkRes_ = other.talkRes_;
      rotation_ = other.rotation_;
      accessLimit_ = other.accessLimit_;
      visibleMode_ = other.visibleMode_;
    }

    /// <summary>
    /// Temp:对话实际内容  NPC名字
    /// </summary>
    public void Init()
    {
        // Init reads the protobuf fields, so it must run after they are set; a NameId of 0 leaves
        // NpcName unchanged.
        if (this.NameId!=0)
        {
            NpcName = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(this.NameId);
        }
        // Stays empty when TalkId is 0, which yields no Talk lines.
        string talk;
        if (this.TalkId!=0)
        {
            // The language text separates lines with "/|", which becomes '&' so that one Split can
            // cut it; an '&' already in the text also splits. For example, "1/;Hi/|2/;Bye" becomes
            // "1/;Hi&2/;Bye" and then two lines.
            talk = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(this.TalkId).Replace("/|","&");
        }
        else
        {
            talk = string.Empty;
        }
        // Empty text gives no lines rather than one empty line, because Talk would throw
        // FormatException parsing "" as its number.
        string[] talks = talk.Length == 0 ? new string[0] : talk.Split('&');
        for (int i = 0; i < talks.Length; i++)
        {
            // Each call appends and TalkList is never cleared, so calling Init twice doubles the
            // lines.
            TalkList.Add(new Talk(talks[i]));
        }
        // Both "0" and the empty string mean no access rule, which leaves NpcFunct at its
        // defaults.
        if (this.AccessLimit!="0" && this.AccessLimit.Length != 0)
        {
            // Expects at least three '|'-separated parts. For X|2|105, X goes to Access unchanged,
            // FunctionType is the enum value cast from 2 and NpcFunctionId is 105. Fewer parts
            // throw IndexOutOfRangeException, and non-numeric parts throw FormatException.
            string[] access = this.AccessLimit.Split('|');
            this.NpcFunct.AccessType = new Access(access[0]);
            this.NpcFunct.FunctionType = (eNpcFunctionType)int.Parse(access[1]);
            this.NpcFunct.NpcFunctionId = int.Parse(access[2]);
        }
    }
    public List<Talk> TalkList = new List<Talk>();
    /// <summary>
    /// Created up front so that Init can assign its members without a null check.
    /// </summary>
    public NpcFunction NpcFunct = new NpcFunction();
    /// <summary>
    /// One dialogue line, built from text of the form "&lt;NameType&gt;/;&lt;Msg&gt;".
    /// </summary>
    public class Talk
    {
        public int NameType;
        public string Msg;
        public Talk(string str) {
            // For "1/;Hello", the "/;" becomes '&', which gives "1" and "Hello", so NameType is 1
            // and Msg is "Hello". A Msg containing '&' or "/;" keeps only the part before it, and
            // text without "/;" throws IndexOutOfRangeException.
            string[] texts = str.Replace("/;", "&").Split('&');
            NameType = int.Parse(texts[0]);
            Msg = texts[1];
        }
    }

    /// <summary>
    /// Holds the parsed AccessLimit rule; its members keep their defaults when the rule is "0" or
    /// empty.
    /// </summary>
    public class NpcFunction
    {
        /// <summary>
        /// 触发点类型
        /// </summary>
        public Access AccessType;
        public eNpcFunctionType FunctionType;
        public int NpcFunctionId;
    }
    #endregion

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static MessageParser<CFG_Npc> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Uses the first message type of the descriptor built in CFGNpcReflection.
      get { return global::UFramework.CFGNpcReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Npc Clone() {
      return new CFG_Npc(this);
    }

    /// <summary>Field number for the "ID" field.</summary>
    public const int IDFieldNumber = 1;
    private int iD_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ID {
      get { return iD_; }
      set {
        iD_ = value;
      }
    }

    /// <summary>Field number for the "NameId" field.</summary>
    public const int NameIdFieldNumber = 2;
    private int nameId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NameId {
      get { return nameId_; }
      set {
        nameId_ = value;
      }
    }

    /// <summary>Field number for the "NpcMapId" field.</summary>
    public const int NpcMapIdFieldNumber = 3;
    private string npcMapId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string NpcMapId {
      get { return npcMapId_; }
      set {
        // String fields are kept non-null because WriteTo, CalculateSize, GetHashCode and
        // MergeFrom read their Length directly; CheckNotNull throws ArgumentNullException on null.
        npcMapId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "TalkId" field.</summary>
    public const int TalkIdFieldNumber = 4;
    private int talkId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TalkId {
      get { return talkId_; }
      set {
        talkId_ = value;
      }
    }

    /// <summary>Field number for the "TalkRes" field.</summary>
    public const int TalkResFieldNumber = 5;
    private string talkRes_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TalkRes {
      get { return talkRes_; }
      set {
        talkRes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Rotation" field.</summary>
    public const int RotationFieldNumber = 6;
    private int rotation_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Rotation {
      get { return rotation_; }
      set {
        rotation_ = value;
      }
    }

    /// <summary>Field number for the "AccessLimit" field.</summary>
    public const int AccessLimitFieldNumber = 7;
    private string accessLimit_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AccessLimit {
      get { return accessLimit_; }
      set {
        accessLimit_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "VisibleMode" field.</summary>
    public const int VisibleModeFieldNumber = 8;
    private int visibleMode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int VisibleMode {
      get { return visibleMode_; }
      set {
        visibleMode_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // Any argument that is not a CFG_Npc becomes null through as, so it compares unequal.
      return Equals(other as CFG_Npc);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CFG_Npc other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ID != other.ID) return false;
      if (NameId != other.NameId) return false;
      if (NpcMapId != other.NpcMapId) return false;
      if (TalkId != other.TalkId) return false;
      if (TalkRes != other.TalkRes) return false;
      if (Rotation != other.Rotation) return false;
      if (AccessLimit != other.AccessLimit) return false;
      if (VisibleMode != other.VisibleMode) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Fields at their default of 0 or empty are left out of the XOR, so equal messages still
      // hash alike, and a message with every field at default hashes to 1.
      if (ID != 0) hash ^= ID.GetHashCode();
      if (NameId != 0) hash ^= NameId.GetHashCode();
      if (NpcMapId.Length != 0) hash ^= NpcMapId.GetHashCode();
      if (TalkId != 0) hash ^= TalkId.GetHashCode();
      if (TalkRes.Length != 0) hash ^= TalkRes.GetHashCode();
      if (Rotation != 0) hash ^= Rotation.GetHashCode();
      if (AccessLimit.Length != 0) hash ^= AccessLimit.GetHashCode();
      if (VisibleMode != 0) hash ^= VisibleMode.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields at their default value are not written. Each tag is the field number shifted left
      // three bits plus the wire type: ID gives 1<<3|0 = 8 for a varint, and NpcMapId gives 3<<3|2
      // = 26 for a length-prefixed string.
      if (ID != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ID);
      }
      if (NameId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(NameId);
      }
      if (NpcMapId.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(NpcMapId);
      }
      if (TalkId != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(TalkId);
      }
      if (TalkRes.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(TalkRes);
      }
      if (Rotation != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Rotation);
      }
      if (AccessLimit.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(AccessLimit);
      }
      if (VisibleMode != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(VisibleMode);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ID != 0) {
        // Each tag fits in one byte because every field number is below 16, hence the 1 added to
        // each value's size.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ID);
      }
      if (NameId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NameId);
      }
      if (NpcMapId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(NpcMapId);
      }
      if (TalkId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TalkId);
      }
      if (TalkRes.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TalkRes);
      }
      if (Rotation != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Rotation);
      }
      if (AccessLimit.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AccessLimit);
      }
      if (VisibleMode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(VisibleMode);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CFG_Npc other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a field to 0 or an empty
      // string.
      if (other.ID != 0) {
        ID = other.ID;
      }
      if (other.NameId != 0) {
        NameId = other.NameId;
      }
      if (other.NpcMapId.Length != 0) {
        NpcMapId = other.NpcMapId;
      }
      if (other.TalkId != 0) {
        TalkId = other.TalkId;
      }
      if (other.TalkRes.Length != 0) {
        TalkRes = other.TalkRes;
      }
      if (other.Rotation != 0) {
        Rotation = other.Rotation;
      }
      if (other.AccessLimit.Length != 0) {
        AccessLimit = other.AccessLimit;
      }
      if (other.VisibleMode != 0) {
        VisibleMode = other.VisibleMode;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop; a field seen twice keeps its
      // last value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags of unknown fields, or of known fields with another wire type, are skipped
            // rather than rejected.
            input.SkipLastField();
            break;
          case 8: {
            ID = input.ReadInt32();
            break;
          }
          case 16: {
            NameId = input.ReadInt32();
            break;
          }
          case 26: {
            NpcMapId = input.ReadString();
            break;
          }
          case 32: {
            TalkId = input.ReadInt32();
            break;
          }
          case 42: {
            TalkRes = input.ReadString();
            break;
          }
          case 48: {
            Rotation = input.ReadInt32();
            break;
          }
          case 58: {
            AccessLimit = input.ReadString();
            break;
          }
          case 64: {
            VisibleMode = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
