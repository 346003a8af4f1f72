/// <summary>
/// Numbers are shared with the server, so each value is fixed once used: renaming a member is
/// harmless, but renumbering or reordering one changes what a received code means. Codes are
/// grouped in hundreds by area, with a few areas split further, such as guild war at 850 and world
/// arena at 2700.
/// </summary>
public enum EErrorType
{
	/// <summary>
	/// Zero, the default of an unset field, means no error.
	/// </summary>
	EErrorType_None,
	/// <summary>
	/// One is held apart from the real failures that start at 10.
	/// </summary>
	EErrorType_None_WaitHttpCallback = 1,
	EErrorType_Check = 10,
	EErrorType_Reconnect = 11,
	EErrorType_Packet = 20,
	EErrorType_ServiceVersion = 21,
	EErrorType_ServerShutdown = 22,
	EErrorType_LoginDuplication = 23,
	EErrorType_AccountBlock = 24,
	EErrorType_Player = 25,
	EErrorType_NotExistAccount = 26,
	EErrorType_AuthCodeError = 27,
	/// <summary>
	/// Codes from 100 up are general account, nickname, chat and billing-setup failures; each later
	/// hundred opens a new area such as items at 200 and stages at 300.
	/// </summary>
	EErrorType_PlayerMax = 100,
	EErrorType_PlayerStatus = 101,
	EErrorType_AccountServerRequest = 102,
	EErrorType_DBRequest = 103,
	EErrorType_Account = 104,
	EErrorType_NotExistPages = 105,
	EErrorType_ServiceNotAvailable = 106,
	EErrorType_AccountTokenDecrypt = 107,
	EErrorType_AccountTokenParsing = 108,
	EErrorType_AccountIDLength = 109,
	EErrorType_NickNameNeed = 110,
	EErrorType_NickNameDuplication = 111,
	EErrorType_NickNameProhibition = 112,
	EErrorType_NickNameLength = 113,
	EErrorType_ValueOutOfRange = 114,
	EErrorType_DoNotEnterChatChannel = 115,
	EErrorType_ChatRequest = 116,
	EErrorType_ChatBlock = 117,
	EErrorType_DataOverFlow = 118,
	EErrorType_LoginFailed = 119,
	EErrorType_AccountSynchronizeGuest = 120,
	EErrorType_AccountSynchronizeAuth = 121,
	EErrorType_AccountSynchronizeAlreadySync = 122,
	EErrorType_AccountSynchronizeWrongTarget = 123,
	EErrorType_UpdateNextService = 124,
	EErrorType_NotExistsContent = 125,
	EErrorType_ContactBillingCompany = 126,
	EErrorType_AlreadyReservedBilling = 127,
	EErrorType_FailedReservedBilling = 128,
	EErrorType_WrongParam = 129,
	EErrorType_DidNotSupportShop = 130,
	EErrorType_FailedAuthAccount = 131,
	EErrorType_ErrorAuthAccount = 132,
	EErrorType_ErrorL1Process = 133,
	EErrorType_HaveAnotherProcess = 134,
	EErrorType_UserLevelShortage = 200,
	EErrorType_PaymentShortage = 201,
	EErrorType_ItemInfo = 202,
	EErrorType_TearInfo = 203,
	EErrorType_DismantleInfo = 204,
	EErrorType_NotSaleItem = 205,
	EErrorType_NotCharacterItem = 206,
	EErrorType_NotUseItem = 207,
	EErrorType_NotPieceItem = 208,
	EErrorType_PieceCountError = 209,
	EErrorType_CharacterInventoryFull = 210,
	EErrorType_EquipItemError = 211,
	EErrorType_EquipmentFull = 212,
	EErrorType_ExpansionInventoryFull = 213,
	EErrorType_MaxUpgradeSubItemGradeHigh = 214,
	EErrorType_MaxUpgradeLevelError = 215,
	EErrorType_EquipItemWearingError = 216,
	EErrorType_LeaderSlot = 217,
	EErrorType_StageInfo = 300,
	EErrorType_StageBoss = 301,
	EErrorType_StageReset = 302,
	EErrorType_StageScore = 303,
	EErrorType_StagePlayCount = 304,
	EErrorType_StageLevel = 305,
	EErrorType_StageSlot = 306,
	EErrorType_AlreadyEnterStage = 307,
	EErrorType_NotExistPlaySlot = 308,
	EErrorType_FailedAllocStage = 309,
	EErrorType_AlreadyCreateStage = 310,
	EErrorType_WrongStageType = 311,
	EErrorType_FailedCreateItem = 312,
	EErrorType_AlreadyPlayStage = 313,
	EErrorType_FullTeam = 314,
	EErrorType_FailedAddTeam = 315,
	EErrorType_NotExistTeam = 316,
	EErrorType_AlreadyReady = 317,
	EErrorType_NotStatePlay = 318,
	EErrorType_NotExistSkill = 319,
	EErrorType_NotSummonerSkill = 320,
	EErrorType_NotExistUnit = 321,
	EErrorType_NotMyUnit = 322,
	EErrorType_WrongUnitState = 323,
	EErrorType_InCoolingTime = 324,
	EErrorType_NotStateReward = 325,
	EErrorType_NotExistRewardItem = 326,
	/// <summary>
	/// The 400 block is never used, so achievements continue directly from the stage codes at 500.
	/// </summary>
	EErrorType_NotExistAchievementInfo = 500,
	EErrorType_NotExistAchievementData = 501,
	EErrorType_WrongAchievement = 502,
	EErrorType_NotCompleteAchievement = 503,
	EErrorType_FormerAchievementError = 504,
	EErrorType_EvolutionItemError = 505,
	EErrorType_NotGiftBoxError = 506,
	EErrorType_EquipSameCharacter = 507,
	EErrorType_TeamSelError = 508,
	EErrorType_Friend = 600,
	EErrorType_FriendSocialPoint = 601,
	EErrorType_NickNameError = 602,
	EErrorType_MaxFriendError = 603,
	EErrorType_TargetFriendCountOver = 604,
	EErrorType_CantBeHelpedUser = 605,
	EErrorType_NotEnoughTime = 606,
	EErrorType_RechargeInfo = 700,
	EErrorType_CashPointFull = 701,
	EErrorType_CashPointShortage = 702,
	EErrorType_GamePointFull = 703,
	EErrorType_GamePointShortage = 704,
	EErrorType_EnergyFull = 705,
	EErrorType_EnergyShortage = 706,
	EErrorType_SocialPointFull = 707,
	EErrorType_ArenaPointFull = 708,
	EErrorType_RaidPointFull = 709,
	EErrorType_ConquestPointFull = 710,
	EErrorType_GuildPointFull = 711,
	EErrorType_MaterialFull = 712,
	EErrorType_Guild = 800,
	EErrorType_AlreadyGuildError = 801,
	EErrorType_AlreadyExistGuildName = 802,
	EErrorType_GuildNameError = 803,
	EErrorType_NotGuildError = 804,
	EErrorType_NotGuildMasterError = 805,
	EErrorType_NotEnoughPermission = 806,
	EErrorType_GuildMemberFull = 807,
	EErrorType_CraeteFailedGuild = 808,
	EErrorType_AlreadySameGuildMember = 809,
	EErrorType_NotExistGuildMemberError = 810,
	EErrorType_CommandIsOutofRange = 811,
	EErrorType_NotaPerson = 812,
	EErrorType_SelfisNotaPerson = 813,
	EErrorType_NotEmptyGuild = 814,
	EErrorType_AlreadyInviteGuild = 815,
	EErrorType_NotHaveGuildInvitation = 816,
	EErrorType_CantJoinTheDayLeft = 817,
	EErrorType_NotFindInvitation = 818,
	EErrorType_YouAreGuildMaster = 819,
	EErrorType_HaveAnotherGuild = 820,
	EErrorType_WaitForJoinGuild = 821,
	EErrorType_CantDissolveCondition = 822,
	EErrorType_AlreadyMaxGuildLevel = 823,
	EErrorType_NotEnoughGuildExpPoint = 824,
	EErrorType_NotEnoughGuildSP = 825,
	EErrorType_NotEnoughGuildPoint = 826,
	EErrorType_GuildWarSlotType = 827,
	EErrorType_GuildNameChangeLimitationPeriod = 828,
	EErrorType_NotGuildManager = 829,
	EErrorType_CannotDelegateGuildManager = 830,
	EErrorType_ModifiedByAnotherGuildManager = 831,
	/// <summary>
	/// Guild war failures begin at 850, inside the guild hundred, leaving 832 to 849 free for more
	/// guild codes.
	/// </summary>
	EErrorType_CannotFoundGuildWarTeam = 850,
	EErrorType_CannotFoundGuildWarMember = 851,
	EErrorType_CannotFoundGuildWarTarget = 852,
	EErrorType_CantFindGuildWar = 853,
	EErrorType_CannotFoundTargetField = 854,
	EErrorType_NotEnoughtAttackedTicket = 855,
	EErrorType_AlreadyAttackedSlot = 856,
	EErrorType_AlreadyFightTearget = 857,
	EErrorType_AlreadyDiedTeargetField = 858,
	EErrorType_HaveNotRecord = 859,
	EErrorType_CloseThisGuildWar = 860,
	EErrorType_GuildExpPointFull = 861,
	EErrorType_NotExistsMazeData = 862,
	EErrorType_InvaliedSlot = 900,
	EErrorType_AlreadySetCharacter = 901,
	EErrorType_Cooldown = 902,
	EErrorType_CannotEnterTime = 903,
	EErrorType_EmptySlot = 904,
	EErrorType_RegisteredHelper = 905,
	EErrorType_BossAlreadyDied = 906,
	EErrorType_CannotPick = 907,
	EErrorType_CannotFindInfo = 908,
	EErrorType_LackOfCondition = 909,
	EErrorType_CannotFindUser = 1000,
	EErrorType_CannotInviteUser = 1001,
	EErrorType_AlreadyFriendUser = 1002,
	EErrorType_AlreadyInviteUser = 1003,
	EErrorType_AlreadyAcceptUser = 1004,
	EErrorType_Raid = 1100,
	EErrorType_RaidClose = 1101,
	EErrorType_RaidPlayCount = 1102,
	EErrorType_RaidPlayTime = 1103,
	EErrorType_RaidTimeReset = 1104,
	EErrorType_NotExistShop = 1200,
	EErrorType_NotExistShopItem = 1201,
	EErrorType_CannotCreateShopItem = 1202,
	EErrorType_AlreadyBuyShopItem = 1203,
	EErrorType_NotExistRandomBox = 1204,
	EErrorType_NotExistItemInRandomBox = 1205,
	EErrorType_CannotOpenFreeRandomBox = 1206,
	EErrorType_RandomBoxNotExistsRandomBoxType = 1207,
	EErrorType_WrongOpenType = 1208,
	EErrorType_FailedOpenRandomBox = 1209,
	EErrorType_NotExistUserActionForRandomBox = 1210,
	EErrorType_NotExistContentsForRandomBox = 1211,
	EErrorType_DungeonInfo = 1300,
	EErrorType_DungeonGroupInfo = 1301,
	EErrorType_DungeonClose = 1302,
	EErrorType_DungeonSlotType = 1303,
	EErrorType_DungeonPlayCount = 1304,
	EErrorType_DungeonPlayTime = 1305,
	EErrorType_Character = 1400,
	EErrorType_CharacterInfo = 1401,
	EErrorType_CharacterLevelInfo = 1402,
	EErrorType_CharacterGrade = 1403,
	EErrorType_CharacterGradeRequirement = 1404,
	EErrorType_CharacterLevelMax = 1405,
	EErrorType_CharacterCreate = 1406,
	EErrorType_CharacterRequirementExists = 1407,
	EErrorType_CharacterRequirementLevel = 1408,
	EErrorType_Skill = 1500,
	EErrorType_SkillInfo = 1501,
	EErrorType_SkillLevel = 1502,
	EErrorType_SkillLevelMax = 1503,
	EErrorType_SkillPointFull = 1504,
	EErrorType_SkillPointShortage = 1505,
	EErrorType_Equipment = 1600,
	EErrorType_EquipmentInfo = 1601,
	EErrorType_EquipmentReqSubJob = 1602,
	EErrorType_EquipmentReqEquipType = 1603,
	EErrorType_EquipmentReqLevel = 1604,
	EErrorType_EquipmentLevelMax = 1605,
	EErrorType_EquipmentEXPShortage = 1606,
	EErrorType_EquipmentUpgradeType = 1607,
	EErrorType_EquipmentMagicalInfo = 1608,
	EErrorType_EquipmentMagicalOver = 1609,
	EErrorType_EquipmentMagical = 1610,
	EErrorType_EquipmentCancel = 1611,
	EErrorType_Material = 1700,
	EErrorType_MaterialInfo = 1701,
	EErrorType_MaterialShortage = 1702,
	EErrorType_MaterialUse = 1703,
	EErrorType_MaterialUseTarget = 1704,
	EErrorType_ConquestInfo = 1800,
	EErrorType_ConquestPhaseForBattle = 1801,
	EErrorType_ConquestPhaseForTreasure = 1802,
	EErrorType_ConquestResetCountOver = 1803,
	EErrorType_ConquestRaidNotConquerTower = 1804,
	EErrorType_ConquestRaidInfo = 1805,
	EErrorType_ConquestRaidPlayOver = 1806,
	EErrorType_NotExistArenaTopRanker = 1900,
	EErrorType_RequestIsNotRight = 1901,
	EErrorType_NotExistArenaUser = 1902,
	EErrorType_NotConditionToFight = 1903,
	EErrorType_DoNotEnterArena = 1904,
	EErrorType_HaveNotArenaRecord = 1905,
	EErrorType_NotConditionToFightUser = 1906,
	EErrorType_DoNotRevenge = 1907,
	EErrorType_AlreadyRevenged = 1908,
	EErrorType_AlreadySigninAttendance = 2000,
	EErrorType_NotExistAttendance = 2001,
	EErrorType_BillingInfo = 2200,
	EErrorType_BillingInfoTID = 2201,
	EErrorType_BillingInfoMarketID = 2202,
	EErrorType_BillingReserveData = 2203,
	EErrorType_BillingFailed = 2204,
	EErrorType_BillingMonthlyCardRemainTime = 2205,
	EErrorType_BillingAlreadyLimitCash = 2206,
	EErrorType_BillingAlreadyBuyMissionPackage = 2207,
	/// <summary>
	/// These four are spelled with a lower-case "t" in "Errortype" and so sort apart from their
	/// neighbours by name; their values still run on from 2207.
	/// </summary>
	EErrortype_BillingAlreadyPayItem = 2208,
	EErrortype_BillingAlreadyBuyShip1 = 2209,
	EErrortype_BillingAlreadyBuyShip2 = 2210,
	EErrortype_BillingAlreadyBuyShip3 = 2211,
	EErrorType_PackageBillingInfo = 2250,
	EErrorType_PackageBillingFailed = 2251,
	EErrorType_HaveNoShip = 2300,
	EErrorType_InvalidShipState = 2301,
	EErrorType_HaveNotAnchorShip = 2302,
	EErrorType_DoNotVoyageOnArea = 2303,
	EErrorType_NotEnoughExplorePoint = 2304,
	EErrorType_DoNotChangeSlot = 2305,
	EErrorType_StillVoyage = 2306,
	EErrorType_DoNotStartSearch = 2307,
	EErrorType_HaveNoEnemy = 2308,
	EErrorType_AlreadyKilledAll = 2309,
	EErrorType_CanNotFightAnymore = 2310,
	EErrorType_NotExistsTargetShip = 2311,
	EErrorType_TimeOverReservedBattle = 2312,
	EErrorType_DoNotMatchShipInfo = 2313,
	EErrorType_HaveNoReward = 2314,
	EErrorType_NeverDidFight = 2315,
	EErrorType_NobodyCrew = 2316,
	EErrorType_NotAncherShip = 2317,
	EErrorType_HaveNoFightShip = 2318,
	EErrorType_AlreadyReceive = 2319,
	EErrorType_DailyRewardInfo = 2400,
	EErrorType_DailyRewardTime = 2401,
	EErrorType_DailyRewardMonthlyCard = 2402,
	EErrorType_Post = 2500,
	EErrorType_NotEnoughSocialPoint = 2501,
	EErrorType_NotEnoughArenaPoint = 2502,
	EErrorType_NotEnoughRaidPoint = 2503,
	EErrorType_NotEnoughConquestPoint = 2504,
	EErrorType_ExploreEnergyFull = 2505,
	EErrorType_UserListRefreshTime = 2506,
	EErrorType_PostReceiveFailed = 2507,
	/// <summary>
	/// From 2600 the codes are appended in sequence whatever the area, so the number alone no
	/// longer shows the area for this block.
	/// </summary>
	EErrorType_DailyConnectionRewardInfo = 2600,
	EErrorType_DailyConnectionRewardTime = 2601,
	EErrorType_AlreadyDailyConnectionReward = 2602,
	EErrorType_RemoveFriendCountOver = 2603,
	EErrorType_PackageItemInfo = 2604,
	EErrorType_StageOpen = 2605,
	EErrorType_StageImmediately = 2606,
	EErrorType_CouponInvaildLength = 2607,
	EErrorType_CouponInvaildCode = 2608,
	EErrorType_CouponAlreadyRegistered = 2609,
	EErrorType_CouponExhausted = 2610,
	EErrorType_CouponNotExistsReward = 2611,
	EErrorType_EventOpen = 2612,
	EErrorType_Event = 2613,
	EErrorType_EventItemInfo = 2614,
	EErrorType_EventItemMax = 2615,
	EErrorType_MineInfo = 2616,
	EErrorType_MineLevel = 2617,
	EErrorType_MineCoinFull = 2618,
	EErrorType_MineCoinShortage = 2619,
	EErrorType_EquipmentProduceInfo = 2620,
	EErrorType_NotEnoughProduceEXP = 2621,
	EErrorType_NotEnoughProduceLevel = 2622,
	EErrorType_EquipmentOverRare = 2623,
	EErrorType_ForgeUpgradeInfo = 2624,
	EErrorType_RaidSlotType = 2625,
	EErrorType_MakingHeroesScrollInfo = 2626,
	EErrorType_MakingHeroesScrollNeedDuplication = 2627,
	EErrorType_MakingHeroesScrollNeedItem = 2628,
	EErrorType_MakingHeroesScrollNeedCount = 2629,
	EErrorType_DailyDungeonInfo = 2630,
	EErrorType_DailyDungeonGroupInfo = 2631,
	EErrorType_DailyDungeonClose = 2632,
	EErrorType_DailyDungeonSlotType = 2633,
	EErrorType_DailyDungeonPlayCount = 2634,
	EErrorType_CharacterGradeMax = 2635,
	EErrorType_TooManyMaterial = 2636,
	EErrorType_EvolutionStoneRare = 2637,
	EErrorType_EvolutionStoneNotFindInfo = 2638,
	EErrorType_EvolutionStoneIsNot = 2639,
	EErrorType_SynthesisNotFindInfo = 2640,
	EErrorType_SynthesisWrongRequest = 2641,
	EErrorType_SynthesisSameMaterial = 2642,
	EErrorType_SynthesisLackMaterial = 2643,
	EErrorType_SynthesisNotMatchCount = 2644,
	EErrorType_EquipmentOptionChangeTicketRare = 2645,
	EErrorType_CharacterRare = 2646,
	EErrorType_EventDungeonInfo = 2647,
	EErrorType_EventDungeonPlay = 2648,
	EErrorType_EventDungeonAllSuccess = 2649,
	EErrorType_ItemOptionInfo = 2650,
	EErrorType_NotEquipmentOptionChange = 2651,
	EErrorType_MakingHeroesScroll_UserLevel = 2652,
	EErrorType_NickNameChangeItem = 2653,
	EErrorType_MiniGameCatchInfo = 2654,
	EErrorType_MiniGameBoardRewardInfo = 2655,
	EErrorType_NotCompleteMission = 2656,
	EErrorType_SpecialMissionInfo = 2657,
	EErrorType_SpecialMissionCountOver = 2658,
	EErrorType_AlreadySpecialMission = 2659,
	EErrorType_PriceInfo = 2660,
	EErrorType_EquipmentMagicalLevel = 2661,
	EErrorType_ForgeComposeInfo = 2662,
	EErrorType_WorldArenaSlot = 2700,
	EErrorType_WorldArenaBan = 2701,
	EErrorType_WorldArenaCoinFull = 2702,
	EErrorType_WorldArenaCoinShortage = 2703,
	EErrorType_WorldArenaWorking = 2704,
	EErrorType_MissionPackageInfo = 2800,
	EErrorType_MissionPackageData = 2801,
	EErrorType_MissionPackageReceive = 2802,
	EErrorType_MissionPackageComplete = 2803,
	EErrorType_MissionPackageReceiveFailedByFull = 2804,
	/// <summary>
	/// This value lies far outside the other blocks, so no range check against the blocks above can
	/// be used to recognise it.
	/// </summary>
	EErrorType_Already_InviteFriend = 29100
}
/// <summary>
/// Max equals the count of real entries (4) only while it stays last, so it can size arrays indexed
/// by this enum.
/// </summary>
public enum EPeriodUpdateEvent
{
	EPeriodUpdateEvent_None,
	EPeriodUpdateEvent_GuildMaze,
	EPeriodUpdateEvent_Conquest,
	EPeriodUpdateEvent_Log,
	EPeriodUpdateEvent_Max
}
/// <summary>
/// Values are implicit from zero, so the order is the wire format: a new type goes just before Max,
/// never in the middle.
/// </summary>
public enum EEventType
{
	EEventType_RandomBoxHero,
	EEventType_StageMaterialNormal,
	EEventType_StageHero,
	EEventType_Arena,
	EEventType_Raid,
	EEventType_Conquest,
	EEventType_StageMaterialHard,
	EEventType_StageMaterialNightmare,
	EEventType_ConquestRaid,
	EEventType_GuildWarPoint,
	EEventType_StageMaterialSeason2Hard,
	EEventType_StageMaterialSeason2Nightmare,
	/// <summary>
	/// The retired entry keeps its place so that every later value stays unchanged; removing it
	/// would shift OnePlusOne and everything after it down by one.
	/// </summary>
	disable_EEventType_Costume,
	EEventType_OnePlusOne,
	EEventType_WorldArenaPoint,
	EEventType_Mine,
	/// <summary>
	/// Max is 16 here and works as a count of event types.
	/// </summary>
	EEventType_Max
}
public enum EFriendState
{
	EFriendState_None,
	EFriendState_Complete,
	EFriendState_Accept,
	EFriendState_Invite,
	EFriendState_Recommend
}
/// <summary>
/// Both, value 3, equals Friend (1) plus GuildMember (2), but every value is declared on its own
/// and no flags attribute is applied.
/// </summary>
public enum EHelperType
{
	eHelperType_None,
	eHelperType_Friend,
	eHelperType_GuildMember,
	eHelperType_Both
}
public enum EItemSort
{
	EItemSort_None,
	EItemSort_Get,
	EItemSort_Use,
	EItemSort_Max
}
/// <summary>
/// MAXCNT, value 2, is a count of speeds and never a speed itself.
/// </summary>
public enum EGameBattleSpeed
{
	EGameBattleSpeed_NORMAL,
	EGameBattleSpeed_HIGH,
	EGameBattleSpeed_MAXCNT
}
public enum EGameBattleSpeedType
{
	EGameBattleSpeedType_Normal,
	EGameBattleSpeedType_Skill,
	EGameBattleSpeedType_SkillR,
	EGameBattleSpeedType_MAXCNT
}
public enum EGameOptionType
{
	EGameOptionType_Push,
	EGameOptionType_Max
}
public enum EGAMEWARNINGMSG
{
	EGAMEWARNINGMSG_NONE,
	EGAMEWARNINGMSG_STAGE_NONEUSEAUTOSKILL,
	EGAMEWARNINGMSG_TUTORIAL_NONEUSEAUTOSKILL,
	EGAMEWARNINGMSG_STAGE_NONEUSEGAMESPEED,
	EGAMEWARNINGMSG_TUTORIAL_NONEUSEGAMESPEED
}
public enum EOpenType
{
	EOpenType_None,
	EOpenType_Normal,
	EOpenType_Bundle,
	EOpenType_Free,
	EOpenType_MileageCharacter,
	EOpenType_MileageEquipment,
	EOpenType_Max
}
public enum EItemGroup
{
	EItemGroup_None,
	EItemGroup_Character,
	EItemGroup_Consumable,
	EItemGroup_Equipment,
	EItemGroup_UpradeRequirement,
	/// <summary>
	/// Kept in place so the values for the earlier groups stay fixed.
	/// </summary>
	disable_EItemGroup_Costume
}
/// <summary>
/// Billing is pinned at 99, leaving room for more mail types before it without changing its number.
/// </summary>
public enum EMailType
{
	EMailType_Normal,
	EMailType_Shop,
	EMailType_Billing = 99
}
public enum ELoginSort
{
	ELoginSort_None,
	ELoginSort_Login,
	ELoginSort_Logout,
	ELoginSort_Retention,
	ELoginSort_Max
}
public enum EGuildManageType
{
	EGuildManageType_None,
	EGuildManageType_Accept,
	EGuildManageType_Deny,
	EGuildManageType_CancelInvite,
	EGuildManageType_DelegateMaster,
	EGuildManageType_KickOut,
	EGuildManageType_Volunteer,
	EGuildManageType_InviteUserList,
	EGuildManageType_UpdateNotice,
	EGuildManageType_UpdateGreetings,
	EGuildManageType_ChangeFree,
	EGuildManageType_ChangePermit,
	EGuildManageType_ChangePrivateFree,
	EGuildManageType_ChangePrivatePermit,
	/// <summary>
	/// These two are spelled "EGuildManagerType" but sit in sequence with the others, so they hold
	/// values 14 and 15.
	/// </summary>
	EGuildManagerType_LevelupGuild,
	EGuildManagerType_LevelUpGuildSkill,
	EGuildManagerType_InitGuildSkill,
	EGuildManageType_AppointSubMaster,
	EGuildManageType_DismissSubMaster
}
public enum EGuildJoinType
{
	EGuildJoinType_Free,
	EGuildJoinType_Permit,
	EGuildJoinType_PrivateFree,
	EGuildJoinType_PrivatePermit
}
public enum EGuildMazeRewardType
{
	EGuildMazeRewardType_None,
	EGuildMazeRewardType_Rank,
	EGuildMazeRewardType_Clear,
	EGuildMazeRewardType_Random,
	EGuildMazeRewardType_Slayer,
	EGuildMazeRewardType_Max
}
public enum EGuildMemberType
{
	eGuildMemberType_None,
	eGuildMemberType_Join,
	eGuildMemberType_Member,
	eGuildMemberType_Master,
	eGuildMemberType_SubMaster,
	eGuildMemberType_Leave,
	eGuildMemberType_GetOut
}
public enum EGiftBoxType
{
	eGiftBoxType_None,
	eGiftBoxType_Event,
	eGiftBoxType_Shop
}
/// <summary>
/// E_NONE is -1 so that the real panels run from 0; E_GuildPanelCnt, value 5, counts them and can
/// size a per-panel array.
/// </summary>
public enum EGuildUIPanel
{
	E_NONE = -1,
	E_GuildNonePanel,
	E_GuildCreatePanel,
	E_GuildMasterPanel,
	E_GuildSubMasterPanel,
	E_GuildMemberPanel,
	E_GuildPanelCnt
}
/// <summary>
/// ENONE is -1 so the popups start at 0; E_MAXCNT, value 4, counts them.
/// </summary>
public enum EGuildPopupUI
{
	ENONE = -1,
	E_GuildInvitePanel,
	E_GuildJoinListPanel,
	E_GuildWarRankingPanel,
	E_GuildRecordPanel,
	E_MAXCNT
}
public enum EGUILDMEMBER
{
	E_MYGUILDMEMBER,
	E_ACCEPTUISER,
	E_INVITEUSER,
	E_SERCHUSER,
	E_MAXCNT
}
public enum EGUILDSUMMARY
{
	E_MYGUILD,
	E_RANK,
	E_RECOMMEND,
	E_INVITE,
	E_JOIN,
	E_SEARCH,
	E_RECORD,
	E_MAXCNT
}
/// <summary>
/// E_GuildNoneCnt (3) counts only the three sort entries above it; the two E_OTHER entries that
/// follow get 4 and 5 and lie outside that count.
/// </summary>
public enum EGuildNone
{
	E_SortRecommend,
	E_SortRanking,
	E_SortAccept,
	E_GuildNoneCnt,
	E_OTHER_GuildMasterPanel,
	E_OTHER_GuildMemberPanel,
	eNoneMax = E_GuildNoneCnt
}
public enum EGUILDMEMBER_ARRAYAL
{
	ELEVEL,
	EPOWER,
	EGUILDPOINT
}
/// <summary>
/// None is 0, so the real languages run from 1 to 13; ELanguageType_MAX is 14 and an array indexed
/// by this enum needs that many slots.
/// </summary>
public enum ELanguageType
{
	ELanguageType_None,
	ELanguageType_Korea,
	ELanguageType_English,
	ELanguageType_France,
	ELanguageType_Germany,
	ELanguageType_Italy,
	ELanguageType_Spain,
	ELanguageType_Portugal,
	ELanguageType_Russia,
	ELanguageType_Japan,
	ELanguageType_China,
	ELanguageType_Taiwan,
	ELanguageType_Thailand,
	ELanguageType_Indonesia,
	ELanguageType_MAX
}
public enum ELoginRewardUserType
{
	ELoginRewardUserType_AllUser,
	ELoginRewardUserType_NormalUser,
	ELoginRewardUserType_NewbieUser,
	ELoginRewardUserType_ComebackUser
}
/// <summary>
/// Entries are numbered from zero in the order written, so adding a screen anywhere but just before
/// MAXCOUNT moves every later value.
/// </summary>
public enum ELobbyOpenUIType
{
	HERO,
	ACHIEVEMENT,
	ACHIEVEMENT_DUMY,
	REWARD,
	MAIL,
	FRIEND,
	GOTCHA,
	INVEN,
	SHOP,
	GUILD,
	STAGE,
	ARENA,
	RAID,
	DUNGEON,
	DAILYDUNGEON,
	CONQUEST,
	EXPLORE,
	ATTEND,
	OPTION,
	RANKING,
	CONNECTIONREWARD,
	PACKAGESHOP,
	LEADERBOARDS,
	ACHIEVEMENTS,
	PURCHASEEVENT,
	MINESTAGE,
	SMITHY,
	EVENTSTAGE,
	LUCKYBAG,
	SMISSION,
	WORLDARENA,
	STAGE2,
	HAIENBLESS,
	COSTUMESHOP,
	THANKSGIVING,
	USEREVENT,
	EVENTSHOP,
	FAMILYDAY,
	MAXCOUNT
}
/// <summary>
/// Members are listed in the order the logo steps run, from Init to Exit.
/// </summary>
public enum ELogo
{
	Init,
	Wait,
	FadeIn,
	Show,
	FadeOut,
	Exit
}
/// <summary>
/// The turn steps start at 0; the matching action types below start at 1, so each action type value
/// equals the turn step value plus one. UserMove is turn 0 and action 1.
/// </summary>
public enum EMiniGameActionTurn
{
	EMiniGameActionTurn_UserMove,
	EMiniGameActionTurn_BoardReward,
	EMiniGameActionTurn_FinishReward,
	EMiniGameActionTurn_EnemyMove,
	/// <summary>
	/// EndTurn has no matching action type.
	/// </summary>
	EMiniGameActionTurn_EndTurn
}
public enum EMiniGameActionType
{
	EMiniGameActionType_UserMove = 1,
	EMiniGameActionType_BoardReward,
	EMiniGameActionType_FinishReward,
	EMiniGameActionType_EnemyMove
}
public enum EMiniGameBoardType
{
	EMiniGameBoardType_None,
	EMiniGameBoardType_NewYear,
	EMiniGameBoardType_Moonlight
}
public enum EMonthlyCardType
{
	EMonthlyCardType_None,
	EMonthlyCardType_Normal,
	EMonthlyCardType_Energe,
	EMonthlyCardType_Premium
}
public enum EPackageProductType
{
	EPackageProductType_None,
	EPackageProductType_Period,
	EPackageProductType_Etc,
	EPackageProductType_Ticket,
	EPackageProductType_Limit,
	EPackageProductType_Max
}
public enum EExploreReward
{
	E_NONE,
	E_Search,
	E_EndReward,
	E_continue
}
/// <summary>
/// The gaps are spaced by three: E is 1, D is 2, then C 5, B 8, A 11, S 14, R 17, SR 20. Values
/// rise with rank, so ranks can be compared by their numbers, but casting a number in a gap yields
/// no named rank.
/// </summary>
public enum EItemRankType
{
	EItemRankType_E = 1,
	EItemRankType_D = 2,
	EItemRankType_C = 5,
	EItemRankType_B = 8,
	EItemRankType_A = 0xB,
	EItemRankType_S = 0xE,
	EItemRankType_R = 0x11,
	EItemRankType_SR = 0x14
}
/// <summary>
/// None, the default, means no work has started; Complete follows Work.
/// </summary>
public enum EIOState
{
	None,
	Work,
	Complete
}
public enum ePopupType
{
	ePopup_Basic,
	ePopup_EnoughMoney,
	ePopup_Payment,
	ePopup_EquipFull,
	EPopup_ServerShutdown,
	ePopup_DataUpdate,
	/// <summary>
	/// Count of popup kinds; PopupUI keeps seven-entry tables per kind and ignores a kind at or
	/// past End.
	/// </summary>
	EPopup_End,
	// Screen names (ToString) that some screens look up beside their popups; not popup kinds.
	ePopup_ForgeUI,
	ePopup_CharacterInfoUI,
	ePopup_InvenUI
}
public enum ePopupButtonType
{
	eOK,
	eOKCancel,
	eNONE
}
public enum SceneType
{
	EScene_Login,
	EScene_Loading,
	EScene_Lobby,
	EScene_Game,
	EScene_Story
}
/// <summary>
/// Animation event kinds, in the order of AniEventManager.EventNames; Max is their count.
/// </summary>
public enum eAniEventType
{
	eEvent_None,
	eEvent_Action,
	eEvent_Effect,
	eEvent_Sound,
	eEvent_Camera,
	eEvent_Trail,
	eEvent_Stiff,
	eEvent_Skill,
	eEvent_ShowWeapon,
	eEvent_FixedRotation,
	eEvent_ChangeShader,
	eEvent_Bunshin,
	eEvent_BgmMute,
	eEvent_SummonSkillBack,
	eEVent_HideEnemy,
	eEvent_Max
}
/// <summary>
/// Stage difficulty; StageInfo.m_World holds it, so the real ones run from 1 and max (4) sizes
/// the per-difficulty arrays.
/// </summary>
public enum Differ
{
	NONE,
	Normal,
	Hard,
	NightMare,
	max
}
/// <summary>
/// Steps of the patch sequence, in the order they run.
/// </summary>
public enum ePatchStep
{
	ePatchStepNone,
	eReadClientConnectConfig,
	eReadClientFileVersion,
	eReadServerFileVersion,
	eReadClientZipVersion,
	eReadServerZipVersion,
	eReadPatchCleaner,
	eDownLoadClientFile,
	eZipFilePatch,
	eFilePatch,
	ePatchEnd
}
/// <summary>
/// What PurchaseUI sells; it travels as the int of a UI callback.
/// </summary>
public enum PurchaseUIType
{
	ENERGY,
	GAMEPOINT,
	SKILLREFRESH,
	RAIDPOINT,
	RAIDDELAYRESET,
	VSPOINT,
	VSDELAYRESET,
	BOSSATTACK,
	EXPLOREPOINT,
	SHOPREFRESH,
	MINEPOINT,
	WORLDARENAPOINT,

