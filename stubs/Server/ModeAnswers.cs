// Stand-in game server's modes part: records parties (slot requests) in the account heroes, pushes a raid's state on entering it and a stage's score at its end.
using System.Collections.Generic;
using LitJson;

namespace Server
{
	/// <summary>
	/// A party request names the party's heroes by TID in slot order; each account hero in
	/// "DB_CHARACTER_DATA" gets its 1-based place in that party in m_PlaySlot[party kind] (0 when
	/// not in it), so the character data sent later shows the party as it was set.
	/// </summary>
	public static class ModeAnswers
	{
		/// <summary>
		/// Entering a raid (or refreshing its ranking) first brings that raid's state, as the client
		/// reads it: the raid of "JPPacketRaidListAck" with the requested TID and the ranking
		/// ("RAID_RANKING_DATA") in JPPacketRaidDetailAck, then the player's damage in
		/// JPPacketRaidPlayerDataAck. The end of a stage first brings the stage data, where the
		/// client takes a stage's score: the stage started (kept as "m_PlayStageTID") takes the end
		/// answer's m_Score in "JPPacketStageDataAck" when higher (its block, m_StartIndex, is TID / 100),
		/// whatever the outcome: JPPacketStageEndReq carries none, so a first try that is lost shows cleared.
		/// </summary>
		public static List<JPPacket> Before(JPPacket pReq, JsonData pAccount)
		{
			List<JPPacket> lstPush = new List<JPPacket>();
			if (pReq is JPPacketStageStartReq)
				pAccount["m_PlayStageTID"] = ((JPPacketStageStartReq)pReq).m_StageTID;
			else if (pReq is JPPacketStageEndReq && pAccount.ContainsKey("m_PlayStageTID"))
			{
				int iStage = (int)pAccount["m_PlayStageTID"];
				// a block other than the account's first is kept beside it ("JPPacketStageDataAck.3")
				string strBlock = iStage / 100 == (int)pAccount["JPPacketStageDataAck"]["m_StartIndex"] ? "JPPacketStageDataAck" : "JPPacketStageDataAck." + iStage / 100;
				if (!pAccount.ContainsKey(strBlock))
					pAccount[strBlock] = JsonMapper.ToObject("{ \"m_StartIndex\": " + iStage / 100 + ", \"m_Score\": [] }");
				JsonData pScores = pAccount[strBlock]["m_Score"];
				while (pScores.Count <= iStage % 100)
					pScores.Add(0);
				pScores[iStage % 100] = System.Math.Max((int)pScores[iStage % 100], (int)pAccount["JPPacketStageEndAck"]["m_Score"]);
				JPPacket pStages = PacketTypes.Create("JPPacketStageDataAck");
				PacketFiller.Fill(pStages, pAccount[strBlock], pAccount);
				lstPush.Add(pStages);
			}
			int iRaidTID = pReq is JPPacketRaidEnterReq ? ((JPPacketRaidEnterReq)pReq).m_RaidTID
				: pReq is JPPacketRaidRefreshReq ? ((JPPacketRaidRefreshReq)pReq).m_RaidTID : 0;
			if (iRaidTID <= 0 || !pAccount.ContainsKey("JPPacketRaidListAck"))
				return lstPush;
			JsonData pRaids = pAccount["JPPacketRaidListAck"]["m_Data"];
			for (int i = 0; i < pRaids.Count; ++i)
			{
				if ((int)pRaids[i]["m_RaidTID"] != iRaidTID)
					continue;
				JPPacketRaidDetailAck pDetail = (JPPacketRaidDetailAck)SocialAnswers.Filled("JPPacketRaidDetailAck", pAccount);
				object pRaid = new RAID_DATA();
				PacketFiller.Fill(pRaid, pRaids[i], null);
				pDetail.m_RaidData = (RAID_DATA)pRaid;
				lstPush.Add(pDetail);
				JPPacketRaidPlayerDataAck pPlayer = (JPPacketRaidPlayerDataAck)SocialAnswers.Filled("JPPacketRaidPlayerDataAck", pAccount);
				pPlayer.m_RaidTID = iRaidTID;
				lstPush.Add(pPlayer);
			}
			return lstPush;
		}

		public static void Record(JPPacket pReq, JsonData pAccount, string strServer)
		{
			// the party kind (EPlaySlotType; -1: the request's m_PlaySlotType) and the field of TIDs
			int iType = -1;
			string strField = "m_Slot";
			switch (pReq.GetType().Name)
			{
				case "JPPacketStageSlotReq": iType = 1; strField = "m_StageSlot"; break;
				case "JPPacketArenaSetDefenseSlotReq": iType = 2; strField = "m_DefenseSlot"; break;
				case "JPPacketConquestSlotReq": iType = 3; break;
				case "JPPacketConquestRaidSlotReq": iType = 4; break;
				case "JPPacketWorldArenaSlotReq": iType = 16; strField = "m_CharacterTID"; break;
				case "JPPacketRaidSlotReq": strField = "m_RaidSlot"; break;
				case "JPPacketDungeonSlotReq": break;
				case "JPPacketDailyDungeonSlotReq": break;
				case "JPPacketSetGuildWarSlotReq": iType = ((JPPacketSetGuildWarSlotReq)pReq).m_SlotType; break;
				case "JPPacketGuildMazeCharacterSlotReq": iType = 29; strField = "m_MazeCharSlot"; break;
				case "JPPacketSetGuildMazeHelperSlotReq": iType = 30; strField = "m_MazeHelperSlot"; break;
				default: return;
			}
			if (iType < 0)
				iType = (int)pReq.GetType().GetField("m_PlaySlotType").GetValue(pReq);
			int[] pSlot = (int[])pReq.GetType().GetField(strField).GetValue(pReq);

			JsonData pHeroes = pAccount["DB_CHARACTER_DATA"];
			for (int i = 0; i < pHeroes.Count; ++i)
			{
				int iPlace = System.Array.IndexOf(pSlot, (int)pHeroes[i]["m_TID"]) + 1;
				if (!pHeroes[i].ContainsKey("m_PlaySlot"))
					pHeroes[i]["m_PlaySlot"] = new JsonData();
				JsonData pPlaySlot = pHeroes[i]["m_PlaySlot"];
				pPlaySlot.SetJsonType(JsonType.Array);
				while (pPlaySlot.Count <= iType)
					pPlaySlot.Add(0);
				pPlaySlot[iType] = iPlace;
			}
			StandIn.Log(strServer + " party " + iType + ": " + string.Join(" ", pSlot));
		}
	}
}
