/*
 * Enumerations shared with the servers through Google.Protobuf. Protocol names packet kinds, and
 * the smaller enums name war camps, war outcomes and conditions, war kinds and access kinds. Each
 * member's pbr::OriginalName keeps its name as written in the .proto schema, which Google.Protobuf
 * reflection and JSON formatting use; the C# name is only the readable form. Protocol is split
 * into five numbered ranges by direction, each bracketed by a NM_SEP_..._START and _END pair. The
 * numbers are what travel between client and server, so a value must stay as the servers have it,
 * while renaming a C# member alone changes nothing on the wire.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code
using global::System;
using global::System.Collections.Generic;
using global::Google.Protobuf;
using global::Google.Protobuf.Collections;
using global::Google.Protobuf.Reflection;
using pbr = global::Google.Protobuf.Reflection;

  /// <summary>
  /// 约定：所有数据包以_REQ结束表示请求包,_RES结束表示应答包,_SYN结束表示同步包
  /// </summary>
  public enum Protocol {
    /// <summary>
    /// 客户端->GameServerAccount
    /// </summary>
    [pbr::OriginalName("NM_SEP_C2GSA_START")] NmSepC2GsaStart = 0,
    /// <summary>
    /// Each range starts one above its START sentinel. NmHeartbeatReq 1 follows NmSepC2GsaStart 0,
    /// and NmHeartbeatRes, with the same stem, is 2001 in the GameServer-&gt;client range.
    /// </summary>
    [pbr::OriginalName("NM_HEARTBEAT_REQ")] NmHeartbeatReq = 1,
    [pbr::OriginalName("NM_ACCOUNTID_AUTH_REQ")] NmAccountidAuthReq = 2,
    /// <summary>
    /// Role create, delete and select all sit in the account range, before any GameServer request
    /// at 1001 or above.
    /// </summary>
    [pbr::OriginalName("NM_ROLE_CREATE_REQ")] NmRoleCreateReq = 3,
    [pbr::OriginalName("NM_ROLE_DELETE_REQ")] NmRoleDeleteReq = 4,
    [pbr::OriginalName("NM_ROLE_SELECT_REQ")] NmRoleSelectReq = 5,
    /// <summary>
    /// A value v lies in the client-&gt;GameServerAccount range when 0 &lt; v &lt; 6, so a member
    /// added to this range must take a value between the two sentinels.
    /// </summary>
    [pbr::OriginalName("NM_SEP_C2GSA_END")] NmSepC2GsaEnd = 6,
    /// <summary>
    /// 	客户端->GameServer
    /// </summary>
    [pbr::OriginalName("NM_SEP_C2GS_START")] NmSepC2GsStart = 1000,
    /// <summary>
    /// Requests and answers with the same stem are not a fixed distance apart.
    /// NmQueryRoleBaseInfoReq is 1001 while NmQueryRoleBaseInfoRes is 2012, so a pair must be
    /// matched by name, not by adding 1000 or 2000.
    /// </summary>
    [pbr::OriginalName("NM_QUERY_ROLE_BASE_INFO_REQ")] NmQueryRoleBaseInfoReq = 1001,
    [pbr::OriginalName("NM_ENTITY_TELEPORT_REQ")] NmEntityTeleportReq = 1002,
    [pbr::OriginalName("NM_MAP_MOVE_START_REQ")] NmMapMoveStartReq = 1003,
    [pbr::OriginalName("NM_MAP_MOVE_STOP_REQ")] NmMapMoveStopReq = 1004,
    [pbr::OriginalName("NM_CHANGE_MAP_REQ")] NmChangeMapReq = 1005,
    /// <summary>
    /// Some requests have no _RES member with the same stem, such as NM_WAR_PREPARED_REQ and
    /// NM_WAR_SURRENDER_REQ.
    /// </summary>
    [pbr::OriginalName("NM_WAR_PREPARED_REQ")] NmWarPreparedReq = 1006,
    [pbr::OriginalName("NM_WAR_SURRENDER_REQ")] NmWarSurrenderReq = 1007,
    [pbr::OriginalName("NM_WAR_IDLE_REQ")] NmWarIdleReq = 1008,
    [pbr::OriginalName("NM_WAR_MOVE_REQ")] NmWarMoveReq = 1009,
    [pbr::OriginalName("NM_WAR_FIGHT_REQ")] NmWarFightReq = 1010,
    [pbr::OriginalName("NM_WAR_MOVE_FIGHT_REQ")] NmWarMoveFightReq = 1011,
    [pbr::OriginalName("NM_WAR_ROUND_GIVEUP_REQ")] NmWarRoundGiveupReq = 1012,
    [pbr::OriginalName("NM_WAR_ROUND_FREE_REQ")] NmWarRoundFreeReq = 1013,
    [pbr::OriginalName("NM_FIGHTER_GANDUP_REQ")] NmFighterGandupReq = 1014,
    [pbr::OriginalName("NM_FIGHTER_GROUP_ACTIVE_REQ")] NmFighterGroupActiveReq = 1015,
    /// <summary>
    /// 重生后选择不降级
    /// </summary>
    [pbr::OriginalName("NM_FIGHTER_LEVELUP_TRY_RESULT_REQ")] NmFighterLevelupTryResultReq = 1016,
    /// <summary>
    /// Grade, trans and plain level-up requests 1017 to 1019 have same-stem answers at 2043, 2044
    /// and 2045 in the same order.
    /// </summary>
    [pbr::OriginalName("NM_FIGHTER_GRADE_LEVELUP_REQ")] NmFighterGradeLevelupReq = 1017,
    [pbr::OriginalName("NM_FIGHTER_TRANS_LEVELUP_REQ")] NmFighterTransLevelupReq = 1018,
    [pbr::OriginalName("NM_FIGHTER_LEVELUP_REQ")] NmFighterLevelupReq = 1019,
    [pbr::OriginalName("NM_SKILL_LEVELUP_REQ")] NmSkillLevelupReq = 1020,
    /// <summary>
    /// NM_ITEM_USE_REQ has no same-stem _RES member. The item requests from 1022 to 1027 have
    /// same-stem answers at 2053 to 2058 in the same order.
    /// </summary>
    [pbr::OriginalName("NM_ITEM_USE_REQ")] NmItemUseReq = 1021,
    [pbr::OriginalName("NM_ITEM_EQUIP_REQ")] NmItemEquipReq = 1022,
    [pbr::OriginalName("NM_ITEM_UNEQUIP_REQ")] NmItemUnequipReq = 1023,
    [pbr::OriginalName("NM_ITEM_DISPENSE_REQ")] NmItemDispenseReq = 1024,
    [pbr::OriginalName("NM_ITEM_CONFISCATE_REQ")] NmItemConfiscateReq = 1025,
    [pbr::OriginalName("NM_ITEM_REPLACE_REQ")] NmItemReplaceReq = 1026,
    [pbr::OriginalName("NM_ITEM_SWAP_REQ")] NmItemSwapReq = 1027,
    /// <summary>
    /// Same-stem answers are NmMissionAcceptRes 2066 and NmMissionSubmitRes 2068, with
    /// NmMissionReceivedSyn 2067 between them.
    /// </summary>
    [pbr::OriginalName("NM_MISSION_ACCEPT_REQ")] NmMissionAcceptReq = 1028,
    [pbr::OriginalName("NM_MISSION_SUBMIT_REQ")] NmMissionSubmitReq = 1029,
    /// <summary>
    /// Invite, reply and cancel 1030 to 1032 have same-stem answers at 2072, 2074 and 2076. Each
    /// answer is followed by a FORWARD_..._SYN at 2073, 2075 and 2077.
    /// </summary>
    [pbr::OriginalName("NM_CHALLENGE_INVITE_REQ")] NmChallengeInviteReq = 1030,
    [pbr::OriginalName("NM_CHALLENGE_REPLY_REQ")] NmChallengeReplyReq = 1031,
    [pbr::OriginalName("NM_CHALLENGE_CANCEL_REQ")] NmChallengeCancelReq = 1032,
    [pbr::OriginalName("NM_SHOP_BUY_REQ")] NmShopBuyReq = 1033,
    [pbr::OriginalName("NM_SHOP_SALE_REQ")] NmShopSaleReq = 1034,
    [pbr::OriginalName("NM_PUB_OPEN_REQ")] NmPubOpenReq = 1035,
    [pbr::OriginalName("NM_FORMATION_ACTIVE_REQ")] NmFormationActiveReq = 1036,
    [pbr::OriginalName("NM_FORMATION_UNACTIVE_REQ")] NmFormationUnactiveReq = 1037,
    /// <summary>
    /// Query, camping, discamping, upgrade and fire 1038 to 1042 have same-stem answers at 2086 to
    /// 2090. Report 1043 pairs with 2094, because three campsite syncs take 2091 to 2093.
    /// </summary>
    [pbr::OriginalName("NM_CAMPSITE_QUERY_REQ")] NmCampsiteQueryReq = 1038,
    [pbr::OriginalName("NM_CAMPSITE_CAMPING_REQ")] NmCampsiteCampingReq = 1039,
    [pbr::OriginalName("NM_CAMPSITE_DISCAMPING_REQ")] NmCampsiteDiscampingReq = 1040,
    [pbr::OriginalName("NM_CAMPSITE_UPGRADE_REQ")] NmCampsiteUpgradeReq = 1041,
    [pbr::OriginalName("NM_CAMPSITE_FIRE_REQ")] NmCampsiteFireReq = 1042,
    [pbr::OriginalName("NM_CAMPSITE_REPORT_REQ")] NmCampsiteReportReq = 1043,
    [pbr::OriginalName("NM_CHAT_SEND_CHAT_REQ")] NmChatSendChatReq = 1044,
    [pbr::OriginalName("NM_TOUCH_NPC_REQ")] NmTouchNpcReq = 1045,
    /// <summary>
    /// pve
    /// </summary>
    [pbr::OriginalName("NM_PVE_START_REQ")] NmPveStartReq = 1046,
    /// <summary>
    /// 邮件
    /// </summary>
    [pbr::OriginalName("NM_MAIL_LIST_REQ")] NmMailListReq = 1047,
    [pbr::OriginalName("NM_MAIL_RECV_REQ")] NmMailRecvReq = 1048,
    [pbr::OriginalName("NM_MAIL_DEL_REQ")] NmMailDelReq = 1049,
    /// <summary>
    /// Closes the client-&gt;GameServer range; its last request is NmMailDelReq 1049.
    /// </summary>
    [pbr::OriginalName("NM_SEP_C2GS_END")] NmSepC2GsEnd = 1050,
    /// <summary>
    /// GameServer->客户端
    /// </summary>
    [pbr::OriginalName("NM_SEP_GS2C_START")] NmSepGs2CStart = 2000,
    /// <summary>
    /// GameServer-&gt;client members run from 2001 to 2103. NmRoleListSyn 2003 sits between the
    /// auth and role-create answers, so from NmRoleCreateRes 2004 on, answers are no longer 2000
    /// above their requests.
    /// </summary>
    [pbr::OriginalName("NM_HEARTBEAT_RES")] NmHeartbeatRes = 2001,
    [pbr::OriginalName("NM_ACCOUNTID_AUTH_RES")] NmAccountidAuthRes = 2002,
    [pbr::OriginalName("NM_ROLE_LIST_SYN")] NmRoleListSyn = 2003,
    [pbr::OriginalName("NM_ROLE_CREATE_RES")] NmRoleCreateRes = 2004,
    [pbr::OriginalName("NM_ROLE_DELETE_RES")] NmRoleDeleteRes = 2005,
    [pbr::OriginalName("NM_ROLE_SELECT_RES")] NmRoleSelectRes = 2006,
    [pbr::OriginalName("NM_ROLE_GAMEIN_SYN")] NmRoleGameinSyn = 2007,
    [pbr::OriginalName("NM_ROLE_KICK_SYN")] NmRoleKickSyn = 2008,
    [pbr::OriginalName("NM_ROLE_KICKED_SYN")] NmRoleKickedSyn = 2009,
    [pbr::OriginalName("NM_ROLE_UPDATE_PROPS_SYN")] NmRoleUpdatePropsSyn = 2010,
    [pbr::OriginalName("NM_OTHER_ROLE_UPDATE_PROPS_SYN")] NmOtherRoleUpdatePropsSyn = 2011,
    [pbr::OriginalName("NM_QUERY_ROLE_BASE_INFO_RES")] NmQueryRoleBaseInfoRes = 2012,
    [pbr::OriginalName("NM_WAR_PASSED_SYN")] NmWarPassedSyn = 2013,
    [pbr::OriginalName("NM_GENERAL_LIST_SYN")] NmGeneralListSyn = 2014,
    [pbr::OriginalName("NM_ITEM_LIST_SYN")] NmItemListSyn = 2015,
    [pbr::OriginalName("NM_HERO_ENTERMAP_RES")] NmHeroEntermapRes = 2016,
    [pbr::OriginalName("NM_MONSTER_ENTERMAP_RES")] NmMonsterEntermapRes = 2017,
    [pbr::OriginalName("NM_NPC_ENTERMAP_RES")] NmNpcEntermapRes = 2018,
    [pbr::OriginalName("NM_ENTITY_LEAVEMAP_RES")] NmEntityLeavemapRes = 2019,
    [pbr::OriginalName("NM_ENTITY_TELEPORT_RES")] NmEntityTeleportRes = 2020,
    [pbr::OriginalName("NM_MAP_MOVE_START_RES")] NmMapMoveStartRes = 2021,
    [pbr::OriginalName("NM_MAP_MOVE_STOP_RES")] NmMapMoveStopRes = 2022,
    [pbr::OriginalName("NM_MAP_MOVE_FIXED_RES")] NmMapMoveFixedRes = 2023,
    [pbr::OriginalName("NM_CHANGE_MAP_RES")] NmChangeMapRes = 2024,
    /// <summary>
    /// War syncs and answers occupy 2025 to 2037. NmWarFightEndSyn 2035 lies between the fight and
    /// move-fight answers.
    /// </summary>
    [pbr::OriginalName("NM_WAR_RECONNECT_SYN")] NmWarReconnectSyn = 2025,
    [pbr::OriginalName("NM_WAR_START_SYN")] NmWarStartSyn = 2026,
    [pbr::OriginalName("NM_WAR_ENEMY_FIGHTERS_SYN")] NmWarEnemyFightersSyn = 2027,
    [pbr::OriginalName("NM_WAR_REINFORCEMENT_FIGHTERS_SYN")] NmWarReinforcementFightersSyn = 2028,
    [pbr::OriginalName("NM_WAR_BEGIN_ROUND_RES")] NmWarBeginRoundRes = 2029,
    [pbr::OriginalName("NM_WAR_NEXT_ROUND_RES")] NmWarNextRoundRes = 2030,
    [pbr::OriginalName("NM_WAR_END_RES")] NmWarEndRes = 2031,
    [pbr::OriginalName("NM_WAR_IDLE_RES")] NmWarIdleRes = 2032,
    [pbr::OriginalName("NM_WAR_MOVE_RES")] NmWarMoveRes = 2033,
    [pbr::OriginalName("NM_WAR_FIGHT_RES")] NmWarFightRes = 2034,
    [pbr::OriginalName("NM_WAR_FIGHT_END_SYN")] NmWarFightEndSyn = 2035,
    [pbr::OriginalName("NM_WAR_MOVE_FIGHT_RES")] NmWarMoveFightRes = 2036,
    [pbr::OriginalName("NM_WAR_ROUND_GIVEUP_RES")] NmWarRoundGiveupRes = 2037,
    [pbr::OriginalName("NM_FIGHTER_GANDUP_RES")] NmFighterGandupRes = 2038,
    [pbr::OriginalName("NM_FIGHTER_GROUP_ACTIVE_RES")] NmFighterGroupActiveRes = 2039,
    /// <summary>
    /// Fighter pushes and answers. NmFighterLevelupTryResultRes 2042 shares its stem with
    /// NmFighterLevelupTryResultReq 1016.
    /// </summary>
    [pbr::OriginalName("NM_FIGHTER_ADD_EXP_SYN")] NmFighterAddExpSyn = 2040,
    [pbr::OriginalName("NM_FIGHTER_LEVELUP_TRY_SYN")] NmFighterLevelupTrySyn = 2041,
    [pbr::OriginalName("NM_FIGHTER_LEVELUP_TRY_RESULT_RES")] NmFighterLevelupTryResultRes = 2042,
    [pbr::OriginalName("NM_FIGHTER_GRADE_LEVELUP_RES")] NmFighterGradeLevelupRes = 2043,
    [pbr::OriginalName("NM_FIGHTER_TRANS_LEVELUP_RES")] NmFighterTransLevelupRes = 2044,
    [pbr::OriginalName("NM_FIGHTER_LEVELUP_RES")] NmFighterLevelupRes = 2045,
    [pbr::OriginalName("NM_FIGHTER_RESURRECTION_SYN")] NmFighterResurrectionSyn = 2046,
    [pbr::OriginalName("NM_FIGHTER_DEAD_SYN")] NmFighterDeadSyn = 2047,
    [pbr::OriginalName("NM_FIGHTER_CHANGE_ATTRIBUTE_SYN")] NmFighterChangeAttributeSyn = 2048,
    [pbr::OriginalName("NM_SKILL_LEVELUP_RES")] NmSkillLevelupRes = 2049,
    [pbr::OriginalName("NM_BUFF_ADD_SYN")] NmBuffAddSyn = 2050,
    [pbr::OriginalName("NM_BUFF_DEL_SYN")] NmBuffDelSyn = 2051,
    [pbr::OriginalName("NM_BUFF_ACTIVE_EFFECT_SYN")] NmBuffActiveEffectSyn = 2052,
    [pbr::OriginalName("NM_ITEM_EQUIP_RES")] NmItemEquipRes = 2053,
    [pbr::OriginalName("NM_ITEM_UNEQUIP_RES")] NmItemUnequipRes = 2054,
    [pbr::OriginalName("NM_ITEM_DISPENSE_RES")] NmItemDispenseRes = 2055,
    [pbr::OriginalName("NM_ITEM_CONFISCATE_RES")] NmItemConfiscateRes = 2056,
    [pbr::OriginalName("NM_ITEM_REPLACE_RES")] NmItemReplaceRes = 2057,
    [pbr::OriginalName("NM_ITEM_SWAP_RES")] NmItemSwapRes = 2058,
    /// <summary>
    /// The item syncs 2059 to 2062 have no request with the same stem.
    /// </summary>
    [pbr::OriginalName("NM_ITEM_DURABLE_REDUCE_SYN")] NmItemDurableReduceSyn = 2059,
    [pbr::OriginalName("NM_ITEM_ADD_SYN")] NmItemAddSyn = 2060,
    [pbr::OriginalName("NM_ITEM_DEL_SYN")] NmItemDelSyn = 2061,
    [pbr::OriginalName("NM_ITEM_CHANGE_COUNT_SYN")] NmItemChangeCountSyn = 2062,
    [pbr::OriginalName("NM_MISSION_ACCEPT_LIST_SYN")] NmMissionAcceptListSyn = 2063,
    [pbr::OriginalName("NM_MISSION_COMPLETED_LIST_SYN")] NmMissionCompletedListSyn = 2064,
    [pbr::OriginalName("NM_MISSION_RECEIVED_LIST_SYN")] NmMissionReceivedListSyn = 2065,
    [pbr::OriginalName("NM_MISSION_ACCEPT_RES")] NmMissionAcceptRes = 2066,
    [pbr::OriginalName("NM_MISSION_RECEIVED_SYN")] NmMissionReceivedSyn = 2067,
    [pbr::OriginalName("NM_MISSION_SUBMIT_RES")] NmMissionSubmitRes = 2068,
    [pbr::OriginalName("NM_CURRENCY_CHANGE_SYN")] NmCurrencyChangeSyn = 2069,
    [pbr::OriginalName("NM_HERO_RENOWN_LEVELUP_SYN")] NmHeroRenownLevelupSyn = 2070,
    [pbr::OriginalName("NM_RENOWN_ADD_SYN")] NmRenownAddSyn = 2071,
    [pbr::OriginalName("NM_CHALLENGE_INVITE_RES")] NmChallengeInviteRes = 2072,
    [pbr::OriginalName("NM_CHALLENGE_FORWARD_INVITE_SYN")] NmChallengeForwardInviteSyn = 2073,
    [pbr::OriginalName("NM_CHALLENGE_REPLY_RES")] NmChallengeReplyRes = 2074,
    [pbr::OriginalName("NM_CHALLENGE_FORWARD_REPLY_SYN")] NmChallengeForwardReplySyn = 2075,
    [pbr::OriginalName("NM_CHALLENGE_CANCEL_RES")] NmChallengeCancelRes = 2076,
    [pbr::OriginalName("NM_CHALLENGE_FORWARD_CANCEL_SYN")] NmChallengeForwardCancelSyn = 2077,
    [pbr::OriginalName("NM_SHOP_BUY_RES")] NmShopBuyRes = 2078,
    [pbr::OriginalName("NM_SHOP_SALE_RES")] NmShopSaleRes = 2079,
    [pbr::OriginalName("NM_PUB_QUERY_SYN")] NmPubQuerySyn = 2080,
    [pbr::OriginalName("NM_PUB_OPEN_RES")] NmPubOpenRes = 2081,
    [pbr::OriginalName("NM_PUB_UPDATE_SYN")] NmPubUpdateSyn = 2082,
    [pbr::OriginalName("NM_FORMATION_ACTIVE_RES")] NmFormationActiveRes = 2083,
    [pbr::OriginalName("NM_FORMATION_UNACTIVE_RES")] NmFormationUnactiveRes = 2084,
    [pbr::OriginalName("NM_FORMATION_ADDEXP_SYN")] NmFormationAddexpSyn = 2085,
    [pbr::OriginalName("NM_CAMPSITE_QUERY_RES")] NmCampsiteQueryRes = 2086,
    [pbr::OriginalName("NM_CAMPSITE_CAMPING_RES")] NmCampsiteCampingRes = 2087,
    [pbr::OriginalName("NM_CAMPSITE_DISCAMPING_RES")] NmCampsiteDiscampingRes = 2088,
    [pbr::OriginalName("NM_CAMPSITE_UPGRADE_RES")] NmCampsiteUpgradeRes = 2089,
    [pbr::OriginalName("NM_CAMPSITE_FIRE_RES")] NmCampsiteFireRes = 2090,
    [pbr::OriginalName("NM_CAMPSITE_BASEINFO_SYN")] NmCampsiteBaseinfoSyn = 2091,
    [pbr::OriginalName("NM_CAMPSITE_UPDATE_SYN")] NmCampsiteUpdateSyn = 2092,
    [pbr::OriginalName("NM_CAMPSITE_WAR_REPORT_SYN")] NmCampsiteWarReportSyn = 2093,
    [pbr::OriginalName("NM_CAMPSITE_REPORT_RES")] NmCampsiteReportRes = 2094,
    [pbr::OriginalName("NM_CHAT_SEND_CHAT_RES")] NmChatSendChatRes = 2095,
    [pbr::OriginalName("NM_CHAT_SEND_CHAT_SYN")] NmChatSendChatSyn = 2096,
    [pbr::OriginalName("NM_TOUCH_NPC_RES")] NmTouchNpcRes = 2097,
    /// <summary>
    /// pve
    /// </summary>
    [pbr::OriginalName("NM_PVE_INFO_SYN")] NmPveInfoSyn = 2098,
    [pbr::OriginalName("NM_PVE_START_RES")] NmPveStartRes = 2099,
    /// <summary>
    /// 邮件
    /// </summary>
    [pbr::OriginalName("NM_MAIL_INFO_SYN")] NmMailInfoSyn = 2100,
    [pbr::OriginalName("NM_MAIL_LIST_RES")] NmMailListRes = 2101,
    [pbr::OriginalName("NM_MAIL_RECV_RES")] NmMailRecvRes = 2102,
    [pbr::OriginalName("NM_MAIL_DEL_RES")] NmMailDelRes = 2103,
    /// <summary>
    /// Closes the GameServer-&gt;client range; the mail answers end at 2103.
    /// </summary>
    [pbr::OriginalName("NM_SEP_GS2C_END")] NmSepGs2CEnd = 2104,
    /// <summary>
    /// 客户端->logicserver
    /// </summary>
    [pbr::OriginalName("NM_SEP_C2LS_START")] NmSepC2LsStart = 3000,
    /// <summary>
    /// NmGameserverListReq 3001 and NmGameserverListRes 4001 are the only non-sentinel members of
    /// the two logicserver ranges, whose starts differ by 1000.
    /// </summary>
    [pbr::OriginalName("NM_GAMESERVER_LIST_REQ")] NmGameserverListReq = 3001,
    [pbr::OriginalName("NM_SEP_C2LS_END")] NmSepC2LsEnd = 3002,
    /// <summary>
    /// logicserver->客户端
    /// </summary>
    [pbr::OriginalName("NM_SEP_LS2C_START")] NmSepLs2CStart = 4000,
    [pbr::OriginalName("NM_GAMESERVER_LIST_RES")] NmGameserverListRes = 4001,
    [pbr::OriginalName("NM_SEP_LS2C_END")] NmSepLs2CEnd = 4002,
  }

  /// <summary>
  /// Camp values are consecutive, not bit flags. A | B is 3, which is C, so All is its own value 5
  /// and not a combination of the others.
  /// </summary>
  public enum WarCampType {
    [pbr::OriginalName("WarCampType_NONE")] None = 0,
    [pbr::OriginalName("WarCampType_A")] A = 1,
    [pbr::OriginalName("WarCampType_B")] B = 2,
    [pbr::OriginalName("WarCampType_C")] C = 3,
    [pbr::OriginalName("WarCampType_D")] D = 4,
    [pbr::OriginalName("WarCampType_All")] All = 5,
  }

  /// <summary>
  /// Each zero member here, such as None, Dogefall or Pve, is its enum's default(T). A fresh field
  /// of that enum type therefore reads as that member.
  /// </summary>
  public enum WarFailedType {
    [pbr::OriginalName("WarFailedType_None")] None = 0,
    [pbr::OriginalName("WarFailedType_FighterDead_ID")] FighterDeadId = 1,
    [pbr::OriginalName("WarFailedType_FighterDead_Job")] FighterDeadJob = 2,
  }

  /// <summary>
  /// After None come three opening kinds, with Misson spelled as in the schema.
  /// </summary>
  public enum WarOpenType {
    [pbr::OriginalName("WarOpenType_None")] None = 0,
    [pbr::OriginalName("WarOpenType_PreWar")] PreWar = 1,
    [pbr::OriginalName("WarOpenType_RenownLv")] RenownLv = 2,
    [pbr::OriginalName("WarOpenType_Misson")] Misson = 3,
  }

  /// <summary>
  /// The zero and default value here is Dogefall rather than a None member; Failed, Win and Perfect
  /// follow at 1 to 3.
  /// </summary>
  public enum WarResultType {
    [pbr::OriginalName("WarResultType_Dogefall")] Dogefall = 0,
    [pbr::OriginalName("WarResultType_Failed")] Failed = 1,
    [pbr::OriginalName("WarResultType_Win")] Win = 2,
    [pbr::OriginalName("WarResultType_Perfect")] Perfect = 3,
  }

  /// <summary>
  /// The same shape as WarFailedType: None 0 and then the kinds Time, FirstKill and Life at 1 to 3.
  /// </summary>
  public enum WarSuccessType {
    [pbr::OriginalName("WarSuccessType_None")] None = 0,
    [pbr::OriginalName("WarSuccessType_Time")] Time = 1,
    [pbr::OriginalName("WarSuccessType_FirstKill")] FirstKill = 2,
    [pbr::OriginalName("WarSuccessType_Life")] Life = 3,
  }

  /// <summary>
  /// Pve is 0 and so is the default WarType; Pvp is 1 and Pvo is 2.
  /// </summary>
  public enum WarType {
    [pbr::OriginalName("WarType_PVE")] Pve = 0,
    [pbr::OriginalName("WarType_PVP")] Pvp = 1,
    [pbr::OriginalName("WarType_PVO")] Pvo = 2,
  }

  /// <summary>
  /// Like the War enums, the C# names drop the type-name prefix that each OriginalName carries. For
  /// example, eAccessType_CompleteMission becomes CompleteMission.
  /// </summary>
  public enum eAccessType {
    [pbr::OriginalName("eAccessType_None")] None = 0,
    [pbr::OriginalName("eAccessType_Level")] Level = 1,
    [pbr::OriginalName("eAccessType_CompleteMission")] CompleteMission = 2,
    [pbr::OriginalName("eAccessType_WarId")] WarId = 3,
  }


#endregion Designer generated code
