#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

#region Enums
/// <summary>
/// Every listed value (0, 1, 2, 7, 8) is at most 15, so ANDing any of them with EChatTypeNormalMask
/// (binary 1111) returns it unchanged. The values are plain codes, not single bits: 7 is 1|2|4, so
/// the members cannot be combined as flags without overlapping.
/// </summary>
public enum eChatTypes {
  /// <summary>
  /// 私聊
  /// </summary>
  [pbr::OriginalName("eChatType_Private")] EChatTypePrivate = 0,
  /// <summary>
  /// 公会
  /// </summary>
  [pbr::OriginalName("eChatType_Guild")] EChatTypeGuild = 1,
  /// <summary>
  /// 世界
  /// </summary>
  [pbr::OriginalName("eChatType_Global")] EChatTypeGlobal = 2,
  /// <summary>
  /// 战斗时单独显示,不需要保存
  /// </summary>
  [pbr::OriginalName("eChatType_OnlyForServer")] EChatTypeOnlyForServer = 7,
  /// <summary>
  /// 系统消息
  /// </summary>
  [pbr::OriginalName("eChatType_System")] Ystem = 8,
  /// <summary>
  /// 普通聊天墙 1~15
  /// </summary>
  [pbr::OriginalName("eChatType_NormalMask")] EChatTypeNormalMask = 15,
}

/// <summary>
/// 区域类型
/// </summary>
public enum eChatRegion {
  /// <summary>
  /// 无
  /// </summary>
  [pbr::OriginalName("eChatRegion_None")] None = 0,
  /// <summary>
  /// 聊天界面
  /// </summary>
  [pbr::OriginalName("eChatRegion_Chat")] Chat = 1,
  /// <summary>
  /// 冲顶界面
  /// </summary>
  [pbr::OriginalName("eChatRegion_TopScroll")] TopScroll = 2,
  /// <summary>
  /// 屏蔽掩码
  /// </summary>
  [pbr::OriginalName("eChatRegion_Mask")] Mask = 15,
}

/// <summary>
/// EForceTalkTypeAll is 3, which is Accept (1) OR Complete (2). A test such as (value &amp;
/// EForceTalkTypeAccept) != 0 is therefore true for both Accept and All, while an equality test
/// matches only one of them.
/// </summary>
public enum eForceTalkTypes {
  [pbr::OriginalName("eForceTalkType_None")] EForceTalkTypeNone = 0,
  [pbr::OriginalName("eForceTalkType_Accept")] EForceTalkTypeAccept = 1,
  [pbr::OriginalName("eForceTalkType_Complete")] EForceTalkTypeComplete = 2,
  [pbr::OriginalName("eForceTalkType_All")] EForceTalkTypeAll = 3,
}

/// <summary>
/// The values run without gaps from 0 to 9. C# does not range-check enum casts, so casting 10
/// yields an eAppTypes value that matches no named member; callers must check with Enum.IsDefined
/// or a range test if that matters.
/// </summary>
public enum eAppTypes {
  [pbr::OriginalName("eAppType_None")] EAppTypeNone = 0,
  [pbr::OriginalName("eAppType_Challenge")] EAppTypeChallenge = 1,
  [pbr::OriginalName("eAppType_Shop")] Hop = 2,
  [pbr::OriginalName("eAppType_Pub")] EAppTypePub = 3,
  [pbr::OriginalName("eAppType_Campsite")] EAppTypeCampsite = 4,
  [pbr::OriginalName("eAppType_Chat")] EAppTypeChat = 5,
  [pbr::OriginalName("eAppType_PVE")] EAppTypePve = 6,
  [pbr::OriginalName("eAppType_Mail")] EAppTypeMail = 7,
  [pbr::OriginalName("eAppType_Item")] EAppTypeItem = 8,
  [pbr::OriginalName("eAppType_Fighter")] EAppTypeFighter = 9,
}

