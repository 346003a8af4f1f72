using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Stages, the tutorial battle, mine, repeat play, the event stage, and the battle rules.</summary>
	public class BattleTests
	{
		// ---- jobs

		[Fact]
		public void StoryStageFromTheLobbyIsFoughtAndEndsOnTheResultScreen()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				// the boss stage: its second wave brings the orc chief
				ToStageStart(p, "FernanContinent", 3);
				Assert.Contains("MapStartUI(Clone)/NameLabel \"1-3 Orc Camp\"", p.Screen());
				StartFromFriendList(p);
				Assert.Contains("GameUI(Clone)/Anchor/NormalPanel/PhaseDigit2 [PhaseNum2]", p.WaitFor("GameUI(Clone)/Anchor/NormalPanel/PhaseDigit1 [PhaseNum1]", 3000));
				p.WaitFor("GameUI(Clone)/Anchor/NormalPanel/PhaseDigit1 [PhaseNum2]", 3000);

				string strScreen = p.WaitFor("GameResultUI(Clone)/MenuButton/QuitButton", 3000);
				Assert.Contains("GameResultUI(Clone)/Victory/ScorePanel/CharEXP1/LevelLabel \"Lv.12\"", strScreen);
				Assert.Contains("Model_mon_orc_chief_1", strScreen);
				Assert.Contains("GameResultUI(Clone)/Victory/RewardPanel/Scroll/Grid/RewardButton1(Clone)/QuantityLabel \"x2\"", strScreen);
				Assert.Matches("send - \\(\\d+\\)JPPacketStageStartReq", p.Log());
				Assert.Matches("send - \\(\\d+\\)JPPacketStageEndReq", p.Log());

				// quit: back to the chapter map
				p.Tap("GameResultUI(Clone)/MenuButton/QuitButton");
				Assert.Contains("MapSelUI(Clone)/Camera/Panel/MapTitle/MapTitleLabel \"Chapter 1 Green Forest\"", p.WaitFor("MapSelUI(Clone)/Camera/Panel/Stage3"));

				// Hard picked: its chapter 1, whose first stage is the next
				strScreen = PickMode(p, "Normal", "Hard", "MapSelUI(Clone)/Camera/Panel/MapTitleHard/MapTitleLabel \"Chapter 1 Green Forest\"");
				Assert.Contains("MapSelUI(Clone)/Camera/Panel/Stage121/FxStageActive(Clone) [FxStageActive]", strScreen);
				Assert.DoesNotContain("Panel/Stage3", strScreen);
			}
		}

		[Fact]
		public void SecondContinentMapListsItsChapterAndAStageIsWon()
		{
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("account.json", "\"m_UserLevel\": 8,\n\t\"m_UserEXP\"", "\"m_UserLevel\": 10,\n\t\"m_UserEXP\"")))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/StageButton");
				p.WaitFor("ContinentUI(Clone)");
				p.Tap("ContinentUI(Clone)/PelionContinent");
				string strScreen = p.WaitFor("MapSelUI(Clone)/Camera/Panel/MapTitleHard/MapTitleLabel \"Chapter 1 Pelion Coast\"");
				Assert.Contains("MapSelUI(Clone)/Camera/Panel/TitleLabel \"Pelion\"", strScreen);
				Assert.Contains("MapSelUI(Clone)/Camera/Panel/Stage361/MapActiveSprite/ActiveSprite [StageActiveHard]", strScreen);
				Assert.Contains("MapSelUI(Clone)/Camera/Panel/Stage361/FxStageActive(Clone) [FxStageActive]", strScreen);	// the next stage's mark
				Assert.Contains("MapSelUI(Clone)/Camera/Panel/Stage362 <button>", strScreen);
				Assert.Contains("MapSelUI(Clone)/Camera/Panel/Stage363/EffectSprite [StageBoss_Hard]", strScreen);
				Assert.DoesNotContain("Panel/Stage3 ", strScreen);

				p.Tap("MapSelUI(Clone)/Camera/Panel/Stage361");
				p.WaitFor("MapStartUI(Clone)/NameLabel \"1-1 Harbor Gate\"");
				StartFromFriendList(p);
				strScreen = p.WaitFor("GameResultUI(Clone)/MenuButton/QuitButton", 3000);
				Assert.Contains("GameResultUI(Clone)/Victory/RewardPanel", strScreen);
				Assert.Contains("GameResultUI(Clone)/MenuButton/NextButton", strScreen);
				p.Tap("GameResultUI(Clone)/MenuButton/QuitButton");
				strScreen = p.WaitFor("MapSelUI(Clone)/Camera/Panel/Stage361");
				Assert.Contains("MapSelUI(Clone)/Camera/Panel/Stage361/MapClearSprite/ClearSprite", strScreen);
				Assert.Contains("MapSelUI(Clone)/Camera/Panel/Stage361/Star3 [StageStar]", strScreen);	// the end answer's 3 stars
				Assert.Contains("MapSelUI(Clone)/Camera/Panel/Stage362/FxStageActive(Clone) [FxStageActive]", strScreen);
				Assert.DoesNotContain("Stage362/Star1", strScreen);
				p.Tap("MapSelUI(Clone)/TopCamera/CloseButton");
				p.WaitFor("LobbyUI(Clone)/NickNameLabel");
			}
		}

		[Fact]
		public void ClearedStageIsSweptAndTheChapterChestIsClaimed()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				// stage 3 has 2 stars: no instant clear
				ToStageStart(p, "FernanContinent", 3);
				p.Tap("MapStartUI(Clone)/CompletePanel/CompleteButton");
				Assert.Contains("popupUI(Clone)/Text \"Instant clear needs 3 stars on this stage.\"", p.WaitFor("popupUI(Clone)/OneButton/PopupOKButton"));
				p.Tap("popupUI(Clone)/OneButton/PopupOKButton");
				p.Tap("MapStartUI(Clone)/CloseButton");
				p.Tap("MapSelUI(Clone)/Camera/Panel/Stage1");
				// no time scroll held: the sweep costs its second price, 10 gems, on the screen, the confirm and the charge
				Assert.Contains("MapStartUI(Clone)/CompletePanel/PriceLabel \"10\"", p.WaitFor("MapStartUI(Clone)/StartButton"));
				p.Tap("MapStartUI(Clone)/CompletePanel/CompleteButton");
				p.WaitFor("AddCoinPopupUI(Clone)/TwoButtons/PopupOKButton");
				Assert.Contains("AddCoinPopupUI(Clone)/PriceBox/PriceLabel \"10\"", p.Screen());
				p.Tap("AddCoinPopupUI(Clone)/TwoButtons/PopupOKButton");
				string strScreen = p.WaitFor("StageInstanceCompleteUI(Clone)/MenuButton/QuitButton");
				Assert.Contains("StageInstanceCompleteUI(Clone)/ScorePanel/BonusScroll/BonusGrid/BonusButton1/QuantityLabel \"x1\"", strScreen);
				Assert.Matches("send - \\(\\d+\\)JPPacketStageImmediatelyReq", p.Log());

				// the chapter's chests: 8 of 9 stars claim the first two, not the third
				p.Tap("StageInstanceCompleteUI(Clone)/MenuButton/QuitButton");
				p.Tap("MapStartUI(Clone)/CloseButton");
				Assert.Contains("ALLBG(Clone)/TopMenu/GemPoint \"290\"", p.WaitFor("MapSelUI(Clone)/Camera/Panel/BoxPanel/StageRewardButton/Label \"8/9\""));	// 300 less the sweep's 10
				p.Tap("MapSelUI(Clone)/Camera/Panel/BoxPanel/StageRewardButton");
				p.WaitFor("StageRewardPopupUI(Clone)/RewardButton1/AcceptButton");
				p.Tap("StageRewardPopupUI(Clone)/RewardButton3/AcceptButton");
				p.Frames(10);
				Assert.DoesNotMatch("JPPacketStageThemeRewardSetReq", p.Log());
				// the second chest's own row: 20 gems, added to the 290
				p.Tap("StageRewardPopupUI(Clone)/RewardButton2/AcceptButton");
				strScreen = p.WaitFor("AcceptAllUI(Clone)/AceptConfirm/Item1");
				Assert.Contains("AcceptAllUI(Clone)/AceptConfirm/Item1/ItemButton1/QuantityLabel \"x20\"", strScreen);
				Assert.Contains("StageRewardPopupUI(Clone)/RewardButton2/RewardClear [RewardClear]", strScreen);
				p.WaitFor("ALLBG(Clone)/TopMenu/GemPoint \"310\"");
			}
		}

		[Fact]
		public void NewPlayerFightsTheTutorialBattleAndIsGuidedFromTheLobby()
		{
			// the account made by the register has no guide read
			using (PlayerSession p = new PlayerSession())
			{
				// the battle waits while its guide is up
				p.NewPlayerToLobby("Newbie", "Normal", strGuide =>
				{
					p.Frames(1200);
					Assert.DoesNotContain("GameResultUI(Clone)", p.Screen());
				});

				// the first battle's guide over the battle; the result that followed it had none
				string strLog = p.Log();
				int iResult = strLog.IndexOf("#done tap GameResultUI(Clone)/MenuButton/QuitButton");
				int iResultScreen = strLog.LastIndexOf("#screen", iResult);
				Assert.Contains("TutorialUI(Clone)/TalkLabel \"Goblins ahead! Your heroes fight on their own.\"", strLog);
				Assert.Contains("GameUI(Clone)/Anchor/NormalPanel/RemainTimeLabel", strLog);
				Assert.DoesNotContain("TutorialUI(Clone)", strLog.Substring(iResultScreen, iResult - iResultScreen));
				Assert.Contains("[server] game tutorial 4", strLog);
				Assert.DoesNotMatch("JPPacketStageEndReq", strLog);

				// back in the lobby the next guides lead to the stage map, again, then to the heroes; each waits
				// until the screen the last one opened is closed
				Assert.Contains("TutorialUI(Clone)/TalkLabel \"Well done! This is the lobby, your base.\"", p.WaitFor("TutorialUI(Clone)/TalkLabel"));
				p.Tap("TutorialUI(Clone)/NextButton");
				p.Tap("LobbyUI(Clone)/StageButton");
				Assert.Contains("ContinentUI(Clone)/PelionContinent/LockSprite [Lock]", p.WaitFor("ContinentUI(Clone)/CloseButton"));
				p.Frames(60);
				Assert.DoesNotContain("TutorialUI(Clone)", p.Screen());
				// the guide's continent: its map offers stage 1-1 (a new account has cleared none), which is played
				p.Tap("ContinentUI(Clone)/FernanContinent");
				Assert.Contains("MapSelUI(Clone)/Camera/Panel/Stage1/FxStageActive(Clone) [FxStageActive]", p.WaitFor("MapSelUI(Clone)/Camera/Panel/Stage"));
				p.Tap("MapSelUI(Clone)/Camera/Panel/Stage1");
				Assert.Contains("MapStartUI(Clone)/NameLabel \"1-1 Forest Road\"", p.WaitFor("MapStartUI(Clone)/StartButton"));
				StartFromFriendList(p);
				p.WaitFor("GameResultUI(Clone)/MenuButton/QuitButton", 3000);
				p.Tap("GameResultUI(Clone)/MenuButton/QuitButton");
				p.WaitFor("MapSelUI(Clone)/TopCamera/CloseButton");
				p.Tap("MapSelUI(Clone)/TopCamera/CloseButton");
				p.WaitFor("TutorialUI(Clone)/TalkLabel \"The next stage waits. Tap Adventure again.\"");
				p.Tap("LobbyUI(Clone)/StageButton");
				p.WaitFor("ContinentUI(Clone)/CloseButton");
				p.Tap("ContinentUI(Clone)/CloseButton");
				p.WaitFor("TutorialUI(Clone)/TalkLabel \"Your heroes grow stronger with training. Tap Heroes.\"");
				p.Tap("LobbyUI(Clone)/HeroButton");
				Assert.DoesNotContain("TutorialUI(Clone)", p.WaitFor("HeroUI(Clone)"));
				Assert.Contains("[server] game tutorial 64", p.Log());
				Assert.Contains("[server] game tutorial 128", p.Log());
				Assert.Contains("[server] game tutorial 8" + Environment.NewLine, p.Log());
			}
		}

		[Fact]
		public void HeroScreenAndStageStartGuidesComeInTheAccountsStory()
		{
			// the skills (16) and time item (131072) guides not read, the comic story chosen, a time item held
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("account.json", "\"m_Tutorial\": 124706271", "\"m_Tutorial\": 124575183",
				"\"m_InProgress\": 1,", "\"m_InProgress\": 2,", "{ \"m_TID\": 2001, \"m_Count\": 60 },", "{ \"m_TID\": 2001, \"m_Count\": 60 }, { \"m_TID\": 2000, \"m_Count\": 1 },")))
			{
				// the lobby's skills guide leads to the heroes; the hero screen's own opens on the first hero shown
				p.LoginToLobby();
				p.WaitFor("TutorialUI(Clone)/TalkLabel \"New trick unlocked: skills! Tap Heroes.\"");
				p.Tap("LobbyUI(Clone)/HeroButton");
				p.WaitFor("HeroUI(Clone)/Scroll/Grid/Item1/Element/ItemButton2");
				p.Tap("HeroUI(Clone)/Scroll/Grid/Item1/Element/ItemButton2");
				p.WaitFor("TutorialUI(Clone)/TalkLabel \"Skill points in, cool moves out.\"");
				Assert.DoesNotContain("[server] game tutorial", p.Log());
				p.Tap("TutorialUI(Clone)/NextButton");
				p.WaitForLog("[server] game tutorial 16");
				p.Tap("CharacterInfoUI(Clone)/CloseButton");
				p.WaitFor("HeroUI(Clone)/CloseButton");
				p.Tap("HeroUI(Clone)/CloseButton");

				// a 3-star stage's start with a time item held
				p.WaitFor("LobbyUI(Clone)/StageButton");
				p.Tap("LobbyUI(Clone)/StageButton");
				p.WaitFor("ContinentUI(Clone)/FernanContinent");
				Assert.DoesNotContain("TutorialUI(Clone)", p.Screen());
				p.Tap("ContinentUI(Clone)/FernanContinent");
				PickMode(p, "Hard", "Normal", "MapSelUI(Clone)/Camera/Panel/Stage1 ");
				p.Tap("MapSelUI(Clone)/Camera/Panel/Stage1");
				p.WaitFor("TutorialUI(Clone)/TalkLabel \"Skip the fight, keep the loot: time items!\"");
				p.Tap("TutorialUI(Clone)/NextButton");
				p.WaitForLog("[server] game tutorial 131072");
			}
		}

		[Fact]
		public void UnplayedStageHasItsTalksBeforeItAndAtItsEnd()
		{
			// stage 2 not cleared yet: its talk comes in place of the start screen, its end talk before the result
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("account.json", "\"m_Score\": [0, 3, 3, 2]", "\"m_Score\": [0, 3, 0, 2]")))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/StageButton");
				p.WaitFor("ContinentUI(Clone)");
				p.Tap("ContinentUI(Clone)/FernanContinent");
				p.WaitFor("MapSelUI(Clone)/Camera/Panel/Stage2");
				p.Tap("MapSelUI(Clone)/Camera/Panel/Stage2");
				Assert.Contains("TutorialUI(Clone)/TalkLabel \"The old bridge is ahead. Archers wait on the other side.\"", p.WaitFor("TutorialUI(Clone)/TalkLabel"));
				p.Tap("TutorialUI(Clone)/NextButton");
				Assert.Contains("MapStartUI(Clone)/NameLabel \"1-2 Old Bridge\"", p.WaitFor("MapStartUI(Clone)/StartButton"));
				StartFromFriendList(p);
				Assert.DoesNotContain("GameResultUI(Clone)", p.WaitFor("TutorialUI(Clone)/TalkLabel \"The bridge is ours. On to the orc camp!\"", 3000));
				p.Tap("TutorialUI(Clone)/NextButton");
				// the first clear gives the stage its score: the result offers the next stage, the map shows 1-2 cleared
				Assert.Contains("GameResultUI(Clone)/MenuButton/NextButton", p.WaitFor("GameResultUI(Clone)/MenuButton/QuitButton"));
				// talks are no guides: no tutorial is cleared
				Assert.DoesNotContain("[server] game tutorial", p.Log());
				p.Tap("GameResultUI(Clone)/MenuButton/QuitButton");
				string strScreen = p.WaitFor("MapSelUI(Clone)/Camera/Panel/BoxPanel/StageRewardButton/Label \"8/9\"");
				Assert.Contains("MapSelUI(Clone)/Camera/Panel/Stage2/MapClearSprite/ClearSprite", strScreen);
			}
		}

		[Fact]
		public void MinePickaxesAreRefilledAndAFloorFoughtForItsReward()
		{
			// no pickaxes: the start is refused, and the shortage popup leads to the refill
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("account.json", "{ \"m_TID\": 3799, \"m_Count\": 3 }", "{ \"m_TID\": 3799, \"m_Count\": 0 }")))
			{
				ToStageStart(p, "GoldDungeon", 1);
				Assert.Contains("MapStartUI(Clone)/CoinButton/CoinPoint \"[1FFFFC]0[FFFFFF]/5\"", p.Screen());
				p.Tap("MapStartUI(Clone)/CompletePanel/CompleteButton");	// a mine stage sends no instant clear, and the screen still takes taps
				StartFromFriendList(p);
				p.WaitFor("popupUI(Clone)/TwoButtons/PopupOKButton");
				p.Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
				p.WaitFor("PurchasePopupUI(Clone)/TitleLabel \"Refill pickaxes\"");
				p.Tap("PurchasePopupUI(Clone)/TwoButtons/PopupOKButton");
				p.WaitFor("MapStartUI(Clone)/CoinButton/CoinPoint \"[1FFFFC]1[FFFFFF]/5\"");
				Assert.Contains("JPPacketMineRechargeReq: given 1, spent 2005x20", p.Log());
				p.Tap("FriendSelUI(Clone)/StartButton");

				string strScreen = p.WaitFor("MineResultUI(Clone)/MenuButton/QuitButton", 3000);
				Assert.Contains("MineResultUI(Clone)/Victory/Reward1/QuantityLabel \"x1\"", strScreen);
				Assert.Contains("MineResultUI(Clone)/UserInfo/UerLabel \"Lv.8 Hero\"", strScreen);
				Assert.Matches("send - \\(\\d+\\)JPPacketMineStartReq", p.Log());
				Assert.Matches("send - \\(\\d+\\)JPPacketMineEndReq", p.Log());
			}
		}

		[Fact]
		public void RepeatPlayFightsTheSetNumberOfBattlesAndStops()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				ToStageStart(p, "FernanContinent", 1);
				p.Tap("MapStartUI(Clone)/StartButton");
				p.WaitFor("FriendSelUI(Clone)/ContinueButton");
				p.Tap("FriendSelUI(Clone)/ContinueButton");
				p.WaitFor("ContinueOptionStageUI(Clone)/ConfirmButton");
				p.Tap("ContinueOptionStageUI(Clone)/ContinentCountSlot/CheckBox");
				p.Tap("ContinueOptionStageUI(Clone)/ContinentCountSlot/PlusButton");
				Assert.Contains("ContinueOptionStageUI(Clone)/ContinentCountSlot/LevelLabel \"2\"", p.Screen());
				p.Tap("ContinueOptionStageUI(Clone)/ConfirmButton");

				Assert.Contains("ContinueUI(Clone)/StopIcon4/CountLabel \"1/2\"", p.WaitFor("ContinueUI(Clone)/StopIcon4/CountLabel \"1/2\"", 3000));
				string strScreen = p.WaitFor("popupUI(Clone)/OneButton/PopupOKButton", 6000);
				Assert.Contains("popupUI(Clone)/Text \"Repeat play is over: all battles are done.\"", strScreen);
				Assert.Contains("MapStartUI(Clone)", strScreen);
				Assert.Equal(2, Regex.Matches(p.Log(), "send - \\(\\d+\\)JPPacketStageStartReq").Count);
				Assert.Equal(2, Regex.Matches(p.Log(), "send - \\(\\d+\\)JPPacketStageEndReq").Count);
			}
		}

		[Fact]
		public void EventStageIsFoughtAndItsNextStepOpens()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/EventStageButton");
				string strScreen = p.WaitFor("EventStartUI(Clone)/ChanceLeftLabel \"Ends in 47:");
				Assert.Contains("EventStartUI(Clone)/StoryLabel \"Goblins raid the village. Drive them off!\"", strScreen);
				p.Tap("EventStartUI(Clone)/StartButton");

				p.WaitFor("GameResultUI(Clone)/MenuButton/QuitButton", 3000);
				Assert.Matches("send - \\(\\d+\\)JPPacketEventDungeonStartReq", p.Log());
				Assert.Matches("send - \\(\\d+\\)JPPacketEventDungeonEndReq", p.Log());
				p.Tap("GameResultUI(Clone)/MenuButton/QuitButton");
				Assert.Contains("EventStartUI(Clone)/NameLabel \"Event: Chief Hunt\"", p.WaitFor("EventStartUI(Clone)/StartButton"));
			}
		}

		// ---- rules

		[Fact]
		public void UnitStatsAreMaskedKeptThroughRekeyingAndChangesAreCaught()
		{
			GameBattleManager pBattle = new GameBattleManager();
			GameUnitInfo pUnit = new GameUnitInfo();
			pUnit.m_pBattleMgr = pBattle;
			pUnit.SetOriginStatus((int)MeState.MESTATE_HP, 1200);
			pUnit.SetOriginStatus(ServiceStatData.STAT_FORM_PHYSICALDAMAGE, 200);
			for (int i = 1; i <= ServiceStatData.STAT_ARRAY_CNT; i++)
				pUnit.SetAbnormalStat(i, 0);
			pUnit.SetStartHP();

			// held masked, read plain
			Assert.NotEqual(1200, pUnit.m_iOriginStats[(int)MeState.MESTATE_HP - 1]);
			Assert.Equal(1200, pUnit.GetStatus((int)MeState.MESTATE_HP));
			Assert.Equal(1200L, pUnit.GetHP());
			pUnit.SetHP(5000);
			Assert.Equal(1200L, pUnit.GetHP());
			pUnit.AddHP(-1500);
			Assert.Equal(0L, pUnit.GetHP());

			// an abnormal state scales the stat in 1/10000
			pUnit.SetAbnormalStat(ServiceStatData.STAT_FORM_PHYSICALDAMAGE, 5000);
			Assert.Equal(300, pUnit.GetStatus(ServiceStatData.STAT_FORM_PHYSICALDAMAGE));
			Assert.Equal(200, pUnit.GetOriginStatus(ServiceStatData.STAT_FORM_PHYSICALDAMAGE));
			pUnit.SetAbnormalStat(ServiceStatData.STAT_FORM_PHYSICALDAMAGE, 0);

			// new keys at the battle's start keep every value
			pUnit.SetStartHP();
			int[] iNewKeys = new int[pBattle.m_iXorKeys.Length];
			for (int i = 0; i < iNewKeys.Length; i++)
				iNewKeys[i] = pBattle.m_iXorKeys[i] + 7 + i;
			pUnit.ChangeXorStat(pBattle.m_iXorKeys, iNewKeys, true);
			pBattle.m_iXorKeys = iNewKeys;
			Assert.Equal(1200, pUnit.GetStatus((int)MeState.MESTATE_HP));
			Assert.Equal(200, pUnit.GetStatus(ServiceStatData.STAT_FORM_PHYSICALDAMAGE));
			Assert.Equal(1200L, pUnit.GetHP());

			// a stat changed behind the keys after the start is seen at the end
			pUnit.SaveXorStat();
			Assert.True(pUnit.IsCheckGameEndSameStat());
			pUnit.m_iOriginStats[ServiceStatData.STAT_FORM_PHYSICALDAMAGE - 1] ^= 64;
			Assert.False(pUnit.IsCheckGameEndSameStat());
		}

		[Fact]
		public void SkillDamageFollowsPowerDefenceCriticalAndHealing()
		{
			DataManager pData = InProcess.Tables("SkillDamageType", "SkillData");
			GameBattleManager pBattle = new GameBattleManager();
			GameUnitInfo pActor = MakeUnit(pBattle, 200, 50, 120);
			GameUnitInfo pTarget = MakeUnit(pBattle, 100, 100, 40);

			// Slash: 100% of attack; 200 against defence 100 gives 200*200/300
			SkillData pSlash = pData.GetSkillData(101);
			Assert.Equal(-133, pBattle.ProcSkillDmgValue(pActor, pTarget, pSlash, 1, 0));
			Assert.Equal(-200, pBattle.ProcSkillDmgValue(pActor, pTarget, pSlash, 1, DataDefine.DAMAGETYPE_CRITICAL));
			// Shield Bash: 150% at level 1, 10% more a level
			SkillData pBash = pData.GetSkillData(102);
			Assert.Equal(-225, pBattle.ProcSkillDmgValue(pActor, pTarget, pBash, 1, 0));
			Assert.Equal(-243, pBattle.ProcSkillDmgValue(pActor, pTarget, pBash, 2, 0));
			// Spark is magic: magic power 120 against magic defence 40
			Assert.Equal(-90, pBattle.ProcSkillDmgValue(pActor, pTarget, pData.GetSkillData(121), 1, 0));
			// a hit never does less than 1
			GameUnitInfo pWall = MakeUnit(pBattle, 0, 1000000, 0);
			Assert.Equal(-1, pBattle.ProcSkillDmgValue(pWall, pTarget, pSlash, 1, 0));
		}

		[Fact]
		public void StagesSpawnTheirWavesFromTheSpawnGroups()
		{
			DataManager pData = InProcess.Tables("SpawnData", "DropData", "StageInfo", "MineStageInfo", "EventStageInfo", "TutorialStageInfo");
			MapSelUI pMap = new MapSelUI();

			// stage 1: one wave of two goblins; stage 3: the orc chief comes as the boss of the second wave
			StageInfo pStage1 = pData.GetStageInfo(1);
			Assert.Equal(2, pStage1.m_SpawnList.Count);
			Assert.All(pStage1.m_SpawnList, s => Assert.Equal(0, s.m_PahaseID));
			Assert.False(pMap.IsBossStage(pStage1));
			StageInfo pStage3 = pData.GetStageInfo(3);
			Assert.Equal(new[] { 0, 0, 1 }, pStage3.m_SpawnList.ConvertAll(s => s.m_PahaseID).ToArray());
			Assert.Equal(1503, pStage3.m_SpawnList.Find(s => s.m_Boss == 1).m_ItemTID);
			Assert.Equal(1, pStage3.m_SpawnList.Find(s => s.m_Boss == 1).m_PahaseID);
			Assert.True(pMap.IsBossStage(pStage3));

			// the mine, event and tutorial battles read the same groups, on the plain battle map
			Assert.Equal(new[] { 1501, 1502 }, pData.GetMineStageInfo(1).m_SpawnList.ConvertAll(s => s.m_ItemTID).ToArray());
			Assert.True(pMap.IsBossStage(pData.GetMineStageInfo(2)));
			Assert.Equal(1503, pData.GetEventStageInfo(2).m_SpawnList[0].m_ItemTID);
			Assert.Equal("map_field", pData.GetTutorialStageInfo(1).m_StageMapName);
			Assert.Equal("map_field", pStage3.m_StageMapName);

			// season one holds stages up to 360; the second continent's first stage reached in its Hard mode is found though the table holds fewer stages than its index
			Assert.True(pMap.IsSeaonType(pStage3, SeasonMapType.SeasonOneMap));
			Assert.False(pMap.IsSeaonType(pStage3, SeasonMapType.SeasonTwoMap));
			Assert.True(pMap.IsSeaonType(pData.GetStageInfo(361), SeasonMapType.SeasonTwoMap));
			Assert.Equal(361, JCNetworkManager.Instance.GetDifferLastClearStageInfo((int)Differ.Hard, SeasonMapType.SeasonTwoMap).m_Index);
			Assert.Null(JCNetworkManager.Instance.GetDifferLastClearStageInfo((int)Differ.Normal, SeasonMapType.SeasonTwoMap));
		}

		[Fact]
		public void BattleIsLostWhenThePartyFalls()
		{
			// goblins of level 90 in the first stage
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("ds/SpawnData.txt", "1\t0\t0\t1501\t1\t1\t1\t1\t0", "1\t0\t0\t1501\t1\t1\t1\t90\t0")))
			{
				ToStageStart(p, "FernanContinent", 1);
				StartFromFriendList(p);
				string strScreen = p.WaitFor("GameResultUI(Clone)/Defeat/DefeatButton1", 6000);
				Assert.DoesNotContain("GameResultUI(Clone)/Victory", strScreen);
				Assert.Matches("send - \\(\\d+\\)JPPacketStageEndReq", p.Log());
			}
		}

		[Fact]
		public void BattleIsLostWhenTheTimeRunsOut()
		{
			// goblins that hold out 180 seconds and barely hurt
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("ds/CharacterData.txt", "\t600\t60\t30\t20\t20\t900\t300\t100\t", "\t90000000\t0\t30\t20\t20\t900\t300\t100\t")))
			{
				ToStageStart(p, "FernanContinent", 1);
				StartFromFriendList(p);
				Assert.Contains("GameUI(Clone)/Anchor/NormalPanel/RemainTimeLabel \"01:", p.WaitFor("GameUI(Clone)/Anchor/NormalPanel/RemainTimeLabel \"01:", 3000));
				string strScreen = p.WaitFor("GameResultUI(Clone)/Defeat/DefeatButton1", 9000);
				Assert.DoesNotContain("GameResultUI(Clone)/Victory", strScreen);
				Assert.Contains("GameResultUI(Clone)/UserInfo/PalyTimeLabel \"03:0", strScreen);
			}
		}

		// ---- helpers

		// lobby, the continent's map (FernanContinent: story, opened on the furthest stage reached, Hard 1-1, so Normal is picked;
		// GoldDungeon: mine), the stage's start screen
		static void ToStageStart(PlayerSession p, string strContinent, int iStage)
		{
			p.LoginToLobby();
			p.Tap("LobbyUI(Clone)/StageButton");
			p.WaitFor("ContinentUI(Clone)");
			p.Tap("ContinentUI(Clone)/" + strContinent);
			if (strContinent == "FernanContinent")
				PickMode(p, "Hard", "Normal", "MapSelUI(Clone)/Camera/Panel/Stage" + iStage + " ");
			p.WaitFor("MapSelUI(Clone)/Camera/Panel/Stage" + iStage);
			p.Tap("MapSelUI(Clone)/Camera/Panel/Stage" + iStage);
			p.WaitFor("MapStartUI(Clone)/StartButton");
		}

		// the map's difficulty: the shown one's mark opens the choice, a box of it picks another; the screen once it holds strShown
		static string PickMode(PlayerSession p, string strFrom, string strTo, string strShown)
		{
			p.WaitFor("MapSelUI(Clone)/TopCamera/ModeSelect/" + strFrom + "Button");
			p.Tap("MapSelUI(Clone)/TopCamera/ModeSelect/" + strFrom + "Button");
			p.Tap("MapSelUI(Clone)/TopCamera/ModeSelectPopup/" + strTo + "Button");
			return p.WaitFor(strShown);
		}

		static void StartFromFriendList(PlayerSession p)
		{
			p.Tap("MapStartUI(Clone)/StartButton");
			p.WaitFor("FriendSelUI(Clone)/StartButton");
			p.Tap("FriendSelUI(Clone)/StartButton");
		}

		static GameUnitInfo MakeUnit(GameBattleManager pBattle, int iPower, int iDefence, int iMagic)
		{
			GameUnitInfo pUnit = new GameUnitInfo();
			pUnit.m_pBattleMgr = pBattle;
			for (int i = 1; i <= ServiceStatData.STAT_ARRAY_CNT; i++)
			{
				pUnit.SetOriginStatus(i, 0);
				pUnit.SetAbnormalStat(i, 0);
			}
			pUnit.SetOriginStatus(ServiceStatData.STAT_FORM_PHYSICALDAMAGE, iPower);
			pUnit.SetOriginStatus(ServiceStatData.STAT_FORM_PHYSICALDEF, iDefence);
			pUnit.SetOriginStatus(ServiceStatData.STAT_FORM_MAGICALDAMAGE, iMagic);
			pUnit.SetOriginStatus(ServiceStatData.STAT_FORM_MAGICALDEF, iDefence * 2 / 5);
			return pUnit;
		}
	}
}