	EUT_POINT_ENERGEY = ENERGY
}
/// <summary>
/// Stop conditions of repeated play; 0 to 4 index the five counters and limits of ContinueUI and
/// ContinueManager, and NONE (a stop with no condition) lies outside them.
/// </summary>
public enum EContinueAttribute
{
	NONE = -1,
	BattleDefeat,
	UserLevelUp,
	BagFull,
	BattleCount,
	GetItemCount
}
/// <summary>
/// Kinds of repeated play; 0 to 4 index ContinueManager's five rows, MaxCnt is their count and
/// NONE lies outside.
/// </summary>
public enum eContinueType
{
	NONE = -1,
	CONTINUE_MAP,
	CONTINUE_DUNGEON,
	CONTINUE_MINE,
	CONTINUE_EXPLORE_GOLD_SEA,
	CONTINUE_EXPLORE_TIME_MIND,
	MaxCnt
}
public enum ESKILLUSEWARNING
{
	E_USE,
	E_NOTUSE,
	E_RESERVED,
	E_GLOBAL,
	E_MES,
	E_RESOURCE,
	E_STARTSKILL,
	E_PHASEMOVE,
	E_PHASESKILL
}
/// <summary>
/// SkillData.byTriggerType of trigger skills. None (0) is no trigger; Inferiority stays last,
/// since SkillTrigger sizes its tables Inferiority + 1.
/// </summary>
public enum SkillTriggerType
{
	ESkillTrigger_None,
	ESkillTrigger_Attack,
	ESkillTrigger_Hit,
	ESkillTrigger_Miss,
	ESkillTrigger_Kill,
	ESkillTrigger_Dead,
	ESkillTrigger_HPLow,
	ESkillTrigger_Recovery_Use,
	ESkillTrigger_Recovery_Get,
	ESkillTrigger_Move_Dist,
	ESkillTrigger_Inferiority
}
/// <summary>
/// Kind of the stage being played. Only the first three are ever set; the other names are the
/// normal (story) stage as some screens call it.
/// </summary>
public enum eSelStageType
{
	NormalStage,
	MineStage,
	EventStage,

