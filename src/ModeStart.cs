/*
 * Builds and drives the pre-battle party screen for every play mode. SetSlotType picks a mode and
 * loads its stage name, story, enemy lineup and reward list from DataManager or JCNetworkManager
 * into fixed-size arrays. It then snapshots the current party and calls Refresh, which binds named
 * UI children ("HeroIcon", "EnemyIcon", "RewardIcon", number sprites and labels) and repaints
 * them. Party edits go through ChangeUnitSlot, RemoveUnit and SortUnit, which write positions back
 * through JCNetworkManager.SetPlaySlot. SendChangeSlot then sends the slot request that matches
 * the mode. Create must run before the other methods because it stores the parent object and the
 * UIBase that every repaint uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ModeStart
{
	public ModeStart()
	{
	}

	/// <summary>
	/// Stores the friend chosen for the helper slot; CalcUnitPower adds this friend's leader power
	/// in slot index 5 for explore and conquest modes.
	/// </summary>
	public void SelectFriend(JCFriend pFriend)
	{
		this.m_pSelectFriend = pFriend;
	}

	/// <summary>
	/// m_pBase is assigned before the button search because SetSMissionRefresh, called from inside
	/// the loop, paints the "NewImg" badge through it.
	/// </summary>
	public void Create(GameObject pParent, UIBase pBase = null)
	{
		this.m_pParent = pParent;
		this.m_pBase = pBase;
		UIButton[] componentsInChildren = pParent.GetComponentsInChildren<UIButton>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name == "SmissionButton")
			{
				this.m_pSmissionButton = componentsInChildren[i].gameObject;
				this.SetSMissionRefresh();
			}
		}
		// Opens the mission popup on its own only when no tutorial is visible and the static
		// SMissionUI.m_bMainShow flag is set; the flag is cleared afterwards so later Create calls
		// do not open it again.
		if (!TutorialManager.IsVisible() && this.m_pSmissionButton != null && SMissionUI.m_bMainShow)
		{
			SMissionUI smissionUI = UIManager.Instance().GetUI("SMissionUI") as SMissionUI;
			if (smissionUI == null)
			{
				UIBase.SetView("AchievementSelUI", false);
				UIManager.Instance().AddUI("SMissionUI", new UICallback(this.UICallback_SMission), 0);
			}
			SMissionUI.m_bMainShow = false;
		}
		// The continue state is reset only when no ContinueUI is currently shown.
		if (UIManager.Instance().GetUI("ContinueUI") == null)
		{
			ContinueManager.getInstance().Reset();
		}
	}

	public GameObject GetSMissionButton()
	{
		return this.m_pSmissionButton;
	}

	/// <summary>
	/// Does nothing until Create has found a button named "SmissionButton".
	/// </summary>
	public void SetSMissionRefresh()
	{
		if (this.m_pSmissionButton != null)
		{
			this.m_pBase.SetNewIcon(this.m_pSmissionButton, "NewImg", SMissionUI.IsNew(this.m_pBase, null));
		}
	}

	/// <summary>
	/// Adds a reward to the packed m_iRewardID list, or adds to its count if the ID is already
	/// there. The scan stops at the first zero ID, since filled entries sit contiguously from index
	/// 0. If all REWARD_MAX (9) entries are used and none match, num stays -1 and the item is
	/// dropped. Example: IDs [501, 0, ...] with ItemTID 501 and iCount 3 adds 3 to entry 0. With
	/// ItemTID 777, the new ID goes into entry 1.
	/// </summary>
	public void ExtractRewordInfo(int ItemTID, int iCount = 0)
	{
		int num = -1;
		for (int i = 0; i < this.m_iRewardID.Length; i++)
		{
			if (this.m_iRewardID[i] == 0)
			{
				num = i;
				break;
			}
			if (this.m_iRewardID[i] == ItemTID)
			{
				this.m_iRewardCount[i] += iCount;
				return;
			}
		}
		if (num < 0 || num >= ModeStart.REWARD_MAX)
		{
			return;
		}
		// The type code comes from the first data table that knows the ID, checked in this order:
		// upgrade requirement 4, equipment 3, character 1, etc item 2. An ID found in none of them
		// is not recorded.
		if (DataManager.Instance().GetItemUpgradeRequirementData(ItemTID) != null)
		{
			this.m_iRewardType[num] = 4;
		}
		else if (DataManager.Instance().GetItemEquipData(ItemTID) != null)
		{
			this.m_iRewardType[num] = 3;
		}
		else if (DataManager.Instance().GetCharacterData(ItemTID) != null)
		{
			this.m_iRewardType[num] = 1;
		}
		else
		{
			if (DataManager.Instance().GetItemEtcData(ItemTID) == null)
			{
				return;
			}
			this.m_iRewardType[num] = 2;
		}
		this.m_iRewardID[num] = ItemTID;
		this.m_iRewardCount[num] += iCount;
	}

	/// <summary>
	/// Copies m_SpawnList into the packed m_iSpawn* arrays and stops after SPAWNUNIT_MAX (8)
	/// entries. When bSameCheck is true, an entry is skipped if an earlier kept entry has the same
	/// TID, display ID and boss flag. Two identical boss rows therefore show once. A row that
	/// differs only in level still counts as a duplicate and is skipped.
	/// </summary>
	public void ExtractSpawnList(bool bSameCheck)
	{
		if (this.m_SpawnList == null)
		{
			return;
		}
		int num = 0;
		for (int i = 0; i < this.m_SpawnList.Count; i++)
		{
			if (bSameCheck)
			{
				bool flag = false;
				for (int j = 0; j < num; j++)
				{
					if (this.m_iSpawnUnits[j] == this.m_SpawnList[i].m_ItemTID && this.m_iSpawnDisplayID[j] == this.m_SpawnList[i].m_ItemDisplayID && this.m_iSpawnBoss[j] == this.m_SpawnList[i].m_Boss)
					{
						flag = true;
						break;
					}
				}
				if (flag)
				{
					continue;
				}
			}
			this.m_iSpawnUnits[num] = this.m_SpawnList[i].m_ItemTID;
			this.m_iSpawnDisplayID[num] = this.m_SpawnList[i].m_ItemDisplayID;
			this.m_iSpawnGrade[num] = this.m_SpawnList[i].m_ItemGrade;
			this.m_iSpawnRare[num] = this.m_SpawnList[i].m_ItemRare;
			this.m_iSpawnLevel[num] = this.m_SpawnList[i].m_ItemLevel;
			this.m_iSpawnBoss[num] = this.m_SpawnList[i].m_Boss;
			// Only conquest fills HP and SP, read from the network conquest data at the spawn
			// row's m_Index; every other mode leaves these at the zeros set by SetSlotType.
			if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_Conquest)
			{
				this.m_iSpawnHP[num] = JCNetworkManager.Instance.m_ConquestData.m_ConquestEnemyHP[this.m_SpawnList[i].m_Index];
				this.m_iSpawnSP[num] = JCNetworkManager.Instance.m_ConquestData.m_ConquestEnemySP[this.m_SpawnList[i].m_Index];
			}
			num++;
			if (num == ModeStart.SPAWNUNIT_MAX)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Reads the five arena defense slots and skips empty ones (TID 0), so the units shown are
	/// packed to the front. Display ID is fixed to 1 and the boss flag to 0 for every arena unit.
	/// </summary>
	public void ExtractArenaSpawnList(bool bRevengeMode)
	{
		int num = 0;
		for (int i = 0; i < 5; i++)
		{
			if (JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser.m_DefenseSlot[i].m_TID != 0)
			{
				this.m_iSpawnUnits[num] = JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser.m_DefenseSlot[i].m_TID;
				this.m_iSpawnDisplayID[num] = 1;
				this.m_iSpawnGrade[num] = JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser.m_DefenseSlot[i].m_Grade;
				this.m_iSpawnRare[num] = JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser.m_DefenseSlot[i].m_Rare;
				this.m_iSpawnLevel[num] = JCNetworkManager.Instance.m_pArenaInfo.m_BattleUser.m_DefenseSlot[i].m_Level;
				this.m_iSpawnBoss[num] = 0;
				num++;
				if (num == ModeStart.SPAWNUNIT_MAX)
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Shows the current league's banned characters through the enemy arrays, at most three. Grade,
	/// rarity and level are zeroed so only the character's identity is displayed.
	/// </summary>
	public void ExtractWorldArenaBanList()
	{
		if (JCNetworkManager.Instance.m_pWorldArenaInfo.m_NowLeagueBanCharacterInfo == null)
		{
			return;
		}
		int num = 0;
		for (int i = 0; i < JCNetworkManager.Instance.m_pWorldArenaInfo.m_NowLeagueBanCharacterInfo.Length; i++)
		{
			this.m_iSpawnUnits[num] = JCNetworkManager.Instance.m_pWorldArenaInfo.m_NowLeagueBanCharacterInfo[i].m_CharacterTID;
			this.m_iSpawnDisplayID[num] = 1;
			this.m_iSpawnGrade[num] = 0;
			this.m_iSpawnRare[num] = 0;
			this.m_iSpawnLevel[num] = 0;
			this.m_iSpawnBoss[num] = 0;
			num++;
			if (num >= 3)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Re-runs the setup for the mode already chosen, which reloads all data and repaints.
	/// </summary>
	public void SetSlotType()
	{
		this.SetSlotType(this.m_eSlotType, false);
	}

	/// <summary>
	/// Main entry for switching modes. It clears every reward and spawn entry first, because the
	/// Extract methods append after the last used entry and would otherwise keep the previous
	/// mode's data. After the switch it snapshots the party into m_pSlots and m_TempSlotListInfo,
	/// then repaints through Refresh.
	/// </summary>
	public void SetSlotType(EPlaySlotType eType, bool bOption = false)
	{
		this.m_eSlotType = eType;
		this.m_iSlotCount = JCNetworkManager.Instance.GetSlotCount(this.m_eSlotType);
		JCNetworkManager instance = JCNetworkManager.Instance;
		for (int i = 0; i < ModeStart.REWARD_MAX; i++)
		{
			this.m_iRewardID[i] = 0;
			this.m_iRewardType[i] = 0;
			this.m_iRewardCount[i] = 0;
		}
		for (int j = 0; j < ModeStart.SPAWNUNIT_MAX; j++)
		{
			this.m_iSpawnUnits[j] = 0;
			this.m_iSpawnBoss[j] = 0;
			this.m_iSpawnGrade[j] = 0;
			this.m_iSpawnRare[j] = 0;
			this.m_iSpawnLevel[j] = 0;
			this.m_iSpawnDisplayID[j] = 0;
			this.m_iSpawnHP[j] = 0;
			this.m_iSpawnSP[j] = 0;
		}
		switch (eType)
		{
		case EPlaySlotType.EPlaySlotType_Conquest:
		{
			int conquestTID = instance.m_ConquestData.m_ConquestTID;
			ConquestInfo conquestInfo = DataManager.Instance().GetConquestInfo(conquestTID);
			if (conquestInfo != null)
			{
				this.m_Index = 0;
				this.m_StageMapName = conquestInfo.ConquestMapName;
				this.m_StageStory = conquestInfo.ConquestStory;
				this.m_StageThumbnail = conquestInfo.ConquestThumbnail;
				this.m_SpawnList = conquestInfo.m_SpawnList;
				this.m_RecommendPower = conquestInfo.m_RecommendPower;
				string gameText = DataManager.Instance().GetGameText("STower_UI_Floor");
				this.m_StageName = ((!(gameText != null)) ? conquestTID.ToString() : string.Format(gameText, conquestTID.ToString()));
				this.ExtractSpawnList(false);
				for (int k = 0; k < conquestInfo.m_RewardList.Count; k++)
				{
					this.ExtractRewordInfo(conquestInfo.m_RewardList[k].m_ItemTID, conquestInfo.m_RewardList[k].m_MinCount);
				}
			}
			break;
		}
		case EPlaySlotType.EPlaySlotType_ConquestRaid:
		{
			// Raid conquest is stored as plain Conquest, so every later check on m_eSlotType, such
			// as HP-based removal and the friend slot, treats it as conquest.
			this.m_eSlotType = EPlaySlotType.EPlaySlotType_Conquest;
			ConquestRaidInfo conquestRaidInfo = DataManager.Instance().GetConquestRaidInfo(1);
			if (conquestRaidInfo != null)
			{
				this.m_Index = 0;
				this.m_StageName = conquestRaidInfo.m_RaidName;
				this.m_StageMapName = conquestRaidInfo.m_RaidDesc;
				// UnityEngine.Random.Range with int bounds excludes the upper bound, so the story
				// key ends in 1, 2 or 3.
				int num = UnityEngine.Random.Range(1, 4);
				this.m_StageStory = DataManager.Instance().GetGameText("Beholder_StoryContent" + num);
				this.m_StageThumbnail = conquestRaidInfo.m_RaidThumbnail;
				this.m_SpawnList = conquestRaidInfo.m_SpawnList;
				// Only the raid's basic reward is listed, with count 0.
				this.ExtractRewordInfo(conquestRaidInfo.m_RaidBasicReward, 0);
			}
			break;
		}
		case EPlaySlotType.EPlaySlotType_Dungeon1:
		case EPlaySlotType.EPlaySlotType_Dungeon2:
		case EPlaySlotType.EPlaySlotType_Dungeon3:
		{
			// Normal and daily dungeons use the same steps but look up different tables. The group
			// entry supplies the name and story, and if that entry is missing these keep whatever
			// they held before.
			DungeonInfo dungeonInfo = DataManager.Instance().GetDungeonInfo(instance.GetSelStage());
			if (dungeonInfo != null)
			{
				DungeonGroupInfo dungeonGroupInfo = DataManager.Instance().GetDungeonGroupInfo(dungeonInfo.m_Group);
				if (dungeonGroupInfo != null)
				{
					this.m_StageName = dungeonGroupInfo.m_Name;
					this.m_StageStory = dungeonGroupInfo.m_Desc;
				}
				this.m_SpawnList = dungeonInfo.m_SpawnList;
				this.ExtractSpawnList(true);
				foreach (DROP_PROBABILITY_DATA current in dungeonInfo.m_DropList)
				{
					this.ExtractRewordInfo(current.m_ItemTID, 0);
				}
				this.m_RecommendPower = dungeonInfo.m_RecommendPower;
			}
			break;
		}
		case EPlaySlotType.EPlaySlotType_DailyDungeon1:
		case EPlaySlotType.EPlaySlotType_DailyDungeon2:
		case EPlaySlotType.EPlaySlotType_DailyDungeon3:
		case EPlaySlotType.EPlaySlotType_DailyDungeon4:
		case EPlaySlotType.EPlaySlotType_DailyDungeon5:
		{
			DungeonInfo dungeonInfo2 = DataManager.Instance().GetDailyDungeonInfo(instance.GetSelStage());
			if (dungeonInfo2 != null)
			{
				DungeonGroupInfo dailyDungeonGroupInfo = DataManager.Instance().GetDailyDungeonGroupInfo(dungeonInfo2.m_Group);
				if (dailyDungeonGroupInfo != null)
				{
					this.m_StageName = dailyDungeonGroupInfo.m_Name;
					this.m_StageStory = dailyDungeonGroupInfo.m_Desc;
				}
				this.m_SpawnList = dungeonInfo2.m_SpawnList;
				this.ExtractSpawnList(true);
				foreach (DROP_PROBABILITY_DATA current2 in dungeonInfo2.m_DropList)
				{
					this.ExtractRewordInfo(current2.m_ItemTID, 0);
				}
				this.m_RecommendPower = dungeonInfo2.m_RecommendPower;
			}
			break;
		}
		// bOption is passed on to the arena list extraction.
		case EPlaySlotType.EPlaySlotType_Arena:
			this.m_StageName = DataManager.Instance().GetGameText("Arena");
			this.ExtractArenaSpawnList(bOption);
			break;
		case EPlaySlotType.EPlaySlotType_WorldArena:
			this.m_StageName = DataManager.Instance().GetGameText("Warofhonor_readytobattle");
			this.ExtractWorldArenaBanList();
			break;
		// These modes set no stage data here; the slot snapshot and Refresh below still run.
		case EPlaySlotType.EPlaySlotType_Raid1:
		case EPlaySlotType.EPlaySlotType_Raid2:
		case EPlaySlotType.EPlaySlotType_Raid3:
			break;
		case EPlaySlotType.EPlaySlotType_Explore1:
		case EPlaySlotType.EPlaySlotType_Explore2:
		case EPlaySlotType.EPlaySlotType_Explore3:
		case EPlaySlotType.EPlaySlotType_Explore4:
		case EPlaySlotType.EPlaySlotType_Explore5:
			break;
		case EPlaySlotType.EPlaySlotType_GuildWar1:
		case EPlaySlotType.EPlaySlotType_GuildWar2:
			break;
		case EPlaySlotType.EPlaySlotType_GuildMazeHelper:
			break;
		case EPlaySlotType.EPlaySlotType_GuildMaze:
		{
			// Guild maze rewards come with real counts from the lobby info, unlike the stage drop
			// lists, which are added with count 0.
			for (int l = 0; l < JCNetworkManager.Instance.m_GuildMazeLobbyInfo.GetRewardCount(); l++)
			{
				this.ExtractRewordInfo(JCNetworkManager.Instance.m_GuildMazeLobbyInfo.GetRewardItemID(l), JCNetworkManager.Instance.m_GuildMazeLobbyInfo.GetRewardItemCount(l));
			}
			this.m_StageStory = DataManager.Instance().GetGameText(DataManager.Instance().GetGuildMazeStageItem().GetStageStory());
			break;
		}
		default:
		{
			StageInfo stageInfo = null;
			// The stage table is chosen by the selected play type; for any other play type
			// stageInfo stays null and no stage data is loaded.
			if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.EventStage)
			{
				stageInfo = DataManager.Instance().GetEventStageInfo(JCNetworkManager.Instance.GetSelStage());
			}
			else if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
			{
				stageInfo = DataManager.Instance().GetMineStageInfo(JCNetworkManager.Instance.GetSelStage());
			}
			else if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.NormalStage)
			{
				stageInfo = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
			}
			if (stageInfo != null)
			{
				this.m_iPayAmount = stageInfo.m_Energy;
				this.m_Index = stageInfo.m_Index;
				this.m_StageName = stageInfo.m_StageName;
				this.m_StageMapName = stageInfo.m_StageMapName;
				this.m_StageStory = stageInfo.m_StageStory;
				this.m_StageThumbnail = stageInfo.m_StageThumbnail;
				this.m_SpawnList = stageInfo.m_SpawnList;
				this.m_RecommendPower = stageInfo.m_RecommendPower;
				this.ExtractSpawnList(true);
				// An item chosen earlier for replay is added first, so it takes reward entry 0 and
				// appears in RewardIcon1, where Refresh highlights it.
				if (UIManager.Instance().m_pReplayInfo.iSelItem >= 0)
				{
					foreach (DROP_PROBABILITY_DATA current3 in stageInfo.m_DropList)
					{
						if (UIManager.Instance().m_pReplayInfo.iSelItem == current3.m_ItemTID)
						{
							this.ExtractRewordInfo(current3.m_ItemTID, 0);
							break;
						}
					}
				}
				foreach (DROP_PROBABILITY_DATA current4 in stageInfo.m_DropList)
				{
					// Skips the replay-selected item so it is not added a second time after being
					// placed first.
					if (UIManager.Instance().m_pReplayInfo.iSelItem < 0 || UIManager.Instance().m_pReplayInfo.iSelItem != current4.m_ItemTID)
					{
						this.ExtractRewordInfo(current4.m_ItemTID, 0);
					}
				}
			}
			break;
		}
		}
		// The snapshot taken here feeds the move animation in SortUnit and the GuildMazeHelper
		// checks in RemoveUnit and SendChangeSlot.
		this.m_pSlots = new JCItemCharacter[this.m_iSlotCount];
		this.m_TempSlotListInfo.Clear();
		for (int m = 0; m < this.m_iSlotCount; m++)
		{
			this.m_pSlots[m] = JCNetworkManager.Instance.FindSlotCharacter(this.m_eSlotType, m);
			if (this.m_pSlots[m] != null)
			{
				this.m_TempSlotListInfo.Add(this.m_pSlots[m].m_TID);
			}
		}
		this.Refresh();
	}

	/// <summary>
	/// Lays out the ban icons by how many bans exist. One ban goes in the middle icon,
	/// "BanHeroIcon2". Two bans go in icons 1 and 3, and every other matched ban icon is blanked.
	/// Any other count maps icon k to ban entry k-1.
	/// </summary>
	public void WorldArenaBanSlot(UIButton[] pBtns)
	{
		int num = 0;
		// Counts the nonzero unit IDs across the whole array; the extraction code fills them from
		// index 0.
		for (int i = 0; i < this.m_iSpawnUnits.Length; i++)
		{
			if (this.m_iSpawnUnits[i] > 0)
			{
				num++;
			}
		}
		for (int j = 0; j < pBtns.Length; j++)
		{
			switch (num)
			{
			case 1:
				for (int k = 0; k < ModeStart.SPAWNUNIT_MAX; k++)
				{
					if (pBtns[j].name == "BanHeroIcon" + (k + 1))
					{
						if (pBtns[j].name == "BanHeroIcon2")
						{
							this.m_pEnemyButton[k] = pBtns[j];
							this.m_pBase.SetEnemySlot(this.m_eSlotType, pBtns[j].gameObject, this.m_iSpawnUnits[0], this.m_iSpawnBoss[0], this.m_iSpawnDisplayID[0], this.m_iSpawnRare[0], this.m_iSpawnGrade[0], this.m_iSpawnLevel[0], this.m_iSpawnHP[0], this.m_iSpawnSP[0]);
						}
						else
						{
							this.m_pBase.SetEnemySlot(this.m_eSlotType, pBtns[j].gameObject, 0, 0, 0, 0, 0, 0, 0, 0);
						}
					}
				}
				break;
			case 2:
				for (int l = 0; l < ModeStart.SPAWNUNIT_MAX; l++)
				{
					if (pBtns[j].name == "BanHeroIcon" + (l + 1))
					{
						if (pBtns[j].name == "BanHeroIcon1")
						{
							this.m_pEnemyButton[l] = pBtns[j];
							this.m_pBase.SetEnemySlot(this.m_eSlotType, pBtns[j].gameObject, this.m_iSpawnUnits[0], this.m_iSpawnBoss[0], this.m_iSpawnDisplayID[0], this.m_iSpawnRare[0], this.m_iSpawnGrade[0], this.m_iSpawnLevel[0], this.m_iSpawnHP[0], this.m_iSpawnSP[0]);
						}
						else if (pBtns[j].name == "BanHeroIcon3")
						{
							this.m_pEnemyButton[l] = pBtns[j];
							this.m_pBase.SetEnemySlot(this.m_eSlotType, pBtns[j].gameObject, this.m_iSpawnUnits[1], this.m_iSpawnBoss[1], this.m_iSpawnDisplayID[1], this.m_iSpawnRare[1], this.m_iSpawnGrade[1], this.m_iSpawnLevel[1], this.m_iSpawnHP[1], this.m_iSpawnSP[1]);
						}
						else
						{
							this.m_pBase.SetEnemySlot(this.m_eSlotType, pBtns[j].gameObject, 0, 0, 0, 0, 0, 0, 0, 0);
						}
					}
				}
				break;
			default:
				for (int m = 0; m < ModeStart.SPAWNUNIT_MAX; m++)
				{
					if (pBtns[j].name == "BanHeroIcon" + (m + 1))
					{
						this.m_pEnemyButton[m] = pBtns[j];
						this.m_pBase.SetEnemySlot(this.m_eSlotType, pBtns[j].gameObject, this.m_iSpawnUnits[m], this.m_iSpawnBoss[m], this.m_iSpawnDisplayID[m], this.m_iSpawnRare[m], this.m_iSpawnGrade[m], this.m_iSpawnLevel[m], this.m_iSpawnHP[m], this.m_iSpawnSP[m]);
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Re-finds and repaints every named widget. In guild war modes the buttons and number sprites
	/// come from GuildFormationUI's party 1 or party 2 object, not from m_pParent. If that UI is
	/// not open, the method returns before painting anything.
	/// </summary>
	public void Refresh()
	{
		UIButton[] array = null;
		if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_GuildWar1)
		{
			GuildFormationUI guildFormationUI = (GuildFormationUI)UIManager.Instance().GetUI("GuildFormationUI");
			if (guildFormationUI != null)
			{
				array = guildFormationUI.m_pObjectParty1.GetComponentsInChildren<UIButton>(true);
			}
		}
		else if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_GuildWar2)
		{
			GuildFormationUI guildFormationUI2 = (GuildFormationUI)UIManager.Instance().GetUI("GuildFormationUI");
			if (guildFormationUI2 != null)
			{
				array = guildFormationUI2.m_pObjectParty2.GetComponentsInChildren<UIButton>(true);
			}
		}
		else
		{
			array = this.m_pParent.GetComponentsInChildren<UIButton>(true);
		}
		if (array == null)
		{
			return;
		}
		if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_WorldArena)
		{
			this.WorldArenaBanSlot(array);
		}
		for (int i = 0; i < array.Length; i++)
		{
			for (int j = 0; j < this.m_iSlotCount; j++)
			{
				// Slot buttons are matched 1-based by name, so "HeroIcon1" goes into
				// m_pSlotButton[0]. Only names up to the current slot count are bound.
				if (array[i].name == "HeroIcon" + (j + 1))
				{
					this.m_pSlotButton[j] = array[i];
					break;
				}
			}
			for (int k = 0; k < ModeStart.SPAWNUNIT_MAX; k++)
			{
				if (array[i].name == "EnemyIcon" + (k + 1))
				{
					this.m_pEnemyButton[k] = array[i];
					this.m_pBase.SetEnemySlot(this.m_eSlotType, array[i].gameObject, this.m_iSpawnUnits[k], this.m_iSpawnBoss[k], this.m_iSpawnDisplayID[k], this.m_iSpawnRare[k], this.m_iSpawnGrade[k], this.m_iSpawnLevel[k], this.m_iSpawnHP[k], this.m_iSpawnSP[k]);
					break;
				}
			}
			for (int l = 0; l < ModeStart.REWARD_MAX; l++)
			{
				if (array[i].name == "RewardIcon" + (l + 1))
				{
					UISprite[] componentsInChildren = array[i].gameObject.GetComponentsInChildren<UISprite>(true);
					for (int m = 0; m < componentsInChildren.Length; m++)
					{
						if (componentsInChildren[m].name == "SelectSprite")
						{
							// The selection sprite is shown only on the reward whose ID equals the
							// replay-selected item.
							if (UIManager.Instance().m_pReplayInfo.iSelItem == this.m_iRewardID[l])
							{
								componentsInChildren[m].gameObject.SetActive(true);
							}
							else
							{
								componentsInChildren[m].gameObject.SetActive(false);
							}
						}
					}
					this.m_pBase.SetIconUI(this.m_iRewardID[l], array[i].gameObject, 0, 0, 0, this.m_iRewardCount[l], 1, null, 1f, false);
					this.m_pBase.SetIconTip(this.m_iRewardID[l], array[i].gameObject, 0, 0.5f);
					break;
				}
			}
		}
		UISprite[] array2 = null;
		if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_GuildWar1)
		{
			GuildFormationUI guildFormationUI3 = (GuildFormationUI)UIManager.Instance().GetUI("GuildFormationUI");
			if (guildFormationUI3 != null)
			{
				array2 = guildFormationUI3.m_pObjectParty1.GetComponentsInChildren<UISprite>(true);
			}
		}
		else if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_GuildWar2)
		{
			GuildFormationUI guildFormationUI4 = (GuildFormationUI)UIManager.Instance().GetUI("GuildFormationUI");
			if (guildFormationUI4 != null)
			{
				array2 = guildFormationUI4.m_pObjectParty2.GetComponentsInChildren<UISprite>(true);
			}
		}
		else
		{
			array2 = this.m_pParent.gameObject.GetComponentsInChildren<UISprite>(true);
		}
		if (array2 == null)
		{
			return;
		}
		// Binds six digit sprites each for current power ("Number1".."Number6") and recommended
		// power ("RPNumber1".."RPNumber6"), which SetPowerLabel later fills.
		for (int n = 0; n < array2.Length; n++)
		{
			if (array2[n].name == "Number1")
			{
				this.m_pPowerNumberSprites[0] = array2[n];
			}
			else if (array2[n].name == "Number2")
			{
				this.m_pPowerNumberSprites[1] = array2[n];
			}
			else if (array2[n].name == "Number3")
			{
				this.m_pPowerNumberSprites[2] = array2[n];
			}
			else if (array2[n].name == "Number4")
			{
				this.m_pPowerNumberSprites[3] = array2[n];
			}
			else if (array2[n].name == "Number5")
			{
				this.m_pPowerNumberSprites[4] = array2[n];
			}
			else if (array2[n].name == "Number6")
			{
				this.m_pPowerNumberSprites[5] = array2[n];
			}
			else if (array2[n].name == "RPNumber1")
			{
				this.m_pRecommendPowerNumberSprites[0] = array2[n];
			}
			else if (array2[n].name == "RPNumber2")
			{
				this.m_pRecommendPowerNumberSprites[1] = array2[n];
			}
			else if (array2[n].name == "RPNumber3")
			{
				this.m_pRecommendPowerNumberSprites[2] = array2[n];
			}
			else if (array2[n].name == "RPNumber4")
			{
				this.m_pRecommendPowerNumberSprites[3] = array2[n];
			}
			else if (array2[n].name == "RPNumber5")
			{
				this.m_pRecommendPowerNumberSprites[4] = array2[n];
			}
			else if (array2[n].name == "RPNumber6")
			{
				this.m_pRecommendPowerNumberSprites[5] = array2[n];
			}
		}
		UILabel[] componentsInChildren2 = this.m_pParent.GetComponentsInChildren<UILabel>(true);
		for (int num = 0; num < componentsInChildren2.Length; num++)
		{
			if (componentsInChildren2[num].name == "NameLabel")
			{
				this.m_pMapNameLabel = componentsInChildren2[num];
				if (DataManager.Instance().IsGuildWarType(this.m_eSlotType))
				{
					this.m_pMapNameLabel.text = DataManager.Instance().GetGameText("guild_warparty");
				}
				else if (DataManager.Instance().IsDailyDungeonType(this.m_eSlotType))
				{
					// The key number is the slot type's offset from DailyDungeon1 plus one, so
					// DailyDungeon1 reads "Weekly_Dungeon_SELECT1".
					string text = string.Format("Weekly_Dungeon_SELECT{0}", 1 + (int)(this.m_eSlotType - EPlaySlotType.EPlaySlotType_DailyDungeon1));
					this.m_pMapNameLabel.text = DataManager.Instance().GetGameText(text);
				}
				else if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_GuildMaze)
				{
					this.m_pMapNameLabel.text = string.Format(DataManager.Instance().GetGameText(DataManager.Instance().GetGuildMazeStageItem().GetStageName()), GuildMazeStartUI.GetFloorIndex());
				}
				else
				{
					this.m_pMapNameLabel.text = this.m_StageName;
				}
			}
			else if (componentsInChildren2[num].name == "DescriptionLabel")
			{
				this.m_pStageDescriptonLabel = componentsInChildren2[num];
				this.m_pStageDescriptonLabel.text = this.m_StageStory;
			}
			else if (componentsInChildren2[num].name == "RewardLabel" && componentsInChildren2[num].transform.parent.name == "RewardPanel")
			{
				if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_GuildMaze)
				{
					componentsInChildren2[num].text = DataManager.Instance().GetGameText("Maze_ClearRewardInfo");
				}
				else
				{
					// Counts the reward entries actually filled, for example 3 when three drop IDs
					// were accepted by ExtractRewordInfo.
					int num2 = 0;
					for (int num3 = 0; num3 < this.m_iRewardID.Length; num3++)
					{
						if (this.m_iRewardID[num3] != 0)
						{
							num2++;
						}
					}
					string gameText = DataManager.Instance().GetGameText("Getinfo_Number");
					if (gameText != null)
					{
						componentsInChildren2[num].text = string.Format(gameText, num2);
					}
				}
			}
			else if (componentsInChildren2[num].name == "DescriptionLabel")
			{
				this.m_pStageDescriptonLabel = componentsInChildren2[num];
				this.m_pStageDescriptonLabel.text = this.m_StageStory;
			}
		}
		LoadingScene loadingScene = (LoadingScene)SceneManager.Instance().GetScene(SceneType.EScene_Loading);
		if (loadingScene != null)
		{
			loadingScene.SetMapString(this.m_StageMapName);
		}
		// Conquest units with no HP left are removed on every refresh. A slot request is sent only
		// if something was removed, and it passes no callback.
		if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_Conquest || this.m_eSlotType == EPlaySlotType.EPlaySlotType_ConquestRaid)
		{
			if (this.AutoRemoveUnit(this.m_eSlotType))
			{
				JCNetworkManager.Instance.SendConquestSlotReq(null);
			}
		}
		if (DataManager.Instance().IsExploreType(this.m_eSlotType))
		{
			this.AutoExploreSort();
		}
		// Slot images and power are redrawn last, after any removal or explore sort above has
		// changed the party.
		this.RefreshUnitSlotImg();
		this.CalcUnitPower();
	}

	/// <summary>
	/// Runs once FriendSelUI has been created. It gives that UI the sixth slot button (HeroIcon6)
	/// as the friend slot and a reference back to this object. If an explore or raid start screen
	/// is open, the current friend is re-selected at once.
	/// </summary>
	public void Callback_FriendSelUI(UIBase pUi, int nSel)
	{
		FriendSelUI friendSelUI = pUi as FriendSelUI;
		friendSelUI.SetFriendSlot(this.m_pSlotButton[5]);
		friendSelUI.SetModeStart(this);
		ExploreStartUI exploreStartUI = (ExploreStartUI)UIManager.Instance().GetUI("ExploreStartUI");
		if (exploreStartUI != null)
		{
			friendSelUI.ClickTogether(null, this.m_pSelectFriend);
		}
		NewconquestRaidStartUI newconquestRaidStartUI = (NewconquestRaidStartUI)UIManager.Instance().GetUI("ConquestRaidStartUI");
		if (newconquestRaidStartUI != null)
		{
			friendSelUI.ClickTogether(null, this.m_pSelectFriend);
		}
	}

	/// <summary>
	/// Opening the friend picker takes two steps: the user list is requested first, and the picker
	/// opens only when that request returns error 0.
	/// </summary>
	public void OnClickFriend()
	{
		JCNetworkManager.Instance.SendUserListReq(new JCCallbackFunc(this.OnRecommendFriend));
	}

	public void OnRecommendFriend(short sError)
	{
		if (sError != 0)
		{
			return;
		}
		this.OpenFriendUI();
	}

	public void OpenFriendUI()
	{
		UIManager.Instance().AddUI("FriendSelUI", new UICallback(this.Callback_FriendSelUI), 0);
	}

	/// <summary>
	/// Ignored while a tip is shown. Clicking a filled party slot opens the formation editor if it
	/// is closed. When the editor is open, the click removes the unit in that slot instead. In
	/// explore and conquest modes HeroIcon6 is the friend slot and starts the friend request.
	/// </summary>
	public void OnClick(GameObject gs)
	{
		if (this.m_pBase.IsTip())
		{
			return;
		}
		int num = 0;
		for (num = 0; num < this.m_iSlotCount; num++)
		{
			if (!(this.m_pSlotButton[num] == null))
			{
				if (this.m_pSlotButton[num].gameObject == gs)
				{
					FormationUI formationUI = UIManager.Instance().GetUI("FormationUI") as FormationUI;
					if (DataManager.Instance().IsExploreType(this.m_eSlotType) || this.m_eSlotType == EPlaySlotType.EPlaySlotType_Conquest)
					{
						if (gs.name == "HeroIcon6")
						{
							this.OnClickFriend();
							break;
						}
					}
					if (formationUI == null)
					{
						this.OpenFormationUI();
						this.RefreshSlot(num);
						break;
					}
					this.RemoveUnit(num, true);
					formationUI.Refresh(false, false);
					break;
				}
			}
		}
		// These name checks run after the slot loop, whether or not a slot button matched.
		if (gs.name == "PartyEditButton")
		{
			this.OpenFormationUI();
		}
		else if (gs.name == "SmissionButton")
		{
			UIBase.SetView("AchievementSelUI", false);
			UIManager.Instance().AddUI("SMissionUI", new UICallback(this.UICallback_SMission), 0);
		}
	}

	/// <summary>
	/// Hands the mission button to the popup so it can update the button when it closes or changes.
	/// </summary>
	private void UICallback_SMission(UIBase pUi, int iSel)
	{
		SMissionUI x = pUi as SMissionUI;
		if (x == null)
		{
			return;
		}
		if (this.m_pSmissionButton != null)
		{
			x.SetSmissionButton(this.m_pBase, null, this.m_pSmissionButton);
		}
	}

	/// <summary>
	/// Runs once FormationUI is created. Guild war hides the quit button and the bottom collider
	/// before the hero list opens for the current mode.
	/// </summary>
	public void PopupAccest_FormationUI_Callback(UIBase pUI, int iSel)
	{
		if (DataManager.Instance().IsGuildWarType(this.m_eSlotType))
		{
			(pUI as FormationUI).m_pPartyQuitButton.gameObject.SetActive(false);
			(pUI as FormationUI).m_pBoxColliderBottom.gameObject.SetActive(false);
		}
		(pUI as FormationUI).OpenHeroUI(this.m_eSlotType, this);
	}

	/// <summary>
	/// Acts as a toggle: if the editor is already open it is closed through its quit action,
	/// otherwise it is created.
	/// </summary>
	public void OpenFormationUI()
	{
		FormationUI formationUI = UIManager.Instance().GetUI("FormationUI") as FormationUI;
		if (formationUI != null)
		{
			formationUI.ClickPartyQuit();
		}
		else
		{
			UIManager.Instance().AddUI("FormationUI", new UICallback(this.PopupAccest_FormationUI_Callback), 0);
		}
	}

	/// <summary>
	/// Expected to be called every frame by the owner. m_bRefresh defers a repaint to the next
	/// call. The network's character-ack flag triggers CallbackFunc, which clears that flag so it
	/// runs once per ack.
	/// </summary>
	public void Update()
	{
		if (this.m_bRefresh)
		{
			this.Refresh();
			this.m_bRefresh = false;
		}
		if (JCNetworkManager.Instance.m_bCharacterDataAck)
		{
			this.CallbackFunc(0);
		}
	}

	public void RefreshUnitSlotImg()
	{
		for (int i = 0; i < this.m_iSlotCount; i++)
		{
			JCItemCharacter item = JCNetworkManager.Instance.FindSlotCharacter(this.m_eSlotType, i);
			this.RefreshSlot(i);
		}
	}

	public int GetUnitPower()
	{
		return this.m_iPowerPoint;
	}

	/// <summary>
	/// Adds the CalcPower of every slot. Slot index 5 in explore or conquest modes counts the
	/// selected friend's leader instead of a party character.
	/// </summary>
	public void CalcUnitPower()
	{
		this.m_iPowerPoint = 0;
		for (int i = 0; i < this.m_iSlotCount; i++)
		{
			if (DataManager.Instance().IsExploreType(this.m_eSlotType) && i == 5)
			{
				if (this.m_pSelectFriend != null)
				{
					this.m_iPowerPoint += DataManager.Instance().CalcPower(this.m_pSelectFriend.m_LeaderSlot);
				}
			}
			else if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_Conquest && i == 5)
			{
				if (this.m_pSelectFriend != null)
				{
					this.m_iPowerPoint += DataManager.Instance().CalcPower(this.m_pSelectFriend.m_LeaderSlot);
				}
			}
			else
			{
				JCItemCharacter item = JCNetworkManager.Instance.FindSlotCharacter(this.m_eSlotType, i);
				this.m_iPowerPoint += DataManager.Instance().CalcPower(item);
			}
		}
		this.m_pBase.SetPowerLabel(this.m_pPowerNumberSprites, this.m_iPowerPoint, string.Empty);
		// The recommended value turns red when it is at least 110% of the party power. Example:
		// power 1000 gives a threshold of 1100, so a recommended 1100 shows "_Red" and 1099 shows
		// "_Blue".
		if ((float)this.m_RecommendPower >= (float)this.m_iPowerPoint * 110f / 100f)
		{
			this.m_pBase.SetPowerLabel(this.m_pRecommendPowerNumberSprites, this.m_RecommendPower, "_Red");
		}
		else
		{
			this.m_pBase.SetPowerLabel(this.m_pRecommendPowerNumberSprites, this.m_RecommendPower, "_Blue");
		}
	}

	/// <summary>
	/// Puts character tid into the first empty usable slot. Explore leaves out its last (friend)
	/// slot and conquest uses only the first five. It returns false when tid is already in the
	/// party, when no usable slot is empty, or when the network has no character data for tid. With
	/// Effect set, it plays a sound and re-sorts the party.
	/// </summary>
	public bool ChangeUnitSlot(int tid, bool Effect = true)
	{
		JCItemCharacter[] array = new JCItemCharacter[this.m_iSlotCount];
		bool flag = false;
		int i = 0;
		int num = this.m_iSlotCount;
		if (DataManager.Instance().IsExploreType(this.m_eSlotType))
		{
			num--;
		}
		else if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_Conquest)
		{
			num = 5;
		}
		for (i = 0; i < num; i++)
		{
			array[i] = JCNetworkManager.Instance.FindSlotCharacter(this.m_eSlotType, i);
			if (array[i] != null)
			{
				if (array[i].m_TID == tid)
				{
					return false;
				}
			}
			else
			{
				flag = true;
			}
		}
		if (!flag)
		{
			return false;
		}
		i = 0;
		while (i < num)
		{
			if (array[i] == null)
			{
				JCItemCharacter itemCData = JCNetworkManager.Instance.GetItemCData(tid);
				if (itemCData == null)
				{
					return false;
				}
				// SetPlaySlot takes a 1-based position; RemoveUnit passes 0 to clear a character
				// from the party.
				JCNetworkManager.Instance.SetPlaySlot(this.m_eSlotType, itemCData, i + 1);
				break;
			}
			else
			{
				i++;
			}
		}
		if (Effect)
		{
			SoundManager.Instance().PlayEffect("AddUnit", false);
			this.SortUnit();
		}
		return true;
	}

	/// <summary>
	/// Reorders the party by sub-job rank and writes the new positions back to the network manager.
	/// It animates icons that changed place, updates the m_pSlots snapshot and recomputes power. It
	/// also marks the party changed until a successful slot request clears the mark.
	/// </summary>
	public void SortUnit()
	{
		JCItemCharacter[] array = new JCItemCharacter[this.m_iSlotCount];
		int[] array2 = new int[this.m_iSlotCount];
		for (int i = 0; i < this.m_iSlotCount; i++)
		{
			CharacterData characterData = null;
			array[i] = JCNetworkManager.Instance.FindSlotCharacter(this.m_eSlotType, i);
			if (array[i] != null)
			{
				characterData = DataManager.Instance().GetCharacterData(array[i].m_TID);
			}
			if (characterData == null)
			{
				array2[i] = 0;
			}
			else
			{
				// Ranks sub-jobs as follows: 1 or 6 get 7, 2 gets 6, 7 gets 5, 4 gets 4, 5 gets 3,
				// 3 gets 2, 8 gets 1. Empty slots and unknown sub-jobs get 0.
				if (characterData.iSubJobType == 1 || characterData.iSubJobType == 6)
				{
					array2[i] = 7;
				}
				if (characterData.iSubJobType == 2)
				{
					array2[i] = 6;
				}
				if (characterData.iSubJobType == 7)
				{
					array2[i] = 5;
				}
				if (characterData.iSubJobType == 4)
				{
					array2[i] = 4;
				}
				if (characterData.iSubJobType == 5)
				{
					array2[i] = 3;
				}
				if (characterData.iSubJobType == 3)
				{
					array2[i] = 2;
				}
				if (characterData.iSubJobType == 8)
				{
					array2[i] = 1;
				}
			}
		}
		// Moves every filled slot ahead of the empty ones, carrying its rank along, so empty slots
		// collect at the end.
		for (int i = 0; i < this.m_iSlotCount; i++)
		{
			for (int j = i + 1; j < this.m_iSlotCount; j++)
			{
				if (array[i] == null && array[j] != null)
				{
					array[i] = array[j];
					array[j] = null;
					array2[i] = array2[j];
					array2[j] = 0;
				}
			}
		}
		// Sorts filled slots by ascending rank, so sub-job 8 comes first and 1 or 6 come last.
		// Example: ranks [7, 1, 4] become [4, 1, 7] when i is 2, then [1, 4, 7] when i is 1.
		for (int i = this.m_iSlotCount - 1; i >= 0; i--)
		{
			for (int j = i - 1; j >= 0; j--)
			{
				if (array[j] != null && array[i] != null && array2[j] > array2[i])
				{
					JCItemCharacter jcitemCharacter = array[j];
					array[j] = array[i];
					array[i] = jcitemCharacter;
					int num = array2[j];
					array2[j] = array2[i];
					array2[i] = num;
				}
			}
		}
		for (int i = 0; i < this.m_iSlotCount; i++)
		{
			if (array[i] != null)
			{
				JCNetworkManager.Instance.SetPlaySlot(this.m_eSlotType, array[i], i + 1);
			}
		}
		FormationUI formationUI = UIManager.Instance().GetUI("FormationUI") as FormationUI;
		if (formationUI != null)
		{
			// Compares the old snapshot with the new order. Each character that moved has its old
			// slot blanked, and its icon flies from the old slot's position to its new place.
			for (int i = 0; i < this.m_iSlotCount; i++)
			{
				if (this.m_pSlots[i] != null)
				{
					if (!(this.m_pSlotButton[i] == null))
					{
						for (int j = 0; j < this.m_iSlotCount; j++)
						{
							if (array[j] != null && array[j].m_TID == this.m_pSlots[i].m_TID && i != j)
							{
								this.InitSlotImg(i);
								formationUI.MoveIcon(array[j], this.m_pSlotButton[i].gameObject.transform.localPosition, true);
								break;
							}
						}
					}
				}
			}
		}
		for (int i = 0; i < this.m_iSlotCount; i++)
		{
			this.m_pSlots[i] = array[i];
		}
		this.CalcUnitPower();
		this.m_bChangeUnit = true;
	}

	/// <summary>
	/// Removes every unit of eType whose conquest HP is 0 or less. i is stepped back after each
	/// removal because RemoveUnit re-sorts, which can move the next unit into the slot just
	/// checked. The party is sorted once more at the end, and the result tells the caller whether
	/// anything was removed.
	/// </summary>
	public bool AutoRemoveUnit(EPlaySlotType eType)
	{
		bool result = false;
		for (int i = 0; i < this.m_iSlotCount; i++)
		{
			JCItemCharacter jcitemCharacter = JCNetworkManager.Instance.FindSlotCharacter(eType, i);
			if (jcitemCharacter != null)
			{
				if (jcitemCharacter.m_ConquestHP <= 0)
				{
					this.RemoveUnit(i, true);
					i--;
					result = true;
				}
			}
		}
		this.SortUnit();
		return result;
	}

	public void AutoExploreSort()
	{
		this.SortUnit();
	}

	/// <summary>
	/// Clears every slot without animation or sorting.
	/// </summary>
	public void RemoveUnit()
	{
		for (int i = 0; i < this.m_iSlotCount; i++)
		{
			this.RemoveUnit(i, false);
		}
	}

	/// <summary>
	/// With Effect set, the icon animates out of its slot, the slot image is cleared, a sound
	/// plays, and the party is re-sorted so the gap closes.
	/// </summary>
	public void RemoveUnit(int iSlot, bool Effect = true)
	{
		if (iSlot > this.m_iSlotCount)
		{
			return;
		}
		JCItemCharacter jcitemCharacter = JCNetworkManager.Instance.FindSlotCharacter(this.m_eSlotType, iSlot);
		if (jcitemCharacter != null)
		{
			// In guild maze helper mode, characters that were in the party when it was last
			// snapshotted cannot be removed; the call returns and leaves the slot unchanged.
			if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_GuildMazeHelper)
			{
				for (int i = 0; i < this.m_TempSlotListInfo.Count; i++)
				{
					if (this.m_TempSlotListInfo[i] == jcitemCharacter.m_TID)
					{
						return;
					}
				}
			}
			if (Effect)
			{
				FormationUI formationUI = UIManager.Instance().GetUI("FormationUI") as FormationUI;
				UIButton slotButton = this.GetSlotButton(iSlot);
				if (formationUI != null && slotButton != null)
				{
					formationUI.MoveIcon(jcitemCharacter, slotButton.gameObject.transform.localPosition, false);
				}
				this.InitSlotImg(iSlot);
				SoundManager.Instance().PlayEffect("RemoveUnit", false);
			}
			JCNetworkManager.Instance.SetPlaySlot(this.m_eSlotType, jcitemCharacter, 0);
			if (Effect)
			{
				this.SortUnit();
			}
		}
	}

	/// <summary>
	/// Sends the party to the server through the request that matches the current mode. When no
	/// callback is given, OnChangeSlot is used, which closes the editor after a successful save.
	/// </summary>
	public void SendChangeSlot(JCCallbackFunc Func = null)
	{
		if (Func == null)
		{
			Func = new JCCallbackFunc(this.OnChangeSlot);
		}
		if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_Stage)
		{
			JCNetworkManager.Instance.SendStageSlotReq(Func);
		}
		else if (DataManager.Instance().IsRaidType(this.m_eSlotType))
		{
			JCNetworkManager.Instance.SendRaidSlotReq(Func, this.m_eSlotType);
		}
		else if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_Conquest)
		{
			JCNetworkManager.Instance.SendConquestSlotReq(Func);
		}
		else if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_ConquestRaid)
		{
			JCNetworkManager.Instance.SendConquestRaidSlotReq(Func);
		}
		else if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_Arena)
		{
			JCNetworkManager.Instance.SendArenaSetDefenceSlotReq(Func);
		}
		else if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_WorldArena)
		{
			JCNetworkManager.Instance.SendWorldArenaSlotReq(Func);
		}
		else if (DataManager.Instance().IsDungeonType(this.m_eSlotType))
		{
			JCNetworkManager.Instance.SendDungeonSlotReq(Func, this.m_eSlotType);
		}
		else if (DataManager.Instance().IsDailyDungeonType(this.m_eSlotType))
		{
			JCNetworkManager.Instance.SendDailyDungeonSlotReq(Func, this.m_eSlotType);
		}
		else if (DataManager.Instance().IsExploreType(this.m_eSlotType))
		{
			JCNetworkManager.Instance.SendExploreSlotReq(Func, this.m_eSlotType);
		}
		else if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_GuildWar1)
		{
			JCNetworkManager.Instance.SendSetGuildWarSlot(Func, 0);
		}
		else if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_GuildWar2)
		{
			JCNetworkManager.Instance.SendSetGuildWarSlot(Func, 1);
		}
		else if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_GuildMazeHelper)
		{
			// Counts the first two helper slots and sends only when that count differs from the
			// snapshot. Example: one helper at snapshot and two now sends the request, while one
			// and one sends nothing.
			int num = 0;
			for (int i = 0; i < 2; i++)
			{
				JCItemCharacter jcitemCharacter = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_GuildMazeHelper, i);
				if (jcitemCharacter != null)
				{
					num++;
				}
			}
			if (this.m_TempSlotListInfo.Count != num)
			{
				JCNetworkManager.Instance.SendSetGuildMazeHelperSlotReq(Func);
			}
		}
		else if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_GuildMaze)
		{
			JCNetworkManager.Instance.SendGuildMazeCharacterSlotReq(Func);
		}
	}

	/// <summary>
	/// A nonzero error keeps m_bChangeUnit set and leaves the editor open.
	/// </summary>
	public void OnChangeSlot(short sError)
	{
		if (sError != 0)
		{
			return;
		}
		this.m_bChangeUnit = false;
		FormationUI formationUI = UIManager.Instance().GetUI("FormationUI") as FormationUI;
		if (formationUI != null)
		{
			formationUI.CloseUI();
		}
	}

	/// <summary>
	/// Returns the zero vector for an index outside 0..POSITION_MAX-1 or when no button has been
	/// bound for that slot.
	/// </summary>
	public Vector3 GetSlotPos(int iSlot)
	{
		Vector3 result = new Vector3(0f, 0f, 0f);
		UIButton slotButton = this.GetSlotButton(iSlot);
		if (iSlot >= 0 && iSlot < ModeStart.POSITION_MAX && slotButton != null)
		{
			return slotButton.gameObject.transform.localPosition;
		}
		return result;
	}

	/// <summary>
	/// The friend slot is drawn by its own screen instead: the last explore slot by ExploreStartUI,
	/// and the last conquest slot by the raid start UI when there are more than five slots. World
	/// arena slots holding a banned character are drawn with the ban flag.
	/// </summary>
	public void RefreshSlot(int iSlot)
	{
		if (iSlot < 0 || iSlot >= this.m_iSlotCount)
		{
			return;
		}
		if (DataManager.Instance().IsExploreType(this.m_eSlotType) && iSlot == JCNetworkManager.Instance.GetSlotCount(this.m_eSlotType) - 1)
		{
			ExploreStartUI exploreStartUI = UIManager.Instance().GetUI("ExploreStartUI") as ExploreStartUI;
			if (exploreStartUI != null)
			{
				exploreStartUI.RefreshFriendSlot();
			}
			return;
		}
		if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_Conquest && this.m_iSlotCount > 5 && iSlot == this.m_iSlotCount - 1)
		{
			NewconquestRaidStartUI newconquestRaidStartUI = UIManager.Instance().GetUI("ConquestRaidStartUI") as NewconquestRaidStartUI;
			if (newconquestRaidStartUI != null)
			{
				newconquestRaidStartUI.RefreshFriendSlot();
			}
			return;
		}
		UIButton slotButton = this.GetSlotButton(iSlot);
		JCItemCharacter jcitemCharacter = JCNetworkManager.Instance.FindSlotCharacter(this.m_eSlotType, iSlot);
		if (slotButton != null)
		{
			bool bBan = false;
			if (this.m_eSlotType == EPlaySlotType.EPlaySlotType_WorldArena && jcitemCharacter != null && JCNetworkManager.Instance.m_pWorldArenaInfo.IsBanCharacter(jcitemCharacter.m_TID))
			{
				bBan = true;
			}
			this.m_pBase.SetUnitSlot(this.m_eSlotType, slotButton.gameObject, jcitemCharacter, bBan);
		}
	}

	/// <summary>
	/// Overwrites m_iSlotCount with the slot count for eSlotType, which changes the count seen by
	/// every later method on this object.
	/// </summary>
	public void RefreshSlotGuildWar(GameObject pObject, EPlaySlotType eSlotType, int iSlot)
	{
		this.m_iSlotCount = JCNetworkManager.Instance.GetSlotCount(eSlotType);
		if (iSlot < 0 || iSlot >= this.m_iSlotCount)
		{
			return;
		}
		JCItemCharacter jcitemCharacter = JCNetworkManager.Instance.FindSlotCharacter(eSlotType, iSlot);
		this.m_pBase.SetUnitSlot(eSlotType, pObject, jcitemCharacter, false);
	}

	/// <summary>
	/// Fills the six power digit sprites of each guild war party with the summed CalcPower of that
	/// party. The same sprite array is reused for party 2, and both sums loop over the current
	/// m_iSlotCount.
	/// </summary>
	public void RefreshSlotGuildPower(GuildFormationUI pUI)
	{
		UISprite[] array = null;
		UISprite[] array2 = new UISprite[6];
		if (pUI != null)
		{
			array = pUI.m_pObjectParty1.GetComponentsInChildren<UISprite>(true);
		}
		if (array == null)
		{
			return;
		}
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i].name == "Number1")
			{
				array2[0] = array[i];
			}
			else if (array[i].name == "Number2")
			{
				array2[1] = array[i];
			}
			else if (array[i].name == "Number3")
			{
				array2[2] = array[i];
			}
			else if (array[i].name == "Number4")
			{
				array2[3] = array[i];
			}
			else if (array[i].name == "Number5")
			{
				array2[4] = array[i];
			}
			else if (array[i].name == "Number6")
			{
				array2[5] = array[i];
			}
		}
		int num = 0;
		for (int j = 0; j < this.m_iSlotCount; j++)
		{
			JCItemCharacter item = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_GuildWar1, j);
			num += DataManager.Instance().CalcPower(item);
		}
		this.m_pBase.SetPowerLabel(array2, num, string.Empty);
		if (pUI != null)
		{
			array = pUI.m_pObjectParty2.GetComponentsInChildren<UISprite>(true);
		}
		for (int k = 0; k < array.Length; k++)
		{
			if (array[k].name == "Number1")
			{
				array2[0] = array[k];
			}
			else if (array[k].name == "Number2")
			{
				array2[1] = array[k];
			}
			else if (array[k].name == "Number3")
			{
				array2[2] = array[k];
			}
			else if (array[k].name == "Number4")
			{
				array2[3] = array[k];
			}
			else if (array[k].name == "Number5")
			{
				array2[4] = array[k];
			}
			else if (array[k].name == "Number6")
			{
				array2[5] = array[k];
			}
		}
		num = 0;
		for (int l = 0; l < this.m_iSlotCount; l++)
		{
			JCItemCharacter item2 = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_GuildWar2, l);
			num += DataManager.Instance().CalcPower(item2);
		}
		this.m_pBase.SetPowerLabel(array2, num, string.Empty);
	}

	/// <summary>
	/// Draws the slot as empty without changing the party data.
	/// </summary>
	public void InitSlotImg(int iSlot)
	{
		if (iSlot < 0 || iSlot >= this.m_iSlotCount)
		{
			return;
		}
		UIButton slotButton = this.GetSlotButton(iSlot);
		if (slotButton != null)
		{
			this.m_pBase.SetUnitSlot(this.m_eSlotType, slotButton.gameObject, null, false);
		}
	}

	/// <summary>
	/// Returns null for a negative index or one past the button array.
	/// </summary>
	public UIButton GetSlotButton(int iSlot)
	{
		if (iSlot < 0)
		{
			return null;
		}
		if (this.m_pSlotButton.Length > iSlot)
		{
			return this.m_pSlotButton[iSlot];
		}
		return null;
	}

	/// <summary>
	/// Usable party size: one less for explore, whose last slot holds the friend, and five for
	/// conquest.
	/// </summary>
	public int GetSlotCount()
	{
		int num = this.m_iSlotCount;
		if (DataManager.Instance().IsExploreType(this.GetSlotType()))
		{
			num--;
		}
		else if (this.GetSlotType() == EPlaySlotType.EPlaySlotType_Conquest)
		{
			num = 5;
		}
		return num;
	}

	public EPlaySlotType GetSlotType()
	{
		return this.m_eSlotType;
	}

	/// <summary>
	/// Handles a character data ack by clearing the flag, taking a new snapshot of the party and
	/// repainting.
	/// </summary>
	public void CallbackFunc(short Error)
	{
		JCNetworkManager.Instance.m_bCharacterDataAck = false;
		this.m_pSlots = new JCItemCharacter[this.m_iSlotCount];
		this.m_TempSlotListInfo.Clear();
		for (int i = 0; i < this.m_iSlotCount; i++)
		{
			this.m_pSlots[i] = JCNetworkManager.Instance.FindSlotCharacter(this.m_eSlotType, i);
			if (this.m_pSlots[i] != null)
			{
				this.m_TempSlotListInfo.Add(this.m_pSlots[i].m_TID);
			}
		}
		this.Refresh();
	}

	protected UILabel m_pMapNameLabel;

	protected UILabel m_pStageDescriptonLabel;

	/// <summary>
	/// Party snapshot taken when slots are loaded and updated by SortUnit; index i holds the
	/// character at position i+1.
	/// </summary>
	protected JCItemCharacter[] m_pSlots;

	/// <summary>
	/// Set from the stage table entry, or to 0 for conquest.
	/// </summary>
	private int m_Index;

	public string m_StageName;

	private string m_StageStory;

	private string m_StageThumbnail;

	private string m_StageMapName;

	private int m_RecommendPower;

	/// <summary>
	/// Set by SortUnit whenever the party order changes and cleared only by OnChangeSlot after a
	/// successful save.
	/// </summary>
	public bool m_bChangeUnit;

	protected GameObject m_pParent;

	protected UIBase m_pBase;

	/// <summary>
	/// Number of party slots for the current mode, read from JCNetworkManager.GetSlotCount.
	/// </summary>
	protected int m_iSlotCount;

	protected UIButton[] m_pSlotButton = new UIButton[ModeStart.POSITION_MAX];

	protected UIButton[] m_pRewardButton = new UIButton[ModeStart.REWARD_MAX];

	protected UIButton[] m_pEnemyButton = new UIButton[ModeStart.SPAWNUNIT_MAX];

	/// <summary>
	/// Sizes of the fixed arrays; every loop over slot buttons, rewards or spawns is bounded by
	/// these.
	/// </summary>
	protected static int POSITION_MAX = 10;

	protected static int REWARD_MAX = 9;

	protected static int SPAWNUNIT_MAX = 8;

	protected UISprite[] m_pPowerNumberSprites = new UISprite[6];

	protected UISprite[] m_pRecommendPowerNumberSprites = new UISprite[6];

	protected int m_iPowerPoint;

	public int m_iPayType;

	/// <summary>
	/// Energy cost taken from the stage table entry.
	/// </summary>
	public int m_iPayAmount;

	/// <summary>
	/// Spawn rows of the current stage; ExtractSpawnList reads from it and returns early when it is
	/// null.
	/// </summary>
	private List<SPAWN_DATA> m_SpawnList = new List<SPAWN_DATA>();

	/// <summary>
	/// Parallel arrays: index k of each describes the enemy shown in "EnemyIcon" k+1. Unused
	/// entries are 0.
	/// </summary>
	private int[] m_iSpawnUnits = new int[ModeStart.SPAWNUNIT_MAX];

	private int[] m_iSpawnBoss = new int[ModeStart.SPAWNUNIT_MAX];

	private int[] m_iSpawnGrade = new int[ModeStart.SPAWNUNIT_MAX];

	private int[] m_iSpawnRare = new int[ModeStart.SPAWNUNIT_MAX];

	private int[] m_iSpawnLevel = new int[ModeStart.SPAWNUNIT_MAX];

	private int[] m_iSpawnDisplayID = new int[ModeStart.SPAWNUNIT_MAX];

	private int[] m_iSpawnHP = new int[ModeStart.SPAWNUNIT_MAX];

	private int[] m_iSpawnSP = new int[ModeStart.SPAWNUNIT_MAX];

	/// <summary>
	/// Parallel reward arrays filled from index 0 by ExtractRewordInfo; an ID of 0 marks the end of
	/// the list.
	/// </summary>
	private int[] m_iRewardID = new int[ModeStart.REWARD_MAX];

	private int[] m_iRewardType = new int[ModeStart.REWARD_MAX];

	private int[] m_iRewardCount = new int[ModeStart.REWARD_MAX];

	/// <summary>
	/// When set, Update repaints on its next call and then clears the flag.
	/// </summary>
	public bool m_bRefresh;

	protected EPlaySlotType m_eSlotType = EPlaySlotType.EPlaySlotType_Stage;

	public JCFriend m_pSelectFriend;

	private GameObject m_pSmissionButton;

	/// <summary>
	/// TIDs in the party at the last snapshot; the guild maze helper uses them to block removals
	/// and to decide whether a save is needed.
	/// </summary>
	public List<int> m_TempSlotListInfo = new List<int>();
}
