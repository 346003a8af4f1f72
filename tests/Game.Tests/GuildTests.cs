using System;
using System.Collections.Generic;
using System.Reflection;
using GameDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The guild, the guild war and the guild maze (J19-J21), then the rules they rest on.</summary>
	public class GuildTests
	{
		const string POPUP_OK = "popupUI(Clone)/OneButton/PopupOKButton";
		const string POPUP_YES = "popupUI(Clone)/TwoButtons/PopupOKButton";
		const string CARDS = "FormationUI(Clone)/PartyEditPanel/Scroll/Grid/Item1/Element";

		// ---- jobs

		/// <summary>J19: a player without a guild sees a listed guild's details (its points, its members to visit) and closes them; a guild found by search shows its visited master's own level, and the list still shows both guilds after it; the ranking rows show each guild's points; he founds a guild; the server takes the typed name and the master's screen shows the guild it answers with.</summary>
		[Fact]
		public void FoundingAGuildSendsItsNameAndOpensTheMastersScreen()
		{
			const string LIST = "GuildUI(Clone)/GuildNonePanel/RecommendPanel/Scroll/Grid/";
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/GuildButton");
				Assert.Contains("GuildNameLabel \"Knights\"", p.WaitFor(LIST + "Item0/Element/GuildNameLabel"));
				// a listed guild's details: its points, its members to visit, the join button, back to the list
				p.Tap(LIST + "Item0/Element/InfoButton");
				string strInfo = p.WaitFor("GuildInfoUI(Clone)/Member2/NameLabel");
				Assert.Contains("GuildInfoUI(Clone)/GuildPointLabel \"3500\"", strInfo);
				Assert.Contains("GuildInfoUI(Clone)/Member2/NameLabel \"Gawain\"", strInfo);
				Assert.Contains("GuildInfoUI(Clone)/Member2/VisitButton <button>", strInfo);
				Assert.Contains("GuildInfoUI(Clone)/JoinButton <button>", strInfo);
				p.Tap("GuildInfoUI(Clone)/CloseButton");
				Assert.DoesNotContain("GuildInfoUI", p.Screen());

				// a guild searched by name: its master visited shows his level, and the list below still shows both guilds
				p.Type("GuildUI(Clone)/GuildNonePanel/GuildSearchButton", "Dragons\\n");
				p.WaitFor("GuildInfoUI(Clone)/Member1/VisitButton");
				p.Tap("GuildInfoUI(Clone)/Member1/VisitButton");
				Assert.Contains("VisitUI(Clone)/LevelLabel \"Lv.25\"", p.WaitFor("VisitUI(Clone)/NameLabel \"Merlin\""));
				p.Tap("VisitUI(Clone)/CloseButton");
				p.WaitFor("GuildInfoUI(Clone)/CloseButton");
				p.Tap("GuildInfoUI(Clone)/CloseButton");
				Assert.Contains(LIST + "Item1/Element/GuildNameLabel \"Dragons\"", p.Screen());
				p.Tap("GuildUI(Clone)/GuildNonePanel/SortRanking");
				string strRank = p.WaitFor("RankingPanel/Scroll/Grid/Item1/Element/GuildPointLabel");
				Assert.Contains("RankingPanel/Scroll/Grid/Item0/Element/GuildPointLabel \"3500\"", strRank);
				Assert.Contains("RankingPanel/Scroll/Grid/Item1/Element/GuildPointLabel \"3200\"", strRank);
				p.Tap("GuildUI(Clone)/GuildNonePanel/GuildCreateButton");
				Assert.Contains("GuildUI(Clone)/GuildCreatePanel/PriceLabel \"100\"", p.WaitFor("GuildUI(Clone)/GuildCreatePanel/GuildCreateButton"));
				p.Tap("GuildUI(Clone)/GuildCreatePanel/GuildCreateButton");
				p.WaitFor("GuildCreatePopupUI(Clone)/PopupOKButton");
				p.Type("GuildCreatePopupUI(Clone)/GuildNameButton", "Wolves");
				p.Tap("GuildCreatePopupUI(Clone)/PopupOKButton");

				string strScreen = p.WaitFor("MyGuildNameLabel \"Wolves\"");
				Assert.Contains("GuildUI(Clone)/GuildMasterPanel/GuildInfo/MyGuildMemberLabel \"1/30\"", strScreen);
				Assert.Contains("GuildUI(Clone)/GuildMasterPanel/GuildMemberManager/MemberPanel/Scroll/Grid/Item0/Element/NameLabel \"Hero\"", strScreen);
				Assert.Contains("popupUI(Clone)/Text \"The guild \"Wolves\" has been founded.\"", strScreen);
				Assert.Contains("JPPacketCreateGuildReq", p.Log());
			}
		}

		/// <summary>J19: the master raises a guild buff: its confirm shows the buff, its levels and price; cancel closes it, OK raises the level for the guild's skill points; then the guild's level through its confirm, for the guild's exp.</summary>
		[Fact]
		public void MasterRaisesAGuildBuffThroughItsConfirm()
		{
			const string PANEL = "GuildUI(Clone)/BuffRoot/BuffAnchor/GuildBuffPanel/";
			const string BUFF = PANEL + "MemberPanel/Scroll/Grid/Item0/Element/";
			using (PlayerSession p = new PlayerSession("Hero", MakeHeroMaster))
			{
				OpenGuild(p);
				p.Tap("GuildUI(Clone)/GuildMenu/GuildBuffButton");
				string strScreen = p.WaitFor(BUFF + "SkillUpButton");
				Assert.Contains(BUFF + "BufflevelLabel \"Lv.1\"", strScreen);
				Assert.Contains(PANEL + "MyGuildMemberLabel \"3000\"", strScreen);		// the level-up's price at Lv.2
				p.Tap(BUFF + "SkillUpButton");
				strScreen = p.WaitFor("GuildManagePopupUI(Clone)/PopupOKButton");
				Assert.Contains("GuildManagePopupUI(Clone)/NameLabel \"Guild Vigor\"", strScreen);
				Assert.Contains("GuildManagePopupUI(Clone)/LevelLabel \"Lv.1 > Lv.2\"", strScreen);
				Assert.Contains("GuildManagePopupUI(Clone)/PriceLabel \"400\"", strScreen);
				p.Tap("GuildManagePopupUI(Clone)/PopupCancelButton");
				Assert.DoesNotContain("GuildManagePopupUI", p.Screen());

				p.Tap(BUFF + "SkillUpButton");
				p.WaitFor("GuildManagePopupUI(Clone)/PopupOKButton");
				p.Tap("GuildManagePopupUI(Clone)/PopupOKButton");
				strScreen = p.WaitFor(BUFF + "BufflevelLabel \"Lv.2\"");
				Assert.DoesNotContain("GuildManagePopupUI", strScreen);
				Assert.Contains(PANEL + "NeedGuildPointLabel \"100\"", strScreen);		// 500 skill points less the 400

				p.Tap(PANEL + "GuildLevelUpButton");
				strScreen = p.WaitFor("GuildManagePopupUI(Clone)/PopupOKButton");
				Assert.Contains("GuildManagePopupUI(Clone)/LevelLabel \"Lv.2 > 3\"", strScreen);
				Assert.Contains("GuildManagePopupUI(Clone)/PriceLabel \"3000\"", strScreen);
				p.Tap("GuildManagePopupUI(Clone)/PopupOKButton");
				p.WaitFor("MyGuildLevelLabel \"Lv.3\"");
				// the buff panel shows the guild's level and exp when opened again
				p.Tap(PANEL + "CloseButton");
				p.Tap("GuildUI(Clone)/GuildMenu/GuildBuffButton");
				Assert.Contains(PANEL + "GuildPointLabel \"500\"", p.WaitFor(PANEL + "GuildLevelLabel \"3\""));		// 3500 exp less the 3000
			}
		}

		/// <summary>J20: the war lobby shows the two guilds; the two war parties are registered, then the enemy's field and two attacks on one member from his start screen: his first party fights back and wins against the player's first, his weak second party loses to the player's second; a member of the player's camp shows his parties.</summary>
		[Fact]
		public void GuildWarRegistersTwoPartiesAndAttacksAnEnemyMember()
		{
			// Merlin's second party: a knight of level 1
			Action<string> pWeakSecondParty = PlayerSession.Edit("account.json", "\"m_EnermySlot2\": [ { \"m_TID\": 1001, \"m_Level\": 21,", "\"m_EnermySlot2\": [ { \"m_TID\": 1001, \"m_Level\": 1,");
			using (PlayerSession p = new PlayerSession("Hero", d => { MakeHeroMaster(d); pWeakSecondParty(d); }))
			{
				OpenGuild(p);
				p.Tap("GuildUI(Clone)/GuildMenu/GuildWarButton");
				string strScreen = p.WaitFor("Register your two war parties first.");
				Assert.Contains("GuildWarLobbyUI(Clone)/NomalSeasonInfoPanel/FriendGuildProf/GuildNameLabel \"Knights\"", strScreen);
				Assert.Contains("GuildWarLobbyUI(Clone)/NomalSeasonInfoPanel/EnemyGuildProf/GuildNameLabel \"Dragons\"", strScreen);
				Assert.Contains("GuildWarLobbyUI(Clone)/NomalSeasonInfoPanel/SeasonTitleLabel \"Season 3\"", strScreen);

				// the two parties: the knight and the archer, then the mage
				p.Tap(POPUP_OK);
				RegisterWarParty(p, 1, new[] { "ItemButton1", "ItemButton2" });
				p.WaitForLog("[server] game party 17: 1002 1001 0 0 0");
				Assert.Contains("popupUI(Clone)/Text \"The war party was saved.\"", p.WaitFor(POPUP_OK));
				p.Tap(POPUP_OK);
				RegisterWarParty(p, 2, new[] { "ItemButton3" });
				p.WaitForLog("[server] game party 18: 1003 0 0 0 0");
				strScreen = p.WaitFor(POPUP_OK);
				Assert.Contains("GuildFormationUI(Clone)/Party1/HeroIcon2/LevelLabel \"Lv.", strScreen);
				Assert.Contains("GuildFormationUI(Clone)/Party2/HeroIcon1/LevelLabel \"Lv.8\"", strScreen);
				p.Tap(POPUP_OK);
				p.Tap("GuildFormationUI(Clone)/CloseButton");

				p.WaitFor("GuildWarLobbyUI(Clone)/GuildWarButton");
				strScreen = AttackMerlin(p, 1);
				Assert.Contains("GuildWarUI(Clone)/Enemy/HPPercent \"87.5%\"", strScreen);

				// his first party (levels 24 and 22) is in the battle beside the player's (10 and 12) and wins
				strScreen = p.WaitFor("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo4/CHLevel");
				Assert.Contains("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo3/CHLevel \"24\"", strScreen);
				Assert.Contains("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo4/CHLevel \"22\"", strScreen);
				Assert.Contains("GameUI(Clone)/Anchor/ArenaPanel/ArenaEnemyLabel \"Merlin\"", strScreen);

				// its end answer (the attacks left) and back to the guild
				strScreen = p.WaitFor("GuildWarResultUI(Clone)/AttackCountLabel", 6000);
				Assert.Contains("GuildWarResultUI(Clone)/AttackCountLabel \"2/3\"", strScreen);
				Assert.Contains("GuildWarResultUI(Clone)/DefeatSprite [Defeat]", strScreen);
				Assert.DoesNotContain("WinSprite", strScreen);
				Assert.Contains("GuildWarResultUI(Clone)/EnemyLabel \"Lv.25 Merlin\"", strScreen);
				Assert.Contains("JPPacketSetGuildWarStartBattleReq", p.Log());
				Assert.Contains("JPPacketSetGuildWarEndBattleReq", p.Log());
				p.Tap("GuildWarResultUI(Clone)/OKButton");
				p.WaitFor("GuildUI(Clone)/GuildMasterPanel/GuildInfo/MyGuildNameLabel \"Knights\"");

				// his second party: the lone knight of level 1 loses to the player's mage of level 8
				p.Tap("GuildUI(Clone)/GuildMenu/GuildWarButton");
				p.WaitFor("GuildWarLobbyUI(Clone)/GuildWarButton");
				AttackMerlin(p, 2);
				strScreen = p.WaitFor("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo2/CHLevel");
				Assert.Contains("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo1/CHLevel \"8\"", strScreen);
				Assert.Contains("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo2/CHLevel \"1\"", strScreen);
				Assert.Contains("GuildWarResultUI(Clone)/WinSprite [Win]", p.WaitFor("GuildWarResultUI(Clone)/AttackCountLabel", 6000));
				p.Tap("GuildWarResultUI(Clone)/OKButton");
				p.WaitFor("GuildUI(Clone)/GuildMasterPanel/GuildInfo/MyGuildNameLabel \"Knights\"");

				// the player's camp: his own slot shows his parties, its close goes back to the field
				p.Tap("GuildUI(Clone)/GuildMenu/GuildWarButton");
				p.WaitFor("GuildWarLobbyUI(Clone)/GuildWarButton");
				p.Tap("GuildWarLobbyUI(Clone)/GuildWarButton");
				p.WaitFor("GuildWarUI(Clone)/CampButton");
				p.Tap("GuildWarUI(Clone)/CampButton");
				p.WaitFor("Position2/Slot2/NickName \"Lv.8 Hero\"");
				p.Tap("GuildWarUI(Clone)/Front/Position/Position2/Slot2");
				strScreen = p.WaitFor("GuildWarFriendInfoPopupUI(Clone)/CloseButton");
				Assert.Contains("GuildWarFriendInfoPopupUI(Clone)/NameLabel \"Lv.8 Hero\"", strScreen);
				Assert.Contains("GuildWarFriendInfoPopupUI(Clone)/Party1Hero1/LevelLabel \"Lv.", strScreen);
				Assert.Contains("GuildWarFriendInfoPopupUI(Clone)/Party2Hero1/HPSprite [HPBar]", strScreen);
				p.Tap("GuildWarFriendInfoPopupUI(Clone)/CloseButton");
				Assert.DoesNotContain("GuildWarFriendInfoPopupUI", p.WaitFor("GuildWarUI(Clone)/EnemyCampButton"));
			}
		}

		/// <summary>J21: the maze lobby shows the floor's boss; a party enters, the battle ends with the server's damage, the lobby comes back, the records rank the members' damage, and a helper hero is registered and listed.</summary>
		[Fact]
		public void GuildMazeRunEndsWithTheServersDamageThenRecordsAndHelpers()
		{
			using (PlayerSession p = new PlayerSession("Hero", MakeHeroMaster))
			{
				OpenGuild(p);
				p.Tap("GuildUI(Clone)/GuildMenu/GuildMazeButton");
				string strScreen = p.WaitFor("GuildMazeLobbyUI(Clone)/GuildMazeButton");
				Assert.Contains("GuildMazeLobbyUI(Clone)/GuildMazeTitleLabel \"Floor 3\"", strScreen);
				Assert.Contains("GuildMazeLobbyUI(Clone)/HeroNameLabel \"Orc Chief\"", strScreen);
				Assert.Contains("GuildMazeLobbyUI(Clone)/SummonPercentLabel \"64.0%\"", strScreen);

				p.Tap("GuildMazeLobbyUI(Clone)/GuildMazeButton");
				p.WaitFor("GuildMazeStartUI(Clone)/PartyEditButton");
				p.Tap("GuildMazeStartUI(Clone)/PartyEditButton");
				p.WaitFor("FormationUI(Clone)/AutoPartyButton");
				p.Tap("FormationUI(Clone)/AutoPartyButton");
				p.WaitFor(POPUP_YES);
				p.Tap(POPUP_YES);
				p.WaitFor(POPUP_OK);
				p.Tap(POPUP_OK);
				p.Tap("FormationUI(Clone)/PartyQuitButton");
				p.WaitForLog("[server] game party 29: 1001");
				Assert.Contains("GuildMazeStartUI(Clone)/HeroIcon1/LevelLabel \"Lv.12\"", p.WaitFor("GuildMazeStartUI(Clone)/StartButton"));
				p.Tap("GuildMazeStartUI(Clone)/StartButton");
				p.WaitFor(POPUP_YES);
				p.Tap(POPUP_YES);

				strScreen = p.WaitFor("RaidResultUI(Clone)/DamageLabel");
				Assert.Contains("RaidResultUI(Clone)/DamageLabel \"8000\"", strScreen);
				Assert.Contains("RaidResultUI(Clone)/TotalDamageLabel \"20000\"", strScreen);
				Assert.Contains("JPPacketGuildMazeEndReq", p.Log());
				p.Tap("RaidResultUI(Clone)/QuitButton");
				p.WaitFor("GuildMazeLobbyUI(Clone)/GuildMazeTitleLabel \"Floor 3\"");

				// the guild's records: this floor's damage and ranks
				p.Tap("GuildMazeLobbyUI(Clone)/ScriptoriumButton");
				p.WaitFor("GuildScriptoriumUI(Clone)/List/List2");
				// the lobby opens the records on this floor's tab
				Assert.Contains("GuildScriptoriumUI(Clone)/MazeNowFloorPanel/AllAlllist", p.WaitFor("GuildScriptoriumUI(Clone)/List/List2 (x)"));
				p.Tap("GuildScriptoriumUI(Clone)/List/List2");
				p.Tap("GuildScriptoriumUI(Clone)/MazeNowFloorPanel/AllAlllist");
				strScreen = p.WaitFor("MazeNowFloorPanel/ListPanel/Scroll/Grid/Item1/Element/TotalPointLabel");
				Assert.Contains("Item0/Element/UserNameLabel \"Arthur\"", strScreen);
				Assert.Contains("Item0/Element/TodayPointLabel \"15000\\n(15.00%)\"", strScreen);
				Assert.Contains("Item0/Element/TotalPointLabel \"Rank 1\"", strScreen);
				Assert.Contains("Item1/Element/UserNameLabel \"Gawain\"", strScreen);
				Assert.Contains("GuildScriptoriumUI(Clone)/List/List1 ( )", strScreen);
				p.Tap("GuildScriptoriumUI(Clone)/CloseButton");

				// a helper hero for the guild, then the guild's helpers
				p.Tap("GuildMazeLobbyUI(Clone)/SoldierRegisterButton");
				p.WaitFor(CARDS + "/ItemButton1");
				p.Tap(CARDS + "/ItemButton1");
				p.Tap("GuildSoldierRegisterUI(Clone)/StartButton");
				p.WaitFor(POPUP_YES);
				p.Tap(POPUP_YES);
				p.WaitForLog("[server] game party 30: 1001 0");
				p.WaitFor("GuildMazeLobbyUI(Clone)/CheckSoldierButton");
				p.Tap("GuildMazeLobbyUI(Clone)/CheckSoldierButton");
				strScreen = p.WaitFor("UIGrid/Element0/Element/Member3/NameLabel");
				Assert.Contains("Member3/NameLabel \"Hero\"", strScreen);
				Assert.Contains("Member3/Hero1StatusLabel \"Ready\"", strScreen);
				Assert.Contains("Member3/Hero2StatusLabel \"Not registered\"", strScreen);
				Assert.Contains("GuildTestSoldierUI(Clone)/QuantityLabel \"Helpers 4/60\"", strScreen);
				p.Tap("GuildTestSoldierUI(Clone)/CloseButton");
			}
		}

		// ---- rules

		/// <summary>The tables the guild screens read: guild EXP by level, the passive skills by slot and their value by level, the guild prices (past the last row the last one), the maze boss's team, the maze rank rewards each by its own ratio.</summary>
		[Fact]
		public void GuildTablesGiveLevelExpBuffsPricesAndTheMazeBoss()
		{
			DataManager pData = InProcess.Tables("GuildLevelData", "SkillData", "GuildPassive", "BillingInfo", "SpawnData", "GuildMazeMonster", "GuildRewardInfoData", "GuildMazeReward", "GuildMazeModify", "ItemEtcData");

			Assert.Equal(3000, pData.m_GuildLevelExpDic[2].m_iExpl);
			Assert.False(pData.m_GuildLevelExpDic.ContainsKey(4));		// the last level has no next one

			Assert.Equal(new[] { 301, 302, 0, 0, 0, 0, 0 }, pData.m_iGuildPassiveIDs);
			SkillData pVigor = pData.GetSkillData(pData.m_iGuildPassiveIDs[0]);
			Assert.Equal("Guild Vigor", pVigor.pSkillName);
			Assert.Equal(500f, pVigor.GetActionBaseParam(1));
			Assert.Equal(600f, pVigor.GetActionBaseParam(2));

			PriceData pCreate = pData.GetUserActionPrice(EUserActionType.EUserActionType_CreateGuild, 0);
			Assert.Equal(new[] { 2005, 100 }, new[] { pCreate.m_Type, pCreate.m_Amount });
			Assert.Equal(200, pData.GetUserActionPrice(EUserActionType.EUserActionType_GuildNameChange, 0).m_Amount);
			Assert.Equal(200, pData.GetUserActionPrice(EUserActionType.EUserActionType_GuildSkillLevelUp, 1).m_Amount);
			Assert.Equal(400, pData.GetUserActionPrice(EUserActionType.EUserActionType_GuildSkillLevelUp, 9).m_Amount);

			GuildMazeMonster pBoss = pData.GetGuildMazeMonsterItem(1503);
			Assert.Equal(1503, pBoss.m_SpawnList[0].m_ItemTID);
			Assert.Equal(1, pBoss.m_SpawnList[0].m_Boss);
			Assert.Equal(2, pData.GetGuildRewardInfoList().Count);

			// the maze's rank reward list on floor 3: row 1 is ranks 2-10, gold 1200 at its first ratio (1.5), gems 12 at its second (1.2)
			JPPacketGetGuildMazeLobbyInfoAck pMaze = new JPPacketGetGuildMazeLobbyInfoAck();
			pMaze.m_MazeLevel = 3;
			JCNetworkManager.Instance.m_GuildMazeLobbyInfo = new GuildMazeLobbyInfo(pMaze);
			GameObject pRow = new GameObject("Row");
			UILabel pGold = new GameObject("Reward1Label").AddComponent<UILabel>();
			UILabel pGems = new GameObject("Reward2Label").AddComponent<UILabel>();
			pGold.transform.parent = pRow.transform;
			pGems.transform.parent = pRow.transform;
			typeof(GuildMazeRewardPopupDragGrid).GetMethod("SetColumnInfo", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new GuildMazeRewardPopupDragGrid(), new object[] { pRow, 1 });
			Assert.Equal("Gold1800", pGold.text);
			Assert.Equal("Gem14", pGems.text);
		}

		/// <summary>GuildUI.MemberSort: best first by level, by guild points or by the leader's power; the rows are marked to be filled again.</summary>
		[Fact]
		public void MemberSortOrdersTheMembersBestFirst()
		{
			DataManager pData = InProcess.Tables("CharacterData");
			JCNetworkManager pNet = JCNetworkManager.Instance;

			JPPacketGuildMemberAck pAck = new JPPacketGuildMemberAck();
			pAck.m_DataCount = 3;
			SetMember(ref pAck.m_Data[0], "Low", 5, 900, 1001, 5);
			SetMember(ref pAck.m_Data[1], "High", 30, 100, 1001, 30);
			SetMember(ref pAck.m_Data[2], "Mid", 12, 500, 1003, 20);
			pNet.GuildMemberReset(EGUILDMEMBER.E_MYGUILDMEMBER);
			pNet.RecvGuildMemberAck(InProcess.RoundTrip(pAck));
			pNet.GuildMemberAdd();
			List<GuildMemberData> lstMember = pNet.m_lstGuildUserData[(int)EGUILDMEMBER.E_MYGUILDMEMBER];
			Assert.Equal(3, lstMember.Count);

			GuildUI pUI = new GuildUI();
			pUI.MemberSort(EGUILDMEMBER_ARRAYAL.ELEVEL, lstMember, null);
			Assert.Equal(new[] { "High", "Mid", "Low" }, Names(lstMember));
			pUI.MemberSort(EGUILDMEMBER_ARRAYAL.EGUILDPOINT, lstMember, null);
			Assert.Equal(new[] { "Low", "Mid", "High" }, Names(lstMember));
			pUI.MemberSort(EGUILDMEMBER_ARRAYAL.EPOWER, lstMember, null);
			int[] aiPower = lstMember.ConvertAll(m => pData.CalcPower(m.m_LeaderSlot)).ToArray();
			Assert.True(aiPower[0] >= aiPower[1] && aiPower[1] >= aiPower[2] && aiPower[0] > aiPower[2]);
			Assert.Equal("High", lstMember[0].m_NickName);
		}

		/// <summary>The guild lists from the wire: summaries go to the list asked for (a repeated guild updated in place, UID 0 dropped), the player's own guild with its buff levels, no guild clears it.</summary>
		[Fact]
		public void GuildSummariesFillTheListsAndThePlayersGuild()
		{
			InProcess.Data();
			JCNetworkManager pNet = JCNetworkManager.Instance;

			JPPacketGuildSummaryAck pList = new JPPacketGuildSummaryAck();
			pList.m_DataCount = 3;
			pList.m_Data[0].m_GuildUID = 11;
			pList.m_Data[0].m_GuildName = "Knights";
			pList.m_Data[1].m_GuildName = "Broken";
			pList.m_Data[2].m_GuildUID = 11;
			pList.m_Data[2].m_GuildName = "Knights II";
			pNet.GuildDataReset(EGUILDSUMMARY.E_RECOMMEND);
			pNet.RecvGuildSummaryAck(InProcess.RoundTrip(pList));
			Assert.Single(pNet.m_lstGuildInfo[(int)EGUILDSUMMARY.E_RECOMMEND]);
			Assert.Equal("Knights II", pNet.m_lstGuildInfo[(int)EGUILDSUMMARY.E_RECOMMEND][0].m_GuildName);

			JPPacketGuildSummaryAck pMine = new JPPacketGuildSummaryAck();
			pMine.m_DataCount = 1;
			pMine.m_Data[0].m_GuildUID = 12;
			pMine.m_Data[0].m_GuildName = "Dragons";
			pMine.m_Data[0].m_MasterNickName = "Merlin";
			pMine.m_Data[0].m_CurrentMemberCount = 4;
			pMine.m_Data[0].m_MaxMemberCount = 30;
			pMine.m_Data[0].m_GuildSkill = new byte[] { 2, 0, 1, 0, 0, 0, 0 };
			pNet.GuildDataReset(EGUILDSUMMARY.E_MYGUILD);
			pNet.RecvGuildSummaryAck(InProcess.RoundTrip(pMine));
			JPPacketGetMyGuildAck pAck = new JPPacketGetMyGuildAck();
			pAck.m_GuildUID = 12;
			pNet.RecvGetMyGuildAck(InProcess.RoundTrip(pAck));
			Assert.Equal("Dragons", pNet.m_pMyGuild.m_GuildName);
			Assert.Equal(4, pNet.m_pMyGuild.m_CurrentMemberCount);
			Assert.Equal(new[] { 2, 0, 1, 0, 0, 0, 0 }, pNet.m_GuildBuff[GuildBuff.MYTEAM].m_iGuildPassiveLevel);

			pNet.RecvGetMyGuildAck(InProcess.RoundTrip(new JPPacketGetMyGuildAck()));
			Assert.Null(pNet.m_pMyGuild);
			Assert.Equal(new int[7], pNet.m_GuildBuff[GuildBuff.MYTEAM].m_iGuildPassiveLevel);
		}

		/// <summary>Guild packets keep their fields through the wire: fixed-size names and lists, the war field and the maze lobby.</summary>
		[Fact]
		public void GuildPacketsRoundTrip()
		{
			JPPacketCreateGuildReq pCreate = new JPPacketCreateGuildReq();
			pCreate.m_GuildName = "Wolves";
			pCreate.m_GuildMark = 3;
			JPPacketCreateGuildReq pCreate2 = InProcess.RoundTrip(pCreate);
			Assert.Equal("Wolves", pCreate2.m_GuildName);
			Assert.Equal(3, pCreate2.m_GuildMark);
			Assert.Equal(new JPPacket().Size() + 102, pCreate.Size());

			JPPacketGetMyGuildAck pMy = new JPPacketGetMyGuildAck();
			pMy.m_GuildUID = 11;
			pMy.m_RemainGuildWarTime = 86400;
			pMy.m_DelegationState = 1;
			JPPacketGetMyGuildAck pMy2 = InProcess.RoundTrip(pMy, new JPPacket().Size() + 15);
			Assert.Equal(new long[] { 11, 86400, 1 }, new long[] { pMy2.m_GuildUID, pMy2.m_RemainGuildWarTime, pMy2.m_DelegationState });

			JPPacketGuildSummaryAck pList = new JPPacketGuildSummaryAck();
			pList.m_DataCount = 2;
			pList.m_Data[1].m_GuildUID = 12;
			pList.m_Data[1].m_GuildName = "Dragons";
			pList.m_Data[1].m_GuildNotice = "War on Friday";
			pList.m_Data[1].m_GuildJoinType = (short)EGuildJoinType.EGuildJoinType_Permit;
			pList.m_Data[1].m_GuildSkill = new byte[] { 1, 2, 3, 4, 5, 6, 7 };
			pList.m_Data[1].m_MasterNickName = "Merlin";
			JPPacketGuildSummaryAck pList2 = InProcess.RoundTrip(pList);
			Assert.Equal(2, pList2.m_DataCount);
			Assert.Equal("Dragons", pList2.m_Data[1].m_GuildName);
			Assert.Equal("War on Friday", pList2.m_Data[1].m_GuildNotice);
			Assert.Equal("Merlin", pList2.m_Data[1].m_MasterNickName);
			Assert.Equal(1, pList2.m_Data[1].m_GuildJoinType);
			Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7 }, pList2.m_Data[1].m_GuildSkill);

			JPPacketGetGuildWarBattleFieldAck pField = new JPPacketGetGuildWarBattleFieldAck();
			pField.m_MyTeam = 1;
			pField.m_EnermyTotalHp = 875;
			pField.m_DataCount = 1;
			pField.m_Data[0].m_NickName = "Merlin";
			pField.m_Data[0].m_Level = 25;
			pField.m_Data[0].m_FieldIndex = 4;
			pField.m_Data[0].m_BattleState = 2;
			JPPacketGetGuildWarBattleFieldAck pField2 = InProcess.RoundTrip(pField);
			Assert.Equal(new[] { 1, 875, 1 }, new int[] { pField2.m_MyTeam, pField2.m_EnermyTotalHp, pField2.m_DataCount });
			Assert.Equal("Merlin", pField2.m_Data[0].m_NickName);
			Assert.Equal(new[] { 25, 4, 2 }, new int[] { pField2.m_Data[0].m_Level, pField2.m_Data[0].m_FieldIndex, pField2.m_Data[0].m_BattleState });

			JPPacketGetGuildMazeLobbyInfoAck pMaze = new JPPacketGetGuildMazeLobbyInfoAck();
			pMaze.m_MazeLevel = 3;
			pMaze.m_BossTID = 1503;
			pMaze.m_MaxHP = 100000;
			pMaze.m_CurHP = 64000;
			pMaze.m_RewardList[5].m_RewardType = 3;
			pMaze.m_RewardList[5].m_ItemTID = 2004;
			pMaze.m_RewardList[5].m_Quantity = 3000;
			GuildMazeLobbyInfo pInfo = new GuildMazeLobbyInfo(InProcess.RoundTrip(pMaze));
			Assert.Equal(new long[] { 3, 1503, 100000, 64000 }, new long[] { pInfo.m_MazeLevel, pInfo.m_EnemyTID, pInfo.m_MaxHP, pInfo.m_CurHP });
			Assert.Equal(1, pInfo.GetRewardTypeCount(3));
			Assert.Equal(2004, pInfo.GetRewardItemID(3, 0));
			Assert.Equal(3000, pInfo.GetRewardItemCount(3, 0));
			Assert.Equal(0, pInfo.GetRewardItemID(3, 1));
		}

		// ---- helpers

		// the account's player is the master of Knights (Arthur a member), so the guild's screens open
		static readonly Action<string> MakeHeroMaster = PlayerSession.Edit("account.json",
			"\"m_NickName\": \"Arthur\", \"m_Level\": 20, \"m_MemberType\": 3", "\"m_NickName\": \"Arthur\", \"m_Level\": 20, \"m_MemberType\": 1",
			"{ \"m_GuildUID\": 11, \"m_NickName\": \"Gawain\"", "{ \"m_GuildUID\": 11, \"m_NickName\": \"Hero\", \"m_Level\": 8, \"m_MemberType\": 3, \"m_LeaderSlot\": { \"m_TID\": 1001, \"m_Level\": 12 } },\n\t\t{ \"m_GuildUID\": 11, \"m_NickName\": \"Gawain\"",
			"\"m_MasterNickName\": \"Arthur\"", "\"m_MasterNickName\": \"Hero\"",
			"\"m_CurrentMemberCount\": 2, \"m_MaxMemberCount\": 30, \"m_GuildJoinType\": 0", "\"m_CurrentMemberCount\": 3, \"m_MaxMemberCount\": 30, \"m_GuildJoinType\": 0");

		static void OpenGuild(PlayerSession p)
		{
			p.LoginToLobby();
			p.Tap("LobbyUI(Clone)/GuildButton");
			Assert.Contains("MyGuildNameLabel \"Knights\"", p.WaitFor("GuildUI(Clone)/GuildMenu/GuildWarButton"));
		}

		// from the war lobby: the enemy's field, Merlin's start screen (the same for both attacks, checked on the first: his
		// parties with their HP and SP, the player's), the player's party iParty picked and the attack on his party iParty;
		// the field's screen
		static string AttackMerlin(PlayerSession p, int iParty)
		{
			p.Tap("GuildWarLobbyUI(Clone)/GuildWarButton");
			string strScreen = p.WaitFor("Position1/Slot1/NickName");
			Assert.Contains("GuildWarUI(Clone)/Front/Position/Position1/Slot1/NickName \"Lv.25 Merlin\"", strScreen);
			p.Tap("GuildWarUI(Clone)/Front/Position/Position1/Slot1");
			string strStart = p.WaitFor("GuildWarStartUI(Clone)/AttackButton" + iParty);
			if (iParty == 1)
			{
				Assert.Contains("GuildWarStartUI(Clone)/EnemyLabel \"Lv.25 Merlin\"", strStart);
				Assert.Contains("GuildWarStartUI(Clone)/Enemy1Hero1/LevelLabel \"Lv.24\"", strStart);
				Assert.Contains("GuildWarStartUI(Clone)/Enemy1Hero2/HPSprite [HPBar]", strStart);
				Assert.DoesNotContain("Enemy1Hero2/SPSprite", strStart);		// his archer has no SP left
				Assert.Contains("GuildWarStartUI(Clone)/Enemy2Hero1/LevelLabel \"Lv.1\"", strStart);
				Assert.Contains("GuildWarStartUI(Clone)/MyParty1/My1Hero2/LevelLabel \"Lv.12\"", strStart);
				Assert.Contains("GuildWarStartUI(Clone)/MyParty2/My2Hero1/LevelLabel \"Lv.8\"", strStart);
			}
			p.Tap("GuildWarStartUI(Clone)/MyParty" + iParty);
			strStart = p.Screen();
			Assert.Contains("GuildWarStartUI(Clone)/MyParty" + iParty + "/MyParty" + iParty + "Select [PartySelect]", strStart);
			Assert.DoesNotContain("MyParty" + (3 - iParty) + "Select", strStart);
			p.Tap("GuildWarStartUI(Clone)/AttackButton" + iParty);
			return strScreen;
		}

		// party iParty of the war: its edit button, the heroes' cards, its confirm button
		static void RegisterWarParty(PlayerSession p, int iParty, string[] astrCards)
		{
			p.Tap("GuildFormationUI(Clone)/Party" + iParty + "/PartyEditButton");
			p.WaitFor(CARDS + "/" + astrCards[0]);
			foreach (string strCard in astrCards)
				p.Tap(CARDS + "/" + strCard);
			p.Frames(20);		// the heroes' icons fly to their slots first
			p.Tap("GuildFormationUI(Clone)/Party" + iParty + "/PartyOkButton");
		}

		static void SetMember(ref GUILD_MEMBER_SUMMARY pMember, string strName, int iLevel, int iPoint, int iLeaderTID, int iLeaderLevel)
		{
			pMember.m_GuildUID = 11;
			pMember.m_NickName = strName;
			pMember.m_Level = iLevel;
			pMember.m_DonatePoint = iPoint;
			pMember.m_LeaderSlot.m_TID = iLeaderTID;
			pMember.m_LeaderSlot.m_Level = (byte)iLeaderLevel;
			pMember.m_LeaderSlot.m_Grade = 1;
			pMember.m_LeaderSlot.m_Rare = 3;
		}

		static string[] Names(List<GuildMemberData> lstMember)
		{
			return lstMember.ConvertAll(m => m.m_NickName).ToArray();
		}
	}
}