/// <summary>
/// None is 0, the value that a new field or a default(eNpcFunctionType) holds, so an unset function
/// reads as None rather than as Weapon.
/// </summary>
public enum eNpcFunctionType {
  [pbr::OriginalName("eNpcFunctionType_None")] None = 0,
  [pbr::OriginalName("eNpcFunctionType_Weapon")] Weapon = 1,
  [pbr::OriginalName("eNpcFunctionType_Grocery")] Grocery = 2,
  [pbr::OriginalName("eNpcFunctionType_Doctor")] Doctor = 3,
  [pbr::OriginalName("eNpcFunctionType_Pub")] Pub = 4,
  [pbr::OriginalName("eNpcFunctionType_Collection")] Collection = 5,
  [pbr::OriginalName("eNpcFunctionType_Cloth")] Cloth = 6,
  [pbr::OriginalName("eNpcFunctionType_Task")] Task = 7,
}

/// <summary>
/// The states rise from 0 to 4 in the order listed. An ordering test such as state &gt;= Completed
/// therefore selects both Completed (3) and Submitted (4). Inserting a member in the middle would
/// shift that meaning.
/// </summary>
public enum eMissionState {
  [pbr::OriginalName("eMissionState_None")] None = 0,
  [pbr::OriginalName("eMissionState_Acceptable")] Acceptable = 1,
  [pbr::OriginalName("eMissionState_Accepted")] Accepted = 2,
  [pbr::OriginalName("eMissionState_Completed")] Completed = 3,
  [pbr::OriginalName("eMissionState_Submitted")] Submitted = 4,
}

/// <summary>
/// The codes 0 to 16 are contiguous, so a lookup array indexed by this enum needs 17 slots. A zero
/// value means no target, because None is also the default.
/// </summary>
public enum eMissionTargetType {
  [pbr::OriginalName("eMissionTargetType_None")] None = 0,
  [pbr::OriginalName("eMissionTargetType_Clearance")] Clearance = 1,
  [pbr::OriginalName("eMissionTargetType_TalkNpc")] TalkNpc = 2,
  [pbr::OriginalName("eMissionTargetType_VisitCity")] VisitCity = 3,
  [pbr::OriginalName("eMissionTargetType_GetItem")] GetItem = 4,
  [pbr::OriginalName("eMissionTargetType_MakeItem")] MakeItem = 5,
  [pbr::OriginalName("eMissionTargetType_GetGeneral")] GetGeneral = 6,
  [pbr::OriginalName("eMissionTargetType_LevelUp")] LevelUp = 7,
  [pbr::OriginalName("eMissionTargetType_GetCurrency")] GetCurrency = 8,
  [pbr::OriginalName("eMissionTargetType_KillGeneral")] KillGeneral = 9,
  [pbr::OriginalName("eMissionTargetType_ParentsMission")] ParentsMission = 10,
  [pbr::OriginalName("eMissionTargetType_Trans")] Trans = 11,
  [pbr::OriginalName("eMissionTargetType_TouchNpc")] TouchNpc = 12,
  [pbr::OriginalName("eMissionTargetType_Restore")] Restore = 13,
  [pbr::OriginalName("eMissionTargetType_Relive")] Relive = 14,
  [pbr::OriginalName("eMissionTargetType_TouchDoctor")] TouchDoctor = 15,
  [pbr::OriginalName("eMissionTargetType_CostItem")] CostItem = 16,
}

/// <summary>
/// A zero value, such as an unset field, reads as None, not as Thread.
/// </summary>
public enum eMissionType {
  [pbr::OriginalName("eMissionType_None")] None = 0,
  [pbr::OriginalName("eMissionType_Thread")] Thread = 1,
  [pbr::OriginalName("eMissionType_Branch")] Branch = 2,
  [pbr::OriginalName("eMissionType_Day")] Day = 3,
}

/// <summary>
/// 地貌碰撞类型
/// </summary>
public enum eMapCollisionType {
  /// <summary>
  /// 可通行
  /// </summary>
  [pbr::OriginalName("PASSABLE")] Passable = 0,
  /// <summary>
  /// 无法通行
  /// </summary>
  [pbr::OriginalName("BLOCK")] Block = 1,
}

