/*
 * Describes the player starting-setup table to the protobuf runtime and stores that table as a
 * list of CFG_Player records. CFGPlayerReflection builds one file descriptor in its static
 * constructor from embedded bytes and ties it to the CFG_Player and CFG_Player_ARRAY types by
 * property name. The container reads records from a stream into Items, writes them back with the
 * same codec, and copies, merges and compares by that list. Its Descriptor lookup relies on the
 * reflection class having built the file descriptor first.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace UFramework {

	/// <summary>Holder for reflection information generated from CFG_Player.proto</summary>
	public static class CFGPlayerReflection {

		#region Descriptor
		/// <summary>File descriptor for CFG_Player.proto</summary>
		public static pbr::FileDescriptor Descriptor {
			get { return descriptor; }
		}
		/// <summary>
		/// This field is set only by the static constructor. C# runs that constructor before
		/// Descriptor is first read, so callers get the built value.
		/// </summary>
		private static pbr::FileDescriptor descriptor;

		static CFGPlayerReflection() {
			// The bytes are decoded here and then parsed as a serialized file descriptor that has
			// no other file descriptors as dependencies.
			byte[] descriptorData = global::System.Convert.FromBase64String(
				string.Concat(
					"ChBDRkdfUGxheWVyLnByb3RvEgp1RnJhbWV3b3JrIrICCgpDRkdfUGxheWVy",
					"EgoKAklEGAEgASgFEgsKA0pvYhgCIAEoBRILCgNTZXgYAyABKAUSFAoMUmVz",
					"TmFtZUluTWFwGAQgASgJEhMKC0hlYWRJY29uUmVzGAUgASgJEhMKC1BoeUlu",
					"dGVydmFsGAYgASgFEg4KBk1heFBoeRgHIAEoBRIVCg1Nb3ZlU3BlZWRDaXR5",
					"GAggASgCEhYKDk1vdmVTcGVlZFdvcmxkGAkgASgCEhcKD1BsYXllckdlbmVy",
					"YWxJRBgKIAEoBRIVCg1Pd25lZEdlbmVyYWxzGAsgASgJEg0KBW1hcElkGAwg",
					"ASgFEgwKBHBvc1gYDSABKAISDAoEcG9zWRgOIAEoAhIPCgdJdGVtSWRzGA8g",
					"ASgJEhMKC01hc3RlckxldmVsGBAgAygFIjkKEENGR19QbGF5ZXJfQVJSQVkS",
					"JQoFaXRlbXMYASADKAsyFi51RnJhbWV3b3JrLkNGR19QbGF5ZXJiBnByb3Rv",
					"Mw=="));
			// The type info list is ordered CFG_Player, then CFG_Player_ARRAY. Each name list maps
			// CLR properties onto that message's fields, which the runtime uses for reflection and
			// for JSON output such as ToString.
			descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
				new pbr::FileDescriptor[] { },
				new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
					new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_Player), global::UFramework.CFG_Player.Parser, new[]{ "ID", "Job", "Sex", "ResNameInMap", "HeadIconRes", "PhyInterval", "MaxPhy", "MoveSpeedCity", "MoveSpeedWorld", "PlayerGeneralID", "OwnedGenerals", "MapId", "PosX", "PosY", "ItemIds", "MasterLevel" }, null, null, null),
					new pbr::GeneratedClrTypeInfo(typeof(global::UFramework.CFG_Player_ARRAY), global::UFramework.CFG_Player_ARRAY.Parser, new[]{ "Items" }, null, null, null)
				}));
		}
		#endregion

	}

	#region Messages
	///<summary>
	/// Container for Cfg_Player messages.
	///</summary>
	public sealed class CFG_Player_ARRAY : pb::IMessage<CFG_Player_ARRAY> {
		private static readonly pb::MessageParser<CFG_Player_ARRAY> _parser = new pb::MessageParser<CFG_Player_ARRAY>(() => new CFG_Player_ARRAY());

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static pb::MessageParser<CFG_Player_ARRAY> Parser { get { return _parser; } }

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public static pbr::MessageDescriptor Descriptor {
			// Index 1 selects the second message type, the container, matching its place after
			// CFG_Player in the type info list above.
			get { return global::UFramework.CFGPlayerReflection.Descriptor.MessageTypes[1]; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		pbr::MessageDescriptor pb::IMessage.Descriptor {
			get { return Descriptor; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public CFG_Player_ARRAY() {
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public CFG_Player_ARRAY(CFG_Player_ARRAY other) : this() {
			// The list is replaced by a clone, so adding or removing records on the copy leaves
			// the source's list unchanged.
			items_ = other.items_.Clone();
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public CFG_Player_ARRAY Clone() {
			return new CFG_Player_ARRAY(this);
		}

		/// <summary>Field number for the "items" field.</summary>
		public const int ItemsFieldNumber = 1;
		/// <summary>
		/// Tag 10 is field 1 with wire type 2, (1 &lt;&lt; 3) | 2 = 10, so each player record is a
		/// length-prefixed nested message.
		/// </summary>
		private static readonly pb::FieldCodec<global::UFramework.CFG_Player> _repeated_items_codec
			= pb::FieldCodec.ForMessage(10, global::UFramework.CFG_Player.Parser);
		private readonly pbc::RepeatedField<global::UFramework.CFG_Player> items_ = new pbc::RepeatedField<global::UFramework.CFG_Player>();
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public pbc::RepeatedField<global::UFramework.CFG_Player> Items {
			get { return items_; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override bool Equals(object other) {
			return Equals(other as CFG_Player_ARRAY);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public bool Equals(CFG_Player_ARRAY other) {
			if (ReferenceEquals(other, null)) {
				return false;
			}
			if (ReferenceEquals(other, this)) {
				return true;
			}
			// The tables are equal only when both lists hold equal records in the same order. Two
			// empty tables are equal.
			if(!items_.Equals(other.items_)) return false;
			return true;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public override int GetHashCode() {
			int hash = 1;
			// The hash starts from 1 and folds in the list hash, so tables that are equal by
			// Equals also hash the same.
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
		public void MergeFrom(CFG_Player_ARRAY other) {
			if (other == null) {
				return;
			}
			// Records are appended. A record whose ID is already present is added again rather
			// than replacing the existing one.
			items_.Add(other.items_);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// Reads until ReadTag returns 0 at the end of the input. Each tag 10 adds records, and
			// other tags are skipped so unknown fields do not stop the load.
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
