/*
 * Holds story dialogue lines, each a numeric ID with its text, and the list that stores a whole
 * dialogue table. CFGPlotDialogueReflection builds the file descriptor once from embedded bytes
 * and registers CFG_PlotDialogue as message type 0 and CFG_PlotDialogue_ARRAY as type 1, which the
 * two Descriptor properties look up. A record writes only the fields that differ from their
 * defaults, 0 and the empty string, and reads them back by tag. The container wraps each record as
 * a nested message through one codec. Merging and hashing follow the same default-skipping rule.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace UFramework {

	/// <summary>Holder for reflection information generated from CFG_PlotDialogue.proto</summary>
	public static class CFGPlotDialogueReflection {

		#region Descriptor
		/// <summary>File descriptor for CFG_PlotDialogue.proto</summary>
		public static pbr::FileDescriptor Descriptor {
			get { return descriptor; }
		}
		private static pbr::FileDescriptor descriptor;

		static CFGPlotDialogueReflection() {
			byte[] descriptorData = global::System.Convert.FromBase64String(
				string.Concat(
					"ChZDRkdfUGxvdERpYWxvZ3VlLnByb3RvEgp1RnJhbWV3b3JrIjAKEENGR19Q",
					"bG90RGlhbG9ndWUSCgoCSUQYASABKAUSEAoIUGxvdFRhbGsYAiABKAkiRQoW",
					"Q0ZHX1Bsb3REaWFsb2d1ZV9BUlJBWRIrCgVpdGVtcxgBIAMoCzIcLnVGcmFt",
					"ZXdvcmsuQ0ZHX1Bsb3REaWFsb2d1ZWIGcHJvdG8z"));
			// The property names ID and PlotTalk line up with the record's fields 1 and 2, and
			// Items lines up with the container's field 1.
			descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
				new pbr::FileDescriptor[] { },
				new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
					new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_PlotDialogue), global::UFramework.CFG_PlotDialogue.Parser, new[]{ "ID", "PlotTalk" }, null, null, null),
					new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_PlotDialogue_ARRAY), global::UFramework.CFG_PlotDialogue_ARRAY.Parser, new[]{ "Items" }, null, null, null)
				}));
		}
		#endregion

	}

	#region Messages
	///<summary>
	///The message contains local Cfg_PlotDialogue excel config.
	///</summary>
	public sealed class CFG_PlotDialogue : pb::IMessage<CFG_PlotDialogue> {
		private static readonly pb::MessageParser<CFG_PlotDialogue> _parser = new pb::MessageParser<CFG_PlotDialogue>(() => new CFG_PlotDialogue());

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static pb::MessageParser<CFG_PlotDialogue> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static pbr::MessageDescriptor Descriptor {
			get { return global::UFramework.CFGPlotDialogueReflection.Descriptor.MessageTypes[0]; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public CFG_PlotDialogue() {
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public CFG_PlotDialogue(CFG_PlotDialogue other) : this() {
			// Both fields are an int and an immutable string, so a field-by-field copy fully
			// separates the clone from its source.
			iD_ = other.iD_;
			plotTalk_ = other.plotTalk_;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public CFG_PlotDialogue Clone() {
			return new CFG_PlotDialogue(this);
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

		/// <summary>Field number for the "PlotTalk" field.</summary>
		public const int PlotTalkFieldNumber = 2;
		/// <summary>
		/// The field starts empty rather than null and the setter keeps it non-null, so the Length
		/// checks below never meet null.
		/// </summary>
		private string plotTalk_ = "";
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public string PlotTalk {
			get { return plotTalk_; }
			set {
				// Null is rejected with an exception. The empty string serves as the unset value
				// instead.
				plotTalk_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override bool Equals(object other) {
			return Equals(other as CFG_PlotDialogue);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public bool Equals(CFG_PlotDialogue other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			if (ID != other.ID) return false;
			if (PlotTalk != other.PlotTalk) return false;
			return true;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override int GetHashCode() {
			int hash = 1;
			// Default values are left out of the hash, in the same way that WriteTo leaves them
			// out of the output.
			if (ID != 0) hash ^= ID.GetHashCode();
			if (PlotTalk.Length != 0) hash ^= PlotTalk.GetHashCode();
			return hash;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override string ToString() {
			return pb::JsonFormatter.ToDiagnosticString(this);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void WriteTo(pb::CodedOutputStream output) {
			// Tag 8 is field 1 as a varint, (1 << 3) | 0 = 8. An ID of 0 writes nothing, so a
			// record with ID 0 and empty text serializes to zero bytes.
			if (ID != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(ID);
			}
			if (PlotTalk.Length != 0) {
				// Tag 18 is field 2 with wire type 2, (2 << 3) | 2 = 18. It is followed by the
				// length and then the UTF-8 bytes.
				output.WriteRawTag(18);
				output.WriteString(PlotTalk);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public int CalculateSize() {
			int size = 0;
			if (ID != 0) {
				// The size is one byte for tag 8 plus the varint. ID 5 takes 1 + 1 = 2 bytes, ID
				// 300 takes 1 + 2 = 3 bytes, and a negative ID takes 1 + 10 = 11 bytes.
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(ID);
			}
			if (PlotTalk.Length != 0) {
				// ComputeStringSize counts the length prefix and the UTF-8 bytes, so the text "Hi"
				// adds 1 + 1 + 2 = 4 bytes.
				size += 1 + pb::CodedOutputStream.ComputeStringSize(PlotTalk);
			}
			return size;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void MergeFrom(CFG_PlotDialogue other) {
			if (other == null) {
				return;
			}
			// Only non-default values overwrite. Merging a record with ID 0 into one with ID 7
			// keeps 7, so a merge can never clear a field back to its default.
			if (other.ID != 0) {
				ID = other.ID;
			}
			if (other.PlotTalk.Length != 0) {
				PlotTalk = other.PlotTalk;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// ReadTag returns 0 at the end of the input. If a tag appears twice, the later value
			// wins, and unknown tags are skipped.
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						input.SkipLastField();
						break;
					case 8: {
						ID = input.ReadInt32();
						break;
					}
					case 18: {
						PlotTalk = input.ReadString();
						break;
					}
				}
			}
		}

	}

	///<summary>
	/// Container for Cfg_PlotDialogue messages.
	///</summary>
	public sealed class CFG_PlotDialogue_ARRAY : pb::IMessage<CFG_PlotDialogue_ARRAY> {
		private static readonly pb::MessageParser<CFG_PlotDialogue_ARRAY> _parser = new pb::MessageParser<CFG_PlotDialogue_ARRAY>(() => new CFG_PlotDialogue_ARRAY());

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static pb::MessageParser<CFG_PlotDialogue_ARRAY> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static pbr::MessageDescriptor Descriptor {
			// Index 1 is the container, the second type registered in CFGPlotDialogueReflection.
			get { return global::UFramework.CFGPlotDialogueReflection.Descriptor.MessageTypes[1]; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public CFG_PlotDialogue_ARRAY() {
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public CFG_PlotDialogue_ARRAY(CFG_PlotDialogue_ARRAY other) : this() {
			// Cloning the list keeps later edits to the copy's Items out of the source.
			items_ = other.items_.Clone();
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public CFG_PlotDialogue_ARRAY Clone() {
			return new CFG_PlotDialogue_ARRAY(this);
		}

		/// <summary>Field number for the "items" field.</summary>
		public const int ItemsFieldNumber = 1;
		/// <summary>
		/// Tag 10 is field 1 with wire type 2, so each dialogue record is written as a
		/// length-prefixed block holding its own tags 8 and 18.
		/// </summary>
		private static readonly pb::FieldCodec<global::UFramework.CFG_PlotDialogue> _repeated_items_codec
			= pb::FieldCodec.ForMessage(10, global::UFramework.CFG_PlotDialogue.Parser);
		private readonly pbc::RepeatedField<global::UFramework.CFG_PlotDialogue> items_ = new pbc::RepeatedField<global::UFramework.CFG_PlotDialogue>();
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public pbc::RepeatedField<global::UFramework.CFG_PlotDialogue> Items {
			get { return items_; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override bool Equals(object other) {
			return Equals(other as CFG_PlotDialogue_ARRAY);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public bool Equals(CFG_PlotDialogue_ARRAY other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			// Compares record by record in order, using CFG_PlotDialogue.Equals on each pair.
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
		public void MergeFrom(CFG_PlotDialogue_ARRAY other) {
			if (other == null) {
				return;
			}
			// The other table's records are appended. Lines with the same ID are not combined into
			// one.
			items_.Add(other.items_);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// Every tag 10 adds records to Items, any other tag is skipped, and the loop ends when
			// ReadTag returns 0.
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