/// <summary>
/// Keys are grouped by thousands: 1000s for combat ratios, 2000s for element restraint, 3000s for
/// weapon restraint, 4000s for job restraint plus MissionAccept, 5000s for another block, and 9000s
/// for misc, challenge and mail settings. For example, 3004 / 1000 = 3 places RestraintWeapon4 in
/// the weapon block. New keys should take a free number inside the right block, because existing
/// numbers identify stored configuration rows.
/// </summary>
public enum eGameConfig {
  [pbr::OriginalName("GameConfig_None")] GameConfigNone = 0,
  /// <summary>
  /// The entries from 1000 to 1023 are contiguous. Each name ending in AwB has a matching AlB entry
  /// one higher; for example, WeaponHitAwB is 1006 and WeaponHitAlB is 1007.
  /// </summary>
  [pbr::OriginalName("GameConfig_HitTechniqueRatio")] GameConfigHitTechniqueRatio = 1000,
  [pbr::OriginalName("GameConfig_HitLuckyRatio")] GameConfigHitLuckyRatio = 1001,
  [pbr::OriginalName("GameCongig_KillThchniqueRatio")] GameCongigKillThchniqueRatio = 1002,
  [pbr::OriginalName("GameConfig_DodgeAtkSpeedRatio")] GameConfigDodgeAtkSpeedRatio = 1003,
  [pbr::OriginalName("GameConfig_DadgeLuckyRatio")] GameConfigDadgeLuckyRatio = 1004,
  [pbr::OriginalName("GameConfig_KillDamageRatio")] GameConfigKillDamageRatio = 1005,
  [pbr::OriginalName("GameConfig_WeaponHitAwB")] GameConfigWeaponHitAwB = 1006,
  [pbr::OriginalName("GameConfig_WeaponHitAlB")] GameConfigWeaponHitAlB = 1007,
  [pbr::OriginalName("GameConfig_WeaponAtkAwB")] GameConfigWeaponAtkAwB = 1008,
  [pbr::OriginalName("GameConfig_WeaponAtkAlB")] GameConfigWeaponAtkAlB = 1009,
  [pbr::OriginalName("GameConfig_WeaponMissAwB")] GameConfigWeaponMissAwB = 1010,
  [pbr::OriginalName("GameConfig_WeaponMissAlB")] GameConfigWeaponMissAlB = 1011,
  [pbr::OriginalName("GameConfig_JobKillAwB")] GameConfigJobKillAwB = 1012,
  [pbr::OriginalName("GameConfig_JobKillAlB")] GameConfigJobKillAlB = 1013,
  [pbr::OriginalName("GameConfig_JobHurtAwB")] GameConfigJobHurtAwB = 1014,
  [pbr::OriginalName("GameConfig_JobHurtAlB")] GameConfigJobHurtAlB = 1015,
  [pbr::OriginalName("GameConfig_JobHitAwB")] GameConfigJobHitAwB = 1016,
  [pbr::OriginalName("GameConfig_JobHitAlB")] GameConfigJobHitAlB = 1017,
  [pbr::OriginalName("GameConfig_JobMissAwB")] GameConfigJobMissAwB = 1018,
  [pbr::OriginalName("GameConfig_JobMissAlB")] GameConfigJobMissAlB = 1019,
  [pbr::OriginalName("GameConfig_ElementDamageAwB")] GameConfigElementDamageAwB = 1020,
  [pbr::OriginalName("GameConfig_ElementDamageAlB")] GameConfigElementDamageAlB = 1021,
  [pbr::OriginalName("GameConfig_WeaponKillAwB")] GameConfigWeaponKillAwB = 1022,
  [pbr::OriginalName("GameConfig_WeaponKillAlB")] GameConfigWeaponKillAlB = 1023,
  /// <summary>
  /// The suffixes 0 to 3 give 2000 to 2003, the same index range as eElementType's four members (0
  /// to 3).
  /// </summary>
  [pbr::OriginalName("GameConfig_RestraintElement0")] GameConfigRestraintElement0 = 2000,
  [pbr::OriginalName("GameConfig_RestraintElement1")] GameConfigRestraintElement1 = 2001,
  [pbr::OriginalName("GameConfig_RestraintElement2")] GameConfigRestraintElement2 = 2002,
  [pbr::OriginalName("GameConfig_RestraintElement3")] GameConfigRestraintElement3 = 2003,
  /// <summary>
  /// The weapon restraint keys run from 3000 to 3005, six entries indexed from suffix 0.
  /// </summary>
  [pbr::OriginalName("GameConfig_RestraintWeapon0")] GameConfigRestraintWeapon0 = 3000,
  [pbr::OriginalName("GameConfig_RestraintWeapon1")] GameConfigRestraintWeapon1 = 3001,
  [pbr::OriginalName("GameConfig_RestraintWeapon2")] GameConfigRestraintWeapon2 = 3002,
  [pbr::OriginalName("GameConfig_RestraintWeapon3")] GameConfigRestraintWeapon3 = 3003,
  [pbr::OriginalName("GameConfig_RestraintWeapon4")] GameConfigRestraintWeapon4 = 3004,
  [pbr::OriginalName("GameConfig_RestraintWeapon5")] GameConfigRestraintWeapon5 = 3005,
  /// <summary>
  /// The job restraint keys start at suffix 1 (4001) rather than 0, and run to 4007. MissionAccept
  /// then takes 4008 in the same thousand block.
  /// </summary>
  [pbr::OriginalName("GameConfig_RestraintJob1")] GameConfigRestraintJob1 = 4001,
  [pbr::OriginalName("GameConfig_RestraintJob2")] GameConfigRestraintJob2 = 4002,
  [pbr::OriginalName("GameConfig_RestraintJob3")] GameConfigRestraintJob3 = 4003,
  [pbr::OriginalName("GameConfig_RestraintJob4")] GameConfigRestraintJob4 = 4004,
  [pbr::OriginalName("GameConfig_RestraintJob5")] GameConfigRestraintJob5 = 4005,
  [pbr::OriginalName("GameConfig_RestraintJob6")] GameConfigRestraintJob6 = 4006,
  [pbr::OriginalName("GameConfig_RestraintJob7")] GameConfigRestraintJob7 = 4007,
  [pbr::OriginalName("GameConfig_MissionAccept")] GameConfigMissionAccept = 4008,
  [pbr::OriginalName("GameConfig_ZhuangBei")] GameConfigZhuangBei = 5000,
  [pbr::OriginalName("GameConfig_DaZao")] GameConfigDaZao = 5001,
  [pbr::OriginalName("GameConfig_WuJiangShengJie")] GameConfigWuJiangShengJie = 5002,
  [pbr::OriginalName("GameConfig_Chushou")] GameConfigChushou = 5003,
  [pbr::OriginalName("GameConfig_ShengLi")] GameConfigShengLi = 5004,
  [pbr::OriginalName("GameConfig_ShiBai")] GameConfigShiBai = 5005,
  [pbr::OriginalName("GameConfig_ZhuJueShengJi")] GameConfigZhuJueShengJi = 5006,
  [pbr::OriginalName("GameConfig_WuJiangShengJi")] GameConfigWuJiangShengJi = 5007,
  /// <summary>
  /// The 9000 block continues through 9005 with the mail and fighter entries below it, so the next
  /// key added here would take 9006.
  /// </summary>
  [pbr::OriginalName("GameConfig_Misc_MaxDeleteRoles")] GameConfigMiscMaxDeleteRoles = 9000,
  [pbr::OriginalName("GameConfig_Misc_MaxRoles")] GameConfigMiscMaxRoles = 9001,
  [pbr::OriginalName("GameConfig_Challenge_WarId")] GameConfigChallengeWarId = 9002,
  /// <summary>
  /// 邮件系统 清理时间间隔 分钟
  /// </summary>
  [pbr::OriginalName("GameConfig_Mail_Cleanup_Interval")] GameConfigMailCleanupInterval = 9003,
  /// <summary>
  /// 收件箱 收件上限 封
  /// </summary>
  [pbr::OriginalName("GameConfig_Mail_Inbox_Max")] GameConfigMailInboxMax = 9004,
  /// <summary>
  /// 武将升级 每次升级 提升的总经验需消耗的铜钱
  /// </summary>
  [pbr::OriginalName("GameConfig_FigtherLevelUp_NeedCopper_Per_Exp")] GameConfigFigtherLevelUpNeedCopperPerExp = 9005,
}

