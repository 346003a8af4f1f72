using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Party and battle modes: the party and helper pick, group and weekday dungeons, raid bosses,
	/// the conquest tower and its guardian, from the lobby to the result screen; then the rules
	/// they rest on (mode lookups, mode tables, the pushed timers and entry counts, party slots and
	/// their packets).
	/// </summary>
	/// <remarks>The rules change the process's data and network singletons, so the class runs alone.</remarks>
	[Collection("ModeTests, alone")]
	public class ModeTests
	{
		// the mode tables of data/ds
		static readonly string[] TABLES = { "SpawnData", "DropData", "DungeonGroupInfo", "DungeonInfo", "DailyDungeonGroupInfo", "DailyDungeonInfo",
			"RaidInfo", "RaidReward", "ConquestInfo", "ConquestRaidInfo", "ConquestRecoverInfo" };
		const string TOWER_PANEL = "NewconquestUI(Clone)/FloorPanels/F\u200BloorInfoPanel";

		[Fact]
		public void PartyIsSetOnAStartScreenAndAHelperPicked()
		{
			using (PlayerSession p = new PlayerSession("Hero", Edit(AllFriendsHelp)))
			{
				ToDungeonStart(p);
				string strScreen = p.Screen();
				Assert.Contains("DungeonStartUI(Clone)/HeroIcon1/LevelLabel \" \"", strScreen);	// no party for this dungeon yet

				p.Tap("DungeonStartUI(Clone)/PartyEditButton");
				strScreen = p.WaitFor("FormationUI(Clone)/AutoPartyButton");
				Assert.Contains("ItemButton1/NameLabel \"Knight\"", strScreen);
				Assert.Contains("ItemButton3/NameLabel \"Mage\"", strScreen);

				p.Tap("FormationUI(Clone)/AutoPartyButton");
				p.WaitFor("Fill the party with the best heroes?");
				p.Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
				p.WaitFor("The party is set.");
				p.Tap("popupUI(Clone)/OneButton/PopupOKButton");
				int iFrom = p.Log().Length;
				p.Tap("FormationUI(Clone)/PartyQuitButton");
				p.WaitForLog("JPPacketCharacterDataAck", iFrom);
				Assert.Contains("JPPacketDungeonSlotReq", p.Log().Substring(iFrom));
				Assert.Contains("[server] game party 11: 1003 1002 1001 0 0", p.Log().Substring(iFrom));

				// the heroes come back from the server's character data in their places
				p.WaitFor("DungeonStartUI(Clone)/HeroIcon3/LevelLabel \"Lv.12\"");
				p.Frames(10);
				strScreen = p.Screen();
				Assert.Contains("DungeonStartUI(Clone)/HeroIcon1/LevelLabel \"Lv.8\"", strScreen);
				Assert.DoesNotContain("FormationUI(Clone)", strScreen);	// the saved party closes the editor

				p.Tap("DungeonStartUI(Clone)/StartButton");
				strScreen = p.WaitFor("FriendSelUI(Clone)/StartButton");
				string strFriend = Regex.Match(strScreen, "Grid/Item0/Element/TogetherButton/UserLabel \"([^\"]*)\"").Groups[1].Value;
				Assert.Contains(strFriend, new[] { "Rival", "Squire" });
				p.Tap("FriendSelUI(Clone)/FriendPanel/Scroll/Grid/Item0/Element/TogetherButton");
				p.WaitFor("FriendSelUI(Clone)/SelectLabel \"" + strFriend + "\"");
			}
		}

		[Fact]
		public void GroupDungeonIsPlayedFromTheLobbyToItsResult()
		{
			using (PlayerSession p = new PlayerSession("Hero", Edit(a => Party(a, EPlaySlotType.EPlaySlotType_Dungeon1, 1001, 1002, 1003))))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/DungeonButton");
				p.WaitFor("MaterialDungeonselUI(Clone)/3Windows/AncientDungeon");
				p.Tap("MaterialDungeonselUI(Clone)/3Windows/AncientDungeon");
				string strScreen = p.WaitFor("DungeonUI(Clone)/DungeonInfo1/DungeonNameLabel \"Goblin Cave\"");
				Assert.Contains("DungeonInfo1/DungeonInfoActive/PlayCountLabel \"Entries 5/5\"", strScreen);
				Assert.Contains("DungeonInfo1/DungeonTimeLabel \"[ffffff]Closes in", strScreen);
				Assert.Contains("Item0/Element/ItemButton1/MenuLabel \"Level 1 (Lv.4)\"", strScreen);
				Assert.Contains("Item1/Element/ItemButton1/MenuLabel \"Level 2 (Lv.6)\"", strScreen);

				// the second group is open but has no entries left
				p.Tap("DungeonUI(Clone)/DungeonTab2");
				strScreen = p.WaitFor("DungeonInfo2/DungeonNameLabel \"Orc Fort\"");
				Assert.Contains("DungeonInfo2/DungeonInfoActive/PlayCountLabel \"No entries left today.\"", strScreen);
				p.Tap("DungeonUI(Clone)/MenuPanel/Scroll/Grid/Item0/Element/ItemButton1");
				p.WaitFor("popupUI(Clone)/Text \"No entries left today.\"");
				p.Tap("popupUI(Clone)/OneButton/PopupOKButton");
				Assert.DoesNotContain("DungeonStartUI(Clone)", p.Screen());

				p.Tap("DungeonUI(Clone)/DungeonTab1");
				p.WaitFor("DungeonInfo1/DungeonNameLabel \"Goblin Cave\"");
				p.Tap("DungeonUI(Clone)/MenuPanel/Scroll/Grid/Item1/Element/ItemButton1");		// level 2
				strScreen = p.WaitFor("DungeonStartUI(Clone)/ChanceLeftLabel \"Entries left 5/5\"");
				Assert.Contains("DungeonStartUI(Clone)/HeroIcon1/LevelLabel \"Lv.12\"", strScreen);

				int iFrom = p.Log().Length;
				p.Tap("DungeonStartUI(Clone)/StartButton");
				p.WaitFor("FriendSelUI(Clone)/StartButton");
				p.Tap("FriendSelUI(Clone)/StartButton");
				// level 2 comes in two waves: the first wave's treasure box lands while the second fights
				Assert.Contains("RewardBox/GoldLabel \"320\"", p.WaitFor("GameUI(Clone)/Anchor/NormalPanel/RewardBox/ChestLabel \"1\"", 3000));
				strScreen = p.WaitFor("DungeonResultUI(Clone)/UserInfo/UerLabel \"Lv.8 Hero\"", 3000);
				Assert.Matches("send - \\(\\d+\\)JPPacketDungeonStartReq(.|\n)*send - \\(\\d+\\)JPPacketDungeonEndReq", p.Log().Substring(iFrom));

				TapResultQuit(p, strScreen, "DungeonResultUI(Clone)");
				p.WaitFor("DungeonStartUI(Clone)/ChanceLeftLabel", 3000);	// the lobby opens the dungeon again
			}
		}

		[Fact]
		public void GroupDungeonListIsBuiltPastAGroupMissingFromItsTable()
		{
			// group 0 has levels but no row of its own: its page keeps its texts, the rest is built
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("ds/DungeonGroupInfo.txt",
				"#columns int\n2\n", "#columns int\n1\n", "0\tGoblin Cave\tGold and forge stones.\tGoblins, weak to magic.\n", "")))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/DungeonButton");
				p.WaitFor("MaterialDungeonselUI(Clone)/3Windows/AncientDungeon");
				p.Tap("MaterialDungeonselUI(Clone)/3Windows/AncientDungeon");
				string strScreen = p.WaitFor("DungeonUI(Clone)/MenuPanel/Scroll/Grid/Item0/Element/ItemButton1/MenuLabel \"Level 1 (Lv.4)\"");
				Assert.Contains("DungeonInfo1/DungeonInfoActive/PlayCountLabel \"Entries 5/5\"", strScreen);
				p.Tap("DungeonUI(Clone)/DungeonTab2");
				p.WaitFor("DungeonInfo2/DungeonNameLabel \"Orc Fort\"");
			}
		}

		[Fact]
		public void WeekdayDungeonIsPlayedFromTheLobbyToItsResult()
		{
			using (PlayerSession p = new PlayerSession("Hero", Edit(a => Party(a, EPlaySlotType.EPlaySlotType_DailyDungeon1, 1001, 1002, 1003))))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/DailyDungeonButton");
				string strScreen = p.WaitFor("DailyDungeonUI(Clone)/PlayCountLabel \"Entries 2/2\"");
				Assert.Contains("DailyDungeonUI(Clone)/ItemButton1/DungeonTimeLabel \"[ffffff]Closes in", strScreen);
				Assert.Contains("DailyDungeonUI(Clone)/ItemButton2/DungeonTimeLabel \"[808080]Opens in", strScreen);
				Assert.Contains("#disabled", p.Run("tap DailyDungeonUI(Clone)/ItemButton2"));	// closed today

				p.Tap("DailyDungeonUI(Clone)/ItemButton1");
				strScreen = p.WaitFor("DailyDungeonSelUI(Clone)/IconDaily/Label \"Gold Vault\"");
				Assert.Contains("DailyDungeonSelUI(Clone)/DungeonButton1/StageLabel \"Level 1\"", strScreen);
				Assert.Contains("DailyDungeonSelUI(Clone)/DungeonButton2/LevelLockLabel \"Lv.12\"", strScreen);
				Assert.Contains("#disabled", p.Run("tap DailyDungeonSelUI(Clone)/DungeonButton2"));	// above the player's level

				p.Tap("DailyDungeonSelUI(Clone)/DungeonButton1");
				strScreen = p.WaitFor("DungeonStartUI(Clone)/NameLabel \"Monday Dungeon\"");
				Assert.Contains("DungeonStartUI(Clone)/ChanceLeftLabel \"Entries left 2/", strScreen);	// the shared weekday count, not the stage dungeon's 5
				p.Frames(10);
				Assert.DoesNotContain("DailyDungeonSelUI(Clone)", p.Screen());

				int iFrom = p.Log().Length;
				p.Tap("DungeonStartUI(Clone)/StartButton");
				p.WaitFor("FriendSelUI(Clone)/StartButton");
				p.Tap("FriendSelUI(Clone)/StartButton");
				strScreen = p.WaitFor("DungeonResultUI(Clone)/UserInfo/UerLabel", 3000);
				Assert.Matches("send - \\(\\d+\\)JPPacketDailyDungeonStartReq(.|\n)*send - \\(\\d+\\)JPPacketDailyDungeonEndReq", p.Log().Substring(iFrom));

				TapResultQuit(p, strScreen, "DungeonResultUI(Clone)");
				p.WaitFor("DailyDungeonUI(Clone)/PlayCountLabel", 3000);	// the lobby opens the weekday list again
			}
		}

		[Fact]
		public void WeekdayDungeonListIsBuiltPastAGroupMissingFromItsTable()
		{
			// group 0 has no row while group 1 has: its button keeps its text, the rest is built
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("ds/DailyDungeonGroupInfo.txt",
				"#columns int\n2\n", "#columns int\n1\n", "0\tGold Vault\tOpen every day: gold.\tGoblins.\n", "")))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/DailyDungeonButton");
				string strScreen = p.WaitFor("DailyDungeonUI(Clone)/PlayCountLabel \"Entries 2/2\"");
				Assert.Contains("DailyDungeonUI(Clone)/ItemButton2/DungeonInfoLabel \"Open every day: gems.\"", strScreen);
			}
		}

		[Fact]
		public void RaidBossIsFoughtFromTheRaidList()
		{
			// the first raid's entries are used up
			using (PlayerSession p = new PlayerSession("Hero", Edit(a => { Party(a, EPlaySlotType.EPlaySlotType_Raid1, 1001, 1002, 1003); a["JPPacketRaidDataAck"]["m_RaidPlayCount"][1] = 0; })))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/RaidButton");
				string strScreen = p.WaitFor("RaidUI(Clone)/Item1Enable/WorldBossNameLabel \"Orc Warlord\"");
				Assert.Contains("RaidUI(Clone)/Item1Enable/SummonPercentLabel \"64.00%\"", strScreen);
				Assert.Contains("RaidUI(Clone)/Item1Enable/PlayCountLabel \"Entries 0/3\"", strScreen);
				Assert.Contains("RaidUI(Clone)/Item2Disable/WorldBossNameLabel \"Goblin King\"", strScreen);	// timed out
				Assert.Contains("RaidUI(Clone)/Item2Disable/RankingButton <button>", strScreen);
				Assert.DoesNotContain("RaidUI(Clone)/Item2Enable", strScreen);

				// the raid's rules: one copy with its lines, closed back to the list
				p.Tap("RaidUI(Clone)/RuleButton");
				p.Frames(30);
				strScreen = p.Screen();
				Assert.Single(Regex.Matches(strScreen, "^RuleUI\\(Clone\\)$", RegexOptions.Multiline));
				Assert.Contains("RuleUI(Clone)/Panel/Grid/Item0/Element/UserLabel \"Raid bosses appear", strScreen);
				Assert.Contains("RuleUI(Clone)/Panel/Grid/Item3/Element/UserLabel \"Rewards follow", strScreen);
				p.Tap("RuleUI(Clone)/CloseButton");
				p.Frames(10);
				Assert.DoesNotContain("RuleUI(Clone)", p.Screen());

				p.Tap("RaidUI(Clone)/Item1Enable/EnterButton");
				strScreen = p.WaitFor("RaidStartUI(Clone)/NameLabel \"Orc Warlord\"");
				Assert.Contains("Ranking/Scroll/Grid/Item0/Element/UserLabel \"Lv.30 Champion\"", strScreen);
				Assert.Contains("Ranking/Scroll/Grid/Item0/Element/ScoreLabel \"480000\"", strScreen);
				Assert.Contains("RaidStartUI(Clone)/GetRiadScoreLabel \"125000\"", strScreen);
				Assert.Contains("RaidStartUI(Clone)/RaidPercentLabel \"12.50%\"", strScreen);
				Assert.Contains("RaidStartUI(Clone)/RaidPointLabel \"135\"", strScreen);	// 125000 / 1000 + 10
				Assert.Contains("RaidStartUI(Clone)/HeroIcon1/LevelLabel \"Lv.12\"", strScreen);

				// no entry left: the start offers entries for 30 gems, bought up to the raid's three
				p.Tap("RaidStartUI(Clone)/StartButton");
				Assert.Contains("PaymentPopupUI(Clone)/PriceBox/PriceLabel \"30\"", p.WaitFor("PaymentPopupUI(Clone)/TwoButtons/PopupOKButton"));
				p.Tap("PaymentPopupUI(Clone)/TwoButtons/PopupOKButton");
				p.WaitFor("RaidStartUI(Clone)/PlayCountLabel \"Entries 3/3\"");

				int iFrom = p.Log().Length;
				p.Tap("RaidStartUI(Clone)/StartButton");
				strScreen = p.WaitFor("RaidResultUI(Clone)/DamageLabel \"42000\"", 3000);
				Assert.Contains("RaidResultUI(Clone)/WinSprite [Win]", strScreen);
				Assert.DoesNotContain("DefeatSprite", strScreen);
				Assert.DoesNotContain("RewardIcon", strScreen);	// a raid's result has no reward of its own
				Assert.Matches("send - \\(\\d+\\)JPPacketRaidStartReq(.|\n)*send - \\(\\d+\\)JPPacketRaidEndReq", p.Log().Substring(iFrom));

				p.Tap("RaidResultUI(Clone)/QuitButton");
				p.WaitFor("RaidUI(Clone)/Item1Enable/EnterButton", 3000);

				// the timed-out raid's ranking button shows its ranking, not the start screen
				p.Tap("RaidUI(Clone)/Item2Disable/RankingButton");
				Assert.DoesNotContain("RaidStartUI(Clone)", p.WaitFor("RaidRankingUI(Clone)/TitleLabel \"Goblin King\""));
				p.Tap("RaidUI(Clone)/CloseButton");
				Assert.Contains("LobbyUI(Clone)/GemLabel \"270\"", p.WaitFor("LobbyUI(Clone)/GemLabel"));
			}
		}

		[Fact]
		public void TowerFloorIsFoughtTheDiceRolledAndAFriendsCardVisited()
		{
			Action<JsonObject> pEdit = a => Party(a, EPlaySlotType.EPlaySlotType_Conquest, 1001, 1002);
			using (PlayerSession p = new PlayerSession("Hero", Edit(pEdit)))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/ConquestButton");
				string strScreen = p.WaitFor(TOWER_PANEL + "/FloorInfoLabel \"Floor 3\"");
				Assert.Contains(TOWER_PANEL + "/LevelLabel \"Lv.7\"", strScreen);
				Assert.Contains("FloorNumber/NumberLabel \"Floor 3\"", strScreen);
				Assert.Contains("FloorNumber/FloorNumberIcon [ImgOpen]", strScreen);

				// a friend on this floor: the leader's card, closed, then visited
				p.Tap(TOWER_PANEL + "/Friends/30/FriendButton");
				strScreen = p.WaitFor("ConquestFriendUI(Clone)/HeroIcon/LevelLabel \"Lv.11\"");
				Assert.Contains("ConquestFriendUI(Clone)/NameLabel \"Rival\"", strScreen);
				Assert.Contains("ConquestFriendUI(Clone)/HeroIcon/RareImg [StarSmall5]", strScreen);
				p.Tap("ConquestFriendUI(Clone)/CloseButton");
				Assert.DoesNotContain("ConquestFriendUI", p.Screen());
				p.Tap(TOWER_PANEL + "/Friends/30/FriendButton");
				p.WaitFor("ConquestFriendUI(Clone)/VisitButton");
				p.Tap("ConquestFriendUI(Clone)/VisitButton");
				p.WaitFor("VisitUI(Clone)/NameLabel \"Rival\"");
				p.Tap("VisitUI(Clone)/CloseButton");

				// the guardian waits until every floor is cleared
				p.Tap("NewconquestUI(Clone)/CustodianButton");
				p.WaitFor("popupUI(Clone)/Text \"Clear all 3 floors to face the guardian.\"");
				p.Tap("popupUI(Clone)/OneButton/PopupOKButton");

				p.Tap("NewconquestUI(Clone)/InitializeButton");
				strScreen = p.WaitFor("ConquestPopupUI(Clone)/UseCount/InfoLabel \"Uses left 1/3\"");
				Assert.Contains("Tooltips/Name03/Tip2Label \"Restores 100% HP and SP.\"", strScreen);
				p.Tap("ConquestPopupUI(Clone)/UseButton");
				p.WaitFor("Roll the stones to heal your heroes?");
				int iFrom = p.Log().Length;
				p.Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
				strScreen = p.WaitFor("ConquestPopupUI(Clone)/OkButton");
				Assert.Contains("JPPacketConquestRefreshReq", p.Log().Substring(iFrom));
				Assert.Contains("Tooltips/Name04/Tip3Label \"Restores 50% HP and SP.\"", strScreen);	// the server's stone 4
				Assert.DoesNotContain("Tip2Label", strScreen);
				p.Tap("ConquestPopupUI(Clone)/OkButton");

				p.WaitFor(TOWER_PANEL + "/StartButton");
				p.Tap(TOWER_PANEL + "/StartButton");
				strScreen = p.WaitFor("ConquestStartUI(Clone)/NameLabel \"Floor 3\"");
				Assert.Contains("ConquestStartUI(Clone)/DescriptionLabel \"The chief of the tower.\"", strScreen);
				Assert.Contains("ConquestStartUI(Clone)/HeroIcon2/LevelLabel \"Lv.12\"", strScreen);

				iFrom = p.Log().Length;
				p.Tap("ConquestStartUI(Clone)/StartButton");
				strScreen = p.WaitFor("ConquestResultUI(Clone)/ScoreLabel \"3\"", 3000);
				Assert.Contains("ConquestResultUI(Clone)/WinSprite [Win]", strScreen);
				Assert.Contains("ConquestResultUI(Clone)/RewardIcon1/QuantityLabel \"100\"", strScreen);	// gold
				Assert.Contains("ConquestResultUI(Clone)/RewardIcon2/NameLabel \"[ffffff]Bronze Badge[-]\"", strScreen);
				Assert.Contains("ConquestResultUI(Clone)/RewardIcon2/QuantityLabel \"x1\"", strScreen);
				Assert.DoesNotContain("RewardIcon3", strScreen);
				Assert.Matches("send - \\(\\d+\\)JPPacketConquestStartReq(.|\n)*send - \\(\\d+\\)JPPacketConquestEndReq", p.Log().Substring(iFrom));

				p.Tap("ConquestResultUI(Clone)/QuitButton");
				p.WaitFor(TOWER_PANEL + "/StartButton", 3000);
			}
		}

		[Fact]
		public void TowerGuardianIsFoughtWithAHelper()
		{
			Action<JsonObject> pEdit = a =>
			{
				a["JPPacketConquestDataAck"]["m_ConquestTID"] = 4;	// every floor cleared
				Party(a, EPlaySlotType.EPlaySlotType_Conquest, 1001, 1002);
				AllFriendsHelp(a);
			};
			using (PlayerSession p = new PlayerSession("Hero", Edit(pEdit)))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/ConquestButton");
				p.WaitFor("NewconquestUI(Clone)/CustodianButton");
				p.Tap("NewconquestUI(Clone)/CustodianButton");
				string strScreen = p.WaitFor("ConquestRaidStartUI(Clone)/NameLabel \"Beholder\"");
				Assert.Contains("ConquestRaidStartUI(Clone)/PlayCountLabel \"Entries 2/3\"", strScreen);
				Assert.Contains("Ranking/Scroll/Grid/Item0/Element/UserLabel \"Lv.30 Champion\"", strScreen);
				Assert.Contains("ConquestRaidStartUI(Clone)/HeroIcon1/LevelLabel \"Lv.10\"", strScreen);

				// the sixth slot takes a friend's leader
				int iFrom = p.Log().Length;
				p.Tap("ConquestRaidStartUI(Clone)/HeroIcon6");
				p.WaitForLog("JPPacketFriendRecommendListAck", iFrom);	// the slot opens the list once the recommended players come
				p.Frames(30);
				strScreen = p.WaitFor("FriendSelUI(Clone)/FriendPanel/Scroll/Grid/Item0/Element/TogetherButton");
				Assert.DoesNotContain("ConquestRaidStartUI(Clone)/HeroIcon6/RareImg", strScreen);	// empty until picked
				p.Tap("FriendSelUI(Clone)/FriendPanel/Scroll/Grid/Item0/Element/TogetherButton");
				p.WaitFor("ConquestRaidStartUI(Clone)/HeroIcon6/RareImg [StarSmall");
				p.Frames(10);
				Assert.DoesNotContain("FriendSelUI(Clone)", p.Screen());	// a pick for a slot closes the list

				iFrom = p.Log().Length;
				p.Tap("ConquestRaidStartUI(Clone)/StartButton");
				p.WaitFor("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo3/CHLevel");	// the two heroes and the helper
				strScreen = p.WaitFor("RaidResultUI(Clone)/DamageLabel \"56000\"", 3000);
				Assert.Contains("RaidResultUI(Clone)/WinSprite [Win]", strScreen);
				Assert.Contains("RaidResultUI(Clone)/RewardIcon/NameLabel \"[c86cff]Gem[-]\"", strScreen);
				Assert.Contains("RaidResultUI(Clone)/RewardIcon/QuantityLabel \"x20\"", strScreen);
				Assert.Matches("send - \\(\\d+\\)JPPacketConquestSlotReq(.|\n)*send - \\(\\d+\\)JPPacketConquestRaidStartReq(.|\n)*send - \\(\\d+\\)JPPacketConquestRaidEndReq", p.Log().Substring(iFrom));

				p.Tap("RaidResultUI(Clone)/QuitButton");
				p.WaitFor("NewconquestUI(Clone)/CustodianButton", 3000);	// back at the tower
			}
		}

		// ---- rules

		/// <summary>DataManager's mode kinds of a party (slot) type, and the party size of each mode.</summary>
		[Fact]
		public void ModeKindsAndPartySizesFollowTheSlotType()
		{
			DataManager pData = InProcess.Data();
			foreach (EPlaySlotType e in Enum.GetValues(typeof(EPlaySlotType)))
			{
				int i = (int)e;
				Assert.Equal(i >= 11 && i <= 13, pData.IsDungeonType(e));
				Assert.Equal(i >= 19 && i <= 23, pData.IsDailyDungeonType(e));
				Assert.Equal(i >= 5 && i <= 10, pData.IsRaidType(e));
				Assert.Equal(i >= 24 && i <= 28, pData.IsExploreType(e));
				Assert.Equal(i == 17 || i == 18, pData.IsGuildWarType(e));
			}
			// the dungeon start screen's party: group g of a dungeon plays in slot Dungeon1 + g
			Assert.Equal(EPlaySlotType.EPlaySlotType_Dungeon2, EPlaySlotType.ePlaySlot_Stage1 + 1);
			Assert.Equal(EPlaySlotType.EPlaySlotType_DailyDungeon3, EPlaySlotType.ePlaySlot_DailyDungeon1 + 2);

			JCNetworkManager pNet = JCNetworkManager.Instance;
			Assert.Equal(5, pNet.GetSlotCount(EPlaySlotType.EPlaySlotType_Stage));
			Assert.Equal(5, pNet.GetSlotCount(EPlaySlotType.EPlaySlotType_Dungeon2));
			Assert.Equal(5, pNet.GetSlotCount(EPlaySlotType.EPlaySlotType_DailyDungeon1));
			Assert.Equal(8, pNet.GetSlotCount(EPlaySlotType.EPlaySlotType_Raid3));
			Assert.Equal(5, pNet.GetSlotCount(EPlaySlotType.EPlaySlotType_Conquest));
			Assert.Equal(6, pNet.GetSlotCount(EPlaySlotType.EPlaySlotType_ConquestRaid));	// five heroes and the helper
		}

		/// <summary>The mode tables as the screens read them: groups by their 0-based tab, levels with their spawns and drops, raid reward tiers, tower floors, the guardian and the dice stones.</summary>
		[Fact]
		public void ModeTablesAreReadAsTheScreensUseThem()
		{
			DataManager pData = InProcess.Tables(TABLES);

			Assert.Equal("Goblin Cave", pData.GetDungeonGroupInfo(0).m_Name);
			Assert.Equal("Orc Fort", pData.GetDungeonGroupInfo(1).m_Name);
			Assert.Null(pData.GetDungeonGroupInfo(2));
			DungeonInfo pLevel = pData.GetDungeonInfo(2);
			Assert.Equal(0, pLevel.m_Group);
			Assert.Equal(6, pLevel.m_UserLevel);
			Assert.Equal(new[] { 1502, 1503 }, pLevel.m_SpawnList.ConvertAll(s => s.m_ItemTID).ToArray());
			Assert.Equal(new[] { 2004, 2017 }, pLevel.m_DropList.ConvertAll(d => d.m_ItemTID).ToArray());
			Assert.Equal(3, pData.GetDungeonDic().Count);

			Assert.Equal("Gem Mine", pData.GetDailyDungeonGroupInfo(1).m_Name);
			Assert.Equal(12, pData.GetDailyDungeonInfo(3).m_UserLevel);
			// the weekday list shows the first drop of a group's first level as its reward: the bronze badge
			Assert.Equal(3001, pData.GetDailyDungeonInfo(1).m_DropList[0].m_ItemTID);

			RaidInfo pRaid = pData.GetRaidInfo(1);
			Assert.Equal("Orc Warlord", pRaid.m_RaidName);
			Assert.Equal(3, pRaid.m_PlayCountMax);
			Assert.Equal(3, pRaid.m_pRaidRewards[2].Count);		// the tiers the start screen lists
			Assert.Equal(ERaidRewardType.ERaidRewardType_Damage, pRaid.m_pRaidRewards[2][2].eRankType);

			Assert.Equal(3, pData.GetConquestDic().Count);
			ConquestInfo pFloor = pData.GetConquestInfo(3);
			Assert.Equal(7, pFloor.LevelLimit);
			Assert.Equal(new[] { 2005, 3001 }, pFloor.m_RewardList.ConvertAll(d => d.m_ItemTID).ToArray());
			Assert.Null(pData.GetConquestInfo(4));		// floor 4 is past the top: the guardian

			Assert.Equal(1, pData.GetConquestRaidNumber());
			Assert.Equal("map_field", pData.GetConquestRaidInfo(1).m_RaidMapName);
			Assert.Equal(500000L, pData.GetConquestRaidInfo(1).m_RaidHP);
			// each of the six dice stones has its row; the server's result r picks row r - 1
			for (int i = 0; i < 6; i++)
				Assert.Equal(i, pData.GetConquestRecover(i).m_iIndex);
			Assert.Equal(50, pData.GetConquestRecover(4 - 1).m_iPercent);
		}

		/// <summary>Dungeon, weekday dungeon, raid and tower pushes read back from the wire: remaining times become deadlines, entries are kept per group (shared for weekday dungeons), raids keep their place by TID.</summary>
		[Fact]
		public void ModePushesBecomeOpenTimesAndEntryCounts()
		{
			DataManager pData = InProcess.Tables(TABLES);
			JCNetworkManager pNet = JCNetworkManager.Instance;

			JPPacketDungeonDataAck pDungeon = new JPPacketDungeonDataAck();
			pDungeon.m_DungeonState = new byte[] { 1, 1, 0, 0, 0 };
			pDungeon.m_DungeonChangeTime = new long[] { 7200, 3600, 60, 0, 0 };
			pDungeon.m_DungeonPlayCount = new int[] { 5, 0, 0, 0, 0 };
			pDungeon.m_DungeonPlayTime = new long[] { 0, 0, 0, 0, 0 };
			pNet.RecvDungeonDataAck(InProcess.RoundTrip(pDungeon, 12 + 105));
			Assert.Equal(new byte[] { 1, 1, 0, 0, 0 }, pNet.m_DungeonData.m_DungeonState);
			Assert.Equal(new[] { 5, 0, 0, 0, 0 }, pNet.m_DungeonData.m_DungeonPlayCount);
			Assert.InRange(pData.GetRemainTime(pNet.m_DungeonData.m_DungeonChangeTime[0]), 7198, 7200);
			Assert.Contains(pData.GetRemainTimeString(pNet.m_DungeonData.m_DungeonChangeTime[0]), new[] { "02:00:00", "01:59:59", "01:59:58" });
			Assert.True(pData.GetRemainTime(pNet.m_DungeonData.m_DungeonPlayTime[0]) <= 0);	// no wait before the next entry

			JPPacketDailyDungeonDataAck pDaily = new JPPacketDailyDungeonDataAck();
			pDaily.m_DailyDungeonPlayCount = 2;
			pDaily.m_DailyDungeonState = new byte[] { 1, 0, 0, 0, 0 };
			pDaily.m_DailyDungeonChangeTime = new long[] { 36000, 14400, 0, 0, 0 };
			pNet.RecvDailyDungeonDataAck(InProcess.RoundTrip(pDaily, 12 + 5 + 40 + 4));
			Assert.Equal(2, pNet.m_DailyDungeonData.m_DailyDungeonPlayCount);
			Assert.Equal(0, pNet.m_DailyDungeonData.m_DailyDungeonState[1]);
			Assert.InRange(pData.GetRemainTime(pNet.m_DailyDungeonData.m_DailyDungeonChangeTime[1]), 14398, 14400);

			// the raid of TID t sits at place t; the entry limit comes from the table
			JPPacketRaidDataAck pRaidData = new JPPacketRaidDataAck();
			pRaidData.m_RaidPlayCount = new[] { 0, 2, 3, 0, 0 };
			pNet.RecvRaidDataAck(InProcess.RoundTrip(pRaidData));
			JPPacketRaidListAck pList = new JPPacketRaidListAck();
			pList.m_Data[1].m_RaidTID = 1;
			pList.m_Data[1].m_OpenType = 1;
			pList.m_Data[1].m_HP = 640000;
			pList.m_Data[1].m_HPMax = 1000000;
			pList.m_Data[1].m_CloseTime = 7200;
			pList.m_Data[2].m_RaidTID = 2;
			pList.m_Data[2].m_OpenType = 3;
			pNet.RecvRaidListAck(InProcess.RoundTrip(pList));
			Assert.Equal(2, pNet.GetOpenRaidCount());
			Assert.Equal(2, pNet.m_pRaidInfos[1].m_RaidPlayCount);
			Assert.Equal(3, pNet.m_pRaidInfos[1].m_RaidPlayCountMax);
			Assert.Equal(640000L, pNet.m_pRaidInfos[1].pData.m_HP);
			Assert.InRange(pData.GetRemainTime(pNet.m_pRaidInfos[1].pData.m_CloseTime), 7198, 7200);

			JPPacketRaidPlayerDataAck pPlayer = new JPPacketRaidPlayerDataAck();
			pPlayer.m_RaidTID = 1;
			pPlayer.m_Damage = 125000;
			pPlayer.m_RankPercent = 1250;
			pNet.RecvRaidPlayerDataAck(InProcess.RoundTrip(pPlayer));
			Assert.Equal(125000L, pNet.m_pRaidInfos[1].m_MyDamage);

			JPPacketConquestDataAck pTower = new JPPacketConquestDataAck();
			pTower.m_ConquestTID = 2;
			pTower.m_ConquestResetCount = 1;
			pTower.m_ConquestRaidPlayCount = 3;
			pTower.m_ConquestEnemyHP[1] = 70;
			pTower.m_RankingData[0].m_NickName = "Champion";
			pTower.m_RankingData[0].m_Damage = 260000;
			pNet.RecvConquestDataAck(InProcess.RoundTrip(pTower));
			Assert.Equal(2, pNet.m_ConquestData.m_ConquestTID);
			Assert.Equal(1, pNet.m_ConquestData.m_ConquestRefreshCount);
			Assert.Equal(3, pNet.m_ConquestData.m_RaidPlayCount);
			Assert.Equal(70, pNet.m_ConquestData.m_ConquestEnemyHP[1]);
			Assert.Equal("Champion", pNet.m_ConquestData.m_RaidRank[0].m_NickName);

			JPPacketConquestRefreshAck pDice = new JPPacketConquestRefreshAck();
			pDice.m_EffectIdx = 4;
			pNet.RecvConquestRefreshAck(InProcess.RoundTrip(pDice));
			Assert.Equal(4, pNet.m_ConquestData.m_RefreshResult);
		}

		/// <summary>Party slots are kept per mode on the heroes (1-based, 0 empty); the empty and dead-hero checks of the start screens; each mode's party request lists the heroes in slot order and reads back the same.</summary>
		[Fact]
		public void PartySlotsAreKeptPerModeAndSentInSlotOrder()
		{
			InProcess.Data();
			JCNetworkManager pNet = JCNetworkManager.Instance;

			// three heroes; in the tower the Mage has no HP left
			JPPacketCharacterDataAck pHeroes = new JPPacketCharacterDataAck();
			int[] pTIDs = { 1001, 1002, 1003 };
			int[] pHP = { 100, 60, 0 };
			pHeroes.m_DataCount = 3;
			for (int i = 0; i < 3; i++)
			{
				pHeroes.m_Data[i].m_TID = pTIDs[i];
				pHeroes.m_Data[i].m_State = 1;
				pHeroes.m_Data[i].m_Level = 10;
				pHeroes.m_Data[i].m_PlaySlot = new byte[60];
				pHeroes.m_Data[i].m_PlaySlot[(int)ECharacterPlaySlot.CONQUEST_HP] = (byte)pHP[i];
			}
			pNet.RecvCharacterDataAck(InProcess.RoundTrip(pHeroes));
			JCItemCharacter pKnight = pNet.GetItemCData(1001), pArcher = pNet.GetItemCData(1002), pMage = pNet.GetItemCData(1003);
			Assert.Equal(0, pMage.m_ConquestHP);

			EPlaySlotType eDungeon = EPlaySlotType.EPlaySlotType_Dungeon2;
			Assert.True(pNet.IsAllEmptyPlaySlot(eDungeon));
			pNet.SetPlaySlot(eDungeon, pArcher, 1);
			pNet.SetPlaySlot(eDungeon, pKnight, 2);
			pNet.SetPlaySlot(eDungeon, pMage, 6);		// past the party's five places: refused
			Assert.Same(pArcher, pNet.FindSlotCharacter(eDungeon, 0));
			Assert.Same(pKnight, pNet.FindSlotCharacter(eDungeon, 1));
			Assert.Null(pNet.FindSlotCharacter(eDungeon, 5));
			Assert.Null(pNet.FindSlotCharacter(EPlaySlotType.EPlaySlotType_Dungeon1, 0));	// each group keeps its own party
			Assert.False(pNet.IsAllEmptyPlaySlot(eDungeon));
			Assert.True(pNet.IsEmptyPlaySlot(eDungeon));	// a hero is left out: the start asks first
			pNet.SetPlaySlot(eDungeon, pMage, 3);
			Assert.False(pNet.IsEmptyPlaySlot(eDungeon));

			// the tower counts only heroes with HP: two placed is a full party, and none of them is dead
			EPlaySlotType eTower = EPlaySlotType.EPlaySlotType_Conquest;
			pNet.SetPlaySlot(eTower, pKnight, 1);
			pNet.SetPlaySlot(eTower, pArcher, 2);
			Assert.False(pNet.IsEmptyPlaySlot(eTower));
			Assert.False(pNet.IsDeadPlaySlot(eTower));
			pNet.SetPlaySlot(eTower, pMage, 3);
			Assert.True(pNet.IsDeadPlaySlot(eTower));

			// the party requests: TIDs in slot order
			pNet.SendDungeonSlotReq(null, eDungeon);
			JPPacketDungeonSlotReq pDungeonReq = InProcess.RoundTrip(LastSent<JPPacketDungeonSlotReq>(), 12 + 4 + 20);
			Assert.Equal((int)eDungeon, pDungeonReq.m_PlaySlotType);
			Assert.Equal(new[] { 1002, 1001, 1003, 0, 0 }, pDungeonReq.m_Slot);

			pNet.SetPlaySlot(EPlaySlotType.EPlaySlotType_DailyDungeon1, pMage, 2);
			pNet.SendDailyDungeonSlotReq(null, EPlaySlotType.EPlaySlotType_DailyDungeon1);
			JPPacketDailyDungeonSlotReq pDailyReq = InProcess.RoundTrip(LastSent<JPPacketDailyDungeonSlotReq>(), 12 + 4 + 20);
			Assert.Equal(new[] { 0, 1003, 0, 0, 0 }, pDailyReq.m_Slot);

			pNet.SetPlaySlot(EPlaySlotType.EPlaySlotType_Raid2, pKnight, 8);
			pNet.SendRaidSlotReq(null, EPlaySlotType.EPlaySlotType_Raid2);
			JPPacketRaidSlotReq pRaidReq = InProcess.RoundTrip(LastSent<JPPacketRaidSlotReq>(), 12 + 4 + 32);
			Assert.Equal((int)EPlaySlotType.EPlaySlotType_Raid2, pRaidReq.m_PlaySlotType);
			Assert.Equal(1001, pRaidReq.m_RaidSlot[7]);

			pNet.SendConquestSlotReq(null);
			Assert.Equal(new[] { 1001, 1002, 1003, 0, 0 }, InProcess.RoundTrip(LastSent<JPPacketConquestSlotReq>(), 12 + 20).m_Slot);
			pNet.SetPlaySlot(EPlaySlotType.EPlaySlotType_ConquestRaid, pArcher, 5);
			pNet.SendConquestRaidSlotReq(null);
			Assert.Equal(new[] { 0, 0, 0, 0, 1002 }, InProcess.RoundTrip(LastSent<JPPacketConquestRaidSlotReq>(), 12 + 20).m_Slot);

			// clearing a place takes the hero out of that party only
			pNet.SetPlaySlot(eDungeon, pArcher, 0);
			Assert.Null(pNet.FindSlotCharacter(eDungeon, 0));
			Assert.Same(pMage, pNet.FindSlotCharacter(EPlaySlotType.EPlaySlotType_DailyDungeon1, 1));
		}

		// ---- helpers

		static void ToDungeonStart(PlayerSession p)
		{
			p.LoginToLobby();
			p.Tap("LobbyUI(Clone)/DungeonButton");
			p.WaitFor("MaterialDungeonselUI(Clone)/3Windows/AncientDungeon");
			p.Tap("MaterialDungeonselUI(Clone)/3Windows/AncientDungeon");
			p.WaitFor("DungeonUI(Clone)/MenuPanel/Scroll/Grid/Item0/Element/ItemButton1");
			p.Tap("DungeonUI(Clone)/MenuPanel/Scroll/Grid/Item0/Element/ItemButton1");
			p.WaitFor("DungeonStartUI(Clone)/StartButton");
		}

		// a win leaves by the menu, a defeat by its own button
		static void TapResultQuit(PlayerSession p, string strScreen, string strResult)
		{
			if (strScreen.Contains(strResult + "/MenuButton/QuitButton"))
				p.Tap(strResult + "/MenuButton/QuitButton");
			else
				p.Tap(strResult + "/Defeat/QuitButton");
		}

		/// <summary>A change to the copy of the account the session starts with.</summary>
		static Action<string> Edit(Action<JsonObject> pEdit)
		{
			return strDir =>
			{
				string strFile = Path.Combine(strDir, "account.json");
				JsonObject pAccount = JsonNode.Parse(File.ReadAllText(strFile)).AsObject();
				pEdit(pAccount);
				File.WriteAllText(strFile, pAccount.ToJsonString());
			};
		}

		/// <summary>The account's heroes in the party of eType, in the order given.</summary>
		static void Party(JsonObject pAccount, EPlaySlotType eType, params int[] pTIDs)
		{
			foreach (JsonNode pHero in pAccount["DB_CHARACTER_DATA"].AsArray())
			{
				JsonArray pSlot = pHero["m_PlaySlot"].AsArray();
				while (pSlot.Count <= (int)eType)
					pSlot.Add(0);
				pSlot[(int)eType] = Array.IndexOf(pTIDs, (int)pHero["m_TID"]) + 1;
			}
		}

		static void AllFriendsHelp(JsonObject pAccount)
		{
			foreach (JsonNode pFriend in pAccount["JPPacketFriendDataAck"]["m_Data"].AsArray())
				pFriend["m_HelpTime"] = 1;
		}

		/// <summary>The last request of type T queued to the game server (no socket here: it waits in the send list).</summary>
		static T LastSent<T>() where T : JPPacket
		{
			IList pList = (IList)typeof(JCNetworkSocket).GetField("m_SendList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(JCNetworkManager.Instance);
			for (int i = pList.Count - 1; i >= 0; i--)
			{
				JPPacket pPacket = (JPPacket)pList[i].GetType().GetField("m_Packet").GetValue(pList[i]);
				if (pPacket is T) return (T)pPacket;
			}
			throw new Exception("nothing sent of " + typeof(T).Name);
		}
	}

	[CollectionDefinition("ModeTests, alone", DisableParallelization = true)]
	public class ModeTestsAlone
	{
	}
}
