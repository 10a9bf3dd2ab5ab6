/*
 * Holds a whole passive-skill table as one list of CFG_PassiveSkill records and moves it to and
 * from the protobuf wire format. Parsing goes through Parser into MergeFrom(CodedInputStream),
 * which appends each record it reads to Items. WriteTo and CalculateSize walk the same list with
 * one shared codec, so the size and the written bytes always agree. Copying, merging, equality and
 * hashing all act on that one list.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace UFramework {

	#region Messages
	///<summary>
	/// Container for Cfg_PassiveSKill messages.
	///</summary>
	public sealed class CFG_PassiveSkill_ARRAY : pb::IMessage<CFG_PassiveSkill_ARRAY> {
		private static readonly pb::MessageParser<CFG_PassiveSkill_ARRAY> _parser = new pb::MessageParser<CFG_PassiveSkill_ARRAY>(() => new CFG_PassiveSkill_ARRAY());

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static pb::MessageParser<CFG_PassiveSkill_ARRAY> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static pbr::MessageDescriptor Descriptor {
			// Index 1 is the container's position among the message types of the passive-skill
			// file descriptor, and it has to stay in step with that descriptor's message order.
			get { return global::UFramework.CFGPassiveSkillReflection.Descriptor.MessageTypes[1]; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public CFG_PassiveSkill_ARRAY() {
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public CFG_PassiveSkill_ARRAY(CFG_PassiveSkill_ARRAY other) : this() {
			items_ = other.items_.Clone();
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public CFG_PassiveSkill_ARRAY Clone() {
			return new CFG_PassiveSkill_ARRAY(this);
		}

		/// <summary>Field number for the "items" field.</summary>
		public const int ItemsFieldNumber = 1;
		/// <summary>
		/// Tag 10 is field 1 with wire type 2, (1 &lt;&lt; 3) | 2 = 10, so each record is written
		/// and read as its own length-prefixed block.
		/// </summary>
		private static readonly pb::FieldCodec<global::UFramework.CFG_PassiveSkill> _repeated_items_codec
			= pb::FieldCodec.ForMessage(10, global::UFramework.CFG_PassiveSkill.Parser);
		private readonly pbc::RepeatedField<global::UFramework.CFG_PassiveSkill> items_ = new pbc::RepeatedField<global::UFramework.CFG_PassiveSkill>();
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public pbc::RepeatedField<global::UFramework.CFG_PassiveSkill> Items {
			get { return items_; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override bool Equals(object other) {
			return Equals(other as CFG_PassiveSkill_ARRAY);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public bool Equals(CFG_PassiveSkill_ARRAY other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			// Order matters here: two tables holding the same records in a different order are not
			// equal.
			if(!items_.Equals(other.items_)) return false;
			return true;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override int GetHashCode() {
			int hash = 1;
			hash ^= items_.GetHashCode();
			return hash;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override string ToString() {
			return pb::JsonFormatter.ToDiagnosticString(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void WriteTo(pb::CodedOutputStream output) {
			items_.WriteTo(output, _repeated_items_codec);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public int CalculateSize() {
			int size = 0;
			size += items_.CalculateSize(_repeated_items_codec);
			return size;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void MergeFrom(CFG_PassiveSkill_ARRAY other) {
			if (other == null) {
				return;
			}
			// Appends the other table's records after the current ones. Nothing is matched by ID,
			// so records that repeat stay repeated.
			items_.Add(other.items_);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// ReadTag returns 0 at the end of the input, which ends the loop. Any tag other than
			// 10 is skipped, so fields this type does not know are dropped rather than failing the
			// parse.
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
	#endregion
}