/// <summary>
/// Zero (None) is the default, so an unset general type is neither physical (1) nor magical (2).
/// </summary>
public enum eGeneralType {
  [pbr::OriginalName("GeneralType_None")] GeneralTypeNone = 0,
  [pbr::OriginalName("GeneralType_Phy")] GeneralTypePhy = 1,
  [pbr::OriginalName("GeneralType_Mag")] GeneralTypeMag = 2,
}

/// <summary>
/// 武将职业
/// </summary>
public enum eGeneralJobType {
  /// <summary>
  /// The default value 0 here is a real job, BraveWarrior, so an unset field cannot be told apart
  /// from an explicit BraveWarrior.
  /// </summary>
  [pbr::OriginalName("em_eGeneralJobType_BraveWarrior")] EmEGeneralJobTypeBraveWarrior = 0,
  [pbr::OriginalName("em_eGeneralJobType_Jiashi")] EmEGeneralJobTypeJiashi = 1,
  [pbr::OriginalName("em_eGeneralJobType_Cavalry")] EmEGeneralJobTypeCavalry = 2,
  [pbr::OriginalName("em_eGeneralJobType_Infantry")] EmEGeneralJobTypeInfantry = 3,
  [pbr::OriginalName("em_eGeneralJobType_Medic")] EmEGeneralJobTypeMedic = 4,
  [pbr::OriginalName("em_eGeneralJobType_Archer")] EmEGeneralJobTypeArcher = 5,
  [pbr::OriginalName("em_eGeneralJobType_StrategicAdviser")] EmEGeneralJobTypeStrategicAdviser = 6,
  /// <summary>
  /// Max is 7, one past StrategicAdviser (6), so it equals the number of real jobs and works as an
  /// array length or exclusive loop bound. It must stay last if jobs are added.
  /// </summary>
  [pbr::OriginalName("em_eGeneralJobType_MAX")] EmEGeneralJobTypeMax = 7,
}

