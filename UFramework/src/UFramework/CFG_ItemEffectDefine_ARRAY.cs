/*
 * Defines a protobuf message whose only content is a repeated list of CFG_ItemEffectDefine entries
 * under field 1, so a whole table of effect rows can be read or written as one message. Parsing
 * goes through the static Parser into MergeFrom(CodedInputStream), which appends each field-1
 * record to Items. WriteTo and CalculateSize walk the same list through one shared codec, so the
 * computed size matches the written bytes. Equality and hashing defer to the list.
 */
namespace UFramework
{
    public sealed class CFG_ItemEffectDefine_ARRAY : Google.Protobuf.IMessage<CFG_ItemEffectDefine_ARRAY>
    {
        private static readonly Google.Protobuf.MessageParser<CFG_ItemEffectDefine_ARRAY> _parser = new Google.Protobuf.MessageParser<CFG_ItemEffectDefine_ARRAY>(() => new CFG_ItemEffectDefine_ARRAY());
        /// <summary>
        /// Field 1 as length-delimited messages gives tag (1 &lt;&lt; 3) | 2 = 10, the value
        /// MergeFrom switches on, so a change of field number must touch both.
        /// </summary>
        private static readonly Google.Protobuf.FieldCodec<CFG_ItemEffectDefine> _repeated_items_codec
            = Google.Protobuf.FieldCodec.ForMessage(10, CFG_ItemEffectDefine.Parser);
        private readonly Google.Protobuf.Collections.RepeatedField<CFG_ItemEffectDefine> items_ = new Google.Protobuf.Collections.RepeatedField<CFG_ItemEffectDefine>();

        public const int ItemsFieldNumber = 1;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public CFG_ItemEffectDefine_ARRAY()
        {
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public CFG_ItemEffectDefine_ARRAY(CFG_ItemEffectDefine_ARRAY other) : this()
        {
            // items_ is readonly and can only be replaced in a constructor; Clone gives the copy
            // its own list instead of sharing the one in other.
            items_ = other.items_.Clone();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Google.Protobuf.MessageParser<CFG_ItemEffectDefine_ARRAY> Parser
        {
            get { return _parser; }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            // Index 1 picks this message's entry among the message types of the descriptor held by
            // CFGItemEffectDefineReflection.
            get { return CFGItemEffectDefineReflection.Descriptor.MessageTypes[1]; }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        Google.Protobuf.Reflection.MessageDescriptor Google.Protobuf.IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public CFG_ItemEffectDefine_ARRAY Clone()
        {
            return new CFG_ItemEffectDefine_ARRAY(this);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Google.Protobuf.Collections.RepeatedField<CFG_ItemEffectDefine> Items
        {
            get { return items_; }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other)
        {
            return Equals(other as CFG_ItemEffectDefine_ARRAY);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(CFG_ItemEffectDefine_ARRAY other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // RepeatedField equality compares entries in order, so the same items in a different
            // order are not equal.
            if (!items_.Equals(other.items_)) return false;
            return true;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode()
        {
            int hash = 1;
            // Depends only on the list's hash, which keeps it consistent with Equals comparing the
            // list.
            hash ^= items_.GetHashCode();
            return hash;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString()
        {
            return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            // Each entry is written as tag 10, a length prefix and the entry's bytes; an empty
            // list writes nothing.
            items_.WriteTo(output, _repeated_items_codec);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize()
        {
            int size = 0;
            size += items_.CalculateSize(_repeated_items_codec);
            return size;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(CFG_ItemEffectDefine_ARRAY other)
        {
            if (other == null)
            {
                return;
            }
            // Appends the other message's entries after the existing ones, so merging the same
            // message twice lists every entry twice.
            items_.Add(other.items_);
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Google.Protobuf.CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 at the end of the input, which ends the loop.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        // Any other tag, including field 1 sent with a non-length-delimited wire
                        // type, is skipped and its data dropped.
                        input.SkipLastField();
                        break;
                    case 10:
                        {
                            // Each tag-10 record parses one CFG_ItemEffectDefine and appends it in
                            // input order.
                            items_.AddEntriesFrom(input, _repeated_items_codec);
                            break;
                        }
                }
            }
        }
    }
}
