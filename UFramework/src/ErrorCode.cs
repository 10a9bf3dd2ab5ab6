/// <summary>
/// Enumerates the result codes a request can report, and tags each with its protobuf schema name
/// through OriginalName. Values 0 to 3 are general outcomes. From 10000 the numbers fall into
/// per-feature blocks for account auth, roles, inserts, items, fighters, missions, challenges,
/// shop, pub, campsite, chat, PVE and mail, and config lookups start at 11000. Protobuf binary
/// messages carry only the number, so a value must not change or be reused once peers depend on it.
/// </summary>
public enum ErrorCode
{
    /// <summary>
    /// Success is 0, the value of default(ErrorCode), so a code field that was never assigned reads
    /// as success rather than failure; callers that need to detect a missing result cannot rely on
    /// this member.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Success")]
    Success = 0, 
    /// <summary>
    /// Any int casts to ErrorCode without error, including numbers with no member here; such a
    /// value prints as its digits and fails Enum.IsDefined, so a switch over codes needs a default
    /// branch.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Failed")]
    Failed = 1, 
    /// <summary>
    /// CountOutOfRange and AppNoInitialized complete the general block at 2 and 3; no member uses 4
    /// to 9999.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Count_Out_Of_Range")]
    CountOutOfRange = 2, 
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_App_No_Initialized")]
    AppNoInitialized = 3, 
    /// <summary>
    /// Feature codes begin at 10000. The trailing hex comments just restate each decimal value,
    /// e.g. 10000 is 0x2710, and carry no meaning of their own; keep them in step if a value
    /// changes.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_AccountAuth_Failed")]
    AccountAuthFailed = 10000, // 0x00002710
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_AccountAuth_Ban")]
    AccountAuthBan = 10001, // 0x00002711
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_AccountAuth_ReqDupl")]
    AccountAuthReqDupl = 10002, // 0x00002712
    /// <summary>
    /// AccountAuthTimeout1 and AccountAuthTimeout2 are separate codes, 10003 and 10004, and each
    /// needs handling on its own.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_AccountAuth_Timeout1")]
    AccountAuthTimeout1 = 10003, // 0x00002713
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_AccountAuth_Timeout2")]
    AccountAuthTimeout2 = 10004, // 0x00002714
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_AccountAuth_MultipleFailed")]
    AccountAuthMultipleFailed = 10005, // 0x00002715
    /// <summary>
    /// Role codes use three blocks 20 apart: create from 10020, delete from 10040 and select from
    /// 10060. Each opens with Failed, then Create, Select and Delete, with extras after, so the
    /// same suffix means a different number per block, e.g. Create is 10021 in one and 10041 in
    /// another.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleCreate_Failed")]
    RoleCreateFailed = 10020, // 0x00002724
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleCreate_Create")]
    RoleCreateCreate = 10021, // 0x00002725
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleCreate_Select")]
    RoleCreateSelect = 10022, // 0x00002726
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleCreate_Delete")]
    RoleCreateDelete = 10023, // 0x00002727
    /// <summary>
    /// RoleCreateNameRepeat through RoleCreateMapId, 10024 to 10027, exist only in the create
    /// block.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleCreate_Name_Repeat")]
    RoleCreateNameRepeat = 10024, // 0x00002728
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleCreate_Max")]
    RoleCreateMax = 10025, // 0x00002729
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleCreate_TempleteId")]
    RoleCreateTempleteId = 10026, // 0x0000272A
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleCreate_MapId")]
    RoleCreateMapId = 10027, // 0x0000272B
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleDelete_Failed")]
    RoleDeleteFailed = 10040, // 0x00002738
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleDelete_Create")]
    RoleDeleteCreate = 10041, // 0x00002739
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleDelete_Select")]
    RoleDeleteSelect = 10042, // 0x0000273A
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleDelete_Delete")]
    RoleDeleteDelete = 10043, // 0x0000273B
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleDelete_Max")]
    RoleDeleteMax = 10044, // 0x0000273C
    /// <summary>
    /// RoleDeleteOnlyOne and RoleDeleteNotFound extend the delete block to 10046; 10047 to 10059
    /// have no member.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleDelete_OnlyOne")]
    RoleDeleteOnlyOne = 10045, // 0x0000273D
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleDelete_NotFound")]
    RoleDeleteNotFound = 10046, // 0x0000273E
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleSelect_Failed")]
    RoleSelectFailed = 10060, // 0x0000274C
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleSelect_Create")]
    RoleSelectCreate = 10061, // 0x0000274D
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleSelect_Select")]
    RoleSelectSelect = 10062, // 0x0000274E
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_RoleSelect_Delete")]
    RoleSelectDelete = 10063, // 0x0000274F
    /// <summary>
    /// General insert codes occupy 10080 to 10082, followed by item codes 10100 and 10101; after
    /// them the numbering jumps to 10140.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_GeneralInsert_Failed")]
    GeneralInsertFailed = 10080, // 0x00002760
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_GeneralInsert_Repeat")]
    GeneralInsertRepeat = 10081, // 0x00002761
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_GeneralInsert_DbCreateFailed")]
    GeneralInsertDbCreateFailed = 10082, // 0x00002762
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_ItemOperate_BagFull")]
    ItemOperateBagFull = 10100, // 0x00002774
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_ItemOperate_BagRefuseItemType")]
    ItemOperateBagRefuseItemType = 10101, // 0x00002775
    /// <summary>
    /// Fighter codes run without a gap from 10140 to 10148: seven FighterTrans values, then two
    /// whose schema names use the ErrorCode_Fighter_Restore_ prefix but continue the same run.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_FighterTrans_Failed")]
    FighterTransFailed = 10140, // 0x0000279C
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_FighterTrans_ItemNoFind")]
    FighterTransItemNoFind = 10141, // 0x0000279D
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_FighterTrans_FighterNoFind")]
    FighterTransFighterNoFind = 10142, // 0x0000279E
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_FighterTrans_TransLevelMax")]
    FighterTransTransLevelMax = 10143, // 0x0000279F
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_FighterTrans_ItemError")]
    FighterTransItemError = 10144, // 0x000027A0
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_FighterTrans_ItemCountError")]
    FighterTransItemCountError = 10145, // 0x000027A1
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_FighterTrans_FighterTransLevelError")]
    FighterTransFighterTransLevelError = 10146, // 0x000027A2
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Fighter_Restore_NoMoney")]
    FighterRestoreNoMoney = 10147, // 0x000027A3
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Fighter_Restore_AllHpIsFull")]
    FighterRestoreAllHpIsFull = 10148, // 0x000027A4
    /// <summary>
    /// Mission codes 10280 to 10285 follow a gap after 10148; the submit cases are 10284 and 10285.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Mission_Failed")]
    MissionFailed = 10280, // 0x00002828
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Mission_NotFoundTemplate")]
    MissionNotFoundTemplate = 10281, // 0x00002829
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Mission_Unacceptabled")]
    MissionUnacceptabled = 10282, // 0x0000282A
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Mission_Accepted")]
    MissionAccepted = 10283, // 0x0000282B
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Mission_Submit_Unaccepted")]
    MissionSubmitUnaccepted = 10284, // 0x0000282C
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Mission_Submit_Uncompleted")]
    MissionSubmitUncompleted = 10285, // 0x0000282D
    /// <summary>
    /// Challenge codes split in two: 10300 to 10304 for the Self cases and ChallengeCancel, then
    /// 10310 to 10316; 10305 to 10309 have no member.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Challenge_Self_Invite_Dupi")]
    ChallengeSelfInviteDupi = 10300, // 0x0000283C
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Challenge_Self_Fighting")]
    ChallengeSelfFighting = 10301, // 0x0000283D
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Challenge_Self_NotInChallenge")]
    ChallengeSelfNotInChallenge = 10302, // 0x0000283E
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Challenge_Target_NotInChallenge")]
    ChallengeTargetNotInChallenge = 10303, // 0x0000283F
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Challenge_Cancel")]
    ChallengeCancel = 10304, // 0x00002840
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Challenge_Target_Offline")]
    ChallengeTargetOffline = 10310, // 0x00002846
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Challenge_Target_Fighting")]
    ChallengeTargetFighting = 10311, // 0x00002847
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Challenge_Target_Decline")]
    ChallengeTargetDecline = 10312, // 0x00002848
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Challenge_Target_Challenged")]
    ChallengeTargetChallenged = 10313, // 0x00002849
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Challenge_Timeout")]
    ChallengeTimeout = 10314, // 0x0000284A
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Challenge_War_Create_Failed")]
    ChallengeWarCreateFailed = 10315, // 0x0000284B
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Challenge_InviteeId_Failed")]
    ChallengeInviteeIdFailed = 10316, // 0x0000284C
    /// <summary>
    /// Shop codes take 10320 to 10326; the schema name spells SKU in capitals while the member uses
    /// Sku, and only the attribute text appears in protobuf JSON.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Shop_SKU_Failed")]
    ShopSkuFailed = 10320, // 0x00002850
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Shop_CurrencyType_Failed")]
    ShopCurrencyTypeFailed = 10321, // 0x00002851
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Shop_No_Money")]
    ShopNoMoney = 10322, // 0x00002852
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Shop_No_Bag")]
    ShopNoBag = 10323, // 0x00002853
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Shop_No_Item_Instance")]
    ShopNoItemInstance = 10324, // 0x00002854
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Shop_No_Instance_Count")]
    ShopNoInstanceCount = 10325, // 0x00002855
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Shop_No_Fighter_Instance")]
    ShopNoFighterInstance = 10326, // 0x00002856
    /// <summary>
    /// Pub codes start at 10331, not 10330; no member has the value 10330, so that number casts to
    /// an unnamed code.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Pub_FreeTimeout")]
    PubFreeTimeout = 10331, // 0x0000285B
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Pub_No_Money")]
    PubNoMoney = 10332, // 0x0000285C
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Pub_No_Bag")]
    PubNoBag = 10333, // 0x0000285D
    /// <summary>
    /// Campsite codes fill 10340 to 10348 with no gaps.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Campsite_Not_Found")]
    CampsiteNotFound = 10340, // 0x00002864
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Campsite_Camping_Dupli")]
    CampsiteCampingDupli = 10341, // 0x00002865
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Campsite_Not_Camped")]
    CampsiteNotCamped = 10342, // 0x00002866
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Campsite_Full")]
    CampsiteFull = 10343, // 0x00002867
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Campsite_Level_IS_MAX")]
    CampsiteLevelIsMax = 10344, // 0x00002868
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Campsite_No_Money")]
    CampsiteNoMoney = 10345, // 0x00002869
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Campsite_Fire_Count_Insufficient")]
    CampsiteFireCountInsufficient = 10346, // 0x0000286A
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Campsite_No_Target")]
    CampsiteNoTarget = 10347, // 0x0000286B
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Campsite_War_Create_Failed")]
    CampsiteWarCreateFailed = 10348, // 0x0000286C
    /// <summary>
    /// Chat uses 10350 and 10351, PVE 10360 only, and mail 10370 to 10376.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Chat_No_Target")]
    ChatNoTarget = 10350, // 0x0000286E
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Chat_Self_Silent")]
    ChatSelfSilent = 10351, // 0x0000286F
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_PVE_No_Phy")]
    PveNoPhy = 10360, // 0x00002878
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Mail_NotFound")]
    MailNotFound = 10370, // 0x00002882
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Mail_Recved")]
    MailRecved = 10371, // 0x00002883
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Mail_Unrecved")]
    MailUnrecved = 10372, // 0x00002884
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Mail_SysSendDupli")]
    MailSysSendDupli = 10373, // 0x00002885
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Mail_SysSendTargetId")]
    MailSysSendTargetId = 10374, // 0x00002886
    /// <summary>
    /// The member name keeps the MaiL casing of its schema name. Renaming it changes only C#
    /// references; the attribute string is what protobuf JSON writes and parses, so editing that
    /// string changes the text form on the wire.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_MaiL_SysSendExpired")]
    MaiLSysSendExpired = 10375, // 0x00002887
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_MaiL_SysSendStartTimeGreaterEnd")]
    MaiLSysSendStartTimeGreaterEnd = 10376, // 0x00002888
    /// <summary>
    /// Config codes start at 11000, with 11000 to 11005 here and the app-level ones from 11100 to
    /// 11102.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Config_Item")]
    ConfigItem = 11000, // 0x00002AF8
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Config_Fighter")]
    ConfigFighter = 11001, // 0x00002AF9
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Config_Reward")]
    ConfigReward = 11002, // 0x00002AFA
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Config_ProbReward")]
    ConfigProbReward = 11003, // 0x00002AFB
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Config_LevelUpPlayer")]
    ConfigLevelUpPlayer = 11004, // 0x00002AFC
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Config_War")]
    ConfigWar = 11005, // 0x00002AFD
    /// <summary>
    /// ConfigAppShop, ConfigAppPub and ConfigAppCampsite follow the same order as the shop, pub and
    /// campsite feature blocks above.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Config_App_Shop")]
    ConfigAppShop = 11100, // 0x00002B5C
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Config_App_Pub")]
    ConfigAppPub = 11101, // 0x00002B5D
    [Google.Protobuf.Reflection.OriginalName("ErrorCode_Config_App_Campsite")]
    ConfigAppCampsite = 11102, // 0x00002B5E
}