/// <summary>
/// buff type
/// </summary>
public enum eEffectType {
  /// <summary>
  /// The hundreds digit gives the category: 0 for base stats, 1 for extended, 2 for life and 3 for
  /// special. For example, 315 / 100 = 3 puts Sleep in the special block. Within the 0, 100 and 200
  /// blocks, a remainder of 50 or more marks a percentage variant: 153 % 100 = 53 makes AtkPer a
  /// percentage.
  /// </summary>
  [pbr::OriginalName("eEffectType_Base")] Base = 0,
  [pbr::OriginalName("eEffectType_HpMaxPlus")] HpMaxPlus = 1,
  [pbr::OriginalName("eEffectType_PowerPlus")] PowerPlus = 2,
  [pbr::OriginalName("eEffectType_TechniquePlus")] TechniquePlus = 3,
  [pbr::OriginalName("eEffectType_SpeedPlus")] SpeedPlus = 4,
  [pbr::OriginalName("eEffectType_LuckyPlus")] LuckyPlus = 5,
  [pbr::OriginalName("eEffectType_GarrisonPlus")] GarrisonPlus = 6,
  [pbr::OriginalName("eEffectType_MagicAgainestPlus")] MagicAgainestPlus = 7,
  [pbr::OriginalName("eEffectType_PhysicalPlus")] PhysicalPlus = 8,
  [pbr::OriginalName("eEffectType_MoveAbilityPlus")] MoveAbilityPlus = 9,
  /// <summary>
  /// 百分比类，优先于定值类
  /// Per means percentage
  /// </summary>
  [pbr::OriginalName("eEffectType_HpMaxPer")] HpMaxPer = 51,
  /// <summary>
  /// Each Per member is its Plus member plus 50; for example, PowerPlus 2 + 50 = PowerPer 52, and
  /// MoveAbilityPlus 9 + 50 = MoveAbilityPer 59. Keep that spacing when adding a stat, so a Plus
  /// code converts to its Per code by adding 50.
  /// </summary>
  [pbr::OriginalName("eEffectType_PowerPer")] PowerPer = 52,
  [pbr::OriginalName("eEffectType_TechniquePer")] TechniquePer = 53,
  [pbr::OriginalName("eEffectType_SpeedPer")] SpeedPer = 54,
  [pbr::OriginalName("eEffectType_LuckyPer")] LuckyPer = 55,
  [pbr::OriginalName("eEffectType_GarrisonPer")] GarrisonPer = 56,
  [pbr::OriginalName("eEffectType_MagicAgainestPer")] MagicAgainestPer = 57,
  [pbr::OriginalName("eEffectType_PhysicalPer")] PhysicalPer = 58,
  [pbr::OriginalName("eEffectType_MoveAbilityPer")] MoveAbilityPer = 59,
  /// <summary>
  /// 扩展类，优先于定值类
  /// 由数值模块拆解这类buff 修改 3-5 里相应数值
  /// buf类型，星级，等级，血量百分比，怒气限定
  /// </summary>
  [pbr::OriginalName("eEffectType_Ex")] Ex = 100,
  /// <summary>
  /// These run from 102 to 110; the block header Ex takes 100, and 101 is unused.
  /// </summary>
  [pbr::OriginalName("eEffectType_AtkSpeed")] AtkSpeed = 102,
  [pbr::OriginalName("eEffectType_Atk")] Atk = 103,
  [pbr::OriginalName("eEffectType_PhysicsDefense")] PhysicsDefense = 104,
  [pbr::OriginalName("eEffectType_SpellDefense")] SpellDefense = 105,
  [pbr::OriginalName("eEffectType_Hit")] Hit = 106,
  [pbr::OriginalName("eEffectType_Killrate")] Killrate = 107,
  [pbr::OriginalName("eEffectType_AvoidRate")] AvoidRate = 108,
  [pbr::OriginalName("eEffectType_KillAvoidance")] KillAvoidance = 109,
  [pbr::OriginalName("eEffectType_Damage")] Damage = 110,
  /// <summary>
  /// 百分比类 OnPer
  /// </summary>
  [pbr::OriginalName("eEffectType_AtkSpeedPer")] AtkSpeedPer = 152,
  /// <summary>
  /// The same +50 rule holds in this block: AtkSpeed 102 becomes AtkSpeedPer 152, and Damage 110
  /// becomes DamagePer 160.
  /// </summary>
  [pbr::OriginalName("eEffectType_AtkPer")] AtkPer = 153,
  [pbr::OriginalName("eEffectType_PhysicsDefensePer")] PhysicsDefensePer = 154,
  [pbr::OriginalName("eEffectType_SpellDefensePer")] SpellDefensePer = 155,
  [pbr::OriginalName("eEffectType_HitPer")] HitPer = 156,
  [pbr::OriginalName("eEffectType_KillratePer")] KillratePer = 157,
  [pbr::OriginalName("eEffectType_AvoidRatePer")] AvoidRatePer = 158,
  [pbr::OriginalName("eEffectType_KillAvoidancePer")] KillAvoidancePer = 159,
  [pbr::OriginalName("eEffectType_DamagePer")] DamagePer = 160,
  /// <summary>
  /// 生命类
  /// </summary>
  [pbr::OriginalName("eEffectType_LifeStart")] LifeStart = 200,
  /// <summary>
  /// Life 201 plus 50 gives LifePer 251, following the same pattern as the blocks above.
  /// </summary>
  [pbr::OriginalName("eEffectType_Life")] Life = 201,
  [pbr::OriginalName("eEffectType_LifePer")] LifePer = 251,
  /// <summary>
  /// 特殊类
  /// </summary>
  [pbr::OriginalName("eEffectType_Special")] Special = 300,
  /// <summary>
  /// The special block has no percentage variants. Its codes from 310 to 319 all leave a remainder
  /// under 50 when divided by 100, so the percentage test above never matches them.
  /// </summary>
  [pbr::OriginalName("eEffectType_SuckBlood")] SuckBlood = 310,
  [pbr::OriginalName("eEffectType_BounceDamage")] BounceDamage = 311,
  [pbr::OriginalName("eEffectType_Sleep")] Sleep = 315,
  [pbr::OriginalName("eEffectType_Faint")] Faint = 316,
  [pbr::OriginalName("eEffectType_Invincible")] Invincible = 317,
  [pbr::OriginalName("eEffectType_FixedKnocking")] FixedKnocking = 318,
  [pbr::OriginalName("eEffectType_FixedDoubleHit")] FixedDoubleHit = 319,
}

