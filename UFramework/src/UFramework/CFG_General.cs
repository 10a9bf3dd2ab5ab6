/*
 * Holds one record of a configuration table as a protobuf message of 77 numbered fields, mostly
 * int32 and string values plus two nested RewardConfig records, and adds hand-written lookups on
 * top of it. The protobuf members write, size, parse, merge, compare, hash and clone those fields,
 * skipping any field left at its default value. Init splits several semicolon-separated string
 * fields into private lists, which the Get methods then index. Parsing never calls Init, so
 * callers set or parse the fields first, then call Init, then use the getters. The lists take no
 * part in copying, equality, hashing or serialization.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using System.Collections.Generic;

namespace UFramework {

  /// <summary>
  /// 武将表
  /// </summary>
  public sealed class CFG_General : pb::IMessage<CFG_General> {
    /// <summary>
    /// Filled by Init from JobNameId, with each semicolon-separated entry parsed as an int.
    /// GetJobName reads it with a 1-based index. The list stays empty until Init runs, so before
    /// then GetJobName returns 0 for any type of 1 or more.
    /// </summary>
    private List<int> JobNameList = new List<int>(); //称谓列表
    /// <summary>
    /// Filled by Init from JobResIcon, one string per semicolon-separated entry. Empty entries are
    /// kept so positions line up with the source text. GetJobResName reads it with a 1-based index.
    /// </summary>
    private List<string> JobRes = new List<string>(); //职业icon
    /// <summary>
    /// Holds one inner list per semicolon-separated group of TalkHeadResName, each holding that
    /// group's comma-separated entries. GetTalkRes picks the group by a 1-based type and the entry
    /// by a 0-based face index. Example: "a,b;c" gives [[a, b], [c]].
    /// </summary>
    private List<List<string>> TalkRes = new List<List<string>>(); //聊天icon列表
    /// <summary>
    /// Filled by Init from HeadResName split on ';', with empty entries kept. GetHeadResName reads
    /// it 1-based and returns null when the index is past the end.
    /// </summary>
    private List<string> HeadResNameList = new List<string>(); //头像名列表
    /// <summary>
    /// Filled by Init from ResNameInWar split on ';', with empty entries kept. GetResNameInWar
    /// reads it 1-based and returns null past the end.
    /// </summary>
    private List<string> ResNameInWarList = new List<string>(); //战场美术资源列表
    /// <summary>
    /// Filled by Init from the careerIconWar_ backing field split on ';', with empty entries kept.
    /// GetCareerIconForWar reads it 1-based and returns null past the end.
    /// </summary>
    private List<string> CareerIconForWar = new List<string>(); //战场职业icon列表
    /// <summary>
    /// Public, and filled by Init from GradeItemCount: empty entries are dropped and each remaining
    /// entry is parsed as an int. GetGradeCount indexes it 0-based with no range check, unlike the
    /// 1-based private-list getters.
    /// </summary>
    public List<int> GradeCountList = new List<int>(); //升级所需物品列表
    /// <summary>
    /// Filled by Init from TransITemCount in the same way as GradeCountList. GetMetempsychosisCount
    /// indexes it 0-based with no range check.
    /// </summary>
    public List<int> MetempsychosisCountList = new List<int>(); //转生所需物品列表

    
    /// <summary>
    /// Returns one entry of TalkRes. Type picks the group counting from 1, and Face picks the entry
    /// inside it counting from 0, with -1 meaning the first entry. Trace with TalkHeadResName
    /// "a,b;c" after Init: GetTalkRes(1) returns "a", GetTalkRes(1, 1) returns "b", GetTalkRes(2)
    /// returns "c", and GetTalkRes(3) returns an empty string because there are only two groups.
    /// </summary>
    public string GetTalkRes(int type, int Face = -1) {
      // The group exists when Count is greater than type - 1. With two groups, type 2 passes (2 >
      // 1) and type 3 fails (2 > 2 is false). Face is not range-checked, so a Face past the
      // group's end throws ArgumentOutOfRangeException from the list indexer.
      if (TalkRes.Count > type - 1)
      {
        var res = TalkRes[type-1];
        // -1 is the parameter default, so callers that pass no face get the group's first entry.
        // Every group built by Init has an index 0, because Split returns at least one element.
        if (Face == -1)
        {
          return res[0];
        }
        return res[Face];
      }
      // Out-of-range groups yield string.Empty here. The head, war-resource and career-icon
      // getters yield null instead, so callers must test for the form their own getter uses.
      return string.Empty;
    }
    
    /// <summary>
    /// Maps a 1-based type to the int parsed from the matching JobNameId entry. For example, type 2
    /// with JobNameId "10;20" returns 20. It returns 0 when type is past the end of the list,
    /// including when Init has not run.
    /// </summary>
    public int GetJobName(int type)
    {
      if (JobNameList.Count > type-1)
      {
        return JobNameList[type-1];
      }
      return 0;
    }
    
    /// <summary>
    /// Maps a 1-based type to the matching JobResIcon entry, and returns string.Empty past the end.
    /// Because Init keeps empty entries, "a;;c" makes type 2 return an empty string while type 3
    /// returns "c".
    /// </summary>
    public string GetJobResName(int type)
    {
      if (JobRes.Count > type-1)
      {
        return JobRes[type-1];
      }
      return string.Empty;
    }

    /// <summary>
    /// Maps a 1-based type to the matching HeadResName entry. It returns null rather than an empty
    /// string when type is past the end of the list.
    /// </summary>
    public string GetHeadResName(int type)
    {
      if (HeadResNameList.Count > type-1)
      {
        return HeadResNameList[type-1];
      }
      return null;
    }
    
    /// <summary>
    /// Does the same 1-based lookup over the entries of ResNameInWar, returning null for a type
    /// beyond the last entry. For example, "x;y" gives "y" for type 2 and null for type 3.
    /// </summary>
    public string GetResNameInWar(int type)
    {
      if (ResNameInWarList.Count > type-1)
      {
        return ResNameInWarList[type-1];
      }
      return null;
    }

    /// <summary>
    /// Does the same 1-based lookup over the entries split from careerIconWar_, returning null for
    /// a type beyond the last entry.
    /// </summary>
    public string GetCareerIconForWar(int type)
    {
      if (CareerIconForWar.Count > type-1)
      {
        return CareerIconForWar[type-1];
      }
      return null;
    }
    /// <summary>
    /// Returns the GradeItemCount entry at a 0-based position: with "5;10;20", an argument of 0
    /// gives 5 and 2 gives 20. There is no bounds check, so an argument below 0 or at or past Count
    /// throws ArgumentOutOfRangeException. Any call made before Init throws the same way.
    /// </summary>
    public int GetGradeCount(int MetempsychosisCount)
    {
        return GradeCountList[MetempsychosisCount];
    }

    /// <summary>
    /// Returns the TransITemCount entry at a 0-based position; for example, 1 with "2;4" gives 4.
    /// An out-of-range argument, or a call before Init, throws ArgumentOutOfRangeException from the
    /// list indexer.
    /// </summary>
    public int GetMetempsychosisCount(int MetempsychosisCount)
    {
      return MetempsychosisCountList[MetempsychosisCount];
    }
    /// <summary>
    /// Builds every lookup list from the string fields, so it must run after those fields hold
    /// their final values, whether set through the properties, MergeFrom or Parser. It only appends
    /// and never clears, so the lists hold the entries of every call made on this instance.
    /// </summary>
    public void Init()
    {
        // RemoveEmptyEntries drops blank entries before int.Parse sees them, so "3;;5;" yields [3,
        // 5] and an empty JobNameId yields an empty list. A remaining entry such as "x" makes
        // int.Parse throw FormatException, which stops Init partway with only the earlier lists
        // filled.
        var JobNameArr = JobNameId.Split(new[] { ';' }, global::System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < JobNameArr.Length; i++)
        {
          JobNameList.Add(int.Parse(JobNameArr[i]));
        }

        // Plain Split keeps empty entries, so positions match the source text. "a;;c" gives three
        // entries with an empty one in the middle, and a trailing ';' adds an empty last entry,
        // which the 1-based getter returns instead of null.
        var HeadResNameArr = HeadResName.Split(';');
        for (int i = 0; i < HeadResNameArr.Length; i++)
        {
          HeadResNameList.Add(HeadResNameArr[i]);
        }
        
        // Splits the same way as the head names, so the war-resource entries stay in source order
        // and type N reads the Nth entry.
        var ResNameInWarArr = ResNameInWar.Split(';');
        for (int i = 0; i < ResNameInWarArr.Length; i++)
        {
          ResNameInWarList.Add(ResNameInWarArr[i]);
        }
        
        // Empty entries are kept here too, so GetJobResName can return an empty string for an
        // in-range type as well as for an out-of-range one.
        var JobResIconArr = JobResIcon.Split(';');

        for (int i = 0; i < JobResIconArr.Length; i++)
        {
          JobRes.Add(JobResIconArr[i]);
        }
        // Blank entries are removed before parsing, so the positions GetGradeCount uses count only
        // non-empty entries: "5;;7" puts 7 at position 1, not 2.
        var countArr = GradeItemCount.Split(new[] { ';' }, global::System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < countArr.Length; i++)
        {
          GradeCountList.Add(int.Parse(countArr[i]));
        }
        
        // Parsed the same way as GradeItemCount. A non-numeric entry throws FormatException after
        // the earlier lists have already been filled.
        var countArr1 = TransITemCount.Split(new[] { ';' }, global::System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < countArr1.Length; i++)
        {
          MetempsychosisCountList.Add(int.Parse(countArr1[i]));
        }

        // Reads the backing field rather than the CareerIconWar property. Both yield the same
        // string, and empty entries are kept as in the other resource lists.
        var careerIconArr = careerIconWar_.Split(';');
        for (int i = 0; i < careerIconArr.Length; i++)
        {
          CareerIconForWar.Add(careerIconArr[i]);
        }

        
        // Splits in two levels: ';' separates groups and ',' separates entries inside a group.
        // Each group becomes its own inner list, appended to TalkRes in source order.
        var headResName = TalkHeadResName.Split(';');
        for (int i = 0; i < headResName.Length; i++)
        {
          var faceRes = new List<string>();
          // Split returns at least one element, so every inner list has an entry at index 0, which
          // GetTalkRes relies on when Face is -1. For example, "a;" gives the groups [a] and one
          // group holding a single empty entry.
          var faceResArr = headResName[i].Split(',');
          for (int j = 0; j < faceResArr.Length; j++)
          {
            faceRes.Add(faceResArr[j]);
          }
          TalkRes.Add(faceRes);
        }
    }

    /// <summary>
    /// A shared parser that builds a fresh instance through the factory for each parse. Parsed
    /// instances still need Init before their lookup getters return data.
    /// </summary>
    private static readonly pb::MessageParser<CFG_General> _parser = new pb::MessageParser<CFG_General>(() => new CFG_General());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CFG_General> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Returns the first message type of the file descriptor exposed by CFGGeneralReflection. The
      // nested RewardConfig descriptor is taken from this one.
      get { return global::UFramework.CFGGeneralReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// The field initializers leave every int at 0 and every string at "", both RewardConfig
    /// references stay null, and all lookup lists start empty.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_General() {
    }

    /// <summary>
    /// Copies every protobuf field from other, with the two RewardConfig values cloned so the copy
    /// owns its own records. The lists built by Init are not copied, so a copy needs its own Init
    /// call before its getters return data.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_General(CFG_General other) : this() {
      // Assigns backing fields directly, bypassing the setters. The source strings already passed
      // CheckNotNull, so the non-null string invariant still holds in the copy.
      iD_ = other.iD_;
      country_ = other.country_;
      type_ = other.type_;
      jobType_ = other.jobType_;
      level_ = other.level_;
      grade_ = other.grade_;
      transLevel_ = other.transLevel_;
      star_ = other.star_;
      jobNameId_ = other.jobNameId_;
      jobResIcon_ = other.jobResIcon_;
      desId_ = other.desId_;
      careerIconWar_ = other.careerIconWar_;
      defSkillID_ = other.defSkillID_;
      activeSkillID_ = other.activeSkillID_;
      passiveSkillID1_ = other.passiveSkillID1_;
      passiveSkillID2_ = other.passiveSkillID2_;
      nameId_ = other.nameId_;
      holdWeapons_ = other.holdWeapons_;
      headResName_ = other.headResName_;
      talkHeadResName_ = other.talkHeadResName_;
      resNameInWar_ = other.resNameInWar_;
      minAtkDis_ = other.minAtkDis_;
      maxAtkDis_ = other.maxAtkDis_;
      hp_ = other.hp_;
      power_ = other.power_;
      technique_ = other.technique_;
      speed_ = other.speed_;
      lucky_ = other.lucky_;
      garrison_ = other.garrison_;
      magicAgainest_ = other.magicAgainest_;
      physical_ = other.physical_;
      moveAbility_ = other.moveAbility_;
      hpLevDistribution_ = other.hpLevDistribution_;
      powerLevDistribution_ = other.powerLevDistribution_;
      techniqueLevDistribution_ = other.techniqueLevDistribution_;
      speedLevDistribution_ = other.speedLevDistribution_;
      luckyLevDistribution_ = other.luckyLevDistribution_;
      garrisonLevDistribution_ = other.garrisonLevDistribution_;
      magicAgainestLevDistribution_ = other.magicAgainestLevDistribution_;
      physicalLevDistribution_ = other.physicalLevDistribution_;
      moveAbilityLevDistribution_ = other.moveAbilityLevDistribution_;
      hpEvolutionGain_ = other.hpEvolutionGain_;
      powerEvolutionGain_ = other.powerEvolutionGain_;
      techniqueEvolutionGain_ = other.techniqueEvolutionGain_;
      speedEvolutionGain_ = other.speedEvolutionGain_;
      luckyEvolutionGain_ = other.luckyEvolutionGain_;
      garrisonEvolutionGain_ = other.garrisonEvolutionGain_;
      magicAgainestEvolutionGain_ = other.magicAgainestEvolutionGain_;
      physicalEvolutionGain_ = other.physicalEvolutionGain_;
      moveAbilityEvolutionGain_ = other.moveAbilityEvolutionGain_;
      hpRelifereRrievePercent_ = other.hpRelifereRrievePercent_;
      powerRelifereRrievePercent_ = other.powerRelifereRrievePercent_;
      techniqueRelifereRrievePercent_ = other.techniqueRelifereRrievePercent_;
      speedRelifereRrievePercent_ = other.speedRelifereRrievePercent_;
      luckyRelifereRrievePercent_ = other.luckyRelifereRrievePercent_;
      garrisonRelifereRrievePercent_ = other.garrisonRelifereRrievePercent_;
      magicAgainestRelifereRrievePercent_ = other.magicAgainestRelifereRrievePercent_;
      physicalRelifereRrievePercent_ = other.physicalRelifereRrievePercent_;
      moveAbilityRelifereRrievePercent_ = other.moveAbilityRelifereRrievePercent_;
      levAttPointRegion00_ = other.levAttPointRegion00_;
      levAttPointRegion01_ = other.levAttPointRegion01_;
      levAttPointRegion02_ = other.levAttPointRegion02_;
      levAttPointRegion03_ = other.levAttPointRegion03_;
      itemIds_ = other.itemIds_;
      aI_ = other.aI_;
      generalItemId_ = other.generalItemId_;
      gradeItemCount_ = other.gradeItemCount_;
      transITemCount_ = other.transITemCount_;
      defSound_ = other.defSound_;
      reliveTime_ = other.reliveTime_;
      // Tests the backing field for null before cloning, so an absent cost stays null in the copy
      // instead of becoming an empty record.
      ReliveCost = other.reliveCost_ != null ? other.ReliveCost.Clone() : null;
      RestoreCost = other.restoreCost_ != null ? other.RestoreCost.Clone() : null;
      defAction_ = other.defAction_;
      defActionCrit_ = other.defActionCrit_;
      atkAction_ = other.atkAction_;
      atkActionCrit_ = other.atkActionCrit_;
      dodgeAction_ = other.dodgeAction_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CFG_General Clone() {
      // Delegates to the copy constructor, so the clone has the same protobuf fields and empty
      // lookup lists.
      return new CFG_General(this);
    }

    /// <summary>
    /// Field numbers are encoded into tags as field number times 8 plus the wire type. For example,
    /// ID's number 1 with varint wire type 0 becomes tag 8 in WriteTo and in the parsing switch.
    /// </summary>
    public const int IDFieldNumber = 1;
    private int iD_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ID {
      get { return iD_; }
      set {
        iD_ = value;
      }
    }

    public const int CountryFieldNumber = 2;
    private int country_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Country {
      get { return country_; }
      set {
        country_ = value;
      }
    }

    public const int TypeFieldNumber = 3;
    private int type_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    public const int JobTypeFieldNumber = 4;
    private int jobType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int JobType {
      get { return jobType_; }
      set {
        jobType_ = value;
      }
    }

    public const int LevelFieldNumber = 5;
    private int level_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    public const int GradeFieldNumber = 6;
    private int grade_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Grade {
      get { return grade_; }
      set {
        grade_ = value;
      }
    }

    public const int TransLevelFieldNumber = 7;
    private int transLevel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TransLevel {
      get { return transLevel_; }
      set {
        transLevel_ = value;
      }
    }

    public const int StarFieldNumber = 8;
    private int star_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Star {
      get { return star_; }
      set {
        star_ = value;
      }
    }

    public const int JobNameIdFieldNumber = 9;
    private string jobNameId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string JobNameId {
      // Init parses this text into JobNameList as semicolon-separated integers, dropping blank
      // entries.
      get { return jobNameId_; }
      set {
        // String setters pass the value through ProtoPreconditions.CheckNotNull, which throws
        // ArgumentNullException for null. These fields are therefore never null, so Equals,
        // GetHashCode, WriteTo and CalculateSize can read .Length without checks.
        jobNameId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int JobResIconFieldNumber = 10;
    private string jobResIcon_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string JobResIcon {
      // Init splits this text on ';' into JobRes, keeping empty entries.
      get { return jobResIcon_; }
      set {
        jobResIcon_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int DesIdFieldNumber = 11;
    private int desId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DesId {
      get { return desId_; }
      set {
        desId_ = value;
      }
    }

    public const int CareerIconWarFieldNumber = 12;
    private string careerIconWar_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string CareerIconWar {
      // Init splits this text on ';' into CareerIconForWar, reading the backing field directly.
      get { return careerIconWar_; }
      set {
        careerIconWar_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int DefSkillIDFieldNumber = 13;
    private int defSkillID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DefSkillID {
      get { return defSkillID_; }
      set {
        defSkillID_ = value;
      }
    }

    public const int ActiveSkillIDFieldNumber = 14;
    private int activeSkillID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ActiveSkillID {
      get { return activeSkillID_; }
      set {
        activeSkillID_ = value;
      }
    }

    public const int PassiveSkillID1FieldNumber = 15;
    private int passiveSkillID1_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PassiveSkillID1 {
      get { return passiveSkillID1_; }
      set {
        passiveSkillID1_ = value;
      }
    }

    public const int PassiveSkillID2FieldNumber = 16;
    private int passiveSkillID2_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PassiveSkillID2 {
      get { return passiveSkillID2_; }
      set {
        passiveSkillID2_ = value;
      }
    }

    public const int NameIdFieldNumber = 17;
    private int nameId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NameId {
      get { return nameId_; }
      set {
        nameId_ = value;
      }
    }

    public const int HoldWeaponsFieldNumber = 18;
    private int holdWeapons_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int HoldWeapons {
      get { return holdWeapons_; }
      set {
        holdWeapons_ = value;
      }
    }

    public const int HeadResNameFieldNumber = 19;
    private string headResName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string HeadResName {
      // Init splits this text on ';' into HeadResNameList, keeping empty entries.
      get { return headResName_; }
      set {
        headResName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int TalkHeadResNameFieldNumber = 20;
    private string talkHeadResName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TalkHeadResName {
      // Init splits this text first on ';' into groups, then on ',' into entries, to build
      // TalkRes.
      get { return talkHeadResName_; }
      set {
        talkHeadResName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ResNameInWarFieldNumber = 21;
    private string resNameInWar_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ResNameInWar {
      // Init splits this text on ';' into ResNameInWarList, keeping empty entries.
      get { return resNameInWar_; }
      set {
        resNameInWar_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int MinAtkDisFieldNumber = 22;
    private int minAtkDis_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MinAtkDis {
      get { return minAtkDis_; }
      set {
        minAtkDis_ = value;
      }
    }

    public const int MaxAtkDisFieldNumber = 23;
    private int maxAtkDis_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxAtkDis {
      get { return maxAtkDis_; }
      set {
        maxAtkDis_ = value;
      }
    }

    public const int HpFieldNumber = 24;
    private int hp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Hp {
      get { return hp_; }
      set {
        hp_ = value;
      }
    }

    public const int PowerFieldNumber = 25;
    private int power_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Power {
      get { return power_; }
      set {
        power_ = value;
      }
    }

    public const int TechniqueFieldNumber = 26;
    private int technique_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Technique {
      get { return technique_; }
      set {
        technique_ = value;
      }
    }

    public const int SpeedFieldNumber = 27;
    private int speed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Speed {
      get { return speed_; }
      set {
        speed_ = value;
      }
    }

    public const int LuckyFieldNumber = 28;
    private int lucky_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Lucky {
      get { return lucky_; }
      set {
        lucky_ = value;
      }
    }

    public const int GarrisonFieldNumber = 29;
    private int garrison_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Garrison {
      get { return garrison_; }
      set {
        garrison_ = value;
      }
    }

    public const int MagicAgainestFieldNumber = 30;
    private int magicAgainest_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MagicAgainest {
      get { return magicAgainest_; }
      set {
        magicAgainest_ = value;
      }
    }

    public const int PhysicalFieldNumber = 31;
    private int physical_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Physical {
      get { return physical_; }
      set {
        physical_ = value;
      }
    }

    public const int MoveAbilityFieldNumber = 32;
    private int moveAbility_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MoveAbility {
      get { return moveAbility_; }
      set {
        moveAbility_ = value;
      }
    }

    public const int HpLevDistributionFieldNumber = 33;
    private int hpLevDistribution_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int HpLevDistribution {
      get { return hpLevDistribution_; }
      set {
        hpLevDistribution_ = value;
      }
    }

    public const int PowerLevDistributionFieldNumber = 34;
    private int powerLevDistribution_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PowerLevDistribution {
      get { return powerLevDistribution_; }
      set {
        powerLevDistribution_ = value;
      }
    }

    public const int TechniqueLevDistributionFieldNumber = 35;
    private int techniqueLevDistribution_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TechniqueLevDistribution {
      get { return techniqueLevDistribution_; }
      set {
        techniqueLevDistribution_ = value;
      }
    }

    public const int SpeedLevDistributionFieldNumber = 36;
    private int speedLevDistribution_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SpeedLevDistribution {
      get { return speedLevDistribution_; }
      set {
        speedLevDistribution_ = value;
      }
    }

    public const int LuckyLevDistributionFieldNumber = 37;
    private int luckyLevDistribution_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LuckyLevDistribution {
      get { return luckyLevDistribution_; }
      set {
        luckyLevDistribution_ = value;
      }
    }

    public const int GarrisonLevDistributionFieldNumber = 38;
    private int garrisonLevDistribution_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GarrisonLevDistribution {
      get { return garrisonLevDistribution_; }
      set {
        garrisonLevDistribution_ = value;
      }
    }

    public const int MagicAgainestLevDistributionFieldNumber = 39;
    private int magicAgainestLevDistribution_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MagicAgainestLevDistribution {
      get { return magicAgainestLevDistribution_; }
      set {
        magicAgainestLevDistribution_ = value;
      }
    }

    public const int PhysicalLevDistributionFieldNumber = 40;
    private int physicalLevDistribution_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PhysicalLevDistribution {
      get { return physicalLevDistribution_; }
      set {
        physicalLevDistribution_ = value;
      }
    }

    public const int MoveAbilityLevDistributionFieldNumber = 41;
    private int moveAbilityLevDistribution_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MoveAbilityLevDistribution {
      get { return moveAbilityLevDistribution_; }
      set {
        moveAbilityLevDistribution_ = value;
      }
    }

    public const int HpEvolutionGainFieldNumber = 42;
    private int hpEvolutionGain_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int HpEvolutionGain {
      get { return hpEvolutionGain_; }
      set {
        hpEvolutionGain_ = value;
      }
    }

    public const int PowerEvolutionGainFieldNumber = 43;
    private int powerEvolutionGain_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PowerEvolutionGain {
      get { return powerEvolutionGain_; }
      set {
        powerEvolutionGain_ = value;
      }
    }

    public const int TechniqueEvolutionGainFieldNumber = 44;
    private int techniqueEvolutionGain_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TechniqueEvolutionGain {
      get { return techniqueEvolutionGain_; }
      set {
        techniqueEvolutionGain_ = value;
      }
    }

    public const int SpeedEvolutionGainFieldNumber = 45;
    private int speedEvolutionGain_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SpeedEvolutionGain {
      get { return speedEvolutionGain_; }
      set {
        speedEvolutionGain_ = value;
      }
    }

    public const int LuckyEvolutionGainFieldNumber = 46;
    private int luckyEvolutionGain_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LuckyEvolutionGain {
      get { return luckyEvolutionGain_; }
      set {
        luckyEvolutionGain_ = value;
      }
    }

    public const int GarrisonEvolutionGainFieldNumber = 47;
    private int garrisonEvolutionGain_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GarrisonEvolutionGain {
      get { return garrisonEvolutionGain_; }
      set {
        garrisonEvolutionGain_ = value;
      }
    }

    public const int MagicAgainestEvolutionGainFieldNumber = 48;
    private int magicAgainestEvolutionGain_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MagicAgainestEvolutionGain {
      get { return magicAgainestEvolutionGain_; }
      set {
        magicAgainestEvolutionGain_ = value;
      }
    }

    public const int PhysicalEvolutionGainFieldNumber = 49;
    private int physicalEvolutionGain_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PhysicalEvolutionGain {
      get { return physicalEvolutionGain_; }
      set {
        physicalEvolutionGain_ = value;
      }
    }

    public const int MoveAbilityEvolutionGainFieldNumber = 50;
    private int moveAbilityEvolutionGain_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MoveAbilityEvolutionGain {
      get { return moveAbilityEvolutionGain_; }
      set {
        moveAbilityEvolutionGain_ = value;
      }
    }

    public const int HpRelifereRrievePercentFieldNumber = 51;
    private string hpRelifereRrievePercent_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string HpRelifereRrievePercent {
      get { return hpRelifereRrievePercent_; }
      set {
        hpRelifereRrievePercent_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int PowerRelifereRrievePercentFieldNumber = 52;
    private string powerRelifereRrievePercent_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PowerRelifereRrievePercent {
      get { return powerRelifereRrievePercent_; }
      set {
        powerRelifereRrievePercent_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int TechniqueRelifereRrievePercentFieldNumber = 53;
    private string techniqueRelifereRrievePercent_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TechniqueRelifereRrievePercent {
      get { return techniqueRelifereRrievePercent_; }
      set {
        techniqueRelifereRrievePercent_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int SpeedRelifereRrievePercentFieldNumber = 54;
    private string speedRelifereRrievePercent_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SpeedRelifereRrievePercent {
      get { return speedRelifereRrievePercent_; }
      set {
        speedRelifereRrievePercent_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int LuckyRelifereRrievePercentFieldNumber = 55;
    private string luckyRelifereRrievePercent_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LuckyRelifereRrievePercent {
      get { return luckyRelifereRrievePercent_; }
      set {
        luckyRelifereRrievePercent_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int GarrisonRelifereRrievePercentFieldNumber = 56;
    private string garrisonRelifereRrievePercent_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GarrisonRelifereRrievePercent {
      get { return garrisonRelifereRrievePercent_; }
      set {
        garrisonRelifereRrievePercent_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int MagicAgainestRelifereRrievePercentFieldNumber = 57;
    private string magicAgainestRelifereRrievePercent_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MagicAgainestRelifereRrievePercent {
      get { return magicAgainestRelifereRrievePercent_; }
      set {
        magicAgainestRelifereRrievePercent_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int PhysicalRelifereRrievePercentFieldNumber = 58;
    private string physicalRelifereRrievePercent_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PhysicalRelifereRrievePercent {
      get { return physicalRelifereRrievePercent_; }
      set {
        physicalRelifereRrievePercent_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int MoveAbilityRelifereRrievePercentFieldNumber = 59;
    private string moveAbilityRelifereRrievePercent_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MoveAbilityRelifereRrievePercent {
      get { return moveAbilityRelifereRrievePercent_; }
      set {
        moveAbilityRelifereRrievePercent_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int LevAttPointRegion00FieldNumber = 60;
    private string levAttPointRegion00_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LevAttPointRegion00 {
      get { return levAttPointRegion00_; }
      set {
        levAttPointRegion00_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int LevAttPointRegion01FieldNumber = 61;
    private string levAttPointRegion01_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LevAttPointRegion01 {
      get { return levAttPointRegion01_; }
      set {
        levAttPointRegion01_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int LevAttPointRegion02FieldNumber = 62;
    private string levAttPointRegion02_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LevAttPointRegion02 {
      get { return levAttPointRegion02_; }
      set {
        levAttPointRegion02_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int LevAttPointRegion03FieldNumber = 63;
    private string levAttPointRegion03_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string LevAttPointRegion03 {
      get { return levAttPointRegion03_; }
      set {
        levAttPointRegion03_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ItemIdsFieldNumber = 64;
    private string itemIds_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string ItemIds {
      get { return itemIds_; }
      set {
        itemIds_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AIFieldNumber = 65;
    private int aI_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AI {
      get { return aI_; }
      set {
        aI_ = value;
      }
    }

    public const int GeneralItemIdFieldNumber = 66;
    private int generalItemId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GeneralItemId {
      get { return generalItemId_; }
      set {
        generalItemId_ = value;
      }
    }

    public const int GradeItemCountFieldNumber = 67;
    private string gradeItemCount_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string GradeItemCount {
      // Init parses this text as semicolon-separated integers into GradeCountList, dropping blank
      // entries.
      get { return gradeItemCount_; }
      set {
        gradeItemCount_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int TransITemCountFieldNumber = 68;
    private string transITemCount_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TransITemCount {
      // Init parses this text as semicolon-separated integers into MetempsychosisCountList,
      // dropping blank entries.
      get { return transITemCount_; }
      set {
        transITemCount_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int DefSoundFieldNumber = 69;
    private string defSound_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DefSound {
      get { return defSound_; }
      set {
        defSound_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ReliveTimeFieldNumber = 70;
    private int reliveTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ReliveTime {
      get { return reliveTime_; }
      set {
        reliveTime_ = value;
      }
    }

    public const int ReliveCostFieldNumber = 71;
    /// <summary>
    /// A message-typed field with no default instance, where null means the field is absent.
    /// WriteTo, CalculateSize, GetHashCode and MergeFrom all test this backing field for null.
    /// </summary>
    private global::UFramework.CFG_General.Types.RewardConfig reliveCost_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::UFramework.CFG_General.Types.RewardConfig ReliveCost {
      // Returns the held record itself, so changes made through it alter this message.
      get { return reliveCost_; }
      // Unlike the string setters, this setter accepts null, which is how a cost is removed.
      set {
        reliveCost_ = value;
      }
    }

    public const int RestoreCostFieldNumber = 72;
    /// <summary>
    /// Follows the same null-means-absent rule as reliveCost_, under field number 72.
    /// </summary>
    private global::UFramework.CFG_General.Types.RewardConfig restoreCost_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::UFramework.CFG_General.Types.RewardConfig RestoreCost {
      get { return restoreCost_; }
      set {
        restoreCost_ = value;
      }
    }

    public const int DefActionFieldNumber = 73;
    private string defAction_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DefAction {
      get { return defAction_; }
      set {
        defAction_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int DefActionCritFieldNumber = 74;
    private string defActionCrit_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DefActionCrit {
      get { return defActionCrit_; }
      set {
        defActionCrit_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AtkActionFieldNumber = 75;
    private string atkAction_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AtkAction {
      get { return atkAction_; }
      set {
        atkAction_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AtkActionCritFieldNumber = 76;
    private string atkActionCrit_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AtkActionCrit {
      get { return atkActionCrit_; }
      set {
        atkActionCrit_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int DodgeActionFieldNumber = 77;
    private string dodgeAction_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DodgeAction {
      get { return dodgeAction_; }
      set {
        dodgeAction_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CFG_General);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CFG_General other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // A reference to the same instance returns true at once, without the 77 field comparisons.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ID != other.ID) return false;
      if (Country != other.Country) return false;
      if (Type != other.Type) return false;
      if (JobType != other.JobType) return false;
      if (Level != other.Level) return false;
      if (Grade != other.Grade) return false;
      if (TransLevel != other.TransLevel) return false;
      if (Star != other.Star) return false;
      // String fields compare with the != operator, which compares contents ordinally rather than
      // references.
      if (JobNameId != other.JobNameId) return false;
      if (JobResIcon != other.JobResIcon) return false;
      if (DesId != other.DesId) return false;
      if (CareerIconWar != other.CareerIconWar) return false;
      if (DefSkillID != other.DefSkillID) return false;
      if (ActiveSkillID != other.ActiveSkillID) return false;
      if (PassiveSkillID1 != other.PassiveSkillID1) return false;
      if (PassiveSkillID2 != other.PassiveSkillID2) return false;
      if (NameId != other.NameId) return false;
      if (HoldWeapons != other.HoldWeapons) return false;
      if (HeadResName != other.HeadResName) return false;
      if (TalkHeadResName != other.TalkHeadResName) return false;
      if (ResNameInWar != other.ResNameInWar) return false;
      if (MinAtkDis != other.MinAtkDis) return false;
      if (MaxAtkDis != other.MaxAtkDis) return false;
      if (Hp != other.Hp) return false;
      if (Power != other.Power) return false;
      if (Technique != other.Technique) return false;
      if (Speed != other.Speed) return false;
      if (Lucky != other.Lucky) return false;
      if (Garrison != other.Garrison) return false;
      if (MagicAgainest != other.MagicAgainest) return false;
      if (Physical != other.Physical) return false;
      if (MoveAbility != other.MoveAbility) return false;
      if (HpLevDistribution != other.HpLevDistribution) return false;
      if (PowerLevDistribution != other.PowerLevDistribution) return false;
      if (TechniqueLevDistribution != other.TechniqueLevDistribution) return false;
      if (SpeedLevDistribution != other.SpeedLevDistribution) return false;
      if (LuckyLevDistribution != other.LuckyLevDistribution) return false;
      if (GarrisonLevDistribution != other.GarrisonLevDistribution) return false;
      if (MagicAgainestLevDistribution != other.MagicAgainestLevDistribution) return false;
      if (PhysicalLevDistribution != other.PhysicalLevDistribution) return false;
      if (MoveAbilityLevDistribution != other.MoveAbilityLevDistribution) return false;
      if (HpEvolutionGain != other.HpEvolutionGain) return false;
      if (PowerEvolutionGain != other.PowerEvolutionGain) return false;
      if (TechniqueEvolutionGain != other.TechniqueEvolutionGain) return false;
      if (SpeedEvolutionGain != other.SpeedEvolutionGain) return false;
      if (LuckyEvolutionGain != other.LuckyEvolutionGain) return false;
      if (GarrisonEvolutionGain != other.GarrisonEvolutionGain) return false;
      if (MagicAgainestEvolutionGain != other.MagicAgainestEvolutionGain) return false;
      if (PhysicalEvolutionGain != other.PhysicalEvolutionGain) return false;
      if (MoveAbilityEvolutionGain != other.MoveAbilityEvolutionGain) return false;
      if (HpRelifereRrievePercent != other.HpRelifereRrievePercent) return false;
      if (PowerRelifereRrievePercent != other.PowerRelifereRrievePercent) return false;
      if (TechniqueRelifereRrievePercent != other.TechniqueRelifereRrievePercent) return false;
      if (SpeedRelifereRrievePercent != other.SpeedRelifereRrievePercent) return false;
      if (LuckyRelifereRrievePercent != other.LuckyRelifereRrievePercent) return false;
      if (GarrisonRelifereRrievePercent != other.GarrisonRelifereRrievePercent) return false;
      if (MagicAgainestRelifereRrievePercent != other.MagicAgainestRelifereRrievePercent) return false;
      if (PhysicalRelifereRrievePercent != other.PhysicalRelifereRrievePercent) return false;
      if (MoveAbilityRelifereRrievePercent != other.MoveAbilityRelifereRrievePercent) return false;
      if (LevAttPointRegion00 != other.LevAttPointRegion00) return false;
      if (LevAttPointRegion01 != other.LevAttPointRegion01) return false;
      if (LevAttPointRegion02 != other.LevAttPointRegion02) return false;
      if (LevAttPointRegion03 != other.LevAttPointRegion03) return false;
      if (ItemIds != other.ItemIds) return false;
      if (AI != other.AI) return false;
      if (GeneralItemId != other.GeneralItemId) return false;
      if (GradeItemCount != other.GradeItemCount) return false;
      if (TransITemCount != other.TransITemCount) return false;
      if (DefSound != other.DefSound) return false;
      if (ReliveTime != other.ReliveTime) return false;
      // object.Equals treats two nulls as equal and one null as unequal, and otherwise calls
      // RewardConfig.Equals on its three ints.
      if (!object.Equals(ReliveCost, other.ReliveCost)) return false;
      if (!object.Equals(RestoreCost, other.RestoreCost)) return false;
      if (DefAction != other.DefAction) return false;
      if (DefActionCrit != other.DefActionCrit) return false;
      if (AtkAction != other.AtkAction) return false;
      if (AtkActionCrit != other.AtkActionCrit) return false;
      if (DodgeAction != other.DodgeAction) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (ID != 0) hash ^= ID.GetHashCode();
      if (Country != 0) hash ^= Country.GetHashCode();
      if (Type != 0) hash ^= Type.GetHashCode();
      if (JobType != 0) hash ^= JobType.GetHashCode();
      if (Level != 0) hash ^= Level.GetHashCode();
      if (Grade != 0) hash ^= Grade.GetHashCode();
      if (TransLevel != 0) hash ^= TransLevel.GetHashCode();
      if (Star != 0) hash ^= Star.GetHashCode();
      // String fields are skipped when empty and otherwise hashed by content, in line with the
      // value comparison in Equals.
      if (JobNameId.Length != 0) hash ^= JobNameId.GetHashCode();
      if (JobResIcon.Length != 0) hash ^= JobResIcon.GetHashCode();
      if (DesId != 0) hash ^= DesId.GetHashCode();
      if (CareerIconWar.Length != 0) hash ^= CareerIconWar.GetHashCode();
      if (DefSkillID != 0) hash ^= DefSkillID.GetHashCode();
      if (ActiveSkillID != 0) hash ^= ActiveSkillID.GetHashCode();
      if (PassiveSkillID1 != 0) hash ^= PassiveSkillID1.GetHashCode();
      if (PassiveSkillID2 != 0) hash ^= PassiveSkillID2.GetHashCode();
      if (NameId != 0) hash ^= NameId.GetHashCode();
      if (HoldWeapons != 0) hash ^= HoldWeapons.GetHashCode();
      if (HeadResName.Length != 0) hash ^= HeadResName.GetHashCode();
      if (TalkHeadResName.Length != 0) hash ^= TalkHeadResName.GetHashCode();
      if (ResNameInWar.Length != 0) hash ^= ResNameInWar.GetHashCode();
      if (MinAtkDis != 0) hash ^= MinAtkDis.GetHashCode();
      if (MaxAtkDis != 0) hash ^= MaxAtkDis.GetHashCode();
      if (Hp != 0) hash ^= Hp.GetHashCode();
      if (Power != 0) hash ^= Power.GetHashCode();
      if (Technique != 0) hash ^= Technique.GetHashCode();
      if (Speed != 0) hash ^= Speed.GetHashCode();
      if (Lucky != 0) hash ^= Lucky.GetHashCode();
      if (Garrison != 0) hash ^= Garrison.GetHashCode();
      if (MagicAgainest != 0) hash ^= MagicAgainest.GetHashCode();
      if (Physical != 0) hash ^= Physical.GetHashCode();
      if (MoveAbility != 0) hash ^= MoveAbility.GetHashCode();
      if (HpLevDistribution != 0) hash ^= HpLevDistribution.GetHashCode();
      if (PowerLevDistribution != 0) hash ^= PowerLevDistribution.GetHashCode();
      if (TechniqueLevDistribution != 0) hash ^= TechniqueLevDistribution.GetHashCode();
      if (SpeedLevDistribution != 0) hash ^= SpeedLevDistribution.GetHashCode();
      if (LuckyLevDistribution != 0) hash ^= LuckyLevDistribution.GetHashCode();
      if (GarrisonLevDistribution != 0) hash ^= GarrisonLevDistribution.GetHashCode();
      if (MagicAgainestLevDistribution != 0) hash ^= MagicAgainestLevDistribution.GetHashCode();
      if (PhysicalLevDistribution != 0) hash ^= PhysicalLevDistribution.GetHashCode();
      if (MoveAbilityLevDistribution != 0) hash ^= MoveAbilityLevDistribution.GetHashCode();
      if (HpEvolutionGain != 0) hash ^= HpEvolutionGain.GetHashCode();
      if (PowerEvolutionGain != 0) hash ^= PowerEvolutionGain.GetHashCode();
      if (TechniqueEvolutionGain != 0) hash ^= TechniqueEvolutionGain.GetHashCode();
      if (SpeedEvolutionGain != 0) hash ^= SpeedEvolutionGain.GetHashCode();
      if (LuckyEvolutionGain != 0) hash ^= LuckyEvolutionGain.GetHashCode();
      if (GarrisonEvolutionGain != 0) hash ^= GarrisonEvolutionGain.GetHashCode();
      if (MagicAgainestEvolutionGain != 0) hash ^= MagicAgainestEvolutionGain.GetHashCode();
      if (PhysicalEvolutionGain != 0) hash ^= PhysicalEvolutionGain.GetHashCode();
      if (MoveAbilityEvolutionGain != 0) hash ^= MoveAbilityEvolutionGain.GetHashCode();
      if (HpRelifereRrievePercent.Length != 0) hash ^= HpRelifereRrievePercent.GetHashCode();
      if (PowerRelifereRrievePercent.Length != 0) hash ^= PowerRelifereRrievePercent.GetHashCode();
      if (TechniqueRelifereRrievePercent.Length != 0) hash ^= TechniqueRelifereRrievePercent.GetHashCode();
      if (SpeedRelifereRrievePercent.Length != 0) hash ^= SpeedRelifereRrievePercent.GetHashCode();
      if (LuckyRelifereRrievePercent.Length != 0) hash ^= LuckyRelifereRrievePercent.GetHashCode();
      if (GarrisonRelifereRrievePercent.Length != 0) hash ^= GarrisonRelifereRrievePercent.GetHashCode();
      if (MagicAgainestRelifereRrievePercent.Length != 0) hash ^= MagicAgainestRelifereRrievePercent.GetHashCode();
      if (PhysicalRelifereRrievePercent.Length != 0) hash ^= PhysicalRelifereRrievePercent.GetHashCode();
      if (MoveAbilityRelifereRrievePercent.Length != 0) hash ^= MoveAbilityRelifereRrievePercent.GetHashCode();
      if (LevAttPointRegion00.Length != 0) hash ^= LevAttPointRegion00.GetHashCode();
      if (LevAttPointRegion01.Length != 0) hash ^= LevAttPointRegion01.GetHashCode();
      if (LevAttPointRegion02.Length != 0) hash ^= LevAttPointRegion02.GetHashCode();
      if (LevAttPointRegion03.Length != 0) hash ^= LevAttPointRegion03.GetHashCode();
      if (ItemIds.Length != 0) hash ^= ItemIds.GetHashCode();
      if (AI != 0) hash ^= AI.GetHashCode();
      if (GeneralItemId != 0) hash ^= GeneralItemId.GetHashCode();
      if (GradeItemCount.Length != 0) hash ^= GradeItemCount.GetHashCode();
      if (TransITemCount.Length != 0) hash ^= TransITemCount.GetHashCode();
      if (DefSound.Length != 0) hash ^= DefSound.GetHashCode();
      if (ReliveTime != 0) hash ^= ReliveTime.GetHashCode();
      // Even a present record whose fields are all zero changes the hash, because RewardConfig's
      // hash starts at 1, so XOR with it flips the lowest bit.
      if (reliveCost_ != null) hash ^= ReliveCost.GetHashCode();
      if (restoreCost_ != null) hash ^= RestoreCost.GetHashCode();
      if (DefAction.Length != 0) hash ^= DefAction.GetHashCode();
      if (DefActionCrit.Length != 0) hash ^= DefActionCrit.GetHashCode();
      if (AtkAction.Length != 0) hash ^= AtkAction.GetHashCode();
      if (AtkActionCrit.Length != 0) hash ^= AtkActionCrit.GetHashCode();
      if (DodgeAction.Length != 0) hash ^= DodgeAction.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message through JsonFormatter.ToDiagnosticString for logging and debugging
      // output.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ID != 0) {
        // Tag 8 is field 1 shifted left three bits, with wire type 0 for a varint.
        output.WriteRawTag(8);
        output.WriteInt32(ID);
      }
      if (Country != 0) {
        // Tag 16 is field 2 times 8 with wire type 0; each following int field adds 8.
        output.WriteRawTag(16);
        output.WriteInt32(Country);
      }
      if (Type != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Type);
      }
      if (JobType != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(JobType);
      }
      if (Level != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Level);
      }
      if (Grade != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Grade);
      }
      if (TransLevel != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(TransLevel);
      }
      if (Star != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(Star);
      }
      if (JobNameId.Length != 0) {
        // Tag 74 is field 9 times 8 plus wire type 2, the length-delimited type used for strings:
        // 9 * 8 + 2 = 74.
        output.WriteRawTag(74);
        output.WriteString(JobNameId);
      }
      if (JobResIcon.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(JobResIcon);
      }
      if (DesId != 0) {
        // DesId is field 11 as a varint, so 11 * 8 = 88.
        output.WriteRawTag(88);
        output.WriteInt32(DesId);
      }
      if (CareerIconWar.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(CareerIconWar);
      }
      if (DefSkillID != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(DefSkillID);
      }
      if (ActiveSkillID != 0) {
        output.WriteRawTag(112);
        output.WriteInt32(ActiveSkillID);
      }
      if (PassiveSkillID1 != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(PassiveSkillID1);
      }
      if (PassiveSkillID2 != 0) {
        // From field 16 on, the tag value reaches 128 and needs two varint bytes. 16 * 8 = 128 is
        // written as 128 (low seven bits 0, with the continuation bit set) followed by 1.
        output.WriteRawTag(128, 1);
        output.WriteInt32(PassiveSkillID2);
      }
      if (NameId != 0) {
        output.WriteRawTag(136, 1);
        output.WriteInt32(NameId);
      }
      if (HoldWeapons != 0) {
        output.WriteRawTag(144, 1);
        output.WriteInt32(HoldWeapons);
      }
      if (HeadResName.Length != 0) {
        output.WriteRawTag(154, 1);
        output.WriteString(HeadResName);
      }
      if (TalkHeadResName.Length != 0) {
        output.WriteRawTag(162, 1);
        output.WriteString(TalkHeadResName);
      }
      if (ResNameInWar.Length != 0) {
        output.WriteRawTag(170, 1);
        output.WriteString(ResNameInWar);
      }
      if (MinAtkDis != 0) {
        output.WriteRawTag(176, 1);
        output.WriteInt32(MinAtkDis);
      }
      if (MaxAtkDis != 0) {
        output.WriteRawTag(184, 1);
        output.WriteInt32(MaxAtkDis);
      }
      if (Hp != 0) {
        output.WriteRawTag(192, 1);
        output.WriteInt32(Hp);
      }
      if (Power != 0) {
        output.WriteRawTag(200, 1);
        output.WriteInt32(Power);
      }
      if (Technique != 0) {
        output.WriteRawTag(208, 1);
        output.WriteInt32(Technique);
      }
      if (Speed != 0) {
        output.WriteRawTag(216, 1);
        output.WriteInt32(Speed);
      }
      if (Lucky != 0) {
        output.WriteRawTag(224, 1);
        output.WriteInt32(Lucky);
      }
      if (Garrison != 0) {
        output.WriteRawTag(232, 1);
        output.WriteInt32(Garrison);
      }
      if (MagicAgainest != 0) {
        output.WriteRawTag(240, 1);
        output.WriteInt32(MagicAgainest);
      }
      if (Physical != 0) {
        output.WriteRawTag(248, 1);
        output.WriteInt32(Physical);
      }
      if (MoveAbility != 0) {
        // Field 32 gives tag 256, encoded as 128, 2: the low seven bits are 0, and 256 / 128 = 2
        // goes in the second byte.
        output.WriteRawTag(128, 2);
        output.WriteInt32(MoveAbility);
      }
      if (HpLevDistribution != 0) {
        output.WriteRawTag(136, 2);
        output.WriteInt32(HpLevDistribution);
      }
      if (PowerLevDistribution != 0) {
        output.WriteRawTag(144, 2);
        output.WriteInt32(PowerLevDistribution);
      }
      if (TechniqueLevDistribution != 0) {
        output.WriteRawTag(152, 2);
        output.WriteInt32(TechniqueLevDistribution);
      }
      if (SpeedLevDistribution != 0) {
        output.WriteRawTag(160, 2);
        output.WriteInt32(SpeedLevDistribution);
      }
      if (LuckyLevDistribution != 0) {
        output.WriteRawTag(168, 2);
        output.WriteInt32(LuckyLevDistribution);
      }
      if (GarrisonLevDistribution != 0) {
        output.WriteRawTag(176, 2);
        output.WriteInt32(GarrisonLevDistribution);
      }
      if (MagicAgainestLevDistribution != 0) {
        output.WriteRawTag(184, 2);
        output.WriteInt32(MagicAgainestLevDistribution);
      }
      if (PhysicalLevDistribution != 0) {
        output.WriteRawTag(192, 2);
        output.WriteInt32(PhysicalLevDistribution);
      }
      if (MoveAbilityLevDistribution != 0) {
        output.WriteRawTag(200, 2);
        output.WriteInt32(MoveAbilityLevDistribution);
      }
      if (HpEvolutionGain != 0) {
        output.WriteRawTag(208, 2);
        output.WriteInt32(HpEvolutionGain);
      }
      if (PowerEvolutionGain != 0) {
        output.WriteRawTag(216, 2);
        output.WriteInt32(PowerEvolutionGain);
      }
      if (TechniqueEvolutionGain != 0) {
        output.WriteRawTag(224, 2);
        output.WriteInt32(TechniqueEvolutionGain);
      }
      if (SpeedEvolutionGain != 0) {
        output.WriteRawTag(232, 2);
        output.WriteInt32(SpeedEvolutionGain);
      }
      if (LuckyEvolutionGain != 0) {
        output.WriteRawTag(240, 2);
        output.WriteInt32(LuckyEvolutionGain);
      }
      if (GarrisonEvolutionGain != 0) {
        output.WriteRawTag(248, 2);
        output.WriteInt32(GarrisonEvolutionGain);
      }
      if (MagicAgainestEvolutionGain != 0) {
        output.WriteRawTag(128, 3);
        output.WriteInt32(MagicAgainestEvolutionGain);
      }
      if (PhysicalEvolutionGain != 0) {
        output.WriteRawTag(136, 3);
        output.WriteInt32(PhysicalEvolutionGain);
      }
      if (MoveAbilityEvolutionGain != 0) {
        output.WriteRawTag(144, 3);
        output.WriteInt32(MoveAbilityEvolutionGain);
      }
      if (HpRelifereRrievePercent.Length != 0) {
        // Field 51 is a string, so its tag is 51 * 8 + 2 = 410. That splits into 410 % 128 = 26
        // plus the continuation bit, giving 154, and 410 / 128 = 3.
        output.WriteRawTag(154, 3);
        output.WriteString(HpRelifereRrievePercent);
      }
      if (PowerRelifereRrievePercent.Length != 0) {
        output.WriteRawTag(162, 3);
        output.WriteString(PowerRelifereRrievePercent);
      }
      if (TechniqueRelifereRrievePercent.Length != 0) {
        output.WriteRawTag(170, 3);
        output.WriteString(TechniqueRelifereRrievePercent);
      }
      if (SpeedRelifereRrievePercent.Length != 0) {
        output.WriteRawTag(178, 3);
        output.WriteString(SpeedRelifereRrievePercent);
      }
      if (LuckyRelifereRrievePercent.Length != 0) {
        output.WriteRawTag(186, 3);
        output.WriteString(LuckyRelifereRrievePercent);
      }
      if (GarrisonRelifereRrievePercent.Length != 0) {
        output.WriteRawTag(194, 3);
        output.WriteString(GarrisonRelifereRrievePercent);
      }
      if (MagicAgainestRelifereRrievePercent.Length != 0) {
        output.WriteRawTag(202, 3);
        output.WriteString(MagicAgainestRelifereRrievePercent);
      }
      if (PhysicalRelifereRrievePercent.Length != 0) {
        output.WriteRawTag(210, 3);
        output.WriteString(PhysicalRelifereRrievePercent);
      }
      if (MoveAbilityRelifereRrievePercent.Length != 0) {
        output.WriteRawTag(218, 3);
        output.WriteString(MoveAbilityRelifereRrievePercent);
      }
      if (LevAttPointRegion00.Length != 0) {
        output.WriteRawTag(226, 3);
        output.WriteString(LevAttPointRegion00);
      }
      if (LevAttPointRegion01.Length != 0) {
        output.WriteRawTag(234, 3);
        output.WriteString(LevAttPointRegion01);
      }
      if (LevAttPointRegion02.Length != 0) {
        output.WriteRawTag(242, 3);
        output.WriteString(LevAttPointRegion02);
      }
      if (LevAttPointRegion03.Length != 0) {
        output.WriteRawTag(250, 3);
        output.WriteString(LevAttPointRegion03);
      }
      if (ItemIds.Length != 0) {
        // Field 64 as a string: 64 * 8 + 2 = 514 = 4 * 128 + 2, written as 2 + 128 = 130, then 4.
        output.WriteRawTag(130, 4);
        output.WriteString(ItemIds);
      }
      if (AI != 0) {
        // Field 65 as a varint: 65 * 8 = 520 = 4 * 128 + 8, written as 136, then 4.
        output.WriteRawTag(136, 4);
        output.WriteInt32(AI);
      }
      if (GeneralItemId != 0) {
        output.WriteRawTag(144, 4);
        output.WriteInt32(GeneralItemId);
      }
      if (GradeItemCount.Length != 0) {
        output.WriteRawTag(154, 4);
        output.WriteString(GradeItemCount);
      }
      if (TransITemCount.Length != 0) {
        output.WriteRawTag(162, 4);
        output.WriteString(TransITemCount);
      }
      if (DefSound.Length != 0) {
        output.WriteRawTag(170, 4);
        output.WriteString(DefSound);
      }
      if (ReliveTime != 0) {
        output.WriteRawTag(176, 4);
        output.WriteInt32(ReliveTime);
      }
      if (reliveCost_ != null) {
        // Field 71 as a message: 71 * 8 + 2 = 570 = 4 * 128 + 58, written as 58 + 128 = 186, then
        // 4. WriteMessage then writes the record's length followed by its fields.
        output.WriteRawTag(186, 4);
        output.WriteMessage(ReliveCost);
      }
      if (restoreCost_ != null) {
        output.WriteRawTag(194, 4);
        output.WriteMessage(RestoreCost);
      }
      if (DefAction.Length != 0) {
        output.WriteRawTag(202, 4);
        output.WriteString(DefAction);
      }
      if (DefActionCrit.Length != 0) {
        output.WriteRawTag(210, 4);
        output.WriteString(DefActionCrit);
      }
      if (AtkAction.Length != 0) {
        output.WriteRawTag(218, 4);
        output.WriteString(AtkAction);
      }
      if (AtkActionCrit.Length != 0) {
        output.WriteRawTag(226, 4);
        output.WriteString(AtkActionCrit);
      }
      if (DodgeAction.Length != 0) {
        // The last field, 77: 77 * 8 + 2 = 618 = 4 * 128 + 106, written as 234, then 4.
        output.WriteRawTag(234, 4);
        output.WriteString(DodgeAction);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Example: ID 300 adds 1 tag byte plus a 2-byte varint, 3 in all. A negative int32 is
      // sign-extended to 10 varint bytes, so ID -1 adds 11.
      if (ID != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(ID);
      if (Country != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(Country);
      if (Type != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      if (JobType != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(JobType);
      if (Level != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      if (Grade != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(Grade);
      if (TransLevel != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(TransLevel);
      if (Star != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(Star);
      // ComputeStringSize counts the length prefix plus the UTF-8 bytes, so JobNameId "1;2" adds 1
      // + 1 + 3 = 5.
      if (JobNameId.Length != 0) size += 1 + pb::CodedOutputStream.ComputeStringSize(JobNameId);
      if (JobResIcon.Length != 0) size += 1 + pb::CodedOutputStream.ComputeStringSize(JobResIcon);
      if (DesId != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(DesId);
      if (CareerIconWar.Length != 0) size += 1 + pb::CodedOutputStream.ComputeStringSize(CareerIconWar);
      if (DefSkillID != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(DefSkillID);
      if (ActiveSkillID != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(ActiveSkillID);
      if (PassiveSkillID1 != 0) size += 1 + pb::CodedOutputStream.ComputeInt32Size(PassiveSkillID1);
      // From this field the tag constant is 2, matching the two-byte tags WriteTo emits for fields
      // 16 and up.
      if (PassiveSkillID2 != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(PassiveSkillID2);
      if (NameId != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(NameId);
      if (HoldWeapons != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(HoldWeapons);
      if (HeadResName.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(HeadResName);
      if (TalkHeadResName.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(TalkHeadResName);
      if (ResNameInWar.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(ResNameInWar);
      if (MinAtkDis != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(MinAtkDis);
      if (MaxAtkDis != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(MaxAtkDis);
      if (Hp != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(Hp);
      if (Power != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(Power);
      if (Technique != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(Technique);
      if (Speed != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(Speed);
      if (Lucky != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(Lucky);
      if (Garrison != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(Garrison);
      if (MagicAgainest != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(MagicAgainest);
      if (Physical != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(Physical);
      if (MoveAbility != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(MoveAbility);
      if (HpLevDistribution != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(HpLevDistribution);
      if (PowerLevDistribution != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(PowerLevDistribution);
      if (TechniqueLevDistribution != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(TechniqueLevDistribution);
      if (SpeedLevDistribution != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(SpeedLevDistribution);
      if (LuckyLevDistribution != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(LuckyLevDistribution);
      if (GarrisonLevDistribution != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(GarrisonLevDistribution);
      if (MagicAgainestLevDistribution != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(MagicAgainestLevDistribution);
      if (PhysicalLevDistribution != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(PhysicalLevDistribution);
      if (MoveAbilityLevDistribution != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(MoveAbilityLevDistribution);
      if (HpEvolutionGain != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(HpEvolutionGain);
      if (PowerEvolutionGain != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(PowerEvolutionGain);
      if (TechniqueEvolutionGain != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(TechniqueEvolutionGain);
      if (SpeedEvolutionGain != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(SpeedEvolutionGain);
      if (LuckyEvolutionGain != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(LuckyEvolutionGain);
      if (GarrisonEvolutionGain != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(GarrisonEvolutionGain);
      if (MagicAgainestEvolutionGain != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(MagicAgainestEvolutionGain);
      if (PhysicalEvolutionGain != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(PhysicalEvolutionGain);
      if (MoveAbilityEvolutionGain != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(MoveAbilityEvolutionGain);
      if (HpRelifereRrievePercent.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(HpRelifereRrievePercent);
      if (PowerRelifereRrievePercent.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(PowerRelifereRrievePercent);
      if (TechniqueRelifereRrievePercent.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(TechniqueRelifereRrievePercent);
      if (SpeedRelifereRrievePercent.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(SpeedRelifereRrievePercent);
      if (LuckyRelifereRrievePercent.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(LuckyRelifereRrievePercent);
      if (GarrisonRelifereRrievePercent.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(GarrisonRelifereRrievePercent);
      if (MagicAgainestRelifereRrievePercent.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(MagicAgainestRelifereRrievePercent);
      if (PhysicalRelifereRrievePercent.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(PhysicalRelifereRrievePercent);
      if (MoveAbilityRelifereRrievePercent.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(MoveAbilityRelifereRrievePercent);
      if (LevAttPointRegion00.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(LevAttPointRegion00);
      if (LevAttPointRegion01.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(LevAttPointRegion01);
      if (LevAttPointRegion02.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(LevAttPointRegion02);
      if (LevAttPointRegion03.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(LevAttPointRegion03);
      if (ItemIds.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(ItemIds);
      if (AI != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(AI);
      if (GeneralItemId != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(GeneralItemId);
      if (GradeItemCount.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(GradeItemCount);
      if (TransITemCount.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(TransITemCount);
      if (DefSound.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(DefSound);
      if (ReliveTime != 0) size += 2 + pb::CodedOutputStream.ComputeInt32Size(ReliveTime);
      // ComputeMessageSize counts the nested record's length prefix plus its own CalculateSize.
      // For example, a RewardConfig with only Type 1 is 2 bytes, so the field adds 2 + 1 + 2 = 5.
      if (reliveCost_ != null) size += 2 + pb::CodedOutputStream.ComputeMessageSize(ReliveCost);
      if (restoreCost_ != null) size += 2 + pb::CodedOutputStream.ComputeMessageSize(RestoreCost);
      if (DefAction.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(DefAction);
      if (DefActionCrit.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(DefActionCrit);
      if (AtkAction.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(AtkAction);
      if (AtkActionCrit.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(AtkActionCrit);
      if (DodgeAction.Length != 0) size += 2 + pb::CodedOutputStream.ComputeStringSize(DodgeAction);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CFG_General other) {
      if (other == null) {
        return;
      }
      // Example: a local ID of 7 merged with other.ID 0 stays 7; merged with other.ID 9 it becomes
      // 9.
      if (other.ID != 0) ID = other.ID;
      if (other.Country != 0) Country = other.Country;
      if (other.Type != 0) Type = other.Type;
      if (other.JobType != 0) JobType = other.JobType;
      if (other.Level != 0) Level = other.Level;
      if (other.Grade != 0) Grade = other.Grade;
      if (other.TransLevel != 0) TransLevel = other.TransLevel;
      if (other.Star != 0) Star = other.Star;
      // Goes through the property setter, so CheckNotNull still runs, although a non-empty string
      // can never be null here.
      if (other.JobNameId.Length != 0) JobNameId = other.JobNameId;
      if (other.JobResIcon.Length != 0) JobResIcon = other.JobResIcon;
      if (other.DesId != 0) DesId = other.DesId;
      if (other.CareerIconWar.Length != 0) CareerIconWar = other.CareerIconWar;
      if (other.DefSkillID != 0) DefSkillID = other.DefSkillID;
      if (other.ActiveSkillID != 0) ActiveSkillID = other.ActiveSkillID;
      if (other.PassiveSkillID1 != 0) PassiveSkillID1 = other.PassiveSkillID1;
      if (other.PassiveSkillID2 != 0) PassiveSkillID2 = other.PassiveSkillID2;
      if (other.NameId != 0) NameId = other.NameId;
      if (other.HoldWeapons != 0) HoldWeapons = other.HoldWeapons;
      if (other.HeadResName.Length != 0) HeadResName = other.HeadResName;
      if (other.TalkHeadResName.Length != 0) TalkHeadResName = other.TalkHeadResName;
      if (other.ResNameInWar.Length != 0) ResNameInWar = other.ResNameInWar;
      if (other.MinAtkDis != 0) MinAtkDis = other.MinAtkDis;
      if (other.MaxAtkDis != 0) MaxAtkDis = other.MaxAtkDis;
      if (other.Hp != 0) Hp = other.Hp;
      if (other.Power != 0) Power = other.Power;
      if (other.Technique != 0) Technique = other.Technique;
      if (other.Speed != 0) Speed = other.Speed;
      if (other.Lucky != 0) Lucky = other.Lucky;
      if (other.Garrison != 0) Garrison = other.Garrison;
      if (other.MagicAgainest != 0) MagicAgainest = other.MagicAgainest;
      if (other.Physical != 0) Physical = other.Physical;
      if (other.MoveAbility != 0) MoveAbility = other.MoveAbility;
      if (other.HpLevDistribution != 0) HpLevDistribution = other.HpLevDistribution;
      if (other.PowerLevDistribution != 0) PowerLevDistribution = other.PowerLevDistribution;
      if (other.TechniqueLevDistribution != 0) TechniqueLevDistribution = other.TechniqueLevDistribution;
      if (other.SpeedLevDistribution != 0) SpeedLevDistribution = other.SpeedLevDistribution;
      if (other.LuckyLevDistribution != 0) LuckyLevDistribution = other.LuckyLevDistribution;
      if (other.GarrisonLevDistribution != 0) GarrisonLevDistribution = other.GarrisonLevDistribution;
      if (other.MagicAgainestLevDistribution != 0) MagicAgainestLevDistribution = other.MagicAgainestLevDistribution;
      if (other.PhysicalLevDistribution != 0) PhysicalLevDistribution = other.PhysicalLevDistribution;
      if (other.MoveAbilityLevDistribution != 0) MoveAbilityLevDistribution = other.MoveAbilityLevDistribution;
      if (other.HpEvolutionGain != 0) HpEvolutionGain = other.HpEvolutionGain;
      if (other.PowerEvolutionGain != 0) PowerEvolutionGain = other.PowerEvolutionGain;
      if (other.TechniqueEvolutionGain != 0) TechniqueEvolutionGain = other.TechniqueEvolutionGain;
      if (other.SpeedEvolutionGain != 0) SpeedEvolutionGain = other.SpeedEvolutionGain;
      if (other.LuckyEvolutionGain != 0) LuckyEvolutionGain = other.LuckyEvolutionGain;
      if (other.GarrisonEvolutionGain != 0) GarrisonEvolutionGain = other.GarrisonEvolutionGain;
      if (other.MagicAgainestEvolutionGain != 0) MagicAgainestEvolutionGain = other.MagicAgainestEvolutionGain;
      if (other.PhysicalEvolutionGain != 0) PhysicalEvolutionGain = other.PhysicalEvolutionGain;
      if (other.MoveAbilityEvolutionGain != 0) MoveAbilityEvolutionGain = other.MoveAbilityEvolutionGain;
      if (other.HpRelifereRrievePercent.Length != 0) HpRelifereRrievePercent = other.HpRelifereRrievePercent;
      if (other.PowerRelifereRrievePercent.Length != 0) PowerRelifereRrievePercent = other.PowerRelifereRrievePercent;
      if (other.TechniqueRelifereRrievePercent.Length != 0) TechniqueRelifereRrievePercent = other.TechniqueRelifereRrievePercent;
      if (other.SpeedRelifereRrievePercent.Length != 0) SpeedRelifereRrievePercent = other.SpeedRelifereRrievePercent;
      if (other.LuckyRelifereRrievePercent.Length != 0) LuckyRelifereRrievePercent = other.LuckyRelifereRrievePercent;
      if (other.GarrisonRelifereRrievePercent.Length != 0) GarrisonRelifereRrievePercent = other.GarrisonRelifereRrievePercent;
      if (other.MagicAgainestRelifereRrievePercent.Length != 0) MagicAgainestRelifereRrievePercent = other.MagicAgainestRelifereRrievePercent;
      if (other.PhysicalRelifereRrievePercent.Length != 0) PhysicalRelifereRrievePercent = other.PhysicalRelifereRrievePercent;
      if (other.MoveAbilityRelifereRrievePercent.Length != 0) MoveAbilityRelifereRrievePercent = other.MoveAbilityRelifereRrievePercent;
      if (other.LevAttPointRegion00.Length != 0) LevAttPointRegion00 = other.LevAttPointRegion00;
      if (other.LevAttPointRegion01.Length != 0) LevAttPointRegion01 = other.LevAttPointRegion01;
      if (other.LevAttPointRegion02.Length != 0) LevAttPointRegion02 = other.LevAttPointRegion02;
      if (other.LevAttPointRegion03.Length != 0) LevAttPointRegion03 = other.LevAttPointRegion03;
      if (other.ItemIds.Length != 0) ItemIds = other.ItemIds;
      if (other.AI != 0) AI = other.AI;
      if (other.GeneralItemId != 0) GeneralItemId = other.GeneralItemId;
      if (other.GradeItemCount.Length != 0) GradeItemCount = other.GradeItemCount;
      if (other.TransITemCount.Length != 0) TransITemCount = other.TransITemCount;
      if (other.DefSound.Length != 0) DefSound = other.DefSound;
      if (other.ReliveTime != 0) ReliveTime = other.ReliveTime;
      // Cost records merge rather than being replaced. A missing local record is created empty
      // first, then RewardConfig.MergeFrom copies only other's non-zero Type, Count and TpId, so
      // local values survive wherever other has zeros.
      if (other.reliveCost_ != null) {
        if (reliveCost_ == null) {
          reliveCost_ = new global::UFramework.CFG_General.Types.RewardConfig();
        }
        // Merging into a newly created record keeps this instance from holding the same
        // RewardConfig object as other.
        ReliveCost.MergeFrom(other.ReliveCost);
      }
      if (other.restoreCost_ != null) {
        if (restoreCost_ == null) {
          restoreCost_ = new global::UFramework.CFG_General.Types.RewardConfig();
        }
        RestoreCost.MergeFrom(other.RestoreCost);
      }
      if (other.DefAction.Length != 0) DefAction = other.DefAction;
      if (other.DefActionCrit.Length != 0) DefActionCrit = other.DefActionCrit;
      if (other.AtkAction.Length != 0) AtkAction = other.AtkAction;
      if (other.AtkActionCrit.Length != 0) AtkActionCrit = other.AtkActionCrit;
      if (other.DodgeAction.Length != 0) DodgeAction = other.DodgeAction;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags are skipped and not stored, so re-serializing drops them. This includes a
          // known field number arriving with a different wire type, whose full tag matches no
          // case.
          default:
            input.SkipLastField();
            break;
          // Case values are full decoded tags; 8 is field 1 with wire type 0.
          case 8: ID = input.ReadInt32(); break;
          case 16: Country = input.ReadInt32(); break;
          case 24: Type = input.ReadInt32(); break;
          case 32: JobType = input.ReadInt32(); break;
          case 40: Level = input.ReadInt32(); break;
          case 48: Grade = input.ReadInt32(); break;
          case 56: TransLevel = input.ReadInt32(); break;
          case 64: Star = input.ReadInt32(); break;
          // The string field 9 appears as tag 74, that is 9 * 8 + 2, not as 9.
          case 74: JobNameId = input.ReadString(); break;
          case 82: JobResIcon = input.ReadString(); break;
          case 88: DesId = input.ReadInt32(); break;
          case 98: CareerIconWar = input.ReadString(); break;
          case 104: DefSkillID = input.ReadInt32(); break;
          case 112: ActiveSkillID = input.ReadInt32(); break;
          case 120: PassiveSkillID1 = input.ReadInt32(); break;
          // Tags from 128 upward appear here as their full decoded values, such as 128 for field
          // 16, even though WriteTo emits them as two raw bytes.
          case 128: PassiveSkillID2 = input.ReadInt32(); break;
          case 136: NameId = input.ReadInt32(); break;
          case 144: HoldWeapons = input.ReadInt32(); break;
          case 154: HeadResName = input.ReadString(); break;
          case 162: TalkHeadResName = input.ReadString(); break;
          case 170: ResNameInWar = input.ReadString(); break;
          case 176: MinAtkDis = input.ReadInt32(); break;
          case 184: MaxAtkDis = input.ReadInt32(); break;
          case 192: Hp = input.ReadInt32(); break;
          case 200: Power = input.ReadInt32(); break;
          case 208: Technique = input.ReadInt32(); break;
          case 216: Speed = input.ReadInt32(); break;
          case 224: Lucky = input.ReadInt32(); break;
          case 232: Garrison = input.ReadInt32(); break;
          case 240: MagicAgainest = input.ReadInt32(); break;
          case 248: Physical = input.ReadInt32(); break;
          case 256: MoveAbility = input.ReadInt32(); break;
          case 264: HpLevDistribution = input.ReadInt32(); break;
          case 272: PowerLevDistribution = input.ReadInt32(); break;
          case 280: TechniqueLevDistribution = input.ReadInt32(); break;
          case 288: SpeedLevDistribution = input.ReadInt32(); break;
          case 296: LuckyLevDistribution = input.ReadInt32(); break;
          case 304: GarrisonLevDistribution = input.ReadInt32(); break;
          case 312: MagicAgainestLevDistribution = input.ReadInt32(); break;
          case 320: PhysicalLevDistribution = input.ReadInt32(); break;
          case 328: MoveAbilityLevDistribution = input.ReadInt32(); break;
          case 336: HpEvolutionGain = input.ReadInt32(); break;
          case 344: PowerEvolutionGain = input.ReadInt32(); break;
          case 352: TechniqueEvolutionGain = input.ReadInt32(); break;
          case 360: SpeedEvolutionGain = input.ReadInt32(); break;
          case 368: LuckyEvolutionGain = input.ReadInt32(); break;
          case 376: GarrisonEvolutionGain = input.ReadInt32(); break;
          case 384: MagicAgainestEvolutionGain = input.ReadInt32(); break;
          case 392: PhysicalEvolutionGain = input.ReadInt32(); break;
          case 400: MoveAbilityEvolutionGain = input.ReadInt32(); break;
          // 410 is field 51 with wire type 2, matching the bytes 154, 3 that WriteTo emits.
          case 410: HpRelifereRrievePercent = input.ReadString(); break;
          case 418: PowerRelifereRrievePercent = input.ReadString(); break;
          case 426: TechniqueRelifereRrievePercent = input.ReadString(); break;
          case 434: SpeedRelifereRrievePercent = input.ReadString(); break;
          case 442: LuckyRelifereRrievePercent = input.ReadString(); break;
          case 450: GarrisonRelifereRrievePercent = input.ReadString(); break;
          case 458: MagicAgainestRelifereRrievePercent = input.ReadString(); break;
          case 466: PhysicalRelifereRrievePercent = input.ReadString(); break;
          case 474: MoveAbilityRelifereRrievePercent = input.ReadString(); break;
          case 482: LevAttPointRegion00 = input.ReadString(); break;
          case 490: LevAttPointRegion01 = input.ReadString(); break;
          case 498: LevAttPointRegion02 = input.ReadString(); break;
          case 506: LevAttPointRegion03 = input.ReadString(); break;
          case 514: ItemIds = input.ReadString(); break;
          // 520 is field 65 as a varint, matching the bytes 136, 4 on write.
          case 520: AI = input.ReadInt32(); break;
          case 528: GeneralItemId = input.ReadInt32(); break;
          case 538: GradeItemCount = input.ReadString(); break;
          case 546: TransITemCount = input.ReadString(); break;
          case 554: DefSound = input.ReadString(); break;
          case 560: ReliveTime = input.ReadInt32(); break;
          // Tag 570 is field 71 with wire type 2. The record is created when the field is first
          // seen, then ReadMessage merges the length-delimited bytes into it, so two occurrences
          // in one stream combine their fields.
          case 570: {
            if (reliveCost_ == null) {
              reliveCost_ = new global::UFramework.CFG_General.Types.RewardConfig();
            }
            input.ReadMessage(reliveCost_);
            break;
          }
          // Handles field 72 (72 * 8 + 2 = 578) the same way, into restoreCost_.
          case 578: {
            if (restoreCost_ == null) {
              restoreCost_ = new global::UFramework.CFG_General.Types.RewardConfig();
            }
            input.ReadMessage(restoreCost_);
            break;
          }
          // Tag 586 is field 73 as a string; 594, 602, 610 and 618 follow in steps of 8 for fields
          // 74 to 77.
          case 586: DefAction = input.ReadString(); break;
          case 594: DefActionCrit = input.ReadString(); break;
          case 602: AtkAction = input.ReadString(); break;
          case 610: AtkActionCrit = input.ReadString(); break;
          case 618: DodgeAction = input.ReadString(); break;
        }
      }
    }

    #region Nested types
    /// <summary>
    /// Static holder for the message types nested inside CFG_General.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// A three-int record used for ReliveCost and RestoreCost. It follows the outer message's
      /// rules: zero values are omitted on write, ignored when merging and skipped when hashing.
      /// </summary>
      public sealed class RewardConfig : pb::IMessage<RewardConfig> {
        private static readonly pb::MessageParser<RewardConfig> _parser = new pb::MessageParser<RewardConfig>(() => new RewardConfig());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<RewardConfig> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Its descriptor is the first nested type of CFG_General's descriptor, so it resolves
          // through the outer message's descriptor.
          get { return global::UFramework.CFG_General.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public RewardConfig() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public RewardConfig(RewardConfig other) : this() {
          type_ = other.type_;
          count_ = other.count_;
          tpId_ = other.tpId_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public RewardConfig Clone() {
          // A new instance, so changing the clone leaves the cost held by the original record
          // unchanged.
          return new RewardConfig(this);
        }

        /// <summary>
        /// The three fields use tags 8, 16 and 24: field number times 8 plus wire type 0.
        /// </summary>
        public const int TypeFieldNumber = 1;
        private int type_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Type {
          get { return type_; }
          set {
            type_ = value;
          }
        }

        public const int CountFieldNumber = 2;
        private int count_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Count {
          get { return count_; }
          set {
            count_ = value;
          }
        }

        public const int TpIdFieldNumber = 3;
        private int tpId_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int TpId {
          get { return tpId_; }
          set {
            tpId_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          // Any other type, or null, becomes null through the as cast and compares unequal.
          return Equals(other as RewardConfig);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(RewardConfig other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Type != other.Type) return false;
          if (Count != other.Count) return false;
          if (TpId != other.TpId) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Starts from 1 and XORs each non-zero field, so Type 2 and Count 3 give 1 ^ 2 ^ 3 = 0,
          // and an all-zero record hashes to 1.
          int hash = 1;
          if (Type != 0) hash ^= Type.GetHashCode();
          if (Count != 0) hash ^= Count.GetHashCode();
          if (TpId != 0) hash ^= TpId.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          // Uses the same diagnostic JSON rendering as the outer message.
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Type != 0) {
            output.WriteRawTag(8);
            output.WriteInt32(Type);
          }
          if (Count != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Count);
          }
          if (TpId != 0) {
            output.WriteRawTag(24);
            output.WriteInt32(TpId);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (Type != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
          }
          if (Count != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
          }
          if (TpId != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(TpId);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(RewardConfig other) {
          if (other == null) {
            return;
          }
          if (other.Type != 0) {
            Type = other.Type;
          }
          if (other.Count != 0) {
            Count = other.Count;
          }
          if (other.TpId != 0) {
            TpId = other.TpId;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                input.SkipLastField();
                break;
              // Tag 8 is field 1 as a varint; a second occurrence in the stream overwrites the
              // first value.
              case 8: {
                Type = input.ReadInt32();
                break;
              }
              case 16: {
                Count = input.ReadInt32();
                break;
              }
              case 24: {
                TpId = input.ReadInt32();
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
