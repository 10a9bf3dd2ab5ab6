/*
 * Holds one buff record as a protobuf message: three integers (ID, BuffType, ContinueRound), a
 * list of nested BuffEffect messages and two resource-name strings, with BuffEffect carrying four
 * integers of its own. Both classes parse through MergeFrom(CodedInputStream), serialize through
 * WriteTo and report their encoded length through CalculateSize. The outer class hands its list to
 * RepeatedField with a static codec built on BuffEffect.Parser, so reading and writing recurse
 * into the nested type. Zero integers and empty strings count as unset: they are left off the
 * wire, left out of hashes and never overwrite a value during a merge.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace UFramework {
  public sealed class CFG_Buff : pb::IMessage<CFG_Buff> {
    /// <summary>
    /// Shared by all callers; its factory makes an empty CFG_Buff, which the parser then fills by
    /// reading the input into it.
    /// </summary>
    private static readonly pb::MessageParser<CFG_Buff> _parser = new pb::MessageParser<CFG_Buff>(() => new CFG_Buff());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Buff() {
    }

    /// <summary>
    /// Integers and immutable strings are copied directly, and the effects list is replaced with
    /// RepeatedField.Clone, so adding to or removing from the copy's list leaves the source's list
    /// unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Buff(CFG_Buff other) : this() {
      iD_ = other.iD_;
      buffType_ = other.buffType_;
      continueRound_ = other.continueRound_;
      buffEffects_ = other.buffEffects_.Clone();
      buffIconRes_ = other.buffIconRes_;
      buffIconResInUI_ = other.buffIconResInUI_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CFG_Buff> Parser { get { return _parser; } }
    /// <summary>
    /// Resolves the schema by position, taking entry 0 of the file descriptor's message types;
    /// CFG_Buff_ARRAY reads entry 1, so each index has to match that type's position in the list.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::UFramework.CFGBuffReflection.Descriptor.MessageTypes[0]; }
    }

    /// <summary>
    /// Explicit interface member, so code that holds only an IMessage reaches the same static
    /// descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Buff Clone() {
      return new CFG_Buff(this);
    }

    /// <summary>Field number for the "ID" field.</summary>
    public const int IDFieldNumber = 1;
    /// <summary>
    /// A value of 0 is the default and is not written, so after a round trip an explicit ID of 0
    /// cannot be told apart from one that was never set.
    /// </summary>
    private int iD_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ID {
      get { return iD_; }
      set {
        iD_ = value;
      }
    }

    /// <summary>Field number for the "BuffType" field.</summary>
    public const int BuffTypeFieldNumber = 2;
    private int buffType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BuffType {
      get { return buffType_; }
      set {
        buffType_ = value;
      }
    }

    /// <summary>Field number for the "ContinueRound" field.</summary>
    public const int ContinueRoundFieldNumber = 3;
    private int continueRound_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ContinueRound {
      get { return continueRound_; }
      set {
        continueRound_ = value;
      }
    }

    /// <summary>Field number for the "BuffEffects" field.</summary>
    public const int BuffEffectsFieldNumber = 4;
    /// <summary>
    /// Tag 34 is (4 &lt;&lt; 3) | 2, field 4 with the length-delimited wire type; each effect is
    /// written under its own copy of this tag, followed by its byte length.
    /// </summary>
    private static readonly pb::FieldCodec<global::UFramework.CFG_Buff.Types.BuffEffect> _repeated_buffEffects_codec
        = pb::FieldCodec.ForMessage(34, global::UFramework.CFG_Buff.Types.BuffEffect.Parser);
    /// <summary>
    /// Readonly with a getter only: callers edit the list in place, and an instance keeps the same
    /// list object for its whole life.
    /// </summary>
    private readonly pbc::RepeatedField<global::UFramework.CFG_Buff.Types.BuffEffect> buffEffects_ = new pbc::RepeatedField<global::UFramework.CFG_Buff.Types.BuffEffect>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::UFramework.CFG_Buff.Types.BuffEffect> BuffEffects {
      get { return buffEffects_; }
    }

    /// <summary>Field number for the "BuffIconRes" field.</summary>
    public const int BuffIconResFieldNumber = 5;
    /// <summary>
    /// Starts as empty and is guarded by CheckNotNull, which throws ArgumentNullException on null,
    /// so the Length tests in WriteTo, CalculateSize and GetHashCode cannot meet a null.
    /// </summary>
    private string buffIconRes_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string BuffIconRes {
      get { return buffIconRes_; }
      set {
        buffIconRes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BuffIconResInUI" field.</summary>
    public const int BuffIconResInUIFieldNumber = 6;
    /// <summary>
    /// Starts empty and has the same null check as BuffIconRes; on the wire this is field 6 under
    /// tag 50.
    /// </summary>
    private string buffIconResInUI_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string BuffIconResInUI {
      get { return buffIconResInUI_; }
      set {
        buffIconResInUI_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns an object of any other type into null, and the typed overload answers
      // null with false.
      return Equals(other as CFG_Buff);
    }

    /// <summary>
    /// Value equality over every field in declaration order, returning at the first difference; the
    /// effect lists compare position by position through BuffEffect.Equals, so the same effects in
    /// another order make two buffs unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CFG_Buff other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ID != other.ID) return false;
      if (BuffType != other.BuffType) return false;
      if (ContinueRound != other.ContinueRound) return false;
      if(!buffEffects_.Equals(other.buffEffects_)) return false;
      if (BuffIconRes != other.BuffIconRes) return false;
      if (BuffIconResInUI != other.BuffIconResInUI) return false;
      return true;
    }

    /// <summary>
    /// Starts at 1 and XORs in each field that holds a non-default value, then the list's hash;
    /// equal instances get equal hashes because Equals compares exactly these fields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (ID != 0) hash ^= ID.GetHashCode();
      if (BuffType != 0) hash ^= BuffType.GetHashCode();
      if (ContinueRound != 0) hash ^= ContinueRound.GetHashCode();
      hash ^= buffEffects_.GetHashCode();
      if (BuffIconRes.Length != 0) hash ^= BuffIconRes.GetHashCode();
      if (BuffIconResInUI.Length != 0) hash ^= BuffIconResInUI.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Returns the message as JSON text for logs and debugging, not as wire bytes.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in field-number order, each as a raw tag byte followed by the value, where the
    /// tag is (field number &lt;&lt; 3) | wire type: 8, 16 and 24 are fields 1 to 3 as varints, and
    /// 42 and 50 are fields 5 and 6 length-delimited. CalculateSize counts the same fields under
    /// the same conditions, so the two must change together.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ID != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ID);
      }
      if (BuffType != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(BuffType);
      }
      if (ContinueRound != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(ContinueRound);
      }
      // Emits nothing for an empty list; otherwise it writes one tagged, length-prefixed entry per
      // effect, in list order.
      buffEffects_.WriteTo(output, _repeated_buffEffects_codec);
      if (BuffIconRes.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(BuffIconRes);
      }
      if (BuffIconResInUI.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(BuffIconResInUI);
      }
    }

    /// <summary>
    /// Mirrors WriteTo condition by condition, adding 1 byte per tag plus the encoded value.
    /// Example: ID = 300 needs two 7-bit varint groups, so it adds 1 + 2 = 3 bytes; a negative
    /// int32 is sign-extended to 64 bits and adds 1 + 10 = 11.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ID);
      }
      if (BuffType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BuffType);
      }
      if (ContinueRound != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ContinueRound);
      }
      size += buffEffects_.CalculateSize(_repeated_buffEffects_codec);
      if (BuffIconRes.Length != 0) {
        // ComputeStringSize counts the UTF-8 byte length plus its varint length prefix, so a
        // 10-character ASCII name adds 1 + 1 + 10 = 12 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(BuffIconRes);
      }
      if (BuffIconResInUI.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(BuffIconResInUI);
      }
      return size;
    }

    /// <summary>
    /// Overlays other onto this instance: non-zero integers and non-empty strings replace current
    /// values, defaults leave them untouched, and effects are appended. Example: merging {ID = 0,
    /// BuffType = 3} into {ID = 7, BuffType = 1} yields ID 7 and BuffType 3. A null argument
    /// changes nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CFG_Buff other) {
      if (other == null) {
        return;
      }
      if (other.ID != 0) {
        ID = other.ID;
      }
      if (other.BuffType != 0) {
        BuffType = other.BuffType;
      }
      if (other.ContinueRound != 0) {
        ContinueRound = other.ContinueRound;
      }
      // Appends rather than replaces, so merging the same source twice leaves its effects in the
      // list twice.
      buffEffects_.Add(other.buffEffects_);
      if (other.BuffIconRes.Length != 0) {
        BuffIconRes = other.BuffIconRes;
      }
      if (other.BuffIconResInUI.Length != 0) {
        BuffIconResInUI = other.BuffIconResInUI;
      }
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of input. The switch matches the whole tag, so
    /// field number and wire type must both fit; any other tag, including a known field sent with
    /// another wire type, is passed over by SkipLastField. A repeated scalar tag overwrites the
    /// earlier value, so the last one read wins, while each tag 34 adds one effect. Values not read
    /// again keep what the instance already held, so calling this on a filled instance merges.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            ID = input.ReadInt32();
            break;
          }
          case 16: {
            BuffType = input.ReadInt32();
            break;
          }
          case 24: {
            ContinueRound = input.ReadInt32();
            break;
          }
          case 34: {
            buffEffects_.AddEntriesFrom(input, _repeated_buffEffects_codec);
            break;
          }
          case 42: {
            BuffIconRes = input.ReadString();
            break;
          }
          case 50: {
            BuffIconResInUI = input.ReadString();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the CFG_Buff message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// One effect entry of a buff, stored in CFG_Buff.BuffEffects and encoded as a nested message
      /// under tag 34; it has four integer fields and follows the outer class's rules for defaults,
      /// merging and sizing.
      /// </summary>
      public sealed class BuffEffect : pb::IMessage<BuffEffect> {
        private static readonly pb::MessageParser<BuffEffect> _parser = new pb::MessageParser<BuffEffect>(() => new BuffEffect());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public BuffEffect() {
        }

        /// <summary>
        /// All four fields are plain integers, so the copy shares no state with its source.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public BuffEffect(BuffEffect other) : this() {
          effectType_ = other.effectType_;
          effectValue_ = other.effectValue_;
          effectTriggerType_ = other.effectTriggerType_;
          effectTriggerOdds_ = other.effectTriggerOdds_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<BuffEffect> Parser { get { return _parser; } }
        /// <summary>
        /// Reached through CFG_Buff's descriptor, as its nested type at index 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::UFramework.CFG_Buff.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public BuffEffect Clone() {
          return new BuffEffect(this);
        }

        /// <summary>Field number for the "EffectType" field.</summary>
        public const int EffectTypeFieldNumber = 1;
        private int effectType_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int EffectType {
          get { return effectType_; }
          set {
            effectType_ = value;
          }
        }

        /// <summary>Field number for the "EffectValue" field.</summary>
        public const int EffectValueFieldNumber = 2;
        private int effectValue_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int EffectValue {
          get { return effectValue_; }
          set {
            effectValue_ = value;
          }
        }

        /// <summary>Field number for the "EffectTriggerType" field.</summary>
        public const int EffectTriggerTypeFieldNumber = 3;
        private int effectTriggerType_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int EffectTriggerType {
          get { return effectTriggerType_; }
          set {
            effectTriggerType_ = value;
          }
        }

        /// <summary>Field number for the "EffectTriggerOdds" field.</summary>
        public const int EffectTriggerOddsFieldNumber = 4;
        private int effectTriggerOdds_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int EffectTriggerOdds {
          get { return effectTriggerOdds_; }
          set {
            effectTriggerOdds_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as BuffEffect);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(BuffEffect other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (EffectType != other.EffectType) return false;
          if (EffectValue != other.EffectValue) return false;
          if (EffectTriggerType != other.EffectTriggerType) return false;
          if (EffectTriggerOdds != other.EffectTriggerOdds) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          if (EffectType != 0) hash ^= EffectType.GetHashCode();
          if (EffectValue != 0) hash ^= EffectValue.GetHashCode();
          if (EffectTriggerType != 0) hash ^= EffectTriggerType.GetHashCode();
          if (EffectTriggerOdds != 0) hash ^= EffectTriggerOdds.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Tag 32 is (4 &lt;&lt; 3) | 0, field 4 as a varint. Zero fields are left out, so a
        /// default effect encodes to zero bytes, although the outer list still writes its tag and a
        /// length of 0 for it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (EffectType != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(EffectType);
          }
          if (EffectValue != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(EffectValue);
          }
          if (EffectTriggerType != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(EffectTriggerType);
          }
          if (EffectTriggerOdds != 0) {
            output.WriteRawTag(32);
            output.WriteInt32(EffectTriggerOdds);
          }
        }

        /// <summary>
        /// Example: EffectType = 2 and EffectValue = -1 with the rest zero give (1 + 1) + (1 + 10)
        /// = 13 bytes, since a negative value takes ten varint bytes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (EffectType != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(EffectType);
          }
          if (EffectValue != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(EffectValue);
          }
          if (EffectTriggerType != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(EffectTriggerType);
          }
          if (EffectTriggerOdds != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(EffectTriggerOdds);
          }
          return size;
        }

        /// <summary>
        /// Because zero means unset, a merge cannot reset a field to 0; assign through the property
        /// instead.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(BuffEffect other) {
          if (other == null) {
            return;
          }
          if (other.EffectType != 0) {
            EffectType = other.EffectType;
          }
          if (other.EffectValue != 0) {
            EffectValue = other.EffectValue;
          }
          if (other.EffectTriggerType != 0) {
            EffectTriggerType = other.EffectTriggerType;
          }
          if (other.EffectTriggerOdds != 0) {
            EffectTriggerOdds = other.EffectTriggerOdds;
          }
        }

        /// <summary>
        /// Same loop as the outer reader, run on the bytes of one length-delimited entry; tags 8,
        /// 16, 24 and 32 carry fields 1 to 4 as varints.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 8: {
                EffectType = input.ReadInt32();
                break;
              }
              case 16: {
                EffectValue = input.ReadInt32();
                break;
              }
              case 24: {
                EffectTriggerType = input.ReadInt32();
                break;
              }
              case 32: {
                EffectTriggerOdds = input.ReadInt32();
                break;
              }
            }
          }
        }

      }

    }
    #endregion

  }

}

#endregion Designer generated code
