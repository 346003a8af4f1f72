using System.Linq;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Heroes and items (jobs 22-26) through the program's own start, then the rules they rest on:
	/// hero stats and power, levels and the soul stone and grade requirements, item prices and
	/// enhance tables, the gear tables (engrave steps, forge routes, smithy stones), and the hero,
	/// item and gear packets.
	/// </summary>
	public class HeroTests
	{
		const string HEROES = "HeroUI(Clone)/Scroll/Grid/Item1/Element/";
		const string INFO = "CharacterInfoUI(Clone)/";
		const string BAG = "InvenUI(Clone)/ListPanel/Scroll/Grid/Item1/Element/";
		const string MAGIC = "EquipEnhanceMagicUI(Clone)/";
		const string FORGE = "ForgeUI(Clone)/";

		[Fact]
		public void HeroLevelsUpWithExpPotionsAndShowsWhereSoulStonesDrop()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				OpenKnight(p);
				p.Tap(INFO + "LevelUpButton");
				p.WaitFor("ExpUpPopupUI(Clone)/ItemButton1/QuantityLabel \"0/10\"");
				p.Tap("ExpUpPopupUI(Clone)/PlusButton");
				string strScreen = p.WaitFor("ExpUpPopupUI(Clone)/LevelLabel \"13\"");
				Assert.Contains("ExpUpPopupUI(Clone)/ItemButton1/QuantityLabel \"9/10\"", strScreen);
				p.Tap("ExpUpPopupUI(Clone)/PopupOKButton");
				p.WaitFor("popupUI(Clone)/TwoButtons/PopupOKButton");
				p.Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
				strScreen = p.WaitFor(INFO + "LevelLabel \"Lv.13\"");
				Assert.Contains(INFO + "ExpLabel \"7900/21000\"", strScreen);
				Assert.DoesNotContain("ExpUpPopupUI(Clone)", strScreen);
				Assert.Contains("JPPacketCharacterLevelReq: heroes 1, pieces 0, given 0, spent 2013x9", p.Log());

				// where its soul stones drop: drop group 1's stages, the second continent's not reached
				p.Tap(INFO + "LocationButton");
				strScreen = p.WaitFor("LocationUI(Clone)/StageButton2/StageNameLabel \"1-2 Old Bridge\"");
				Assert.Contains("LocationUI(Clone)/ItemNameLabel \"[4fa8ff]Knight[-]\"", strScreen);
				Assert.Contains("LocationUI(Clone)/StageButton4/ChapterLabel \"Chapter 1 Pelion Coast\"", strScreen);
				Assert.Contains("#disabled", p.Run("tap LocationUI(Clone)/StageButton4"));

				// the Archer's: 1-3 and the Hard stages; a row opens its stage, Hard 1-1 (recommended power 800) by level, no stage being before it
				p.Tap("LocationUI(Clone)/CloseButton");
				p.Tap(INFO + "CloseButton");
				p.WaitFor(HEROES + "ItemButton3/NameLabel \"Archer\"");
				p.Tap(HEROES + "ItemButton3");
				p.WaitFor(INFO + "LevelLabel \"Lv.10\"");
				p.Tap(INFO + "LocationButton");
				p.WaitFor("LocationUI(Clone)/StageButton2/StageNameLabel \"1-1 Forest Road\"");
				Assert.DoesNotContain("#disabled", p.Run("tap LocationUI(Clone)/StageButton2"));
				Assert.Contains("MapStartUI(Clone)/PowerPanel/RPNumber1 [8_Blue]", p.WaitFor("MapStartUI(Clone)/NameLabel \"1-1 Forest Road\""));
			}
		}

		[Fact]
		public void HeroIsPromotedOnlyOnceTheSourcesOfItsGradeAreApplied()
		{
			// five of the Knight's six sources applied; the sixth, a Silver Badge, held
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("account.json",
				"\"m_EXP\": 7000, \"m_Grade\": 1,", "\"m_EXP\": 7000, \"m_Grade\": 1, \"m_Requirement\": [1, 1, 1, 1, 1, 0],",
				"{ \"m_TID\": 3001, \"m_Count\": 3 }", "{ \"m_TID\": 3001, \"m_Count\": 3 }, { \"m_TID\": 3002, \"m_Count\": 1 }")))
			{
				OpenKnight(p);
				Assert.Contains(INFO + "RequireSlot6/SlotSprite [CardSlotAddActive]", p.Screen());
				Assert.Contains("#disabled", p.Run("tap " + INFO + "GradeUpButton"));
				p.Tap(INFO + "RequireSlot6");
				Assert.Contains(INFO + "SkillPanel/StatLabel1 \"3324\"", p.WaitFor(INFO + "RequireSlot6/BoxSprite [SourceIcon2]"));
				p.Tap(INFO + "GradeUpButton");
				// the grade's sources stay counted: HP rises by the 5% the popup tells
				string strScreen = p.WaitFor("CharacterEnhanceUI(Clone)/DescriptionLabel \"Promoted to grade D!\"");
				Assert.Contains("CharacterEnhanceUI(Clone)/StatLabel1 \"+126\"", strScreen);
				Assert.Contains(INFO + "SkillPanel/StatLabel1 \"3450\"", strScreen);
				Assert.Contains("JPPacketCharacterRequirementReq: heroes 1, pieces 0, given 0, spent 3002x1", p.Log());
			}
		}

		[Fact]
		public void SourceMadeFromItsMaterialsIsApplied()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				// slot 3's Silver Badge isn't held; three Bronze Badges make it
				OpenKnight(p);
				Assert.Contains(INFO + "RequireSlot3/SlotSprite [CardSlotAddActive]", p.Screen());
				p.Tap(INFO + "RequireSlot3");
				Assert.Contains("CombineUI(Clone)/MakeItemButton/BoxSprite [SourceIcon2]", p.WaitFor("CombineUI(Clone)/MaterialButton1/QuantityLabel \"3/3\""));
				p.Tap("CombineUI(Clone)/CombineButton");
				p.WaitFor("popupUI(Clone)/Text \"Crafting complete.\"");
				Assert.Contains("JPPacketMakingRequirementReq: heroes 0, pieces 0, given 1, spent 3001x3", p.Log());
				p.Tap("popupUI(Clone)/OneButton/PopupOKButton");
				p.Tap(INFO + "RequireSlot3");
				Assert.Contains(INFO + "SkillPanel/StatLabel3 \"171\"", p.WaitFor(INFO + "RequireSlot3/BoxSprite [SourceIcon2]"));

				// slot 4's needs three more: a stage that drops them
				p.Tap(INFO + "RequireSlot4");
				p.WaitFor("CombineUI(Clone)/MaterialButton1/QuantityLabel \"0/3\"");
				Assert.Contains("#disabled", p.Run("tap CombineUI(Clone)/CombineButton"));
				p.Tap("CombineUI(Clone)/MaterialButton1");
				p.WaitFor("MapStartUI(Clone)/NameLabel \"1-2 Old Bridge\"");
			}
		}

		[Fact]
		public void SkillUpWithNoPointLeftOffersTheRefill()
		{
			// a level-1 player: 11 skill points at most
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("account.json", "\"m_UserLevel\": 8,", "\"m_UserLevel\": 1,", "\"m_SkillPoint\": 10,", "\"m_SkillPoint\": 1,")))
			{
				OpenKnight(p);
				Assert.Contains(INFO + "SkillPanel/SkillPointLabel \"1/11 (00:", p.Screen());
				p.Tap(INFO + "SkillPanel/SkillUpButton1");
				Assert.Contains(INFO + "SkillPanel/SkillPointLabel \"0/11 (00:", p.WaitFor(INFO + "SkillPanel/SkillLevelLabel1 \"Lv.2\""));
				// none left: the refill to the most, for 10 gems
				p.Tap(INFO + "SkillPanel/SkillUpButton1");
				string strScreen = p.WaitFor("PaymentPopupUI(Clone)/PriceBox/PriceLabel \"10\"");
				Assert.Contains("PaymentPopupUI(Clone)/TitleLabel \"Refill skill points\"", strScreen);
				Assert.Contains("PaymentPopupUI(Clone)/Text \"Refill your skill points?\"", strScreen);
				p.Tap("PaymentPopupUI(Clone)/TwoButtons/PopupOKButton");
				strScreen = p.WaitFor(INFO + "SkillPanel/SkillPointLabel \"11/11\"");
				Assert.Contains("ALLBG(Clone)/TopMenu/GemPoint \"290\"", strScreen);
				Assert.Contains(INFO + "SkillPanel/SkillLevelLabel1 \"Lv.2\"", strScreen);
			}
		}

		[Fact]
		public void SummonedHeroShowsTheSummonScreensStarsInTheList()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/HeroButton");
				p.WaitFor(HEROES + "ItemButton1/SummonCountLabel \"25/20\"");
				p.Tap(HEROES + "ItemButton1");
				p.WaitFor("SummonCharacterUI(Clone)/CharacterRare [StarLarge3]");
				string strScreen = p.WaitFor(HEROES + "ItemButton4/NameLabel \"Cleric\"");
				Assert.Contains(HEROES + "ItemButton4/RareImg [StarSmall3]", strScreen);
			}
		}

		[Fact]
		public void InventorySellsAPieceForItsPrice()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				OpenEquipmentBag(p);
				p.Tap(BAG + "ItemButton1");
				p.WaitFor("InvenUI(Clone)/EquipPanel/ItemNameLabel \"[4fa8ff]Silver Ring[-] [1FFFFC]+1\"");
				p.Tap("InvenUI(Clone)/EquipPanel/SellButton");
				p.WaitFor("InvenSellUI(Clone)/PriceLabel \"200\"");
				p.Tap("InvenSellUI(Clone)/SellButton");
				string strScreen = p.WaitFor("ALLBG(Clone)/TopMenu/GoldPoint \"25200\"");
				Assert.DoesNotContain("InvenSellUI(Clone)", strScreen);
				Assert.DoesNotContain("Silver Ring", strScreen);
				Assert.Contains("InvenUI(Clone)/EquipPanel/ItemNameLabel \"[5fe35f]Leather Armor[-] [1FFFFC]+1\"", strScreen);
				Assert.Contains("JPPacketEquipmentSellReq", p.Log());
			}
		}

		[Fact]
		public void HeroWearsAPieceAfterComparingItWithTheWornOne()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				OpenKnight(p);
				p.Tap(INFO + "ItemTab");
				p.WaitFor(INFO + "ItemPanel/Scroll/Grid/Item1/Element/ItemButton3/BoxSprite [EquipSIcon3]");
				p.Tap(INFO + "ItemPanel/Scroll/Grid/Item1/Element/ItemButton3");
				// the worn Iron Sword +2 (attack 15, 2 a level) against the Steel Sword +1 (attack 30, 3 a level; defence 8, 1 a level)
				string strScreen = p.WaitFor("ItemUI(Clone)/DiffPanel/StatChangeLabel1 \"[00ff00]Attack+14, [00ff00]Defense+9\"");
				Assert.Contains("ItemUI(Clone)/OriginItemPanel/Info/ItemNameLabel \"[5fe35f]Iron Sword[-] [1FFFFC]+2\"", strScreen);
				p.Tap("ItemUI(Clone)/DiffPanel/Buttons/EquipButton");
				p.WaitFor("popupUI(Clone)/TwoButtons/PopupOKButton");
				p.Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
				strScreen = p.WaitFor(INFO + "EquipSlot1/BoxSprite [EquipSIcon3]");
				Assert.DoesNotContain("ItemUI(Clone)", strScreen);
				// the Iron Sword is back in the list, the Steel Sword gone from it
				Assert.Contains(INFO + "ItemPanel/Scroll/Grid/Item1/Element/ItemButton2/BoxSprite [EquipIcon2]", strScreen);
				Assert.DoesNotContain("Element/ItemButton3/BoxSprite [EquipSIcon3]", strScreen);
				Assert.Contains("JPPacketCharacterEquipmentReq: heroes 1, pieces 2", p.Log());
			}
		}

		[Fact]
		public void ForgeStonesLevelAPieceUpToItsTopLevel()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				OpenEquipmentBag(p);
				p.Tap(BAG + "ItemButton2");
				p.WaitFor("InvenUI(Clone)/EquipPanel/ItemNameLabel \"[5fe35f]Leather Armor[-] [1FFFFC]+1\"");
				p.Tap("InvenUI(Clone)/EquipPanel/EnhanceButton");
				p.WaitFor("EquipEnhanceNormalUI(Clone)/MaterialCountLabel \"0/10\"");
				p.Tap("EquipEnhanceNormalUI(Clone)/MaxButton");
				p.Tap("EquipEnhanceNormalUI(Clone)/EnhanceButton");
				// ten stones of 100 EXP pass levels 1 to 4 (100 + 200 + 300 + 400) to the top level 5
				string strScreen = p.WaitFor("EquipEnhanceNormalUI(Clone)/LevelLabel \"+5\"");
				Assert.Contains("EquipEnhanceNormalUI(Clone)/ExpLabel \"0/500\"", strScreen);
				Assert.Contains("EquipEnhanceNormalUI(Clone)/MaterialCountLabel \"0/0\"", strScreen);
				p.Tap("EquipEnhanceNormalUI(Clone)/CloseButton");
				strScreen = p.WaitFor("InvenUI(Clone)/EquipPanel/EnhanceButton/Label \"Promote\"");
				Assert.Contains("InvenUI(Clone)/EquipPanel/ItemNameLabel \"[5fe35f]Leather Armor[-] [1FFFFC]+5\"", strScreen);
				Assert.Contains("JPPacketEquipmentLevelReq: heroes 0, pieces 1, given 0, spent 2017x10", p.Log());
			}
		}

		[Fact]
		public void SoulStonesMakeAHeroScrollAndFuseIntoAnotherHerosStones()
		{
			// 22 Archer stones: five for the scroll, ten for the fusion
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("account.json", "{ \"m_TID\": 1002, \"m_Count\": 12 }", "{ \"m_TID\": 1002, \"m_Count\": 22 }")))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/InvenButton");
				p.WaitFor("InvenUI(Clone)/SynthesisButton");
				p.Tap("InvenUI(Clone)/SynthesisButton");
				p.WaitFor("SynthesisUI(Clone)/AllUi/SubButton2/SubLabel \"Silver Badge\"");
				p.Tap("SynthesisUI(Clone)/AllUi/SubButton2");
				string strStone = "SynthesisUI(Clone)/AllUi/ChrSelect/Scroll/Grid/Item1/Element/ItemButton1";
				p.WaitFor(strStone + "/QuantityLabel \"x22\"");
				for (int i = 0; i < 5; i++)
					p.Tap(strStone);
				string strScreen = p.WaitFor("SynthesisUI(Clone)/AllUi/GaugeLabel \"5/5\"");
				Assert.Contains("SynthesisUI(Clone)/AllUi/MakeNumLabel \"1\"", strScreen);
				p.Tap("SynthesisUI(Clone)/AllUi/SynthesisButton");
				strScreen = p.WaitFor("SynthesisUI(Clone)/AllUi/SynthesisIcon/QuantityLabel \"x1\"");
				Assert.Contains(strStone + "/QuantityLabel \"x17\"", strScreen);
				Assert.Contains("JPPacketMakingHeroesScrollReq: heroes 0, pieces 0, given 1, spent 1002x5", p.Log());

				// six stones: more than one scroll, short of two
				p.Tap("SynthesisUI(Clone)/ConfirmButton");
				for (int i = 0; i < 6; i++)
					p.Tap(strStone);
				p.Tap("SynthesisUI(Clone)/AllUi/SynthesisButton");
				Assert.Contains("popupUI(Clone)/Text \"Add 4 more to make 2 at once.\"", p.WaitFor("popupUI(Clone)/OneButton/PopupOKButton"));
				p.Tap("popupUI(Clone)/OneButton/PopupOKButton");

				// back to the lobby, where the alchemist fuses ten Archer stones into a Knight one for 1000 gold
				p.Tap("SynthesisUI(Clone)/AllUi/CloseButton");
				p.WaitFor("InvenUI(Clone)/CloseButton");
				p.Tap("InvenUI(Clone)/CloseButton");
				p.WaitFor("LobbyUI(Clone)/NickNameLabel");
				p.Tap("LobbyUI(Clone)/MagicSynthesisButton");
				p.WaitFor("MagicSynthesisUI(Clone)/MaterialSlot5");
				p.Tap("MagicSynthesisUI(Clone)/MaterialSlot5");
				string strKnight = "MagicSynthesisHeroUI(Clone)/CharacterSelectPanel/Panel(Clipped View)/UIGrid/Element0/Element/ItemButton1";
				p.WaitFor(strKnight + "/NameLabel \"Knight\"");
				p.Tap(strKnight);
				p.WaitFor("MagicSynthesisSelectUI(Clone)/RewardButton2/ItemIcon/QuantityLabel \"x17\"");
				p.Tap("MagicSynthesisSelectUI(Clone)/RewardButton1/AcceptButton");
				p.WaitFor("MagicSynthesisUI(Clone)/MaterialSlot5/BoxSprite [CharIcon]");
				p.Tap("MagicSynthesisUI(Clone)/AotoButton");
				strScreen = p.WaitFor("MagicSynthesisUI(Clone)/MakeNumLabel \"1\"");
				Assert.Contains("MagicSynthesisUI(Clone)/MaterialSlot1/QuantityLabel \"x10\"", strScreen);
				Assert.Contains("MagicSynthesisUI(Clone)/PriceLabel \"1000\"", strScreen);
				p.Tap("MagicSynthesisUI(Clone)/BuyButton");
				p.WaitFor("popupUI(Clone)/TwoButtons/PopupOKButton");
				p.Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
				strScreen = p.WaitFor("MagicSynthesisUI(Clone)/SynthesisResult/ResultSynthesisIcon1/Item1/QuantityLabel \"x1\"");
				Assert.Contains("ALLBG(Clone)/TopMenu/GoldPoint \"24000\"", strScreen);
				Assert.Contains("JPPacketSynthesisReq: heroes 0, pieces 0, given 1, spent 1002x10 2004x1000", p.Log());
			}
		}

		[Fact]
		public void EngravingFillsAMagicSlotAndRemovingItEmptiesIt()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				OpenEquipmentBag(p);
				p.Tap(BAG + "ItemButton2");
				p.WaitFor("InvenUI(Clone)/EquipPanel/EnchantStatLabel1 \"Magic slot 1\"");
				p.Tap("InvenUI(Clone)/EquipPanel/EnchantButton");
				p.WaitFor(MAGIC + "EnchantPanel/Enchant2/ItemIcon1/QuantityLabel \"10/2\"");
				// armor engraves at step 2: 400 gold and two forge stones
				p.Tap(MAGIC + "EnchantPanel/Enchant2/EnchantStartButton");
				p.WaitFor("EnchantPopupUI(Clone)/EnchantPanel/PriceLabel \"400\"");
				p.Tap("EnchantPopupUI(Clone)/EnchantPanel/PopupOKButton");
				string strScreen = p.WaitFor(MAGIC + "OriginItemPanel/Info/EnchantStatLabel1 \"Critical : 12\"");
				Assert.DoesNotContain("EnchantPopupUI(Clone)", strScreen);
				Assert.Contains(MAGIC + "EnchantPanel/Enchant2/ItemIcon1/QuantityLabel \"8/2\"", strScreen);
				Assert.Contains("ALLBG(Clone)/TopMenu/GoldPoint \"24600\"", strScreen);
				Assert.Contains("JPPacketEquipmentMagicalReq: heroes 0, pieces 1, given 0, spent 2004x400 2017x2", p.Log());

				// removing it costs the action's 100 gold
				p.Tap(MAGIC + "OriginItemPanel/Info/DelButton1");
				p.WaitFor("PaymentPopupUI(Clone)/PriceBox/PriceLabel \"100\"");
				p.Tap("PaymentPopupUI(Clone)/TwoButtons/PopupOKButton");
				strScreen = p.WaitFor(MAGIC + "OriginItemPanel/Info/EnchantStatLabel1 \"Magic slot 1\"");
				Assert.Contains("ALLBG(Clone)/TopMenu/GoldPoint \"24500\"", strScreen);
				Assert.Contains("JPPacketEquipmentCancelReq: heroes 0, pieces 1, given 0, spent 2004x100", p.Log());
			}
		}

		[Fact]
		public void ForgeTurnsAPieceAtItsTopLevelIntoTheForgedOne()
		{
			// the Leather Armor at its top level, +5, as the forge stones bring it
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("account.json", "\"m_UID\": 3, \"m_TID\": 31007, \"m_State\": 1, \"m_Level\": 1,", "\"m_UID\": 3, \"m_TID\": 31007, \"m_State\": 1, \"m_Level\": 5,")))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/SmithyButton");
				p.WaitFor(FORGE + "EquipItem");
				p.Tap(FORGE + "EquipItem");
				p.WaitFor("ForgeEquipSelectUI(Clone)/SorucePanel/ItemNameLabel \"[5fe35f]Leather Armor[-] [1FFFFC]+5\"");
				p.Tap("ForgeEquipSelectUI(Clone)/ChoiceButton");
				p.WaitFor(FORGE + "StoneItemIcon/QuantityLabel \"10/3\"");
				// the second route: two iron scraps and 800 gold
				p.Tap(FORGE + "StoneItemIcon");
				p.WaitFor("ForgePopupUI(Clone)/SelectPopup/Select1/ItemIcon/QuantityLabel \"5/2\"");
				p.Tap("ForgePopupUI(Clone)/SelectPopup/Select1/SelectButton");
				p.WaitFor(FORGE + "PriceLabel \"800\"");
				// one forge stone of 100 EXP fills the gauge of 100; a second one is not added
				p.Tap(FORGE + "Material ItemButton");
				string strStone = "ForgeMaterialSelectUI(Clone)/Scroll/Grid/Item1/Element/ItemButton1";
				p.WaitFor(strStone + "/QuantityLabel \"10\"");
				p.Tap(strStone);
				p.Tap(strStone);
				p.WaitFor("ForgeMaterialSelectUI(Clone)/EnhanceCountLabel \"100/100 (100%)\"");
				p.Tap("ForgeMaterialSelectUI(Clone)/MaterialOkButton");
				p.WaitFor(FORGE + "Gauge/GaugeLabel \"100%\"");
				p.Tap(FORGE + "CreatButton");
				p.WaitFor("popupUI(Clone)/TwoButtons/PopupOKButton");
				p.Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
				string strScreen = p.WaitFor(FORGE + "CompleteItemInfo/ItemNameLabel \"[4fa8ff]Steel Armor[-]\"");
				Assert.Contains(FORGE + "CompleteItemInfo/StatLabel1 \"[FFFFFF]Defense : 15 [1FFFFC]+2\"", strScreen);
				Assert.Contains("JPPacketForgeUpgradeReq: heroes 0, pieces 1, given 0, spent 3440x2 2004x800 2017x1", p.Log());
				p.Tap(FORGE + "CompleteItemInfo/OKButton");
				strScreen = p.WaitFor(FORGE + "messege/Step0Label");
				Assert.DoesNotContain("CompleteItemInfo", strScreen);
			}
		}

		/// <summary>
		/// A hero's stats: base plus growth per level, 10% more a rarity step and 5% a grade, plus
		/// the upgrade sources applied; worn pieces add their options (base and growth per piece
		/// level); power is a tenth of all plus level, rarity, grade and skill levels. Stats are
		/// laid out at stat ID - 1 (ECharStat, as the grade-up result reads them).
		/// </summary>
		[Fact]
		public void HeroStatsAndPowerFollowLevelRarityGradeAndGear()
		{
			DataManager pData = InProcess.Tables("CharacterData", "UpgradeCharacterRequirement", "ItemUpgradeRequirementData", "ItemEquipData");
			CharacterData pKnight = pData.GetCharacterData(1001);
			int[] pStat = new int[(int)ECharStat.MAX];
			Assert.Equal(1, (int)ECharStat.HP);

			// level 12, rarity 3: (1200 + 120 * 11) * 120%
			pData.SetOriginStat(pStat, pKnight, new byte[6], 1, 3, 12);
			Assert.Equal(3024, pStat[(int)ECharStat.HP - 1]);
			Assert.Equal(302, pStat[(int)ECharStat.PATK - 1]);
			Assert.Equal(1140, pStat[(int)ECharStat.HIT - 1]);
			// the Bronze Badge of grade 1's first slot adds HP 100 and attack 10
			pData.SetOriginStat(pStat, pKnight, new byte[] { 1, 0, 0, 0, 0, 0 }, 1, 3, 12);
			Assert.Equal(3124, pStat[(int)ECharStat.HP - 1]);
			Assert.Equal(312, pStat[(int)ECharStat.PATK - 1]);

			// promoted over two grades: a grade adds 5% and keeps all six sources of the grades below
			// (HP, attack, defence at grade 2 with all six applied, then at grade 3 with none yet)
			byte[] pAll = { 1, 1, 1, 1, 1, 1 };
			int[][] pSteps = { new[] { 2, 4350, 435, 277 }, new[] { 3, 4476, 447, 283 } };
			for (int i = 0; i < pSteps.Length; i++)
			{
				pData.SetOriginStat(pStat, pKnight, i % 2 == 0 ? pAll : new byte[6], pSteps[i][0], 3, 12);
				Assert.Equal(pSteps[i].Skip(1), new[] { pStat[(int)ECharStat.HP - 1], pStat[(int)ECharStat.PATK - 1], pStat[(int)ECharStat.PDEF - 1] });
			}

			// the Iron Sword +2: attack 15 and 2 a level; an engraved option goes to the optional stats
			DB_EQUIPMENT_DATA pSword = new DB_EQUIPMENT_DATA { m_TID = 31001, m_Level = 2 };
			pSword.m_DefaultOption = new DB_EQUIPMENT_OPTION_DATA[3];
			pSword.m_ExpandOption = new DB_EQUIPMENT_OPTION_DATA[3];
			pSword.m_DefaultOption[0] = new DB_EQUIPMENT_OPTION_DATA { m_Type = (byte)ECharStat.PATK, m_Base = 15, m_Expand = 2 };
			pSword.m_ExpandOption[0] = new DB_EQUIPMENT_OPTION_DATA { m_Type = (byte)ECharStat.CRI, m_Base = 7 };
			int[] pGear = new int[(int)ECharStat.MAX];
			int[] pOptional = new int[(int)ECharStat.MAX];
			pData.AddItemOptionStat(pGear, pSword, pSword.m_Level, 1, pOptional);
			Assert.Equal(19, pGear[(int)ECharStat.PATK - 1]);
			Assert.Equal(7, pOptional[(int)ECharStat.CRI - 1]);

			// (5777 + 19) / 10 + level 12 * 10 + rarity 3 * 50 + grade 1 * 30 + two skill levels * 20
			DB_CHARACTER_DATA pHero = new DB_CHARACTER_DATA { m_TID = 1001, m_Level = 12, m_Grade = 1, m_Rare = 3 };
			pHero.Write(new byte[pHero.Size()], 0);
			pHero.m_SkillLevel[0] = pHero.m_SkillLevel[1] = 1;
			pHero.m_Equipment[0] = pSword;
			pHero.m_Equipment[0].m_ExpandOption = new DB_EQUIPMENT_OPTION_DATA[3];
			Assert.Equal(919, pData.CalcPower(pHero));
		}

		/// <summary>
		/// Levels from the EXP table (a shared end belongs to the lower level), the top level each
		/// rarity step opens, the soul stones a summon and each evolution take, the stars shown,
		/// and a grade-up waiting for all six upgrade sources of the grade.
		/// </summary>
		[Fact]
		public void HeroGrowthFollowsTheExpAndRequirementTables()
		{
			DataManager pData = InProcess.Tables("CharacterData", "CharacterExpData", "UpRareCharacterRequirement", "UpgradeCharacterRequirement", "ItemEtcData");
			int iBegin, iNext;
			Assert.Equal(12, pData.GetChLV(7000, out iBegin, out iNext));
			Assert.Equal(6600, iBegin);
			Assert.Equal(7800, iNext);
			Assert.Equal(11, pData.GetChLV(6600, out iBegin, out iNext));
			Assert.Equal(new[] { 10, 15, 20 }, new[] { pData.GetMaxLevel(1), pData.GetMaxLevel(2), pData.GetMaxLevel(3) });
			Assert.Equal(21000, pData.GetMaxExp(3));
			Assert.True(pData.IsMaxLevel(2, 15));
			Assert.False(pData.IsMaxLevel(3, 15));
			// the potions the level-up popup uses give iNums[0] EXP
			Assert.Equal(new[] { 100, 500, 1500, 5000 }, new[] { 2013, 2014, 2015, 2016 }.Select(i => pData.GetItemEtcData(i).iNums[0]));

			// tier 1 heroes: 20 stones summon, 80 evolve from step 3; the Cleric starts at 3 stars
			UpRareCharacterRequirement pStones = pData.GetCharacterUpRareRequirement(pData.GetCharacterData(1004).iTear);
			Assert.Equal(20, pStones.m_ReqCount[0]);
			Assert.Equal(80, pStones.m_ReqCount[3]);
			Assert.Equal(3, pData.GetCharRare(1004));
			Assert.Equal(5, pData.GetCharRare(1001, 3));

			UpgradeCharacterRequirement pGrade = pData.GetCharacterGradeRequirement(1);
			Assert.Equal(3002, pGrade.m_iItems[0, 2]);
			Assert.Equal(3, pGrade.m_ReqLevel[0, 2]);
			JCItemCharacter pHero = new JCItemCharacter { m_TID = 1001, m_Grade = 1 };
			pHero.m_Requirement = new byte[] { 1, 1, 1, 1, 1, 0 };
			Assert.False(pData.IsGradeUpgrade(pHero));
			pHero.m_Requirement[5] = 1;
			Assert.True(pData.IsGradeUpgrade(pHero));
			pHero.m_Grade = UpgradeCharacterRequirement.MAX_GRADE;
			Assert.False(pData.IsGradeUpgrade(pHero));
		}

		/// <summary>
		/// What the item screens show and charge from the tables: a piece's sell price, the gold of
		/// a break by rarity and required level, the EXP of a forge stone and each piece level,
		/// a counted item's sell gold, the synthesis and hero scroll recipes.
		/// </summary>
		[Fact]
		public void ItemPricesAndEnhanceStepsComeFromTheTables()
		{
			DataManager pData = InProcess.Tables("ItemEquipData", "ItemEtcData", "ItemUpgradeRequirementData", "EquipmentDismantleInfo", "EquipmentLevelData", "SynthesisStone", "HeroScroll", "CharacterData");
			ItemEquipData pRing = pData.GetItemEquipData(31101);
			Assert.Equal(200, pRing.iMoney);
			Assert.Equal((int)EEquipType.EQUIP_TYPE_ARMOR, pData.GetItemEquipData(31007).iItemType);
			Assert.True(pData.IsEquipClass(pData.GetItemEquipData(31007), 3));
			Assert.False(pData.IsEquipClass(pData.GetItemEquipData(31002), 3));

			// breaking: rarity 3 from level 1 costs 120, from level 5 200; rarity 2 costs 50
			Assert.Equal(120, pData.GetEquipmentDismantleInfo(3, 3).m_GamePoint);
			Assert.Equal(200, pData.GetEquipmentDismantleInfo(3, 5).m_GamePoint);
			Assert.Equal(50, pData.GetEquipmentDismantleInfo(2, 1).m_GamePoint);
			Assert.Null(pData.GetEquipmentDismantleInfo(4, 1));

			// a forge stone gives 100 EXP; level n takes n * 100
			Assert.Equal(100, pData.GetItemUpgradeRequirementData(TutorialManager.TID_REINFORCE_MATERIAL).iEXP);
			Assert.Equal(100, pData.GetEquipmentLevelData(1).m_iEXPMax);
			Assert.Equal(400, pData.GetEquipmentLevelData(4).m_iEXPMax);
			Assert.Equal(10, pData.GetItemEtcData(2013).iSellGold);

			// a Silver Badge crafts from three Bronze ones; the Archer's scroll takes 5 stones
			ItemUpgradeRequirementData pBadge = pData.GetItemUpgradeRequirementData(3002);
			Assert.Equal(new[] { 3001, 3, 0 }, new[] { pBadge.iReqItemID[0], pBadge.iReqItemCount[0], pBadge.iReqItemID[1] });
			HeroScroll pScroll = pData.GetHeroScrollDic()[2];
			Assert.Equal(new[] { 3002, 2, 5 }, new[] { pScroll.iMakeItem, pScroll.iJobType, pScroll.iReqCount });
			SynthesisStone pRecipe = pData.GeSynthesisStoneList()[0];
			Assert.Equal(new[] { 10, 1000, 2 }, new[] { pRecipe.GetNeedStoneNum(), pRecipe.GetPayGold(), pRecipe.GetItemSize() });
		}

		/// <summary>
		/// A hero record is 366 bytes with four 70-byte pieces; a worn piece and its options come
		/// through the hero push, a piece of state 0 leaves the bag;
		/// the item requests keep their fixed widths.
		/// </summary>
		[Fact]
		public void HeroAndItemPacketsRoundTrip()
		{
			InProcess.Tables("CharacterData", "CharacterExpData", "ItemEquipData");
			JCNetworkManager pNet = JCNetworkManager.Instance;
			Assert.Equal(70, new DB_EQUIPMENT_DATA().Size());
			Assert.Equal(366, new DB_CHARACTER_DATA().Size());

			JPPacketCharacterDataAck pHeroes = new JPPacketCharacterDataAck();
			pHeroes.m_DataCount = 1;
			pHeroes.m_Data[0] = new DB_CHARACTER_DATA { m_TID = 1003, m_State = 1, m_Level = 8, m_EXP = 3000, m_Grade = 1, m_Rare = 4 };
			pHeroes.m_Data[0].Write(new byte[366], 0);
			pHeroes.m_Data[0].m_Equipment[2] = new DB_EQUIPMENT_DATA { m_UID = 903, m_TID = 31007, m_State = 1, m_Level = 3 };
			pHeroes.m_Data[0].m_Equipment[2].Write(new byte[70], 0);
			pHeroes.m_Data[0].m_Equipment[2].m_DefaultOption[0] = new DB_EQUIPMENT_OPTION_DATA { m_Type = 3, m_Base = 7, m_Expand = 1 };
			pNet.RecvCharacterDataAck(InProcess.RoundTrip(pHeroes, new JPPacket().Size() + 2 + 40 * 366));
			JCItemCharacter pMage = pNet.GetCharacterItemTID(1003);
			Assert.Equal(31007, pMage.m_Equipment[2].m_TID);
			Assert.Equal(7, pMage.m_Equipment[2].m_DefaultOption[0].m_Base);
			Assert.Equal(1, pMage.m_Equipment[2].m_DefaultOption[0].m_Expand);

			JPPacketEquipmentDataAck pBag = new JPPacketEquipmentDataAck();
			pBag.m_DataCount = 2;
			pBag.m_Data[0] = new DB_EQUIPMENT_DATA { m_UID = 901, m_TID = 31002, m_State = 1, m_Level = 4, m_Rare = 3 };
			pBag.m_Data[1] = new DB_EQUIPMENT_DATA { m_UID = 902, m_TID = 31101, m_State = 1, m_Level = 1, m_Rare = 3 };
			pNet.RecvEquipmentDataAck(InProcess.RoundTrip(pBag, pBag.Size()));
			Assert.Equal(4, pNet.GetEquipItemInfo(901).m_Level);
			pBag.m_DataCount = 1;
			pBag.m_Data[0].m_State = 0;
			pNet.RecvEquipmentDataAck(InProcess.RoundTrip(pBag, pBag.Size()));
			Assert.Null(pNet.GetEquipItemInfo(901));
			Assert.NotNull(pNet.GetEquipItemInfo(902));

			JPPacketEquipmentSellReq pSell = new JPPacketEquipmentSellReq();
			pSell.m_UID[0] = 902;
			pSell.m_UID[49] = 7;
			JPPacketEquipmentSellReq pSold = InProcess.RoundTrip(pSell, new JPPacket().Size() + 50 * 4);
			Assert.Equal(new[] { 902, 7 }, new[] { pSold.m_UID[0], pSold.m_UID[49] });

			JPPacketCharacterEquipmentReq pEquip = InProcess.RoundTrip(new JPPacketCharacterEquipmentReq { m_CharacterTID = 1003, m_Index = 3, m_EquipmentUID = 902 }, new JPPacket().Size() + 12);
			Assert.Equal(new[] { 1003, 3, 902 }, new[] { pEquip.m_CharacterTID, pEquip.m_Index, pEquip.m_EquipmentUID });

			JPPacketEquipmentDismantleAck pBreak = new JPPacketEquipmentDismantleAck();
			pBreak.m_DataCount = 1;
			pBreak.m_Data[0] = new ITEM_BASE_DATA { m_ItemTID = 3440, m_ItemCount = 2 };
			JPPacketEquipmentDismantleAck pBroken = InProcess.RoundTrip(pBreak, pBreak.Size());
			Assert.Equal(3440, pBroken.m_Data[0].m_ItemTID);
			Assert.Equal(2, pBroken.m_Data[0].m_ItemCount);

			JPPacketSynthesisReq pSynthesis = new JPPacketSynthesisReq { m_DsIndex = 1 };
			pSynthesis.m_Target = new ITEM_BASE_DATA { m_ItemTID = 1001, m_ItemCount = 1 };
			pSynthesis.m_Material[0] = new ITEM_BASE_DATA { m_ItemTID = 1002, m_ItemCount = 10 };
			JPPacketSynthesisReq pSynthesized = InProcess.RoundTrip(pSynthesis, pSynthesis.Size());
			Assert.Equal(1, pSynthesized.m_DsIndex);
			Assert.Equal(1001, pSynthesized.m_Target.m_ItemTID);
			Assert.Equal(10, pSynthesized.m_Material[0].m_ItemCount);
		}

		/// <summary>
		/// The gear tables the enhance screens read: an engrave step by index and equipment type
		/// (gold and materials), the forge routes of a piece that goes on at its top level only,
		/// the smithy stones and transcendence steps by rarity, and an option's rolls by slot.
		/// </summary>
		[Fact]
		public void GearEnhanceStepsComeFromTheTables()
		{
			DataManager pData = InProcess.Tables("ItemEquipData", "EquipmentMagicalInfo", "ForgeBase", "TranscendenceItem", "SmithyStone", "EquipmentOptionData");
			ItemEquipData pArmor = pData.GetItemEquipData(31007);
			// armor engraves at step 2 only, for 400 gold and two forge stones; weapons also at step 3
			EquipmentMagicalInfo pStep = pData.GetEquipmentMagicalInfo(2, pArmor.EquipmentType);
			Assert.Equal(new[] { 400, 2017, 2, 0 }, new[] { pStep.m_GamePoint, pStep.m_ReqMaterial[0].m_ItemTID, pStep.m_ReqMaterial[0].m_ItemCount, pStep.m_ReqMaterial[1].m_ItemTID });
			Assert.Null(pData.GetEquipmentMagicalInfo(3, pArmor.EquipmentType));
			pStep = pData.GetEquipmentMagicalInfo(3, pData.GetItemEquipData(31001).EquipmentType);
			Assert.Equal(new[] { 1000, 3440, 2 }, new[] { pStep.m_GamePoint, pStep.m_ReqMaterial[1].m_ItemTID, pStep.m_ReqMaterial[1].m_ItemCount });
			Assert.Equal(3, pData.GetEquipmentMagicalListSize());

			// the forge takes the armor at +5, not +4, and never the ring; its two routes
			ItemUI pItemUI = new ItemUI();
			Assert.False(pItemUI.IsExistForgeUpgrade(pArmor, 4));
			Assert.True(pItemUI.IsExistForgeUpgrade(pArmor, 5));
			Assert.False(pItemUI.IsExistForgeUpgrade(pData.GetItemEquipData(31101), 5));
			Assert.False(pData.CheckForgeIn(pData.GetItemEquipData(31008)));
			ForgeBase pForge = pData.GetEquipForgeUpgradeInfo(pArmor);
			Assert.Equal(new[] { 2017, 3, 100, 1000 }, new[] { pForge.iRequiredMaterial1, pForge.iRequiredMaterialCount1, pForge.iRequiredGuage1, pForge.iPayGoldAmount1 });
			Assert.Equal(new[] { 3440, 2, 100, 800 }, new[] { pForge.iRequiredMaterial2, pForge.iRequiredMaterialCount2, pForge.iRequiredGuage2, pForge.iPayGoldAmount2 });
			Assert.Equal("Forge_Info_31007", pForge.InfoDesc);

			// smithy stones by slot, rarity and upgrade type; the step of a rarity-2 piece to +2
			Assert.Equal(new[] { 3440, 2017, 3440, 0 }, new[] { pData.GetSmithyStone(0, 2, 1), pData.GetSmithyStone(1, 2, 1), pData.GetSmithyStone(0, 3, 1), pData.GetSmithyStone(1, 3, 1) });
			TranscendenceItem pNext = pData.GetTranscendenceDic().Values.Single(t => t.iGrade == 2 && t.iEquipItemGrade == 2);
			Assert.Equal(new[] { 3440, 2, 4000, 4000 }, new[] { pNext.iRequiredItem, pNext.iRequiredItemCount, pNext.iRateOfSuccess, pNext.iGoldAmmount });

			// option 1 rolls attack (60%) or magic attack (40%), 10 to 20 and 2 a level; slots past the rows stay empty
			EquipmentOptionData pOption = pData.GetEquipmentOptionData(1);
			Assert.Equal(new[] { 2, 10, 20, 2, 6000 }, new[] { pOption.pData[0].m_Type, pOption.pData[0].m_BaseMin, pOption.pData[0].m_BaseMax, pOption.pData[0].m_Expand, pOption.pData[0].m_Probability });
			Assert.Equal(new[] { 4, 4000, 0 }, new[] { pOption.pData[1].m_Type, pOption.pData[1].m_Probability, pOption.pData[2].m_Type });
			Assert.Null(pData.GetEquipmentOptionData(3));
		}

		/// <summary>
		/// The gear packets keep their widths: an engraving names hero, target and step, its answer
		/// the slot and the option engraved; a removal names the slot; a forge sends its route, the
		/// fixed-option flag and 50 materials, and its answer carries the forged 70-byte piece.
		/// </summary>
		[Fact]
		public void GearPacketsRoundTrip()
		{
			int iHead = new JPPacket().Size();
			JPPacketEquipmentMagicalReq pMagical = InProcess.RoundTrip(new JPPacketEquipmentMagicalReq { m_CharacterTID = 1001, m_Target = 1, m_MagicalType = 3 }, iHead + 12);
			Assert.Equal(new[] { 1001, 1, 3 }, new[] { pMagical.m_CharacterTID, pMagical.m_Target, pMagical.m_MagicalType });
			JPPacketEquipmentMagicalAck pEngraved = InProcess.RoundTrip(new JPPacketEquipmentMagicalAck { m_OptionIndex = 2, m_OptionType = 8, m_OptionBase = 12, m_OptionExpand = 1 }, iHead + 13);
			Assert.Equal(new[] { 2, 8, 12, 1 }, new[] { pEngraved.m_OptionIndex, pEngraved.m_OptionType, pEngraved.m_OptionBase, pEngraved.m_OptionExpand });
			JPPacketEquipmentCancelReq pCancel = InProcess.RoundTrip(new JPPacketEquipmentCancelReq { m_Target = 3, m_OptionIndex = 1 }, iHead + 12);
			Assert.Equal(new[] { 0, 3, 1 }, new[] { pCancel.m_CharacterTID, pCancel.m_Target, pCancel.m_OptionIndex });

			JPPacketForgeUpgradeReq pForge = new JPPacketForgeUpgradeReq { m_Target = 3, m_ReqIndex = 1, m_FixedOption = 1 };
			pForge.m_Data[0] = new ITEM_BASE_DATA { m_ItemTID = 2017, m_ItemCount = 2 };
			pForge.m_Data[49] = new ITEM_BASE_DATA { m_ItemTID = 3440, m_ItemCount = 6 };
			JPPacketForgeUpgradeReq pForged = InProcess.RoundTrip(pForge, iHead + 13 + 50 * 8);
			Assert.Equal(new[] { 3, 1, 1, 2017, 2, 3440 }, new[] { pForged.m_Target, pForged.m_ReqIndex, pForged.m_FixedOption, pForged.m_Data[0].m_ItemTID, pForged.m_Data[0].m_ItemCount, pForged.m_Data[49].m_ItemTID });

			JPPacketForgeUpgradeAck pResult = new JPPacketForgeUpgradeAck();
			pResult.m_Equipment = new DB_EQUIPMENT_DATA { m_UID = 7, m_TID = 31008, m_State = 1, m_Level = 1, m_Rare = 3 };
			pResult.m_Equipment.Write(new byte[70], 0);
			pResult.m_Equipment.m_DefaultOption[1] = new DB_EQUIPMENT_OPTION_DATA { m_Type = 1, m_Base = 120, m_Expand = 10 };
			pResult = InProcess.RoundTrip(pResult, iHead + 4 + 8 + 70);
			Assert.Equal(new[] { 0, 31008, 3 }, new[] { pResult.m_ItemUID, pResult.m_Equipment.m_TID, (int)pResult.m_Equipment.m_Rare });
			Assert.Equal(120, pResult.m_Equipment.m_DefaultOption[1].m_Base);
		}

		static void OpenKnight(PlayerSession p)
		{
			p.LoginToLobby();
			p.Tap("LobbyUI(Clone)/HeroButton");
			p.WaitFor(HEROES + "ItemButton2/NameLabel \"Knight\"");
			p.Tap(HEROES + "ItemButton2");
			p.WaitFor(INFO + "LevelLabel \"Lv.12\"");
		}

		// the equipment tab, sorted by part: the Silver Ring, the Leather Armor, the Steel Sword
		static void OpenEquipmentBag(PlayerSession p)
		{
			p.LoginToLobby();
			p.Tap("LobbyUI(Clone)/InvenButton");
			p.WaitFor("InvenUI(Clone)/SortEquip");
			p.Tap("InvenUI(Clone)/SortEquip");
			p.Tap("InvenUI(Clone)/EquipMenu/SortPart");
			p.WaitFor(BAG + "ItemButton3/BoxSprite [EquipSIcon3]");
		}
	}
}
