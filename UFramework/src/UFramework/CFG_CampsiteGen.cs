/*
 * Defines the protobuf messages for a campsite level table. CFG_Campsite holds one row of int,
 * string and float fields plus two repeated lists of nested CostConfig and ResConfig entries, and
 * CFG_Campsite_ARRAY wraps a repeated list of rows. Each class follows the same protocol: WriteTo
 * emits only non-default fields with fixed tags, CalculateSize predicts that byte count,
 * MergeFrom(CodedInputStream) dispatches on each tag it reads, and MergeFrom(other) overlays
 * non-default values and appends lists. Descriptors are fetched by index from
 * CFGCampsiteReflection, and parsing goes through static MessageParser instances that create an
 * empty message and merge input into it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace UFramework {

  /// <summary>
  ///*** 大本营等级表 ***
  /// </summary>
  public sealed class CFG_Campsite : pb::IMessage<CFG_Campsite> {
    /// <summary>
    /// Shared parser whose factory supplies a fresh empty CFG_Campsite, which parsing then fills
    /// through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<CFG_Campsite> _parser = new pb::MessageParser<CFG_Campsite>(() => new CFG_Campsite());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CFG_Campsite> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 must match this message's position among the file's top-level message types;
      // CFG_Campsite_ARRAY uses index 1.
      get { return global::UFramework.CFGCampsiteReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Campsite() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Campsite(CFG_Campsite other) : this() {
      // Scalars and strings are assigned directly, since strings are immutable. The two repeated
      // fields get their own RepeatedField through Clone, so adding to or removing from the copy's
      // lists leaves the source's lists unchanged.
      lv_ = other.lv_;
      uIResName_ = other.uIResName_;
      mapResName_ = other.mapResName_;
      figtherNum_ = other.figtherNum_;
      warId_ = other.warId_;
      time_ = other.time_;
      upgradeCost_ = other.upgradeCost_.Clone();
      fireScale_ = other.fireScale_;
      saveScale_ = other.saveScale_;
      makeRes_ = other.makeRes_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Campsite Clone() {
      return new CFG_Campsite(this);
    }

    /// <summary>Field number for the "Lv" field.</summary>
    public const int LvFieldNumber = 1;
    private int lv_;
    /// <summary>
    /// *** 等级 ***
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Lv {
      get { return lv_; }
      set {
        lv_ = value;
      }
    }

    /// <summary>Field number for the "UIResName" field.</summary>
    public const int UIResNameFieldNumber = 2;
    /// <summary>
    /// Strings start as empty rather than null; the empty string is the unset default that WriteTo,
    /// CalculateSize, MergeFrom and GetHashCode test through Length.
    /// </summary>
    private string uIResName_ = "";
    /// <summary>
    /// *** UI预设名称 ***
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string UIResName {
      get { return uIResName_; }
      set {
        // Rejects null, so the rule that string fields are never null survives assignment and the
        // Length checks elsewhere cannot fail.
        uIResName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MapResName" field.</summary>
    public const int MapResNameFieldNumber = 3;
    private string mapResName_ = "";
    /// <summary>
    /// *** 地图预设名称 ***
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MapResName {
      get { return mapResName_; }
      set {
        mapResName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "FigtherNum" field.</summary>
    public const int FigtherNumFieldNumber = 4;
    private int figtherNum_;
    /// <summary>
    /// *** 造兵数量 ***
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FigtherNum {
      get { return figtherNum_; }
      set {
        figtherNum_ = value;
      }
    }

    /// <summary>Field number for the "WarId" field.</summary>
    public const int WarIdFieldNumber = 5;
    private int warId_;
    /// <summary>
    /// *** 兵种ID ***
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int WarId {
      get { return warId_; }
      set {
        warId_ = value;
      }
    }

    /// <summary>Field number for the "Time" field.</summary>
    public const int TimeFieldNumber = 6;
    private int time_;
    /// <summary>
    /// *** 用于升级的时间 ***
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Time {
      get { return time_; }
      set {
        time_ = value;
      }
    }

    /// <summary>Field number for the "UpgradeCost" field.</summary>
    public const int UpgradeCostFieldNumber = 7;
    /// <summary>
    /// 58 is the wire tag for field 7 with the length-delimited wire type, (7 &lt;&lt; 3) | 2 = 58.
    /// Each CostConfig entry is written as its own tagged, length-prefixed message.
    /// </summary>
    private static readonly pb::FieldCodec<global::UFramework.CFG_Campsite.Types.CostConfig> _repeated_upgradeCost_codec
        = pb::FieldCodec.ForMessage(58, global::UFramework.CFG_Campsite.Types.CostConfig.Parser);
    /// <summary>
    /// Read-only and exposed only through a getter, so callers can change the list contents but
    /// never replace the list; it starts empty and is never null.
    /// </summary>
    private readonly pbc::RepeatedField<global::UFramework.CFG_Campsite.Types.CostConfig> upgradeCost_ = new pbc::RepeatedField<global::UFramework.CFG_Campsite.Types.CostConfig>();
    /// <summary>
    /// *** 消耗公式或者费用 ***
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::UFramework.CFG_Campsite.Types.CostConfig> UpgradeCost {
      get { return upgradeCost_; }
    }

    /// <summary>Field number for the "FireScale" field.</summary>
    public const int FireScaleFieldNumber = 8;
    private float fireScale_;
    /// <summary>
    /// *** 火炬缩放 ***
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float FireScale {
      get { return fireScale_; }
      set {
        fireScale_ = value;
      }
    }

    /// <summary>Field number for the "SaveScale" field.</summary>
    public const int SaveScaleFieldNumber = 9;
    private float saveScale_;
    /// <summary>
    /// *** 占领范围大小 ***
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float SaveScale {
      get { return saveScale_; }
      set {
        saveScale_ = value;
      }
    }

    /// <summary>Field number for the "MakeRes" field.</summary>
    public const int MakeResFieldNumber = 10;
    /// <summary>
    /// 82 is (10 &lt;&lt; 3) | 2, the length-delimited tag for field 10, used both when writing and
    /// in the case 82 branch when reading.
    /// </summary>
    private static readonly pb::FieldCodec<global::UFramework.CFG_Campsite.Types.ResConfig> _repeated_makeRes_codec
        = pb::FieldCodec.ForMessage(82, global::UFramework.CFG_Campsite.Types.ResConfig.Parser);
    private readonly pbc::RepeatedField<global::UFramework.CFG_Campsite.Types.ResConfig> makeRes_ = new pbc::RepeatedField<global::UFramework.CFG_Campsite.Types.ResConfig>();
    /// <summary>
    /// *** 产生的资源信息 ***
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::UFramework.CFG_Campsite.Types.ResConfig> MakeRes {
      get { return makeRes_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast yields null for an object of any other type, and the typed overload treats
      // null as not equal.
      return Equals(other as CFG_Campsite);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CFG_Campsite other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Identity short-circuit. After it, every field is compared in declaration order and the
      // method returns false at the first difference.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Lv != other.Lv) return false;
      if (UIResName != other.UIResName) return false;
      if (MapResName != other.MapResName) return false;
      if (FigtherNum != other.FigtherNum) return false;
      if (WarId != other.WarId) return false;
      if (Time != other.Time) return false;
      // RepeatedField equality compares the counts and then the elements in order, so the same
      // entries in a different order are not equal.
      if(!upgradeCost_.Equals(other.upgradeCost_)) return false;
      if (FireScale != other.FireScale) return false;
      if (SaveScale != other.SaveScale) return false;
      if(!makeRes_.Equals(other.makeRes_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default scalar or string, so a message with
      // every field at its default and both lists empty gives 1 ^ each list's hash. For example,
      // with only Lv = 3 set the scalar part is 1 ^ 3 = 2, since an int hashes to its own value.
      int hash = 1;
      if (Lv != 0) hash ^= Lv.GetHashCode();
      if (UIResName.Length != 0) hash ^= UIResName.GetHashCode();
      if (MapResName.Length != 0) hash ^= MapResName.GetHashCode();
      if (FigtherNum != 0) hash ^= FigtherNum.GetHashCode();
      if (WarId != 0) hash ^= WarId.GetHashCode();
      if (Time != 0) hash ^= Time.GetHashCode();
      // The list hashes are always mixed in, even when the lists are empty.
      hash ^= upgradeCost_.GetHashCode();
      if (FireScale != 0F) hash ^= FireScale.GetHashCode();
      if (SaveScale != 0F) hash ^= SaveScale.GetHashCode();
      hash ^= makeRes_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces a JSON-style diagnostic string driven by the message descriptor.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes the fields in ascending field-number order and skips any scalar or string equal to
    /// its default, so a default message with empty lists writes zero bytes. Each tag is (field
    /// number &lt;&lt; 3) | wire type: 8 is field 1 varint, 18 is field 2 length-delimited, and 48
    /// is field 6 varint.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Lv != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Lv);
      }
      if (UIResName.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(UIResName);
      }
      if (MapResName.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(MapResName);
      }
      if (FigtherNum != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(FigtherNum);
      }
      if (WarId != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(WarId);
      }
      if (Time != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Time);
      }
      // Writes one entry tagged 58 per element; an empty list writes nothing.
      upgradeCost_.WriteTo(output, _repeated_upgradeCost_codec);
      if (FireScale != 0F) {
        // Floats use the fixed 32-bit wire type, 69 = (8 << 3) | 5, followed by exactly four
        // bytes. SaveScale uses 77 = (9 << 3) | 5 in the same way.
        output.WriteRawTag(69);
        output.WriteFloat(FireScale);
      }
      if (SaveScale != 0F) {
        output.WriteRawTag(77);
        output.WriteFloat(SaveScale);
      }
      makeRes_.WriteTo(output, _repeated_makeRes_codec);
    }

    /// <summary>
    /// Must mirror the conditions in WriteTo exactly, because the result is used for buffer sizes
    /// and length prefixes. Each present int costs one tag byte plus its varint: Lv = 3 adds 1 + 1
    /// = 2 bytes, Lv = 300 adds 1 + 2 = 3, and a negative int32 takes a 10-byte varint.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Lv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Lv);
      }
      if (UIResName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UIResName);
      }
      if (MapResName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MapResName);
      }
      if (FigtherNum != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(FigtherNum);
      }
      if (WarId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(WarId);
      }
      if (Time != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Time);
      }
      size += upgradeCost_.CalculateSize(_repeated_upgradeCost_codec);
      if (FireScale != 0F) {
        // One tag byte plus a fixed four-byte float, whatever the value.
        size += 1 + 4;
      }
      if (SaveScale != 0F) {
        size += 1 + 4;
      }
      size += makeRes_.CalculateSize(_repeated_makeRes_codec);
      return size;
    }

    /// <summary>
    /// Overlays another message. A scalar or string is copied only when it is non-default in other,
    /// so a zero or empty value there never clears a value here. Both lists are appended rather
    /// than replaced, and a null argument leaves this message unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CFG_Campsite other) {
      if (other == null) {
        return;
      }
      if (other.Lv != 0) {
        // Assignment goes through the property, so string values still pass the null check in the
        // setter.
        Lv = other.Lv;
      }
      if (other.UIResName.Length != 0) {
        UIResName = other.UIResName;
      }
      if (other.MapResName.Length != 0) {
        MapResName = other.MapResName;
      }
      if (other.FigtherNum != 0) {
        FigtherNum = other.FigtherNum;
      }
      if (other.WarId != 0) {
        WarId = other.WarId;
      }
      if (other.Time != 0) {
        Time = other.Time;
      }
      // Appends other's entries after the existing ones; for example, two CostConfig entries here
      // and one there give three, in that order.
      upgradeCost_.Add(other.upgradeCost_);
      if (other.FireScale != 0F) {
        FireScale = other.FireScale;
      }
      if (other.SaveScale != 0F) {
        SaveScale = other.SaveScale;
      }
      makeRes_.Add(other.makeRes_);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of the input and assigns each known field. If
    /// a scalar field number appears more than once, the last value wins, while the repeated-field
    /// tags append entries.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // A tag not listed here is skipped with its data, so values for unknown field numbers
            // are discarded rather than kept.
            input.SkipLastField();
            break;
          case 8: {
            Lv = input.ReadInt32();
            break;
          }
          case 18: {
            UIResName = input.ReadString();
            break;
          }
          case 26: {
            MapResName = input.ReadString();
            break;
          }
          case 32: {
            FigtherNum = input.ReadInt32();
            break;
          }
          case 40: {
            WarId = input.ReadInt32();
            break;
          }
          case 48: {
            Time = input.ReadInt32();
            break;
          }
          case 58: {
            // Each occurrence of tag 58 adds one parsed CostConfig, so entries accumulate across
            // the whole stream on top of any already present.
            upgradeCost_.AddEntriesFrom(input, _repeated_upgradeCost_codec);
            break;
          }
          case 69: {
            // The float is read as four fixed bytes, matching the 69 tag written by WriteTo.
            FireScale = input.ReadFloat();
            break;
          }
          case 77: {
            SaveScale = input.ReadFloat();
            break;
          }
          case 82: {
            // Each tag 82 appends one parsed ResConfig.
            makeRes_.AddEntriesFrom(input, _repeated_makeRes_codec);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the CFG_Campsite message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      ///*** 上级大本营需要的资源信息 ***
      /// </summary>
      public sealed class CostConfig : pb::IMessage<CostConfig> {
        /// <summary>
        /// Parser used by the upgradeCost codec to read each CostConfig list element.
        /// </summary>
        private static readonly pb::MessageParser<CostConfig> _parser = new pb::MessageParser<CostConfig>(() => new CostConfig());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<CostConfig> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Nested index 0 ties this class to the first nested type of CFG_Campsite; ResConfig
          // uses index 1.
          get { return global::UFramework.CFG_Campsite.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public CostConfig() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public CostConfig(CostConfig other) : this() {
          // All three fields are ints, so the copy is a plain field-by-field assignment.
          ct_ = other.ct_;
          tid_ = other.tid_;
          cv_ = other.cv_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public CostConfig Clone() {
          return new CostConfig(this);
        }

        /// <summary>Field number for the "Ct" field.</summary>
        public const int CtFieldNumber = 1;
        private int ct_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Ct {
          get { return ct_; }
          set {
            ct_ = value;
          }
        }

        /// <summary>Field number for the "Tid" field.</summary>
        public const int TidFieldNumber = 2;
        private int tid_;
        /// <summary>
        /// *** 具体资源ID，或者道具ID ***
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Tid {
          get { return tid_; }
          set {
            tid_ = value;
          }
        }

        /// <summary>Field number for the "Cv" field.</summary>
        public const int CvFieldNumber = 3;
        private int cv_;
        /// <summary>
        /// *** 值 ***
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Cv {
          get { return cv_; }
          set {
            cv_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as CostConfig);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(CostConfig other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Ct != other.Ct) return false;
          if (Tid != other.Tid) return false;
          if (Cv != other.Cv) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Same scheme as the outer message, starting at 1 and XORing each non-zero field. Ct =
          // 1, Tid = 2 and Cv = 0 hash to 1 ^ 1 ^ 2 = 2.
          int hash = 1;
          if (Ct != 0) hash ^= Ct.GetHashCode();
          if (Tid != 0) hash ^= Tid.GetHashCode();
          if (Cv != 0) hash ^= Cv.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // Tags 8, 16 and 24 are fields 1, 2 and 3 with the varint wire type; zero values are
          // left out entirely.
          if (Ct != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Ct);
          }
          if (Tid != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Tid);
          }
          if (Cv != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Cv);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          // Each non-zero field costs one tag byte plus its varint length. Ct = 1, Tid = 1000 and
          // Cv = 0 give (1 + 1) + (1 + 2) = 5 bytes, because 1000 needs two varint bytes.
          if (Ct != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Ct);
          }
          if (Tid != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Tid);
          }
          if (Cv != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cv);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(CostConfig other) {
          if (other == null) {
            return;
          }
          // Zero in other counts as unset, so it never overwrites a value here.
          if (other.Ct != 0) {
            Ct = other.Ct;
          }
          if (other.Tid != 0) {
            Tid = other.Tid;
          }
          if (other.Cv != 0) {
            Cv = other.Cv;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Loops until ReadTag returns 0, which ends this entry when its length-prefixed bytes
          // are used up.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                // Tags other than 8, 16 and 24 are skipped, and their data is dropped.
                input.SkipLastField();
                break;
              case 8: {
                Ct = input.ReadInt32();
                break;
              }
              case 16: {
                Tid = input.ReadInt32();
                break;
              }
              case 24: {
                Cv = input.ReadInt32();
                break;
              }
            }
          }
        }
      }

      /// <summary>
      ///*** 玩家产生自身资源的信息 ***
      /// </summary>
      public sealed class ResConfig : pb::IMessage<ResConfig> {
        /// <summary>
        /// Parser used by the makeRes codec; ResConfig has the same three int fields and tags as
        /// CostConfig but is a separate type with its own descriptor.
        /// </summary>
        private static readonly pb::MessageParser<ResConfig> _parser = new pb::MessageParser<ResConfig>(() => new ResConfig());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<ResConfig> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Index 1 selects the second nested type declared in CFG_Campsite.
          get { return global::UFramework.CFG_Campsite.Descriptor.NestedTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ResConfig() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ResConfig(ResConfig other) : this() {
          // Plain int copies; a clone shares no state with its source.
          ct_ = other.ct_;
          tid_ = other.tid_;
          cv_ = other.cv_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ResConfig Clone() {
          return new ResConfig(this);
        }

        /// <summary>Field number for the "Ct" field.</summary>
        public const int CtFieldNumber = 1;
        private int ct_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Ct {
          get { return ct_; }
          set {
            ct_ = value;
          }
        }

        /// <summary>Field number for the "Tid" field.</summary>
        public const int TidFieldNumber = 2;
        private int tid_;
        /// <summary>
        /// *** 具体资源ID，或者道具ID ***
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Tid {
          get { return tid_; }
          set {
            tid_ = value;
          }
        }

        /// <summary>Field number for the "Cv" field.</summary>
        public const int CvFieldNumber = 3;
        private int cv_;
        /// <summary>
        /// *** 值 ***
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Cv {
          get { return cv_; }
          set {
            cv_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as ResConfig);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(ResConfig other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Ct != other.Ct) return false;
          if (Tid != other.Tid) return false;
          if (Cv != other.Cv) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Starts at 1 and XORs each non-zero field, so an all-zero entry hashes to 1, matching
          // Equals, where zero and unset are the same.
          int hash = 1;
          if (Ct != 0) hash ^= Ct.GetHashCode();
          if (Tid != 0) hash ^= Tid.GetHashCode();
          if (Cv != 0) hash ^= Cv.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // Writes only non-zero fields under tags 8, 16 and 24, in field order, so the output
          // length matches CalculateSize.
          if (Ct != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Ct);
          }
          if (Tid != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Tid);
          }
          if (Cv != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(Cv);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          // One tag byte plus the varint length per non-zero field; an all-zero entry has size 0.
          if (Ct != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Ct);
          }
          if (Tid != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Tid);
          }
          if (Cv != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Cv);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(ResConfig other) {
          if (other == null) {
            return;
          }
          // Only non-zero values in other overwrite fields here; a null other is ignored.
          if (other.Ct != 0) {
            Ct = other.Ct;
          }
          if (other.Tid != 0) {
            Tid = other.Tid;
          }
          if (other.Cv != 0) {
            Cv = other.Cv;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Reads until ReadTag returns 0 at the end of this entry's bytes, skipping any tag other
          // than 8, 16 or 24.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 8: {
                Ct = input.ReadInt32();
                break;
              }
              case 16: {
                Tid = input.ReadInt32();
                break;
              }
              case 24: {
                Cv = input.ReadInt32();
                break;
              }
            }
          }
        }
      }

    }
    #endregion

  }

  /// <summary>
  /// CFG_Campsite 数组
  /// </summary>
  public sealed class CFG_Campsite_ARRAY : pb::IMessage<CFG_Campsite_ARRAY> {
    /// <summary>
    /// Parser that creates an empty table and fills it with rows, one per tag 10 read.
    /// </summary>
    private static readonly pb::MessageParser<CFG_Campsite_ARRAY> _parser = new pb::MessageParser<CFG_Campsite_ARRAY>(() => new CFG_Campsite_ARRAY());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CFG_Campsite_ARRAY> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 selects the second top-level message in the descriptor, after CFG_Campsite.
      get { return global::UFramework.CFGCampsiteReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Campsite_ARRAY() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Campsite_ARRAY(CFG_Campsite_ARRAY other) : this() {
      // The row list is cloned, so the copy owns its own list and adding rows to it leaves the
      // source unchanged.
      items_ = other.items_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Campsite_ARRAY Clone() {
      return new CFG_Campsite_ARRAY(this);
    }

    /// <summary>Field number for the "Items" field.</summary>
    public const int ItemsFieldNumber = 1;
    /// <summary>
    /// Tag 10 is (1 &lt;&lt; 3) | 2, so each CFG_Campsite row is written as a length-prefixed
    /// message under field 1.
    /// </summary>
    private static readonly pb::FieldCodec<global::UFramework.CFG_Campsite> _repeated_items_codec
        = pb::FieldCodec.ForMessage(10, global::UFramework.CFG_Campsite.Parser);
    private readonly pbc::RepeatedField<global::UFramework.CFG_Campsite> items_ = new pbc::RepeatedField<global::UFramework.CFG_Campsite>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::UFramework.CFG_Campsite> Items {
      get { return items_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CFG_Campsite_ARRAY);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CFG_Campsite_ARRAY other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Rows are compared in order with CFG_Campsite.Equals, so the same rows in a different order
      // are not equal.
      if(!items_.Equals(other.items_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Only the list contributes, so an empty table hashes to 1 ^ the empty list's hash.
      hash ^= items_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes each row with tag 10 followed by its length and bytes; an empty table writes
      // nothing.
      items_.WriteTo(output, _repeated_items_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // The list's size covers each row's tag byte, length prefix and CalculateSize result.
      size += items_.CalculateSize(_repeated_items_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CFG_Campsite_ARRAY other) {
      if (other == null) {
        return;
      }
      // Appends other's rows after the existing ones; rows with equal content are not combined, so
      // duplicates remain.
      items_.Add(other.items_);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Each tag 10 read appends one row parsed from its length-delimited bytes; any other tag is
      // skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            items_.AddEntriesFrom(input, _repeated_items_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
