// Stand-in game server's answers to hero and item requests: what the client asks is recorded in the account's heroes and items.
using System.Collections.Generic;
using GameDefine;
using LitJson;

namespace Server
{
	/// <summary>
	/// Hero requests (level with EXP potions, summon or evolve with soul stones, upgrade sources
	/// made and applied, grade, skill for a skill point, leader, rating) and item requests (equip,
	/// unequip, sell, break, level a piece with forge stones, engrave or empty a magic slot, forge
	/// a piece, fuse summon stones, make a hero scroll)
	/// change the account's "DB_CHARACTER_DATA", "DB_EQUIPMENT_DATA" and materials (Ledger); the
	/// changed heroes and pieces are pushed before the answer, as the client's answers carry
	/// nothing of them. A piece that leaves the bag stays listed with m_State 0, which tells the
	/// client to drop it. Values the client doesn't send come from data/ds (each case names its
	/// table) or, for what a break gives, an engraving and a forge's result, from the account's
	/// "JPPacketEquipmentDismantleAck", "JPPacketEquipmentMagicalAck" and "JPPacketForgeUpgradeAck".
	/// </summary>
	public static class ItemAnswers
	{
		const string EMPTY_OPTION = "{ \"m_Type\": 0, \"m_Base\": 0, \"m_Expand\": 0 }";

