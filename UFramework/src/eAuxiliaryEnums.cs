/*
 * Declares shared enums for scenes, rewards, shops, platforms, server status, role properties and
 * flags, variable types, tile attributes and pub draws. Most members carry an OriginalName from
 * Google.Protobuf.Reflection, which maps each C# member to the name written in the schema.
 */
using System;

using Google.Protobuf;
using Google.Protobuf.Reflection;

/// <summary>
/// 自动生成的ProtoBuf文件，请勿修改。
/// </summary>
public enum eSceneType { 
	/// <summary>
	/// Numbering starts at 1 and has no OriginalName tags, so a zero or default value matches none
	/// of these members.
	/// </summary>
	eSceneType_Map = 1 ,
	eSceneType_War = 2 ,
	eSceneType_Login = 3 ,
}
public enum eRewardType { 
	/// <summary>
	/// Each OriginalName keeps the schema spelling with its type prefix, while the C# member name
	/// drops that prefix.
	/// </summary>
	[OriginalName("eRewardType_None")]
	None = 0 ,
	[OriginalName("eRewardType_Currency")]
	Currency = 1 ,
	[OriginalName("eRewardType_Renown")]
	Renown = 2 ,
	[OriginalName("eRewardType_Item")]
	Item = 3 ,
	[OriginalName("eRewardType_Fighter")]
	Fighter = 4 ,
}
/// <summary>
/// Like eSceneType, this enum has no member for 0 and no OriginalName tags.
/// </summary>
public enum eShowType { 
  Weapon = 1, 
  Armor = 2, 
  Consume = 3, 
}
public enum eShopType { 
	[OriginalName("eShopType_None")]
	None = 0 ,
	[OriginalName("eShopType_BlacksmithShop")]
	BlacksmithShop = 1 ,
	[OriginalName("eShopType_Couture")]
	Couture = 2 ,
	[OriginalName("eShopType_Pharmacy")]
	Pharmacy = 3 ,
	[OriginalName("eShopType_Pub")]
	Pub = 4 ,
}
public enum ePlatformTypes { 
	[OriginalName("ePlatformTypes_Official")]
	Official = 0 ,
	[OriginalName("ePlatformTypes_Aligame")]
	Aligame = 1 ,
}
/// <summary>
/// Here the C# names keep the whole schema name, recased, with the prefix included.
/// </summary>
public enum eSERVER_STATUS { 
	[OriginalName("SERVER_STATUS_MAINTENANCE")]
	ServerStatusMaintenance = 0 ,
	[OriginalName("SERVER_STATUS_FREE")]
	ServerStatusFree = 1 ,
	[OriginalName("SERVER_STATUS_BUSY")]
	ServerStatusBusy = 2 ,
	[OriginalName("SERVER_STATUS_FULL")]
	ServerStatusFull = 3 ,
}
public enum eRoleProps { 
	[OriginalName("eRoleProps_None")]
	None = 0 ,
	[OriginalName("eRoleProps_Wood")]
	Wood = 1 ,
	[OriginalName("eRoleProps_Ore")]
	Ore = 2 ,
	[OriginalName("eRoleProps_SpiritOfJade")]
	SpiritOfJade = 3 ,
	[OriginalName("eRoleProps_Acer")]
	Acer = 4 ,
	[OriginalName("eRoleProps_Copper")]
	Copper = 5 ,
	/// <summary>
	/// Flags jumps to 10, leaving 6 through 9 unnamed.
	/// </summary>
	[OriginalName("eRoleProps_Flags")]
	Flags = 10 ,
}
/// <summary>
/// Protobuf writes these integer values 0 through 8 on the wire, so renumbering members changes the
/// encoded data.
/// </summary>
public enum eVarTypes { 
	[OriginalName("eVarType_Int8")]
	EVarTypeInt8 = 0 ,
	[OriginalName("eVarType_Int16")]
	EVarTypeInt16 = 1 ,
	[OriginalName("eVarType_Int32")]
	EVarTypeInt32 = 2 ,
	[OriginalName("eVarType_Int64")]
	EVarTypeInt64 = 3 ,
	[OriginalName("eVarType_Double")]
	EVarTypeDouble = 4 ,
	[OriginalName("eVarType_String")]
	Tring = 5 ,
	[OriginalName("eVarType_Varible")]
	EVarTypeVarible = 6 ,
	[OriginalName("eVarType_VaribleList")]
	EVarTypeVaribleList = 7 ,
	[OriginalName("eVarType_VaribleSet")]
	EVarTypeVaribleSet = 8 ,
}
public enum eTileAttrType { 
	[OriginalName("eTileAttrType_None")]
	None = 0 ,
	[OriginalName("eTileAttrType_AddAtk")]
	AddAtk = 1 ,
	[OriginalName("eTileAttrType_AddPhysicsDef")]
	AddPhysicsDef = 2 ,
	[OriginalName("eTileAttrType_AddSpellDef")]
	AddSpellDef = 3 ,
	[OriginalName("eTileAttrType_AddHit")]
	AddHit = 4 ,
	[OriginalName("eTileAttrType_AddAvodRate")]
	AddAvodRate = 5 ,
	[OriginalName("eTileAttrType_AddAtkSpeed")]
	AddAtkSpeed = 6 ,
	/// <summary>
	/// Numbering skips 7 and 8 here, so casting either number yields a value with no name.
	/// </summary>
	[OriginalName("eTileAttrType_AddKill")]
	AddKill = 9 ,
	[OriginalName("eTileAttrType_AddKillAvoidance")]
	AddKillAvoidance = 10 ,
	[OriginalName("eTileAttrType_AddMoveAbility")]
	AddMoveAbility = 11 ,
	[OriginalName("eTileAttrType_RepeatAddHp")]
	RepeatAddHp = 12 ,
	[OriginalName("eTileAttrType_RepeatReduceHp")]
	RepeatReduceHp = 13 ,
}
public enum eRoleFlags { 
	[OriginalName("eRoleFlags_None")]
	None = 0 ,
	[OriginalName("eRoleFlags_Challenge")]
	Challenge = 1 ,
	[OriginalName("eRoleFlags_PVPing")]
	Pvping = 2 ,
	[OriginalName("eRoleFlags_Camping")]
	Camping = 3 ,
}
/// <summary>
/// Free is 0, the protobuf default, so an unset draw type reads as Free.
/// </summary>
public enum ePubExtractType { 
	[OriginalName("ePubExtractType_Free")]
	Free = 0 ,
	[OriginalName("ePubExtractType_Acer")]
	Acer = 1 ,
}
