/*
 * Drives the shop, gacha, billing and event features in two ways. End-to-end runs start a
 * PlayerSession, log into the lobby, tap widgets by scene path, and wait for screen text or log
 * lines. In-process checks load the named tables through InProcess.Tables, then either call
 * DataManager, PriceData, PayManager and LimitedItemManager directly or round-trip packets through
 * InProcess.RoundTrip. The in-process checks share singletons, so the two that change PayManager
 * or LimitedItemManager state take s_Lock and restore that state in finally blocks. Screen dumps
 * are matched as path plus quoted label text, sprite names in brackets and tab marks such as (x).
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using GameDefine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Shops, purchases and events (jobs 27-30, 38, 39) through the program's own start, then the
	/// rules they rest on: prices and billing rows, PayManager's money and gem paths, the limited
	/// offers listed, and the packets of shops, boxes, billing, event goods and board throws.
	/// </summary>
	public class ShopTests
	{
		/// <summary>
		/// Prefix of the gacha window's panel; button and price paths are appended to it.
		/// </summary>
		const string GOTCHA = "GotchaUI(Clone)/AllPanel/";
		/// <summary>
		/// Prefix of the not-enough-currency popup; its absence is checked by searching the screen
		/// for this prefix alone.
		/// </summary>
		const string SHORTAGE = "EnoughMoneyPoupUI(Clone)/";
		/// <summary>
		/// First row's button in the purchase list; another row is reached by replacing Item0, as
		/// the gem run does with Item1.
		/// </summary>
		const string GEMLIST = "PurchaseGemUI(Clone)/PurchasePanel/Scroll/Grid/Item0/Element/ItemButton1";

		[Fact]
		public void GachaSinglePullSpendsGemsAndATenPullShowsItsSpecialPiece()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/GotchaButton");
				// Waiting on the single pull's price means the window is built before the first
				// tap.
				p.WaitFor(GOTCHA + "Button2/Price/PriceLabel \"150\"");
				// ten pulls cost more gems than there are: the shortage popup; cancel closes it, OK opens the gem shop
				p.Tap(GOTCHA + "Button1");
				// Assert.Matches takes a regex, so the parentheses of "(Clone)" are escaped;
				// WaitFor returns the whole screen dump.
				Assert.Matches("EnoughMoneyPoupUI\\(Clone\\)/Text \".+\"", p.WaitFor(SHORTAGE + "TwoButtons/PopupCancelButton"));
				p.Tap(SHORTAGE + "TwoButtons/PopupCancelButton");
				// A few frames let the cancel close the popup before the screen is read again.
				p.Frames(10);
				Assert.DoesNotContain(SHORTAGE, p.Screen());
				p.Tap(GOTCHA + "Button1");
				p.WaitFor(SHORTAGE + "TwoButtons/PopupOKButton");
				p.Tap(SHORTAGE + "TwoButtons/PopupOKButton");
				// OK swaps the shortage popup for the gem shop, so both facts are read from one
				// dump.
				Assert.DoesNotContain(SHORTAGE, p.WaitFor("PurchaseGemUI(Clone)/CloseButton"));
				p.Tap("PurchaseGemUI(Clone)/CloseButton");

				p.Tap(GOTCHA + "Button2");
				// The popup shows the 300 gems held before the 150 is spent.
				p.WaitFor("AddCoinPopupUI(Clone)/HaveLabel \"300\"");
				p.Tap("AddCoinPopupUI(Clone)/TwoButtons/PopupOKButton");
				// the buttons show once every card is turned
				string strScreen = p.WaitFor("GotchaResultUI(Clone)/Panel/ReBuyButton/CountLabel \"150\"");
				Assert.Contains("GotchaResultUI(Clone)/Panel/ItemButton1/NameLabel \"[5fe35f]Leather Armor[-]\"", strScreen);
				// 300 - 150 = 150 gems left after one pull.
				Assert.Contains("ALLBG(Clone)/TopMenu/GemPoint \"150\"", strScreen);

				// ten pulls of the gold box: the special piece among them is shown on its own, a touch closes it and the cards go on
				p.Tap("GotchaResultUI(Clone)/Panel/CloseButton");
				// Closing the result returns to the summoner, whose next page holds the gold box.
				p.WaitFor(GOTCHA + "NextButton");
				p.Frames(60);	// the summoner takes taps again once back at rest
				p.Tap(GOTCHA + "NextButton");
				// The gold box's ten-pull price; the pull goes ahead without a shortage popup.
				p.WaitFor(GOTCHA + "Button1/Price/PriceLabel \"9000\"");
				p.Tap(GOTCHA + "Button1");
				p.WaitFor("AddCoinPopupUI(Clone)/TwoButtons/PopupOKButton");
				p.Tap("AddCoinPopupUI(Clone)/TwoButtons/PopupOKButton");
				// The special piece is shown alone before any result card.
				strScreen = p.WaitFor("SpecialEquipUI(Clone)/ItemButton1/NameLabel \"[4fa8ff]Steel Sword[-]\"");
				Assert.Contains("SpecialEquipUI(Clone)/ItemButton1/BoxSprite [EquipSIcon3]", strScreen);
				p.Tap("SpecialEquipUI(Clone)/ItemButton1");
				strScreen = p.WaitFor("GotchaResultUI(Clone)/Panel/ReBuyButton/CountLabel \"9000\"");
				// Touching the piece closes its window; the same sword then sits among the ten
				// result cards as the sixth.
				Assert.DoesNotContain("SpecialEquipUI", strScreen);
				Assert.Contains("GotchaResultUI(Clone)/Panel/ItemButton6/NameLabel \"[4fa8ff]Steel Sword[-]\"", strScreen);
			}
		}

		[Fact]
		public void LobbyShopSellsAnItemForGemsAndMarksItSold()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/ShopButton");
				// The third item's price label is waited on so the list is filled before the tap.
				p.WaitFor("ShopUI(Clone)/ItemButton3/Payment/PriceLabel \"50\"");
				p.Tap("ShopUI(Clone)/ItemButton3");
				p.WaitFor("ShopItemUI(Clone)/SlotTitleLabel \"[4fa8ff]Steel Sword[-]\"");
				p.Tap("ShopItemUI(Clone)/BuyButton");
				// Waiting on the new balance, 300 - 50 = 250, confirms the buy was answered.
				string strScreen = p.WaitFor("ALLBG(Clone)/TopMenu/GemPoint \"250\"");
				Assert.DoesNotContain("ShopItemUI(Clone)", strScreen);
				// A sold item loses its Payment child while its neighbour keeps its price, which
				// is how "sold" shows on screen.
				Assert.DoesNotContain("ShopUI(Clone)/ItemButton3/Payment", strScreen);
				Assert.Contains("ShopUI(Clone)/ItemButton4/Payment/PriceLabel \"2000\"", strScreen);
			}
		}

		[Fact]
		public void GemsBoughtWithMoneyAreAnsweredUnpaid()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("ALLBG(Clone)/TopMenu/GemButton");
				// Waiting on the first row's name means the gem list is built.
				string strScreen = p.WaitFor(GEMLIST + "/NameLabel \"100 Gems\"");
				Assert.Contains("Grid/Item2/Element/ItemButton1/NameLabel \"Monthly Card\"", strScreen);
				Assert.Contains("Grid/Item2/Element/ItemButton1/InfoLabel \"Monthly gem card\"", strScreen);
				Assert.Contains("Grid/Item2/Element/ItemButton1/DailyLabel \"30Day\"", strScreen);
				// The second row is tapped; the store answers it as unpaid.
				p.Tap(GEMLIST.Replace("Item0", "Item1"));
				strScreen = p.WaitFor("popupUI(Clone)/Text \"The purchase was not completed. Nothing was charged.\"");
				// The balance stays at 300 since nothing was charged.
				Assert.Contains("ALLBG(Clone)/TopMenu/GemPoint \"300\"", strScreen);
				// The log line ties the failure to PayManager.OnBuyItem receiving the verify
				// answer with EErrorType_BillingFailed.
				Assert.Contains("JPPacketBillingVerifyAck PayManager.OnBuyItem EErrorType_BillingFailed", p.Log());
			}
		}

		[Fact]
		public void StaminaRefillFromTheTopBarSpendsGems()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				// The coin button opens the same purchase list, headed by a stamina refill.
				p.Tap("ALLBG(Clone)/TopMenu/CoinButton");
				p.WaitFor(GEMLIST + "/NameLabel \"60 Stamina\"");
				p.Tap(GEMLIST);
				// The confirm popup shows the refill's gem price before anything is spent.
				p.WaitFor("PaymentPopupUI(Clone)/PriceBox/PriceLabel \"30\"");
				p.Tap("PaymentPopupUI(Clone)/TwoButtons/PopupOKButton");
				string strScreen = p.WaitFor("popupUI(Clone)/Text \"Purchase complete.\"");
				// 300 - 30 = 270 gems after the refill.
				Assert.Contains("ALLBG(Clone)/TopMenu/GemPoint \"270\"", strScreen);
				// The current stamina, coloured, may stand above its 90 cap: 120/90.
				Assert.Contains("ALLBG(Clone)/TopMenu/CoinButton/CoinPoint \"[1FFFFC]120[FFFFFF]/90\"", strScreen);
			}
		}

		[Fact]
		public void EventListAndEventShopTradeCoinsForGoods()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/UserEventButton");
				p.WaitFor("EventUI(Clone)/ContentPanel/Scroll/EventTitleLabel \"Hero summon festival\"");
				p.Tap("EventUI(Clone)/CloseButton");
				p.Tap("LobbyUI(Clone)/PurchaseEventButton");
				const string GOODS = "PurchaseEventUI(Clone)/Scroll/Grid/Item0/Element/ItemButton1";
				// The goods' purchase count starts at 0 of its limit of 5.
				p.WaitFor(GOODS + "/LimitedLabel \"Bought 0/5\"");
				p.Tap(GOODS);
				p.WaitFor("PurchaseEventUI(Clone)/PopupCamera/Text \"Buy EXP Booster?\"");
				p.Tap("PurchaseEventUI(Clone)/PopupCamera/PopupOKButton");
				// The reward window is waited on; by then the coin count and limit label have been
				// updated.
				string strScreen = p.WaitFor("AcceptAllUI(Clone)");
				Assert.Contains("PurchaseEventUI(Clone)/LabelHaveNumber \"40\"", strScreen);
				// One purchase moves the count from 0/5 to 1/5.
				Assert.Contains(GOODS + "/LimitedLabel \"Bought 1/5\"", strScreen);
			}
		}

		[Fact]
		public void EventBoardThrowMovesAndPaysTheTileReward()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/FamilyDayButton");
				// Waiting on the lap reward label means the board window is built before the
				// throw.
				p.WaitFor("EventNewYearUI(Clone)/CompensationItem1/MiniGameReward1Label \"After 1 laps\"");
				// Twelve coins before the throw.
				Assert.Contains("ALLBG(Clone)/TopMenu/CoinButton/CoinPoint \"12\"", p.Screen());
				p.Tap("EventNewYearUI(Clone)/UseButton");
				string strScreen = p.WaitFor("AcceptAllUI(Clone)/AceptConfirm/Item1/ItemButton1/QuantityLabel \"x10\"");
				// Twelve falls to eight: one throw spends four coins, and the tile's x10 reward is
				// shown.
				Assert.Contains("ALLBG(Clone)/TopMenu/CoinButton/CoinPoint \"8\"", strScreen);
			}
		}

		[Fact]
		public void FirstCharacterPullRevealsAHeroToDrawAgainOrKeep()
		{
			// The session edit lowers m_Tutorial by 258 (124706271 to 124706013), the bits 2 and
			// 256 named below.
			const string RESULT = "GotchaResultUI(Clone)/Panel/";
			// the first pull's tutorial (bit 2 of m_Tutorial) not cleared yet: the pull draws a hero; the guide of
			// the first pull (bit 256) not read yet
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("account.json", "\"m_Tutorial\": 124706271", "\"m_Tutorial\": 124706013")))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/GotchaButton");
				p.WaitFor(GOTCHA + "Button2/Price/PriceLabel \"150\"");
				p.Tap(GOTCHA + "Button2");
				p.WaitFor("AddCoinPopupUI(Clone)/HaveLabel \"300\"");
				p.Tap("AddCoinPopupUI(Clone)/TwoButtons/PopupOKButton");
				// The first pull draws a hero, shown with its rarity stars rather than as a result
				// card.
				string strScreen = p.WaitFor("SummonCharacterUI(Clone)/NameLabel \"[4fa8ff]Archer[-]\"");
				Assert.Contains("SummonCharacterUI(Clone)/CharacterRare [StarLarge3]", strScreen);

				// a touch once the summon has played shows the card; the first pull is drawn again for free
				p.WaitFor("FxHeroSummonB(Clone)");
				// The tap is sent only once the summon effect exists; an earlier touch would not
				// show the card.
				p.Tap("SummonCharacterUI(Clone)/NameLabel");
				// the first pull's guide over its result, cleared when read
				p.WaitFor("TutorialUI(Clone)/TalkLabel \"Your first hero has come. Keep it, or draw once more for free.\"");
				p.Tap("TutorialUI(Clone)/NextButton");
				// Reading the guide sends tutorial 256 to the server before the result appears.
				p.WaitForLog("[server] game tutorial 256");
				strScreen = p.WaitFor(RESULT + "RetryButton");
				Assert.Contains(RESULT + "ItemButton1/NameLabel \"[4fa8ff]Archer[-]\"", strScreen);
				// The first pull's result offers RetryButton instead of the paid ReBuyButton.
				Assert.DoesNotContain(RESULT + "ReBuyButton", strScreen);
				p.Tap(RESULT + "RetryButton");
				p.WaitFor("popupUI(Clone)/Text \"Summon once more for free?\"");
				p.Tap("popupUI(Clone)/TwoButtons/PopupOKButton");
				p.WaitFor("SummonCharacterUI(Clone)/NameLabel \"[4fa8ff]Cleric[-]\"");
				p.WaitFor("FxHeroSummonB(Clone)");
				p.Tap("SummonCharacterUI(Clone)/NameLabel");

				// closing keeps the hero drawn last: the server gives it, the first pull is done
				p.WaitFor(RESULT + "ItemButton1/NameLabel \"[4fa8ff]Cleric[-]\"");
				p.Tap(RESULT + "CloseButton");
				// The trailing newline keeps "tutorial 2" from matching "tutorial 256".
				string strLog = p.WaitForLog("[server] game tutorial 2" + Environment.NewLine);
				// The first buy spends 150 of 2005; the redraw's buy spends nothing.
				Assert.Contains("JPPacketRandomBoxBuyReq: given 0, spent 2005x150", strLog);
				Assert.Contains("JPPacketRandomBoxBuyReq: given 0, spent " + Environment.NewLine, strLog);
				// The character is given only by the pick request sent on close, and its data
				// arrives after it.
				Assert.Contains("JPPacketRandomBoxPickCharacterReq: given 1", strLog);
				Assert.Contains("JPPacketCharacterDataAck", strLog.Substring(strLog.IndexOf("JPPacketRandomBoxPickCharacterReq")));
				// Only the first draw was paid: 300 - 150 = 150 gems.
				Assert.Contains("ALLBG(Clone)/TopMenu/GemPoint \"150\"", p.Screen());
			}
		}

		[Fact]
		public void DiceBoardThrowRollsMovesAndPaysTheTileReward()
		{
			// Board type 2 opens EventNewYearDiceUI instead of EventNewYearUI; an entry of TID
			// 20154 with count 10 is added after 3798's.
			using (PlayerSession p = new PlayerSession("Hero", PlayerSession.Edit("account.json",
				"\"JPPacketMiniGameBoardTypeAck\": { \"m_BoardType\": 1 }", "\"JPPacketMiniGameBoardTypeAck\": { \"m_BoardType\": 2 }",
				"{ \"m_TID\": 3798, \"m_Count\": 12 },", "{ \"m_TID\": 3798, \"m_Count\": 12 }, { \"m_TID\": 20154, \"m_Count\": 10 },")))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/FamilyDayButton");
				p.WaitFor("EventNewYearDiceUI(Clone)/CompensationItem1/MiniGameReward1Label \"After 1 laps\"");
				// Ten coins before the throw.
				Assert.Contains("ALLBG(Clone)/TopMenu/CoinButton/CoinPoint \"10\"", p.Screen());
				p.Tap("EventNewYearDiceUI(Clone)/UseButton");
				string strScreen = p.WaitFor("AcceptAllUI(Clone)/AceptConfirm/Item1/ItemButton1/QuantityLabel \"x10\"");
				// Ten falls to six: a dice throw also spends four coins.
				Assert.Contains("ALLBG(Clone)/TopMenu/CoinButton/CoinPoint \"6\"", strScreen);
				// the dice shown are a pair for a move of one tile (index: move + 4)
				Assert.Contains("DiceIndex 5", p.Log());
			}
		}

		[Fact]
		public void PackageShopOpensOnItsFirstTabAndSwitchesTabs()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/PackageShopButton");
				// "(x)" marks the selected tab; the first tab is selected on opening.
				string strScreen = p.WaitFor("PackageShopUI(Clone)/List1 (x)");
				Assert.Contains("PackageShopUI(Clone)/List2 ( )", strScreen);
				Assert.Contains("Grid/Item0/Element/ListTitle/ListTitleNameLabel \"Starter Pack\"", strScreen);

				p.Tap("PackageShopUI(Clone)/List2");
				// Switching tabs replaces the first row's title and moves the mark.
				strScreen = p.WaitFor("Grid/Item0/Element/ListTitle/ListTitleNameLabel \"Booster Pack\"");
				Assert.Contains("PackageShopUI(Clone)/List1 ( )", strScreen);
				Assert.Contains("PackageShopUI(Clone)/List2 (x)", strScreen);
			}
		}

		[Fact]
		public void LuckyBagShowsTheLimitedOffersOneAfterAnother()
		{
			using (PlayerSession p = new PlayerSession("Hero"))
			{
				p.LoginToLobby();
				p.Tap("LobbyUI(Clone)/LuckyBagButton");
				string strScreen = p.WaitFor("LimitedEdition(Clone)/LimitedPanel1/TitleLabel \"Hero Offer\"");
				// The first offer shows its daily limit and the count bought so far.
				Assert.Contains("LimitedEdition(Clone)/LimitedPanel1/RefundRegulation/RefundRegulation1Label \"Up to 1 a day (bought 0/1).\"", strScreen);
				// the discounted offer's buy button (ButtonType1's); the store answers unpaid
				p.Tap("LimitedEdition(Clone)/LimitedPanel1/ButtonType1/VipBuyButton");
				// The unpaid answer only reaches the log, so the log is waited on rather than the
				// screen.
				p.WaitForLog("JPPacketBillingVerifyAck PayManager.OnBuyItem EErrorType_BillingFailed");
				p.Tap("LimitedEdition(Clone)/LimitedPanel1/CloseButton");
				// Closing the first offer shows the second one, a bundle.
				p.WaitFor("LimitedEdition(Clone)/LimitedPanel2/RefundRegulationLabel \"A bundle of 2 offers, 1 each a day.\"");
				p.Tap("LimitedEdition(Clone)/LimitedPanel2/CloseButton");
				p.Frames(60);
				// Closing the last offer removes the window; the frames let it go first.
				Assert.DoesNotContain("LimitedEdition(Clone)", p.Screen());
			}
		}

		// ---- rules (in-process: the tables read as the client reads them, no frame loop unless the store answers)

		static readonly object s_Lock = new object();
		/// <summary>
		/// Tables loaded for the in-process rules, read as the client reads them.
		/// </summary>
		static readonly string[] TABLES = { "ItemEtcData", "RandomboxMain", "EventData", "BillingInfo" };

		[Fact]
		public void ActionPricesAndBillingRowsComeFromTheBillingTable()
		{
			DataManager pData = InProcess.Tables(TABLES);

			PriceData pOne = pData.GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxCharacterOne);
			PriceData pTen = pData.GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxCharacterTen);
			// The single character pull costs 150 of item 2005.
			Assert.Equal(2005, pOne.m_Type);
			Assert.Equal(150, pOne.m_Amount);
			// The ten pull costs 1350, nine times the single price.
			Assert.Equal(1350, pTen.m_Amount);
			// Refreshing the lobby shop is priced in 2004, not 2005.
			Assert.Equal(2004, pData.GetUserActionPrice(EUserActionType.EUserActionType_ShopLobbyRefresh).m_Type);
			// an index past the last step costs as the last step
			Assert.Equal(60, pData.GetUserActionPrice(EUserActionType.EUserActionType_EnergyRecharge, 7).m_Amount);
			// An action without a row in the billing table has no price.
			Assert.Null(pData.GetUserActionPrice(EUserActionType.EUserActionType_RandomBoxEvent1One));

			// The Jewel action lists billing rows 54 and 55 in table order.
			Assert.Equal(new[] { 54, 55 }, pData.GetBillingInfo(EUserActionType.EUserActionType_Jewel).ConvertAll(b => b.m_TID).ToArray());
			BillingInfo pGems = pData.GetBillingInfo(54);
			Assert.Equal("gem_100", pGems.m_ProductID);
			// m_PriceItemID 2281 is the row's price item, while the contained item 2005 x100 is
			// what it gives.
			Assert.Equal(2281, pGems.m_PriceItemID);
			Assert.Equal(2005, pGems.m_ContainItem[0].m_ItemTID);
			Assert.Equal(100, pGems.m_ContainItem[0].m_ItemCount);

			// every offer has its limit; an unlimited one has no group and no daily count
			Assert.Equal(0, pGems.m_pLimitData.m_pMainID);
			Assert.Equal(0, pGems.m_pLimitData.m_iMaxBuyCount);
			Assert.True(pData.IsUseBillingItem(pGems));
			// Row 61 belongs to limit group 1 and so appears in the limited singles list.
			Assert.Equal(1, pData.GetBillingInfo(61).m_pLimitData.m_pMainID);
			Assert.Contains(pData.m_LimitSIngleItemInfo, l => l.m_pBillingInfo.m_TID == 61);
			Assert.Contains(pData.m_PackageItemInfo[(int)EPackageProductType.EPackageProductType_Period], b => b.m_TID == 59);
			// The Period package holding item 2022 is the very BillingInfo 59 the data manager
			// keeps.
			Assert.Same(pData.GetBillingInfo(59), PackageShopUI.GetPackageShopData(2022, EPackageProductType.EPackageProductType_Period));

			// Box 3 is a character box.
			Assert.Equal((int)ERandomBoxType.ERandomBoxType_Character, pData.GetRandomboxMainItem(3).GetBoxType());
			Assert.Equal(5000, pData.GetItemEtcData(20176).iSellGold);
			// The first event's goods are sold for 20180.
			Assert.Equal(20180, pData.m_pEventList[0].m_iSellTID);
		}

		[Fact]
		public void PriceFallsBackToItsSecondCurrencyOnlyWhenTheFirstIsShort()
		{
			InProcess.Tables(TABLES);
			// Balances the price checks compare against: 300 in CashPoint, 5000 in GamePoint.
			GameMoney.Instance().CashPoint = 300;
			GameMoney.Instance().GamePoint = 5000;
			PriceData pPrice = new PriceData();
			pPrice.m_Type = 2005;
			pPrice.m_Amount = 150;
			pPrice.m_Type2 = (int)E_RES_TYPE.NONE;
			// 150 fits in 300, so the first currency stands.
			Assert.Equal(2005, pPrice.GetType());
			pPrice.m_Amount = 900;
			// 900 exceeds 300, but with no second currency the first is still returned.
			Assert.Equal(2005, pPrice.GetType());
			Assert.Equal(900, pPrice.GetAmount());
			pPrice.m_Type2 = 2004;
			pPrice.m_Amount2 = 3000;
			// With a second currency set, a short first one switches both type and amount to it:
			// 3000 of 2004 fits in 5000.
			Assert.Equal(2004, pPrice.GetType());
			Assert.Equal(3000, pPrice.GetAmount());
		}

		[Fact]
		public void PayManagerEndsAMoneyPurchaseWithoutAStoreProductAndReservesAGemOne()
		{
			DataManager pData = InProcess.Tables(TABLES);
			// PayManager and the data manager are shared with the limited-offer check, so both run
			// under s_Lock.
			lock (s_Lock)
			{
				// a store's market (the shared data manager may hold another test's config)
				pData.m_MarketID = 1;
				PayManager pPay = PayManager.Intance();
				// The store side is set up before prices are asked for.
				pPay.UnityIAPManagerInit();
				try
				{
					// no product ID: no price; a product the store hasn't listed: "000"
					Assert.Equal("NonDsData", pPay.GetPriceVale(1));
					Assert.Equal("000", pPay.GetPriceVale(54));

					// The result is seeded non-null so a null afterwards proves the callback ran
					// with null.
					BillingInfo pResult = pData.GetBillingInfo(54);
					pPay.Pay(pData.GetBillingInfo(54), r => pResult = r);
					Assert.Null(pResult);
					// A money purchase whose product the store does not list ends at once and
					// keeps no pending row.
					Assert.Null(pPay.m_pBillingInfo);

					// gems are spent on the server's word: the purchase waits for the reserve answer
					bool bCalled = false;
					// Row 57 is paid in gems; PayManager holds it and calls back only on the
					// server's reserve answer.
					pPay.Pay(pData.GetBillingInfo(57), r => bCalled = true);
					Assert.Same(pData.GetBillingInfo(57), pPay.m_pBillingInfo);
					Assert.False(bCalled);
				}
				finally
				{
					// Clearing the pending row and callback leaves PayManager idle for later
					// tests.
					pPay.m_pBillingInfo = null;
					pPay.m_pResultCallback = null;
				}
			}
		}

		[Fact]
		public void LimitedOffersListTheUnboughtOffersAndBundlesUntilSoldOut()
		{
			DataManager pData = InProcess.Tables(TABLES);
			lock (s_Lock)
			{
				LimitedItemManager pLimited = LimitedItemManager.Instance();
				// The view lists are private, so they are read by reflection after each
				// AllItemShow.
				FieldInfo pSingles = typeof(LimitedItemManager).GetField("m_lstViewSingleData", BindingFlags.NonPublic | BindingFlags.Instance);
				FieldInfo pBundles = typeof(LimitedItemManager).GetField("m_lstViewMonthData", BindingFlags.NonPublic | BindingFlags.Instance);
				BillingInfo pOffer = pData.GetBillingInfo(61);
				// Both predicates re-read the list each call, since AllItemShow rebuilds it.
				Func<bool> bOfferListed = () => ((List<LimitItemData>)pSingles.GetValue(pLimited)).Exists(l => l.pData.m_pBillingInfo == pOffer);
				Func<bool> bBundleListed = () => ((List<LimitMonthItemData>)pBundles.GetValue(pLimited)).Exists(m => m.pMonthItem[0].pData.m_pBillingInfo == pData.GetBillingInfo(62));
				// Bought feeds one history row (main group, sub group, count bought) as the server
				// would.
				Action<int, int, int> Bought = (iMain, iSub, iCount) => pLimited.CheckUpdate(new DB_BILLING_HISTORY_DATA { m_MainGroup = iMain, m_SubGroup = iSub, m_BuyCount = iCount });
				try
				{
					// the offers are the limited rows: a single (group 1) and a bundle of two (group 2)
					Assert.Same(pOffer.m_pLimitData, pLimited.GetLimitItemData(pOffer).pData);
					Assert.Same(pData.GetBillingInfo(63).m_pLimitData, pLimited.GetLimitItemData(pData.GetBillingInfo(63)).pData);
					// Row 54 has no limit group, so there is no limited entry for it.
					Assert.Null(pLimited.GetLimitItemData(pData.GetBillingInfo(54)));

					// AllItemShow rebuilds the view lists from the current history.
					pLimited.AllItemShow();
					Assert.True(bOfferListed());
					Assert.True(bBundleListed());
					Assert.True(pLimited.IsShowLimitedUI());

					// a day's limit reached sells an offer out; a bundle stays while one part is left
					Bought(1, 1, 1);
					// Only the bundle's first part is bought; the single's limit of 1 is reached.
					Bought(2, 1, 1);
					// Reaching the daily limit marks the single's limit data as bought.
					Assert.True(pOffer.m_pLimitData.m_bBuy);
					pLimited.AllItemShow();
					Assert.False(bOfferListed());
					Assert.True(bBundleListed());
					// The bundle's second part sells it out too.
					Bought(2, 2, 1);
					pLimited.AllItemShow();
					Assert.False(bBundleListed());

					// no timer: always on view; a timer the server closed: not
					Assert.True(pLimited.GetSeasonData(null));
					Assert.False(pLimited.GetSeasonData(new LimitSeasonData { bView = false }));
				}
				finally
				{
					// Counts go back to 0 and InitData resets the manager, so later users see
					// every offer unbought.
					Bought(1, 1, 0);
					Bought(2, 1, 0);
					Bought(2, 2, 0);
					pLimited.InitData();
				}
			}
		}

		[Fact]
		public void ShopBoxBillingAndEventPacketsReadBackWhatWasWritten()
		{
			// RoundTrip writes the packet and reads a new one from the bytes; EShopType_Arena
			// arrives as 1.
			JPPacketShopBuyReq pBuy = InProcess.RoundTrip(new JPPacketShopBuyReq { m_ShopType = (int)EShopType.EShopType_Arena, m_ShopIndex = 4 });
			Assert.Equal(1, pBuy.m_ShopType);
			Assert.Equal(4, pBuy.m_ShopIndex);

			JPPacketShopDataAck pShop = new JPPacketShopDataAck();
			// Size() is called before m_Data[2] is filled.
			pShop.Size();
			pShop.m_Data[2].m_RefreshTime = 7200;
			// Six item slots with only the last filled: a null slot before it must not stop slot 5
			// reading back.
			pShop.m_Data[2].m_ItemData = new DB_SHOP_ITEM_DATA[6];
			pShop.m_Data[2].m_ItemData[5] = new DB_SHOP_ITEM_DATA { m_ItemTID = 31101, m_ItemCount = 1, m_PaymentTID = 2008, m_PaymentAmount = 400, m_BuyFlag = 1 };
			JPPacketShopDataAck pShopIn = InProcess.RoundTrip(pShop);
			Assert.Equal(7200, pShopIn.m_Data[2].m_RefreshTime);
			Assert.Equal(31101, pShopIn.m_Data[2].m_ItemData[5].m_ItemTID);
			Assert.Equal(400, pShopIn.m_Data[2].m_ItemData[5].m_PaymentAmount);
			Assert.Equal(1, pShopIn.m_Data[2].m_ItemData[5].m_BuyFlag);

			// m_DataCount 2 with only index 1 set; index 1's count 999 is checked after the trip.
			JPPacketRandomBoxBuyAck pBox = new JPPacketRandomBoxBuyAck { m_Repickable = 1, m_DataCount = 2 };
			pBox.m_Data[1] = new ITEM_BASE_DATA { m_ItemTID = 1002, m_ItemCount = 999 };
			JPPacketRandomBoxBuyAck pBoxIn = InProcess.RoundTrip(pBox);
			Assert.Equal(1, pBoxIn.m_Repickable);
			Assert.Equal(2, pBoxIn.m_DataCount);
			Assert.Equal(999, pBoxIn.m_Data[1].m_ItemCount);

			JPPacketRandomBoxPickCharacterReq pPick = InProcess.RoundTrip(new JPPacketRandomBoxPickCharacterReq { m_RandomBoxType = 3, m_CharTID = 1004 });
			Assert.Equal(3, pPick.m_RandomBoxType);
			Assert.Equal(1004, pPick.m_CharTID);
			Assert.Equal(999, InProcess.RoundTrip(new JPPacketRandomBoxPickCharacterAck { m_Data = new ITEM_BASE_DATA { m_ItemTID = 1004, m_ItemCount = 999 } }).m_Data.m_ItemCount);

			JPPacketMiniGameThrowAck pThrow = new JPPacketMiniGameThrowAck { m_ActionDataCount = 2 };
			// A throw action carries its dice, extra chance, move, catch, target and two item
			// slots, of which only the second is filled.
			pThrow.m_ActionData[1] = new MINIGAME_ACTION_DATA { m_ActionType = 1, m_DiceValue = 3, m_ExtraChance = 1, m_MovePos = 9, m_bCatch = 1, m_TargetPos = 4, m_Item = new ITEM_BASE_DATA[2] };
			pThrow.m_ActionData[1].m_Item[1] = new ITEM_BASE_DATA { m_ItemTID = 2005, m_ItemCount = 10 };
			JPPacketMiniGameThrowAck pThrowIn = InProcess.RoundTrip(pThrow);
			Assert.Equal(2, pThrowIn.m_ActionDataCount);
			Assert.Equal(1, pThrowIn.m_ActionData[1].m_ExtraChance);
			Assert.Equal(9, pThrowIn.m_ActionData[1].m_MovePos);
			Assert.Equal(4, pThrowIn.m_ActionData[1].m_TargetPos);
			Assert.Equal(10, pThrowIn.m_ActionData[1].m_Item[1].m_ItemCount);

			// Currency and price travel as strings and come back unchanged.
			JPPacketBillingReserveReq pReserve = InProcess.RoundTrip(new JPPacketBillingReserveReq { m_BillingTID = 54, m_Currency = "USD", m_Price = "0.99" });
			Assert.Equal(54, pReserve.m_BillingTID);
			Assert.Equal("USD", pReserve.m_Currency);
			Assert.Equal("0.99", pReserve.m_Price);
			Assert.Equal("57", InProcess.RoundTrip(new JPPacketBillingVerifyReq { m_DeviceType = 1, m_PayInfo = "57" }).m_PayInfo);

			// One event item bought: item 2022 x1 in the first slot.
			JPPacketEventItemBuyAck pGoods = new JPPacketEventItemBuyAck { m_DataCount = 1 };
			pGoods.m_Data[0] = new ITEM_BASE_DATA { m_ItemTID = 2022, m_ItemCount = 1 };
			Assert.Equal(2022, InProcess.RoundTrip(pGoods).m_Data[0].m_ItemTID);
			JPPacketEventItemBuyReq pEvent = InProcess.RoundTrip(new JPPacketEventItemBuyReq { m_EventID = 1, m_ItemIdx = 2 });
			Assert.Equal(2, pEvent.m_ItemIdx);
		}
	}
}
