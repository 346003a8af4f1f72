/// <summary>
/// Benefits of the user level table (UserExpData.Benefit is indexed by this value, and
/// DataManager.GetUserBenefitStartLevel finds the first level where one opens). UserLevelUpUI
/// keeps a 30-entry flag table over the same index, so every value stays below 30; Max is the
/// count. The equipment inventory size is named both Equipment_Slot and InventoryMax.
/// </summary>
public enum EUserBenefitType
{
	EUserBenefitType_Energy,
	EUserBenefitType_LevelUpEnergy,
	EUserBenefitType_WorldArena,
	EUserBenefitType_DailyDungeon,
	EUserBenefitType_ExploreShipMax,
	EUserBenefitType_ConquestResetCount,
	EUserBenefitType_Arena,
	EUserBenefitType_SkillUpgrade,
	EUserBenefitType_Dungeon,
	EUserBenefitType_EquipmentSlot,
	EUserBenefitType_EquipmentUpgrade,
	EUserBenefitType_Guild,
	EUserBenefitType_Conquest,
	EUserBenefitType_Raid,
	EUserBenefitType_Explore,
	EUserBenefitType_Mine,
	EUserBenefitType_Forge,
	EUserBenefitType_SkillPointMax,		// 17: read as Benefit[17] (JCNetworkManager.GetSkillPointMax)
	EUserBenefitType_InventoryMax,		// 18: read as Benefit[18] (InvenUI, ContinueUI, EventStartUI)
	EUserBenefitType_Season2,
	EUserBenefitType_MakingHeroesScroll,
	EUserBenefitType_Max,

	EUserBenefitType_Equipment_Slot = EUserBenefitType_InventoryMax
}