	Normal = NormalStage,
	BaseStage = NormalStage,
	MainStage = NormalStage
}
/// <summary>
/// Random box kinds as the box table (RandomboxMain) holds them.
/// </summary>
public enum ERandomBoxType
{
	ERandomBoxType_None,
	ERandomBoxType_Normal,
	ERandomBoxType_Premium,
	ERandomBoxType_Character,
	ERandomBoxType_Equipment,
	ERandomBoxType_Event_1,
	ERandomBoxType_Event_2,
	ERandomBoxType_Event_3,
	ERandomBoxType_Event_4,
	ERandomBoxType_Event_5,
	ERandomBoxType_Mileage,

	RandomBoxType_Normal = ERandomBoxType_Normal,
	RandomBoxType_Premium = ERandomBoxType_Premium,
	RandomBoxType_Character = ERandomBoxType_Character,
	RandomBoxType_Equipment = ERandomBoxType_Equipment
}
/// <summary>
/// Battle result as the server sends it (m_BattleResult).
/// </summary>
public enum EBattleResultType
{
	EBattleResultType_None,
	EBattleResultType_Win,
	EBattleResultType_Lose
}
public enum EErrorCode
{
	ERR_SUCCESS_PROTOCOL = EErrorType.EErrorType_None
}
public enum SeasonMapType
{
	SeasonOneMap,
	SeasonTwoMap
}
/// <summary>
/// Achievement groups as the achievement table and the server hold them (UIManager tests day 0,
/// total 1 and guild 3 by number). Daily is the day group under the name the achievement
/// screens use.
/// </summary>
public enum EAchievementMainType
{
	EAchievementMainType_Day,
	EAchievementMainType_Total,
	EAchievementMainType_Event,
	EAchievementMainType_Guild,
	Quest,

