/// <summary>
/// Guides of the tutorial. Each value is the bit of JCNetworkManager.m_Tutorial that marks the
/// guide finished (TutorialManager tests the same bits as numbers), and SendTutorialClearReq sends
/// the value for the server to set that bit. Newbie (0) sets no bit and stands for "no forced
/// guide".
/// </summary>
public enum ETutorialType
{
	ETutorialType_Newbie = 0,
	ETutorialType_FirstTuTorial = 1,
	ETutorialType_FirstRandomBox = 2,
	ETutorialType_Stage0 = 4,
	ETutorialType_Upgrade = 8,
	ETutorialType_Skill = 16,
	ETutorialType_Stage1 = 64,
	ETutorialType_Stage2 = 128,
	ETutorialType_Gotcha = 256,
	ETutorialType_Arena = 1024,
	ETutorialType_Dungeon = 2048,
	ETutorialType_Reinforce = 4096,
	ETutorialType_Raid = 16384,
	ETutorialType_Evolve = 32768,
	ETutorialType_UseTime = 131072,
	ETutorialType_SkyTower = 262144,
	ETutorialType_Season2 = 524288,
	ETutorialType_Forge = 2097152,
	ETutorialType_Explore = 4194304,
	ETutorialType_OpalMine = 16777216,
	ETutorialType_GoldMine = 33554432,
	ETutorialType_WorldArena = 67108864
}