/// <summary>
/// Zero (None) is the default, so an unset range type reads as having no range rather than Line.
/// </summary>
public enum eAttackRangeType {
  [pbr::OriginalName("eAttackRangeType_None")] None = 0,
  [pbr::OriginalName("eAttackRangeType_Line")] Line = 1,
  [pbr::OriginalName("eAttackRangeType_Beeline")] Beeline = 2,
  [pbr::OriginalName("eAttackRangeType_Around")] Around = 3,
}


/// <summary>
/// The members fill indexes 0 to 3, matching the four element restraint keys 2000 to 2003 in
/// eGameConfig.
/// </summary>
public enum eElementType {
  [pbr::OriginalName("eElementType_None")] None = 0,
  [pbr::OriginalName("eElementType_Ice")] Ice = 1,
  [pbr::OriginalName("eElementType_Fire")] Fire = 2,
  [pbr::OriginalName("eElementType_Thunder")] Thunder = 3,
}


/// <summary>
/// Zero is None, so a currency value of 0 names no currency. The real currencies are 1 to 5.
/// </summary>
public enum eCurrencyType {
  [pbr::OriginalName("eCurrencyType_None")] None = 0,
  [pbr::OriginalName("eCurrencyType_Wood")] Wood = 1,
  [pbr::OriginalName("eCurrencyType_Ore")] Ore = 2,
  [pbr::OriginalName("eCurrencyType_SpiritOfJade")] SpiritOfJade = 3,
  [pbr::OriginalName("eCurrencyType_Acer")] Acer = 4,
  [pbr::OriginalName("eCurrencyType_Copper")] Copper = 5,
}