	EAchievementMainType_Daily = EAchievementMainType_Day
}
/// <summary>
/// Which play coin the top bar shows. The energy coin is the normal one, and its value is also
/// passed to AllBGUI.ChangePoint as the point slot, so it equals AllBGUI.ePointType.PLAYCOIN.
/// </summary>
public enum E_PLAYCOINKIND
{
	E_PLAYCOIN_NORMAL = AllBGUI.ePointType.PLAYCOIN,
	E_PLAYCOIN_EXPLORE,
	E_PLAYCOIN_MINE,
	E_PLAYCOIN_WORLDARENA,
	E_PLAYCOIN_MINIGAME,
	E_PLAYCOIN_THANKSGIVING,

	E_PLAYCOIN_ENERGY = E_PLAYCOIN_NORMAL
}
/// <summary>
/// Daily reward kinds; the value keys the daily reward table and indexes the reward state arrays
/// (Max is their count).
/// </summary>
public enum EDailyRewardType
{
	EDailyRewardType_Energy,
	EDailyRewardType_MonthlyCard,
	EDailyRewardType_PremiumMonthlyCard,
	EDailyRewardType_EnergyMonthlyCard,
	EDailyRewardType_Max
}
/// <summary>
/// Screen a banner or package links to (banner m_LinkType, billing table).
/// </summary>
public enum EUIName
{
	EUIName_None,
	EUIName_PurchaseGemUI_Cash,
	EUIName_PurchaseGemUI_Energy,
	EUIName_PackageShopUI,
	EUIName_HaienBlessUI,
	EUIName_HaienBlessUI_Bless,
	EUIName_HaienBlessUI_Grow,
	EUIName_HaienBlessUI_Transcend
}
/// <summary>
/// Move target of a unit (ReserveInfo.m_iTarget, MakeUnit) and path kind of a moving effect.
/// </summary>
public enum eMoveTargetType
{
	MOVETARGET_NONE,
	MOVETARGET_ATTACKPOSITION,
	eMove_Direct,
	eMove_Directly,
	eMove_Bezier,
	eMove_Parabola
}
/// <summary>
/// Tabs of PurchaseGemUI; the value is the tab index (0 gems, 1 gold, 2 energy).
/// </summary>
public enum EPurchasePanel
{
	E_Cash,
	E_GamePoint,
	E_Energy
}
public enum ePatchFileKind
{
	eMainPatch,
	eCVPatch,
	eVersionPatch
}
public enum eSoundType
{
	BGM,
	SE,
	CV,
	NPC,
	ADD,
	STORY
}
public enum E_SYNTHESIS_SORT
{
	E_SCROLL,
	E_EVOLVE
}
public enum eFileDownLoadState
{
	READY,
	PROGRESS,
	DOWNSUCCESS,
	DOWNFAIL
}
/// <summary>
/// Account kind sent as one byte at login.
/// </summary>
public enum EServiceType
{
	EServiceType_None,
	EServiceType_Guest,
	EServiceType_AccountID,
	EServiceType_Google,
	EServiceType_Facebook,
	EServiceType_Twitter,
	EServiceType_iOSGameCenter
}
/// <summary>
/// Mail-box answers; the codes are the server's (EErrorType). A mail that is no longer there
/// (nothing selected) is the post error.
/// </summary>
public enum ENetResult
{
	Success = EErrorType.EErrorType_None,
	Error_Mail_NoSelect = EErrorType.EErrorType_Post
}
/// <summary>
/// Model parts, in the order of GameModelDraw.PartNames; the name lookup walks 7 names, so Max
/// is 7. Only the biped (0) is named by the code.
/// </summary>
public enum eModelPartType
{
	eModelPartBiped,
	eModelPart_Max = 7,

