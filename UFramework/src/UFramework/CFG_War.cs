/*
 * Holds one CFG_War protocol buffer record and converts it to and from the binary wire format with
 * Google.Protobuf. Each value sits in a private backing field behind a property. WriteTo and
 * CalculateSize walk those fields in ascending field-number order and skip any field still at its
 * default of 0, 0F or "", so the two must be changed together. MergeFrom(CodedInputStream) goes
 * the other way, dispatching on each raw tag; the static Parser creates an empty instance and
 * fills it through that method. Two public lists, DisplayedEnemyIds and OpenConditionList, have no
 * field number, and the copy, compare, hash, write and read methods leave them alone.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace UFramework {

  /// <summary>
  /// The message class is sealed. DebuggerNonUserCode on it and on its members tells the debugger
  /// to step over them as non-user code.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CFG_War : pb::IMessage<CFG_War> {
    /// <summary>
    /// This parser is shared by all callers. Its factory yields an empty CFG_War for each parse,
    /// which the parser then fills through MergeFrom(CodedInputStream), so any field absent from
    /// the input keeps its default 0, 0F or "".
    /// </summary>
    private static readonly pb::MessageParser<CFG_War> _parser = new pb::MessageParser<CFG_War>(() => new CFG_War());

    /// <summary>
    /// Leaves every int and float at 0, every string at "" and both public lists empty. WriteTo
    /// emits zero bytes for an instance in this state.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_War() {
    }

    /// <summary>
    /// Copies every wire field by direct assignment. Strings are immutable, so sharing their
    /// references cannot let one copy change the other. DisplayedEnemyIds and OpenConditionList are
    /// not copied, so the new instance keeps the empty lists from its field initialisers.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_War(CFG_War other) : this() {
      // Assigning backing fields bypasses the setters' null checks. No check is needed, because
      // other's strings are never null: every path that sets them starts from "" or passes through
      // CheckNotNull.
      warID_ = other.warID_;
      warNameID_ = other.warNameID_;
      warDescID_ = other.warDescID_;
      warType_ = other.warType_;
      warResName_ = other.warResName_;
      dataResName_ = other.dataResName_;
      bgMusic_ = other.bgMusic_;
      colCnt_ = other.colCnt_;
      rowCnt_ = other.rowCnt_;
      viewHeightMin_ = other.viewHeightMin_;
      viewHeightMax_ = other.viewHeightMax_;
      timeLengthInPrepare_ = other.timeLengthInPrepare_;
      timeLengthInRound_ = other.timeLengthInRound_;
      maxRound_ = other.maxRound_;
      generals_ = other.generals_;
      maxFighterCnt_ = other.maxFighterCnt_;
      enemys_ = other.enemys_;
      challengeCost_ = other.challengeCost_;
      passEx_ = other.passEx_;
      firstPassWood_ = other.firstPassWood_;
      firstPassOre_ = other.firstPassOre_;
      firstPassSpiritOfJade_ = other.firstPassSpiritOfJade_;
      firstPassAcer_ = other.firstPassAcer_;
      firstPassCopper_ = other.firstPassCopper_;
      firstPassRewards_ = other.firstPassRewards_;
      passWood_ = other.passWood_;
      passOre_ = other.passOre_;
      passSpiritOfJade_ = other.passSpiritOfJade_;
      passAcer_ = other.passAcer_;
      passCopper_ = other.passCopper_;
      passFixedRewards_ = other.passFixedRewards_;
      passExFixedRewards_ = other.passExFixedRewards_;
      passRandomRewards_ = other.passRandomRewards_;
      passExRandomRewards_ = other.passExRandomRewards_;
      openConditions_ = other.openConditions_;
      displayedRewardCfg_ = other.displayedRewardCfg_;
      myReinforcementComeRound_ = other.myReinforcementComeRound_;
      myReinforcementDialogID_ = other.myReinforcementDialogID_;
      myReinforcementFighters_ = other.myReinforcementFighters_;
      enemyReinforcementComeRound_ = other.enemyReinforcementComeRound_;
      enemyReinforcementComeDead_ = other.enemyReinforcementComeDead_;
      enemyReinforcementDialogID_ = other.enemyReinforcementDialogID_;
      enemyReinforcementFighters_ = other.enemyReinforcementFighters_;
      winConditionRound_ = other.winConditionRound_;
      winConditionKillFighter_ = other.winConditionKillFighter_;
      warsDes_ = other.warsDes_;
    }

    /// <summary>
    /// Entry point for decoding, as in CFG_War.Parser.ParseFrom(bytes). It hands back the instance
    /// built by the _parser factory after MergeFrom has read the input.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CFG_War> Parser { get { return _parser; } }

    /// <summary>
    /// Looks up this message's schema as the message type at index 0 of CFGWarReflection's file
    /// descriptor. That index must match this message's position in that descriptor, or reflection
    /// and JSON output would describe a different message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::UFramework.CFGWarReflection.Descriptor.MessageTypes[0]; }
    }

    /// <summary>
    /// Explicit interface implementation, so code holding only an IMessage reaches the same static
    /// descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Delegates to the copy constructor. The clone passes Equals against its source, but its two
    /// non-wire lists start empty whatever the source held.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_War Clone() {
      return new CFG_War(this);
    }

    /// <summary>Field number for the "WarID" field.</summary>
    public const int WarIDFieldNumber = 1;
    /// <summary>
    /// Field 1, int32. Its tag is (1 &lt;&lt; 3) | 0 = 8. A value of 0 is the default, so it is
    /// neither written nor taken over by MergeFrom(CFG_War).
    /// </summary>
    private int warID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int WarID {
      get { return warID_; }
      set {
        warID_ = value;
      }
    }

    /// <summary>Field number for the "WarNameID" field.</summary>
    public const int WarNameIDFieldNumber = 2;
    /// <summary>
    /// Field 2, int32, with tag (2 &lt;&lt; 3) | 0 = 16. Each following varint field in the low
    /// range adds 8 to the tag.
    /// </summary>
    private int warNameID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int WarNameID {
      get { return warNameID_; }
      set {
        warNameID_ = value;
      }
    }

    /// <summary>Field number for the "WarDescID" field.</summary>
    public const int WarDescIDFieldNumber = 3;
    private int warDescID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int WarDescID {
      get { return warDescID_; }
      set {
        warDescID_ = value;
      }
    }

    /// <summary>Field number for the "WarType" field.</summary>
    public const int WarTypeFieldNumber = 4;
    private int warType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int WarType {
      get { return warType_; }
      set {
        warType_ = value;
      }
    }

    /// <summary>Field number for the "WarResName" field.</summary>
    public const int WarResNameFieldNumber = 5;
    /// <summary>
    /// Starts as "" rather than null. The Length checks in WriteTo, CalculateSize, GetHashCode and
    /// MergeFrom therefore never meet a null string.
    /// </summary>
    private string warResName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string WarResName {
      get { return warResName_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, which keeps the non-null rule every
        // Length check relies on. To clear this field, assign "" instead.
        warResName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DataResName" field.</summary>
    public const int DataResNameFieldNumber = 6;
    /// <summary>
    /// Field 6 is length-delimited, so its tag is (6 &lt;&lt; 3) | 2 = 50. That is the value
    /// WriteTo emits and MergeFrom matches.
    /// </summary>
    private string dataResName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DataResName {
      get { return dataResName_; }
      set {
        dataResName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BgMusic" field.</summary>
    public const int BgMusicFieldNumber = 7;
    /// <summary>
    /// Field 7, string, tag (7 &lt;&lt; 3) | 2 = 58. Setting it to "" makes it count as absent on
    /// the wire, in hashing and in merges.
    /// </summary>
    private string bgMusic_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string BgMusic {
      get { return bgMusic_; }
      set {
        bgMusic_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ColCnt" field.</summary>
    public const int ColCntFieldNumber = 8;
    /// <summary>
    /// Field 8, int32 varint, tag (8 &lt;&lt; 3) | 0 = 64. Nothing in this class constrains it
    /// against RowCnt or any other field.
    /// </summary>
    private int colCnt_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ColCnt {
      get { return colCnt_; }
      set {
        colCnt_ = value;
      }
    }

    /// <summary>Field number for the "RowCnt" field.</summary>
    public const int RowCntFieldNumber = 9;
    private int rowCnt_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RowCnt {
      get { return rowCnt_; }
      set {
        rowCnt_ = value;
      }
    }

    /// <summary>Field number for the "ViewHeightMin" field.</summary>
    public const int ViewHeightMinFieldNumber = 10;
    /// <summary>
    /// No check ties ViewHeightMin to ViewHeightMax. Any pair of ints, including min above max, is
    /// stored, compared and serialized as given.
    /// </summary>
    private int viewHeightMin_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ViewHeightMin {
      get { return viewHeightMin_; }
      set {
        viewHeightMin_ = value;
      }
    }

    /// <summary>Field number for the "ViewHeightMax" field.</summary>
    public const int ViewHeightMaxFieldNumber = 11;
    private int viewHeightMax_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ViewHeightMax {
      get { return viewHeightMax_; }
      set {
        viewHeightMax_ = value;
      }
    }

    /// <summary>Field number for the "TimeLengthInPrepare" field.</summary>
    public const int TimeLengthInPrepareFieldNumber = 12;
    /// <summary>
    /// Float field 12 uses the fixed 32-bit wire type 5. Its tag is therefore (12 &lt;&lt; 3) | 5 =
    /// 101, and its payload is always 4 bytes, which CalculateSize adds without calling a size
    /// helper.
    /// </summary>
    private float timeLengthInPrepare_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float TimeLengthInPrepare {
      get { return timeLengthInPrepare_; }
      set {
        timeLengthInPrepare_ = value;
      }
    }

    /// <summary>Field number for the "TimeLengthInRound" field.</summary>
    public const int TimeLengthInRoundFieldNumber = 13;
    /// <summary>
    /// Field 13, float, tag (13 &lt;&lt; 3) | 5 = 109. A value of -0F compares equal to 0F, so it
    /// counts as the default and is not written.
    /// </summary>
    private float timeLengthInRound_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float TimeLengthInRound {
      get { return timeLengthInRound_; }
      set {
        timeLengthInRound_ = value;
      }
    }

    /// <summary>Field number for the "MaxRound" field.</summary>
    public const int MaxRoundFieldNumber = 14;
    /// <summary>
    /// Field 14, int32. Negative values are accepted; as int32 varints they take 10 bytes on the
    /// wire, which ComputeInt32Size accounts for.
    /// </summary>
    private int maxRound_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxRound {
      get { return maxRound_; }
      set {
        maxRound_ = value;
      }
    }

    /// <summary>Field number for the "Generals" field.</summary>
    public const int GeneralsFieldNumber = 15;
    /// <summary>
    /// Field 15 is the last field whose tag fits in one byte: (15 &lt;&lt; 3) | 2 = 122, which is
    /// below 128.
    /// </summary>
    private string generals_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Generals {
      get { return generals_; }
      set {
        generals_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MaxFighterCnt" field.</summary>
    public const int MaxFighterCntFieldNumber = 16;
    /// <summary>
    /// Field 16 is the first whose tag needs two varint bytes. (16 &lt;&lt; 3) | 0 = 128 is written
    /// as 128, 1, which is why CalculateSize adds 2 for the tag from here on.
    /// </summary>
    private int maxFighterCnt_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxFighterCnt {
      get { return maxFighterCnt_; }
      set {
        maxFighterCnt_ = value;
      }
    }

    /// <summary>Field number for the "Enemys" field.</summary>
    public const int EnemysFieldNumber = 17;
    /// <summary>
    /// Held as a plain string. Nothing in this class parses or validates its contents; it is only
    /// compared, hashed, written and read as text.
    /// </summary>
    private string enemys_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Enemys {
      get { return enemys_; }
      set {
        enemys_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ChallengeCost" field.</summary>
    public const int ChallengeCostFieldNumber = 18;
    private int challengeCost_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ChallengeCost {
      get { return challengeCost_; }
      set {
        challengeCost_ = value;
      }
    }

    /// <summary>Field number for the "PassEx" field.</summary>
    public const int PassExFieldNumber = 19;
    /// <summary>
    /// Field 19, string, tag (19 &lt;&lt; 3) | 2 = 154. Because that exceeds 127, it is written as
    /// the two bytes 154, 1.
    /// </summary>
    private string passEx_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PassEx {
      get { return passEx_; }
      set {
        passEx_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "FirstPassWood" field.</summary>
    public const int FirstPassWoodFieldNumber = 20;
    /// <summary>
    /// First of the five int fields 20 to 24. Their two-byte tags run from 160, 1 to 192, 1, rising
    /// by 8 per field number.
    /// </summary>
    private int firstPassWood_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FirstPassWood {
      get { return firstPassWood_; }
      set {
        firstPassWood_ = value;
      }
    }

    /// <summary>Field number for the "FirstPassOre" field.</summary>
    public const int FirstPassOreFieldNumber = 21;
    private int firstPassOre_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FirstPassOre {
      get { return firstPassOre_; }
      set {
        firstPassOre_ = value;
      }
    }

    /// <summary>Field number for the "FirstPassSpiritOfJade" field.</summary>
    public const int FirstPassSpiritOfJadeFieldNumber = 22;
    private int firstPassSpiritOfJade_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FirstPassSpiritOfJade {
      get { return firstPassSpiritOfJade_; }
      set {
        firstPassSpiritOfJade_ = value;
      }
    }

    /// <summary>Field number for the "FirstPassAcer" field.</summary>
    public const int FirstPassAcerFieldNumber = 23;
    private int firstPassAcer_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FirstPassAcer {
      get { return firstPassAcer_; }
      set {
        firstPassAcer_ = value;
      }
    }

    /// <summary>Field number for the "FirstPassCopper" field.</summary>
    public const int FirstPassCopperFieldNumber = 24;
    private int firstPassCopper_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FirstPassCopper {
      get { return firstPassCopper_; }
      set {
        firstPassCopper_ = value;
      }
    }

    /// <summary>Field number for the "FirstPassRewards" field.</summary>
    public const int FirstPassRewardsFieldNumber = 25;
    /// <summary>
    /// Field 25, string, tag (25 &lt;&lt; 3) | 2 = 202, written as 202, 1.
    /// </summary>
    private string firstPassRewards_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FirstPassRewards {
      get { return firstPassRewards_; }
      set {
        firstPassRewards_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PassWood" field.</summary>
    public const int PassWoodFieldNumber = 26;
    /// <summary>
    /// Fields 26 to 30 repeat the pattern of fields 20 to 24, with tags 208, 216, 224, 232 and 240,
    /// each followed by a second byte of 1.
    /// </summary>
    private int passWood_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PassWood {
      get { return passWood_; }
      set {
        passWood_ = value;
      }
    }

    /// <summary>Field number for the "PassOre" field.</summary>
    public const int PassOreFieldNumber = 27;
    private int passOre_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PassOre {
      get { return passOre_; }
      set {
        passOre_ = value;
      }
    }

    /// <summary>Field number for the "PassSpiritOfJade" field.</summary>
    public const int PassSpiritOfJadeFieldNumber = 28;
    private int passSpiritOfJade_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PassSpiritOfJade {
      get { return passSpiritOfJade_; }
      set {
        passSpiritOfJade_ = value;
      }
    }

    /// <summary>Field number for the "PassAcer" field.</summary>
    public const int PassAcerFieldNumber = 29;
    private int passAcer_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PassAcer {
      get { return passAcer_; }
      set {
        passAcer_ = value;
      }
    }

    /// <summary>Field number for the "PassCopper" field.</summary>
    public const int PassCopperFieldNumber = 30;
    private int passCopper_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PassCopper {
      get { return passCopper_; }
      set {
        passCopper_ = value;
      }
    }

    /// <summary>Field number for the "PassFixedRewards" field.</summary>
    public const int PassFixedRewardsFieldNumber = 31;
    /// <summary>
    /// Field 31, string, tag (31 &lt;&lt; 3) | 2 = 250. This is the last tag whose second varint
    /// byte is 1.
    /// </summary>
    private string passFixedRewards_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PassFixedRewards {
      get { return passFixedRewards_; }
      set {
        passFixedRewards_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PassExFixedRewards" field.</summary>
    public const int PassExFixedRewardsFieldNumber = 32;
    /// <summary>
    /// Field 32 moves the tag into a second byte of 2. (32 &lt;&lt; 3) | 2 = 258 = 2 + 2 × 128, so
    /// the bytes are 130 (low seven bits 2 plus the continuation bit) and then 2.
    /// </summary>
    private string passExFixedRewards_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PassExFixedRewards {
      get { return passExFixedRewards_; }
      set {
        passExFixedRewards_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PassRandomRewards" field.</summary>
    public const int PassRandomRewardsFieldNumber = 33;
    private string passRandomRewards_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PassRandomRewards {
      get { return passRandomRewards_; }
      set {
        passRandomRewards_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PassExRandomRewards" field.</summary>
    public const int PassExRandomRewardsFieldNumber = 34;
    private string passExRandomRewards_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PassExRandomRewards {
      get { return passExRandomRewards_; }
      set {
        passExRandomRewards_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "OpenConditions" field.</summary>
    public const int OpenConditionsFieldNumber = 35;
    /// <summary>
    /// Field 35, string, tag 282, written as 154, 2. It is kept as raw text, and nothing in this
    /// class derives OpenConditionList from it or keeps the two in step.
    /// </summary>
    private string openConditions_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OpenConditions {
      get { return openConditions_; }
      set {
        openConditions_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// This list has no field number. WriteTo, CalculateSize, both MergeFrom overloads, Equals,
    /// GetHashCode and the copy constructor all ignore it, so its contents do not survive a
    /// serialize-and-parse round trip or a Clone.
    /// </summary>
    public scg::List<int> DisplayedEnemyIds = new scg::List<int>();

    /// <summary>Field number for the "DisplayedRewardCfg" field.</summary>
    public const int DisplayedRewardCfgFieldNumber = 36;
    /// <summary>
    /// Field 36, int32. Its tag (36 &lt;&lt; 3) | 0 = 288 is written as 160, 2, since 288 - 256 =
    /// 32 and 32 + 128 = 160.
    /// </summary>
    private int displayedRewardCfg_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DisplayedRewardCfg {
      get { return displayedRewardCfg_; }
      set {
        displayedRewardCfg_ = value;
      }
    }

    /// <summary>Field number for the "MyReinforcementComeRound" field.</summary>
    public const int MyReinforcementComeRoundFieldNumber = 37;
    private int myReinforcementComeRound_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MyReinforcementComeRound {
      get { return myReinforcementComeRound_; }
      set {
        myReinforcementComeRound_ = value;
      }
    }

    /// <summary>Field number for the "MyReinforcementDialogID" field.</summary>
    public const int MyReinforcementDialogIDFieldNumber = 38;
    private int myReinforcementDialogID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MyReinforcementDialogID {
      get { return myReinforcementDialogID_; }
      set {
        myReinforcementDialogID_ = value;
      }
    }

    /// <summary>Field number for the "MyReinforcementFighters" field.</summary>
    public const int MyReinforcementFightersFieldNumber = 39;
    /// <summary>
    /// Field 39, string, tag (39 &lt;&lt; 3) | 2 = 314, written as 186, 2, since 314 - 256 = 58 and
    /// 58 + 128 = 186.
    /// </summary>
    private string myReinforcementFighters_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MyReinforcementFighters {
      get { return myReinforcementFighters_; }
      set {
        myReinforcementFighters_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EnemyReinforcementComeRound" field.</summary>
    public const int EnemyReinforcementComeRoundFieldNumber = 40;
    private int enemyReinforcementComeRound_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EnemyReinforcementComeRound {
      get { return enemyReinforcementComeRound_; }
      set {
        enemyReinforcementComeRound_ = value;
      }
    }

    /// <summary>Field number for the "EnemyReinforcementComeDead" field.</summary>
    public const int EnemyReinforcementComeDeadFieldNumber = 41;
    /// <summary>
    /// Field 41, int32, tag 328, written as 200, 2.
    /// </summary>
    private int enemyReinforcementComeDead_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EnemyReinforcementComeDead {
      get { return enemyReinforcementComeDead_; }
      set {
        enemyReinforcementComeDead_ = value;
      }
    }

    /// <summary>Field number for the "EnemyReinforcementDialogID" field.</summary>
    public const int EnemyReinforcementDialogIDFieldNumber = 42;
    private int enemyReinforcementDialogID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EnemyReinforcementDialogID {
      get { return enemyReinforcementDialogID_; }
      set {
        enemyReinforcementDialogID_ = value;
      }
    }

    /// <summary>Field number for the "EnemyReinforcementFighters" field.</summary>
    public const int EnemyReinforcementFightersFieldNumber = 43;
    /// <summary>
    /// Field 43, string, tag (43 &lt;&lt; 3) | 2 = 346, written as 218, 2.
    /// </summary>
    private string enemyReinforcementFighters_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string EnemyReinforcementFighters {
      get { return enemyReinforcementFighters_; }
      set {
        enemyReinforcementFighters_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "WinConditionRound" field.</summary>
    public const int WinConditionRoundFieldNumber = 44;
    private int winConditionRound_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int WinConditionRound {
      get { return winConditionRound_; }
      set {
        winConditionRound_ = value;
      }
    }

    /// <summary>Field number for the "WinConditionKillFighter" field.</summary>
    public const int WinConditionKillFighterFieldNumber = 45;
    private int winConditionKillFighter_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int WinConditionKillFighter {
      get { return winConditionKillFighter_; }
      set {
        winConditionKillFighter_ = value;
      }
    }

    /// <summary>Field number for the "WarsDes" field.</summary>
    public const int WarsDesFieldNumber = 46;
    /// <summary>
    /// Field 46 is the highest field number here and is an int despite its name. Its tag is 368,
    /// written as 240, 2.
    /// </summary>
    private int warsDes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int WarsDes {
      get { return warsDes_; }
      set {
        warsDes_ = value;
      }
    }

    /// <summary>
    /// The as cast yields null for null or for any other type, and the typed overload returns false
    /// for null. Comparing with a non-CFG_War object therefore gives false rather than throwing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CFG_War);
    }

    /// <summary>
    /// Compares every wire field by value in field-number order and returns false at the first
    /// difference. The two public lists are not compared, so messages that differ only there are
    /// equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CFG_War other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The reference check skips all 46 field comparisons when both sides are the same object.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (WarID != other.WarID) return false;
      if (WarNameID != other.WarNameID) return false;
      if (WarDescID != other.WarDescID) return false;
      if (WarType != other.WarType) return false;
      // For strings, == compares contents, so two separately parsed messages holding the same text
      // compare equal.
      if (WarResName != other.WarResName) return false;
      if (DataResName != other.DataResName) return false;
      if (BgMusic != other.BgMusic) return false;
      if (ColCnt != other.ColCnt) return false;
      if (RowCnt != other.RowCnt) return false;
      if (ViewHeightMin != other.ViewHeightMin) return false;
      if (ViewHeightMax != other.ViewHeightMax) return false;
      if (TimeLengthInPrepare != other.TimeLengthInPrepare) return false;
      if (TimeLengthInRound != other.TimeLengthInRound) return false;
      if (MaxRound != other.MaxRound) return false;
      if (Generals != other.Generals) return false;
      if (MaxFighterCnt != other.MaxFighterCnt) return false;
      if (Enemys != other.Enemys) return false;
      if (ChallengeCost != other.ChallengeCost) return false;
      if (PassEx != other.PassEx) return false;
      if (FirstPassWood != other.FirstPassWood) return false;
      if (FirstPassOre != other.FirstPassOre) return false;
      if (FirstPassSpiritOfJade != other.FirstPassSpiritOfJade) return false;
      if (FirstPassAcer != other.FirstPassAcer) return false;
      if (FirstPassCopper != other.FirstPassCopper) return false;
      if (FirstPassRewards != other.FirstPassRewards) return false;
      if (PassWood != other.PassWood) return false;
      if (PassOre != other.PassOre) return false;
      if (PassSpiritOfJade != other.PassSpiritOfJade) return false;
      if (PassAcer != other.PassAcer) return false;
      if (PassCopper != other.PassCopper) return false;
      if (PassFixedRewards != other.PassFixedRewards) return false;
      if (PassExFixedRewards != other.PassExFixedRewards) return false;
      if (PassRandomRewards != other.PassRandomRewards) return false;
      if (PassExRandomRewards != other.PassExRandomRewards) return false;
      if (OpenConditions != other.OpenConditions) return false;
      if (DisplayedRewardCfg != other.DisplayedRewardCfg) return false;
      if (MyReinforcementComeRound != other.MyReinforcementComeRound) return false;
      if (MyReinforcementDialogID != other.MyReinforcementDialogID) return false;
      if (MyReinforcementFighters != other.MyReinforcementFighters) return false;
      if (EnemyReinforcementComeRound != other.EnemyReinforcementComeRound) return false;
      if (EnemyReinforcementComeDead != other.EnemyReinforcementComeDead) return false;
      if (EnemyReinforcementDialogID != other.EnemyReinforcementDialogID) return false;
      if (EnemyReinforcementFighters != other.EnemyReinforcementFighters) return false;
      if (WinConditionRound != other.WinConditionRound) return false;
      if (WinConditionKillFighter != other.WinConditionKillFighter) return false;
      if (WarsDes != other.WarsDes) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field. Skipping defaults keeps equal
      // messages at equal hashes. Because XOR ignores order and cancels equal values, a message
      // with ColCnt = 5 and RowCnt = 5 and everything else default hashes to 1 ^ 5 ^ 5 = 1, the
      // same as an empty message.
      int hash = 1;
      if (WarID != 0) hash ^= WarID.GetHashCode();
      if (WarNameID != 0) hash ^= WarNameID.GetHashCode();
      if (WarDescID != 0) hash ^= WarDescID.GetHashCode();
      if (WarType != 0) hash ^= WarType.GetHashCode();
      // Strings are hashed only when non-empty. Length can be read without a null check because
      // the backing fields are never null.
      if (WarResName.Length != 0) hash ^= WarResName.GetHashCode();
      if (DataResName.Length != 0) hash ^= DataResName.GetHashCode();
      if (BgMusic.Length != 0) hash ^= BgMusic.GetHashCode();
      if (ColCnt != 0) hash ^= ColCnt.GetHashCode();
      if (RowCnt != 0) hash ^= RowCnt.GetHashCode();
      if (ViewHeightMin != 0) hash ^= ViewHeightMin.GetHashCode();
      if (ViewHeightMax != 0) hash ^= ViewHeightMax.GetHashCode();
      // A float is hashed only when it differs from 0F, so 0F and -0F, which compare equal, both
      // contribute nothing.
      if (TimeLengthInPrepare != 0F) hash ^= TimeLengthInPrepare.GetHashCode();
      if (TimeLengthInRound != 0F) hash ^= TimeLengthInRound.GetHashCode();
      if (MaxRound != 0) hash ^= MaxRound.GetHashCode();
      if (Generals.Length != 0) hash ^= Generals.GetHashCode();
      if (MaxFighterCnt != 0) hash ^= MaxFighterCnt.GetHashCode();
      if (Enemys.Length != 0) hash ^= Enemys.GetHashCode();
      if (ChallengeCost != 0) hash ^= ChallengeCost.GetHashCode();
      if (PassEx.Length != 0) hash ^= PassEx.GetHashCode();
      if (FirstPassWood != 0) hash ^= FirstPassWood.GetHashCode();
      if (FirstPassOre != 0) hash ^= FirstPassOre.GetHashCode();
      if (FirstPassSpiritOfJade != 0) hash ^= FirstPassSpiritOfJade.GetHashCode();
      if (FirstPassAcer != 0) hash ^= FirstPassAcer.GetHashCode();
      if (FirstPassCopper != 0) hash ^= FirstPassCopper.GetHashCode();
      if (FirstPassRewards.Length != 0) hash ^= FirstPassRewards.GetHashCode();
      if (PassWood != 0) hash ^= PassWood.GetHashCode();
      if (PassOre != 0) hash ^= PassOre.GetHashCode();
      if (PassSpiritOfJade != 0) hash ^= PassSpiritOfJade.GetHashCode();
      if (PassAcer != 0) hash ^= PassAcer.GetHashCode();
      if (PassCopper != 0) hash ^= PassCopper.GetHashCode();
      if (PassFixedRewards.Length != 0) hash ^= PassFixedRewards.GetHashCode();
      if (PassExFixedRewards.Length != 0) hash ^= PassExFixedRewards.GetHashCode();
      if (PassRandomRewards.Length != 0) hash ^= PassRandomRewards.GetHashCode();
      if (PassExRandomRewards.Length != 0) hash ^= PassExRandomRewards.GetHashCode();
      if (OpenConditions.Length != 0) hash ^= OpenConditions.GetHashCode();
      if (DisplayedRewardCfg != 0) hash ^= DisplayedRewardCfg.GetHashCode();
      if (MyReinforcementComeRound != 0) hash ^= MyReinforcementComeRound.GetHashCode();
      if (MyReinforcementDialogID != 0) hash ^= MyReinforcementDialogID.GetHashCode();
      if (MyReinforcementFighters.Length != 0) hash ^= MyReinforcementFighters.GetHashCode();
      if (EnemyReinforcementComeRound != 0) hash ^= EnemyReinforcementComeRound.GetHashCode();
      if (EnemyReinforcementComeDead != 0) hash ^= EnemyReinforcementComeDead.GetHashCode();
      if (EnemyReinforcementDialogID != 0) hash ^= EnemyReinforcementDialogID.GetHashCode();
      if (EnemyReinforcementFighters.Length != 0) hash ^= EnemyReinforcementFighters.GetHashCode();
      if (WinConditionRound != 0) hash ^= WinConditionRound.GetHashCode();
      if (WinConditionKillFighter != 0) hash ^= WinConditionKillFighter.GetHashCode();
      if (WarsDes != 0) hash ^= WarsDes.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Delegates to JsonFormatter.ToDiagnosticString, which produces JSON text rather than the
      // binary form WriteTo emits.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Emits each non-default field as a tag followed by its value, in ascending field-number
    /// order, so a message holding only defaults writes nothing. Each raw tag is the varint of
    /// (fieldNumber &lt;&lt; 3) | wireType; for example, WarID is field 1 with varint type 0,
    /// giving 8.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (WarID != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(WarID);
      }
      if (WarNameID != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(WarNameID);
      }
      if (WarDescID != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(WarDescID);
      }
      if (WarType != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(WarType);
      }
      if (WarResName.Length != 0) {
        // String tag (5 << 3) | 2 = 42. WriteString writes the UTF-8 byte length and then the
        // bytes.
        output.WriteRawTag(42);
        output.WriteString(WarResName);
      }
      if (DataResName.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(DataResName);
      }
      if (BgMusic.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(BgMusic);
      }
      if (ColCnt != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(ColCnt);
      }
      if (RowCnt != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(RowCnt);
      }
      if (ViewHeightMin != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(ViewHeightMin);
      }
      if (ViewHeightMax != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(ViewHeightMax);
      }
      if (TimeLengthInPrepare != 0F) {
        // Tag 101 marks field 12 as fixed 32-bit, and WriteFloat writes exactly 4 bytes.
        // CalculateSize must charge the same 1 + 4.
        output.WriteRawTag(101);
        output.WriteFloat(TimeLengthInPrepare);
      }
      if (TimeLengthInRound != 0F) {
        output.WriteRawTag(109);
        output.WriteFloat(TimeLengthInRound);
      }
      if (MaxRound != 0) {
        output.WriteRawTag(112);
        output.WriteInt32(MaxRound);
      }
      if (Generals.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(Generals);
      }
      if (MaxFighterCnt != 0) {
        // The two-byte tag 128, 1 is the varint of 128 = (16 << 3) | 0: low seven bits 0 with the
        // continuation bit set (128), then 1.
        output.WriteRawTag(128, 1);
        output.WriteInt32(MaxFighterCnt);
      }
      if (Enemys.Length != 0) {
        output.WriteRawTag(138, 1);
        output.WriteString(Enemys);
      }
      if (ChallengeCost != 0) {
        output.WriteRawTag(144, 1);
        output.WriteInt32(ChallengeCost);
      }
      if (PassEx.Length != 0) {
        output.WriteRawTag(154, 1);
        output.WriteString(PassEx);
      }
      if (FirstPassWood != 0) {
        output.WriteRawTag(160, 1);
        output.WriteInt32(FirstPassWood);
      }
      if (FirstPassOre != 0) {
        output.WriteRawTag(168, 1);
        output.WriteInt32(FirstPassOre);
      }
      if (FirstPassSpiritOfJade != 0) {
        output.WriteRawTag(176, 1);
        output.WriteInt32(FirstPassSpiritOfJade);
      }
      if (FirstPassAcer != 0) {
        output.WriteRawTag(184, 1);
        output.WriteInt32(FirstPassAcer);
      }
      if (FirstPassCopper != 0) {
        output.WriteRawTag(192, 1);
        output.WriteInt32(FirstPassCopper);
      }
      if (FirstPassRewards.Length != 0) {
        output.WriteRawTag(202, 1);
        output.WriteString(FirstPassRewards);
      }
      if (PassWood != 0) {
        output.WriteRawTag(208, 1);
        output.WriteInt32(PassWood);
      }
      if (PassOre != 0) {
        output.WriteRawTag(216, 1);
        output.WriteInt32(PassOre);
      }
      if (PassSpiritOfJade != 0) {
        output.WriteRawTag(224, 1);
        output.WriteInt32(PassSpiritOfJade);
      }
      if (PassAcer != 0) {
        output.WriteRawTag(232, 1);
        output.WriteInt32(PassAcer);
      }
      if (PassCopper != 0) {
        output.WriteRawTag(240, 1);
        output.WriteInt32(PassCopper);
      }
      if (PassFixedRewards.Length != 0) {
        output.WriteRawTag(250, 1);
        output.WriteString(PassFixedRewards);
      }
      if (PassExFixedRewards.Length != 0) {
        // The tag bytes 130, 2 encode 258 = (32 << 3) | 2. From here the second byte is 2 up to
        // field 47, so all remaining fields use it.
        output.WriteRawTag(130, 2);
        output.WriteString(PassExFixedRewards);
      }
      if (PassRandomRewards.Length != 0) {
        output.WriteRawTag(138, 2);
        output.WriteString(PassRandomRewards);
      }
      if (PassExRandomRewards.Length != 0) {
        output.WriteRawTag(146, 2);
        output.WriteString(PassExRandomRewards);
      }
      if (OpenConditions.Length != 0) {
        output.WriteRawTag(154, 2);
        output.WriteString(OpenConditions);
      }
      if (DisplayedRewardCfg != 0) {
        output.WriteRawTag(160, 2);
        output.WriteInt32(DisplayedRewardCfg);
      }
      if (MyReinforcementComeRound != 0) {
        output.WriteRawTag(168, 2);
        output.WriteInt32(MyReinforcementComeRound);
      }
      if (MyReinforcementDialogID != 0) {
        output.WriteRawTag(176, 2);
        output.WriteInt32(MyReinforcementDialogID);
      }
      if (MyReinforcementFighters.Length != 0) {
        output.WriteRawTag(186, 2);
        output.WriteString(MyReinforcementFighters);
      }
      if (EnemyReinforcementComeRound != 0) {
        output.WriteRawTag(192, 2);
        output.WriteInt32(EnemyReinforcementComeRound);
      }
      if (EnemyReinforcementComeDead != 0) {
        output.WriteRawTag(200, 2);
        output.WriteInt32(EnemyReinforcementComeDead);
      }
      if (EnemyReinforcementDialogID != 0) {
        output.WriteRawTag(208, 2);
        output.WriteInt32(EnemyReinforcementDialogID);
      }
      if (EnemyReinforcementFighters.Length != 0) {
        output.WriteRawTag(218, 2);
        output.WriteString(EnemyReinforcementFighters);
      }
      if (WinConditionRound != 0) {
        output.WriteRawTag(224, 2);
        output.WriteInt32(WinConditionRound);
      }
      if (WinConditionKillFighter != 0) {
        output.WriteRawTag(232, 2);
        output.WriteInt32(WinConditionKillFighter);
      }
      if (WarsDes != 0) {
        // Last field written. Any field added after it must appear here, in CalculateSize and in
        // MergeFrom(CodedInputStream) with matching tags.
        output.WriteRawTag(240, 2);
        output.WriteInt32(WarsDes);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (WarID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(WarID);
      }
      if (WarNameID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(WarNameID);
      }
      if (WarDescID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(WarDescID);
      }
      if (WarType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(WarType);
      }
      if (WarResName.Length != 0) {
        // ComputeStringSize covers the length prefix and the UTF-8 bytes. A 3-character ASCII
        // string therefore costs 1 + 1 + 3 = 5 with its tag.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(WarResName);
      }
      if (DataResName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DataResName);
      }
      if (BgMusic.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(BgMusic);
      }
      if (ColCnt != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ColCnt);
      }
      if (RowCnt != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RowCnt);
      }
      if (ViewHeightMin != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ViewHeightMin);
      }
      if (ViewHeightMax != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ViewHeightMax);
      }
      if (TimeLengthInPrepare != 0F) {
        // A float payload is a fixed 4 bytes, plus the 1-byte tag 101, whatever the value.
        size += 1 + 4;
      }
      if (TimeLengthInRound != 0F) {
        size += 1 + 4;
      }
      if (MaxRound != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxRound);
      }
      if (Generals.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Generals);
      }
      if (MaxFighterCnt != 0) {
        // From field 16 on the tag takes 2 bytes, matching the two-byte WriteRawTag calls in
        // WriteTo.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(MaxFighterCnt);
      }
      if (Enemys.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Enemys);
      }
      if (ChallengeCost != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(ChallengeCost);
      }
      if (PassEx.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(PassEx);
      }
      if (FirstPassWood != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(FirstPassWood);
      }
      if (FirstPassOre != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(FirstPassOre);
      }
      if (FirstPassSpiritOfJade != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(FirstPassSpiritOfJade);
      }
      if (FirstPassAcer != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(FirstPassAcer);
      }
      if (FirstPassCopper != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(FirstPassCopper);
      }
      if (FirstPassRewards.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(FirstPassRewards);
      }
      if (PassWood != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(PassWood);
      }
      if (PassOre != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(PassOre);
      }
      if (PassSpiritOfJade != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(PassSpiritOfJade);
      }
      if (PassAcer != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(PassAcer);
      }
      if (PassCopper != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(PassCopper);
      }
      if (PassFixedRewards.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(PassFixedRewards);
      }
      if (PassExFixedRewards.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(PassExFixedRewards);
      }
      if (PassRandomRewards.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(PassRandomRewards);
      }
      if (PassExRandomRewards.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(PassExRandomRewards);
      }
      if (OpenConditions.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(OpenConditions);
      }
      if (DisplayedRewardCfg != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(DisplayedRewardCfg);
      }
      if (MyReinforcementComeRound != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(MyReinforcementComeRound);
      }
      if (MyReinforcementDialogID != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(MyReinforcementDialogID);
      }
      if (MyReinforcementFighters.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(MyReinforcementFighters);
      }
      if (EnemyReinforcementComeRound != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(EnemyReinforcementComeRound);
      }
      if (EnemyReinforcementComeDead != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(EnemyReinforcementComeDead);
      }
      if (EnemyReinforcementDialogID != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(EnemyReinforcementDialogID);
      }
      if (EnemyReinforcementFighters.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(EnemyReinforcementFighters);
      }
      if (WinConditionRound != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(WinConditionRound);
      }
      if (WinConditionKillFighter != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(WinConditionKillFighter);
      }
      if (WarsDes != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(WarsDes);
      }
      return size;
    }

    /// <summary>
    /// Overlays other onto this. Each field of other that is non-zero or non-empty replaces ours,
    /// while default values in other never clear ours. For example, if this.MaxRound is 10 and
    /// other.MaxRound is 0, the result stays 10; if other.MaxRound is 3, it becomes 3. A null other
    /// leaves this unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CFG_War other) {
      if (other == null) {
        return;
      }
      if (other.WarID != 0) {
        WarID = other.WarID;
      }
      if (other.WarNameID != 0) {
        WarNameID = other.WarNameID;
      }
      if (other.WarDescID != 0) {
        WarDescID = other.WarDescID;
      }
      if (other.WarType != 0) {
        WarType = other.WarType;
      }
      if (other.WarResName.Length != 0) {
        // Assignment goes through the property setter, so CheckNotNull runs again on a value that
        // is already non-null.
        WarResName = other.WarResName;
      }
      if (other.DataResName.Length != 0) {
        DataResName = other.DataResName;
      }
      if (other.BgMusic.Length != 0) {
        BgMusic = other.BgMusic;
      }
      if (other.ColCnt != 0) {
        ColCnt = other.ColCnt;
      }
      if (other.RowCnt != 0) {
        RowCnt = other.RowCnt;
      }
      if (other.ViewHeightMin != 0) {
        ViewHeightMin = other.ViewHeightMin;
      }
      if (other.ViewHeightMax != 0) {
        ViewHeightMax = other.ViewHeightMax;
      }
      if (other.TimeLengthInPrepare != 0F) {
        // A -0F in other compares equal to 0F and is not copied, so a positive or negative value
        // already here survives.
        TimeLengthInPrepare = other.TimeLengthInPrepare;
      }
      if (other.TimeLengthInRound != 0F) {
        TimeLengthInRound = other.TimeLengthInRound;
      }
      if (other.MaxRound != 0) {
        MaxRound = other.MaxRound;
      }
      if (other.Generals.Length != 0) {
        Generals = other.Generals;
      }
      if (other.MaxFighterCnt != 0) {
        MaxFighterCnt = other.MaxFighterCnt;
      }
      if (other.Enemys.Length != 0) {
        Enemys = other.Enemys;
      }
      if (other.ChallengeCost != 0) {
        ChallengeCost = other.ChallengeCost;
      }
      if (other.PassEx.Length != 0) {
        PassEx = other.PassEx;
      }
      if (other.FirstPassWood != 0) {
        FirstPassWood = other.FirstPassWood;
      }
      if (other.FirstPassOre != 0) {
        FirstPassOre = other.FirstPassOre;
      }
      if (other.FirstPassSpiritOfJade != 0) {
        FirstPassSpiritOfJade = other.FirstPassSpiritOfJade;
      }
      if (other.FirstPassAcer != 0) {
        FirstPassAcer = other.FirstPassAcer;
      }
      if (other.FirstPassCopper != 0) {
        FirstPassCopper = other.FirstPassCopper;
      }
      if (other.FirstPassRewards.Length != 0) {
        FirstPassRewards = other.FirstPassRewards;
      }
      if (other.PassWood != 0) {
        PassWood = other.PassWood;
      }
      if (other.PassOre != 0) {
        PassOre = other.PassOre;
      }
      if (other.PassSpiritOfJade != 0) {
        PassSpiritOfJade = other.PassSpiritOfJade;
      }
      if (other.PassAcer != 0) {
        PassAcer = other.PassAcer;
      }
      if (other.PassCopper != 0) {
        PassCopper = other.PassCopper;
      }
      if (other.PassFixedRewards.Length != 0) {
        PassFixedRewards = other.PassFixedRewards;
      }
      if (other.PassExFixedRewards.Length != 0) {
        PassExFixedRewards = other.PassExFixedRewards;
      }
      if (other.PassRandomRewards.Length != 0) {
        PassRandomRewards = other.PassRandomRewards;
      }
      if (other.PassExRandomRewards.Length != 0) {
        PassExRandomRewards = other.PassExRandomRewards;
      }
      if (other.OpenConditions.Length != 0) {
        OpenConditions = other.OpenConditions;
      }
      if (other.DisplayedRewardCfg != 0) {
        DisplayedRewardCfg = other.DisplayedRewardCfg;
      }
      if (other.MyReinforcementComeRound != 0) {
        MyReinforcementComeRound = other.MyReinforcementComeRound;
      }
      if (other.MyReinforcementDialogID != 0) {
        MyReinforcementDialogID = other.MyReinforcementDialogID;
      }
      if (other.MyReinforcementFighters.Length != 0) {
        MyReinforcementFighters = other.MyReinforcementFighters;
      }
      if (other.EnemyReinforcementComeRound != 0) {
        EnemyReinforcementComeRound = other.EnemyReinforcementComeRound;
      }
      if (other.EnemyReinforcementComeDead != 0) {
        EnemyReinforcementComeDead = other.EnemyReinforcementComeDead;
      }
      if (other.EnemyReinforcementDialogID != 0) {
        EnemyReinforcementDialogID = other.EnemyReinforcementDialogID;
      }
      if (other.EnemyReinforcementFighters.Length != 0) {
        EnemyReinforcementFighters = other.EnemyReinforcementFighters;
      }
      if (other.WinConditionRound != 0) {
        WinConditionRound = other.WinConditionRound;
      }
      if (other.WinConditionKillFighter != 0) {
        WinConditionKillFighter = other.WinConditionKillFighter;
      }
      if (other.WarsDes != 0) {
        WarsDes = other.WarsDes;
      }
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of input and assigns each recognised field
    /// through its property. A field that appears twice keeps its last value. Unlike the message
    /// overload, an explicit 0 on the wire does set the field to 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are skipped and their data discarded rather than kept. This includes a
            // known field number sent with an unexpected wire type, because that gives a different
            // tag value.
            input.SkipLastField();
            break;
          case 8: {
            WarID = input.ReadInt32();
            break;
          }
          case 16: {
            WarNameID = input.ReadInt32();
            break;
          }
          case 24: {
            WarDescID = input.ReadInt32();
            break;
          }
          case 32: {
            WarType = input.ReadInt32();
            break;
          }
          case 42: {
            WarResName = input.ReadString();
            break;
          }
          case 50: {
            DataResName = input.ReadString();
            break;
          }
          case 58: {
            BgMusic = input.ReadString();
            break;
          }
          case 64: {
            ColCnt = input.ReadInt32();
            break;
          }
          case 72: {
            RowCnt = input.ReadInt32();
            break;
          }
          case 80: {
            ViewHeightMin = input.ReadInt32();
            break;
          }
          case 88: {
            ViewHeightMax = input.ReadInt32();
            break;
          }
          // Tag 101 is field 12 with wire type 5, read as 4 little-endian bytes into a float.
          case 101: {
            TimeLengthInPrepare = input.ReadFloat();
            break;
          }
          case 109: {
            TimeLengthInRound = input.ReadFloat();
            break;
          }
          case 112: {
            MaxRound = input.ReadInt32();
            break;
          }
          case 122: {
            Generals = input.ReadString();
            break;
          }
          // ReadTag returns the whole varint-decoded tag, so the two bytes 128, 1 written by
          // WriteTo arrive here as 128.
          case 128: {
            MaxFighterCnt = input.ReadInt32();
            break;
          }
          case 138: {
            Enemys = input.ReadString();
            break;
          }
          case 144: {
            ChallengeCost = input.ReadInt32();
            break;
          }
          case 154: {
            PassEx = input.ReadString();
            break;
          }
          case 160: {
            FirstPassWood = input.ReadInt32();
            break;
          }
          case 168: {
            FirstPassOre = input.ReadInt32();
            break;
          }
          case 176: {
            FirstPassSpiritOfJade = input.ReadInt32();
            break;
          }
          case 184: {
            FirstPassAcer = input.ReadInt32();
            break;
          }
          case 192: {
            FirstPassCopper = input.ReadInt32();
            break;
          }
          case 202: {
            FirstPassRewards = input.ReadString();
            break;
          }
          case 208: {
            PassWood = input.ReadInt32();
            break;
          }
          case 216: {
            PassOre = input.ReadInt32();
            break;
          }
          case 224: {
            PassSpiritOfJade = input.ReadInt32();
            break;
          }
          case 232: {
            PassAcer = input.ReadInt32();
            break;
          }
          case 240: {
            PassCopper = input.ReadInt32();
            break;
          }
          case 250: {
            PassFixedRewards = input.ReadString();
            break;
          }
          // 258 is the decoded form of the bytes 130, 2, that is 2 + 2 × 128, for string field 32.
          case 258: {
            PassExFixedRewards = input.ReadString();
            break;
          }
          case 266: {
            PassRandomRewards = input.ReadString();
            break;
          }
          case 274: {
            PassExRandomRewards = input.ReadString();
            break;
          }
          case 282: {
            OpenConditions = input.ReadString();
            break;
          }
          case 288: {
            DisplayedRewardCfg = input.ReadInt32();
            break;
          }
          case 296: {
            MyReinforcementComeRound = input.ReadInt32();
            break;
          }
          case 304: {
            MyReinforcementDialogID = input.ReadInt32();
            break;
          }
          case 314: {
            MyReinforcementFighters = input.ReadString();
            break;
          }
          case 320: {
            EnemyReinforcementComeRound = input.ReadInt32();
            break;
          }
          case 328: {
            EnemyReinforcementComeDead = input.ReadInt32();
            break;
          }
          case 336: {
            EnemyReinforcementDialogID = input.ReadInt32();
            break;
          }
          case 346: {
            EnemyReinforcementFighters = input.ReadString();
            break;
          }
          case 352: {
            WinConditionRound = input.ReadInt32();
            break;
          }
          case 360: {
            WinConditionKillFighter = input.ReadInt32();
            break;
          }
          // Tag 368 = (46 << 3) | 0, the last known field. Anything beyond it falls to the default
          // branch and is skipped.
          case 368: {
            WarsDes = input.ReadInt32();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Plain holder for an openType code and a value. It is not a protobuf message and has no
    /// serialization here; this class stores it only in OpenConditionList.
    /// </summary>
    public class OpenCondition {
      public int openType;
      public int value;
      /// <summary>
      /// Zeroes both fields explicitly, the same state the runtime already gives new int fields.
      /// </summary>
      public OpenCondition() {
        openType = 0;
        value = 0;
      }
      /// <summary>
      /// Casts openType straight to WarOpenType without checking it. A C# enum cast accepts any
      /// int, so an unlisted code yields an undefined enum value rather than an error.
      /// </summary>
      public WarOpenType eType {
        get {
          return (WarOpenType)openType;
        }
      }
    }

    /// <summary>
    /// Like DisplayedEnemyIds, this list sits outside the wire format. The message methods never
    /// copy, compare, hash, write or read it, so a Clone or a parse gives an empty list.
    /// </summary>
    public scg::List<OpenCondition> OpenConditionList = new scg::List<OpenCondition>();
  }

}

#endregion Designer generated code
