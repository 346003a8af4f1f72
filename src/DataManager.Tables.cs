/*
 * Loads the game's DS tables into dictionaries and lists, then answers lookups and derived values
 * such as levels, stats, battle power and prices. ParseDSFile is called with each file's name.
 * Each case clears its table and uses ReadRows, which reads a row count and hands every row to a
 * lambda. Rows that name a spawn or drop group are linked to lists already built, so SpawnData and
 * DropData must be parsed before the modes that use them, ClientConfig before BuffEffect, and
 * RaidInfo before RaidReward. Billing rows are split into single offers and bundles of limited
 * offers, and booster toggles and popup flags are kept in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game tables and their lookups. Each DS table is a row count, then the rows; the columns of
/// a row are read by the record's Read (a key read here first where the record keeps none).
/// </summary>
public partial class DataManager
{
	/// <summary>
	/// The DS tables in reading order: spawn and drop groups come before the modes that use them,
	/// items before the tables that refer to them.
	/// </summary>
	protected string[] m_strDSFileList =
	{
		"SpawnData", "DropData", "ClientConfig", "BuffEffect", "GameSpeed", "SkillDamageType",
		"CharacterData", "SkillData", "SkillAdditionalData", "SummonCharacterData", "CharacterExpData",
		"UpRareCharacterRequirement", "UpgradeCharacterRequirement", "ItemEtcData", "ItemEquipData",
		"ItemUpgradeRequirementData", "EquipmentLevelData", "EquipmentOptionData", "EquipmentDismantleInfo",
		"EquipmentMagicalInfo", "ForgeBase", "TranscendenceItem", "SmithyStone", "SynthesisStone", "HeroScroll",
		"CombineItem", "RandomboxMain", "UserExpData", "StageInfo", "MineStageInfo", "EventStageInfo",
		"StageClearReward", "TutorialStageInfo", "DungeonGroupInfo", "DungeonInfo", "DailyDungeonGroupInfo",
		"DailyDungeonInfo", "RaidInfo", "RaidReward", "ConquestInfo", "ConquestRaidInfo", "ConquestRecoverInfo",
		"ExploreEnemyInfo", "GuildMazeStage", "GuildMazeMonster", "GuildMazeReward", "GuildMazeModify",
		"GuildLevelData", "GuildRewardInfoData", "GuildPassive", "RankingPVP", "WorldArenaReward", "BillingInfo",
		"GoldRechargeData", "AchievementData", "SpecialMission", "DailyReward", "ConnectionReward",
		"AttendanceReward", "SevenDayAttendance", "MissionPackage", "EventData", "MiniGameBoard", "MiniGameCatch",
		"MiniGameDice", "MiniGameReward",
	};

	/// <summary>
	/// Spawn rows by spawn group ID, in file order. Stage, dungeon, raid, conquest, explore and
	/// maze rows keep a reference to one of these lists, so one list object is shared by every row
	/// that names the group.
	/// </summary>
	Dictionary<int, List<SPAWN_DATA>> m_SpawnGroupDic = new Dictionary<int, List<SPAWN_DATA>>();
	/// <summary>
	/// Drop chances by drop group ID. Stages, dungeons and conquest floors share these lists in the
	/// same way.
	/// </summary>
	Dictionary<int, List<DROP_PROBABILITY_DATA>> m_DropGroupDic = new Dictionary<int, List<DROP_PROBABILITY_DATA>>();
	/// <summary>
	/// Abnormal type to damage type, as read by GetSkillDamageType.
	/// </summary>
	Dictionary<int, int> m_SkillDamageTypeDic = new Dictionary<int, int>();

	/// <summary>
	/// Character, etc, equipment and upgrade-source rows, all keyed by ID through AddItem. When two
	/// of these tables use the same ID, the table read later owns the key.
	/// </summary>
	Dictionary<int, ItemBase> m_ItemDic = new Dictionary<int, ItemBase>();
	Dictionary<int, CharacterData> m_CharacterDic = new Dictionary<int, CharacterData>();
	Dictionary<int, ItemEquipData> m_ItemEquipDic = new Dictionary<int, ItemEquipData>();
	Dictionary<int, ItemEtcData> m_ItemEtcDic = new Dictionary<int, ItemEtcData>();
	Dictionary<int, ItemUpgradeRequirementData> m_ItemUpgradeDic = new Dictionary<int, ItemUpgradeRequirementData>();
	Dictionary<int, SkillData> m_SkillDic = new Dictionary<int, SkillData>();
	Dictionary<int, SkillAdditionalData> m_SkillAdditionalDic = new Dictionary<int, SkillAdditionalData>();
	Dictionary<int, SummonCharacterData> m_SummonCharacterDic = new Dictionary<int, SummonCharacterData>();
	Dictionary<int, CharacterExpData> m_CharacterExpDic = new Dictionary<int, CharacterExpData>();
	Dictionary<int, UpRareCharacterRequirement> m_UpRareDic = new Dictionary<int, UpRareCharacterRequirement>();
	Dictionary<int, UpgradeCharacterRequirement> m_GradeRequirementDic = new Dictionary<int, UpgradeCharacterRequirement>();
	Dictionary<int, UserExpData> m_UserExpDic = new Dictionary<int, UserExpData>();

	/// <summary>
	/// Equipment EXP caps, keyed by level.
	/// </summary>
	Dictionary<int, JCEquipmentLevelData> m_EquipmentLevelDic = new Dictionary<int, JCEquipmentLevelData>();
	/// <summary>
	/// Equipment options by ID. The EquipmentOptionData case merges the rows of one ID into a
	/// single record, one slot per row.
	/// </summary>
	Dictionary<int, EquipmentOptionData> m_EquipmentOptionDic = new Dictionary<int, EquipmentOptionData>();
	List<EquipmentDismantleInfo> m_EquipmentDismantleList = new List<EquipmentDismantleInfo>();
	List<EquipmentMagicalInfo> m_EquipmentMagicalList = new List<EquipmentMagicalInfo>();
	Dictionary<int, ForgeBase> m_ForgeDic = new Dictionary<int, ForgeBase>();
	Dictionary<int, TranscendenceItem> m_TranscendenceDic = new Dictionary<int, TranscendenceItem>();
	/// <summary>
	/// Each entry holds four ints in column order: slot index, rarity, upgrade type and stone item
	/// ID. GetSmithyStone matches against them.
	/// </summary>
	List<int[]> m_SmithyStoneList = new List<int[]>();
	List<SynthesisStone> m_SynthesisStoneList = new List<SynthesisStone>();
	Dictionary<int, HeroScroll> m_HeroScrollDic = new Dictionary<int, HeroScroll>();
	/// <summary>
	/// HeroScroll rows whose sort is E_EVOLVE, keyed by the row's first column.
	/// GetEvolutionStoneKey reads that key back.
	/// </summary>
	Dictionary<int, HeroScroll> m_EvolutionStoneDic = new Dictionary<int, HeroScroll>();
	/// <summary>
	/// Each entry holds six ints in column order: sub-job type, rank, three materials and the item
	/// made. GetCombineItem matches against them.
	/// </summary>
	List<int[]> m_CombineItemList = new List<int[]>();
	Dictionary<int, RandomboxMain> m_RandomboxMainDic = new Dictionary<int, RandomboxMain>();

	Dictionary<int, StageInfo> m_StageDic = new Dictionary<int, StageInfo>();
	Dictionary<int, MineStageInfo> m_MineStageDic = new Dictionary<int, MineStageInfo>();
	Dictionary<int, StageInfo> m_EventStageDic = new Dictionary<int, StageInfo>();
	Dictionary<int, StageClearReward> m_StageClearRewardDic = new Dictionary<int, StageClearReward>();
	Dictionary<int, TutorialStageIfno> m_TutorialStageDic = new Dictionary<int, TutorialStageIfno>();
	Dictionary<int, DungeonGroupInfo> m_DungeonGroupDic = new Dictionary<int, DungeonGroupInfo>();
	Dictionary<int, DungeonInfo> m_DungeonDic = new Dictionary<int, DungeonInfo>();
	Dictionary<int, DungeonGroupInfo> m_DailyDungeonGroupDic = new Dictionary<int, DungeonGroupInfo>();
	Dictionary<int, DungeonInfo> m_DailyDungeonDic = new Dictionary<int, DungeonInfo>();
	Dictionary<int, RaidInfo> m_RaidDic = new Dictionary<int, RaidInfo>();
	Dictionary<int, ConquestInfo> m_ConquestDic = new Dictionary<int, ConquestInfo>();
	Dictionary<int, ConquestRaidInfo> m_ConquestRaidDic = new Dictionary<int, ConquestRaidInfo>();
	Dictionary<int, ConquestRecoverInfo> m_ConquestRecoverDic = new Dictionary<int, ConquestRecoverInfo>();
	Dictionary<int, ExploreEnemyInfo> m_ExploreEnemyDic = new Dictionary<int, ExploreEnemyInfo>();
	/// <summary>
	/// Holds only the first row of GuildMazeStage.
	/// </summary>
	GuildMazeStage m_pGuildMazeStage;
	Dictionary<int, GuildMazeMonster> m_GuildMazeMonsterDic = new Dictionary<int, GuildMazeMonster>();
	List<GuildMazeReward> m_GuildMazeRewardList = new List<GuildMazeReward>();
	Dictionary<int, GuildMazeModify> m_GuildMazeModifyDic = new Dictionary<int, GuildMazeModify>();
	List<GuildRewardInfoData> m_GuildRewardInfoList = new List<GuildRewardInfoData>();
	List<RankingPVP> m_RankingPVPList = new List<RankingPVP>();
	public Dictionary<int, GuildLevelData> m_GuildLevelExpDic = new Dictionary<int, GuildLevelData>();
	/// <summary>
	/// The seven guild passive skills, by slot (explore and the guild buff panel read the same).
	/// </summary>
	public int[] m_iGuildPassiveID;
	/// <summary>
	/// After GuildPassive loads, this is the same array object as m_iGuildPassiveID, so a write
	/// through either field is seen through both.
	/// </summary>
	public int[] m_iGuildPassiveIDs;
	public List<WorldArenaReward> m_WorldArenaRankRewardList = new List<WorldArenaReward>();
	public List<WorldArenaReward> m_WorldArenaWinLoseRewardList = new List<WorldArenaReward>();

	Dictionary<int, BillingInfo> m_BillingInfoDic = new Dictionary<int, BillingInfo>();
	/// <summary>
	/// Offers by action type. Each list is sorted by m_iActionIndex after loading, so position i is
	/// the i-th price step used by GetUserActionPrice.
	/// </summary>
	Dictionary<EUserActionType, List<BillingInfo>> m_BillingActionDic = new Dictionary<EUserActionType, List<BillingInfo>>();
	/// <summary>
	/// Offers per package tab. Every slot gets a new list on each BillingInfo load and stays null
	/// before the first one.
	/// </summary>
	public List<BillingInfo>[] m_PackageItemInfo = new List<BillingInfo>[(int)EPackageProductType.EPackageProductType_Max];
	/// <summary>
	/// Limited offers whose main group contains exactly one offer.
	/// </summary>
	public List<LimitItemInfo> m_LimitSIngleItemInfo = new List<LimitItemInfo>();
	/// <summary>
	/// Limited main groups with two or more offers, each bundle holding at most
	/// LimitMonthItem.MAX_ITEM of them.
	/// </summary>
	public List<LimitMonthItem> m_LimitMonthItem = new List<LimitMonthItem>();
	public List<GoldRechargeData> m_lstGoldRechageData = new List<GoldRechargeData>();

	public Dictionary<int, AchievementData> m_AchievementDic = new Dictionary<int, AchievementData>();
	Dictionary<int, SpecialMission> m_SpecialMissionDic = new Dictionary<int, SpecialMission>();
	Dictionary<int, DailyReward> m_DailyRewardDic = new Dictionary<int, DailyReward>();
	Dictionary<int, ConnectionReward> m_ConnectionRewardDic = new Dictionary<int, ConnectionReward>();
	public List<AttendanceReward> m_AttendRewardNormalList = new List<AttendanceReward>();
	Dictionary<int, SevenDayAttendance> m_SevenDayAttendanceDic = new Dictionary<int, SevenDayAttendance>();
	List<MissionPackage> m_MissionPackageList = new List<MissionPackage>();
	public List<EventData> m_pEventList = new List<EventData>();
	/// <summary>
	/// Starts empty. Each MiniGame load replaces the whole array instead of appending to it.
	/// </summary>
	public MiniGameBoard[] m_MiniGameBoard = new MiniGameBoard[0];
	public MiniGameCatch[] m_MiniGameCatch = new MiniGameCatch[0];
	public MiniGameDice[] m_MiniGameDice = new MiniGameDice[0];
	public MiniGameReward[] m_MiniGameReward = new MiniGameReward[0];
	/// <summary>
	/// The lobby banners the server sends (JCNetworkManager fills it).
	/// </summary>
	public List<BannerInfo> m_RollingBannerInfoServerList = new List<BannerInfo>();

	/// <summary>
	/// Set by the ClientConfig case; when that file has several rows, the last row stays.
	/// BuffEffect writes into this object, so it must exist before BuffEffect is parsed.
	/// </summary>
	public ClientConfig m_pClientCofing;
	/// <summary>
	/// Time scale by speed button (EGameSpeedType) and battle state (EGameBattleSpeedType).
	/// </summary>
	public float[,] m_fGameSpeedX = new float[(int)EGameSpeedType.EGameSpeedType_2 + 1, (int)EGameBattleSpeedType.EGameBattleSpeedType_MAXCNT];
	public bool m_bTempAutoSkillAllways;
	public bool m_bDamgeFontView = true;
	/// <summary>
	/// Stage boosters switched on, by difficulty (stage m_World 1 to 3); kept in PlayerPrefs.
	/// </summary>
	public bool[] m_bBoosterItem_GetExp = new bool[4];
	/// <summary>
	/// Indexed the same way as m_bBoosterItem_GetExp; both arrays are saved and loaded together.
	/// </summary>
	public bool[] m_bBoosterItem_GetItem = new bool[4];
	/// <summary>
	/// The highest level key read from UserExpData. It bounds the loops in GetUserLV and
	/// GetUserBenefitStartLevel.
	/// </summary>
	public int m_iUserMaxLevel;
	/// <summary>
	/// The highest level key read from CharacterExpData. It bounds the loop in GetChLV.
	/// </summary>
	public int m_iCharacterMaxLevel;

	/// <summary>
	/// Reads one number column and returns it, so keys can be read inline. Each call advances the
	/// file by one column, so calls must follow the file's column order exactly.
	/// </summary>
	static int ReadDSInt(DSDataFile pFile)
	{
		int iValue;
		pFile.ReadNumber(out iValue);
		return iValue;
	}

	static void ReadRows(DSDataFile pFile, Action<DSDataFile> pReadRow)
	{
		// The table's first number is its row count. A count of 0 or less reads no rows.
		int iCount = ReadDSInt(pFile);
		// Stops as soon as a read fails. The table then keeps only the rows read before the
		// failure, and later rows are not read.
		for (int i = 0; i < iCount && pFile.m_ReadSuccess; ++i)
			pReadRow(pFile);
	}

	static List<T> GetGroup<T>(Dictionary<int, List<T>> pDic, int iGroup)
	{
		// A known group returns the shared list object itself.
		List<T> pList;
		if (pDic.TryGetValue(iGroup, out pList))
			return pList;
		// An unknown group gets a new empty list that is not stored, so a row naming a missing
		// group has no spawns or drops, and nothing added to this list reaches the dictionary.
		return new List<T>();
	}

	static T Find<T>(Dictionary<int, T> pDic, int iKey) where T : class
	{
		T pValue;
		// TryGetValue leaves pValue at its default, so a missing key returns null.
		pDic.TryGetValue(iKey, out pValue);
		return pValue;
	}

	void AddItem(ItemBase pItem)
	{
		// The indexer overwrites instead of throwing, so a duplicate ID keeps the last row read.
		m_ItemDic[pItem.iID] = pItem;
	}

	/// <summary>
	/// Reads one loaded DS file into its table.
	/// </summary>
	protected void ParseDSFile(string strFile, DSDataFile pFile)
	{
		// A name with no case falls through and reads nothing from pFile.
		switch (strFile)
		{
			case "SpawnData":
				// Cleared so a reload starts from empty groups instead of appending to the old
				// lists.
				m_SpawnGroupDic.Clear();
				ReadRows(pFile, f => {
					// The group ID column comes first, then the SPAWN_DATA fields in the order
					// below.
					int iGroup = ReadDSInt(f);
					SPAWN_DATA pSpawn = new SPAWN_DATA();
					f.ReadNumber(out pSpawn.m_PahaseID);
					f.ReadNumber(out pSpawn.m_Index);
					f.ReadNumber(out pSpawn.m_ItemTID);
					f.ReadNumber(out pSpawn.m_ItemDisplayID);
					f.ReadNumber(out pSpawn.m_ItemGrade);
					f.ReadNumber(out pSpawn.m_ItemRare);
					f.ReadNumber(out pSpawn.m_ItemLevel);
					f.ReadNumber(out pSpawn.m_Boss);
					// The first row of a group creates its list; later rows of that group append
					// in file order.
					if (!m_SpawnGroupDic.ContainsKey(iGroup))
						m_SpawnGroupDic[iGroup] = new List<SPAWN_DATA>();
					m_SpawnGroupDic[iGroup].Add(pSpawn);
				});
				break;
			case "DropData":
				m_DropGroupDic.Clear();
				ReadRows(pFile, f => {
					// Same layout as SpawnData: the group ID, then one drop entry.
					int iGroup = ReadDSInt(f);
					DROP_PROBABILITY_DATA pDrop = new DROP_PROBABILITY_DATA();
					f.ReadNumber(out pDrop.m_ItemTID);
					f.ReadNumber(out pDrop.m_MinCount);
					f.ReadNumber(out pDrop.m_MaxCount);
					f.ReadNumber(out pDrop.m_Probability);
					if (!m_DropGroupDic.ContainsKey(iGroup))
						m_DropGroupDic[iGroup] = new List<DROP_PROBABILITY_DATA>();
					m_DropGroupDic[iGroup].Add(pDrop);
				});
				break;
			case "ClientConfig":
				// Each row builds a new ClientConfig, so with several rows only the last one is
				// kept.
				ReadRows(pFile, f => { m_pClientCofing = new ClientConfig(); m_pClientCofing.Read(f); });
				break;
			case "BuffEffect":
				ReadRows(pFile, f => {
					// The index column selects the slot of m_BuffEffectID to write and must be
					// within that array. m_pClientCofing must already be set by ClientConfig.
					int iIndex = ReadDSInt(f);
					f.ReadString(out m_pClientCofing.m_BuffEffectID[iIndex]);
				});
				break;
			case "GameSpeed":
				ReadRows(pFile, f => {
					// The first column selects the speed-button row and must be between 0 and
					// EGameSpeedType_2.
					int iSpeedType = ReadDSInt(f);
					for (int i = 0; i < m_fGameSpeedX.GetLength(1); ++i)
						m_fGameSpeedX[iSpeedType, i] = ReadDSInt(f) * 0.001f;
				});
				break;
			case "SkillDamageType":
				m_SkillDamageTypeDic.Clear();
				// Abnormal type, then damage type. A repeated abnormal type keeps the last value.
				ReadRows(pFile, f => { int iAbnormal = ReadDSInt(f); m_SkillDamageTypeDic[iAbnormal] = ReadDSInt(f); });
				break;
			case "CharacterData":
				m_CharacterDic.Clear();
				// A character is also registered in the shared item table under the same ID.
				ReadRows(pFile, f => { CharacterData p = new CharacterData(); p.Read(f); m_CharacterDic[p.iID] = p; AddItem(p); });
				break;
			case "SkillData":
				m_SkillDic.Clear();
				ReadRows(pFile, f => { SkillData p = new SkillData(); p.Read(f); m_SkillDic[p.iID] = p; });
				break;
			case "SkillAdditionalData":
				m_SkillAdditionalDic.Clear();
				ReadRows(pFile, f => { SkillAdditionalData p = new SkillAdditionalData(); p.Read(f); m_SkillAdditionalDic[p.iID] = p; });
				break;
			case "SummonCharacterData":
				m_SummonCharacterDic.Clear();
				ReadRows(pFile, f => { SummonCharacterData p = new SummonCharacterData(); p.Read(f); m_SummonCharacterDic[p.iID] = p; });
				break;
			case "CharacterExpData":
				m_CharacterExpDic.Clear();
				// Reset so a reload recomputes the maximum from the new rows only.
				m_iCharacterMaxLevel = 0;
				ReadRows(pFile, f => {
					CharacterExpData p = new CharacterExpData();
					p.Read(f);
					// Keyed by level rather than by an ID column.
					m_CharacterExpDic[p.iLevel] = p;
					m_iCharacterMaxLevel = Math.Max(m_iCharacterMaxLevel, p.iLevel);
				});
				break;
			case "UpRareCharacterRequirement":
				m_UpRareDic.Clear();
				ReadRows(pFile, f => { UpRareCharacterRequirement p = new UpRareCharacterRequirement(); p.Read(f); m_UpRareDic[p.iTear] = p; });
				break;
			case "UpgradeCharacterRequirement":
				m_GradeRequirementDic.Clear();
				ReadRows(pFile, f => {
					// Each row carries one sub-job and one grade. Both are read before the record
					// so the right record can be found.
					int iSubJob = ReadDSInt(f);
					int iGrade = ReadDSInt(f);
					// The first row of a sub-job creates its record, and later rows fill in other
					// grades. For example, rows (2,1) and (2,2) produce one record for sub-job 2
					// holding grades 1 and 2.
					UpgradeCharacterRequirement p = Find(m_GradeRequirementDic, iSubJob);
					if (p == null)
					{
						p = new UpgradeCharacterRequirement();
						p.iSubJobType = iSubJob;
						m_GradeRequirementDic[iSubJob] = p;
					}
					p.ReadGrade(f, iGrade);
				});
				break;
			case "ItemEtcData":
				m_ItemEtcDic.Clear();
				ReadRows(pFile, f => { ItemEtcData p = new ItemEtcData(); p.Read(f); m_ItemEtcDic[p.iID] = p; AddItem(p); });
				break;
			case "ItemEquipData":
				m_ItemEquipDic.Clear();
				ReadRows(pFile, f => { ItemEquipData p = new ItemEquipData(); p.Read(f); m_ItemEquipDic[p.iID] = p; AddItem(p); });
				break;
			case "ItemUpgradeRequirementData":
				m_ItemUpgradeDic.Clear();
				ReadRows(pFile, f => { ItemUpgradeRequirementData p = new ItemUpgradeRequirementData(); p.Read(f); m_ItemUpgradeDic[p.iID] = p; AddItem(p); });
				break;
			case "EquipmentLevelData":
				m_EquipmentLevelDic.Clear();
				// The first column is the level, passed to the constructor; the second is the EXP
				// cap of that level.
				ReadRows(pFile, f => { JCEquipmentLevelData p = new JCEquipmentLevelData(ReadDSInt(f)); p.m_iEXPMax = ReadDSInt(f); m_EquipmentLevelDic[p.m_iLevel] = p; });
				break;
			case "EquipmentOptionData":
				m_EquipmentOptionDic.Clear();
				ReadRows(pFile, f => {
					int iID = ReadDSInt(f);
					int iSlot = ReadDSInt(f);
					// Rows sharing an ID are merged, each row filling the slot named by its second
					// column.
					EquipmentOptionData p = Find(m_EquipmentOptionDic, iID);
					if (p == null)
					{
						p = new EquipmentOptionData();
						m_EquipmentOptionDic[iID] = p;
					}
					p.ReadSlot(f, iSlot);
				});
				break;
			case "EquipmentDismantleInfo":
				m_EquipmentDismantleList.Clear();
				ReadRows(pFile, f => { EquipmentDismantleInfo p = new EquipmentDismantleInfo(); p.Read(f); m_EquipmentDismantleList.Add(p); });
				break;
			case "EquipmentMagicalInfo":
				m_EquipmentMagicalList.Clear();
				ReadRows(pFile, f => { EquipmentMagicalInfo p = new EquipmentMagicalInfo(); p.Read(f); m_EquipmentMagicalList.Add(p); });
				break;
			case "ForgeBase":
				m_ForgeDic.Clear();
				ReadRows(pFile, f => { ForgeBase p = new ForgeBase(); p.Read(f); m_ForgeDic[p.iID] = p; });
				break;
			case "TranscendenceItem":
				m_TranscendenceDic.Clear();
				ReadRows(pFile, f => { TranscendenceItem p = new TranscendenceItem(); p.Read(f); m_TranscendenceDic[p.iID] = p; });
				break;
			case "SmithyStone":
				// iIndex, iRare, iUpgradeType, iItemID
				m_SmithyStoneList.Clear();
				// Array initializers evaluate left to right, so the four reads land in column
				// order.
				ReadRows(pFile, f => m_SmithyStoneList.Add(new int[] { ReadDSInt(f), ReadDSInt(f), ReadDSInt(f), ReadDSInt(f) }));
				break;
			case "SynthesisStone":
				m_SynthesisStoneList.Clear();
				ReadRows(pFile, f => { SynthesisStone p = new SynthesisStone(); p.Read(f); m_SynthesisStoneList.Add(p); });
				break;
			case "HeroScroll":
				m_HeroScrollDic.Clear();
				m_EvolutionStoneDic.Clear();
				ReadRows(pFile, f => {
					// The first column is the dictionary key, and the second decides which
					// dictionary the recipe joins.
					int iKey = ReadDSInt(f);
					HeroScroll p = new HeroScroll();
					p.eSort = (E_SYNTHESIS_SORT)ReadDSInt(f);
					f.ReadNumber(out p.iID);
					f.ReadNumber(out p.iMakeItem);
					f.ReadNumber(out p.iJobType);
					f.ReadNumber(out p.iReqCount);
					f.ReadString(out p.strScrollDesc);
					f.ReadString(out p.strScrollStoneDesc);
					// E_EVOLVE rows go to the evolution dictionary and every other sort goes to
					// hero scrolls. A repeated key overwrites within its own dictionary.
					if (p.eSort == E_SYNTHESIS_SORT.E_EVOLVE)
						m_EvolutionStoneDic[iKey] = p;
					else
						m_HeroScrollDic[iKey] = p;
				});
				break;
			case "CombineItem":
				// iSubJobType, iRank, three materials, iMakeItem
				m_CombineItemList.Clear();
				// Six reads, evaluated left to right as in SmithyStone.
				ReadRows(pFile, f => m_CombineItemList.Add(new int[] { ReadDSInt(f), ReadDSInt(f), ReadDSInt(f), ReadDSInt(f), ReadDSInt(f), ReadDSInt(f) }));
				break;
			case "RandomboxMain":
				m_RandomboxMainDic.Clear();
				// The ID column is read here, before RandomboxMain.Read, because the record keeps
				// no key of its own.
				ReadRows(pFile, f => { int iID = ReadDSInt(f); RandomboxMain p = new RandomboxMain(); p.Read(f); m_RandomboxMainDic[iID] = p; });
				break;
			case "UserExpData":
				m_UserExpDic.Clear();
				// Reset so the maximum reflects only this load.
				m_iUserMaxLevel = 0;
				ReadRows(pFile, f => {
					UserExpData p = new UserExpData();
					f.ReadNumber(out p.iID);
					f.ReadNumber(out p.iBeginExp);
					f.ReadNumber(out p.iNextExp);
					// One number per Benefit slot, in EUserBenefitType order.
					for (int i = 0; i < p.Benefit.Length; ++i)
						f.ReadNumber(out p.Benefit[i]);
					m_UserExpDic[p.iID] = p;
					m_iUserMaxLevel = Math.Max(m_iUserMaxLevel, p.iID);
				});
				break;
			case "StageInfo":
				m_StageDic.Clear();
				// ReadStage reads the record, then the spawn group column and the drop group
				// column.
				ReadRows(pFile, f => { StageInfo p = new StageInfo(); ReadStage(f, p); m_StageDic[p.m_Index] = p; });
				break;
			case "MineStageInfo":
				m_MineStageDic.Clear();
				// Mine stages use the same row layout as ordinary stages.
				ReadRows(pFile, f => { MineStageInfo p = new MineStageInfo(); ReadStage(f, p); m_MineStageDic[p.m_Index] = p; });
				break;
			case "EventStageInfo":
				m_EventStageDic.Clear();
				ReadRows(pFile, f => { StageInfo p = new StageInfo(); ReadStage(f, p); m_EventStageDic[p.m_Index] = p; });
				break;
			case "StageClearReward":
				m_StageClearRewardDic.Clear();
				ReadRows(pFile, f => { StageClearReward p = new StageClearReward(); p.Read(f); m_StageClearRewardDic[p.iID] = p; });
				break;
			case "TutorialStageInfo":
				m_TutorialStageDic.Clear();
				ReadRows(pFile, f => {
					TutorialStageIfno p = new TutorialStageIfno();
					p.Read(f);
					// After the record comes a single spawn group column; tutorial rows have no
					// drop group.
					p.m_SpawnList = GetGroup(m_SpawnGroupDic, ReadDSInt(f));
					m_TutorialStageDic[p.m_Index] = p;
				});
				break;
			case "DungeonGroupInfo":
				m_DungeonGroupDic.Clear();
				ReadRows(pFile, f => { DungeonGroupInfo p = new DungeonGroupInfo(); p.Read(f); m_DungeonGroupDic[p.m_Index] = p; });
				break;
			case "DungeonInfo":
				m_DungeonDic.Clear();
				ReadRows(pFile, f => { DungeonInfo p = ReadDungeon(f); m_DungeonDic[p.m_Index] = p; });
				break;
			case "DailyDungeonGroupInfo":
				m_DailyDungeonGroupDic.Clear();
				ReadRows(pFile, f => { DungeonGroupInfo p = new DungeonGroupInfo(); p.Read(f); m_DailyDungeonGroupDic[p.m_Index] = p; });
				break;
			case "DailyDungeonInfo":
				m_DailyDungeonDic.Clear();
				// Daily dungeons share the dungeon layout but are kept in their own dictionaries.
				ReadRows(pFile, f => { DungeonInfo p = ReadDungeon(f); m_DailyDungeonDic[p.m_Index] = p; });
				break;
			case "RaidInfo":
				m_RaidDic.Clear();
				ReadRows(pFile, f => {
					RaidInfo p = new RaidInfo();
					p.Read(f);
					// Raid rows end with a spawn group and have no drop group.
					p.m_SpawnList = GetGroup(m_SpawnGroupDic, ReadDSInt(f));
					m_RaidDic[p.m_Index] = p;
				});
				break;
			case "RaidReward":
				// iRaidTID, iGroup, then the tier
				ReadRows(pFile, f => {
					// The raid is looked up in m_RaidDic, so RaidInfo must be parsed first. A row
					// naming an unknown raid is still read to keep the file in step, then
					// discarded.
					RaidInfo pRaid = Find(m_RaidDic, ReadDSInt(f));
					int iGroup = ReadDSInt(f);
					RaidReward p = new RaidReward();
					// The reward tier kind, followed by its min and max bounds and the reward
					// pairs.
					p.eRankType = (ERaidRewardType)ReadDSInt(f);
					f.ReadNumber(out p.iMin);
					f.ReadNumber(out p.iMax);
					for (int i = 0; i < p.iRewardType.Length; ++i)
					{
						f.ReadNumber(out p.iRewardType[i]);
						f.ReadNumber(out p.iRewardAmount[i]);
					}
					// iGroup indexes m_pRaidRewards and must be within its range. Rewards attach
					// to the RaidInfo built by the last RaidInfo load.
					if (pRaid != null)
						pRaid.m_pRaidRewards[iGroup].Add(p);
				});
				break;
			case "ConquestInfo":
				m_ConquestDic.Clear();
				ReadRows(pFile, f => {
					ConquestInfo p = new ConquestInfo();
					p.Read(f);
					// A conquest floor row ends with its spawn group, then its reward drop group,
					// which ConquestResultUI-style screens read as m_RewardList.
					p.m_SpawnList = GetGroup(m_SpawnGroupDic, ReadDSInt(f));
					p.m_RewardList = GetGroup(m_DropGroupDic, ReadDSInt(f));
					// Keyed by TID, not by a row index.
					m_ConquestDic[p.TID] = p;
				});
				break;
			case "ConquestRaidInfo":
				m_ConquestRaidDic.Clear();
				ReadRows(pFile, f => {
					ConquestRaidInfo p = new ConquestRaidInfo();
					p.Read(f);
					p.m_SpawnList = GetGroup(m_SpawnGroupDic, ReadDSInt(f));
					m_ConquestRaidDic[p.m_Index] = p;
				});
				break;
			case "ConquestRecoverInfo":
				m_ConquestRecoverDic.Clear();
				// GetConquestRecover looks up by m_iIndex.
				ReadRows(pFile, f => { ConquestRecoverInfo p = new ConquestRecoverInfo(); p.Read(f); m_ConquestRecoverDic[p.m_iIndex] = p; });
				break;
			case "ExploreEnemyInfo":
				m_ExploreEnemyDic.Clear();
				ReadRows(pFile, f => {
					ExploreEnemyInfo p = new ExploreEnemyInfo();
					p.Read(f);
					p.m_SpawnList = GetGroup(m_SpawnGroupDic, ReadDSInt(f));
					m_ExploreEnemyDic[p.iID] = p;
				});
				break;
			case "GuildMazeStage":
				// Reset first, and then only the first row is kept. Later rows are read so the
				// file stays in step, then dropped.
				m_pGuildMazeStage = null;
				ReadRows(pFile, f => {
					GuildMazeStage p = new GuildMazeStage();
					p.Read(f);
					if (m_pGuildMazeStage == null)
						m_pGuildMazeStage = p;
				});
				break;
			case "GuildMazeMonster":
				m_GuildMazeMonsterDic.Clear();
				ReadRows(pFile, f => {
					GuildMazeMonster p = new GuildMazeMonster();
					p.Read(f);
					// Maze monster rows end with a spawn group column.
					p.m_SpawnList = GetGroup(m_SpawnGroupDic, ReadDSInt(f));
					m_GuildMazeMonsterDic[p.m_iID] = p;
				});
				break;
			case "GuildMazeReward":
				m_GuildMazeRewardList.Clear();
				ReadRows(pFile, f => { GuildMazeReward p = new GuildMazeReward(); p.Read(f); m_GuildMazeRewardList.Add(p); });
				break;
			case "GuildMazeModify":
				m_GuildMazeModifyDic.Clear();
				// The index column is read here because GuildMazeModify keeps no key of its own.
				ReadRows(pFile, f => { int iIndex = ReadDSInt(f); GuildMazeModify p = new GuildMazeModify(); p.Read(f); m_GuildMazeModifyDic[iIndex] = p; });
				break;
			case "GuildLevelData":
				m_GuildLevelExpDic.Clear();
				ReadRows(pFile, f => { GuildLevelData p = new GuildLevelData(); p.Read(f); m_GuildLevelExpDic[p.m_iLevel] = p; });
				break;
			case "GuildRewardInfoData":
				m_GuildRewardInfoList.Clear();
				ReadRows(pFile, f => { GuildRewardInfoData p = new GuildRewardInfoData(); p.Read(f); m_GuildRewardInfoList.Add(p); });
				break;
			case "GuildPassive":
				// iSlot, iSkillID
				m_iGuildPassiveID = new int[7];
				m_iGuildPassiveIDs = m_iGuildPassiveID;
				ReadRows(pFile, f => { int iSlot = ReadDSInt(f); m_iGuildPassiveID[iSlot] = ReadDSInt(f); });
				break;
			case "RankingPVP":
				m_RankingPVPList.Clear();
				ReadRows(pFile, f => { RankingPVP p = new RankingPVP(); p.Read(f); m_RankingPVPList.Add(p); });
				break;
			case "WorldArenaReward":
				// a kind column first: 0 rank reward, 1 win/lose reward
				m_WorldArenaRankRewardList.Clear();
				m_WorldArenaWinLoseRewardList.Clear();
				ReadRows(pFile, f => {
					// A kind of 0 goes to the rank reward list; any other value goes to the
					// win/lose list.
					int iKind = ReadDSInt(f);
					WorldArenaReward p = new WorldArenaReward();
					p.Read(f);
					if (iKind == 0)
						m_WorldArenaRankRewardList.Add(p);
					else
						m_WorldArenaWinLoseRewardList.Add(p);
				});
				break;
			case "BillingInfo":
				// Billing rows need grouping after all rows are read, so they have their own
				// reader.
				ReadBillingInfo(pFile);
				break;
			case "GoldRechargeData":
				m_lstGoldRechageData.Clear();
				ReadRows(pFile, f => { GoldRechargeData p = new GoldRechargeData(); p.Read(f); m_lstGoldRechageData.Add(p); });
				break;
			case "AchievementData":
				m_AchievementDic.Clear();
				ReadRows(pFile, f => { AchievementData p = new AchievementData(); p.Read(f); m_AchievementDic[p.TID] = p; });
				break;
			case "SpecialMission":
				m_SpecialMissionDic.Clear();
				ReadRows(pFile, f => { SpecialMission p = new SpecialMission(); p.Read(f); m_SpecialMissionDic[p.m_iID] = p; });
				break;
			case "DailyReward":
				m_DailyRewardDic.Clear();
				ReadRows(pFile, f => { DailyReward p = new DailyReward(); p.Read(f); m_DailyRewardDic[p.iID] = p; });
				break;
			case "ConnectionReward":
				m_ConnectionRewardDic.Clear();
				ReadRows(pFile, f => { ConnectionReward p = new ConnectionReward(); p.Read(f); m_ConnectionRewardDic[p.iID] = p; });
				break;
			case "AttendanceReward":
				m_AttendRewardNormalList.Clear();
				ReadRows(pFile, f => { AttendanceReward p = new AttendanceReward(); p.Read(f); m_AttendRewardNormalList.Add(p); });
				break;
			case "SevenDayAttendance":
				m_SevenDayAttendanceDic.Clear();
				ReadRows(pFile, f => { SevenDayAttendance p = new SevenDayAttendance(); p.Read(f); m_SevenDayAttendanceDic[p.iID] = p; });
				break;
			case "MissionPackage":
				m_MissionPackageList.Clear();
				ReadRows(pFile, f => { MissionPackage p = new MissionPackage(); p.Read(f); m_MissionPackageList.Add(p); });
				break;
			case "EventData":
				m_pEventList.Clear();
				ReadRows(pFile, f => { EventData p = new EventData(); p.Read(f); m_pEventList.Add(p); });
				break;
			case "MiniGameBoard":
				// ReadArray gathers the rows in order and replaces the previous array.
				m_MiniGameBoard = ReadArray(pFile, f => { MiniGameBoard p = new MiniGameBoard(); p.Read(f); return p; });
				break;
			case "MiniGameCatch":
				m_MiniGameCatch = ReadArray(pFile, f => { MiniGameCatch p = new MiniGameCatch(); p.Read(f); return p; });
				break;
			case "MiniGameDice":
				m_MiniGameDice = ReadArray(pFile, f => { MiniGameDice p = new MiniGameDice(); p.Read(f); return p; });
				break;
			case "MiniGameReward":
				m_MiniGameReward = ReadArray(pFile, f => { MiniGameReward p = new MiniGameReward(); p.Read(f); return p; });
				break;
		}
	}

	static T[] ReadArray<T>(DSDataFile pFile, Func<DSDataFile, T> pReadRow)
	{
		List<T> pList = new List<T>();
		// Zero rows produce an empty array rather than null.
		ReadRows(pFile, f => pList.Add(pReadRow(f)));
		return pList.ToArray();
	}

	/// <summary>
	/// A stage row ends with its spawn group and drop group.
	/// </summary>
	void ReadStage(DSDataFile pFile, StageInfo pStage)
	{
		pStage.Read(pFile);
		// Spawn group first, then drop group; the order matches the file's last two columns.
		pStage.m_SpawnList = GetGroup(m_SpawnGroupDic, ReadDSInt(pFile));
		pStage.m_DropList = GetGroup(m_DropGroupDic, ReadDSInt(pFile));
	}

	DungeonInfo ReadDungeon(DSDataFile pFile)
	{
		DungeonInfo p = new DungeonInfo();
		p.Read(pFile);
		// Same tail as ReadStage: spawn group column, then drop group column.
		p.m_SpawnList = GetGroup(m_SpawnGroupDic, ReadDSInt(pFile));
		p.m_DropList = GetGroup(m_DropGroupDic, ReadDSInt(pFile));
		return p;
	}

	/// <summary>
	/// A billing row is the offer, its package tab (-1 for none), then its limit (main group 0 and
	/// no buy count for an unlimited offer). Limited offers of one main group form a bundle; a group
	/// of one is a single offer.
	/// </summary>
	void ReadBillingInfo(DSDataFile pFile)
	{
		m_BillingInfoDic.Clear();
		m_BillingActionDic.Clear();
		m_LimitSIngleItemInfo.Clear();
		m_LimitMonthItem.Clear();
		// Every tab gets a new list, including tabs this load leaves empty.
		for (int i = 0; i < m_PackageItemInfo.Length; ++i)
			m_PackageItemInfo[i] = new List<BillingInfo>();

		// Groups are built only for this load. pGroupOrder keeps the order in which each main
		// group first appears, and the loop below follows it.
		Dictionary<int, List<LimitItemInfo>> pGroupDic = new Dictionary<int, List<LimitItemInfo>>();
		List<int> pGroupOrder = new List<int>();
		ReadRows(pFile, f => {
			BillingInfo p = new BillingInfo();
			p.Read(f);
			// The package tab column sits between the offer's columns and the limit's columns.
			int iProductType = ReadDSInt(f);
			LimitItemInfo pLimit = new LimitItemInfo();
			pLimit.Read(f);

			// A duplicate TID replaces the earlier offer in the dictionary, but both rows stay in
			// the action list.
			m_BillingInfoDic[p.m_TID] = p;
			if (!m_BillingActionDic.ContainsKey(p.m_eActionType))
				m_BillingActionDic[p.m_eActionType] = new List<BillingInfo>();
			m_BillingActionDic[p.m_eActionType].Add(p);
			// A tab of -1, or any value outside the array, puts the offer in no tab.
			if (iProductType >= 0 && iProductType < m_PackageItemInfo.Length)
				m_PackageItemInfo[iProductType].Add(p);

			// Offer and limit point at each other, so either can be reached from the other.
			pLimit.m_pBillingInfo = p;
			p.m_pLimitData = pLimit;
			// A main group of 0 or less means an unlimited offer, which joins no group.
			if (pLimit.m_pMainID > 0)
			{
				if (!pGroupDic.ContainsKey(pLimit.m_pMainID))
				{
					pGroupDic[pLimit.m_pMainID] = new List<LimitItemInfo>();
					pGroupOrder.Add(pLimit.m_pMainID);
				}
				pGroupDic[pLimit.m_pMainID].Add(pLimit);
			}
		});

		// Ordering by action index lets GetUserActionPrice treat the position in the list as the
		// use count.
		foreach (List<BillingInfo> pList in m_BillingActionDic.Values)
			pList.Sort((x, y) => x.m_iActionIndex.CompareTo(y.m_iActionIndex));

		for (int g = 0; g < pGroupOrder.Count; ++g)
		{
			List<LimitItemInfo> pGroup = pGroupDic[pGroupOrder[g]];
			for (int i = 0; i < pGroup.Count; ++i)
			{
				// Resolved here, after every row is in m_BillingInfoDic, so a check TID may name
				// an offer read later. A TID that is no offer gives null.
				pGroup[i].m_pCheckBillingItem = GetBillingInfo(pGroup[i].m_iCheckTID);
				for (int k = 0; k < pGroup.Count; ++k)
				{
					// Each offer's sub list holds every other offer of its group. For a group with
					// offers A, B and C, A gets B and C, and B gets A and C.
					if (k != i)
						pGroup[i].m_SubList.Add(pGroup[k].m_pBillingInfo);
				}
			}

			// A group of one is a single offer, and its sub list stays empty.
			if (pGroup.Count == 1)
			{
				m_LimitSIngleItemInfo.Add(pGroup[0]);
				continue;
			}

			LimitMonthItem pMonth = new LimitMonthItem();
			// Offers beyond MAX_ITEM are left out of the bundle but keep their sub lists and
			// links.
			pMonth.iItemCount = Math.Min(pGroup.Count, LimitMonthItem.MAX_ITEM);
			for (int i = 0; i < pMonth.iItemCount; ++i)
				pMonth.pMonthItem[i] = pGroup[i];
			m_LimitMonthItem.Add(pMonth);
		}

		// the offer screens keep their own list of these offers
		LimitedItemManager.Instance().Setting();
	}

	//------------------------------------------------------------------ characters and skills

	public CharacterData GetCharacterData(int iID)
	{
		return Find(m_CharacterDic, iID);
	}

	public Dictionary<int, CharacterData> GetCharacterDic()
	{
		return m_CharacterDic;
	}

	/// <summary>
	/// Stars shown for a hero of evolution step iRare: its start rarity plus the steps above 1.
	/// Anything that is no hero keeps iRare.
	/// </summary>
	public int GetCharRare(int iTID, int iRare = 1)
	{
		CharacterData pData = GetCharacterData(iTID);
		if (pData == null)
			return iRare;

		// Steps below 1 count as 1. For example, iStartRare 3 with iRare 1 gives 3, and with iRare
		// 4 gives 6.
		return pData.iStartRare + Math.Max(iRare, 1) - 1;
	}

	public SkillData GetSkillData(int iID)
	{
		return Find(m_SkillDic, iID);
	}

	public SkillAdditionalData GetSkillAdditionalData(int iID)
	{
		return Find(m_SkillAdditionalDic, iID);
	}

	public SummonCharacterData GetSummonCharacterData(int iID)
	{
		return Find(m_SummonCharacterDic, iID);
	}

	/// <summary>
	/// The damage type (DataDefine.DamageType_*) an abnormal type deals, DamageType_None if it
	/// deals none.
	/// </summary>
	public int GetSkillDamageType(int iAbnormalType)
	{
		int iDamageType;
		if (m_SkillDamageTypeDic.TryGetValue(iAbnormalType, out iDamageType))
			return iDamageType;
		// An abnormal type with no row deals no damage.
		return DataDefine.DamageType_None;
	}

	public UpRareCharacterRequirement GetCharacterUpRareRequirement(int iTear)
	{
		return Find(m_UpRareDic, iTear);
	}

	public UpgradeCharacterRequirement GetCharacterGradeRequirement(int iSubJobType)
	{
		return Find(m_GradeRequirementDic, iSubJobType);
	}

	public CharacterExpData GetCharacterExpData(int iLevel)
	{
		return Find(m_CharacterExpDic, iLevel);
	}

	/// <summary>
	/// The highest hero level rarity iRare allows.
	/// </summary>
	public int GetMaxLevel(int iRare)
	{
		// Starts at 1, so an empty table, or one with no row allowed for iRare, gives level 1.
		int iMaxLevel = 1;
		foreach (CharacterExpData pData in m_CharacterExpDic.Values)
		{
			// A row counts when its required rarity is no higher than iRare, and the highest such
			// level wins. With rows (level 30, rare 1) and (level 40, rare 2), iRare 1 gives 30.
			if (pData.iReqRare <= iRare && pData.iLevel > iMaxLevel)
				iMaxLevel = pData.iLevel;
		}
		return iMaxLevel;
	}

	/// <summary>
	/// The experience a hero of rarity iRare stops at: the end of its max level.
	/// </summary>
	public int GetMaxExp(int iRare)
	{
		CharacterExpData pData = GetCharacterExpData(GetMaxLevel(iRare));
		// Returns 0 when the max level has no row.
		return pData != null ? pData.iNextExp : 0;
	}

	public bool IsMaxLevel(int iRare, int iLevel)
	{
		return iLevel >= GetMaxLevel(iRare);
	}

	/// <summary>
	/// The hero level of iExp and its bounds; the ranges share their ends, so the lower level
	/// wins. Past the table, the last level.
	/// </summary>
	public int GetChLV(int iExp, out int iBeforeExp, out int iNextExp)
	{
		iBeforeExp = 0;
		iNextExp = 0;
		// Levels are scanned from 1 upward, and missing levels are skipped.
		for (int iLevel = 1; iLevel <= m_iCharacterMaxLevel; ++iLevel)
		{
			CharacterExpData pData = GetCharacterExpData(iLevel);
			if (pData == null)
				continue;

			iBeforeExp = pData.iBeginExp;
			iNextExp = pData.iNextExp;
			// The first level whose iNextExp reaches iExp is returned. With level 1 spanning 0 to
			// 100 and level 2 spanning 100 to 250, an iExp of 100 gives level 1 with bounds 0 and
			// 100, and 101 gives level 2.
			if (iExp <= pData.iNextExp)
				return iLevel;
		}
		// Past the table, the bounds are those of the last level found. An empty table gives level
		// 1 with both bounds at 0.
		return Math.Max(1, m_iCharacterMaxLevel);
	}

	/// <summary>
	/// The summed levels of the hero's skills open at grade iGrade (skill slot i opens at grade i).
	/// </summary>
	public int GetSkillLevelCount(byte[] pSkillLevel, int iGrade, CharacterData pData)
	{
		if (pSkillLevel == null || pData == null)
			return 0;

		int iCount = 0;
		for (int i = 0; i < pSkillLevel.Length && i < pData.aiSkillTID.Length; ++i)
		{
			// Slots with no skill are skipped. For levels {3, 2, 5} and grade 1, slots 0 and 1
			// count, giving 5.
			if (pData.aiSkillTID[i] != 0 && i <= iGrade)
				iCount += pSkillLevel[i];
		}
		return iCount;
	}

	/// <summary>
	/// Whether every open skill of the hero is as high as it can go (the skill's max, and never
	/// above the hero's level).
	/// </summary>
	public bool IsMaxSkillLevel(JCItemCharacter pChar)
	{
		CharacterData pData = pChar != null ? GetCharacterData(pChar.m_TID) : null;
		// A hero with no character row counts as maxed, because it has nothing to raise.
		if (pData == null)
			return true;

		for (int i = 0; i < pChar.m_SkillLevel.Length && i < pData.aiSkillTID.Length; ++i)
		{
			SkillData pSkill = GetSkillData(pData.aiSkillTID[i]);
			// Slots whose skill has no row, and slots above the hero's grade, are not checked.
			if (pSkill == null || i > pChar.m_Grade)
				continue;

			// The cap is the lower of the skill's max and the hero's level. With a skill max of 10
			// and hero level 7, a skill at 7 counts as maxed.
			if (pChar.m_SkillLevel[i] < Math.Min(pSkill.iMaxLevel, pChar.m_Level))
				return false;
		}
		return true;
	}

	/// <summary>
	/// Whether the hero holds the soul stones to evolve from its rarity.
	/// </summary>
	public bool IsUpRareUnit(JCItemCharacter pChar)
	{
		CharacterData pData = pChar != null ? GetCharacterData(pChar.m_TID) : null;
		if (pData == null)
			return false;

		UpRareCharacterRequirement pReq = GetCharacterUpRareRequirement(pData.iTear);
		// The requirement row is chosen by the hero's tear, and its count is indexed by the
		// current rarity. A count of 0 or less means this rarity cannot evolve.
		if (pReq == null || pChar.m_Rare >= pReq.m_ReqCount.Length || pReq.m_ReqCount[pChar.m_Rare] <= 0)
			return false;

		// The stones are held as a material whose ID is the hero's own TID.
		JCItemMaterial pStone = JCNetworkManager.Instance.GetItemMaterialInfo(pChar.m_TID);
		return pStone != null && pStone.m_Count >= pReq.m_ReqCount[pChar.m_Rare];
	}

	/// <summary>
	/// Whether the hero has applied all six upgrade sources of its grade and may grade up.
	/// </summary>
	public bool IsGradeUpgrade(JCItemCharacter pChar)
	{
		// A hero already at MAX_GRADE cannot grade up further.
		if (pChar == null || pChar.m_Grade >= UpgradeCharacterRequirement.MAX_GRADE)
			return false;

		for (int i = 0; i < pChar.m_Requirement.Length; ++i)
		{
			// Each requirement byte marks one applied source, and any zero blocks the grade up.
			if (pChar.m_Requirement[i] == 0)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Whether an upgrade source the hero still lacks at its grade is held and its level is met.
	/// </summary>
	public bool IsHaveUpgradeItem(JCItemCharacter pChar)
	{
		CharacterData pData = pChar != null ? GetCharacterData(pChar.m_TID) : null;
		// m_iItems is indexed by grade minus 1, so grades outside 1 to MAX_GRADE are rejected
		// here.
		if (pData == null || pChar.m_Grade < 1 || pChar.m_Grade > UpgradeCharacterRequirement.MAX_GRADE)
			return false;

		UpgradeCharacterRequirement pReq = GetCharacterGradeRequirement(pData.iSubJobType);
		if (pReq == null)
			return false;

		for (int i = 0; i < pChar.m_Requirement.Length && i < UpgradeCharacterRequirement.SLOT_COUNT; ++i)
		{
			int iItemID = pReq.m_iItems[pChar.m_Grade - 1, i];
			// A slot is skipped when it is already applied, empty in the table, or needs a level
			// above the hero's.
			if (pChar.m_Requirement[i] != 0 || iItemID == 0 || pChar.m_Level < pReq.m_ReqLevel[pChar.m_Grade - 1, i])
				continue;

			JCItemMaterial pItem = JCNetworkManager.Instance.GetItemMaterialInfo(iItemID);
			// The first held source with a count above 0 is enough to return true.
			if (pItem != null && pItem.m_Count > 0)
				return true;
		}
		return false;
	}

	//------------------------------------------------------------------ stats and power

	/// <summary>
	/// Fills pStat (at ECharStat - 1) with the hero's own stats: base plus growth per level, raised
	/// 10% per evolution step and 5% per grade above 1, plus, for a hero (pRequirement given), the
	/// stats of the upgrade sources: all six of each grade below, and those applied at its grade.
	/// The last three values are added to HP, PATK and PDEF.
	/// </summary>
	public void SetOriginStat(int[] pStat, CharacterData pData, byte[] pRequirement, int iGrade, int iRare, int iLevel, int iAddHP = 0, int iAddAttack = 0, int iAddDefense = 0)
	{
		// Cleared first so a caller can reuse the same array.
		Array.Clear(pStat, 0, pStat.Length);
		if (pData == null)
			return;

		// Percent multiplier. For evolution step 3 and grade 2, the rate is 100 + 20 + 5 = 125.
		int iRate = 100 + (Math.Max(iRare, 1) - 1) * 10 + (Math.Max(iGrade, 1) - 1) * 5;
		for (int i = 0; i < pStat.Length && i < CharacterData.STAT_COUNT; ++i)
			pStat[i] = (pData.aiBaseStat[i] + pData.aiGrowStat[i] * Math.Max(iLevel - 1, 0)) * iRate / 100;

		UpgradeCharacterRequirement pReq = GetCharacterGradeRequirement(pData.iSubJobType);
		if (pReq != null && pRequirement != null && iGrade >= 1 && iGrade <= UpgradeCharacterRequirement.MAX_GRADE)
		{
			// Every source of each lower grade counts whether or not pRequirement marks it. At
			// grade 3, all sources of grades 1 and 2 are added.
			for (int iLower = 1; iLower < iGrade; ++iLower)
			{
				for (int i = 0; i < UpgradeCharacterRequirement.SLOT_COUNT; ++i)
					AddSourceStat(pStat, GetItemUpgradeRequirementData(pReq.m_iItems[iLower - 1, i]));
			}
			// At the current grade, only the slots marked applied in pRequirement add their stats.
			for (int i = 0; i < pRequirement.Length && i < UpgradeCharacterRequirement.SLOT_COUNT; ++i)
			{
				if (pRequirement[i] == 0)
					continue;

				AddSourceStat(pStat, GetItemUpgradeRequirementData(pReq.m_iItems[iGrade - 1, i]));
			}
		}

		// These extras are added after the rate, so they are not scaled by it.
		AddStat(pStat, (int)ECharStat.HP, iAddHP);
		AddStat(pStat, (int)ECharStat.PATK, iAddAttack);
		AddStat(pStat, (int)ECharStat.PDEF, iAddDefense);
	}

	/// <summary>
	/// Stat types are 1-based (GetStatString); type 0 is none.
	/// </summary>
	static void AddStat(int[] pStat, int iType, int iValue)
	{
		// Type 1 writes pStat[0]. Type 0, and any type above the array's length, adds nothing.
		if (pStat != null && iType > 0 && iType <= pStat.Length)
			pStat[iType - 1] += iValue;
	}

	static void AddSourceStat(int[] pStat, ItemUpgradeRequirementData pSource)
	{
		if (pSource == null)
			return;

		// iStatType and iStatBaseValue are parallel arrays, one entry per stat the source gives.
		for (int i = 0; i < pSource.iStatType.Length; ++i)
			AddStat(pStat, pSource.iStatType[i], pSource.iStatBaseValue[i]);
	}

	/// <summary>
	/// Adds an equipment's options: default options give base plus their growth per level,
	/// expanded options their base, into pOptionalStat when one is given.
	/// </summary>
	public void AddItemOptionStat(int[] pStat, DB_EQUIPMENT_DATA pEquip, int iLevel, int iGrade, int[] pOptionalStat = null)
	{
		// A TID with no equipment row adds no stats.
		if (GetItemEquipData(pEquip.m_TID) == null)
			return;

		for (int i = 0; pEquip.m_DefaultOption != null && i < pEquip.m_DefaultOption.Length; ++i)
			AddStat(pStat, pEquip.m_DefaultOption[i].m_Type, pEquip.m_DefaultOption[i].m_Base + pEquip.m_DefaultOption[i].m_Expand * iLevel);

		for (int i = 0; pEquip.m_ExpandOption != null && i < pEquip.m_ExpandOption.Length; ++i)
			AddStat(pOptionalStat != null ? pOptionalStat : pStat, pEquip.m_ExpandOption[i].m_Type, pEquip.m_ExpandOption[i].m_Base);
	}

	/// <summary>
	/// Battle power: a tenth of all stats, plus 10 a level, 50 an evolution step, 30 a grade and
	/// 20 a skill level.
	/// </summary>
	public int GetPowerValue(int[] pStat, int[] pAddStat, int iLevel, int iRare, int iGrade, int iSkillLevelCount)
	{
		int iSum = 0;
		for (int i = 0; pStat != null && i < pStat.Length; ++i)
			iSum += pStat[i];
		for (int i = 0; pAddStat != null && i < pAddStat.Length; ++i)
			iSum += pAddStat[i];

		// Integer division. Stats summing to 1234 at level 30, step 3, grade 2 and 12 skill levels
		// give 123 + 300 + 150 + 60 + 240 = 873.
		return iSum / 10 + iLevel * 10 + iRare * 50 + iGrade * 30 + iSkillLevelCount * 20;
	}

	int CalcPower(int iTID, int iLevel, int iGrade, int iRare, byte[] pRequirement, byte[] pSkillLevel, DB_EQUIPMENT_DATA[] pEquipment)
	{
		CharacterData pData = GetCharacterData(iTID);
		if (pData == null)
			return 0;

		int[] pStat = new int[CharacterData.STAT_COUNT];
		// Equipment stats go into a separate array, with each item at its own level. GetPowerValue
		// sums both arrays, so which array a stat lands in does not change the power.
		int[] pAddStat = new int[CharacterData.STAT_COUNT];
		SetOriginStat(pStat, pData, pRequirement, iGrade, iRare, iLevel);
		for (int i = 0; pEquipment != null && i < pEquipment.Length; ++i)
			AddItemOptionStat(pAddStat, pEquipment[i], pEquipment[i].m_Level, iGrade);

		return GetPowerValue(pStat, pAddStat, iLevel, iRare, iGrade, GetSkillLevelCount(pSkillLevel, iGrade, pData));
	}

	public int CalcPower(JCItemCharacter pChar)
	{
		if (pChar == null)
			return 0;

		return CalcPower(pChar.m_TID, pChar.m_Level, pChar.m_Grade, pChar.m_Rare, pChar.m_Requirement, pChar.m_SkillLevel, pChar.m_Equipment);
	}

	public int CalcPower(DB_CHARACTER_DATA pChar)
	{
		// Same calculation, fed from a wire record instead of a live hero.
		return CalcPower(pChar.m_TID, pChar.m_Level, pChar.m_Grade, pChar.m_Rare, pChar.m_Requirement, pChar.m_SkillLevel, pChar.m_Equipment);
	}

	//------------------------------------------------------------------ items, equipment and forge

	public ItemBase GetItemData(int iID)
	{
		return Find(m_ItemDic, iID);
	}

	public ItemEquipData GetItemEquipData(int iID)
	{
		return Find(m_ItemEquipDic, iID);
	}

	public ItemEtcData GetItemEtcData(int iID)
	{
		return Find(m_ItemEtcDic, iID);
	}

	public ItemUpgradeRequirementData GetItemUpgradeRequirementData(int iID)
	{
		return Find(m_ItemUpgradeDic, iID);
	}

	/// <summary>
	/// Whether a hero class may wear the item; iReqSubJob 0 fits every class.
	/// </summary>
	public bool IsEquipClass(ItemEquipData pItem, int iSubJobType)
	{
		// An item with no sub-job requirement fits every class, and a null item fits none.
		return pItem != null && (pItem.iReqSubJob == 0 || pItem.iReqSubJob == iSubJobType);
	}

	public ForgeBase GetForgeUpgrade(int iItemID)
	{
		return Find(m_ForgeDic, iItemID);
	}

	public ForgeBase GetForgeUpgrade(ItemEquipData pItem)
	{
		return pItem != null ? GetForgeUpgrade(pItem.iID) : null;
	}

	public ForgeBase GetEquipForgeUpgradeInfo(ItemEquipData pItem)
	{
		return GetForgeUpgrade(pItem);
	}

	/// <summary>
	/// Whether the item goes on to the forge at its upgrade cap.
	/// </summary>
	public bool CheckForgeIn(ItemEquipData pItem)
	{
		// True exactly when the item has a forge row.
		return GetEquipForgeUpgradeInfo(pItem) != null;
	}

	public JCEquipmentLevelData GetEquipmentLevelData(int iLevel)
	{
		return Find(m_EquipmentLevelDic, iLevel);
	}

	public EquipmentOptionData GetEquipmentOptionData(int iID)
	{
		return Find(m_EquipmentOptionDic, iID);
	}

	/// <summary>
	/// The dismantle row of the rarity with the highest required level not above iReqLevel.
	/// </summary>
	public EquipmentDismantleInfo GetEquipmentDismantleInfo(int iRare, int iReqLevel)
	{
		EquipmentDismantleInfo pFound = null;
		foreach (EquipmentDismantleInfo pInfo in m_EquipmentDismantleList)
		{
			// Picks the highest required level not above iReqLevel within the rarity. With rows at
			// 10, 20 and 30, an iReqLevel of 25 picks the row at 20.
			if (pInfo.m_iRare == iRare && pInfo.m_iReqLevel <= iReqLevel && (pFound == null || pInfo.m_iReqLevel > pFound.m_iReqLevel))
				pFound = pInfo;
		}
		return pFound;
	}

	public EquipmentMagicalInfo GetEquipmentMagicalInfo(int iIndex, int iEquipmentType)
	{
		foreach (EquipmentMagicalInfo pInfo in m_EquipmentMagicalList)
		{
			// The first row in file order that matches both keys wins.
			if (pInfo.m_iIndex == iIndex && pInfo.m_iEquipmentType == iEquipmentType)
				return pInfo;
		}
		return null;
	}

	public int GetEquipmentMagicalListSize()
	{
		return m_EquipmentMagicalList.Count;
	}

	public Dictionary<int, TranscendenceItem> GetTranscendenceDic()
	{
		return m_TranscendenceDic;
	}

	/// <summary>
	/// The smithy stone in slot iIndex for equipment of a rarity and upgrade type; 0 if none.
	/// </summary>
	public int GetSmithyStone(int iIndex, int iRare, int iUpgradeType)
	{
		foreach (int[] pRow in m_SmithyStoneList)
		{
			// The first matching row in file order wins.
			if (pRow[0] == iIndex && pRow[1] == iRare && pRow[2] == iUpgradeType)
				return pRow[3];
		}
		return 0;
	}

	public List<SynthesisStone> GeSynthesisStoneList()
	{
		return m_SynthesisStoneList;
	}

	public Dictionary<int, HeroScroll> GetHeroScrollDic()
	{
		return m_HeroScrollDic;
	}

	public Dictionary<int, HeroScroll> GetEvolutionStoneDic()
	{
		return m_EvolutionStoneDic;
	}

	/// <summary>
	/// The rank (key) of an evolution stone recipe; 0 if it is none.
	/// </summary>
	public int GetEvolutionStoneKey(HeroScroll pScroll)
	{
		foreach (KeyValuePair<int, HeroScroll> pPair in m_EvolutionStoneDic)
		{
			// Compares by reference, so only a recipe object taken from this table is found.
			if (pPair.Value == pScroll)
				return pPair.Key;
		}
		return 0;
	}

	/// <summary>
	/// The item a class makes at equipment rank iRank from three materials; 0 if no recipe.
	/// </summary>
	public int GetCombineItem(int iSubJobType, int iRank, int iMaterial1, int iMaterial2, int iMaterial3)
	{
		foreach (int[] pRow in m_CombineItemList)
		{
			// The materials must match in their stored order; the same three materials in another
			// order do not match.
			if (pRow[0] == iSubJobType && pRow[1] == iRank && pRow[2] == iMaterial1 && pRow[3] == iMaterial2 && pRow[4] == iMaterial3)
				return pRow[5];
		}
		return 0;
	}

	public RandomboxMain GetRandomboxMainItem(int iID)
	{
		return Find(m_RandomboxMainDic, iID);
	}

	//------------------------------------------------------------------ stages and modes

	public StageInfo GetStageInfo(int iIndex)
	{
		return Find(m_StageDic, iIndex);
	}

	public Dictionary<int, StageInfo> GetStageDic()
	{
		return m_StageDic;
	}

	public MineStageInfo GetMineStageInfo(int iIndex)
	{
		return Find(m_MineStageDic, iIndex);
	}

	public Dictionary<int, MineStageInfo> GetMineStageDic()
	{
		return m_MineStageDic;
	}

	public StageInfo GetEventStageInfo(int iIndex)
	{
		return Find(m_EventStageDic, iIndex);
	}

	public Dictionary<int, StageInfo> GetEventStageDic()
	{
		return m_EventStageDic;
	}

	public Dictionary<int, StageClearReward> GetStageClearRewardDic()
	{
		return m_StageClearRewardDic;
	}

	public TutorialStageIfno GetTutorialStageInfo(int iIndex)
	{
		return Find(m_TutorialStageDic, iIndex);
	}

	public DungeonGroupInfo GetDungeonGroupInfo(int iGroup)
	{
		return Find(m_DungeonGroupDic, iGroup);
	}

	public DungeonInfo GetDungeonInfo(int iIndex)
	{
		return Find(m_DungeonDic, iIndex);
	}

	public Dictionary<int, DungeonInfo> GetDungeonDic()
	{
		return m_DungeonDic;
	}

	public DungeonGroupInfo GetDailyDungeonGroupInfo(int iGroup)
	{
		return Find(m_DailyDungeonGroupDic, iGroup);
	}

	public DungeonInfo GetDailyDungeonInfo(int iIndex)
	{
		return Find(m_DailyDungeonDic, iIndex);
	}

	public Dictionary<int, DungeonInfo> GetDailyDungeonDic()
	{
		return m_DailyDungeonDic;
	}

	public RaidInfo GetRaidInfo(int iIndex)
	{
		return Find(m_RaidDic, iIndex);
	}

	public Dictionary<int, ConquestInfo> GetConquestDic()
	{
		return m_ConquestDic;
	}

	public ConquestInfo GetConquestInfo(int iTID)
	{
		return Find(m_ConquestDic, iTID);
	}

	public ConquestRaidInfo GetConquestRaidInfo(int iIndex)
	{
		return Find(m_ConquestRaidDic, iIndex);
	}

	public int GetConquestRaidNumber()
	{
		return m_ConquestRaidDic.Count;
	}

	public ConquestRecoverInfo GetConquestRecover(int iIndex)
	{
		return Find(m_ConquestRecoverDic, iIndex);
	}

	public ExploreEnemyInfo GetExploreEnemyInfo(int iID)
	{
		return Find(m_ExploreEnemyDic, iID);
	}

	public GuildMazeStage GetGuildMazeStageItem()
	{
		return m_pGuildMazeStage;
	}

	public GuildMazeMonster GetGuildMazeMonsterItem(int iID)
	{
		return Find(m_GuildMazeMonsterDic, iID);
	}

	public int GetGuildMazeRewardItemListSize()
	{
		return m_GuildMazeRewardList.Count;
	}

	public GuildMazeReward GetGuildMazeRewardItem(int iIndex)
	{
		// An index outside the list returns null instead of throwing.
		return iIndex >= 0 && iIndex < m_GuildMazeRewardList.Count ? m_GuildMazeRewardList[iIndex] : null;
	}

	public GuildMazeModify GetGuildMazeModiItem(int iIndex)
	{
		return Find(m_GuildMazeModifyDic, iIndex);
	}

	public List<GuildRewardInfoData> GetGuildRewardInfoList()
	{
		return m_GuildRewardInfoList;
	}

	public int GetRankingPVPListSize()
	{
		return m_RankingPVPList.Count;
	}

	public RankingPVP GetRankingPVPItem(int iIndex)
	{
		// An index outside the list returns null.
		return iIndex >= 0 && iIndex < m_RankingPVPList.Count ? m_RankingPVPList[iIndex] : null;
	}

	public bool IsRaidType(EPlaySlotType eType)
	{
		switch (eType)
		{
			case EPlaySlotType.EPlaySlotType_Raid1:
			case EPlaySlotType.EPlaySlotType_Raid2:
			case EPlaySlotType.EPlaySlotType_Raid3:
			case EPlaySlotType.EPlaySlotType_Raid4:
			case EPlaySlotType.EPlaySlotType_Raid5:
			case EPlaySlotType.EPlaySlotType_Raid6:
				return true;
		}
		return false;
	}

	public bool IsGuildWarType(EPlaySlotType eType)
	{
		return eType == EPlaySlotType.EPlaySlotType_GuildWar1 || eType == EPlaySlotType.EPlaySlotType_GuildWar2;
	}

	public bool IsExploreType(EPlaySlotType eType)
	{
		switch (eType)
		{
			case EPlaySlotType.EPlaySlotType_Explore1:
			case EPlaySlotType.EPlaySlotType_Explore2:
			case EPlaySlotType.EPlaySlotType_Explore3:
			case EPlaySlotType.EPlaySlotType_Explore4:
			case EPlaySlotType.EPlaySlotType_Explore5:
				return true;
		}
		return false;
	}

	public bool IsDungeonType(EPlaySlotType eType)
	{
		// Relies on Dungeon1 to Dungeon3 having consecutive values in EPlaySlotType.
		return EPlaySlotType.EPlaySlotType_Dungeon1 <= eType && eType <= EPlaySlotType.EPlaySlotType_Dungeon3;
	}

	public bool IsDailyDungeonType(EPlaySlotType eType)
	{
		switch (eType)
		{
			case EPlaySlotType.EPlaySlotType_DailyDungeon1:
			case EPlaySlotType.EPlaySlotType_DailyDungeon2:
			case EPlaySlotType.EPlaySlotType_DailyDungeon3:
			case EPlaySlotType.EPlaySlotType_DailyDungeon4:
			case EPlaySlotType.EPlaySlotType_DailyDungeon5:
				return true;
		}
		return false;
	}

	//------------------------------------------------------------------ user progression

	public UserExpData GetUserExpData(int iLevel)
	{
		return Find(m_UserExpDic, iLevel);
	}

	/// <summary>
	/// The first user level at which the benefit (a feature unlock) is set; 0 if never.
	/// </summary>
	public int GetUserBenefitStartLevel(EUserBenefitType eType)
	{
		for (int iLevel = 1; iLevel <= m_iUserMaxLevel; ++iLevel)
		{
			UserExpData pData = GetUserExpData(iLevel);
			// Benefit is indexed by the enum's value, so eType must be within the Benefit array.
			if (pData != null && pData.Benefit[(int)eType] != 0)
				return iLevel;
		}
		return 0;
	}

	/// <summary>
	/// The user level of iExp and its bounds, as GetChLV does for heroes.
	/// </summary>
	public int GetUserLV(int iExp, out int iBeforeExp, out int iNextExp)
	{
		iBeforeExp = 0;
		iNextExp = 0;
		// Same scan and edge cases as GetChLV, over the user table.
		for (int iLevel = 1; iLevel <= m_iUserMaxLevel; ++iLevel)
		{
			UserExpData pData = GetUserExpData(iLevel);
			if (pData == null)
				continue;

			iBeforeExp = pData.iBeginExp;
			iNextExp = pData.iNextExp;
			if (iExp <= pData.iNextExp)
				return iLevel;
		}
		return Math.Max(1, m_iUserMaxLevel);
	}

	//------------------------------------------------------------------ rewards, events, achievements

	public AchievementData GetAchievementData(int iTID)
	{
		return Find(m_AchievementDic, iTID);
	}

	public SpecialMission GetSpecialMission(int iID)
	{
		return Find(m_SpecialMissionDic, iID);
	}

	public DailyReward GetDailyReward(int iID)
	{
		return Find(m_DailyRewardDic, iID);
	}

	public Dictionary<int, ConnectionReward> GetConnectionRewardDic()
	{
		return m_ConnectionRewardDic;
	}

	public ConnectionReward GetConnectionReward(int iID)
	{
		return Find(m_ConnectionRewardDic, iID);
	}

	public SevenDayAttendance GetSevenDayAttendance(int iID)
	{
		return Find(m_SevenDayAttendanceDic, iID);
	}

	public List<MissionPackage> GetMissionPackageDic()
	{
		return m_MissionPackageList;
	}

	//------------------------------------------------------------------ shop and billing

	public Dictionary<int, BillingInfo> GetBillingInfoDic()
	{
		return m_BillingInfoDic;
	}

	public BillingInfo GetBillingInfo(int iTID)
	{
		return Find(m_BillingInfoDic, iTID);
	}

	/// <summary>
	/// The offers of an action type by action index; null if the type has none.
	/// </summary>
	public List<BillingInfo> GetBillingInfo(EUserActionType eType)
	{
		List<BillingInfo> pList;
		// TryGetValue leaves pList null for a type with no offers.
		m_BillingActionDic.TryGetValue(eType, out pList);
		return pList;
	}

	/// <summary>
	/// The price of an action's index-th use; past the last row the last price holds. Null if the
	/// action has no price.
	/// </summary>
	public PriceData GetUserActionPrice(EUserActionType eType, int iIndex = 0)
	{
		List<BillingInfo> pList = GetBillingInfo(eType);
		if (pList == null || pList.Count == 0)
			return null;

		// The index is clamped. With three rows, an index of 5 uses row 2, and a negative index
		// uses row 0.
		BillingInfo pInfo = pList[Math.Max(0, Math.Min(iIndex, pList.Count - 1))];
		// A new object on every call, so a caller may change it without touching the table.
		PriceData pPrice = new PriceData();
		pPrice.m_Type = pInfo.m_PriceItemID;
		pPrice.m_Amount = pInfo.m_PriceValue;
		pPrice.m_Type2 = pInfo.m_PriceItemID2;
		pPrice.m_Amount2 = pInfo.m_PriceValue2;
		return pPrice;
	}

	/// <summary>
	/// Whether the offer can still be bought: not sold out for the day, and the user level in its
	/// range (0 to 0 is any level).
	/// </summary>
	public bool IsUseBillingItem(BillingInfo pInfo)
	{
		if (pInfo == null)
			return false;

		// An offer flagged as bought for the day is unavailable whatever the user's level.
		if (pInfo.m_pLimitData != null && pInfo.m_pLimitData.m_bBuy)
			return false;

		int iLevel = JCNetworkManager.Instance.m_UserLevel;
		// With min 10 and max 30, level 25 passes. Min 0 with max 30 allows levels up to 30, and 0
		// with 0 allows any level.
		return (pInfo.m_iMinLevel == 0 && pInfo.m_iMaxLevel == 0) || (pInfo.m_iMinLevel <= iLevel && iLevel <= pInfo.m_iMaxLevel);
	}

	/// <summary>
	/// Whether a package of the tab holds the item (for the level the player has).
	/// </summary>
	public bool SetFindItemInPackageShop(EPackageProductType eType, int iItemID)
	{
		// True when the shop lookup for the item in that tab finds an entry.
		return PackageShopUI.GetPackageShopData(iItemID, eType) != null;
	}

	/// <summary>
	/// Records that the player turned the package popup off for today.
	/// </summary>
	public void AddBillingPopupCutout()
	{
		// Stores the local date as yyyyMMdd, replacing any earlier value.
		PlayerPrefs.SetString("BillingPopupCutout", DateTime.Now.ToString("yyyyMMdd"));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// True the first time a package popup offer is shown; it is then remembered as seen.
	/// </summary>
	public bool IsPackagePopupNew(int iTID)
	{
		string strKey = "PackagePopupSeen_" + iTID;
		// The key is built per offer TID. A stored nonzero value means the offer was already
		// shown.
		if (PlayerPrefs.GetInt(strKey, 0) != 0)
			return false;

		// Marks the offer as seen, so the next call for the same TID returns false.
		PlayerPrefs.SetInt(strKey, 1);
		PlayerPrefs.Save();
		return true;
	}

	//------------------------------------------------------------------ stage boosters

	public void SaveStageBoosterItem()
	{
		for (int i = 0; i < m_bBoosterItem_GetExp.Length; ++i)
		{
			// The array index, 0 to 3, is part of each key, and both flags are written for every
			// index.
			PlayerPrefs.SetInt("BoosterItem_GetExp" + i, m_bBoosterItem_GetExp[i] ? 1 : 0);
			PlayerPrefs.SetInt("BoosterItem_GetItem" + i, m_bBoosterItem_GetItem[i] ? 1 : 0);
		}
		// Save flushes the written keys to storage.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Reads back what SaveStageBoosterItem stored (called where the local options load).
	/// </summary>
	protected void LoadStageBoosterItem()
	{
		for (int i = 0; i < m_bBoosterItem_GetExp.Length; ++i)
		{
			// A missing key reads as 0, so a toggle that was never saved loads as off.
			m_bBoosterItem_GetExp[i] = PlayerPrefs.GetInt("BoosterItem_GetExp" + i, 0) != 0;
			m_bBoosterItem_GetItem[i] = PlayerPrefs.GetInt("BoosterItem_GetItem" + i, 0) != 0;
		}
	}
}