	eModelPartType_MAX = eModelPart_Max
}
/// <summary>
/// Attach bones for effects; SkillData.byBuffEffectPosition and byHitEffectPosition hold it.
/// </summary>
public enum BoneType
{
	TopBone,
	MiddleBone,
	BottomBone
}
/// <summary>
/// SkillData.byUseType as the battle screen and the summon placement name it. The numbers are
/// DataDefine.SkillUseType_* (one field, one set of codes).
/// </summary>
public enum SKILL_USE_TYPE
{
	SKILL_USE_USER = DataDefine.SkillUseType_MeTarget,
	SKILL_USE_TARGET = DataDefine.SkillUseType_Article,
	SKILL_USE_ANYWHERE = DataDefine.SkillUseType_TargetArea,
	SKILL_USE_SURROUNDING = DataDefine.SkillUseType_Direction,
	SKILL_USE_ANYWHERE_SURROUNDING = DataDefine.SkillUseType_Object,
	SKILL_USER_UTILITY1 = DataDefine.SkillUseType_ObjectFixed,
	SKILL_USE_ANYWHERE_SURROUNDING_RECTANGLE = DataDefine.SkillUseType_TargetAreaFixed,
	SKILL_USE_ALL = DataDefine.SkillUseType_Scope,

	SKILLUSETYPE_SINGLE = SKILL_USE_USER,
	SKILLUSETYPE_TARGET = SKILL_USE_TARGET,
	SKILLUSETYPE_POSITION = SKILL_USE_ANYWHERE,
	SKILLUSETYPE_FRONT_TARGET = SKILL_USE_SURROUNDING,
	SKILLUSETYPE_ALL_AROUND = SKILL_USE_ALL
}
/// <summary>
/// Animation groups, in the order of GameModelDraw.AniGroupNames; the lookup walks one name.
/// </summary>
public enum eAniGroupType
{
	eAni_GroupBasic,
	eAni_GroupMax,

