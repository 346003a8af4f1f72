using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Achievements and missions, attendance and daily rewards, mail, friends, visits, chat and
	/// rankings (J31-J37), through the program's own start; then the rules they rest on.
	/// Rows of a list are built under their template's name "Item1" first, so a job taps a later row.
	/// </summary>
	public class SocialTests
	{
		// ---- jobs

		/// <summary>J31: a finished daily mission is claimed: the server gets the claim, the reward shows and is added, the mission leaves the list.</summary>
		[Fact]
		public void FinishedMissionIsClaimedAndLeavesTheList()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/AchievementButton");
				p.WaitFor("AchievementSelUI(Clone)/DailyAchievement");
				p.Tap("AchievementSelUI(Clone)/DailyAchievement");
				string strRow = "AchievementUI(Clone)/AcheivelPanel/Scroll/Grid/Item2/Element/ItemButton1/";
				string strScreen = p.WaitFor(strRow + "GaugeLabel \"3/3\"");
				Assert.Contains(strRow + "AcheiveTitleLabel \"Hero Collector\"", strScreen);
				Assert.Contains("AchievementUI(Clone)/AcheiveCountLabel \"2/2\"", strScreen);

				int iFrom = p.Log().Length;
				p.Tap(strRow + "CompleteButton");
				strScreen = p.WaitFor("AcceptAllUI(Clone)/AceptConfirm/CloseButton");
				Assert.Contains("AcceptAllUI(Clone)/AceptConfirm/Item1/ItemButton1/QuantityLabel \"x30\"", strScreen);
				Assert.Contains("send - ", p.Log().Substring(iFrom));
				Assert.Contains("JPPacketAchievementReceiveReq", p.Log().Substring(iFrom));

				p.Tap("AcceptAllUI(Clone)/AceptConfirm/CloseButton");
				p.WaitFor("AchievementUI(Clone)/AcheiveCountLabel \"1/1\"");
				p.Frames(2);
				strScreen = p.Screen();
				Assert.DoesNotContain("Hero Collector", strScreen);
				Assert.Contains("LobbyUI(Clone)/GemLabel \"330\"", strScreen);
			}
		}

		/// <summary>J31: the done special mission's reward is taken once; the window then has no mission.</summary>
		[Fact]
		public void SpecialMissionRewardIsTaken()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/SMissionButton");
				Assert.Contains("SMissionUI(Clone)/MissionPanel/MissionNameLabel \"Forest Patrol\"", p.WaitFor("SMissionUI(Clone)/MissionPanel/CompleteButton"));
				p.Tap("SMissionUI(Clone)/MissionPanel/CompleteButton");
				string strScreen = p.WaitFor("AcceptAllUI(Clone)/AceptConfirm/CloseButton");
				Assert.Contains("AcceptAllUI(Clone)/AceptConfirm/Item1/ItemButton1/QuantityLabel \"x20\"", strScreen);
				Assert.Contains("LobbyUI(Clone)/GemLabel \"320\"", strScreen);
				Assert.DoesNotContain("MissionNameLabel", strScreen);
			}
		}

		/// <summary>J32: the attendance calendar after the server's attendance state, with the seven-day gift of today.</summary>
		[Fact]
		public void AttendanceShowsTheCalendarAndTodaysGift()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/AttendButton");
				p.WaitFor("AttendSelUI(Clone)/AttendButton");
				int iFrom = p.Log().Length;
				p.Tap("AttendSelUI(Clone)/AttendButton");
				string strScreen = p.WaitFor("AcceptAllUI(Clone)/AceptConfirm/CloseButton");
				Assert.Contains("JPPacketAttendanceReq", p.Log().Substring(iFrom));
				Assert.Contains("AttendUI(Clone)/AttendCamera/DayCountLabel \"02/28\"", strScreen);
				Assert.Contains("AttendUI(Clone)/AttendCamera/Panel/AttendPanel/Scroll/Grid/Item1/Element/ItemButton2/DayLabel \"02\"", strScreen);
				Assert.Contains("AttendUI(Clone)/EventCamera/EventList1/ItemIcon2/AttendLabel \"Day 2\"", strScreen);
				Assert.Contains("AcceptAllUI(Clone)/AceptConfirm/Item1/ItemButton1/QuantityLabel \"x20\"", strScreen);

				// the event page closes onto the calendar and today's reward
				p.Tap("AcceptAllUI(Clone)/AceptConfirm/CloseButton");
				p.Tap("AttendUI(Clone)/EventCamera/ConfirmButton");
				strScreen = p.WaitFor("AttendUI(Clone)/RewardCamera/Panel/TitleLabel \"Day 2 reward\"");
				Assert.Contains("AttendUI(Clone)/RewardCamera/Panel/InfoButton/NameLabel \"[ffffff]Stamina[-]\"", strScreen);
				Assert.DoesNotContain("EventCamera", strScreen);
			}
		}

		/// <summary>J32: free stamina and the connection-time reward are taken: energy and gold grow, the counts move on.</summary>
		[Fact]
		public void FreeStaminaAndConnectionRewardAreTaken()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/RewardButton");
				string strScreen = p.WaitFor("RewardNoMonthUI(Clone)/EnergyReward/AcceptButton");
				Assert.Contains("RewardNoMonthUI(Clone)/EnergyReward/DailyRewardInfoLabel1 \"2 left (0/2 taken)\"", strScreen);
				Assert.Contains("RewardNoMonthUI(Clone)/connectionreward/ItemIcon/QuantityLabel \"1000\"", strScreen);

				p.Tap("RewardNoMonthUI(Clone)/EnergyReward/AcceptButton");
				strScreen = p.WaitFor("RewardNoMonthUI(Clone)/AcceptObj/AcceptCloseButton");
				Assert.Contains("LobbyUI(Clone)/EnergyLabel \"90/90\"", strScreen);
				Assert.Contains("RewardNoMonthUI(Clone)/EnergyReward/DailyRewardInfoLabel1 \"1 left (1/2 taken)\"", strScreen);

				p.Tap("RewardNoMonthUI(Clone)/AcceptObj/AcceptCloseButton");
				p.Tap("RewardNoMonthUI(Clone)/connectionreward/AcceptButton");
				strScreen = p.WaitFor("RewardNoMonthUI(Clone)/connectionreward/DailyRewardInfoLabel2 \"5 left (1/6 taken)\"");
				Assert.Contains("LobbyUI(Clone)/GoldLabel \"26000\"", strScreen);
				Assert.Contains("RewardNoMonthUI(Clone)/AcceptObj/Item1/QuantityLabel \"1000\"", strScreen);
			}
		}

		/// <summary>J32: with a monthly gem card running, the reward screen is the card's, and the card's daily gems are taken.</summary>
		[Fact]
		public void MonthlyCardDailyGemsAreTaken()
		{
			Action<string> pCard = PlayerSession.Edit("account.json", "\"JPPacketDailyRewardDataAck\": {", "\"JPPacketDailyRewardDataAck\": { \"m_MonthlyCard\": [0, 2592000, 0, 0, 0],");
			using (PlayerSession p = new PlayerSession("Hero", pCard))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/RewardButton");
				string strScreen = p.WaitFor("RewardUI(Clone)/DailyReward1/type1/AcceptButton");
				Assert.Contains("RewardUI(Clone)/DailyReward1/type1/ItemIcon/QuantityLabel \"x100\"", strScreen);
				Assert.Contains("RewardUI(Clone)/DailyReward2/typenone/GoButton", strScreen);
				p.Tap("RewardUI(Clone)/DailyReward1/type1/AcceptButton");
				strScreen = p.WaitFor("RewardUI(Clone)/AcceptObj/AcceptCloseButton");
				Assert.Contains("LobbyUI(Clone)/GemLabel \"400\"", strScreen);
				Assert.DoesNotContain("RewardUI(Clone)/DailyReward1/type1/AcceptButton", strScreen);
			}
		}

		/// <summary>J32: the play-time reward shows its tiers (items, time left), gives the first one reached (gold grows, the tier is marked taken) and closes.</summary>
		[Fact]
		public void PlayTimeRewardShowsItsTiersAndGivesOne()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/ConnectionRewardButton");
				string strScreen = p.WaitFor("ConnectionRewardUI(Clone)/Reward3/TimeLabel \"00:2");		// 3600 s of which 1900 are played
				Assert.Contains("ConnectionRewardUI(Clone)/Reward1/ItemIcon1/QuantityLabel \"1000\"", strScreen);
				Assert.Contains("ConnectionRewardUI(Clone)/Reward2/ItemIcon2/NameLabel \"[ffffff]Stamina[-]\"", strScreen);
				Assert.DoesNotContain("CompleteSprite", strScreen);

				p.Tap("ConnectionRewardUI(Clone)/RecvButton");
				strScreen = p.WaitFor("ConnectionRewardUI(Clone)/Reward1/CompleteSprite [Complete]");
				Assert.Contains("LobbyUI(Clone)/GoldLabel \"26000\"", strScreen);
				Assert.DoesNotContain("Reward2/CompleteSprite", strScreen);

				p.Tap("ConnectionRewardUI(Clone)/CloseButton");
				p.Frames(2);
				Assert.DoesNotContain("ConnectionRewardUI(Clone)", p.Screen());
			}
		}

		/// <summary>J33: both mails show, the second one's gold is taken (it leaves the box, gold grows), then all friendship points at once (one tab ticked).</summary>
		[Fact]
		public void MailItemsAndFriendshipPointsAreTaken()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/MailButton");
				string strRow = "MailUI(Clone)/NomalGroup/Scroll/Grid/Item1/Element/";
				string strScreen = p.WaitFor(strRow + "MailContentLabel \"Welcome to the game! Here is a gift.\"");
				Assert.Contains("Grid/Item0/Element/MailContentLabel \"Good luck in the arena!\"", strScreen);
				Assert.Contains(strRow + "Item1/QuantityLabel \"1000\"", strScreen);
				Assert.Contains("MailUI(Clone)/SortNormal (x)", strScreen);

				int iFrom = p.Log().Length;
				p.Tap(strRow + "CompleteButton");
				strScreen = p.WaitFor("ALLBG(Clone)/TopMenu/GoldPoint \"26000\"");
				Assert.Contains("JPPacketMailBoxReceiveReq", p.Log().Substring(iFrom));
				Assert.Contains("AcceptAllUI(Clone)/AceptConfirm/Item1/ItemButton1/QuantityLabel \"1000\"", strScreen);
				Assert.DoesNotContain("Welcome to the game!", strScreen);

				p.Tap("AcceptAllUI(Clone)/AceptConfirm/CloseButton");
				p.Tap("MailUI(Clone)/SortEvent");
				strScreen = p.WaitFor("MailUI(Clone)/FriendGroup");
				Assert.Contains("MailUI(Clone)/FriendGroup/Scroll/Grid/Item0/Element/MailContentLabel \"Friendship points sent to you\"", strScreen);
				Assert.Contains("MailUI(Clone)/SortNormal ( )", strScreen);
				p.Tap("MailUI(Clone)/AllSend");
				strScreen = p.WaitFor("AcceptAllUI(Clone)/AceptAll/GaugeLabel \"2 / 2\"");
				Assert.Contains("ALLBG(Clone)/TopMenu/FriendPoint \"15\"", strScreen);
			}
		}

		/// <summary>J34: points go to a friend (the gift button waits for the reset), and a friend request is accepted on its tab (one tab ticked); the new friend can be given points, and is given them by the send-to-all run.</summary>
		[Fact]
		public void FriendGetsPointsAndARequestIsAccepted()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/FriendButton");
				string strRival = "FriendUI(Clone)/ListPanel/Scroll/Grid/Item2/Element/ItemButton1/";
				string strScreen = p.WaitFor(strRival + "GiftButton/Label \"Send\"");
				Assert.Contains(strRival + "UserLabel \"Rival\"", strScreen);
				Assert.Contains(strRival + "AccessTimeLabel \"Last seen 2 hours ago\"", strScreen);
				Assert.Contains("FriendUI(Clone)/SortList/ListFriendCountLabel \"2/50\"", strScreen);

				int iFrom = p.Log().Length;
				p.Tap(strRival + "GiftButton");
				p.WaitFor(strRival + "GiftButton/Label \"11h\"");
				Assert.Contains("JPPacketFriendGiveReq", p.Log().Substring(iFrom));

				p.Tap("FriendUI(Clone)/SortRequest");
				string strWanderer = "FriendUI(Clone)/RequestPanel/Scroll/Grid/Item2/Element/ItemButton1/";
				strScreen = p.WaitFor(strWanderer + "AcceptButton");
				Assert.Contains(strWanderer + "UserLabel \"Wanderer\"", strScreen);
				Assert.Contains("FriendUI(Clone)/SortList ( )", strScreen);
				p.Tap(strWanderer + "AcceptButton");
				for (int i = 0; i < 20 && p.Screen().Contains("Wanderer"); i++)
					p.Frames(30);
				Assert.DoesNotContain("Wanderer", p.Screen());
				p.Tap("FriendUI(Clone)/SortList");
				strScreen = p.WaitFor("\"Wanderer\"");
				Assert.Contains("FriendUI(Clone)/SortList/ListFriendCountLabel \"3/50\"", strScreen);
				// the new friend can be given points at once
				Assert.Contains("FriendUI(Clone)/ListPanel/Scroll/Grid/Item3/Element/ItemButton1/UserLabel \"Wanderer\"", strScreen);
				Assert.Contains("FriendUI(Clone)/ListPanel/Scroll/Grid/Item3/Element/ItemButton1/GiftButton/Label \"Send\"", strScreen);
				p.Tap("FriendUI(Clone)/GiftAllButton");
				p.WaitFor("FriendGiftAllUi(Clone)/CountLabel \"1/1\"");		// sent to all: the one friend left to give to
			}
		}

		/// <summary>J34: a friend is searched by name: Enter sends the request and the field empties; one's own name, in any case, is turned away.</summary>
		[Fact]
		public void FriendSearchByNameSendsARequest()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/FriendButton");
				p.WaitFor("FriendUI(Clone)/SortAdd");
				p.Tap("FriendUI(Clone)/SortAdd");
				p.WaitFor("FriendUI(Clone)/AddPanel/IDButton");
				p.Type("FriendUI(Clone)/AddPanel/IDButton", "Drifter\\n");
				string strScreen = p.WaitFor("popupUI(Clone)/Text \"Your friend request was sent.\"");
				Assert.Contains("FriendUI(Clone)/AddPanel/IDButton <input \"\">", strScreen);
				Assert.Contains("JPPacketFriendInviteReq", p.Log());
				p.Tap("popupUI(Clone)/OneButton/PopupOKButton");

				int iFrom = p.Log().Length;
				p.Type("FriendUI(Clone)/AddPanel/IDButton", "hERO\\n");
				p.WaitFor("popupUI(Clone)/Text \"That is your own name.\"");
				Assert.DoesNotContain("JPPacketFriendInviteReq", p.Log().Substring(iFrom));
			}
		}

		/// <summary>J35: a friend's profile and teams are visited (the decks' names, a hero's stats); closing goes back to the friend list.</summary>
		[Fact]
		public void FriendsProfileAndTeamsAreVisited()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/FriendButton");
				string strRival = "FriendUI(Clone)/ListPanel/Scroll/Grid/Item2/Element/ItemButton1/";
				p.WaitFor(strRival + "VisitButton");
				p.Tap(strRival + "VisitButton");
				string strScreen = p.WaitFor("VisitUI(Clone)/NameLabel \"Rival\"");
				Assert.Contains("VisitUI(Clone)/LevelLabel \"Lv.9\"", strScreen);
				Assert.Contains("VisitUI(Clone)/UserArenaRecordRankLabel \"Grade: Gold\"", strScreen);
				Assert.DoesNotContain("FriendUI(Clone)/CloseButton", strScreen);

				p.Tap("VisitUI(Clone)/UserPartyBtn");
				strScreen = p.WaitFor("VisitPartyInfoUI(Clone)/NameLabel");
				Assert.Contains("VisitPartyInfoUI(Clone)/NameLabel \"[4fa8ff]Archer[-]\"", strScreen);
				Assert.Contains("VisitPartyInfoUI(Clone)/LevelLabel \"Lv.11\"", strScreen);
				Assert.Contains("VisitPartyInfoUI(Clone)/DeckGrid/Item1/DeckNameLabel \"Arena party\"", strScreen);
				Assert.Contains("VisitPartyInfoUI(Clone)/Deck0/HeroIcon2/RareImg [StarSmall5]", strScreen);

				// the stage party's second hero and its stats
				p.Tap("VisitPartyInfoUI(Clone)/Deck0/HeroIcon2");
				p.Tap("VisitPartyInfoUI(Clone)/InfoButton");
				strScreen = p.WaitFor("CharacterPopupUI(Clone)/TitleLabel \"Knight\"");
				Assert.Contains("CharacterPopupUI(Clone)/LevelLabel \"Lv.10\"", strScreen);
				Assert.Contains("CharacterPopupUI(Clone)/StatLabel1 \"2736\"", strScreen);
				p.Tap("CharacterPopupUI(Clone)/CloseButton");
				p.Frames(2);
				Assert.DoesNotContain("CharacterPopupUI(Clone)", p.Screen());

				p.Tap("VisitPartyInfoUI(Clone)/CloseButton");
				p.WaitFor("VisitUI(Clone)/CloseButton");
				p.Tap("VisitUI(Clone)/CloseButton");
				p.WaitFor("FriendUI(Clone)/CloseButton");
				p.Frames(2);
				Assert.DoesNotContain("VisitUI(Clone)", p.Screen());
			}
		}

		/// <summary>J36: the world channel shows talk and an item broadcast; a sent line comes back; a line's sender gets a friend request.</summary>
		[Fact]
		public void ChatLineIsSentAndASenderIsInvited()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("ALLBG(Clone)/ActiveChat/ChatBtn");
				string strGrid = "ChatUI(Clone)/NormalPanel/ChatScroll/ChatGrid/";
				string strScreen = p.WaitFor(strGrid + "Item2/ChatLabel");
				Assert.Contains(strGrid + "Item2/ChatLabel \"[ffd800]Rival[-] : Anyone up for the raid?\"", strScreen);
				Assert.Contains(strGrid + "Item4/ChatLabel \"Rival summoned Mage!\"", strScreen);

				int iFrom = p.Log().Length;
				p.Type("ChatUI(Clone)/NormalPanel/ChatInput", "Hello there");
				p.Tap("ChatUI(Clone)/SendButton");
				strScreen = p.WaitFor(strGrid + "Item5/ChatLabel \"[ffd800]Hero[-] : Hello there\"");
				Assert.Contains("JPPacketChatReq", p.Log().Substring(iFrom));
				Assert.Contains("ALLBG(Clone)/ActiveChat/ChatSprite/ChatLabel \"[ffd800]Hero[-] : Hello there\"", strScreen);

				p.Tap(strGrid + "Item3/NameButton");
				p.WaitFor("ChatPopupUI(Clone)/TitleLabel \"Seeker\"");
				iFrom = p.Log().Length;
				p.Tap("ChatPopupUI(Clone)/AddButton");
				Assert.Contains("Your friend request was sent.", p.WaitFor("popupUI(Clone)"));
				Assert.Contains("JPPacketFriendInviteReq", p.Log().Substring(iFrom));
			}
		}

		/// <summary>J37: the arena win ranking (every ranker), then its weekly board (one tab ticked), then the third ranker's profile; back at the rankings, the power ranking opens on its first class tab; the rankings close back to the lobby.</summary>
		[Fact]
		public void RankingIsShownAndARankedPlayerVisited()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/RankingButton");
				string strMenu = "RankingUI(Clone)/MenuPanel/Scroll/Grid/Item0/Element/";
				string strScreen = p.WaitFor(strMenu + "ButtonArenaWin");
				Assert.Contains(strMenu + "ButtonArenaWin/SubLabel \"Most wins\"", strScreen);
				Assert.Contains("LobbyUI(Clone)/NickNameLabel", strScreen);		// the lobby stays under the rankings

				int iFrom = p.Log().Length;
				p.Tap(strMenu + "ButtonArenaWin");
				p.WaitForLog("JPPacketRankRecordAck RankingUI.OnRecv", iFrom);
				string strRow = "RankingUI(Clone)/ListPanel/Scroll/Grid/Item2/Element/";
				strScreen = p.WaitFor(strRow + "UserLabel \"Rival\"");
				Assert.Contains("Grid/Item0/Element/UserLabel \"Champion\"", strScreen);
				Assert.Contains(strRow + "RankLabel \"3\"", strScreen);
				Assert.Contains(strRow + "CountLabel \"7\"", strScreen);
				Assert.Contains("RankingUI(Clone)/RecordMenu/SortDaily (x)", strScreen);

				iFrom = p.Log().Length;
				p.Tap("RankingUI(Clone)/RecordMenu/SortWeekly");
				p.WaitForLog("JPPacketRankRecordAck RankingUI.OnRecv", iFrom);
				Assert.Contains("RankingUI(Clone)/RecordMenu/SortDaily ( )", p.Screen());

				p.Tap(strRow + "VisitButton");
				Assert.Contains("VisitUI(Clone)/LevelLabel \"Lv.9\"", p.WaitFor("VisitUI(Clone)/NameLabel \"Rival\""));
				p.Tap("VisitUI(Clone)/CloseButton");

				iFrom = p.Log().Length;
				p.Tap("RankingUI(Clone)/MenuPanel/Scroll/Grid/Item1/Element/MenuPower");
				p.WaitForLog("JPPacketRankRecordAck RankingUI.OnRecv", iFrom);
				strScreen = p.WaitFor("RankingUI(Clone)/PowerMenu/SortAll (x)");
				Assert.Contains("RankingUI(Clone)/PowerMenu/SortWarrior ( )", strScreen);

				p.Tap("RankingUI(Clone)/CloseButton");
				p.Frames(2);
				strScreen = p.Screen();
				Assert.DoesNotContain("RankingUI(Clone)", strScreen);
				Assert.Contains("LobbyUI(Clone)/RankingButton <button>", strScreen);
			}
		}

		// ---- rules these jobs rest on (in-process)

		/// <summary>
		/// Remaining time is kept as now plus the server's seconds; its texts: hours:minutes:seconds,
		/// how long ago (days, hours, at least a minute), and the mail's largest unit (a started
		/// minute counts, no time is no limit).
		/// </summary>
		[Fact]
		public void RemainTimeAndItsTexts()
		{
			DataManager pData = InProcess.Data();
			long lNow = JCNetworkManager.Instance.GetNowTicks();
			Assert.InRange(pData.GetRemainTime(lNow + 90), 89, 90);
			Assert.True(pData.GetRemainTime(lNow - 5) < 0);
			Assert.Equal("01:02:05", pData.GetTimeText(3725));
			Assert.Equal("00:00:00", pData.GetTimeText(-40));
			Assert.Equal("00:00:00", pData.GetRemainTimeString(lNow - 100));
			Assert.StartsWith("26:00:0", pData.GetRemainTimeString(lNow + 93605));

			Assert.Equal("2 days ago", pData.GetLastLoingTime(2 * 86400 + 5));
			Assert.Equal("3 hours ago", pData.GetLastLoingTime(3 * 3600 + 59));
			Assert.Equal("1 minutes ago", pData.GetLastLoingTime(20));

			MailPanelList.MailNode pNode = new MailPanelList.MailNode(new UIMailFriendPoint("Rival", 5001, 0, 10));
			Assert.Equal("No time limit", pNode.sRemainTime);
			Assert.Equal("No time limit", pNode.GetRemainTimeString(0));
			Assert.Equal("2 days left", pNode.GetRemainTimeString(lNow + 2 * 86400 + 60));
			Assert.Equal("5 hours left", pNode.GetRemainTimeString(lNow + 5 * 3600 + 120));
			Assert.Equal("1 minutes left", pNode.GetRemainTimeString(lNow + 30));
			Assert.Equal("0 minutes left", pNode.GetRemainTimeString(lNow - 30));
		}

		/// <summary>
		/// The reward tables as the reward screens read them: the daily reward of each kind (times a
		/// day, two items), the connection tiers by their time, the seven-day event; attendance
		/// keeps to the month's last rewarded day (28 at most) and a month without rewards has none.
		/// </summary>
		[Fact]
		public void RewardTablesAndAttendanceDays()
		{
			DataManager pData = InProcess.Tables("DailyReward", "ConnectionReward", "SevenDayAttendance", "AttendanceReward");

			DailyReward pStamina = pData.GetDailyReward((int)EDailyRewardType.EDailyRewardType_Energy);
			Assert.Equal(2, pStamina.iRecvPossibleCount);
			Assert.Equal(new[] { 2001, 0 }, pStamina.iRewardType);
			Assert.Equal(new[] { 30, 0 }, pStamina.iRewardCount);
			DailyReward pPremium = pData.GetDailyReward((int)EDailyRewardType.EDailyRewardType_PremiumMonthlyCard);
			Assert.Equal(new[] { 2005, 2004 }, pPremium.iRewardType);
			Assert.Equal(new[] { 200, 5000 }, pPremium.iRewardCount);
			Assert.Null(pData.GetDailyReward(9));

			Assert.Equal(3, pData.GetConnectionRewardDic().Count);
			ConnectionReward pTier = pData.GetConnectionReward(2);
			Assert.Equal(1800, pTier.iReqTime);
			Assert.Equal(new[] { 2005, 2001 }, pTier.iRewardItems);
			Assert.Equal(new[] { 10, 10 }, pTier.iRewardItemCounts);
			Assert.NotNull(pData.GetSevenDayAttendance(1));
			Assert.Null(pData.GetSevenDayAttendance(2));

			JCNetworkManager pNet = JCNetworkManager.Instance;
			JPPacketAttendanceAck pAck = new JPPacketAttendanceAck();
			pAck.m_AttendanceType = 1;
			pAck.m_AttendanceDayCount = 30;
			pAck.m_Month = 1;
			pAck.m_NowRecv = 1;
			pNet.RecvAttendanceAck(pAck);
			Assert.Equal(28, pNet.m_iAttendanceLastDay);
			Assert.Equal(28, pNet.m_iAttendanceDayCount);
			Assert.True(pNet.m_bNowRecvAttendanceReward);

			pAck.m_Month = 2;
			pNet.RecvAttendanceAck(pAck);
			Assert.Equal(0, pNet.m_iAttendanceType);
			Assert.False(pNet.m_bNowRecvAttendanceReward);

			// the calendar week of a day count: days 1-7 are week 0, day 8 starts week 1
			AttendUI pAttend = new AttendUI();
			int[] pWeeks = new int[15];
			for (int i = 1; i < pWeeks.Length; i++)
			{
				pNet.m_iAttendanceDayCount = i;
				pWeeks[i] = pAttend.GetCurrWeek();
			}
			Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1 }, pWeeks);
		}

		/// <summary>Chat lines lose filtered words to stars, in any case and each time; emoji are found outside the basic plane, symbols only when asked.</summary>
		[Fact]
		public void ChatFilterAndEmojiCheck()
		{
			DataManager pData = InProcess.Data();
			List<string> lstWords = (List<string>)typeof(DataManager).GetField("m_lstFilterWord", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pData);
			lstWords.Clear();
			lstWords.Add("badword");
			lstWords.Add("foe");
			Assert.Equal("a ******* and ******* here", pData.FilteringChattingMessage("a BadWord and badword here"));
			Assert.Equal("*** of ***s", pData.FilteringChattingMessage("foe of FOEs"));
			Assert.Equal("all clean", pData.FilteringChattingMessage("all clean"));
			Assert.Equal(string.Empty, pData.FilteringChattingMessage(string.Empty));

			Assert.False(pData.IsInEmojiString("Hero 12", true));
			Assert.True(pData.IsInEmojiString("hi \U0001F600", false));
			Assert.False(pData.IsInEmojiString("sun \u2600", false));
			Assert.True(pData.IsInEmojiString("sun \u2600", true));
			Assert.True(pData.IsInEmojiString("a\u200Db", true));
			Assert.False(pData.IsInEmojiString(null, true));
		}

		/// <summary>
		/// Achievement records from the server: progress counts as the server sends it, a mission is
		/// new once its count reaches its goal (reaching it marks the completion toast), a record
		/// outside the 200 slots is dropped, a claimed slot is empty. A special mission is done when
		/// its plays left fall to 0.
		/// </summary>
		[Fact]
		public void AchievementProgressAndMissionCompletion()
		{
			DataManager pData = InProcess.Tables("AchievementData", "SpecialMission");
			JCNetworkManager pNet = JCNetworkManager.Instance;
			pNet.m_AchievementDaily = new ACHIEVEMENT_DATA[200];
			pNet.m_AchievementDailyShow = new AchievementShow[200];
			LobbyUI pLobby = new LobbyUI();

			pNet.RecvAchievementDataAck(Achievements(new ACHIEVEMENT_DATA { m_MainType = 0, m_SubType = 1, m_CurrentTID = 1, m_CurrentCount = 9, m_CurrentMax = 10 }));
			Assert.False(pLobby.IsCheckDailyMissionNew());
			Assert.Equal(9, pData.GetAchievementData(1).iShowCurrentValue);
			Assert.Equal(10, pData.GetAchievementData(1).iShowMaxValue);

			pNet.RecvAchievementDataAck(Achievements(new ACHIEVEMENT_DATA { m_MainType = 0, m_SubType = 1, m_CurrentTID = 1, m_CurrentCount = 10, m_CurrentMax = 10 },
				new ACHIEVEMENT_DATA { m_MainType = 0, m_SubType = 250, m_CurrentTID = 2, m_CurrentCount = 3, m_CurrentMax = 3 }));
			Assert.True(pLobby.IsCheckDailyMissionNew());
			Assert.Equal(1, pNet.m_AchievementDailyShow[1].ShowTID);
			Assert.Equal(10, pData.GetAchievementData(1).iShowCurrentValue);

			// claimed: the slot has no current mission
			pNet.RecvAchievementDataAck(Achievements(new ACHIEVEMENT_DATA { m_MainType = 0, m_SubType = 1, m_CurrentTID = 0 }));
			Assert.False(pLobby.IsCheckDailyMissionNew());

			Assert.Equal(0, SMissionUI.IsCompletSMission(1, 1, 0));
			Assert.Equal(-1, SMissionUI.IsCompletSMission(1, 0, 0));
			Assert.Equal(-1, SMissionUI.IsCompletSMission(1, 3, 2));
			Assert.Equal(-1, SMissionUI.IsCompletSMission(7, 1, 0));
		}

		/// <summary>The mail, friend, chat and ranking packets read back what was written.</summary>
		[Fact]
		public void SocialPacketsRoundTrip()
		{
			JPPacketMailBoxListAck pList = new JPPacketMailBoxListAck();
			pList.m_DataCount = 1;
			pList.m_Data[0].m_UID = 102;
			pList.m_Data[0].m_MailType = 1;
			pList.m_Data[0].m_Sender = "Rival";
			pList.m_Data[0].m_Message = "Good luck";
			pList.m_Data[0].m_ItemTID = new int[] { 2005, 2001, 0, 0, 0, 0, 0, 0, 0 };
			pList.m_Data[0].m_ItemCount = new int[] { 30, 10, 0, 0, 0, 0, 0, 0, 0 };
			pList.m_Data[0].m_RemoveTime = 7200;
			MAIL_BOX_DATA pMail = InProcess.RoundTrip(pList).m_Data[0];
			Assert.Equal(102, pMail.m_UID);
			Assert.Equal(1, pMail.m_MailType);
			Assert.Equal("Rival", pMail.m_Sender);
			Assert.Equal("Good luck", pMail.m_Message);
			Assert.Equal(pList.m_Data[0].m_ItemTID, pMail.m_ItemTID);
			Assert.Equal(pList.m_Data[0].m_ItemCount, pMail.m_ItemCount);
			Assert.Equal(7200, pMail.m_RemoveTime);

			JPPacketMailBoxReceiveReq pTake = new JPPacketMailBoxReceiveReq();
			pTake.m_MailBoxUID = 1234567890123;
			Assert.Equal(1234567890123, InProcess.RoundTrip(pTake).m_MailBoxUID);
			JPPacketMailBoxReceiveAck pTaken = new JPPacketMailBoxReceiveAck();
			pTaken.m_MailBoxUID = 102;
			pTaken.m_DataCount = 2;
			pTaken.m_Data[1].m_ItemTID = 2001;
			pTaken.m_Data[1].m_ItemCount = 10;
			JPPacketMailBoxReceiveAck pTaken2 = InProcess.RoundTrip(pTaken);
			Assert.Equal(2, pTaken2.m_DataCount);
			Assert.Equal(2001, pTaken2.m_Data[1].m_ItemTID);
			Assert.Equal(10, pTaken2.m_Data[1].m_ItemCount);

			JPPacketFriendReceiveReq pPoints = new JPPacketFriendReceiveReq();
			pPoints.m_FriendAccountUID = 5001;
			pPoints.m_ReceiveType = 1;
			JPPacketFriendReceiveReq pPoints2 = InProcess.RoundTrip(pPoints);
			Assert.Equal(5001, pPoints2.m_FriendAccountUID);
			Assert.Equal(1, pPoints2.m_ReceiveType);
			JPPacketFriendReceiveAck pLeft = new JPPacketFriendReceiveAck();
			pLeft.m_FriendAccountUID = 5001;
			pLeft.m_RecvGivePoint = 10;
			pLeft.m_RecvHelpPoint = 0;
			Assert.Equal(10, InProcess.RoundTrip(pLeft).m_RecvGivePoint);
			JPPacketFriendDataAck pFriends = new JPPacketFriendDataAck();
			pFriends.m_DataCount = 1;
			pFriends.m_Data[0].m_AccountUID = 5003;
			pFriends.m_Data[0].m_NickName = "Wanderer";
			pFriends.m_Data[0].m_LeaderSlot.m_TID = 1003;
			pFriends.m_Data[0].m_LoginTime = -600;
			pFriends.m_Data[0].m_State = (byte)EFriendState.EFriendState_Accept;
			FRIEND_DATA pFriend = InProcess.RoundTrip(pFriends).m_Data[0];
			Assert.Equal("Wanderer", pFriend.m_NickName);
			Assert.Equal(1003, pFriend.m_LeaderSlot.m_TID);
			Assert.Equal(-600, pFriend.m_LoginTime);
			Assert.Equal((byte)EFriendState.EFriendState_Accept, pFriend.m_State);

			JPPacketChatReq pSay = new JPPacketChatReq();
			pSay.m_ChatType = 4;
			pSay.m_Chat = "こんにちは guild";
			JPPacketChatReq pSay2 = InProcess.RoundTrip(pSay);
			Assert.Equal(4, pSay2.m_ChatType);
			Assert.Equal("こんにちは guild", pSay2.m_Chat);
			JPPacketChatAck pLines = new JPPacketChatAck();
			pLines.m_StartIndex = 1;
			pLines.m_TotalCount = 2;
			pLines.m_Data[1].m_ChatType = 0;
			pLines.m_Data[1].m_NickName = "Seeker";
			pLines.m_Data[1].m_Chat = "add me!";
			Assert.Equal(12 + 8 + 80 * 321, pLines.Size());
			JPPacketChatAck pLines2 = InProcess.RoundTrip(pLines);
			Assert.Equal(2, pLines2.m_TotalCount);
			Assert.Equal("Seeker", pLines2.m_Data[1].m_NickName);
			Assert.Equal("add me!", pLines2.m_Data[1].m_Chat);

			JPPacketRankRecordReq pRank = new JPPacketRankRecordReq();
			pRank.m_RankType = 4;
			pRank.m_Page = 2;
			JPPacketRankRecordReq pRank2 = InProcess.RoundTrip(pRank);
			Assert.Equal(4, pRank2.m_RankType);
			Assert.Equal(2, pRank2.m_Page);
			JPPacketRankRecordAck pBoard = new JPPacketRankRecordAck();
			pBoard.m_RankType = 4;
			pBoard.m_DataCount = 1;
			pBoard.m_RankRecord[0].m_Rank = 1;
			pBoard.m_RankRecord[0].m_NickName = "Champion";
			pBoard.m_RankRecord[0].m_Count = 120;
			pBoard.m_RankRecord[0].m_LeaderSlot.m_TID = 1003;
			JPPacketRankRecordAck pBoard2 = InProcess.RoundTrip(pBoard);
			Assert.Equal(1, pBoard2.m_DataCount);
			Assert.Equal("Champion", pBoard2.m_RankRecord[0].m_NickName);
			Assert.Equal(120, pBoard2.m_RankRecord[0].m_Count);
			Assert.Equal(1003, pBoard2.m_RankRecord[0].m_LeaderSlot.m_TID);
		}

		// ---- helpers

		static JPPacketAchievementDataAck Achievements(params ACHIEVEMENT_DATA[] pData)
		{
			JPPacketAchievementDataAck pAck = new JPPacketAchievementDataAck();
			pAck.m_DataCount = (short)pData.Length;
			pData.CopyTo(pAck.m_Data, 0);
			return pAck;
		}
	}
}