/// <summary>
/// With only two members, the default 0 is Camping itself, so an unset field reads as Camping, not
/// as an absent state.
/// </summary>
public enum eCampingType {
  [pbr::OriginalName("eCampingType_Camping")] Camping = 0,
  [pbr::OriginalName("eCampingType_Discamping")] Discamping = 1,
}


/// <summary>
/// The nonzero values 1, 2 and 4 are distinct bits, so OR-ing them never collides; for example,
/// Equip | Consume = 3, which differs from every single member. The enum has no [Flags] attribute,
/// so ToString on such a combination prints the number 3 rather than the member names.
/// </summary>
public enum eItemMainType {
  [pbr::OriginalName("em_itemMainType_None")] EmItemMainTypeNone = 0,
  [pbr::OriginalName("em_itemMainType_Equip")] EmItemMainTypeEquip = 1,
  [pbr::OriginalName("em_itemMainType_Consume")] EmItemMainTypeConsume = 2,
  [pbr::OriginalName("em_itemMainType_Normal")] EmItemMainTypeNormal = 4,
}

/// <summary>
/// Each nonzero member is a single bit. The weapons take bits 0 to 9 (1 to 512), Armor bit 12,
/// Magic bit 13, the potions bits 17 and 18, ReliveStone bit 19 and GeneralToken bit 22. OR-ing the
/// ten weapon values gives 1023, so (value &amp; 1023) != 0 tests for any weapon. The largest
/// value, 4194304 (2^22), fits easily in an int.
/// </summary>
public enum eItemSubType {
  [pbr::OriginalName("em_itemSubType_None")] EmItemSubTypeNone = 0,
  [pbr::OriginalName("em_ItemSubType_Sword")] EmItemSubTypeSword = 1,
  [pbr::OriginalName("em_ItemSubType_Axe")] EmItemSubTypeAxe = 2,
  [pbr::OriginalName("em_ItemSubType_Broadsword")] EmItemSubTypeBroadsword = 4,
  [pbr::OriginalName("em_ItemSubType_Pike")] EmItemSubTypePike = 8,
  [pbr::OriginalName("em_ItemSubType_BladeShield")] EmItemSubTypeBladeShield = 16,
  [pbr::OriginalName("em_ItemSubType_GunShield")] EmItemSubTypeGunShield = 32,
  [pbr::OriginalName("em_ItemSubType_Staff")] EmItemSubTypeStaff = 64,
  [pbr::OriginalName("em_ItemSubType_Fan")] EmItemSubTypeFan = 128,
  [pbr::OriginalName("em_ItemSubType_Arch")] EmItemSubTypeArch = 256,
  [pbr::OriginalName("em_ItemSubType_Crossbow")] EmItemSubTypeCrossbow = 512,
  [pbr::OriginalName("em_ItemSubType_Armor")] EmItemSubTypeArmor = 4096,
  [pbr::OriginalName("em_ItemSubType_Magic")] EmItemSubTypeMagic = 8192,
  [pbr::OriginalName("em_ItemSubType_PermanentPotion")] EmItemSubTypePermanentPotion = 131072,
  [pbr::OriginalName("em_ItemSubType_TemporaryPotion")] EmItemSubTypeTemporaryPotion = 262144,
  [pbr::OriginalName("em_ItemSubType_ReliveStone")] EmItemSubTypeReliveStone = 524288,
  [pbr::OriginalName("em_ItemSubType_GeneralToken")] EmItemSubTypeGeneralToken = 4194304,
}