	eAniGroup_Max = eAni_GroupMax,
	eAniGroupType_MAX = eAni_GroupMax
}
/// <summary>
/// Chat and material answers; the codes are the server's (EErrorType). The one-day chat limit is
/// the chat block.
/// </summary>
public enum EServerError
{
	Success = EErrorType.EErrorType_None,
	LimitTime1Day = EErrorType.EErrorType_ChatBlock
}
public enum HSceneUI
{
	HEROUI,
	CHARSELUI
}
/// <summary>
/// Chat line kinds; the server sends the value (m_ChatType).
/// </summary>
public enum EChatType
{
	EChatType_Talk,
	EChatType_Notice,
	EChatType_System,
	EChatType_GetItem,
	EChatType_Guild_Notice,
	EChatType_Guild_Login,
	EChatType_Guild_Logout
}
/// <summary>
/// Chat channel tab.
/// </summary>
public enum ECHARTUI
{
	ENORMAL,
	EGUiLD
}
public enum eNowMoveUIType
{
	None,
	Target,
	Back
}
/// <summary>
/// What a model load brings (ModelManager.GetModelData).
/// </summary>
public enum eLoadType
{
	eLoadModel,
	eLoadBiped,
	eLoadAni,
	eLoadWeapon,
	eLoadSkillCamera
}
public enum eNowPlayStyle
{
	eNone,
	eNewFile,
	eOpenFile,
	eOpenPartFile,
	eOpenAniFile,
	eOpenMainWeapon,
	eOpenSubWeapon
}
/// <summary>
/// Story kind; the server's story answer sends it as a byte and its four clear flags are indexed
/// by it. Invalid is "none chosen yet" on the screen.
/// </summary>
public enum eStoryType
{
	None,
	Normal,
	Comedy,
	Sexy,
	Invalid
}
public enum BOSSATTACKType
{
	E_INIT,
	E_REFRESH,
	E_CHAGE
}
public enum ESocketState
{
	None,
	Connect,
	Update,
	Close
}
/// <summary>
/// Currencies as item table IDs (the pay type of a price or a shortage popup).
/// </summary>
public enum ECurrencyType
{
	eGold = 2004,
	eCash = 2005,
	eEnergy = 2011,
	eCompass = 2012,
	eCASH_OWN = 2279,
	eJOINT_POSSESSION = 3799,
	ePOWERUP_POINT = 20172
}
public enum eWeaponType
{
	eWeaponRightHandWeapon,
	eWeaponLeftHandWeapon
}
/// <summary>
/// The nine character stats as stat IDs, 1-based as GetStatString and a battle unit take them
/// (ServiceStatData, MeState); the stat tables and DataManager.SetOriginStat lay them out at
/// ECharStat - 1 (CharacterEnhanceUI). The rate buffs that GameUnitInfo adds to battle stats 6,
/// 8 and 9 raise hit, critical and block. Stat 7 is the dodge stat, which no screen names.
/// </summary>
public enum ECharStat
{
	HP = 1,
	PATK,
	PDEF,
	MATK,
	MDEF,
	HIT,
	CRI = 8,
	Block,
	MAX
}
/// <summary>
/// The same stat array under the names of the power sum: flat and rate attack are the physical
/// and magical attack, likewise defense.
/// </summary>
public enum EStat
{
	HP = ECharStat.HP - 1,
	Attack = ECharStat.PATK - 1,
	Defense = ECharStat.PDEF - 1,
	Attack_Rate = ECharStat.MATK - 1,
	Defense_Rate = ECharStat.MDEF - 1,
	MAX = ECharStat.MAX - 1
}
public enum SCErrorType
{
	E_Success = EErrorType.EErrorType_None
}
/// <summary>
/// GameUnit.m_UnitState and GameUnitInfo.m_iUnitState, as GameUnit sets them: 1 idle, 2 move,
/// 3 casting, 4 skill (attacks are skills), 5 dead.
/// </summary>
public enum UNITSTATE
{
	UNITSTATE_IDLE = 1,
	UNITSTATE_MOVE = 2,
	UNITSTATE_CASTING = 3,
	UNITSTATE_SKILL = 4,
	UNITSTATE_DEAD = 5,

