using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Arena PvP, the world arena, explore voyages and the explore search, through the program's own start; then the rules they rest on.</summary>
	public class ArenaTests
	{
		/// <summary>J14: the arena lobby shows rank, opponents and reward bands; records, a party, the top ranks; a battle against an opponent's defense team, its result, back to the arena.</summary>
		[Fact]
		public void ArenaShowsOpponentsRecordsRanksAndStartsABattle()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/ArenaButton");
				p.WaitFor("PvpSelUI(Clone)/Arena");
				p.Tap("PvpSelUI(Clone)/Arena");
				string s = p.WaitFor("ArenaUI(Clone)/ListPanel/Item1/UserLabel");
				Assert.Contains("ArenaUI(Clone)/Info/MyRankingLabel \"Rank 42\"", s);
				Assert.Contains("ArenaUI(Clone)/Info/MedalLabel \"Grade: Gold\"", s);
				Assert.Contains("ArenaUI(Clone)/Info/PlayCountLabel \"Entries 4/5 (next in 00:", s);
				Assert.Contains("ArenaUI(Clone)/TopUser/UserLabel \"Lv.30 Champion\"", s);
				Assert.Contains("ArenaUI(Clone)/ListPanel/Item1/UserLabel \"Lv.9 Rival\"", s);
				Assert.Contains("ArenaUI(Clone)/ListPanel/Item2/UserLabel \"Lv.7 Squire\"", s);
				Assert.DoesNotContain("ArenaUI(Clone)/ListPanel/Item3/", s);
				Assert.Contains("UIGrid/Element2/Element/RankingLabel \"Rank 11-100\"", s);

				p.Tap("ArenaUI(Clone)/RecordButton");
				s = p.WaitFor("ArenaRecordUI(Clone)/RecordPanel/Scroll/Grid/Item1/Element/UserLabel");
				Assert.Contains("Grid/Item0/Element/VictoryLabel \"[88f513]▲4\"", s);
				Assert.Contains("Grid/Item1/Element/UserLabel \"Lv.7 Squire\"", s);
				Assert.Contains("Grid/Item1/Element/VictoryLabel \"[f83535]▼2\"", s);
				p.Tap("ArenaRecordUI(Clone)/RecordPanel/Scroll/Grid/Item0/Element/PartyButton");
				s = p.WaitFor("ArenaPartyUI(Clone)/LeftPanel/UserLabel");
				Assert.Contains("ArenaPartyUI(Clone)/LeftPanel/HeroIcon2/LevelLabel \"Lv.10\"", s);
				p.Tap("ArenaPartyUI(Clone)/CloseButton");
				p.Tap("ArenaRecordUI(Clone)/CloseButton");

				p.Tap("ArenaUI(Clone)/TopRankingButton");
				s = p.WaitFor("ArenaRankingUI(Clone)/RecordPanel/Scroll/Grid/Item1/Element/UserLabel");
				Assert.Contains("Grid/Item0/Element/UserLabel \"Lv.30 Champion\"", s);
				Assert.Contains("Grid/Item1/Element/TrophyImg [GradeIcon2]", s);
				p.Tap("ArenaRankingUI(Clone)/CloseButton");

				int iFrom = p.Log().Length;
				p.Tap("ArenaUI(Clone)/ListPanel/Item1/BattleButton");
				s = p.WaitFor("ArenaStartUI(Clone)/Panel/UserLabel");
				Assert.Contains("ArenaStartUI(Clone)/Panel/UserLabel \"Lv.9 Rival\"", s);
				Assert.Contains("ArenaStartUI(Clone)/HeroIcon3/LevelLabel \"Lv.8\"", s);		// the arena party
				p.Tap("ArenaStartUI(Clone)/HeroIcon3");		// the party editor opens
				p.WaitFor("FormationUI(Clone)/AutoPartyButton");
				p.Tap("ArenaStartUI(Clone)/HeroIcon3");		// the mage leaves the defense team
				p.WaitFor("ArenaStartUI(Clone)/HeroIcon3/LevelLabel \" \"");
				p.Tap("ArenaStartUI(Clone)/StartButton");
				Assert.Contains("\"The party has empty slots. Start anyway?\"", p.WaitFor("popupUI(Clone)/TwoButtons/PopupOKButton"));
				p.Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
				p.WaitForLog(")JPPacketArenaStartBattleReq", iFrom);
				string strLog = p.Log().Substring(iFrom);
				Assert.Contains("JPPacketArenaReservedBattleReq", strLog);
				Assert.Matches("\\[server\\] game party 2: (1001 1002|1002 1001) 0 0 0", strLog);

				// Rival's defense team (levels 11 and 10) faces the two heroes; the end answer's rank change shows
				s = p.WaitFor("GameUI(Clone)/Anchor/ArenaPanel/ArenaEnemyLabel \"Rival\"", 3000);
				Assert.Contains("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo3/CHLevel \"11\"", s);
				Assert.Contains("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo4/CHLevel \"10\"", s);
				Assert.DoesNotContain("ChInfo5", s);
				s = p.WaitFor("ArenaResultUI(Clone)/QuitButton", 6000);
				Assert.Contains("ArenaResultUI(Clone)/RcordLabel \"Rank 4\"", s);
				Assert.Contains("ArenaResultUI(Clone)/RankingLabel \"[88f513]▲38\"", s);
				p.WaitForLog(")JPPacketArenaEndBattleReq", iFrom);
				p.Tap("ArenaResultUI(Clone)/QuitButton");
				p.WaitFor("ArenaUI(Clone)/ListPanel/Item1/BattleButton");

				// the mage back in the team on the start screen: the arena screen shown again has the power of three (1733 for two)
				p.Tap("ArenaUI(Clone)/ListPanel/Item1/BattleButton");
				p.WaitFor("ArenaStartUI(Clone)/Panel/UserLabel");
				p.Tap("ArenaStartUI(Clone)/HeroIcon3");
				p.WaitFor("Grid/Item1/Element/ItemButton3/NameLabel \"Mage\"");
				p.Tap("FormationUI(Clone)/PartyEditPanel/Scroll/Grid/Item1/Element/ItemButton3");
				p.WaitFor("ArenaStartUI(Clone)/HeroIcon3/LevelLabel \"Lv.12\"");
				p.Tap("ArenaStartUI(Clone)/CloseButton");
				Assert.Matches("Info/PowBox/Number1 \\[2\\]\n.*Number2 \\[5\\]\n.*Number3 \\[4\\]\n.*Number4 \\[2\\]", p.WaitFor("ArenaUI(Clone)/ListPanel/Item1/BattleButton"));
			}
		}

		/// <summary>J15: the last season's reward; the world arena lobby shows my grade, the ban votes and the top rankers; a ban vote, the rankings with a ranker's party, a battle against the opponent the start answer names, its result, back to the start screen.</summary>
		[Fact]
		public void WorldArenaVotesBansShowsRankingsAndStartsABattle()
		{
			// the server has a season reward to hand over when the player comes in
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("account.json", "\"m_lstLoginPush\": [", "\"m_PushBefore\": { \"JPPacketWorldArenaEnterReq\": [\"JPPacketWorldArenaLastRewardInfoAck\"] },\n\"m_lstLoginPush\": [")))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/ArenaButton");
				p.WaitFor("PvpSelUI(Clone)/Combinearena");
				p.Tap("PvpSelUI(Clone)/Combinearena");
				string s = p.WaitFor("CombineArenaRewardPopupUI(Clone)/RegulationLabel");
				Assert.Contains("CombineArenaRewardPopupUI(Clone)/RankLabel \"Gold reward\"", s);
				Assert.Contains("CombineArenaRewardPopupUI(Clone)/RegulationLabel \"Rank 48 (1320 pts)\"", s);
				Assert.Contains("CombineArenaRewardPopupUI(Clone)/ItemIcon2/QuantityLabel \"5000\"", s);
				Assert.DoesNotContain("ItemIcon3", s);
				p.Tap("CombineArenaRewardPopupUI(Clone)/PopupOKButton");
				p.Frames(5);
				s = p.WaitFor("CombineArenaLobbyUI(Clone)/MyInfo/3Line/MyRankLabel");
				Assert.DoesNotContain("CombineArenaRewardPopupUI", s);
				Assert.Contains("CombineArenaLobbyUI(Clone)/MyInfo/3Line/MyRankLabel \"Rank 57 (1180 pts)\"", s);
				Assert.Contains("CombineArenaLobbyUI(Clone)/MyInfo/3Line/MyWinLoseLabel \"8W 4L, 2 in a row\"", s);
				Assert.Contains("CombineArenaLobbyUI(Clone)/MyInfo/3Line/MyWinningRateLabel \"Win rate 66.66%\"", s);
				Assert.Contains("CombineArenaLobbyUI(Clone)/Vote/Hero1/PercentLabel \"50%\"", s);
				Assert.Contains("CombineArenaLobbyUI(Clone)/Rank1/RankNameLabel \"#1 Warlord\"", s);
				Assert.Contains("CombineArenaLobbyUI(Clone)/Rank1/RankServerLabel \"Stand-in 2\"", s);

				int iFrom = p.Log().Length;
				p.Tap("CombineArenaLobbyUI(Clone)/VoteButton");
				s = p.WaitFor("VotePopupUI(Clone)/HeroPanel/Scroll/Grid/Item1/Element/ItemButton3/NameLabel");
				Assert.Contains("VotePopupUI(Clone)/VoteNumPanel/Hero1/HeroNameLabel \"Mage\"", s);
				p.Tap("VotePopupUI(Clone)/AutoSelectButton");
				p.WaitFor("VotePopupUI(Clone)/BanCountLabel \"0\"");
				p.Tap("VotePopupUI(Clone)/SelectButton");
				p.WaitFor("popupUI(Clone)/TwoButtons/PopupOKButton");
				p.Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
				p.WaitForLog(")JPPacketWorldArenaBanAck", iFrom);
				p.Tap("VotePopupUI(Clone)/CloseButton");

				// the rankings open on the ranks around mine, then the top ranks, one tab ticked
				p.Tap("CombineArenaLobbyUI(Clone)/ListButton");
				s = p.WaitFor("Grid/Item1/Element/ListUserNameLabel \"Neighbor\"");
				Assert.Contains("Grid/Item0/Element/ListUserNameLabel \"Hero\"", s);
				Assert.Contains("CombineArenaPopupUI(Clone)/SortMyRank (x)", s);
				// a ranker's party is the one of the ranker tapped
				p.Tap("CombineArenaPopupUI(Clone)/RankList/Panel(Clipped View)/Grid/Item1/Element/ViewButton");
				s = p.WaitFor("CombineArenaPartyUI(Clone)/LeftPanel/UserLabel \"Lv.9 Neighbor\"");
				Assert.Contains("CombineArenaPartyUI(Clone)/LeftPanel/HeroIcon2/LevelLabel \"Lv.9\"", s);
				Assert.DoesNotContain("CombineArenaPartyUI(Clone)/LeftPanel/HeroIcon3/RareImg", s);
				p.Tap("CombineArenaPartyUI(Clone)/CloseButton");
				p.Tap("CombineArenaPopupUI(Clone)/SortTopRanker");
				s = p.WaitFor("Grid/Item1/Element/ListUserNameLabel \"Valkyrie\"");
				Assert.Contains("Grid/Item0/Element/ListUserNameLabel \"Warlord\"", s);
				Assert.Contains("Grid/Item0/Element/ListPointLabel \"2600 pts\"", s);
				Assert.Contains("CombineArenaPopupUI(Clone)/SortMyRank ( )", s);
				p.Tap("CombineArenaPopupUI(Clone)/CloseButton");

				iFrom = p.Log().Length;
				p.Tap("CombineArenaLobbyUI(Clone)/ReadyButton");
				s = p.WaitFor("CombineArenaStartUI(Clone)/HonorArenaPoint");
				Assert.Contains("CombineArenaStartUI(Clone)/HonorArenaPoint \"3/5 (00:", s);
				Assert.Contains("CombineArenaStartUI(Clone)/HeroIcon3/LevelLabel \"Lv.8\"", s);		// the world arena party
				p.Tap("CombineArenaStartUI(Clone)/StartButton");
				p.WaitForLog(")JPPacketWorldArenaBattleStartReq", iFrom);
				Assert.Contains("[server] game party 16: 1001 1002 1003", p.Log().Substring(iFrom));

				// Neighbor's team from the start answer (levels 10 and 9) after the three heroes; the end answer's score and rank show
				s = p.WaitFor("GameUI(Clone)/Anchor/ArenaPanel/ArenaEnemyLabel \"Neighbor\"", 3000);
				Assert.Contains("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo4/CHLevel \"10\"", s);
				Assert.Contains("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo5/CHLevel \"9\"", s);
				Assert.DoesNotContain("ChInfo6", s);
				s = p.WaitFor("CombineArenaResultUI(Clone)/QuitButton", 6000);
				Assert.Contains("CombineArenaResultUI(Clone)/RankingLabel \"1,205[88f513](▲25)\"", s);
				Assert.Contains("CombineArenaResultUI(Clone)/RcordLabel \"50\"", s);
				p.WaitForLog(")JPPacketWorldArenaBattleEndReq", iFrom);
				p.Tap("CombineArenaResultUI(Clone)/QuitButton");
				p.WaitFor("CombineArenaStartUI(Clone)/StartButton");
			}
		}

		/// <summary>J17: the ships at sea with their loot so far and the compasses in the top bar, a sailing ship's party, loot from a finished voyage, a ship sent out, the repeat options of a search.</summary>
		[Fact]
		public void ExploreShowsShipsCollectsLootAndSendsAShip()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/ExploreButton");
				string s = p.WaitFor("ExploreUI(Clone)/Info2/ShipButton0/SpeedLabel");
				Assert.Contains("ExploreUI(Clone)/ShipHoldLabel \"1/3\"", s);
				Assert.Contains("ExploreUI(Clone)/Info1/ShipButton0/RewardLabel \"2800\"", s);		// 5 of 10 hours at 600, 200 plundered
				Assert.Contains("ExploreUI(Clone)/Info1/ShipButton0/RemainTimeLabel \"0", s);
				Assert.Contains("ExploreUI(Clone)/Info2/ShipButton0/RewardImg [PotionIcon]", s);
				Assert.Contains("ALLBG(Clone)/TopMenu/CoinButton/CoinPoint \"[1FFFFC]90[FFFFFF]/30\"", s);		// the compasses, not the stamina
				Assert.Contains("ALLBG(Clone)/TopMenu/ExploreCoinSprite [ExploreCoinIcon]", s);		// explore's search is priced in paid gems

				p.Tap("ExploreUI(Clone)/Info1/ShipButton0");
				s = p.WaitFor("ShipInfoUI(Clone)/RewardLabel");
				Assert.Contains("ShipInfoUI(Clone)/SpeedLabel \"600/1h\"", s);
				Assert.Contains("ShipInfoUI(Clone)/HeroIcon1/LevelLabel \"Lv.10\"", s);
				p.Tap("ShipInfoUI(Clone)/CloseButton");
				p.Frames(30);

				int iFrom = p.Log().Length;
				p.Tap("ExploreUI(Clone)/Info2/ShipButton0");
				s = p.WaitFor("ExploreRewardUI(Clone)/Reward2/QuantityLabel");
				Assert.Contains("ExploreRewardUI(Clone)/Reward1/QuantityLabel \"x20\"", s);
				Assert.Contains("ExploreRewardUI(Clone)/Reward2/QuantityLabel \"300\"", s);
				Assert.Contains("[server] game voyage end 103", p.Log().Substring(iFrom));
				p.Tap("ExploreRewardUI(Clone)/CloseButton");
				p.Frames(30);
				Assert.DoesNotContain("ExploreUI(Clone)/Info2/ShipButton0", p.Screen());

				iFrom = p.Log().Length;
				p.Tap("ExploreUI(Clone)/Info1/ExploreButton");
				p.WaitFor("ExplorePopupUI(Clone)/ExplorePanel/StartButton1");
				p.Tap("ExplorePopupUI(Clone)/ExplorePanel/StartButton1");
				s = p.WaitFor("ExploreStartUI(Clone)/HeroIcon1/LevelLabel");
				Assert.Contains("ExploreStartUI(Clone)/HeroIcon1/LevelLabel \"Lv.12\"", s);		// the first ship's party
				p.Tap("ExploreStartUI(Clone)/StartButton");
				Assert.Contains("\"The party has empty slots. Start anyway?\"", p.WaitFor("popupUI(Clone)/TwoButtons/PopupOKButton"));
				p.Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
				s = p.WaitFor("ExploreUI(Clone)/Info1/ShipButton1/SpeedLabel");
				Assert.Contains("[server] game voyage 101 area 1 hours type 1", p.Log().Substring(iFrom));
				Assert.Contains("ExploreUI(Clone)/Info1/ShipButton0/RemainTimeLabel \"0", s);
				Assert.Contains("ExploreUI(Clone)/ShipHoldLabel \"1/3\"", s);		// ship 103, back from its voyage

				p.Tap("ExploreUI(Clone)/Info1/OptionButton");
				p.WaitFor("ContinueOptionOtherUI(Clone)/ContinentCountSlot/LevelLabel \"1\"");		// the first sea's repeat options: one search
			}
		}

		/// <summary>J18: a search of a sea finds pirates, who face the area's sailing parties and are fought for loot; another finds a player's fleet to fight; another finds gold.</summary>
		[Fact]
		public void ExploreSearchFindsPiratesToFightOrGold()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/ExploreButton");
				p.WaitFor("ExploreUI(Clone)/Info1/SearchButton");
				int iFrom = p.Log().Length;
				p.Tap("ExploreUI(Clone)/Info1/SearchButton");
				string s = p.WaitFor("SearchStartUI(Clone)/Party1/StartButton");
				Assert.Contains("SearchStartUI(Clone)/TitleFont/NameLabel \"Pirates sighted!\"", s);
				Assert.Contains("SearchStartUI(Clone)/UserLabel \"Lv.5\"", s);		// ExploreEnemyInfo 1
				Assert.Contains("SearchStartUI(Clone)/EnemyUser/EnemyIcon2/LevelLabel \"Lv.2\"", s);
				Assert.Contains("SearchStartUI(Clone)/Party1/HeroIcon1/LevelLabel \"Lv.10\"", s);		// ship 102's party, sailing in sea 1
				Assert.Contains("SearchStartUI(Clone)/Party1/ShipLabel \"2\"", s);
				Assert.Contains("JPPacketExploreSearchPirateAck", p.Log().Substring(iFrom));
				p.Tap("SearchStartUI(Clone)/Party1/StartButton");
				p.WaitForLog(")JPPacketExploreStartBattleReq", iFrom);

				// the crew of ExploreEnemyInfo 1 (two of level 2) against the archer; the end answer's loot, back to the sea
				s = p.WaitFor("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo3/CHLevel", 3000);
				Assert.Contains("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo1/CHLevel \"10\"", s);
				Assert.Contains("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo3/CHLevel \"2\"", s);
				s = p.WaitFor("ExploreResultUI(Clone)/MenuButton/QuitButton", 6000);
				Assert.Contains("ExploreResultUI(Clone)/Victory/RewardPanel/Scroll/Grid/Reward1/QuantityLabel \"800\"", s);
				Assert.Contains("ExploreResultUI(Clone)/Victory/RewardPanel/Scroll/Grid/Reward2/QuantityLabel \"x5\"", s);
				p.WaitForLog(")JPPacketExploreEndBattleReq", iFrom);
				p.Tap("ExploreResultUI(Clone)/MenuButton/QuitButton");
				p.WaitFor("ExploreUI(Clone)/Info1/SearchButton");
			}

			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("account.json", "\"m_ExploreSearchFind\": \"JPPacketExploreSearchPirateAck\"", "\"m_ExploreSearchFind\": \"JPPacketExploreSearchEnemyAck\"")))
			{
				// Raider's defense party (levels 9 and 8) comes to the battle
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/ExploreButton");
				p.WaitFor("ExploreUI(Clone)/Info1/SearchButton");
				p.Tap("ExploreUI(Clone)/Info1/SearchButton");
				p.WaitFor("SearchStartUI(Clone)/Party1/StartButton");
				p.Tap("SearchStartUI(Clone)/Party1/StartButton");
				string s = p.WaitFor("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo3/CHLevel", 3000);
				Assert.Contains("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo2/CHLevel \"9\"", s);
				Assert.Contains("GameUI(Clone)/Anchor/ChInfoPanel/ChInfo3/CHLevel \"8\"", s);
				Assert.DoesNotContain("ChInfo4", s);
				p.WaitFor("ExploreResultUI(Clone)", 6000);
				Assert.Matches("send - \\(\\d+\\)JPPacketExploreEndBattleReq", p.Log());
			}

			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("account.json", "\"m_ExploreSearchFind\": \"JPPacketExploreSearchPirateAck\"", "\"m_ExploreSearchFind\": \"JPPacketExploreSearchGoldAck\"")))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/ExploreButton");
				p.WaitFor("ExploreUI(Clone)/Info1/SearchButton");
				p.Tap("ExploreUI(Clone)/Info1/SearchButton");
				string s = p.WaitFor("ExploreRewardUI(Clone)/Reward1/QuantityLabel");
				Assert.Contains("ExploreRewardUI(Clone)/Reward1/QuantityLabel \"1500\"", s);
				Assert.DoesNotContain("SearchStartUI(Clone)", s);
			}
		}

		/// <summary>The arena and world arena answers as the client keeps them: opponents sorted by rank, times made absolute, bans split by league, ranks sorted, score changes.</summary>
		[Fact]
		public void ArenaAnswersAreKeptSortedAndTimed()
		{
			JCNetworkManager pNet = JCNetworkManager.Instance;
			InProcess.Data();

			JPPacketArenaRecommendListAck pList = new JPPacketArenaRecommendListAck();
			pList.m_DataCount = 3;
			pList.m_Data[0] = User("Thirty", 30);
			pList.m_Data[1] = User("Ten", 10);
			pList.m_Data[2] = User("Twenty", 20);
			pList.m_Data[3] = User("Unused", 1);
			pList = InProcess.RoundTrip(pList);
			Assert.Equal(5, pList.m_Data[1].m_DefenseSlot.Length);
			pNet.RecvArenaRecommendListAck(pList);
			Assert.Equal(3, pNet.m_pArenaInfo.m_RecommendCount);
			Assert.Equal(new[] { "Ten", "Twenty", "Thirty", "Unused" }, Array.ConvertAll(pNet.m_pArenaInfo.m_RecommendData, d => d.m_NickName));

			// remaining seconds become a time; GetRemainTime counts down to it
			JPPacketArenaMyInfoAck pMine = new JPPacketArenaMyInfoAck();
			pMine.m_Data = User("Hero", 42);
			pMine.m_Data.m_ArenaPointRecoveryTime = 1800;
			pMine.m_RewardRemainSecond = 3600;
			pNet.RecvArenaMyInfoAck(InProcess.RoundTrip(pMine));
			Assert.InRange(DataManager.Instance().GetRemainTime(pNet.m_pArenaInfo.m_MyData.m_ArenaPointRecoveryTime), 1799, 1800);
			Assert.InRange(DataManager.Instance().GetRemainTime(pNet.m_pArenaInfo.m_ArenaRewardTime), 3599, 3600);
			Assert.Matches("^00:(29:59|30:00)$", DataManager.Instance().GetRemainTimeString(pNet.m_pArenaInfo.m_MyData.m_ArenaPointRecoveryTime));

			JPPacketArenaRecordAck pRecord = new JPPacketArenaRecordAck();
			pRecord.m_DataCount = 1;
			pRecord.m_Data[0].m_NickName = "Rival";
			pRecord.m_Data[0].m_Win = 2;
			pRecord.m_Data[0].m_ModifyRank = 3;
			pRecord.m_Data[0].m_Revenge = 1;
			pNet.RecvArenaRecordAck(InProcess.RoundTrip(pRecord));
			Assert.Equal(1, pNet.m_pArenaInfo.m_RecordCount);
			Assert.Equal("Rival", pNet.m_pArenaInfo.m_pRecordData[0].m_NickName);
			Assert.Equal(2, pNet.m_pArenaInfo.m_pRecordData[0].m_Win);
			Assert.Equal(1, pNet.m_pArenaInfo.m_pRecordData[0].m_Revenge);

			JPPacketArenaEndBattleAck pEnd = new JPPacketArenaEndBattleAck();
			pEnd.m_ModifyRank = 4;
			pNet.RecvArenaEndBattleAck(InProcess.RoundTrip(pEnd));
			Assert.Equal(4, ArenaResultUI.m_iChangeRank);

			// bans: the votes are every entry with a hero, this league's bans those with a state
			JPPacketWorldArenaBanDataAck pBan = new JPPacketWorldArenaBanDataAck();
			pBan.m_DataCount = 4;
			pBan.m_Data[0] = Ban(1003, 40, 0);
			pBan.m_Data[1] = Ban(0, 99, 0);
			pBan.m_Data[2] = Ban(1002, 30, 1);
			pBan.m_Data[3] = Ban(1001, 25, 0);
			pNet.RecvWorldArenaBanDataAck(InProcess.RoundTrip(pBan));
			Assert.Equal(3, pNet.m_pWorldArenaInfo.m_BanCharacterInfo.Length);
			Assert.Single(pNet.m_pWorldArenaInfo.m_NowLeagueBanCharacterInfo);
			Assert.True(pNet.m_pWorldArenaInfo.IsBanCharacter(1002));
			Assert.False(pNet.m_pWorldArenaInfo.IsBanCharacter(1003));

			// the top rankers without a name are dropped, the rest sorted by rank (0 last)
			JPPacketWorldArenaRankerDataAck pRankers = new JPPacketWorldArenaRankerDataAck();
			pRankers.m_DataCount = 3;
			pRankers.m_Data[0].m_NickName = "Unranked";
			pRankers.m_Data[1].m_NickName = "Second";
			pRankers.m_Data[1].m_Rank = 2;
			pRankers.m_Data[2].m_NickName = "First";
			pRankers.m_Data[2].m_Rank = 1;
			pNet.RecvWorldArenaRankerDataAck(InProcess.RoundTrip(pRankers));
			Assert.Equal(new[] { "First", "Second", "Unranked" }, Array.ConvertAll(pNet.m_pWorldArenaInfo.m_pRankerData, d => d.m_NickName));
			pRankers.m_Data[0].m_NickName = pRankers.m_Data[1].m_NickName = pRankers.m_Data[2].m_NickName = "";
			pNet.RecvWorldArenaRankerDataAck(pRankers);
			Assert.Equal(3, pNet.m_pWorldArenaInfo.m_RankerCount);		// no named ranker: the old list stays

			// a battle: the enemy comes from the start answer, the score change from the end answer
			JPPacketWorldArenaScoreDataAck pScore = new JPPacketWorldArenaScoreDataAck();
			pScore.m_Score = 1180;
			pNet.RecvWorldArenaScoreDataAck(InProcess.RoundTrip(pScore));
			JPPacketWorldArenaBattleStartAck pStart = new JPPacketWorldArenaBattleStartAck();
			pStart.m_EnemyNickName = "Neighbor";
			pStart.m_EnemyArenaSlot[5].m_TID = 1003;
			pStart.m_Score = 1180;
			pNet.RecvWorldArenaBattleStartAck(InProcess.RoundTrip(pStart));
			Assert.Equal("Neighbor", pNet.m_pWorldArenaInfo.m_BattleUser.m_NickName);
			Assert.Equal(1003, pNet.m_pWorldArenaInfo.m_BattleUser.m_ArenaSlot[5].m_TID);
			JPPacketWorldArenaBattleEndAck pWorldEnd = new JPPacketWorldArenaBattleEndAck();
			pWorldEnd.m_Score = 1155;
			pWorldEnd.m_WeeklyWin = 8;
			pNet.RecvWorldArenaBattleEndAck(InProcess.RoundTrip(pWorldEnd));
			Assert.Equal(-25, CombineArenaResultUI.m_ChageScore);
			Assert.Equal(8, pNet.m_pWorldArenaInfo.m_MyData.m_WeeklyWin);
		}

		/// <summary>The arena rank bands (RankingPVP): the band holding a rank, its grade and reward box; the world arena's rank and win/lose rewards.</summary>
		[Fact]
		public void ArenaRankBandsAndWorldArenaRewardsComeFromTheTables()
		{
			DataManager pData = InProcess.Tables("RankingPVP", "WorldArenaReward");

			Assert.Equal(3, pData.GetRankingPVPListSize());
			RankingPVP pBand = pData.GetRankingPVPItem(1);
			Assert.Equal(new[] { 2, 10, 2, 2101 }, new[] { pBand.GetMinRanking(), pBand.GetMaxRanking(), pBand.GetRating(), pBand.GetReward() });
			Assert.Null(pData.GetRankingPVPItem(3));

			// the reward list marks the band holding the player's rank; a rank in no band marks none
			ArenaRewardDragGrid pGrid = new ArenaRewardDragGrid();
			FieldInfo pIndex = typeof(ArenaRewardDragGrid).GetField("m_RankIndex", BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (int[] pCase in new[] { new[] { 1, 0 }, new[] { 2, 1 }, new[] { 10, 1 }, new[] { 42, 2 }, new[] { 101, -1 }, new[] { 0, -1 } })
			{
				pGrid.SetRank(pCase[0]);
				Assert.Equal(pCase[1], (int)pIndex.GetValue(pGrid));
			}

			// kind 0 rows are the season's rank rewards, kind 1 the win and lose rewards
			Assert.Equal(2, pData.m_WorldArenaRankRewardList.Count);
			WorldArenaReward pTop = pData.m_WorldArenaRankRewardList[0];
			Assert.Equal(new[] { 0, 10, 2005, 100, 2004, 10000 }, new[] { pTop.iRankMin, pTop.iRankMax, pTop.pPrice[0].GetType1(), pTop.pPrice[0].m_Amount, pTop.pPrice[1].GetType1(), pTop.pPrice[1].m_Amount });
			Assert.Equal(2, pData.m_WorldArenaWinLoseRewardList.Count);
			Assert.Equal(new[] { 2, 1000 }, new[] { pData.m_WorldArenaWinLoseRewardList[0].iScore, pData.m_WorldArenaWinLoseRewardList[0].pPrice[0].m_Amount });
		}

		/// <summary>A voyage's loot so far: the hours passed times the rate, up to the voyage's hours, less what was plundered; the explore answers' wire form.</summary>
		[Fact]
		public void VoyageLootGrowsWithTimeUpToItsHoursLessPlunder()
		{
			InProcess.Data();
			long lNow = JCNetworkManager.Instance.GetNowTicks();
			Assert.Equal("2800", Loot(3, 600, 200, lNow + 5 * 3600));		// 5 of 10 hours
			Assert.Equal("20", Loot(1, 20, 0, lNow));						// done: all of its hour
			Assert.Equal("20", Loot(1, 20, 0, lNow - 7200));				// long done: still one hour's worth
			Assert.Equal("0", Loot(2, 100, 0, lNow + 4 * 3600));			// more time left than the voyage has
			Assert.Equal("0", Loot(1, 20, 50, lNow));						// plundered more than it found
			Assert.Equal("100", Loot(2, 100, 0, lNow + 2 * 3600));		// 1 of 3 hours

			ExploreUIShopSlot pSlot = new ExploreUIShopSlot();
			pSlot.m_ProbeShipDesc = new MyShipData();
			pSlot.m_ProbeShipDesc.m_VoyageFinishTime = lNow + 60;
			Assert.InRange(pSlot.GetTime(), 60, 61);

			// the ships' status, as the explore screen reads it
			JPPacketExploreStatusAck pStatus = new JPPacketExploreStatusAck();
			pStatus.m_DataCount = 2;
			pStatus.m_ExploreShipDesc[1].m_ShipUID = 102;
			pStatus.m_ExploreShipDesc[1].m_ShipState = 2;
			pStatus.m_ExploreShipDesc[1].m_AreaType = 1;
			pStatus.m_ExploreShipDesc[1].m_HourType = 3;
			pStatus.m_ExploreShipDesc[1].m_VoyageFinishTime = 18000;
			pStatus.m_ExploreShipDesc[1].m_PlunderQuantity = 200;
			pStatus.m_ExploreShipDesc[1].m_PlaySlotType = (short)EPlaySlotType.EPlaySlotType_Explore2;
			pStatus.m_ExploreShipDesc[1].m_FriendAccountUID = 77;
			JCNetworkManager.Instance.RecvExploreStatusAck(InProcess.RoundTrip(pStatus));
			MyShipData pShip = JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[1];
			Assert.Equal(new long[] { 102, 2, 1, 3, 200, 25, 77 }, new long[] { pShip.m_ShipUID, pShip.m_ShipState, pShip.m_AreaType, pShip.m_HourType, pShip.m_PlunderQuantity, pShip.m_PlaySlotType, pShip.m_HelpAccountUID });
			Assert.InRange(DataManager.Instance().GetRemainTime(pShip.m_VoyageFinishTime), 17999, 18000);

			// a find: the pirates' gauges, or the gold found
			JPPacketExploreSearchPirateAck pPirate = new JPPacketExploreSearchPirateAck();
			pPirate.m_PirateIndex = 2;
			pPirate.m_PirateHP[4] = 90;
			JCNetworkManager.Instance.RecvExploreSearchPirateAck(InProcess.RoundTrip(pPirate));
			Assert.Equal(ExploreSearchData.eSearchType.SearchPirate, JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach);
			Assert.Equal(2, JCNetworkManager.Instance.m_pExploreSearchData.m_PirateIndex);
			JPPacketExploreSearchGoldAck pGold = new JPPacketExploreSearchGoldAck();
			pGold.m_DataCount = 1;
			pGold.m_Data[0].m_ItemTID = 2004;
			pGold.m_Data[0].m_ItemCount = 1500;
			JCNetworkManager.Instance.RecvExploreSearchGoldAck(InProcess.RoundTrip(pGold));
			Assert.Equal(ExploreSearchData.eSearchType.SearchReward, JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach);
			Assert.Equal(1500, JCNetworkManager.Instance.m_pExploreSearchData.m_Data[0].m_ItemCount);

			// a voyage's end: a reward of one or no item keeps no list
			JPPacketExploreEndVoyageAck pEndVoyage = new JPPacketExploreEndVoyageAck();
			pEndVoyage.m_ShipUID = 103;
			pEndVoyage.m_DataCount = 2;
			pEndVoyage.m_Data[1].m_ItemTID = 2004;
			JCNetworkManager.Instance.RecvExploreEndVoyageAck(InProcess.RoundTrip(pEndVoyage));
			Assert.Equal(2, JCNetworkManager.Instance.m_pExploreEndReward.m_Data.Length);
			Assert.Equal(2004, JCNetworkManager.Instance.m_pExploreEndReward.m_Data[1].m_ItemTID);
			pEndVoyage.m_DataCount = 0;
			JCNetworkManager.Instance.RecvExploreEndVoyageAck(pEndVoyage);
			Assert.Null(JCNetworkManager.Instance.m_pExploreEndReward.m_Data);
		}

		/// <summary>A sea battle: the pirate crews come from their spawn groups and fight on the battle map; the end answer's loot replaces the last, and only a win that boards the ship (result 2) ends the search.</summary>
		[Fact]
		public void PirateCrewsComeFromTheirGroupsAndTheBattleEndKeepsItsLoot()
		{
			DataManager pData = InProcess.Tables("SpawnData", "ExploreEnemyInfo");
			ExploreEnemyInfo pCrew = pData.GetExploreEnemyInfo(1);
			Assert.Equal("map_field", pCrew.strMapName);
			Assert.Equal(new[] { 1501, 1502 }, pCrew.m_SpawnList.ConvertAll(x => x.m_ItemTID).ToArray());
			Assert.All(pCrew.m_SpawnList, x => Assert.Equal(2, x.m_ItemLevel));
			Assert.Equal(1503, pData.GetExploreEnemyInfo(2).m_SpawnList.Find(x => x.m_Boss == 1).m_ItemTID);
			Assert.Null(pData.GetExploreEnemyInfo(3));

			JCNetworkManager pNet = JCNetworkManager.Instance;
			pNet.m_pExploreSearchData.eNowSeach = ExploreSearchData.eSearchType.SearchPirate;
			JPPacketExploreEndBattleAck pEnd = new JPPacketExploreEndBattleAck();
			pEnd.m_BattleResult = 1;
			pEnd.m_DataCount = 2;
			pEnd.m_Data[0].m_ItemTID = 2004;
			pEnd.m_Data[0].m_ItemCount = 800;
			pEnd.m_Data[1].m_ItemTID = 2001;
			pEnd.m_Data[1].m_ItemCount = 5;
			pNet.RecvExploreEndBattleAck(InProcess.RoundTrip(pEnd));
			Assert.Equal(ExploreSearchData.eSearchType.SearchPirate, pNet.m_pExploreSearchData.eNowSeach);		// the pirates are still there
			Assert.Equal(new[] { 2004, 800, 2001, 5, 0 }, new[] { pNet.m_RandomReward[0].m_ItemTID, pNet.m_RandomReward[0].m_ItemCount, pNet.m_RandomReward[1].m_ItemTID, pNet.m_RandomReward[1].m_ItemCount, pNet.m_RandomReward[2].m_ItemTID });

			JPPacketExploreEndBattleAck pBoarded = new JPPacketExploreEndBattleAck();
			pBoarded.m_BattleResult = 2;
			pBoarded.m_DataCount = 1;
			pBoarded.m_Data[0].m_ItemTID = 2001;
			pBoarded.m_Data[0].m_ItemCount = 3;
			pNet.RecvExploreEndBattleAck(InProcess.RoundTrip(pBoarded));
			Assert.Equal(ExploreSearchData.eSearchType.SearchNone, pNet.m_pExploreSearchData.eNowSeach);
			Assert.Equal(new[] { 2001, 3, 0, 0 }, new[] { pNet.m_RandomReward[0].m_ItemTID, pNet.m_RandomReward[0].m_ItemCount, pNet.m_RandomReward[1].m_ItemTID, pNet.m_RandomReward[1].m_ItemCount });
		}

		// ---- helpers

		static string Loot(short sHourType, int iRate, int iPlunder, long lFinish)
		{
			ExploreUIShopSlot pSlot = new ExploreUIShopSlot();
			pSlot.m_pRewardLabel = new GameObject("RewardLabel").AddComponent<UILabel>();
			pSlot.m_ProbeShipDesc = new MyShipData();
			pSlot.m_ProbeShipDesc.m_HourType = sHourType;
			pSlot.m_ProbeShipDesc.m_RewardQuantity = iRate;
			pSlot.m_ProbeShipDesc.m_PlunderQuantity = iPlunder;
			pSlot.m_ProbeShipDesc.m_VoyageFinishTime = lFinish;
			pSlot.SetReward();
			return pSlot.m_pRewardLabel.text;
		}

		static ARENA_USER_DATA User(string strNick, int iRank)
		{
			ARENA_USER_DATA pUser = new ARENA_USER_DATA();
			pUser.m_NickName = strNick;
			pUser.m_ArenaRank = iRank;
			return pUser;
		}

		static WORLD_ARENA_BAN_DATA Ban(int iTID, int iCount, byte byState)
		{
			WORLD_ARENA_BAN_DATA pBan = new WORLD_ARENA_BAN_DATA();
			pBan.m_CharacterTID = iTID;
			pBan.m_Count = iCount;
			pBan.m_State = byState;
			return pBan;
		}
	}
}
