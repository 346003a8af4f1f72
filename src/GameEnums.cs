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
	E_OTHER_GuildMemberPanel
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
	E_EndReward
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
