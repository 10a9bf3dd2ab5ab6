/*
 * Holds one skill row as plain fields and converts it to and from the protocol buffer wire format.
 * Each wire field has a field-number constant, a backing field that defaults to zero, false or the
 * empty string, and a property whose string setters reject null. WriteTo and CalculateSize walk
 * the fields in the same ascending order and skip default values, so the two must stay in step
 * byte for byte. MergeFrom(CodedInputStream) reverses WriteTo by switching on the same tags. The
 * copy constructor, Equals, GetHashCode and both MergeFrom overloads each name every wire field,
 * so a new field has to be added to all of them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace UFramework {

  /// <summary>
  ///skill.csv
  /// </summary>
  public sealed class CFG_Skill : pb::IMessage<CFG_Skill> {
    /// <summary>
    /// Every parse goes through this factory, so a parsed instance starts from all defaults and is
    /// then filled by MergeFrom(CodedInputStream). Fields absent from the bytes keep their zero,
    /// false or empty value.
    /// </summary>
    private static readonly pb::MessageParser<CFG_Skill> _parser = new pb::MessageParser<CFG_Skill>(() => new CFG_Skill());
    public static pb::MessageParser<CFG_Skill> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 0 picks the first message type in the reflection descriptor. The value is looked up
      // on every call, not cached here.
      get { return global::UFramework.CFGSkillReflection.Descriptor.MessageTypes[0]; }
    }

    /// <summary>
    /// The explicit interface member exposes the same static descriptor through an IMessage
    /// reference. Reflection-based code such as JsonFormatter in ToString can then reach the field
    /// list without knowing the concrete type.
    /// </summary>
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Field initializers do all the work: numbers are 0, flags false, strings empty, and the three
    /// string lists are new empty lists.
    /// </summary>
    public CFG_Skill() {
    }

    /// <summary>
    /// Copies every wire field one by one. All of them are value types or immutable strings, so the
    /// copy shares nothing mutable with the source. The three public string lists are not copied,
    /// so the new instance keeps its own empty lists from the field initializers.
    /// </summary>
    public CFG_Skill(CFG_Skill other) : this() {
      iD_ = other.iD_;
      level_ = other.level_;
      nextLevelID_ = other.nextLevelID_;
      levelupSkillPoint_ = other.levelupSkillPoint_;
      cD_ = other.cD_;
      attackRangeType_ = other.attackRangeType_;
      attackRangeValue_ = other.attackRangeValue_;
      buffOnMyself_ = other.buffOnMyself_;
      buffOnTarget_ = other.buffOnTarget_;
      isBeatBack_ = other.isBeatBack_;
      isTransposition_ = other.isTransposition_;
      isPurgeMyself_ = other.isPurgeMyself_;
      isPurgeTarget_ = other.isPurgeTarget_;
      atkEffect_ = other.atkEffect_;
      atkPoint_ = other.atkPoint_;
      atkWeaponEffect_ = other.atkWeaponEffect_;
      atkWeaponPoint_ = other.atkWeaponPoint_;
      defEffect_ = other.defEffect_;
      defPoint_ = other.defPoint_;
      shakeTime_ = other.shakeTime_;
      shakeRound_ = other.shakeRound_;
      atkSound_ = other.atkSound_;
      atkEffectKnocking_ = other.atkEffectKnocking_;
      atkWeaponEffectKnocking_ = other.atkWeaponEffectKnocking_;
      defEffectKnocking_ = other.defEffectKnocking_;
      shakeTimeKnocking_ = other.shakeTimeKnocking_;
      shakeRoundKnocking_ = other.shakeRoundKnocking_;
      atkSoundKnocking_ = other.atkSoundKnocking_;
      bulletEffect_ = other.bulletEffect_;
      bulletPoint_ = other.bulletPoint_;
      castWay_ = other.castWay_;
      iconRes_ = other.iconRes_;
      desId_ = other.desId_;
      nameId_ = other.nameId_;
    }

    /// <summary>
    /// Returns an independent copy through the copy constructor. A later change to either
    /// instance's wire fields does not show in the other.
    /// </summary>
    public CFG_Skill Clone() {
      return new CFG_Skill(this);
    }

    /// <summary>Field number for the "ID" field.</summary>
    public const int IDFieldNumber = 1;
    /// <summary>
    /// Field 1, varint wire type, so its tag is 1 &lt;&lt; 3 | 0 = 8. That value is what WriteTo
    /// emits and what MergeFrom(CodedInputStream) matches.
    /// </summary>
    private int iD_;
    public int ID {
      get { return iD_; }
      set {
        iD_ = value;
      }
    }

    /// <summary>Field number for the "level" field.</summary>
    public const int LevelFieldNumber = 2;
    private int level_;
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    /// <summary>Field number for the "nextLevelID" field.</summary>
    public const int NextLevelIDFieldNumber = 3;
    /// <summary>
    /// Stored and serialized like any other int32 field. This class does not check that the value
    /// names another row.
    /// </summary>
    private int nextLevelID_;
    public int NextLevelID {
      get { return nextLevelID_; }
      set {
        nextLevelID_ = value;
      }
    }

    /// <summary>Field number for the "levelup_skillPoint" field.</summary>
    public const int LevelupSkillPointFieldNumber = 4;
    /// <summary>
    /// A negative value is legal here, but on the wire an int32 below zero takes 10 bytes, as
    /// CalculateSize accounts for through ComputeInt32Size.
    /// </summary>
    private int levelupSkillPoint_;
    public int LevelupSkillPoint {
      get { return levelupSkillPoint_; }
      set {
        levelupSkillPoint_ = value;
      }
    }

    /// <summary>Field number for the "CD" field.</summary>
    public const int CDFieldNumber = 5;
    private int cD_;
    public int CD {
      get { return cD_; }
      set {
        cD_ = value;
      }
    }

    /// <summary>Field number for the "attackRangeType" field.</summary>
    public const int AttackRangeTypeFieldNumber = 6;
    private int attackRangeType_;
    public int AttackRangeType {
      get { return attackRangeType_; }
      set {
        attackRangeType_ = value;
      }
    }

    /// <summary>Field number for the "attackRangeValue" field.</summary>
    public const int AttackRangeValueFieldNumber = 7;
    private int attackRangeValue_;
    public int AttackRangeValue {
      get { return attackRangeValue_; }
      set {
        attackRangeValue_ = value;
      }
    }

    /// <summary>Field number for the "buffOnMyself" field.</summary>
    public const int BuffOnMyselfFieldNumber = 8;
    private int buffOnMyself_;
    public int BuffOnMyself {
      get { return buffOnMyself_; }
      set {
        buffOnMyself_ = value;
      }
    }

    /// <summary>Field number for the "buffOnTarget" field.</summary>
    public const int BuffOnTargetFieldNumber = 9;
    private int buffOnTarget_;
    public int BuffOnTarget {
      get { return buffOnTarget_; }
      set {
        buffOnTarget_ = value;
      }
    }

    /// <summary>Field number for the "isBeatBack" field.</summary>
    public const int IsBeatBackFieldNumber = 10;
    /// <summary>
    /// Field 10, tag 80. Only true is ever written, so a reader treats an absent field as false,
    /// and CalculateSize counts exactly 2 bytes (tag plus value) when it is set.
    /// </summary>
    private bool isBeatBack_;
    public bool IsBeatBack {
      get { return isBeatBack_; }
      set {
        isBeatBack_ = value;
      }
    }

    /// <summary>Field number for the "isTransposition" field.</summary>
    public const int IsTranspositionFieldNumber = 11;
    private bool isTransposition_;
    public bool IsTransposition {
      get { return isTransposition_; }
      set {
        isTransposition_ = value;
      }
    }

    /// <summary>Field number for the "isPurgeMyself" field.</summary>
    public const int IsPurgeMyselfFieldNumber = 12;
    private bool isPurgeMyself_;
    public bool IsPurgeMyself {
      get { return isPurgeMyself_; }
      set {
        isPurgeMyself_ = value;
      }
    }

    /// <summary>Field number for the "isPurgeTarget" field.</summary>
    public const int IsPurgeTargetFieldNumber = 13;
    private bool isPurgeTarget_;
    public bool IsPurgeTarget {
      get { return isPurgeTarget_; }
      set {
        isPurgeTarget_ = value;
      }
    }

    /// <summary>Field number for the "atkEffect" field.</summary>
    public const int AtkEffectFieldNumber = 14;
    /// <summary>
    /// Strings start as the empty string rather than null, so the Length checks in WriteTo,
    /// CalculateSize, GetHashCode and MergeFrom never need a null guard.
    /// </summary>
    private string atkEffect_ = "";
    public string AtkEffect {
      get { return atkEffect_; }
      set {
        // CheckNotNull throws ArgumentNullException for null. That keeps the non-null invariant
        // the rest of the class relies on.
        atkEffect_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// This list lies outside the wire format. WriteTo, both MergeFrom overloads, Equals,
    /// GetHashCode and the copy constructor never touch it, so its contents survive neither a clone
    /// nor a round trip through bytes.
    /// </summary>
    public scg::List<string> AtkEffectList = new scg::List<string>();

    /// <summary>Field number for the "atkPoint" field.</summary>
    public const int AtkPointFieldNumber = 15;
    private int atkPoint_;
    public int AtkPoint {
      get { return atkPoint_; }
      set {
        atkPoint_ = value;
      }
    }

    /// <summary>Field number for the "atkWeaponEffect" field.</summary>
    public const int AtkWeaponEffectFieldNumber = 16;
    /// <summary>
    /// Field 16 is the first field whose tag needs two varint bytes. 16 &lt;&lt; 3 | 2 = 130
    /// exceeds 127, which is why WriteTo emits 130, 1 and CalculateSize adds 2 for the tag.
    /// </summary>
    private string atkWeaponEffect_ = "";
    public string AtkWeaponEffect {
      get { return atkWeaponEffect_; }
      set {
        atkWeaponEffect_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Like AtkEffectList, this list is not serialized, compared, hashed or cloned. Callers fill
    /// and read it directly.
    /// </summary>
    public scg::List<string> WeaponEffectList = new scg::List<string>();

    /// <summary>Field number for the "atkWeaponPoint" field.</summary>
    public const int AtkWeaponPointFieldNumber = 17;
    private int atkWeaponPoint_;
    public int AtkWeaponPoint {
      get { return atkWeaponPoint_; }
      set {
        atkWeaponPoint_ = value;
      }
    }

    /// <summary>Field number for the "defEffect" field.</summary>
    public const int DefEffectFieldNumber = 18;
    private string defEffect_ = "";
    public string DefEffect {
      get { return defEffect_; }
      set {
        defEffect_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public scg::List<string> DefEffectList = new scg::List<string>();

    /// <summary>Field number for the "defPoint" field.</summary>
    public const int DefPointFieldNumber = 19;
    private int defPoint_;
    public int DefPoint {
      get { return defPoint_; }
      set {
        defPoint_ = value;
      }
    }

    /// <summary>Field number for the "shakeTime" field.</summary>
    public const int ShakeTimeFieldNumber = 20;
    /// <summary>
    /// Field 20, fixed32 wire type 5, so the tag is 20 &lt;&lt; 3 | 5 = 165. The value always takes
    /// 4 bytes regardless of magnitude.
    /// </summary>
    private float shakeTime_;
    public float ShakeTime {
      get { return shakeTime_; }
      set {
        shakeTime_ = value;
      }
    }

    /// <summary>Field number for the "shakeRound" field.</summary>
    public const int ShakeRoundFieldNumber = 21;
    private float shakeRound_;
    public float ShakeRound {
      get { return shakeRound_; }
      set {
        shakeRound_ = value;
      }
    }

    /// <summary>Field number for the "atkSound" field.</summary>
    public const int AtkSoundFieldNumber = 22;
    private string atkSound_ = "";
    public string AtkSound {
      get { return atkSound_; }
      set {
        atkSound_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "atkEffect_knocking" field.</summary>
    public const int AtkEffectKnockingFieldNumber = 23;
    private string atkEffectKnocking_ = "";
    public string AtkEffectKnocking {
      get { return atkEffectKnocking_; }
      set {
        atkEffectKnocking_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "atkWeaponEffect_knocking" field.</summary>
    public const int AtkWeaponEffectKnockingFieldNumber = 24;
    private string atkWeaponEffectKnocking_ = "";
    public string AtkWeaponEffectKnocking {
      get { return atkWeaponEffectKnocking_; }
      set {
        atkWeaponEffectKnocking_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "defEffect_knocking" field.</summary>
    public const int DefEffectKnockingFieldNumber = 25;
    private string defEffectKnocking_ = "";
    public string DefEffectKnocking {
      get { return defEffectKnocking_; }
      set {
        defEffectKnocking_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "shakeTime_knocking" field.</summary>
    public const int ShakeTimeKnockingFieldNumber = 26;
    /// <summary>
    /// Same encoding as ShakeTime: fixed32 with tag 26 &lt;&lt; 3 | 5 = 213, written as bytes 213,
    /// 1.
    /// </summary>
    private float shakeTimeKnocking_;
    public float ShakeTimeKnocking {
      get { return shakeTimeKnocking_; }
      set {
        shakeTimeKnocking_ = value;
      }
    }

    /// <summary>Field number for the "shakeRound_knocking" field.</summary>
    public const int ShakeRoundKnockingFieldNumber = 27;
    private float shakeRoundKnocking_;
    public float ShakeRoundKnocking {
      get { return shakeRoundKnocking_; }
      set {
        shakeRoundKnocking_ = value;
      }
    }

    /// <summary>Field number for the "atkSound_knocking" field.</summary>
    public const int AtkSoundKnockingFieldNumber = 28;
    private string atkSoundKnocking_ = "";
    public string AtkSoundKnocking {
      get { return atkSoundKnocking_; }
      set {
        atkSoundKnocking_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "bulletEffect" field.</summary>
    public const int BulletEffectFieldNumber = 29;
    private string bulletEffect_ = "";
    public string BulletEffect {
      get { return bulletEffect_; }
      set {
        bulletEffect_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "bulletPoint" field.</summary>
    public const int BulletPointFieldNumber = 30;
    private int bulletPoint_;
    public int BulletPoint {
      get { return bulletPoint_; }
      set {
        bulletPoint_ = value;
      }
    }

    /// <summary>Field number for the "castWay" field.</summary>
    public const int CastWayFieldNumber = 31;
    private int castWay_;
    public int CastWay {
      get { return castWay_; }
      set {
        castWay_ = value;
      }
    }

    /// <summary>Field number for the "iconRes" field.</summary>
    public const int IconResFieldNumber = 32;
    /// <summary>
    /// Field 32, tag 32 &lt;&lt; 3 | 2 = 258. As a varint, 258 splits into a low group 2 with the
    /// continuation bit set (130) and a high group 2, giving the bytes 130, 2 in WriteTo.
    /// </summary>
    private string iconRes_ = "";
    public string IconRes {
      get { return iconRes_; }
      set {
        iconRes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "desId" field.</summary>
    public const int DesIdFieldNumber = 33;
    private int desId_;
    public int DesId {
      get { return desId_; }
      set {
        desId_ = value;
      }
    }

    /// <summary>Field number for the "nameId" field.</summary>
    public const int NameIdFieldNumber = 34;
    /// <summary>
    /// The last field; its tag 34 &lt;&lt; 3 | 0 = 272 is written as bytes 144, 2 (272 &amp; 127 =
    /// 16, plus 128 for continuation, then 272 &gt;&gt; 7 = 2).
    /// </summary>
    private int nameId_;
    public int NameId {
      get { return nameId_; }
      set {
        nameId_ = value;
      }
    }

    /// <summary>
    /// The "as" cast yields null for any other type or for null. The typed overload then returns
    /// false.
    /// </summary>
    public override bool Equals(object other) {
      return Equals(other as CFG_Skill);
    }

    /// <summary>
    /// Compares every wire field in field-number order and stops at the first difference. The
    /// unserialized string lists are ignored, so two instances with different list contents can
    /// still be equal.
    /// </summary>
    public bool Equals(CFG_Skill other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same reference is equal without comparing fields. Because of this shortcut, an instance
      // holding a NaN float still equals itself.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ID != other.ID) return false;
      if (Level != other.Level) return false;
      if (NextLevelID != other.NextLevelID) return false;
      if (LevelupSkillPoint != other.LevelupSkillPoint) return false;
      if (CD != other.CD) return false;
      if (AttackRangeType != other.AttackRangeType) return false;
      if (AttackRangeValue != other.AttackRangeValue) return false;
      if (BuffOnMyself != other.BuffOnMyself) return false;
      if (BuffOnTarget != other.BuffOnTarget) return false;
      if (IsBeatBack != other.IsBeatBack) return false;
      if (IsTransposition != other.IsTransposition) return false;
      if (IsPurgeMyself != other.IsPurgeMyself) return false;
      if (IsPurgeTarget != other.IsPurgeTarget) return false;
      if (AtkEffect != other.AtkEffect) return false;
      if (AtkPoint != other.AtkPoint) return false;
      if (AtkWeaponEffect != other.AtkWeaponEffect) return false;
      if (AtkWeaponPoint != other.AtkWeaponPoint) return false;
      if (DefEffect != other.DefEffect) return false;
      if (DefPoint != other.DefPoint) return false;
      // Floats are compared with !=, and NaN != NaN is true. Two distinct instances with NaN in
      // the same shake field therefore compare unequal, even if one is a clone of the other.
      if (ShakeTime != other.ShakeTime) return false;
      if (ShakeRound != other.ShakeRound) return false;
      if (AtkSound != other.AtkSound) return false;
      if (AtkEffectKnocking != other.AtkEffectKnocking) return false;
      if (AtkWeaponEffectKnocking != other.AtkWeaponEffectKnocking) return false;
      if (DefEffectKnocking != other.DefEffectKnocking) return false;
      if (ShakeTimeKnocking != other.ShakeTimeKnocking) return false;
      if (ShakeRoundKnocking != other.ShakeRoundKnocking) return false;
      if (AtkSoundKnocking != other.AtkSoundKnocking) return false;
      if (BulletEffect != other.BulletEffect) return false;
      if (BulletPoint != other.BulletPoint) return false;
      if (CastWay != other.CastWay) return false;
      if (IconRes != other.IconRes) return false;
      if (DesId != other.DesId) return false;
      if (NameId != other.NameId) return false;
      return true;
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each field that differs from its default. An all-default
    /// instance hashes to 1. Equal instances always get equal hashes, because a field skipped in
    /// one is at its default in the other too.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (ID != 0) hash ^= ID.GetHashCode();
      if (Level != 0) hash ^= Level.GetHashCode();
      if (NextLevelID != 0) hash ^= NextLevelID.GetHashCode();
      if (LevelupSkillPoint != 0) hash ^= LevelupSkillPoint.GetHashCode();
      if (CD != 0) hash ^= CD.GetHashCode();
      if (AttackRangeType != 0) hash ^= AttackRangeType.GetHashCode();
      if (AttackRangeValue != 0) hash ^= AttackRangeValue.GetHashCode();
      if (BuffOnMyself != 0) hash ^= BuffOnMyself.GetHashCode();
      if (BuffOnTarget != 0) hash ^= BuffOnTarget.GetHashCode();
      if (IsBeatBack != false) hash ^= IsBeatBack.GetHashCode();
      if (IsTransposition != false) hash ^= IsTransposition.GetHashCode();
      if (IsPurgeMyself != false) hash ^= IsPurgeMyself.GetHashCode();
      if (IsPurgeTarget != false) hash ^= IsPurgeTarget.GetHashCode();
      // Strings are tested by Length because they are never null, and the empty string counts as
      // the default.
      if (AtkEffect.Length != 0) hash ^= AtkEffect.GetHashCode();
      if (AtkPoint != 0) hash ^= AtkPoint.GetHashCode();
      if (AtkWeaponEffect.Length != 0) hash ^= AtkWeaponEffect.GetHashCode();
      if (AtkWeaponPoint != 0) hash ^= AtkWeaponPoint.GetHashCode();
      if (DefEffect.Length != 0) hash ^= DefEffect.GetHashCode();
      if (DefPoint != 0) hash ^= DefPoint.GetHashCode();
      // 0F == -0F is true, so negative zero is skipped like zero here, matching Equals, which
      // treats the two as equal.
      if (ShakeTime != 0F) hash ^= ShakeTime.GetHashCode();
      if (ShakeRound != 0F) hash ^= ShakeRound.GetHashCode();
      if (AtkSound.Length != 0) hash ^= AtkSound.GetHashCode();
      if (AtkEffectKnocking.Length != 0) hash ^= AtkEffectKnocking.GetHashCode();
      if (AtkWeaponEffectKnocking.Length != 0) hash ^= AtkWeaponEffectKnocking.GetHashCode();
      if (DefEffectKnocking.Length != 0) hash ^= DefEffectKnocking.GetHashCode();
      if (ShakeTimeKnocking != 0F) hash ^= ShakeTimeKnocking.GetHashCode();
      if (ShakeRoundKnocking != 0F) hash ^= ShakeRoundKnocking.GetHashCode();
      if (AtkSoundKnocking.Length != 0) hash ^= AtkSoundKnocking.GetHashCode();
      if (BulletEffect.Length != 0) hash ^= BulletEffect.GetHashCode();
      if (BulletPoint != 0) hash ^= BulletPoint.GetHashCode();
      if (CastWay != 0) hash ^= CastWay.GetHashCode();
      if (IconRes.Length != 0) hash ^= IconRes.GetHashCode();
      if (DesId != 0) hash ^= DesId.GetHashCode();
      if (NameId != 0) hash ^= NameId.GetHashCode();
      return hash;
    }

    /// <summary>
    /// Renders the fields as JSON for logging through the descriptor. Default-valued fields and the
    /// string lists are not shown.
    /// </summary>
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in ascending field-number order and skips any field at its default, so an
    /// all-default instance writes zero bytes. CalculateSize must predict exactly this output.
    /// Changing a condition or tag here without the same change there breaks length-prefixed
    /// framing.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (ID != 0) {
        // Raw tag 8 is field 1 with varint wire type 0.
        output.WriteRawTag(8);
        output.WriteInt32(ID);
      }
      if (Level != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Level);
      }
      if (NextLevelID != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(NextLevelID);
      }
      if (LevelupSkillPoint != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(LevelupSkillPoint);
      }
      if (CD != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(CD);
      }
      if (AttackRangeType != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(AttackRangeType);
      }
      if (AttackRangeValue != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(AttackRangeValue);
      }
      if (BuffOnMyself != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(BuffOnMyself);
      }
      if (BuffOnTarget != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(BuffOnTarget);
      }
      if (IsBeatBack != false) {
        // Tag 80 = 10 << 3 | 0. WriteBool then emits a single byte, matching the 1 + 1 in
        // CalculateSize.
        output.WriteRawTag(80);
        output.WriteBool(IsBeatBack);
      }
      if (IsTransposition != false) {
        output.WriteRawTag(88);
        output.WriteBool(IsTransposition);
      }
      if (IsPurgeMyself != false) {
        output.WriteRawTag(96);
        output.WriteBool(IsPurgeMyself);
      }
      if (IsPurgeTarget != false) {
        output.WriteRawTag(104);
        output.WriteBool(IsPurgeTarget);
      }
      if (AtkEffect.Length != 0) {
        // Tag 114 = 14 << 3 | 2, length-delimited. WriteString writes the UTF-8 byte length as a
        // varint, then the bytes.
        output.WriteRawTag(114);
        output.WriteString(AtkEffect);
      }
      if (AtkPoint != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(AtkPoint);
      }
      if (AtkWeaponEffect.Length != 0) {
        // From field 16 on, the tag is above 127 and is written as two raw varint bytes. 130, 1
        // decodes to (130 & 127) + 1 * 128 = 130, the value matched in MergeFrom.
        output.WriteRawTag(130, 1);
        output.WriteString(AtkWeaponEffect);
      }
      if (AtkWeaponPoint != 0) {
        output.WriteRawTag(136, 1);
        output.WriteInt32(AtkWeaponPoint);
      }
      if (DefEffect.Length != 0) {
        output.WriteRawTag(146, 1);
        output.WriteString(DefEffect);
      }
      if (DefPoint != 0) {
        output.WriteRawTag(152, 1);
        output.WriteInt32(DefPoint);
      }
      if (ShakeTime != 0F) {
        // Decoding 165, 1 gives (165 & 127) + 128 = 37 + 128 = 165, which is field 20 with fixed32
        // wire type 5.
        output.WriteRawTag(165, 1);
        output.WriteFloat(ShakeTime);
      }
      if (ShakeRound != 0F) {
        output.WriteRawTag(173, 1);
        output.WriteFloat(ShakeRound);
      }
      if (AtkSound.Length != 0) {
        output.WriteRawTag(178, 1);
        output.WriteString(AtkSound);
      }
      if (AtkEffectKnocking.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(AtkEffectKnocking);
      }
      if (AtkWeaponEffectKnocking.Length != 0) {
        output.WriteRawTag(194, 1);
        output.WriteString(AtkWeaponEffectKnocking);
      }
      if (DefEffectKnocking.Length != 0) {
        output.WriteRawTag(202, 1);
        output.WriteString(DefEffectKnocking);
      }
      if (ShakeTimeKnocking != 0F) {
        output.WriteRawTag(213, 1);
        output.WriteFloat(ShakeTimeKnocking);
      }
      if (ShakeRoundKnocking != 0F) {
        output.WriteRawTag(221, 1);
        output.WriteFloat(ShakeRoundKnocking);
      }
      if (AtkSoundKnocking.Length != 0) {
        output.WriteRawTag(226, 1);
        output.WriteString(AtkSoundKnocking);
      }
      if (BulletEffect.Length != 0) {
        output.WriteRawTag(234, 1);
        output.WriteString(BulletEffect);
      }
      if (BulletPoint != 0) {
        output.WriteRawTag(240, 1);
        output.WriteInt32(BulletPoint);
      }
      if (CastWay != 0) {
        output.WriteRawTag(248, 1);
        output.WriteInt32(CastWay);
      }
      if (IconRes.Length != 0) {
        // 130, 2 decodes to 2 + 2 * 128 = 258, field 32 length-delimited. This is the third byte
        // pattern for tags, after one-byte tags and the x, 1 pairs.
        output.WriteRawTag(130, 2);
        output.WriteString(IconRes);
      }
      if (DesId != 0) {
        output.WriteRawTag(136, 2);
        output.WriteInt32(DesId);
      }
      if (NameId != 0) {
        output.WriteRawTag(144, 2);
        output.WriteInt32(NameId);
      }
    }

    /// <summary>
    /// Sums tag bytes plus value bytes for each non-default field, under exactly the conditions
    /// WriteTo uses. Tag bytes are 1 for fields 1–15 and 2 for fields 16–34.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (ID != 0) {
        // Worked example: ID = 300 needs a two-byte varint, so this adds 1 + 2 = 3. ID = -1 adds 1
        // + 10 = 11, since negative int32 values are sign-extended to 10 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ID);
      }
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (NextLevelID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NextLevelID);
      }
      if (LevelupSkillPoint != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LevelupSkillPoint);
      }
      if (CD != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CD);
      }
      if (AttackRangeType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttackRangeType);
      }
      if (AttackRangeValue != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttackRangeValue);
      }
      if (BuffOnMyself != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BuffOnMyself);
      }
      if (BuffOnTarget != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BuffOnTarget);
      }
      if (IsBeatBack != false) {
        // A set bool costs one tag byte plus one value byte. False adds nothing because WriteTo
        // skips it.
        size += 1 + 1;
      }
      if (IsTransposition != false) {
        size += 1 + 1;
      }
      if (IsPurgeMyself != false) {
        size += 1 + 1;
      }
      if (IsPurgeTarget != false) {
        size += 1 + 1;
      }
      if (AtkEffect.Length != 0) {
        // ComputeStringSize already includes the length prefix. A 5-character ASCII string
        // therefore adds 1 + (1 + 5) = 7.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AtkEffect);
      }
      if (AtkPoint != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AtkPoint);
      }
      if (AtkWeaponEffect.Length != 0) {
        // Two tag bytes from here on because the field number is 16 or above.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(AtkWeaponEffect);
      }
      if (AtkWeaponPoint != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(AtkWeaponPoint);
      }
      if (DefEffect.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(DefEffect);
      }
      if (DefPoint != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(DefPoint);
      }
      if (ShakeTime != 0F) {
        // Two tag bytes plus a fixed 4-byte float, whatever the value.
        size += 2 + 4;
      }
      if (ShakeRound != 0F) {
        size += 2 + 4;
      }
      if (AtkSound.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(AtkSound);
      }
      if (AtkEffectKnocking.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(AtkEffectKnocking);
      }
      if (AtkWeaponEffectKnocking.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(AtkWeaponEffectKnocking);
      }
      if (DefEffectKnocking.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(DefEffectKnocking);
      }
      if (ShakeTimeKnocking != 0F) {
        size += 2 + 4;
      }
      if (ShakeRoundKnocking != 0F) {
        size += 2 + 4;
      }
      if (AtkSoundKnocking.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(AtkSoundKnocking);
      }
      if (BulletEffect.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(BulletEffect);
      }
      if (BulletPoint != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(BulletPoint);
      }
      if (CastWay != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(CastWay);
      }
      if (IconRes.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(IconRes);
      }
      if (DesId != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(DesId);
      }
      if (NameId != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(NameId);
      }
      return size;
    }

    /// <summary>
    /// Copies only the fields of other that are not at their default. A zero, false or empty value
    /// in other can never clear a field here. Example: this.CD = 5 and other.CD = 0 leaves CD at 5.
    /// The string lists are not merged.
    /// </summary>
    public void MergeFrom(CFG_Skill other) {
      // Merging from null is a no-op rather than an error.
      if (other == null) {
        return;
      }
      if (other.ID != 0) {
        ID = other.ID;
      }
      if (other.Level != 0) {
        Level = other.Level;
      }
      if (other.NextLevelID != 0) {
        NextLevelID = other.NextLevelID;
      }
      if (other.LevelupSkillPoint != 0) {
        LevelupSkillPoint = other.LevelupSkillPoint;
      }
      if (other.CD != 0) {
        CD = other.CD;
      }
      if (other.AttackRangeType != 0) {
        AttackRangeType = other.AttackRangeType;
      }
      if (other.AttackRangeValue != 0) {
        AttackRangeValue = other.AttackRangeValue;
      }
      if (other.BuffOnMyself != 0) {
        BuffOnMyself = other.BuffOnMyself;
      }
      if (other.BuffOnTarget != 0) {
        BuffOnTarget = other.BuffOnTarget;
      }
      if (other.IsBeatBack != false) {
        IsBeatBack = other.IsBeatBack;
      }
      if (other.IsTransposition != false) {
        IsTransposition = other.IsTransposition;
      }
      if (other.IsPurgeMyself != false) {
        IsPurgeMyself = other.IsPurgeMyself;
      }
      if (other.IsPurgeTarget != false) {
        IsPurgeTarget = other.IsPurgeTarget;
      }
      // Goes through the property setter, so the non-null check runs again, although other's
      // strings are already non-null.
      if (other.AtkEffect.Length != 0) {
        AtkEffect = other.AtkEffect;
      }
      if (other.AtkPoint != 0) {
        AtkPoint = other.AtkPoint;
      }
      if (other.AtkWeaponEffect.Length != 0) {
        AtkWeaponEffect = other.AtkWeaponEffect;
      }
      if (other.AtkWeaponPoint != 0) {
        AtkWeaponPoint = other.AtkWeaponPoint;
      }
      if (other.DefEffect.Length != 0) {
        DefEffect = other.DefEffect;
      }
      if (other.DefPoint != 0) {
        DefPoint = other.DefPoint;
      }
      if (other.ShakeTime != 0F) {
        ShakeTime = other.ShakeTime;
      }
      if (other.ShakeRound != 0F) {
        ShakeRound = other.ShakeRound;
      }
      if (other.AtkSound.Length != 0) {
        AtkSound = other.AtkSound;
      }
      if (other.AtkEffectKnocking.Length != 0) {
        AtkEffectKnocking = other.AtkEffectKnocking;
      }
      if (other.AtkWeaponEffectKnocking.Length != 0) {
        AtkWeaponEffectKnocking = other.AtkWeaponEffectKnocking;
      }
      if (other.DefEffectKnocking.Length != 0) {
        DefEffectKnocking = other.DefEffectKnocking;
      }
      if (other.ShakeTimeKnocking != 0F) {
        ShakeTimeKnocking = other.ShakeTimeKnocking;
      }
      if (other.ShakeRoundKnocking != 0F) {
        ShakeRoundKnocking = other.ShakeRoundKnocking;
      }
      if (other.AtkSoundKnocking.Length != 0) {
        AtkSoundKnocking = other.AtkSoundKnocking;
      }
      if (other.BulletEffect.Length != 0) {
        BulletEffect = other.BulletEffect;
      }
      if (other.BulletPoint != 0) {
        BulletPoint = other.BulletPoint;
      }
      if (other.CastWay != 0) {
        CastWay = other.CastWay;
      }
      if (other.IconRes.Length != 0) {
        IconRes = other.IconRes;
      }
      if (other.DesId != 0) {
        DesId = other.DesId;
      }
      if (other.NameId != 0) {
        NameId = other.NameId;
      }
    }

    /// <summary>
    /// Reads tag after tag until ReadTag returns 0 at the end of the input or of the current length
    /// limit. Fields repeated in the stream are overwritten, so the last occurrence wins. Unlike
    /// MergeFrom(CFG_Skill), an explicit zero on the wire does overwrite the current value.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags, including known field numbers with an unexpected wire type, are skipped
          // rather than rejected. Their data is dropped and not kept for a later WriteTo.
          default:
            input.SkipLastField();
            break;
          case 8: {
            ID = input.ReadInt32();
            break;
          }
          case 16: {
            Level = input.ReadInt32();
            break;
          }
          case 24: {
            NextLevelID = input.ReadInt32();
            break;
          }
          case 32: {
            LevelupSkillPoint = input.ReadInt32();
            break;
          }
          case 40: {
            CD = input.ReadInt32();
            break;
          }
          case 48: {
            AttackRangeType = input.ReadInt32();
            break;
          }
          case 56: {
            AttackRangeValue = input.ReadInt32();
            break;
          }
          case 64: {
            BuffOnMyself = input.ReadInt32();
            break;
          }
          case 72: {
            BuffOnTarget = input.ReadInt32();
            break;
          }
          case 80: {
            IsBeatBack = input.ReadBool();
            break;
          }
          case 88: {
            IsTransposition = input.ReadBool();
            break;
          }
          case 96: {
            IsPurgeMyself = input.ReadBool();
            break;
          }
          case 104: {
            IsPurgeTarget = input.ReadBool();
            break;
          }
          case 114: {
            AtkEffect = input.ReadString();
            break;
          }
          case 120: {
            AtkPoint = input.ReadInt32();
            break;
          }
          // Case 130 is the decoded tag for field 16, the same value WriteTo emits as the two
          // bytes 130, 1.
          case 130: {
            AtkWeaponEffect = input.ReadString();
            break;
          }
          case 136: {
            AtkWeaponPoint = input.ReadInt32();
            break;
          }
          case 146: {
            DefEffect = input.ReadString();
            break;
          }
          case 152: {
            DefPoint = input.ReadInt32();
            break;
          }
          // Case 165 is the decoded fixed32 tag for field 20. ReadFloat consumes exactly 4 bytes.
          case 165: {
            ShakeTime = input.ReadFloat();
            break;
          }
          case 173: {
            ShakeRound = input.ReadFloat();
            break;
          }
          case 178: {
            AtkSound = input.ReadString();
            break;
          }
          case 186: {
            AtkEffectKnocking = input.ReadString();
            break;
          }
          case 194: {
            AtkWeaponEffectKnocking = input.ReadString();
            break;
          }
          case 202: {
            DefEffectKnocking = input.ReadString();
            break;
          }
          case 213: {
            ShakeTimeKnocking = input.ReadFloat();
            break;
          }
          case 221: {
            ShakeRoundKnocking = input.ReadFloat();
            break;
          }
          case 226: {
            AtkSoundKnocking = input.ReadString();
            break;
          }
          case 234: {
            BulletEffect = input.ReadString();
            break;
          }
          case 240: {
            BulletPoint = input.ReadInt32();
            break;
          }
          case 248: {
            CastWay = input.ReadInt32();
            break;
          }
          // Case 258 is field 32, which WriteTo wrote as bytes 130, 2. The string setter receives
          // the decoded text.
          case 258: {
            IconRes = input.ReadString();
            break;
          }
          case 264: {
            DesId = input.ReadInt32();
            break;
          }
          // Case 272 is field 34, the highest tag this reader knows. Anything above it falls to
          // the default branch and is skipped.
          case 272: {
            NameId = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