/// <summary>
/// Only three members, Weapon and Armor with None as the zero default.
/// </summary>
public enum eEquipMainClassType {
  [pbr::OriginalName("eEquipMainClassType_None")] None = 0,
  [pbr::OriginalName("eEquipMainClassType_Weapon")] Weapon = 1,
  [pbr::OriginalName("eEquipMainClassType_Armor")] Armor = 2,
}

/// <summary>
/// The kinds from 1 to 5 are contiguous, and Armor sits apart at 10, so a range test from 1 to 5
/// covers every non-armor kind listed.
/// </summary>
public enum eEquipSubClassType {
  [pbr::OriginalName("eEquipSubClassType_None")] None = 0,
  [pbr::OriginalName("eEquipSubClassType_Etc")] Etc = 1,
  [pbr::OriginalName("eEquipSubClassType_LongWeapon")] LongWeapon = 2,
  [pbr::OriginalName("eEquipSubClassType_Shield")] Shield = 3,
  [pbr::OriginalName("eEquipSubClassType_Magic")] Magic = 4,
  [pbr::OriginalName("eEquipSubClassType_Arch")] Arch = 5,
  [pbr::OriginalName("eEquipSubClassType_Armor")] Armor = 10,
}

/// <summary>
/// The values run from 0 to 2 in the listed order. A mail left at the default value 0 therefore
/// reads as EMailStateNew.
/// </summary>
public enum eMailStates {
  [pbr::OriginalName("eMailState_New")] EMailStateNew = 0,
  [pbr::OriginalName("eMailState_Read")] EMailStateRead = 1,
  [pbr::OriginalName("eMailState_Recved")] EMailStateRecved = 2,
}

#endregion

#endregion Designer generated code