	UNITSTATE_ATTACK = UNITSTATE_SKILL
}
/// <summary>
/// Button slots of a guild list row.
/// </summary>
public enum EGuildNoneButtonIdx
{
	E_INFO,
	E_JOIN,
	E_JOIN_DELETE
}
/// <summary>
/// Hit kind of a damage number; the values are DataDefine's.
/// </summary>
public enum DAMAGE_TYPE
{
	DAMAGE_CRITICAL = DataDefine.DAMAGETYPE_CRITICAL,
	DAMAGE_MISS = DataDefine.DAMAGETYPE_MISS
}
public enum ESoundStep
{
	Load,
	Loading,
	Play,
	End
}
public enum eLoginState
{
	ePatch,
	eLogin,
	eLoginWait,
	eRegisterNickName
}
/// <summary>
/// Raid state as the server sends it (m_OpenType); the raid screens test the same numbers: 0
/// locked, 1 playable, 2 ended, 3 timed out.
/// </summary>
public enum PROTOCOL_RAID_OPEN_TYPE
{
	OPEN_TYPE_WAIT,
	OPEN_TYPE_RUN,
	OPEN_TYPE_CLOSE,
	OPEN_TYPE_CLOSE_TIME_OVER
}
/// <summary>
/// Item groups (ItemBase.iItemGroup) under the attendance screen's names.
/// </summary>
public enum ei_ItemType
{
	TYPE_ITEM_CHARACTER = EItemGroup.EItemGroup_Character,
	TYPE_ITEM_ETC = EItemGroup.EItemGroup_Consumable,
	TYPE_ITEM_EQUIP = EItemGroup.EItemGroup_Equipment,
	TYPE_ITEM_SOURCE = EItemGroup.EItemGroup_UpradeRequirement
}
public enum EDRAGEFF_GAMESPEED
{
	GAMESPEED_NORMAL,
	GAMESPEED_DOWN
}
/// <summary>
/// Equipment part (ItemEquipData.iItemType) as the screens test it: 1 weapon, 2 sub weapon,
/// 3 armor, 4 accessory.
/// </summary>
public enum EEquipType
{
	EQUIP_TYPE_WEAPON = 1,
	EQUIP_TYPE_SUBWEAPON,
	EQUIP_TYPE_ARMOR,
	EQUIP_TYPE_ACCESSORY
}
/// <summary>
/// Which clips a model load carries: 0 the base (casting and attack), 1 the basic animations,
/// 2 the rest; higher reference counts are extra model parts.
/// </summary>
public enum ASSET_REFTYPE
{
	BASE,
	BASICMODEL,
	BASICANIMODEL
}
/// <summary>
/// Where the stage map scrolls to on opening; None (0) keeps the current position.
/// </summary>
public enum ChapterPos
{
	None,
	Last,
	Boss
}
public enum ERaidRewardType
{
	ERaidRewardType_Ranking,
	ERaidRewardType_Damage
}
public enum EGameSpeedType
{
	EGameSpeedType_1,
	EGameSpeedType_2
}
public enum SaveHaveListType
{
	UNIT,
	SKILL,
	ITEM,
	FRIEND,
	DAILYMISSION,
	TOTALMISSION
}
/// <summary>
/// Server list groups; ServerSelUI keeps one list per value (three).
/// </summary>
public enum ServerGroupType
{
	EGroup_Korea,
	EGroup_English,
	EGroup_World
}
/// <summary>
/// Entries of the character's 60-byte play-slot array that are not parties: conquest HP and SP
/// at 35 and 48 (read there when the character list arrives), and the guild maze parties.
/// </summary>
public enum ECharacterPlaySlot
{
	GUILD_MAZE_CHARACTER_SLOT = EPlaySlotType.EPlaySlotType_GuildMaze,
	GUILD_MAZE_HELPER_SLOT = EPlaySlotType.EPlaySlotType_GuildMazeHelper,
	CONQUEST_HP = 35,
	CONQUEST_SP = 48,
	MAX = 60
}
public enum EGuildCreatePanelButtonIdx
{
	E_LIST1,
	E_LIST2,
	E_LIST3,
	E_LIST4,
	E_LIST5
}
/// <summary>
/// Stage answers. The two shortages are also handed to the shortage popup as its pay type, so
/// they carry the item IDs of cash and energy.
/// </summary>
public enum EServerErrorCode
{
	EErrorCode_OK = EErrorType.EErrorType_None,
	EErrorCode_PLAYER_CASH_NOT_ENOUGH = ECurrencyType.eCash,
	EErrorCode_PLAYER_ENERGY_NOT_ENOUGH = ECurrencyType.eEnergy
}
/// <summary>
/// Join request kind sent to the server.
/// </summary>
public enum EGuildJoinReqType
{
	EGuildJoinReqType_JoinReq,
	EGuildJoinReqType_Reject
}
public enum ENetError
{
	NO_ERROR = EErrorType.EErrorType_None
}
/// <summary>
/// Guild war party tab: 0 attack, 1 defence (ModeStart passes the numbers).
/// </summary>
public enum EPARTYTAB
{
	ATTACK,
	DEFENCE
}
/// <summary>
/// Guild war team size (the request's slot array).
/// </summary>
public enum ETEAMSIZE
{
	MAX = 5
}
/// <summary>
/// Package view kind (m_byViewType of the package table).
/// </summary>
public enum LIMITED_VIEW_TYPE
{
	TYPE_NORMAL,
	TYPE_OPENBOX
}
public enum NET_ERROR_CODE
{
	NO_ERROR = EErrorType.EErrorType_None
}
/// <summary>
/// SkillData.byAbnormalType under the names of the raid, summon, trigger and item screens; one
/// field with DataDefine.AbnormalType_*, so the shared effects take DataDefine's numbers and the
/// two not listed there follow them.
/// </summary>
public enum SKILL_ABNORMAL_TYPE
{
	SKILL_ABNORMAL_RAID_RAGE_ATTACK = DataDefine.AbnormalType_Rage_Gage_Increase,
	SKILL_ABNORMAL_RAID_RAGE_COOLTIMEUP = DataDefine.AbnormalType_Skill_Cooltime_Decrease,
	EABNORMAL_TYPE_REVIVE = DataDefine.AbnormalType_Revival,
	SKILLABNORMALTYPE_SUMMONSERVANT = DataDefine.AbnormalType_Barrier + 1,
	ABNORMAL_STATE_NEXT_EXP,

