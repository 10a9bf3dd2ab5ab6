/*
 * Wraps a list of CFG_Buff messages as field 1 of a single message, so a whole set of buff records
 * can be parsed or written in one call. Reading, writing, sizing, equality and merging all go
 * through the items list and its static codec, which calls CFG_Buff.Parser for each entry.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace UFramework {
  public sealed class CFG_Buff_ARRAY : pb::IMessage<CFG_Buff_ARRAY> {
    private static readonly pb::MessageParser<CFG_Buff_ARRAY> _parser = new pb::MessageParser<CFG_Buff_ARRAY>(() => new CFG_Buff_ARRAY());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Buff_ARRAY() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Buff_ARRAY(CFG_Buff_ARRAY other) : this() {
      // Clone gives the copy its own list, so editing one wrapper's items leaves the other's list
      // as it was.
      items_ = other.items_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CFG_Buff_ARRAY> Parser { get { return _parser; } }
    /// <summary>
    /// Entry 1 of the same descriptor list in which CFG_Buff is entry 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::UFramework.CFGBuffReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_Buff_ARRAY Clone() {
      return new CFG_Buff_ARRAY(this);
    }

    /// <summary>Field number for the "items" field.</summary>
    public const int ItemsFieldNumber = 1;
    /// <summary>
    /// Tag 10 is (1 &lt;&lt; 3) | 2: field 1, length-delimited, with one occurrence per CFG_Buff.
    /// </summary>
    private static readonly pb::FieldCodec<global::UFramework.CFG_Buff> _repeated_items_codec
        = pb::FieldCodec.ForMessage(10, global::UFramework.CFG_Buff.Parser);
    private readonly pbc::RepeatedField<global::UFramework.CFG_Buff> items_ = new pbc::RepeatedField<global::UFramework.CFG_Buff>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::UFramework.CFG_Buff> Items {
      get { return items_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CFG_Buff_ARRAY);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CFG_Buff_ARRAY other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if(!items_.Equals(other.items_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= items_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes each item under tag 10; an empty list writes zero bytes.
      items_.WriteTo(output, _repeated_items_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += items_.CalculateSize(_repeated_items_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CFG_Buff_ARRAY other) {
      if (other == null) {
        return;
      }
      // Appends other's items after this instance's; nothing is replaced or deduplicated, so two
      // records with the same ID can both be present.
      items_.Add(other.items_);
    }

    /// <summary>
    /// Each tag 10 adds one CFG_Buff parsed from its length-delimited bytes; unknown tags are
    /// skipped, and an empty input leaves the list as it was.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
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