		/// <summary>The answer to pReq, or null for the generic answer; pushes go to lstPush first.</summary>
		public static JPPacket Answer(JPPacket pReq, StandIn pOwner, List<JPPacket> lstPush)
		{
			JsonData pAccount = pOwner.m_Account;
			Ledger pLedger = new Ledger(pOwner);
			List<JsonData> lstHeroes = new List<JsonData>();
			List<JsonData> lstPieces = new List<JsonData>();
			JPPacket pAck = null;

			if (pReq is JPPacketCharacterLevelReq)
			{
				JPPacketCharacterLevelReq pLevel = (JPPacketCharacterLevelReq)pReq;
				JsonData pHero = Hero(pAccount, pLevel.m_CharacterTID);
				int iTID = pLevel.m_Item.m_ItemTID;
				pLedger.Add(iTID, -pLevel.m_Item.m_ItemCount);
				// "item/num[1]" is the second of the three item/num pairs' six columns: iNums[0]
				int iExp = (int)pHero["m_EXP"] + pLevel.m_Item.m_ItemCount * StandIn.Int(pOwner.FindRow("ItemEtcData", "iID", iTID), "item/num[1]");
				pHero["m_EXP"] = iExp;
				foreach (Dictionary<string, string> pRow in pOwner.ReadTable("CharacterExpData"))
				{
					if (StandIn.Int(pRow, "iBeginExp") < iExp && StandIn.Int(pRow, "iReqRare") <= (int)pHero["m_Rare"])
						pHero["m_Level"] = System.Math.Max((int)pHero["m_Level"], StandIn.Int(pRow, "iLevel"));
				}
				lstHeroes.Add(pHero);
			}
			else if (pReq is JPPacketCharacterRareReq)
			{
				JPPacketCharacterRareReq pRare = (JPPacketCharacterRareReq)pReq;
				JsonData pHero = Hero(pAccount, pRare.m_CharacterTID);
				if (pHero == null)
				{
					// a summon: the hero comes at the first rarity step (its start rarity's stars) for the stones of its tier
					Dictionary<string, string> pData = pOwner.FindRow("CharacterData", "iID", pRare.m_CharacterTID);
					pLedger.Add(pRare.m_CharacterTID, -StandIn.Int(pOwner.FindRow("UpRareCharacterRequirement", "iTear", StandIn.Int(pData, "iTear")), "m_ReqCount[0]"));
					pHero = JsonMapper.ToObject(string.Format("{{ \"m_TID\": {0}, \"m_State\": 1, \"m_Level\": 1, \"m_EXP\": 0, \"m_Grade\": 1, \"m_Rare\": 1, \"m_SkillLevel\": [1, 1] }}", pRare.m_CharacterTID));
					pAccount["DB_CHARACTER_DATA"].Add(pHero);
				}
				else
				{
					pLedger.Add(pRare.m_EvolutionStone.m_ItemTID, -pRare.m_EvolutionStone.m_ItemCount);
					pHero["m_Rare"] = (int)pHero["m_Rare"] + 1;
				}
				lstHeroes.Add(pHero);
			}
			else if (pReq is JPPacketCharacterRequirementReq)
			{
				// slot m_Index's upgrade source of the hero's class and grade (UpgradeCharacterRequirement) is spent and applied
				JPPacketCharacterRequirementReq pRequire = (JPPacketCharacterRequirementReq)pReq;
				JsonData pHero = Hero(pAccount, pRequire.m_CharacterTID);
				Dictionary<string, string> pRow = pOwner.FindRow("UpgradeCharacterRequirement", "iSubJobType", StandIn.Int(pOwner.FindRow("CharacterData", "iID", pRequire.m_CharacterTID), "iSubJobType"), "iGrade", (int)pHero["m_Grade"]);
				pLedger.Add(StandIn.Int(pRow, "item/level[" + pRequire.m_Index * 2 + "]"), -1);
				Slots(pHero, "m_Requirement", pRequire.m_Index)[pRequire.m_Index] = 1;
				lstHeroes.Add(pHero);
			}
			else if (pReq is JPPacketCharacterGradeReq)
			{
				JsonData pHero = Hero(pAccount, ((JPPacketCharacterGradeReq)pReq).m_CharacterTID);
				pHero["m_Grade"] = (int)pHero["m_Grade"] + 1;
				pHero["m_Requirement"] = JsonMapper.ToObject("[0, 0, 0, 0, 0, 0]");
				lstHeroes.Add(pHero);
			}
			else if (pReq is JPPacketCharacterSkillLevelReq)
			{
				JPPacketCharacterSkillLevelReq pSkill = (JPPacketCharacterSkillLevelReq)pReq;
				JsonData pHero = Hero(pAccount, pSkill.m_CharacterTID);
				JsonData pLevels = Slots(pHero, "m_SkillLevel", pSkill.m_Index);
				pLevels[pSkill.m_Index] = (int)pLevels[pSkill.m_Index] + 1;
				pLedger.AddPoints("JPPacketSkillPointDataAck", "m_SkillPoint", -1);
				lstHeroes.Add(pHero);
			}
			else if (pReq is JPPacketMakingRequirementReq)
			{
				// an upgrade source made from its materials (ItemUpgradeRequirementData item/count pairs)
				int iTID = ((JPPacketMakingRequirementReq)pReq).m_MaterialTID;
				Dictionary<string, string> pRow = pOwner.FindRow("ItemUpgradeRequirementData", "iID", iTID);
				for (int i = 0; i < 6; ++i)
					pLedger.Add(StandIn.Int(pRow, "item/count[" + i * 2 + "]"), -StandIn.Int(pRow, "item/count[" + (i * 2 + 1) + "]"));
				pLedger.Add(iTID, 1);
			}
			else if (pReq is JPPacketCharacterLeaderReq)
			{
				// the leader holds place 1 of play slot 0 (EPlaySlotType_Leader)
				JsonData pHeroes = pAccount["DB_CHARACTER_DATA"];
				for (int i = 0; i < pHeroes.Count; ++i)
				{
					JsonData pSlots = Slots(pHeroes[i], "m_PlaySlot", 0);
					pSlots[0] = (int)pHeroes[i]["m_TID"] == ((JPPacketCharacterLeaderReq)pReq).m_CharacterTID ? 1 : 0;
					lstHeroes.Add(pHeroes[i]);
				}
			}
			else if (pReq is JPPacketCharacterEquipmentReq)
			{
				// m_Index is the 1-based slot (the piece's iItemType); a worn piece goes back to the bag
				JPPacketCharacterEquipmentReq pEquip = (JPPacketCharacterEquipmentReq)pReq;
				JsonData pHero = Hero(pAccount, pEquip.m_CharacterTID);
				JsonData pPiece = Piece(pAccount, pEquip.m_EquipmentUID);
				TakeOff(pAccount, pHero, pEquip.m_Index - 1, lstPieces);
				Slots(pHero, "m_Equipment", pEquip.m_Index - 1)[pEquip.m_Index - 1] = JsonMapper.ToObject(pPiece.ToJson());
				pPiece["m_State"] = 0;
				lstPieces.Add(pPiece);
				lstHeroes.Add(pHero);
			}
			else if (pReq is JPPacketUnequipItemReq)
			{
				// taking a piece off costs the price of its action (EUserActionType_UnEquipment, BillingInfo)
				JPPacketUnequipItemReq pUnequip = (JPPacketUnequipItemReq)pReq;
				JsonData pHero = Hero(pAccount, pUnequip.m_CharacterTID);
				ShopAnswers.Spend(pOwner, pLedger, (int)EUserActionType.EUserActionType_UnEquipment, 0);
				TakeOff(pAccount, pHero, pUnequip.m_Index - 1, lstPieces);
				lstHeroes.Add(pHero);
			}
			else if (pReq is JPPacketEquipmentSellReq)
			{
				foreach (int iUID in ((JPPacketEquipmentSellReq)pReq).m_UID)
				{
					JsonData pPiece = iUID > 0 ? Piece(pAccount, iUID) : null;
					if (pPiece == null)
						continue;
					pLedger.Add(2004, StandIn.Int(pOwner.FindRow("ItemEquipData", "iID", (int)pPiece["m_TID"]), "iMoney"));
					pPiece["m_State"] = 0;
					lstPieces.Add(pPiece);
				}
			}
			else if (pReq is JPPacketEquipmentDismantleReq)
			{
				// a piece costs the gold of its rarity and level (EquipmentDismantleInfo) and gives
				// the goods of the account's "JPPacketEquipmentDismantleAck"
				JsonData pGoods = pAccount["JPPacketEquipmentDismantleAck"]["m_Data"];
				foreach (int iUID in ((JPPacketEquipmentDismantleReq)pReq).m_UID)
				{
					JsonData pPiece = iUID > 0 ? Piece(pAccount, iUID) : null;
					if (pPiece == null)
						continue;
					Dictionary<string, string> pData = pOwner.FindRow("ItemEquipData", "iID", (int)pPiece["m_TID"]);
					Dictionary<string, string> pPrice = null;
					foreach (Dictionary<string, string> pRow in pOwner.ReadTable("EquipmentDismantleInfo"))
					{
						if (StandIn.Int(pRow, "iRare") == StandIn.Int(pData, "iRare") && StandIn.Int(pRow, "iReqLevel") <= StandIn.Int(pData, "iReqLevel")
							&& (pPrice == null || StandIn.Int(pRow, "iReqLevel") > StandIn.Int(pPrice, "iReqLevel")))
							pPrice = pRow;
					}
					pLedger.Add(2004, -StandIn.Int(pPrice, "m_GamePoint"));
					for (int i = 0; i < pGoods.Count; ++i)
						pLedger.Add((int)pGoods[i]["m_ItemTID"], (int)pGoods[i]["m_ItemCount"]);
					pPiece["m_State"] = 0;
					lstPieces.Add(pPiece);
				}
				JPPacketEquipmentDismantleAck pBreakAck = new JPPacketEquipmentDismantleAck();
				pLedger.FillGiven(pBreakAck.m_Data, ref pBreakAck.m_DataCount);
				pAck = pBreakAck;
			}
			else if (pReq is JPPacketEquipmentLevelReq)
			{
				// the stones' EXP (ItemUpgradeRequirementData iEXP) fills the piece's level EXP
				// (EquipmentLevelData iEXPMax) level by level, up to its iUpgradeMaxLevel
				JPPacketEquipmentLevelReq pLevel = (JPPacketEquipmentLevelReq)pReq;
				JsonData pHero;
				JsonData pPiece = Target(pAccount, pLevel.m_CharacterTID, pLevel.m_Target, out pHero);
				int iExp = pPiece.ContainsKey("m_EXP") ? (int)pPiece["m_EXP"] : 0;
				foreach (ITEM_BASE_DATA pItem in pLevel.m_Data)
				{
					pLedger.Add(pItem.m_ItemTID, -pItem.m_ItemCount);
					iExp += pItem.m_ItemCount * StandIn.Int(pOwner.FindRow("ItemUpgradeRequirementData", "iID", pItem.m_ItemTID), "iEXP");
				}
				int iLevel = (int)pPiece["m_Level"];
				int iMax = StandIn.Int(pOwner.FindRow("ItemEquipData", "iID", (int)pPiece["m_TID"]), "iUpgradeMaxLevel");
				int iNeed = StandIn.Int(pOwner.FindRow("EquipmentLevelData", "iLevel", iLevel), "iEXPMax");
				while (iLevel < iMax && iNeed > 0 && iExp >= iNeed)
				{
					iExp -= iNeed;
					iNeed = StandIn.Int(pOwner.FindRow("EquipmentLevelData", "iLevel", ++iLevel), "iEXPMax");
				}
				pPiece["m_Level"] = iLevel;
				pPiece["m_EXP"] = iExp;
				Changed(pHero, pPiece, lstHeroes, lstPieces);
			}
			else if (pReq is JPPacketSynthesisReq)
			{
				// the stones sent become the target stones asked for, at the recipe's gold each (SynthesisStone iPayGold)
				JPPacketSynthesisReq pSynthesis = (JPPacketSynthesisReq)pReq;
				foreach (ITEM_BASE_DATA pItem in pSynthesis.m_Material)
					pLedger.Add(pItem.m_ItemTID, -pItem.m_ItemCount);
				pLedger.Add(2004, -pSynthesis.m_Target.m_ItemCount * StandIn.Int(pOwner.FindRow("SynthesisStone", "iIndex", pSynthesis.m_DsIndex), "iPayGold"));
				pLedger.Add(pSynthesis.m_Target.m_ItemTID, pSynthesis.m_Target.m_ItemCount);
				JPPacketSynthesisAck pSynthesisAck = new JPPacketSynthesisAck();
				pSynthesisAck.m_Result = pSynthesis.m_Target;
				pAck = pSynthesisAck;
			}
			else if (pReq is JPPacketEquipmentMagicalReq)
			{
				// the engraving of the account's "JPPacketEquipmentMagicalAck" goes into the piece's first
				// empty magic slot, for the gold and materials of its step (EquipmentMagicalInfo)
				JPPacketEquipmentMagicalReq pMagical = (JPPacketEquipmentMagicalReq)pReq;
				JsonData pHero;
				JsonData pPiece = Target(pAccount, pMagical.m_CharacterTID, pMagical.m_Target, out pHero);
				Dictionary<string, string> pStep = pOwner.FindRow("EquipmentMagicalInfo", "iIndex", pMagical.m_MagicalType, "iEquipmentType", StandIn.Int(pOwner.FindRow("ItemEquipData", "iID", (int)pPiece["m_TID"]), "EquipmentType"));
				pLedger.Add(2004, -StandIn.Int(pStep, "m_GamePoint"));
				for (int i = 0; i < 3; ++i)
					pLedger.Add(StandIn.Int(pStep, "material/count[" + i * 2 + "]"), -StandIn.Int(pStep, "material/count[" + (i * 2 + 1) + "]"));
				JPPacketEquipmentMagicalAck pMagicalAck = new JPPacketEquipmentMagicalAck();
				PacketFiller.Fill(pMagicalAck, pAccount["JPPacketEquipmentMagicalAck"], null);
				JsonData pSlots = Slots(pPiece, "m_ExpandOption", 2);
				while (pMagicalAck.m_OptionIndex < 2 && (int)pSlots[pMagicalAck.m_OptionIndex]["m_Type"] != 0)
					++pMagicalAck.m_OptionIndex;
				pSlots[pMagicalAck.m_OptionIndex] = JsonMapper.ToObject(string.Format("{{ \"m_Type\": {0}, \"m_Base\": {1}, \"m_Expand\": {2} }}", pMagicalAck.m_OptionType, pMagicalAck.m_OptionBase, pMagicalAck.m_OptionExpand));
				// 1-based, as a cancel names the slot
				++pMagicalAck.m_OptionIndex;
				Changed(pHero, pPiece, lstHeroes, lstPieces);
				pAck = pMagicalAck;
			}
			else if (pReq is JPPacketEquipmentCancelReq)
			{
				// emptying a magic slot (1-based) costs the price of its action (EUserActionType_EquipmentCancel, BillingInfo)
				JPPacketEquipmentCancelReq pCancel = (JPPacketEquipmentCancelReq)pReq;
				JsonData pHero;
				JsonData pPiece = Target(pAccount, pCancel.m_CharacterTID, pCancel.m_Target, out pHero);
				ShopAnswers.Spend(pOwner, pLedger, (int)EUserActionType.EUserActionType_EquipmentCancel, 0);
				Slots(pPiece, "m_ExpandOption", 2)[pCancel.m_OptionIndex - 1] = JsonMapper.ToObject(EMPTY_OPTION);
				Changed(pHero, pPiece, lstHeroes, lstPieces);
			}
			else if (pReq is JPPacketForgeUpgradeReq)
			{
				// the piece becomes the account's "JPPacketForgeUpgradeAck" m_Equipment in its own place,
				// for the stone and gold of the route picked (ForgeBase, m_ReqIndex 0 or 1) and the
				// materials that filled the gauge; a worn piece's result travels in the answer
				JPPacketForgeUpgradeReq pForge = (JPPacketForgeUpgradeReq)pReq;
				JsonData pHero;
				JsonData pPiece = Target(pAccount, pForge.m_CharacterTID, pForge.m_Target, out pHero);
				Dictionary<string, string> pRoute = pOwner.FindRow("ForgeBase", "iID", (int)pPiece["m_TID"]);
				string strRoute = (pForge.m_ReqIndex + 1).ToString();
				pLedger.Add(StandIn.Int(pRoute, "iRequiredMaterial" + strRoute), -StandIn.Int(pRoute, "iRequiredMaterialCount" + strRoute));
				pLedger.Add(2004, -StandIn.Int(pRoute, "iPayGoldAmount" + strRoute));
				foreach (ITEM_BASE_DATA pItem in pForge.m_Data)
					pLedger.Add(pItem.m_ItemTID, -pItem.m_ItemCount);
				JsonData pResult = JsonMapper.ToObject(pAccount["JPPacketForgeUpgradeAck"]["m_Equipment"].ToJson());
				foreach (string strKey in pResult.Keys)
					pPiece[strKey] = pResult[strKey];
				JsonData pSection = new JsonData();
				pSection["m_Equipment"] = pPiece;
				JPPacketForgeUpgradeAck pForgeAck = new JPPacketForgeUpgradeAck();
				PacketFiller.Fill(pForgeAck, pSection, null);
				pForgeAck.m_ItemUID = pHero == null ? (int)pPiece["m_UID"] : 0;
				Changed(pHero, pPiece, lstHeroes, lstPieces);
				pAck = pForgeAck;
			}
			else if (pReq is JPPacketMakingHeroesScrollReq)
			{
				// one scroll's item (HeroScroll iMakeItem) for each iReqCount stones sent
				JPPacketMakingHeroesScrollReq pScroll = (JPPacketMakingHeroesScrollReq)pReq;
				int iStones = 0;
				foreach (ITEM_BASE_DATA pItem in pScroll.m_Data)
				{
					pLedger.Add(pItem.m_ItemTID, -pItem.m_ItemCount);
					iStones += pItem.m_ItemCount;
				}
				JPPacketMakingHeroesScrollAck pScrollAck = new JPPacketMakingHeroesScrollAck();
				pScrollAck.m_Data.m_ItemTID = pScroll.m_MaterialTID;
				pScrollAck.m_Data.m_ItemCount = iStones / System.Math.Max(1, StandIn.Int(pOwner.FindRow("HeroScroll", "iMakeItem", pScroll.m_MaterialTID, "eSort", 0), "iReqCount"));
				pLedger.Add(pScroll.m_MaterialTID, pScrollAck.m_Data.m_ItemCount);
				pAck = pScrollAck;
			}
			else if (pReq is JPPacketSetCharacterRatingReq)
			{
				JPPacketSetCharacterRatingReq pRating = (JPPacketSetCharacterRatingReq)pReq;
				Ratings(pAccount)[pRating.m_CharTID.ToString()] = (int)pRating.m_Rating;
				JPPacketSetCharacterRatingAck pRatingAck = new JPPacketSetCharacterRatingAck();
				pRatingAck.m_Rating = pRating.m_Rating;
				pAck = pRatingAck;
			}
			else if (pReq is JPPacketGetCharacterRatingReq)
			{
				JsonData pRatings = Ratings(pAccount);
				string strTID = ((JPPacketGetCharacterRatingReq)pReq).m_CharTID.ToString();
				JPPacketGetCharacterRatingAck pRatingAck = new JPPacketGetCharacterRatingAck();
				pRatingAck.m_Rating = pRatings.ContainsKey(strTID) ? (int)pRatings[strTID] : 0;
				pAck = pRatingAck;
			}
			else
				return null;

			StandIn.Log("game " + pReq.GetType().Name + ": heroes " + lstHeroes.Count + ", pieces " + lstPieces.Count + ", given " + pLedger.m_lstGiven.Count + ", spent " + pLedger.m_strSpent);
			lstPush.AddRange(pLedger.Packets());
			if (lstPieces.Count > 0)
				lstPush.Add(Ledger.Filled(new JPPacketEquipmentDataAck(), lstPieces));
			if (lstHeroes.Count > 0)
				lstPush.Add(Ledger.Filled(new JPPacketCharacterDataAck(), lstHeroes));
			return pAck;
		}

