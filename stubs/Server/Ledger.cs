// Stand-in game server's record of a purchase: the price spent and the goods given, kept in the account.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	/// <summary>
	/// One purchase's changes to the account: counted items (currencies, materials) in
	/// DB_MATERIAL_DATA, equipment (a TID of data/ds/ItemEquipData) as new pieces in
	/// DB_EQUIPMENT_DATA, a whole hero (a TID of data/ds/CharacterData, HERO_COUNT of it) in
	/// DB_CHARACTER_DATA, points (energy, entries) in packet sections. Packets() are the pushes
	/// that tell the client; m_lstGiven fills the answer's item list.
	/// </summary>
	public class Ledger
	{
		const int ENERGY_TID = 2001;
		/// <summary>The count that makes a hero's TID the hero itself, not its soul stones.</summary>
		public const int HERO_COUNT = 999;

		StandIn m_pOwner;
		List<JsonData> m_lstMaterials = new List<JsonData>();
		List<JsonData> m_lstEquipments = new List<JsonData>();
		List<JsonData> m_lstHeroes = new List<JsonData>();
		List<string> m_lstPoints = new List<string>();
		public List<ITEM_BASE_DATA> m_lstGiven = new List<ITEM_BASE_DATA>();
		/// <summary>What was spent, "TIDxCount" each, for the log.</summary>
		public string m_strSpent = string.Empty;

		public Ledger(StandIn pOwner)
		{
			m_pOwner = pOwner;
		}

		/// <summary>Adds iCount of item iTID; a negative count spends it.</summary>
		public void Add(int iTID, int iCount)
		{
			if (iTID <= 0 || iCount == 0)
				return;
			JsonData pAccount = m_pOwner.m_Account;
			if (iCount > 0)
				m_lstGiven.Add(new ITEM_BASE_DATA { m_ItemTID = iTID, m_ItemCount = iCount });
			else
				m_strSpent += iTID + "x" + (-iCount) + " ";

			// stamina bought as an item is the player's energy
			if (iTID == ENERGY_TID)
				AddPoints("JPPacketEnergyDataAck", "m_Energy", iCount);

			// a hero comes at level 1 and the first rarity step (its start rarity's stars), once
			Dictionary<string, string> pHero = iCount >= HERO_COUNT ? m_pOwner.FindRow("CharacterData", "iID", iTID) : null;
			if (pHero != null)
			{
				JsonData pHeroes = pAccount["DB_CHARACTER_DATA"];
				for (int i = 0; i < pHeroes.Count; ++i)
					if ((int)pHeroes[i]["m_TID"] == iTID)
						return;
				JsonData pNew = JsonMapper.ToObject(string.Format("{{ \"m_TID\": {0}, \"m_State\": 1, \"m_Level\": 1, \"m_EXP\": 0, \"m_Grade\": 1, \"m_Rare\": 1, \"m_SkillLevel\": [1, 1] }}", iTID));
				pHeroes.Add(pNew);
				m_lstHeroes.Add(pNew);
				return;
			}

			Dictionary<string, string> pEquip = m_pOwner.FindRow("ItemEquipData", "iID", iTID);
			if (pEquip != null)
			{
				JsonData pList = pAccount["DB_EQUIPMENT_DATA"];
				int iUID = 0;
				for (int i = 0; i < pList.Count; ++i)
					iUID = System.Math.Max(iUID, (int)pList[i]["m_UID"]);
				for (int i = 0; i < iCount; ++i)
				{
					JsonData pNew = JsonMapper.ToObject(string.Format("{{ \"m_UID\": {0}, \"m_TID\": {1}, \"m_State\": 1, \"m_Level\": 1, \"m_Grade\": 1, \"m_Rare\": {2} }}", iUID + i + 1, iTID, pEquip["iRare"]));
					pList.Add(pNew);
					m_lstEquipments.Add(pNew);
				}
				return;
			}

			JsonData pMaterials = pAccount["DB_MATERIAL_DATA"];
			JsonData pItem = null;
			for (int i = 0; i < pMaterials.Count && pItem == null; ++i)
				if ((int)pMaterials[i]["m_TID"] == iTID)
					pItem = pMaterials[i];
			if (pItem == null)
			{
				pItem = JsonMapper.ToObject("{ \"m_TID\": " + iTID + ", \"m_Count\": 0 }");
				pMaterials.Add(pItem);
			}
			pItem["m_Count"] = (int)pItem["m_Count"] + iCount;
			if (!m_lstMaterials.Contains(pItem))
				m_lstMaterials.Add(pItem);
		}

		/// <summary>
		/// Adds iAdd to field strKey of packet strPacket's account section (made from the account's
		/// top-level value the first time); the packet is pushed after.
		/// </summary>
		public void AddPoints(string strPacket, string strKey, int iAdd)
		{
			JsonData pAccount = m_pOwner.m_Account;
			if (!pAccount.ContainsKey(strPacket))
				pAccount[strPacket] = JsonMapper.ToObject("{}");
			JsonData pSection = pAccount[strPacket];
			JsonData pOld = pSection.ContainsKey(strKey) ? pSection[strKey] : pAccount.ContainsKey(strKey) ? pAccount[strKey] : null;
			pSection[strKey] = (pOld != null ? (int)pOld : 0) + iAdd;
			if (!m_lstPoints.Contains(strPacket))
				m_lstPoints.Add(strPacket);
		}

		/// <summary>Sets point strKey of section strPacket to iValue, pushed as AddPoints does.</summary>
		public void SetPoints(string strPacket, string strKey, int iValue)
		{
			AddPoints(strPacket, strKey, 0);
			m_pOwner.m_Account[strPacket][strKey] = iValue;
		}

		/// <summary>Adds the items of BillingInfo row pRow (m_ContainItem[0..5]).</summary>
		public void AddContents(Dictionary<string, string> pRow)
		{
			for (int i = 0; i < 6; ++i)
				Add(StandIn.Int(pRow, "m_ContainItem[" + i + "].TID"), StandIn.Int(pRow, "m_ContainItem[" + i + "].Count"));
		}

		/// <summary>The pushes that tell the client what changed.</summary>
		public List<JPPacket> Packets()
		{
			List<JPPacket> lstPush = new List<JPPacket>();
			if (m_lstMaterials.Count > 0)
				lstPush.Add(Filled(new JPPacketMaterialDataAck(), m_lstMaterials));
			if (m_lstEquipments.Count > 0)
				lstPush.Add(Filled(new JPPacketEquipmentDataAck(), m_lstEquipments));
			if (m_lstHeroes.Count > 0)
				lstPush.Add(Filled(new JPPacketCharacterDataAck(), m_lstHeroes));
			foreach (string strPacket in m_lstPoints)
			{
				JPPacket pData = PacketTypes.Create(strPacket);
				PacketFiller.Fill(pData, m_pOwner.m_Account[strPacket], m_pOwner.m_Account);
				lstPush.Add(pData);
			}
			return lstPush;
		}

		public static JPPacket Filled(JPPacket pAck, List<JsonData> lstData)
		{
			JsonData pList = new JsonData();
			pList.SetJsonType(JsonType.Array);
			foreach (JsonData pData in lstData)
				pList.Add(pData);
			JsonData pSection = new JsonData();
			pSection["m_Data"] = pList;
			PacketFiller.Fill(pAck, pSection, null);
			return pAck;
		}

		/// <summary>The given items into an answer's m_Data and m_DataCount.</summary>
		public void FillGiven(ITEM_BASE_DATA[] pData, ref short sCount)
		{
			sCount = (short)System.Math.Min(m_lstGiven.Count, pData.Length);
			for (int i = 0; i < sCount; ++i)
				pData[i] = m_lstGiven[i];
		}
	}
}
