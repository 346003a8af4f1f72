/// <summary>
/// What an achievement counts (AchievementSubType of the achievement table and the server's
/// progress list).
/// </summary>
public enum EAchievementSubType
{
	EAchievementSubType_None,
	EAchievementSubType_StagePlay,
	EAchievementSubType_StageBossKill,
	EAchievementSubType_RandomBox,
	EAchievementSubType_ArenaPlay,
	EAchievementSubType_WorldArenaPlay,
	EAchievementSubType_DungeonPlay,
	EAchievementSubType_DailyDungeonPlay,
	EAchievementSubType_ConquestPlay,
	EAchievementSubType_RaidPlay,
	EAchievementSubType_RechargeGamePoint,
	EAchievementSubType_SkillUpgrade,
	EAchievementSubType_FriendGive,
	EAchievementSubType_FriendHelp,
	EAchievementSubType_EquipmentUpgrade,
	EAchievementSubType_UserLevel,
	EAchievementSubType_CharacterCount,
	EAchievementSubType_CharacterRare,
	EAchievementSubType_CharacterGrade
}