		static JsonData Hero(JsonData pAccount, int iTID)
		{
			JsonData pHeroes = pAccount["DB_CHARACTER_DATA"];
			for (int i = 0; i < pHeroes.Count; ++i)
				if ((int)pHeroes[i]["m_TID"] == iTID)
					return pHeroes[i];
			return null;
		}

		static JsonData Piece(JsonData pAccount, int iUID)
		{
			JsonData pBag = pAccount["DB_EQUIPMENT_DATA"];
			for (int i = 0; i < pBag.Count; ++i)
				if ((int)pBag[i]["m_UID"] == iUID)
					return pBag[i];
			return null;
		}

		/// <summary>The hero's (or piece's) list strKey, made long enough to hold index iIndex (0s, or empty pieces or options).</summary>
		static JsonData Slots(JsonData pHero, string strKey, int iIndex)
		{
			if (!pHero.ContainsKey(strKey))
				pHero[strKey] = JsonMapper.ToObject("[]");
			JsonData pList = pHero[strKey];
			while (pList.Count <= iIndex)
				pList.Add(strKey == "m_Equipment" ? JsonMapper.ToObject("{ \"m_UID\": 0, \"m_TID\": 0 }") : strKey == "m_ExpandOption" ? JsonMapper.ToObject(EMPTY_OPTION) : new JsonData(0));
			return pList;
		}