	AT_SUMMON_CHARACTER = SKILLABNORMALTYPE_SUMMONSERVANT
}
public enum TextureLoadState
{
	Wait,
	Complete
}
public enum eActiveSkillTarget
{
	ACTIVESKILL_FRIEND,
	ACTIVESKILL_ENEMY
}
public enum eAttackTargetType
{
	ATTACKTARGET_NONE,
	ATTACKTARGET_SINGLE
}
public enum eChainElementType
{
	ePartical
}
/// <summary>
/// Item table IDs of gold and ruby (gem).
/// </summary>
public enum eJCItem
{
	eJCItem_Gold = 2004,
	eJCItem_Ruby = 2005
}
/// <summary>
/// Benefit slot of the user level table under the alliance name; the inventory size.
/// </summary>
public enum EAllianceEffectType
{
	EAllianceEffectType_ItemInvenPlus = EUserBenefitType.EUserBenefitType_InventoryMax
}
/// <summary>
/// Reset marks of the guild list paging: the page cursor and the page count both read -1 while
/// no page is loaded, as the answer handlers write them on failure.
/// </summary>
public enum EDATAPAGE
{
	E_FIRST = -1,
	E_MAX = -1
}
/// <summary>
/// Lists of JCNetworkManager.m_lstGuildUserData: the members of a searched guild, which the guild
/// search answer fills (the EGUILDMEMBER.E_SERCHUSER list).
/// </summary>
public enum EGUILDMEMBERLIST
{
	E_JOIN_INFO = EGUILDMEMBER.E_SERCHUSER
}
/// <summary>
/// Lobby "new" marks (LobbyUI.CheckNewUI) of the mail and friend buttons. The marks share one
/// index: 0 is the special mission mark (JCNetworkManager.NEW_UI), then these, then ENewType and
/// PANEL_INDEX.
/// </summary>
public enum EMainButton
{
	EMainButton_Mail = 1,
	EMainButton_Friend
}
/// <summary>
/// Ranking kind the server sends (m_RankType).
/// </summary>
public enum ERankType
{
	ERankType_ArenaWin
}
/// <summary>
/// Screen opened beside the limited-offer window (its plug value).
/// </summary>
public enum LIMITEDADDUIID
{
	E_NONE,
	E_PACKAGESHOP
}
/// <summary>
/// Battle stats as GameUnitInfo indexes them (1-based, see ServiceStatData).
/// </summary>
public enum MeState
{
	MESTATE_HP = ECharStat.HP
}
public enum PACKET_ERROR
{
	PACKET_NO_ERROR = EErrorType.EErrorType_None
}
public enum eJC_NetError
{
	eJC_InvalidPacket_Success = EErrorType.EErrorType_None
}
public enum eRemoveSortType
{
	Amount,
	Grade,
	Exp
}
/// <summary>
/// Battle team IDs under the battle scene's names; the values are ETeamType's.
/// </summary>
public enum eUnitType
{
	UNITTYPE_FRIEND = ETeamType.ETeamType_Friend
}
/// <summary>
/// Package mission state (m_State of the mission list).
/// </summary>
public enum EMissionState
{
	EMissionState_Ing,
	EMissionState_Clear
}
/// <summary>
/// Lobby "new" marks (LobbyUI.CheckNewUI); the package mission follows the two buttons of
/// EMainButton.
/// </summary>
public enum ENewType
{
	ENewType_PackageMission = EMainButton.EMainButton_Friend + 1
}
/// <summary>
/// Client platform byte sent at login.
/// </summary>
public enum EPlatformType
{
	EPlatformType_E
}
/// <summary>
/// Raid kinds; MAX is the length of the raid list (JCNetworkManager.m_pRaidInfos, five).
/// </summary>
public enum ERAIDTYPE
{
	MAX = 5
}
/// <summary>
/// Entries of a unit's stat array in the battle start info (BATTLEINFO.m_Stat, nine ints): the
/// nine character stats.
/// </summary>
public enum ETotalStat
{
	ETotalStat_End = ECharStat.MAX
}
/// <summary>
/// A price's second currency; NONE (0) means it has none.
/// </summary>
public enum E_RES_TYPE
{
	NONE
}
public enum JCNetworkErrorCode
{
	eNetResult_OK = EErrorType.EErrorType_None
}
public enum NetErrorCheck
{
	ERROR_SUCCESS = EErrorType.EErrorType_None
}
/// <summary>
/// Lobby "new" mark of the reward panel; it follows ENewType.
/// </summary>
public enum PANEL_INDEX
{
	EPANEL_REWARD = ENewType.ENewType_PackageMission + 1
}
public enum SANCTION_TYPE
{
	NONE,
	SYSTEM
}
/// <summary>
/// SkillData.byUseType of trigger skills cast on friends; the values are DataDefine's.
/// </summary>
public enum SkillUseTargetType
{
	EUSETARGET_ALLIES = DataDefine.SkillUseType_MeTarget,
	EUSETARGET_PARTY = DataDefine.SkillUseType_Scope
}
/// <summary>
/// Battle team IDs: the player's side is team 1 (GameUnit and ResultUI test 1), the enemy 2.
/// </summary>
public enum ETeamType
{
	ETeamType_Friend = 1,
	ETeamType_Enemy = 2
}
public enum eJCResult
{
	JC_OK = EErrorType.EErrorType_None
}
/// <summary>
/// Whether the zip patch still has to be loaded; saved in PlayerPrefs as its number.
/// </summary>
public enum eLoadZipPatchFile
{
	LoadNeed,
	LoadComplete
}
/// <summary>
/// Screens that MapStartUI closes when it closes.
/// </summary>
public enum CloseUICount
{
	CloseUICount_MapStart = 1
}
public enum EBooleanType
{
	EBooleanType_NO,
	EBooleanType_YES
}
/// <summary>
/// Upgrade requirement slots of a character (m_Requirement, six bytes).
/// </summary>
public enum ECharacterRequirement
{
	MAX = 6
}
/// <summary>
/// Device filter of a banner (m_DeviceType): all, Android, iOS.
/// </summary>
public enum EDeviceType
{
	EDeviceType_All,
	EDeviceType_Android,
	EDeviceType_iOS
}
/// <summary>
/// Equipment slots of a character (m_Equipment, four).
/// </summary>
public enum EPartsType
{
	MAX = 4
}
/// <summary>
/// Play-slot entry of the stage party.
/// </summary>
public enum EPositionSlot
{
	EPositionSlot_Stage = EPlaySlotType.EPlaySlotType_Stage
}
/// <summary>
/// Item table ID of the mine coin.
/// </summary>
public enum EProductType
{
	EProductType_Mine_Coin = ECurrencyType.eJOINT_POSSESSION
}
/// <summary>
/// Stat of an equipment option (DB_EQUIPMENT_OPTION_DATA.m_Type); 0 is no stat.
/// </summary>
public enum EQUIP_ADD_STAT
{
	EQUIP_STAT_NONE
}
/// <summary>
/// Skill kinds (SkillData.bySkillType): 1 to 6 are DataDefine.SkillType_*, then the trigger
/// skill. MAX (8) is also the size of a character's skill-level array.
/// </summary>
public enum ESkillType
{
	ESkill_Trigger = DataDefine.SkillType_Trap + 1,
	MAX
}
/// <summary>
/// Guild raid stage; the first stage is 0.
/// </summary>
public enum ETEAMSTAGE
{
	E_FIRST
}
/// <summary>
/// Benefit slot of the user level table under the conquest screen's name.
/// </summary>
public enum E_USER_EXP_BENEFIT
{
	eUEB_CONQUEST_COUNT = EUserBenefitType.EUserBenefitType_ConquestResetCount
}
public enum GameErrorCode
{
	Success = EErrorType.EErrorType_None
}
/// <summary>
/// Icon kinds of UIBase.SetIconUI.
/// </summary>
public enum SetIconUIType
{
	EIT_Normal,
	EIT_ConquestReward
}
/// <summary>
/// Tab visibility of a random box (RandomboxMain.GetTabShow).
/// </summary>
public enum TabShowInfo
{
	Hide,
	Show
}
/// <summary>
/// Character table IDs of the mini game board's pieces; the knight stands in for a player with
/// no leader.
/// </summary>
public enum eGameCharacter
{
	Knight = 1001
}
/// <summary>
/// Team of a guild maze unit in the battle start info; the values are ETeamType's.
/// </summary>
public enum eGuildMazeSelectTeam
{
	ENEMY = ETeamType.ETeamType_Enemy
}
/// <summary>
/// Item table ID of the mini game event point.
/// </summary>
public enum eMATERIAL_TYPE
{
	eMATERIAL_ARIRANG_POINT = 3798
}
/// <summary>
/// Which base parameter of a skill is read; the summon skill keeps the summon table ID in the
/// first.
/// </summary>
public enum eSkillParam
{
	eSkillParam1 = 1
}
/// <summary>
/// Item table IDs of the stage boosters; the time scroll is item 2000 (the shortage popup's time
/// scroll). Each booster kind has one item per difficulty.
/// </summary>
public enum ETEMID
{
	eTEMID_TimeAcc = 2000,
	eTEMID_EXPUP_LV1 = 2022,
	eTEMID_EXPUP_LV2 = 2023,
	eTEMID_EXPUP_LV3 = 2024,
	eTEMID_ITEMUP_LV1 = 2025,
	eTEMID_ITEMUP_LV2 = 2026,
	eTEMID_ITEMUP_LV3 = 2027
}
/// <summary>
/// Item table IDs of the mine carts; bronze to black are consecutive, since a reward is a cart
/// when its ID lies between them.
/// </summary>
public enum ECartType
{
	EG_CART_BRONZE = 3790,
	EG_CART_SILVER = 3791,
	EG_CART_GOLD = 3792,
	EG_CART_BLACK = 3793
}
/// <summary>
/// Item table ID of the upgrade stone.
/// </summary>
public enum EItem
{
	EItem_UpgradeStone = 2010
}
/// <summary>
/// Item table ID of the colour ticket (the colour ticket of the material list, 3799).
/// </summary>
public enum EMaterial
{
	EMaterial_Color_Ticket = 3799
}
