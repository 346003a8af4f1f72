// Stand-in game server's answers to purchases: what is bought and what it cost are recorded in the account.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	/// <summary>
	/// Shop slots (the account's "JPPacketShopDataAck"), gacha boxes (the goods of the account's
	/// "JPPacketRandomBoxBuyAck", one per pull), and billing items paid in game currency
	/// (data/ds/BillingInfo): the price is spent, the goods are given (Ledger), and the answer lists
	/// them. Prices of actions come from BillingInfo by action type and index.
	/// </summary>
	public static class ShopAnswers
	{
		// EUserActionType of the first shop refresh and of the first box's single pull
		const int SHOP_REFRESH_ACTION = 16;
		const int RANDOMBOX_ACTION = 34;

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
				if (pBuy.m_OpenType != (byte)EOpenType.EOpenType_Free)
					Spend(pOwner, pLedger, RANDOMBOX_ACTION + 2 * pBuy.m_RandomBoxType + (bBundle ? 1 : 0), 0);
				JsonData pGoods = pAccount["JPPacketRandomBoxBuyAck"]["m_Data"];
				for (int i = 0; i < (bBundle ? 10 : 1); ++i)
					pLedger.Add((int)pGoods[i % pGoods.Count]["m_ItemTID"], (int)pGoods[i % pGoods.Count]["m_ItemCount"]);
				JPPacketRandomBoxBuyAck pBuyAck = new JPPacketRandomBoxBuyAck();
				pLedger.FillGiven(pBuyAck.m_Data, ref pBuyAck.m_DataCount);
				pAck = pBuyAck;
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

		/// <summary>Spends the price of action iAction at iIndex (BillingInfo).</summary>
		static void Spend(StandIn pOwner, Ledger pLedger, int iAction, int iIndex)
		{
			Dictionary<string, string> pRow = pOwner.FindRow("BillingInfo", "m_eActionType", iAction, "m_iActionIndex", iIndex);
			pLedger.Add(StandIn.Int(pRow, "m_PriceItemID"), -StandIn.Int(pRow, "m_PriceValue"));
		}
	}
}