		/// <summary>The piece a request names: worn by hero iCharacterTID in 1-based slot iTarget, or in the bag by UID iTarget.</summary>
		static JsonData Target(JsonData pAccount, int iCharacterTID, int iTarget, out JsonData pHero)
		{
			pHero = iCharacterTID != 0 ? Hero(pAccount, iCharacterTID) : null;
			return pHero != null ? pHero["m_Equipment"][iTarget - 1] : Piece(pAccount, iTarget);
		}

		/// <summary>A changed piece is pushed with its hero when worn, else by itself.</summary>
		static void Changed(JsonData pHero, JsonData pPiece, List<JsonData> lstHeroes, List<JsonData> lstPieces)
		{
			if (pHero != null)
				lstHeroes.Add(pHero);
			else
				lstPieces.Add(pPiece);
		}

		/// <summary>The piece worn in slot iSlot, if any, goes back to the bag.</summary>
		static void TakeOff(JsonData pAccount, JsonData pHero, int iSlot, List<JsonData> lstPieces)
		{
			JsonData pWorn = Slots(pHero, "m_Equipment", iSlot)[iSlot];
			if (!pWorn.ContainsKey("m_TID") || (int)pWorn["m_TID"] == 0)
				return;
			JsonData pBag = pAccount["DB_EQUIPMENT_DATA"];
			JsonData pPiece = JsonMapper.ToObject(pWorn.ToJson());
			pPiece["m_State"] = 1;
			int i = 0;
			while (i < pBag.Count && (int)pBag[i]["m_UID"] != (int)pWorn["m_UID"])
				++i;
			if (i < pBag.Count)
				pBag[i] = pPiece;
			else
				pBag.Add(pPiece);
			pHero["m_Equipment"][iSlot] = JsonMapper.ToObject("{ \"m_UID\": 0, \"m_TID\": 0 }");
			lstPieces.Add(pPiece);
		}

		static JsonData Ratings(JsonData pAccount)
		{
			if (!pAccount.ContainsKey("m_CharacterRating"))
				pAccount["m_CharacterRating"] = JsonMapper.ToObject("{}");
			return pAccount["m_CharacterRating"];
		}
	}
}
