// Stand-in game server's answers to purchases and event boards: what is bought or won and what it cost are recorded in the account.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	/// <summary>
	/// Shop slots (the account's "JPPacketShopDataAck"), gacha boxes (the goods of the account's
	/// "JPPacketRandomBoxBuyAck", one per pull; the first single character pull, before its
	/// tutorial is cleared, draws the heroes of "m_FirstRandomBox" in turn, drawn again for free
	/// until the client picks one, which is given then), billing items paid in game currency
	/// (data/ds/BillingInfo), event goods (data/ds/EventData), event board throws (the account's
	/// "JPPacketMiniGameThrowAck"), mission package rewards (data/ds/MissionPackage), material
	/// sales, stage sweeps (the goods of the account's "JPPacketStageImmediatelyAck") and refills
	/// (the account's "m_Recharges": per request, its action type and the points it adds to named
	/// packet sections; a raid's entries rise to its RaidInfo m_PlayCountMax, skill points to the
	/// level's most; a mine start without pickaxes is refused): the price is spent, the goods are
	/// given (Ledger), and the answer lists them. Prices of actions come from BillingInfo by action
	/// type and index.
	/// </summary>
	public static class ShopAnswers
	{
		// EUserActionType of the first shop refresh and of the first box's single pull
		const int SHOP_REFRESH_ACTION = 16;
		const int RANDOMBOX_ACTION = 34;
		// the pickaxes of the mine (ECurrencyType.eJOINT_POSSESSION)
		const int MINE_COIN_TID = 3799;
		// ETutorialType_FirstRandomBox, the account's "m_Tutorial" bit of the first pull
		const int FIRST_RANDOMBOX_TUTORIAL = 2;

		/// <summary>The answer to pReq, or null when it isn't a purchase; pushes go to lstPush first.</summary>
		public static JPPacket Answer(JPPacket pReq, StandIn pOwner, List<JPPacket> lstPush)
		{
			JsonData pAccount = pOwner.m_Account;
			Ledger pLedger = new Ledger(pOwner);
			JPPacket pAck = null;

			if (pReq is JPPacketShopBuyReq)
			{
				JPPacketShopBuyReq pBuy = (JPPacketShopBuyReq)pReq;
				JsonData pItem = pAccount["JPPacketShopDataAck"]["m_Data"][pBuy.m_ShopType]["m_ItemData"][pBuy.m_ShopIndex];
				pLedger.Add((int)pItem["m_PaymentTID"], -(int)pItem["m_PaymentAmount"]);
				pLedger.Add((int)pItem["m_ItemTID"], (int)pItem["m_ItemCount"]);
				pItem["m_BuyFlag"] = 1;
				JPPacketShopBuyAck pBuyAck = new JPPacketShopBuyAck();
				pLedger.FillGiven(pBuyAck.m_Data, ref pBuyAck.m_DataCount);
				pAck = pBuyAck;
			}
			else if (pReq is JPPacketShopRefreshReq)
			{
				// the same goods, all on sale again
				int iShop = ((JPPacketShopRefreshReq)pReq).m_ShopType;
				Spend(pOwner, pLedger, SHOP_REFRESH_ACTION + iShop, 0);
				JsonData pItems = pAccount["JPPacketShopDataAck"]["m_Data"][iShop]["m_ItemData"];
				for (int i = 0; i < pItems.Count; ++i)
					pItems[i]["m_BuyFlag"] = 0;
				pAck = new JPPacketShopRefreshAck();
			}
			else if (pReq is JPPacketRandomBoxBuyReq)
			{
				JPPacketRandomBoxBuyReq pBuy = (JPPacketRandomBoxBuyReq)pReq;
				bool bBundle = pBuy.m_OpenType == (byte)EOpenType.EOpenType_Bundle;
				JPPacketRandomBoxBuyAck pBuyAck = new JPPacketRandomBoxBuyAck();
				// the first single character pull: a hero, drawn again for free until one is picked
				if (pBuy.m_RandomBoxType == (byte)ERandomBoxType.ERandomBoxType_Character && pBuy.m_OpenType == (byte)EOpenType.EOpenType_Normal
					&& ((int)pAccount["m_Tutorial"] & FIRST_RANDOMBOX_TUTORIAL) == 0)
				{
					int iDraws = pAccount.ContainsKey("m_FirstRandomBoxDraws") ? (int)pAccount["m_FirstRandomBoxDraws"] : 0;
					if (iDraws == 0)
						Spend(pOwner, pLedger, RANDOMBOX_ACTION + 2 * pBuy.m_RandomBoxType, 0);
					JsonData pHeroes = pAccount["m_FirstRandomBox"];
					pAccount["m_FirstRandomBoxDraws"] = iDraws + 1;
					pBuyAck.m_Repickable = 1;
					pBuyAck.m_DataCount = 1;
					pBuyAck.m_Data[0] = new ITEM_BASE_DATA { m_ItemTID = (int)pHeroes[iDraws % pHeroes.Count], m_ItemCount = Ledger.HERO_COUNT };
				}
				else
				{
					if (pBuy.m_OpenType != (byte)EOpenType.EOpenType_Free)
						Spend(pOwner, pLedger, RANDOMBOX_ACTION + 2 * pBuy.m_RandomBoxType + (bBundle ? 1 : 0), 0);
					JsonData pGoods = pAccount["JPPacketRandomBoxBuyAck"]["m_Data"];
					for (int i = 0; i < (bBundle ? 10 : 1); ++i)
						pLedger.Add((int)pGoods[i % pGoods.Count]["m_ItemTID"], (int)pGoods[i % pGoods.Count]["m_ItemCount"]);
					pLedger.FillGiven(pBuyAck.m_Data, ref pBuyAck.m_DataCount);
				}
				pAck = pBuyAck;
			}
			else if (pReq is JPPacketRandomBoxPickCharacterReq)
			{
				// the hero picked from the first pull's draws
				pAccount["m_FirstRandomBoxDraws"] = 0;
				pLedger.Add(((JPPacketRandomBoxPickCharacterReq)pReq).m_CharTID, Ledger.HERO_COUNT);
				JPPacketRandomBoxPickCharacterAck pPickAck = new JPPacketRandomBoxPickCharacterAck();
				pPickAck.m_Data = pLedger.m_lstGiven[0];
				pAck = pPickAck;
			}
			else if (pReq is JPPacketBillingVerifyReq)
			{
				// an item paid in money was answered before; this one costs gems or gold
				int iTID;
				int.TryParse(((JPPacketBillingVerifyReq)pReq).m_PayInfo, out iTID);
				Dictionary<string, string> pRow = pOwner.FindRow("BillingInfo", "m_TID", iTID);
				if (pRow == null)
					return null;
				pLedger.Add(StandIn.Int(pRow, "m_PriceItemID"), -StandIn.Int(pRow, "m_PriceValue"));
				pLedger.AddContents(pRow);
				JPPacketBillingVerifyAck pVerifyAck = new JPPacketBillingVerifyAck();
				pLedger.FillGiven(pVerifyAck.m_Data, ref pVerifyAck.m_DataCount);
				pAck = pVerifyAck;
			}
			else if (pReq is JPPacketMaterialSellReq)
			{
				// each item sold brings its iSellGold (data/ds/ItemEtcData) in gold
				foreach (ITEM_BASE_DATA pItem in ((JPPacketMaterialSellReq)pReq).m_Data)
				{
					if (pItem.m_ItemTID <= 0)
						continue;
					pLedger.Add(pItem.m_ItemTID, -pItem.m_ItemCount);
					pLedger.Add(2004, pItem.m_ItemCount * StandIn.Int(pOwner.FindRow("ItemEtcData", "iID", pItem.m_ItemTID), "iSellGold"));
				}
				pAck = new JPPacketMaterialSellAck();
			}
			else if (pReq is JPPacketEventItemBuyReq)
			{
				// event goods (data/ds/EventData) for event coins; the times bought go to the account's
				// "JPPacketEventAck", pushed after
				JPPacketEventItemBuyReq pBuy = (JPPacketEventItemBuyReq)pReq;
				Dictionary<string, string> pRow = pOwner.FindRow("EventData", "m_iEventIndex", pBuy.m_EventID, "m_iGoodsIndex", pBuy.m_ItemIdx);
				pLedger.Add(StandIn.Int(pRow, "m_iSellTID"), -StandIn.Int(pRow, "m_iPrice"));
				pLedger.Add(StandIn.Int(pRow, "m_iItemTID"), StandIn.Int(pRow, "m_iNumber"));
				JsonData pEvents = pAccount["JPPacketEventAck"]["m_EventItem"];
				JsonData pEvent = null;
				for (int i = 0; i < pEvents.Count && pEvent == null; ++i)
					if ((int)pEvents[i]["m_EventID"] == pBuy.m_EventID)
						pEvent = pEvents[i];
				if (pEvent == null)
				{
					pEvent = JsonMapper.ToObject("{ \"m_EventID\": " + pBuy.m_EventID + ", \"m_Item\": [] }");
					pEvents.Add(pEvent);
					pAccount["JPPacketEventAck"]["m_EventCount"] = pEvents.Count;
				}
				JsonData pBought = null;
				for (int i = 0; i < pEvent["m_Item"].Count && pBought == null; ++i)
					if ((int)pEvent["m_Item"][i]["m_ItemTID"] == pBuy.m_ItemIdx)
						pBought = pEvent["m_Item"][i];
				if (pBought == null)
				{
					pBought = JsonMapper.ToObject("{ \"m_ItemTID\": " + pBuy.m_ItemIdx + ", \"m_ItemCount\": 0 }");
					pEvent["m_Item"].Add(pBought);
				}
				pBought["m_ItemCount"] = (int)pBought["m_ItemCount"] + 1;
				JPPacket pEventAck = new JPPacketEventAck();
				PacketFiller.Fill(pEventAck, pAccount["JPPacketEventAck"], pAccount);
				lstPush.Add(pEventAck);
				JPPacketEventItemBuyAck pBuyAck = new JPPacketEventItemBuyAck();
				pLedger.FillGiven(pBuyAck.m_Data, ref pBuyAck.m_DataCount);
				pAck = pBuyAck;
			}
			else if (pReq is JPPacketMiniGameEnterReq)
			{
				// the board's state (the account's "JPPacketMiniGameDataAck") goes to the open board
				JPPacket pData = new JPPacketMiniGameDataAck();
				PacketFiller.Fill(pData, pAccount["JPPacketMiniGameDataAck"], pAccount);
				lstPush.Add(pData);
				pAck = new JPPacketMiniGameEnterAck();
			}
			else if (pReq is JPPacketMiniGameThrowReq)
			{
				// a throw plays the account's "JPPacketMiniGameThrowAck"; the rewards of its actions are given
				JPPacketMiniGameThrowAck pThrow = new JPPacketMiniGameThrowAck();
				PacketFiller.Fill(pThrow, pAccount["JPPacketMiniGameThrowAck"], pAccount);
				for (int i = 0; i < pThrow.m_ActionDataCount; ++i)
					foreach (ITEM_BASE_DATA pItem in pThrow.m_ActionData[i].m_Item)
						pLedger.Add(pItem.m_ItemTID, pItem.m_ItemCount);
				pAck = pThrow;
			}
			else if (pReq is JPPacketMissionPackageReceiveReq)
			{
				// a mission package reward (data/ds/MissionPackage): the mission in the account's
				// "JPPacketMissionPackageDataAck" is marked claimed, pushed after
				JPPacketMissionPackageReceiveReq pClaim = (JPPacketMissionPackageReceiveReq)pReq;
				JsonData pMissions = pAccount["JPPacketMissionPackageDataAck"]["m_Data"];
				for (int i = 0; i < pMissions.Count; ++i)
					if ((int)pMissions[i]["m_Group"] == pClaim.m_Group && (int)pMissions[i]["m_Index"] == pClaim.m_Index)
						pMissions[i]["m_State"] = (int)EMissionState.EMissionState_Clear;
				Dictionary<string, string> pRow = pOwner.FindRow("MissionPackage", "m_iPackageID", pClaim.m_Group, "m_iID", pClaim.m_Index);
				for (int i = 0; i < 6; ++i)
					pLedger.Add(StandIn.Int(pRow, "m_iItemTID[" + i + "]"), StandIn.Int(pRow, "m_iItemCount[" + i + "]"));
				JPPacket pData = new JPPacketMissionPackageDataAck();
				PacketFiller.Fill(pData, pAccount["JPPacketMissionPackageDataAck"], pAccount);
				lstPush.Add(pData);
				JPPacketMissionPackageReceiveAck pClaimAck = new JPPacketMissionPackageReceiveAck();
				pLedger.FillGiven(pClaimAck.m_Data, ref pClaimAck.m_DataCount);
				pAck = pClaimAck;
			}
			else if (pReq is JPPacketStageImmediatelyReq)
			{
				// a sweep takes its price (a time scroll while one is held, else gems); it gives the
				// goods of the account's "JPPacketStageImmediatelyAck"
				Spend(pOwner, pLedger, (int)GameDefine.EUserActionType.EUserActionType_StageImmediately, 0);
				JPPacketStageImmediatelyAck pSweep = (JPPacketStageImmediatelyAck)SocialAnswers.Filled("JPPacketStageImmediatelyAck", pAccount);
				foreach (ITEM_BASE_DATA[] pGoods in new ITEM_BASE_DATA[][] { pSweep.m_RandomReward, pSweep.m_FixedReward })
					foreach (ITEM_BASE_DATA pItem in pGoods)
						pLedger.Add(pItem.m_ItemTID, pItem.m_ItemCount);
				pAck = pSweep;
			}
			else if (pReq is JPPacketMineStartReq)
			{
				// a mine start is only checked: with no pickaxe (the counter that the mine refill raises)
				// it is refused as short; with one it takes the generic answer, and no pickaxe is spent
				if (Count(pAccount, MINE_COIN_TID) > 0)
					return null;
				pAck = new JPPacketMineStartAck();
				pAck.m_Error = (short)EErrorType.EErrorType_MineCoinShortage;
			}
			else if (pAccount.ContainsKey("m_Recharges") && pAccount["m_Recharges"].ContainsKey(pReq.GetType().Name))
			{
				// a refill: its price and goods (BillingInfo of its action, index 0) and the points it
				// adds to the account sections it names, pushed after
				JsonData pRecharge = pAccount["m_Recharges"][pReq.GetType().Name];
				int iAction = (int)pRecharge["m_eActionType"];
				Spend(pOwner, pLedger, iAction, 0);
				pLedger.AddContents(pOwner.FindRow("BillingInfo", "m_eActionType", iAction, "m_iActionIndex", 0));
				foreach (string strPush in pRecharge.Keys)
					if (strPush != "m_eActionType")
						foreach (string strKey in pRecharge[strPush].Keys)
							pLedger.AddPoints(strPush, strKey, (int)pRecharge[strPush][strKey]);
				// a raid's entries are raised to its RaidInfo m_PlayCountMax, pushed after
				if (pReq is JPPacketRaidRechargeReq)
				{
					int iRaid = ((JPPacketRaidRechargeReq)pReq).m_RaidTID;
					JsonData pCounts = pAccount["JPPacketRaidDataAck"]["m_RaidPlayCount"];
					pCounts[iRaid] = System.Math.Max((int)pCounts[iRaid], StandIn.Int(pOwner.FindRow("RaidInfo", "m_Index", iRaid), "m_PlayCountMax"));
					lstPush.Add(SocialAnswers.Filled("JPPacketRaidDataAck", pAccount));
				}
				// skill points are filled to the level's most (UserExpData Benefit[17], as GetSkillPointMax)
				if (pReq is JPPacketSkillPointRechargeReq)
					pLedger.SetPoints("JPPacketSkillPointDataAck", "m_SkillPoint", StandIn.Int(pOwner.FindRow("UserExpData", "iID", (int)pAccount["m_UserLevel"]), "Benefit[17]"));
				pAck = (JPPacket)System.Activator.CreateInstance(PacketTypes.GetAnswer(pReq.GetType(), pReq.m_Type));
			}
			else
				return null;

			StandIn.Log("game " + pReq.GetType().Name + ": given " + pLedger.m_lstGiven.Count + ", spent " + pLedger.m_strSpent);
			lstPush.AddRange(pLedger.Packets());
			if (pReq is JPPacketShopBuyReq || pReq is JPPacketShopRefreshReq)
			{
				JPPacket pShop = new JPPacketShopDataAck();
				PacketFiller.Fill(pShop, pAccount["JPPacketShopDataAck"], pAccount);
				lstPush.Add(pShop);
			}
			return pAck;
		}

		/// <summary>How many of counted item iTID the account holds.</summary>
		static int Count(JsonData pAccount, int iTID)
		{
			JsonData pMaterials = pAccount["DB_MATERIAL_DATA"];
			for (int i = 0; i < pMaterials.Count; ++i)
				if ((int)pMaterials[i]["m_TID"] == iTID)
					return (int)pMaterials[i]["m_Count"];
			return 0;
		}

		/// <summary>
		/// Spends the price of action iAction at iIndex (BillingInfo): its second price when too
		/// little of the first is held and it has one (as the client's PriceData picks).
		/// </summary>
		public static void Spend(StandIn pOwner, Ledger pLedger, int iAction, int iIndex)
		{
			Dictionary<string, string> pRow = pOwner.FindRow("BillingInfo", "m_eActionType", iAction, "m_iActionIndex", iIndex);
			string strPrice = Count(pOwner.m_Account, StandIn.Int(pRow, "m_PriceItemID")) < StandIn.Int(pRow, "m_PriceValue") && StandIn.Int(pRow, "m_PriceItemID2") != 0 ? "2" : "";
			pLedger.Add(StandIn.Int(pRow, "m_PriceItemID" + strPrice), -StandIn.Int(pRow, "m_PriceValue" + strPrice));
		}
	}
}
