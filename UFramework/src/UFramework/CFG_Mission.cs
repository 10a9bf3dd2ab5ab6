/*
 * Holds one mission definition as a protobuf message, with nested message types for its use
 * condition and its list of duties, plus extra public members that Init fills in after the message
 * is populated. Data comes in through Parser or MergeFrom(CodedInputStream), which reads tag by
 * tag into the private backing fields. Data goes out through WriteTo, and CalculateSize predicts
 * its byte count using the same "field is non-default" tests. Init reads the parsed fields, turns
 * each duty into a MissionTarget, splits ActivNpcId into ActiveNpc, and looks up NPC and transfer
 * gate records through the config loader to fill the start and finish tracking map and position.
 * None of the Init-derived members are serialized, copied by Clone, or compared by Equals and
 * GetHashCode.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
using System.Diagnostics;
using System.Globalization;

namespace UFramework
{
    /// <summary>
    /// Only fields 1 to 30 travel on the wire; the public fields and lists declared before the
    /// first field number exist only in memory and start at zero or empty until Init runs.
    /// </summary>
    public sealed class CFG_Mission : IMessage<CFG_Mission>, IMessage, IEquatable<CFG_Mission>, IDeepCloneable<CFG_Mission>
    {
        /// <summary>
        /// Map id and point for the start of the mission, derived by Init from TrackingNpcId or
        /// TrackingGateId; if both ids are 0 these stay at 0.
        /// </summary>
        public int TrackingId;
        public float TrackingX;
        public float TrackingY;

        /// <summary>
        /// Map id and point for hand-in, derived by Init from FinishTrackingNpcId or
        /// FinishTrackingGateId in the same way as the start tracking values.
        /// </summary>
        public int FinishTrackingId;
        public float FinishTrackingX;
        public float FinishTrackingY;

        /// <summary>
        /// Must run after the message is populated, since it reads Duties, ActivNpcId and the four
        /// tracking ids. It appends to mMissionTarget and ActiveNpc without clearing them, so each
        /// call adds another full set of entries. The tracking assignments overwrite, so their
        /// result does not depend on how many times Init runs.
        /// </summary>
        public void Init()
        {
            // Builds one MissionTarget per duty, in Duties order, from DutyType, TragetId and Val
            // only; P1 and P2 are not passed on. With no duties, mMissionTarget stays empty.
            for (int i = 0; i < Duties.Count; i++)
            {                  
                int dutyType = Duties[i].DutyType;
                int tragetId = Duties[i].TragetId;
                int val = Duties[i].Val;
                mMissionTarget.Add(new MissionTarget(dutyType, tragetId, val));
            }

            // ActivNpcId is a ';'-separated list of integer ids, for example "101;102" gives
            // ActiveNpc entries 101 and 102. Every piece must be an integer string, because
            // int.Parse throws FormatException on anything else and Init stops at that point.
            string[] npcs = ActivNpcId.Length != 0 ? ActivNpcId.Split(';') : new string[0];
            for (int i = 0; i < npcs.Length; i++)
            {
                ActiveNpc.Add(int.Parse(npcs[i]));
            }


            // An id of 0 means no NPC to guide toward, so the lookup is skipped and the tracking
            // fields keep their values.
            if (TrackingNpcId != 0)
            {
                // When the loader returns null for this id, the tracking fields are left as they
                // were, which is 0 on a fresh instance.
                CFG_Npc npcCfg = Kernel<ConfigLoaderManager>.Instance().GetNpcConfig(TrackingNpcId);
                if (npcCfg != null)
                {
                    // NpcMapId holds "map,x,y", for example "3,12.5,40" gives TrackingId 3,
                    // TrackingX 12.5 and TrackingY 40. It needs at least three comma-separated
                    // parts for the index accesses. Any part that fails to parse sets its target
                    // to 0, because TryParse writes the default on failure.
                    string[] detils = npcCfg.NpcMapId.Split(',');
                    int.TryParse(detils[0], out TrackingId);
                    float.TryParse(detils[1], NumberStyles.Float, CultureInfo.InvariantCulture, out TrackingX);
                    float.TryParse(detils[2], NumberStyles.Float, CultureInfo.InvariantCulture, out TrackingY);
                }
            }

            // Runs after the NPC block, so when both TrackingNpcId and TrackingGateId are
            // non-zero, the gate's map and point replace whatever the NPC lookup wrote.
            if (TrackingGateId != 0)
            {
                CFG_TransferGate npcCfg = Kernel<ConfigLoaderManager>.Instance().GetTransfergateConfig(TrackingGateId);
                // The gate record already stores its map id as an int, so only the point needs
                // string parsing.
                TrackingId = npcCfg.GateMapId;
                // GatePoint holds "x,y" and needs at least two comma-separated parts; for example
                // "8,-2.5" sets TrackingX 8 and TrackingY -2.5.
                string[] detils = npcCfg.GatePoint.Split(',');
                float.TryParse(detils[0], NumberStyles.Float, CultureInfo.InvariantCulture, out TrackingX);
                float.TryParse(detils[1], NumberStyles.Float, CultureInfo.InvariantCulture, out TrackingY);
            }

            // Same steps as the start tracking, for the hand-in NPC, writing the Finish* fields
            // instead.
            if (FinishTrackingNpcId != 0)
            {
                CFG_Npc npcCfg = Kernel<ConfigLoaderManager>.Instance().GetNpcConfig(FinishTrackingNpcId);
                if (npcCfg != null)
                {
                    string[] detils = npcCfg.NpcMapId.Split(',');
                    int.TryParse(detils[0], out FinishTrackingId);
                    float.TryParse(detils[1], NumberStyles.Float, CultureInfo.InvariantCulture, out FinishTrackingX);
                    float.TryParse(detils[2], NumberStyles.Float, CultureInfo.InvariantCulture, out FinishTrackingY);
                }
            }

            // As at the start, the gate block comes after the NPC block, so a non-zero
            // FinishTrackingGateId wins over FinishTrackingNpcId.
            if (FinishTrackingGateId != 0)
            {
                CFG_TransferGate npcCfg = Kernel<ConfigLoaderManager>.Instance().GetTransfergateConfig(FinishTrackingGateId);
                FinishTrackingId = npcCfg.GateMapId;
                string[] detils = npcCfg.GatePoint.Split(',');
                float.TryParse(detils[0], NumberStyles.Float, CultureInfo.InvariantCulture, out FinishTrackingX);
                float.TryParse(detils[1], NumberStyles.Float, CultureInfo.InvariantCulture, out FinishTrackingY);
            }
        }

        /// <summary>
        /// Goal list built by Init from Duties; it is not touched by parsing, merging, cloning or
        /// equality.
        /// </summary>
        public List<MissionTarget> mMissionTarget = new List<MissionTarget>();

        /// <summary>
        /// Integer ids split out of ActivNpcId by Init; the list is filled only by Init.
        /// </summary>
        public List<int> ActiveNpc = new List<int>();

        /// <summary>
        /// Shared across all instances; the factory gives every parse a new, empty CFG_Mission to
        /// merge into.
        /// </summary>
        private static readonly MessageParser<CFG_Mission> _parser = new MessageParser<CFG_Mission>(() => new CFG_Mission());

        [DebuggerNonUserCode]
        public static MessageParser<CFG_Mission> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
        {
            // Looks up this message's descriptor as the first message type in the file descriptor
            // held by CFGMissionReflection.
            get { return CFGMissionReflection.Descriptor.MessageTypes[0]; }
        }

        [DebuggerNonUserCode]
        Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public CFG_Mission()
        {
        }

        /// <summary>
        /// Copies only the serialized fields. The tracking fields, mMissionTarget and ActiveNpc of
        /// the new instance start at zero or empty, so Init has to be called on a clone before
        /// those are read.
        /// </summary>
        [DebuggerNonUserCode]
        public CFG_Mission(CFG_Mission other) : this()
        {
            iD_ = other.iD_;
            name_ = other.name_;
            describe_ = other.describe_;
            target_ = other.target_;
            missionType_ = other.missionType_;
            parentsId_ = other.parentsId_;
            // Gives the copy its own UseCondition through Clone; if the source has none, the copy
            // has none too.
            Conditions = other.conditions_ != null ? other.Conditions.Clone() : null;
            // duties_ is readonly but can still be assigned here in the constructor.
            // RepeatedField.Clone deep-clones elements that implement IDeepCloneable, which
            // DutyConfig does.
            duties_ = other.duties_.Clone();
            // Strings are immutable, so sharing the reference still gives the copy an independent
            // value.
            activNpcId_ = other.activNpcId_;
            getNpcId_ = other.getNpcId_;
            getTalkId_ = other.getTalkId_;
            preMission_ = other.preMission_;
            activMission_ = other.activMission_;
            targetNpc_ = other.targetNpc_;
            targetalkId_ = other.targetalkId_;
            deliverNpcId_ = other.deliverNpcId_;
            awardId_ = other.awardId_;
            talkId_ = other.talkId_;
            transId_ = other.transId_;
            pointX_ = other.pointX_;
            pointY_ = other.pointY_;
            warid_ = other.warid_;
            startalk_ = other.startalk_;
            endtalk_ = other.endtalk_;
            forceTalkType_ = other.forceTalkType_;
            blackId_ = other.blackId_;
            trackingNpcId_ = other.trackingNpcId_;
            trackingGateId_ = other.trackingGateId_;
            finishTrackingNpcId_ = other.finishTrackingNpcId_;
            finishTrackingGateId_ = other.finishTrackingGateId_;
        }

        /// <summary>
        /// Deep copy through the copy constructor, so it carries the same limits: no Init-derived
        /// state.
        /// </summary>
        [DebuggerNonUserCode]
        public CFG_Mission Clone()
        {
            return new CFG_Mission(this);
        }

        /// <summary>
        /// Each field number fixes the wire tag as number * 8 + wire type; for ID that is 1 * 8 + 0
        /// (varint) = 8, the value used in WriteTo and MergeFrom.
        /// </summary>
        public const int IDFieldNumber = 1;
        private int iD_;
        [DebuggerNonUserCode]
        public int ID
        {
            get { return iD_; }
            set { iD_ = value; }
        }

        public const int NameFieldNumber = 2;
        private int name_;
        [DebuggerNonUserCode]
        public int Name
        {
            get { return name_; }
            set { name_ = value; }
        }

        public const int DescribeFieldNumber = 3;
        private int describe_;
        [DebuggerNonUserCode]
        public int Describe
        {
            get { return describe_; }
            set { describe_ = value; }
        }

        public const int TargetFieldNumber = 4;
        private int target_;
        [DebuggerNonUserCode]
        public int Target
        {
            get { return target_; }
            set { target_ = value; }
        }

        public const int MissionTypeFieldNumber = 5;
        private int missionType_;
        [DebuggerNonUserCode]
        public int MissionType
        {
            get { return missionType_; }
            set { missionType_ = value; }
        }

        public const int ParentsIdFieldNumber = 6;
        private int parentsId_;
        [DebuggerNonUserCode]
        public int ParentsId
        {
            get { return parentsId_; }
            set { parentsId_ = value; }
        }

        /// <summary>
        /// Message-typed field: null means absent. It is written and hashed only when non-null, and
        /// the setter accepts null.
        /// </summary>
        public const int ConditionsFieldNumber = 7;
        private CFG_Mission.Types.UseCondition conditions_;
        [DebuggerNonUserCode]
        public CFG_Mission.Types.UseCondition Conditions
        {
            get { return conditions_; }
            set { conditions_ = value; }
        }

        public const int DutiesFieldNumber = 8;
        /// <summary>
        /// Tag 66 is field 8 * 8 + wire type 2 (length-delimited); the codec writes and reads each
        /// DutyConfig as its own tagged, length-prefixed record.
        /// </summary>
        private static readonly FieldCodec<CFG_Mission.Types.DutyConfig> _repeated_duties_codec
            = FieldCodec.ForMessage(66, CFG_Mission.Types.DutyConfig.Parser);
        /// <summary>
        /// Has no setter. Callers change the contents of the list, and parsing or merging appends
        /// to it.
        /// </summary>
        private readonly RepeatedField<CFG_Mission.Types.DutyConfig> duties_ = new RepeatedField<CFG_Mission.Types.DutyConfig>();
        [DebuggerNonUserCode]
        public RepeatedField<CFG_Mission.Types.DutyConfig> Duties
        {
            get { return duties_; }
        }

        public const int ActivNpcIdFieldNumber = 9;
        /// <summary>
        /// Proto3 string default is the empty string, so a missing field and an empty field look
        /// the same after parsing.
        /// </summary>
        private string activNpcId_ = "";
        [DebuggerNonUserCode]
        public string ActivNpcId
        {
            get { return activNpcId_; }
            // CheckNotNull throws ArgumentNullException for null, so this property is never null
            // and the .Length checks elsewhere can read it directly.
            set { activNpcId_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int GetNpcIdFieldNumber = 10;
        private int getNpcId_;
        [DebuggerNonUserCode]
        public int GetNpcId
        {
            get { return getNpcId_; }
            set { getNpcId_ = value; }
        }

        public const int GetTalkIdFieldNumber = 11;
        private int getTalkId_;
        [DebuggerNonUserCode]
        public int GetTalkId
        {
            get { return getTalkId_; }
            set { getTalkId_ = value; }
        }

        public const int PreMissionFieldNumber = 12;
        private int preMission_;
        [DebuggerNonUserCode]
        public int PreMission
        {
            get { return preMission_; }
            set { preMission_ = value; }
        }

        public const int ActivMissionFieldNumber = 13;
        private int activMission_;
        [DebuggerNonUserCode]
        public int ActivMission
        {
            get { return activMission_; }
            set { activMission_ = value; }
        }

        public const int TargetNpcFieldNumber = 14;
        private int targetNpc_;
        [DebuggerNonUserCode]
        public int TargetNpc
        {
            get { return targetNpc_; }
            set { targetNpc_ = value; }
        }

        public const int TargetalkIdFieldNumber = 15;
        private int targetalkId_;
        [DebuggerNonUserCode]
        public int TargetalkId
        {
            get { return targetalkId_; }
            set { targetalkId_ = value; }
        }

        public const int DeliverNpcIdFieldNumber = 16;
        private int deliverNpcId_;
        [DebuggerNonUserCode]
        public int DeliverNpcId
        {
            get { return deliverNpcId_; }
            set { deliverNpcId_ = value; }
        }

        public const int AwardIdFieldNumber = 17;
        private int awardId_;
        [DebuggerNonUserCode]
        public int AwardId
        {
            get { return awardId_; }
            set { awardId_ = value; }
        }

        public const int TalkIdFieldNumber = 18;
        private int talkId_;
        [DebuggerNonUserCode]
        public int TalkId
        {
            get { return talkId_; }
            set { talkId_ = value; }
        }

        public const int TransIdFieldNumber = 19;
        private int transId_;
        [DebuggerNonUserCode]
        public int TransId
        {
            get { return transId_; }
            set { transId_ = value; }
        }

        /// <summary>
        /// Floats travel as fixed 32-bit values, which is why their tags use wire type 5 and their
        /// size is always 4 bytes.
        /// </summary>
        public const int PointXFieldNumber = 20;
        private float pointX_;
        [DebuggerNonUserCode]
        public float PointX
        {
            get { return pointX_; }
            set { pointX_ = value; }
        }

        public const int PointYFieldNumber = 21;
        private float pointY_;
        [DebuggerNonUserCode]
        public float PointY
        {
            get { return pointY_; }
            set { pointY_ = value; }
        }

        public const int WaridFieldNumber = 22;
        private int warid_;
        [DebuggerNonUserCode]
        public int Warid
        {
            get { return warid_; }
            set { warid_ = value; }
        }

        public const int StartalkFieldNumber = 23;
        private int startalk_;
        [DebuggerNonUserCode]
        public int Startalk
        {
            get { return startalk_; }
            set { startalk_ = value; }
        }

        public const int EndtalkFieldNumber = 24;
        private int endtalk_;
        [DebuggerNonUserCode]
        public int Endtalk
        {
            get { return endtalk_; }
            set { endtalk_ = value; }
        }

        public const int ForceTalkTypeFieldNumber = 25;
        private int forceTalkType_;
        [DebuggerNonUserCode]
        public int ForceTalkType
        {
            get { return forceTalkType_; }
            set { forceTalkType_ = value; }
        }

        public const int BlackIdFieldNumber = 26;
        private int blackId_;
        [DebuggerNonUserCode]
        public int BlackId
        {
            get { return blackId_; }
            set { blackId_ = value; }
        }

        public const int TrackingNpcIdFieldNumber = 27;
        private int trackingNpcId_;
        [DebuggerNonUserCode]
        public int TrackingNpcId
        {
            get { return trackingNpcId_; }
            set { trackingNpcId_ = value; }
        }

        public const int TrackingGateIdFieldNumber = 28;
        private int trackingGateId_;
        [DebuggerNonUserCode]
        public int TrackingGateId
        {
            get { return trackingGateId_; }
            set { trackingGateId_ = value; }
        }

        public const int FinishTrackingNpcIdFieldNumber = 29;
        private int finishTrackingNpcId_;
        [DebuggerNonUserCode]
        public int FinishTrackingNpcId
        {
            get { return finishTrackingNpcId_; }
            set { finishTrackingNpcId_ = value; }
        }

        public const int FinishTrackingGateIdFieldNumber = 30;
        private int finishTrackingGateId_;
        [DebuggerNonUserCode]
        public int FinishTrackingGateId
        {
            get { return finishTrackingGateId_; }
            set { finishTrackingGateId_ = value; }
        }

        /// <summary>
        /// A non-CFG_Mission argument becomes null through the as cast, and the typed overload then
        /// returns false.
        /// </summary>
        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as CFG_Mission);
        }

        /// <summary>
        /// Compares every serialized field, in field-number order. The Init-derived members are
        /// ignored, so an initialized mission equals an uninitialized copy of itself.
        /// </summary>
        [DebuggerNonUserCode]
        public bool Equals(CFG_Mission other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(other, this)) return true;
            if (ID != other.ID) return false;
            if (Name != other.Name) return false;
            if (Describe != other.Describe) return false;
            if (Target != other.Target) return false;
            if (MissionType != other.MissionType) return false;
            if (ParentsId != other.ParentsId) return false;
            // object.Equals treats two null Conditions as equal and calls UseCondition.Equals
            // otherwise.
            if (!object.Equals(Conditions, other.Conditions)) return false;
            // RepeatedField equality requires the same count and pairwise-equal DutyConfig
            // elements in the same order.
            if (!duties_.Equals(other.duties_)) return false;
            if (ActivNpcId != other.ActivNpcId) return false;
            if (GetNpcId != other.GetNpcId) return false;
            if (GetTalkId != other.GetTalkId) return false;
            if (PreMission != other.PreMission) return false;
            if (ActivMission != other.ActivMission) return false;
            if (TargetNpc != other.TargetNpc) return false;
            if (TargetalkId != other.TargetalkId) return false;
            if (DeliverNpcId != other.DeliverNpcId) return false;
            if (AwardId != other.AwardId) return false;
            if (TalkId != other.TalkId) return false;
            if (TransId != other.TransId) return false;
            if (PointX != other.PointX) return false;
            if (PointY != other.PointY) return false;
            if (Warid != other.Warid) return false;
            if (Startalk != other.Startalk) return false;
            if (Endtalk != other.Endtalk) return false;
            if (ForceTalkType != other.ForceTalkType) return false;
            if (BlackId != other.BlackId) return false;
            if (TrackingNpcId != other.TrackingNpcId) return false;
            if (TrackingGateId != other.TrackingGateId) return false;
            if (FinishTrackingNpcId != other.FinishTrackingNpcId) return false;
            if (FinishTrackingGateId != other.FinishTrackingGateId) return false;
            return true;
        }

        /// <summary>
        /// Starts at 1 and XORs in each non-default field, so fields at their default never change
        /// the hash and equal messages hash alike. Int32.GetHashCode returns the value itself: with
        /// only ID = 5 set and an empty duty list, the result is 1 ^ 5 ^ duties hash.
        /// </summary>
        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            if (ID != 0) hash ^= ID.GetHashCode();
            if (Name != 0) hash ^= Name.GetHashCode();
            if (Describe != 0) hash ^= Describe.GetHashCode();
            if (Target != 0) hash ^= Target.GetHashCode();
            if (MissionType != 0) hash ^= MissionType.GetHashCode();
            if (ParentsId != 0) hash ^= ParentsId.GetHashCode();
            if (conditions_ != null) hash ^= Conditions.GetHashCode();
            // The duty list is always mixed in, even when empty, because the field has no absent
            // state.
            hash ^= duties_.GetHashCode();
            if (ActivNpcId.Length != 0) hash ^= ActivNpcId.GetHashCode();
            if (GetNpcId != 0) hash ^= GetNpcId.GetHashCode();
            if (GetTalkId != 0) hash ^= GetTalkId.GetHashCode();
            if (PreMission != 0) hash ^= PreMission.GetHashCode();
            if (ActivMission != 0) hash ^= ActivMission.GetHashCode();
            if (TargetNpc != 0) hash ^= TargetNpc.GetHashCode();
            if (TargetalkId != 0) hash ^= TargetalkId.GetHashCode();
            if (DeliverNpcId != 0) hash ^= DeliverNpcId.GetHashCode();
            if (AwardId != 0) hash ^= AwardId.GetHashCode();
            if (TalkId != 0) hash ^= TalkId.GetHashCode();
            if (TransId != 0) hash ^= TransId.GetHashCode();
            if (PointX != 0F) hash ^= PointX.GetHashCode();
            if (PointY != 0F) hash ^= PointY.GetHashCode();
            if (Warid != 0) hash ^= Warid.GetHashCode();
            if (Startalk != 0) hash ^= Startalk.GetHashCode();
            if (Endtalk != 0) hash ^= Endtalk.GetHashCode();
            if (ForceTalkType != 0) hash ^= ForceTalkType.GetHashCode();
            if (BlackId != 0) hash ^= BlackId.GetHashCode();
            if (TrackingNpcId != 0) hash ^= TrackingNpcId.GetHashCode();
            if (TrackingGateId != 0) hash ^= TrackingGateId.GetHashCode();
            if (FinishTrackingNpcId != 0) hash ^= FinishTrackingNpcId.GetHashCode();
            if (FinishTrackingGateId != 0) hash ^= FinishTrackingGateId.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            // Produces JSON text of the serialized fields for logs and debugging.
            return JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Writes only fields that differ from their proto3 default (0, 0F, empty string, null
        /// message), in ascending field-number order. Any change here must be mirrored in
        /// CalculateSize, which uses the same tests.
        /// </summary>
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (ID != 0)
            {
                // Tag byte 8 is field 1 with wire type 0 (varint).
                output.WriteRawTag(8);
                output.WriteInt32(ID);
            }
            if (Name != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(Name);
            }
            if (Describe != 0)
            {
                output.WriteRawTag(24);
                output.WriteInt32(Describe);
            }
            if (Target != 0)
            {
                output.WriteRawTag(32);
                output.WriteInt32(Target);
            }
            if (MissionType != 0)
            {
                output.WriteRawTag(40);
                output.WriteInt32(MissionType);
            }
            if (ParentsId != 0)
            {
                output.WriteRawTag(48);
                output.WriteInt32(ParentsId);
            }
            if (conditions_ != null)
            {
                // Tag 58 is field 7 * 8 + 2 (length-delimited); WriteMessage writes the nested
                // size as a prefix and then the UseCondition body.
                output.WriteRawTag(58);
                output.WriteMessage(Conditions);
            }
            // Writes one tag-66 record per duty, in list order; an empty list writes nothing.
            duties_.WriteTo(output, _repeated_duties_codec);
            if (ActivNpcId.Length != 0)
            {
                // Tag 74 is field 9 * 8 + 2: a length-prefixed UTF-8 string.
                output.WriteRawTag(74);
                output.WriteString(ActivNpcId);
            }
            if (GetNpcId != 0)
            {
                output.WriteRawTag(80);
                output.WriteInt32(GetNpcId);
            }
            if (GetTalkId != 0)
            {
                output.WriteRawTag(88);
                output.WriteInt32(GetTalkId);
            }
            if (PreMission != 0)
            {
                output.WriteRawTag(96);
                output.WriteInt32(PreMission);
            }
            if (ActivMission != 0)
            {
                output.WriteRawTag(104);
                output.WriteInt32(ActivMission);
            }
            if (TargetNpc != 0)
            {
                output.WriteRawTag(112);
                output.WriteInt32(TargetNpc);
            }
            if (TargetalkId != 0)
            {
                output.WriteRawTag(120);
                output.WriteInt32(TargetalkId);
            }
            if (DeliverNpcId != 0)
            {
                // From field 16 on, the tag value is 128 or more and takes two varint bytes: 16 *
                // 8 = 128 encodes as 0x80 0x01, written as (128, 1).
                output.WriteRawTag(128, 1);
                output.WriteInt32(DeliverNpcId);
            }
            if (AwardId != 0)
            {
                output.WriteRawTag(136, 1);
                output.WriteInt32(AwardId);
            }
            if (TalkId != 0)
            {
                output.WriteRawTag(144, 1);
                output.WriteInt32(TalkId);
            }
            if (TransId != 0)
            {
                output.WriteRawTag(152, 1);
                output.WriteInt32(TransId);
            }
            if (PointX != 0F)
            {
                // Tag value 20 * 8 + 5 = 165 (fixed32). As a varint its low seven bits, 37, plus
                // the continuation bit give 165, and 165 >> 7 = 1 gives the second byte.
                output.WriteRawTag(165, 1);
                output.WriteFloat(PointX);
            }
            if (PointY != 0F)
            {
                output.WriteRawTag(173, 1);
                output.WriteFloat(PointY);
            }
            if (Warid != 0)
            {
                output.WriteRawTag(176, 1);
                output.WriteInt32(Warid);
            }
            if (Startalk != 0)
            {
                output.WriteRawTag(184, 1);
                output.WriteInt32(Startalk);
            }
            if (Endtalk != 0)
            {
                output.WriteRawTag(192, 1);
                output.WriteInt32(Endtalk);
            }
            if (ForceTalkType != 0)
            {
                output.WriteRawTag(200, 1);
                output.WriteInt32(ForceTalkType);
            }
            if (BlackId != 0)
            {
                output.WriteRawTag(208, 1);
                output.WriteInt32(BlackId);
            }
            if (TrackingNpcId != 0)
            {
                output.WriteRawTag(216, 1);
                output.WriteInt32(TrackingNpcId);
            }
            if (TrackingGateId != 0)
            {
                output.WriteRawTag(224, 1);
                output.WriteInt32(TrackingGateId);
            }
            if (FinishTrackingNpcId != 0)
            {
                output.WriteRawTag(232, 1);
                output.WriteInt32(FinishTrackingNpcId);
            }
            if (FinishTrackingGateId != 0)
            {
                output.WriteRawTag(240, 1);
                output.WriteInt32(FinishTrackingGateId);
            }
        }

        /// <summary>
        /// Must give exactly the number of bytes WriteTo emits, so each field's condition and tag
        /// length here have to match WriteTo.
        /// </summary>
        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            // Fields 1 to 15 have one-byte tags. For example, ID = 300 needs a two-byte varint,
            // giving 1 + 2 = 3 bytes. A negative int32 is sign-extended and takes 10 bytes.
            if (ID != 0) size += 1 + CodedOutputStream.ComputeInt32Size(ID);
            if (Name != 0) size += 1 + CodedOutputStream.ComputeInt32Size(Name);
            if (Describe != 0) size += 1 + CodedOutputStream.ComputeInt32Size(Describe);
            if (Target != 0) size += 1 + CodedOutputStream.ComputeInt32Size(Target);
            if (MissionType != 0) size += 1 + CodedOutputStream.ComputeInt32Size(MissionType);
            if (ParentsId != 0) size += 1 + CodedOutputStream.ComputeInt32Size(ParentsId);
            if (conditions_ != null) size += 1 + CodedOutputStream.ComputeMessageSize(Conditions);
            // Includes each duty's tag, length prefix and body, so an empty list adds 0.
            size += duties_.CalculateSize(_repeated_duties_codec);
            if (ActivNpcId.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(ActivNpcId);
            if (GetNpcId != 0) size += 1 + CodedOutputStream.ComputeInt32Size(GetNpcId);
            if (GetTalkId != 0) size += 1 + CodedOutputStream.ComputeInt32Size(GetTalkId);
            if (PreMission != 0) size += 1 + CodedOutputStream.ComputeInt32Size(PreMission);
            if (ActivMission != 0) size += 1 + CodedOutputStream.ComputeInt32Size(ActivMission);
            if (TargetNpc != 0) size += 1 + CodedOutputStream.ComputeInt32Size(TargetNpc);
            if (TargetalkId != 0) size += 1 + CodedOutputStream.ComputeInt32Size(TargetalkId);
            // Fields 16 to 30 have two-byte tags, hence 2 instead of 1.
            if (DeliverNpcId != 0) size += 2 + CodedOutputStream.ComputeInt32Size(DeliverNpcId);
            if (AwardId != 0) size += 2 + CodedOutputStream.ComputeInt32Size(AwardId);
            if (TalkId != 0) size += 2 + CodedOutputStream.ComputeInt32Size(TalkId);
            if (TransId != 0) size += 2 + CodedOutputStream.ComputeInt32Size(TransId);
            // Two tag bytes plus a fixed four-byte float, whatever the value.
            if (PointX != 0F) size += 2 + 4;
            if (PointY != 0F) size += 2 + 4;
            if (Warid != 0) size += 2 + CodedOutputStream.ComputeInt32Size(Warid);
            if (Startalk != 0) size += 2 + CodedOutputStream.ComputeInt32Size(Startalk);
            if (Endtalk != 0) size += 2 + CodedOutputStream.ComputeInt32Size(Endtalk);
            if (ForceTalkType != 0) size += 2 + CodedOutputStream.ComputeInt32Size(ForceTalkType);
            if (BlackId != 0) size += 2 + CodedOutputStream.ComputeInt32Size(BlackId);
            if (TrackingNpcId != 0) size += 2 + CodedOutputStream.ComputeInt32Size(TrackingNpcId);
            if (TrackingGateId != 0) size += 2 + CodedOutputStream.ComputeInt32Size(TrackingGateId);
            if (FinishTrackingNpcId != 0) size += 2 + CodedOutputStream.ComputeInt32Size(FinishTrackingNpcId);
            if (FinishTrackingGateId != 0) size += 2 + CodedOutputStream.ComputeInt32Size(FinishTrackingGateId);
            return size;
        }

        /// <summary>
        /// Proto3 merge: each non-default scalar in other overwrites this one, so merging can never
        /// reset a field back to 0. A null other leaves this instance unchanged.
        /// </summary>
        [DebuggerNonUserCode]
        public void MergeFrom(CFG_Mission other)
        {
            if (other == null)
            {
                return;
            }
            if (other.ID != 0) ID = other.ID;
            if (other.Name != 0) Name = other.Name;
            if (other.Describe != 0) Describe = other.Describe;
            if (other.Target != 0) Target = other.Target;
            if (other.MissionType != 0) MissionType = other.MissionType;
            if (other.ParentsId != 0) ParentsId = other.ParentsId;
            // Merges field by field into the existing UseCondition, creating an empty one first if
            // needed, so values this side already holds survive wherever other's are 0.
            if (other.conditions_ != null)
            {
                if (conditions_ == null)
                {
                    conditions_ = new CFG_Mission.Types.UseCondition();
                }
                Conditions.MergeFrom(other.Conditions);
            }
            // Appends other's duties after this instance's own; duties are never replaced.
            duties_.Add(other.duties_);
            // An empty ActivNpcId in other does not clear this one.
            if (other.ActivNpcId.Length != 0) ActivNpcId = other.ActivNpcId;
            if (other.GetNpcId != 0) GetNpcId = other.GetNpcId;
            if (other.GetTalkId != 0) GetTalkId = other.GetTalkId;
            if (other.PreMission != 0) PreMission = other.PreMission;
            if (other.ActivMission != 0) ActivMission = other.ActivMission;
            if (other.TargetNpc != 0) TargetNpc = other.TargetNpc;
            if (other.TargetalkId != 0) TargetalkId = other.TargetalkId;
            if (other.DeliverNpcId != 0) DeliverNpcId = other.DeliverNpcId;
            if (other.AwardId != 0) AwardId = other.AwardId;
            if (other.TalkId != 0) TalkId = other.TalkId;
            if (other.TransId != 0) TransId = other.TransId;
            if (other.PointX != 0F) PointX = other.PointX;
            if (other.PointY != 0F) PointY = other.PointY;
            if (other.Warid != 0) Warid = other.Warid;
            if (other.Startalk != 0) Startalk = other.Startalk;
            if (other.Endtalk != 0) Endtalk = other.Endtalk;
            if (other.ForceTalkType != 0) ForceTalkType = other.ForceTalkType;
            if (other.BlackId != 0) BlackId = other.BlackId;
            if (other.TrackingNpcId != 0) TrackingNpcId = other.TrackingNpcId;
            if (other.TrackingGateId != 0) TrackingGateId = other.TrackingGateId;
            if (other.FinishTrackingNpcId != 0) FinishTrackingNpcId = other.FinishTrackingNpcId;
            if (other.FinishTrackingGateId != 0) FinishTrackingGateId = other.FinishTrackingGateId;
        }

        /// <summary>
        /// Reads tags until ReadTag returns 0, which marks the end of the input or of the current
        /// length limit. A scalar seen twice keeps its last value; repeated duties accumulate.
        /// Init-derived members are not touched, so Init has to run after parsing.
        /// </summary>
        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    // Unknown tags are consumed and dropped, so they are not kept for a later
                    // WriteTo.
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        ID = input.ReadInt32();
                        break;
                    case 16:
                        Name = input.ReadInt32();
                        break;
                    case 24:
                        Describe = input.ReadInt32();
                        break;
                    case 32:
                        Target = input.ReadInt32();
                        break;
                    case 40:
                        MissionType = input.ReadInt32();
                        break;
                    case 48:
                        ParentsId = input.ReadInt32();
                        break;
                    // A second occurrence of tag 58 merges into the same UseCondition rather than
                    // replacing it.
                    case 58:
                        if (conditions_ == null)
                        {
                            conditions_ = new CFG_Mission.Types.UseCondition();
                        }
                        input.ReadMessage(conditions_);
                        break;
                    // Each tag-66 record adds one DutyConfig to the end of the list.
                    case 66:
                        duties_.AddEntriesFrom(input, _repeated_duties_codec);
                        break;
                    case 74:
                        ActivNpcId = input.ReadString();
                        break;
                    case 80:
                        GetNpcId = input.ReadInt32();
                        break;
                    case 88:
                        GetTalkId = input.ReadInt32();
                        break;
                    case 96:
                        PreMission = input.ReadInt32();
                        break;
                    case 104:
                        ActivMission = input.ReadInt32();
                        break;
                    case 112:
                        TargetNpc = input.ReadInt32();
                        break;
                    case 120:
                        TargetalkId = input.ReadInt32();
                        break;
                    // ReadTag returns the decoded varint, so the two wire bytes (128, 1) arrive
                    // here as the single value 128.
                    case 128:
                        DeliverNpcId = input.ReadInt32();
                        break;
                    case 136:
                        AwardId = input.ReadInt32();
                        break;
                    case 144:
                        TalkId = input.ReadInt32();
                        break;
                    case 152:
                        TransId = input.ReadInt32();
                        break;
                    // 165 and 173 are fields 20 and 21 with wire type 5, read as four-byte floats.
                    case 165:
                        PointX = input.ReadFloat();
                        break;
                    case 173:
                        PointY = input.ReadFloat();
                        break;
                    case 176:
                        Warid = input.ReadInt32();
                        break;
                    case 184:
                        Startalk = input.ReadInt32();
                        break;
                    case 192:
                        Endtalk = input.ReadInt32();
                        break;
                    case 200:
                        ForceTalkType = input.ReadInt32();
                        break;
                    case 208:
                        BlackId = input.ReadInt32();
                        break;
                    case 216:
                        TrackingNpcId = input.ReadInt32();
                        break;
                    case 224:
                        TrackingGateId = input.ReadInt32();
                        break;
                    case 232:
                        FinishTrackingNpcId = input.ReadInt32();
                        break;
                    case 240:
                        FinishTrackingGateId = input.ReadInt32();
                        break;
                }
            }
        }

        /// <summary>
        /// Holds the message types nested in CFG_Mission; their descriptor order here matches
        /// NestedTypes indexes 0 and 1.
        /// </summary>
        [DebuggerNonUserCode]
        public static class Types
        {
            /// <summary>
            /// A three-integer message stored in CFG_Mission.Conditions. This file only serializes,
            /// copies, compares and merges it; nothing here reads Type, MinVal or MaxVal for game
            /// logic.
            /// </summary>
            public sealed class UseCondition : IMessage<UseCondition>, IMessage, IEquatable<UseCondition>, IDeepCloneable<UseCondition>
            {
                private static readonly MessageParser<UseCondition> _parser = new MessageParser<UseCondition>(() => new UseCondition());

                [DebuggerNonUserCode]
                public static MessageParser<UseCondition> Parser { get { return _parser; } }

                [DebuggerNonUserCode]
                public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
                {
                    // Index 0 must line up with UseCondition's position among the nested types in
                    // the CFG_Mission descriptor.
                    get { return CFG_Mission.Descriptor.NestedTypes[0]; }
                }

                [DebuggerNonUserCode]
                Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor
                {
                    get { return Descriptor; }
                }

                [DebuggerNonUserCode]
                public UseCondition()
                {
                }

                /// <summary>
                /// All three fields are value types, so plain assignment gives a full independent
                /// copy.
                /// </summary>
                [DebuggerNonUserCode]
                public UseCondition(UseCondition other) : this()
                {
                    type_ = other.type_;
                    minVal_ = other.minVal_;
                    maxVal_ = other.maxVal_;
                }

                [DebuggerNonUserCode]
                public UseCondition Clone()
                {
                    return new UseCondition(this);
                }

                public const int TypeFieldNumber = 1;
                private int type_;
                [DebuggerNonUserCode]
                public int Type
                {
                    get { return type_; }
                    set { type_ = value; }
                }

                public const int MinValFieldNumber = 2;
                private int minVal_;
                [DebuggerNonUserCode]
                public int MinVal
                {
                    get { return minVal_; }
                    set { minVal_ = value; }
                }

                public const int MaxValFieldNumber = 3;
                private int maxVal_;
                [DebuggerNonUserCode]
                public int MaxVal
                {
                    get { return maxVal_; }
                    set { maxVal_ = value; }
                }

                [DebuggerNonUserCode]
                public override bool Equals(object other)
                {
                    return Equals(other as UseCondition);
                }

                [DebuggerNonUserCode]
                public bool Equals(UseCondition other)
                {
                    if (ReferenceEquals(other, null)) return false;
                    if (ReferenceEquals(other, this)) return true;
                    if (Type != other.Type) return false;
                    if (MinVal != other.MinVal) return false;
                    if (MaxVal != other.MaxVal) return false;
                    return true;
                }

                /// <summary>
                /// Same scheme as the outer message: start at 1 and XOR in the non-zero fields; for
                /// example Type 2 and MaxVal 7 give 1 ^ 2 ^ 7 = 4.
                /// </summary>
                [DebuggerNonUserCode]
                public override int GetHashCode()
                {
                    int hash = 1;
                    if (Type != 0) hash ^= Type.GetHashCode();
                    if (MinVal != 0) hash ^= MinVal.GetHashCode();
                    if (MaxVal != 0) hash ^= MaxVal.GetHashCode();
                    return hash;
                }

                [DebuggerNonUserCode]
                public override string ToString()
                {
                    return JsonFormatter.ToDiagnosticString(this);
                }

                /// <summary>
                /// Tags 8, 16 and 24 are fields 1 to 3 as varints; fields at 0 are skipped, so an
                /// all-zero condition writes no bytes but still appears as a present, empty message
                /// in the parent.
                /// </summary>
                [DebuggerNonUserCode]
                public void WriteTo(CodedOutputStream output)
                {
                    if (Type != 0)
                    {
                        output.WriteRawTag(8);
                        output.WriteInt32(Type);
                    }
                    if (MinVal != 0)
                    {
                        output.WriteRawTag(16);
                        output.WriteInt32(MinVal);
                    }
                    if (MaxVal != 0)
                    {
                        output.WriteRawTag(24);
                        output.WriteInt32(MaxVal);
                    }
                }

                /// <summary>
                /// Every field number is 15 or lower, so each tag costs one byte.
                /// </summary>
                [DebuggerNonUserCode]
                public int CalculateSize()
                {
                    int size = 0;
                    if (Type != 0) size += 1 + CodedOutputStream.ComputeInt32Size(Type);
                    if (MinVal != 0) size += 1 + CodedOutputStream.ComputeInt32Size(MinVal);
                    if (MaxVal != 0) size += 1 + CodedOutputStream.ComputeInt32Size(MaxVal);
                    return size;
                }

                /// <summary>
                /// Only non-zero values from other overwrite, matching the outer merge rule.
                /// </summary>
                [DebuggerNonUserCode]
                public void MergeFrom(UseCondition other)
                {
                    if (other == null)
                    {
                        return;
                    }
                    if (other.Type != 0) Type = other.Type;
                    if (other.MinVal != 0) MinVal = other.MinVal;
                    if (other.MaxVal != 0) MaxVal = other.MaxVal;
                }

                /// <summary>
                /// When called through the parent's ReadMessage, the loop ends at the nested length
                /// limit, where ReadTag returns 0.
                /// </summary>
                [DebuggerNonUserCode]
                public void MergeFrom(CodedInputStream input)
                {
                    uint tag;
                    while ((tag = input.ReadTag()) != 0)
                    {
                        switch (tag)
                        {
                            default:
                                input.SkipLastField();
                                break;
                            case 8:
                                Type = input.ReadInt32();
                                break;
                            case 16:
                                MinVal = input.ReadInt32();
                                break;
                            case 24:
                                MaxVal = input.ReadInt32();
                                break;
                        }
                    }
                }
            }

            /// <summary>
            /// One mission duty. Init reads DutyType, TragetId and Val from it; P1 and P2 are only
            /// serialized, copied, compared and merged here.
            /// </summary>
            public sealed class DutyConfig : IMessage<DutyConfig>, IMessage, IEquatable<DutyConfig>, IDeepCloneable<DutyConfig>
            {
                private static readonly MessageParser<DutyConfig> _parser = new MessageParser<DutyConfig>(() => new DutyConfig());

                [DebuggerNonUserCode]
                public static MessageParser<DutyConfig> Parser { get { return _parser; } }

                [DebuggerNonUserCode]
                public static Google.Protobuf.Reflection.MessageDescriptor Descriptor
                {
                    // Index 1 must line up with DutyConfig's position among the nested types in
                    // the CFG_Mission descriptor.
                    get { return CFG_Mission.Descriptor.NestedTypes[1]; }
                }

                [DebuggerNonUserCode]
                Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor
                {
                    get { return Descriptor; }
                }

                [DebuggerNonUserCode]
                public DutyConfig()
                {
                }

                /// <summary>
                /// All five fields are ints, so this copy is complete.
                /// </summary>
                [DebuggerNonUserCode]
                public DutyConfig(DutyConfig other) : this()
                {
                    dutyType_ = other.dutyType_;
                    tragetId_ = other.tragetId_;
                    val_ = other.val_;
                    p1_ = other.p1_;
                    p2_ = other.p2_;
                }

                [DebuggerNonUserCode]
                public DutyConfig Clone()
                {
                    return new DutyConfig(this);
                }

                public const int DutyTypeFieldNumber = 1;
                private int dutyType_;
                [DebuggerNonUserCode]
                public int DutyType
                {
                    get { return dutyType_; }
                    set { dutyType_ = value; }
                }

                public const int TragetIdFieldNumber = 2;
                private int tragetId_;
                [DebuggerNonUserCode]
                public int TragetId
                {
                    get { return tragetId_; }
                    set { tragetId_ = value; }
                }

                public const int ValFieldNumber = 3;
                private int val_;
                [DebuggerNonUserCode]
                public int Val
                {
                    get { return val_; }
                    set { val_ = value; }
                }

                public const int P1FieldNumber = 4;
                private int p1_;
                [DebuggerNonUserCode]
                public int P1
                {
                    get { return p1_; }
                    set { p1_ = value; }
                }

                public const int P2FieldNumber = 5;
                private int p2_;
                [DebuggerNonUserCode]
                public int P2
                {
                    get { return p2_; }
                    set { p2_ = value; }
                }

                [DebuggerNonUserCode]
                public override bool Equals(object other)
                {
                    return Equals(other as DutyConfig);
                }

                /// <summary>
                /// Compares all five fields; order in the parent list matters, but it is checked by
                /// RepeatedField, not here.
                /// </summary>
                [DebuggerNonUserCode]
                public bool Equals(DutyConfig other)
                {
                    if (ReferenceEquals(other, null)) return false;
                    if (ReferenceEquals(other, this)) return true;
                    if (DutyType != other.DutyType) return false;
                    if (TragetId != other.TragetId) return false;
                    if (Val != other.Val) return false;
                    if (P1 != other.P1) return false;
                    if (P2 != other.P2) return false;
                    return true;
                }

                /// <summary>
                /// XOR of the non-zero fields onto 1; two duties with the same values in swapped
                /// fields can hash alike, which Equals then tells apart.
                /// </summary>
                [DebuggerNonUserCode]
                public override int GetHashCode()
                {
                    int hash = 1;
                    if (DutyType != 0) hash ^= DutyType.GetHashCode();
                    if (TragetId != 0) hash ^= TragetId.GetHashCode();
                    if (Val != 0) hash ^= Val.GetHashCode();
                    if (P1 != 0) hash ^= P1.GetHashCode();
                    if (P2 != 0) hash ^= P2.GetHashCode();
                    return hash;
                }

                [DebuggerNonUserCode]
                public override string ToString()
                {
                    return JsonFormatter.ToDiagnosticString(this);
                }

                /// <summary>
                /// Tags 8 to 40 are fields 1 to 5 as varints; zero fields are left out, and reading
                /// treats them as 0.
                /// </summary>
                [DebuggerNonUserCode]
                public void WriteTo(CodedOutputStream output)
                {
                    if (DutyType != 0)
                    {
                        output.WriteRawTag(8);
                        output.WriteInt32(DutyType);
                    }
                    if (TragetId != 0)
                    {
                        output.WriteRawTag(16);
                        output.WriteInt32(TragetId);
                    }
                    if (Val != 0)
                    {
                        output.WriteRawTag(24);
                        output.WriteInt32(Val);
                    }
                    if (P1 != 0)
                    {
                        output.WriteRawTag(32);
                        output.WriteInt32(P1);
                    }
                    if (P2 != 0)
                    {
                        output.WriteRawTag(40);
                        output.WriteInt32(P2);
                    }
                }

                /// <summary>
                /// All five field numbers are 15 or lower, so each tag adds one byte before its
                /// varint value.
                /// </summary>
                [DebuggerNonUserCode]
                public int CalculateSize()
                {
                    int size = 0;
                    if (DutyType != 0) size += 1 + CodedOutputStream.ComputeInt32Size(DutyType);
                    if (TragetId != 0) size += 1 + CodedOutputStream.ComputeInt32Size(TragetId);
                    if (Val != 0) size += 1 + CodedOutputStream.ComputeInt32Size(Val);
                    if (P1 != 0) size += 1 + CodedOutputStream.ComputeInt32Size(P1);
                    if (P2 != 0) size += 1 + CodedOutputStream.ComputeInt32Size(P2);
                    return size;
                }

                /// <summary>
                /// Non-zero values from other overwrite; zeros in other leave this duty's values
                /// unchanged.
                /// </summary>
                [DebuggerNonUserCode]
                public void MergeFrom(DutyConfig other)
                {
                    if (other == null)
                    {
                        return;
                    }
                    if (other.DutyType != 0) DutyType = other.DutyType;
                    if (other.TragetId != 0) TragetId = other.TragetId;
                    if (other.Val != 0) Val = other.Val;
                    if (other.P1 != 0) P1 = other.P1;
                    if (other.P2 != 0) P2 = other.P2;
                }

                /// <summary>
                /// Runs for each tag-66 record inside the length limit set by the parent codec;
                /// unknown tags are skipped.
                /// </summary>
                [DebuggerNonUserCode]
                public void MergeFrom(CodedInputStream input)
                {
                    uint tag;
                    while ((tag = input.ReadTag()) != 0)
                    {
                        switch (tag)
                        {
                            default:
                                input.SkipLastField();
                                break;
                            case 8:
                                DutyType = input.ReadInt32();
                                break;
                            case 16:
                                TragetId = input.ReadInt32();
                                break;
                            case 24:
                                Val = input.ReadInt32();
                                break;
                            case 32:
                                P1 = input.ReadInt32();
                                break;
                            case 40:
                                P2 = input.ReadInt32();
                                break;
                        }
                    }
                }
            }
        }
    }
}
