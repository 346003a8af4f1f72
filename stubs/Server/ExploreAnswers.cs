// Stand-in game server's explore part: a search finds what the account names, and voyages sent or ended are recorded in the ships.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	/// <summary>
	/// A search (JPPacketExploreSearchReq) is answered after the find the account names in
	/// "m_ExploreSearchFind" (JPPacketExploreSearchGoldAck, ...PirateAck or ...EnemyAck, filled from
	/// its section), as the client reads the find before the search answer. The ships are the
	/// "m_ExploreShipDesc" list of "JPPacketExploreStatusAck": a voyage sent makes its ship sail
	/// (state 2) in the area, for the hours of its hour type (1, 3 or 10, as ExploreUIShopSlot
	/// counts them); a voyage ended makes it free again (state 1). The battle records are one page:
	/// a later page is answered empty.
	/// </summary>
	public static class ExploreAnswers
	{
		/// <summary>
		/// The packets that go out before the answer go into lstPush; an answer built here is
		/// returned (null: the generic answer).
		/// </summary>
		public static JPPacket Answer(JPPacket pReq, JsonData pAccount, List<JPPacket> lstPush, string strServer)
		{
			if (pReq is JPPacketExploreBattleRecordReq && ((JPPacketExploreBattleRecordReq)pReq).m_Page > 1)
			{
				JPPacketExploreBattleRecordAck pAck = new JPPacketExploreBattleRecordAck();
				pAck.m_Page = ((JPPacketExploreBattleRecordReq)pReq).m_Page;
				return pAck;
			}
			if (pReq is JPPacketExploreSearchReq && pAccount.ContainsKey("m_ExploreSearchFind"))
			{
				JPPacket pFind = PacketTypes.Create((string)pAccount["m_ExploreSearchFind"]);
				string strName = pFind.GetType().Name;
				PacketFiller.Fill(pFind, pAccount.ContainsKey(strName) ? pAccount[strName] : null, pAccount);
				lstPush.Add(pFind);
			}
			else if (pReq is JPPacketExploreStartVoyageReq)
			{
				JPPacketExploreStartVoyageReq pStart = (JPPacketExploreStartVoyageReq)pReq;
				JsonData pShip = FindShip(pAccount, pStart.m_ShipUID);
				if (pShip != null)
				{
					int[] pHours = { 0, 1, 3, 10 };
					pShip["m_ShipState"] = 2;
					pShip["m_AreaType"] = (int)pStart.m_AreaType;
					pShip["m_HourType"] = (int)pStart.m_HourType;
					pShip["m_VoyageFinishTime"] = pStart.m_HourType > 0 && pStart.m_HourType < pHours.Length ? pHours[pStart.m_HourType] * 3600 : 0;
					pShip["m_FriendAccountUID"] = pStart.m_FriendAccountUID;
					StandIn.Log(strServer + " voyage " + pStart.m_ShipUID + " area " + pStart.m_AreaType + " hours type " + pStart.m_HourType);
				}
			}
			else if (pReq is JPPacketExploreEndVoyageReq)
			{
				JsonData pShip = FindShip(pAccount, ((JPPacketExploreEndVoyageReq)pReq).m_ShipUID);
				if (pShip != null)
				{
					pShip["m_ShipState"] = 1;
					StandIn.Log(strServer + " voyage end " + ((JPPacketExploreEndVoyageReq)pReq).m_ShipUID);
				}
			}
			return null;
		}

		static JsonData FindShip(JsonData pAccount, int iShipUID)
		{
			if (!pAccount.ContainsKey("JPPacketExploreStatusAck"))
				return null;
			JsonData pShips = pAccount["JPPacketExploreStatusAck"]["m_ExploreShipDesc"];
			for (int i = 0; i < pShips.Count; ++i)
			{
				if ((int)pShips[i]["m_ShipUID"] == iShipUID)
					return pShips[i];
			}
			return null;
		}
	}
}
