// Stand-in game server's guild part: records the guild changes the client sends and pushes the guild lists before an answer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GameDefine;
using LitJson;

namespace Server
{
	/// <summary>
	/// The guilds are the account's "GUILD_SUMMARY" list and their members its "GUILD_MEMBER_SUMMARY"
	/// list (m_GuildUID ties a member to a guild); the player's guild is the one that lists the
	/// account's nickname. A list request is answered as the client reads it: the guild summaries
	/// (JPPacketGuildSummaryAck) or members (JPPacketGuildMemberAck) first, then the answer.
	/// </summary>
	public static class GuildAnswers
	{
		const int MEMBER = 1;
		const int MASTER = 3;
		const int SUBMASTER = 4;

		public static List<JPPacket> Before(JPPacket pReq, JsonData pAccount, StandIn pOwner)
		{
			List<JPPacket> lstPush = new List<JPPacket>();
			if (!pAccount.ContainsKey("GUILD_SUMMARY"))
				return lstPush;
			JsonData pGuilds = pAccount["GUILD_SUMMARY"];
			JsonData pMembers = pAccount["GUILD_MEMBER_SUMMARY"];
			string strNick = (string)pAccount["m_NickName"];
			JsonData pMe = Find(pMembers, "m_NickName", strNick);
			JsonData pMine = pMe == null ? null : Find(pGuilds, "m_GuildUID", (int)pMe["m_GuildUID"]);

			if (pReq is JPPacketGetMyGuildReq)
			{
				lstPush.Add(Summary(pMine == null ? new JsonData[0] : new JsonData[] { pMine }));
				Section(pAccount, "JPPacketGetMyGuildAck")["m_GuildUID"] = pMine == null ? 0 : (int)pMine["m_GuildUID"];
			}
			else if (pReq is JPPacketGuildMemberAllReq)
			{
				lstPush.Add(Members(pMembers, Find(pGuilds, "m_GuildName", ((JPPacketGuildMemberAllReq)pReq).m_GuildName)));
			}
			else if (pReq is JPPacketSearchGuildReq)
			{
				JsonData pGuild = Find(pGuilds, "m_GuildName", ((JPPacketSearchGuildReq)pReq).m_GuildName);
				lstPush.Add(Summary(pGuild == null ? new JsonData[0] : new JsonData[] { pGuild }));
				lstPush.Add(Members(pMembers, pGuild));
			}
			else if (pReq is JPPacketRecommendGuildReq || pReq is JPPacketGuildRankingReq)
			{
				// the recommended guilds leave out the player's own
				List<JsonData> lstGuild = new List<JsonData>();
				for (int i = 0; i < pGuilds.Count; ++i)
					if (pGuilds[i] != pMine || pReq is JPPacketGuildRankingReq)
						lstGuild.Add(pGuilds[i]);
				lstPush.Add(Summary(lstGuild.ToArray()));
			}
			else if (pReq is JPPacketGuildInvitationListReq || pReq is JPPacketGuildSelfInvitationListReq)
			{
				// invitations to the player, or the player's own requests to join
				JsonData pNames = Section(pAccount, "m_GuildRequest")[pReq is JPPacketGuildInvitationListReq ? "m_lstInvite" : "m_lstJoin"];
				List<JsonData> lstGuild = new List<JsonData>();
				for (int i = 0; i < pNames.Count; ++i)
					if (Find(pGuilds, "m_GuildName", (string)pNames[i]) != null)
						lstGuild.Add(Find(pGuilds, "m_GuildName", (string)pNames[i]));
				lstPush.Add(Summary(lstGuild.ToArray()));
			}
			else if (pReq is JPPacketCreateGuildReq)
			{
				JPPacketCreateGuildReq pCreate = (JPPacketCreateGuildReq)pReq;
				int iUID = 0;
				for (int i = 0; i < pGuilds.Count; ++i)
					iUID = Math.Max(iUID, (int)pGuilds[i]["m_GuildUID"]);
				JsonData pGuild = new JsonData();
				pGuild["m_GuildUID"] = iUID + 1;
				pGuild["m_GuildName"] = pCreate.m_GuildName;
				pGuild["m_GuildMark"] = (int)pCreate.m_GuildMark;
				pGuild["m_GuildLevel"] = 1;
				pGuild["m_CurrentMemberCount"] = 1;
				pGuild["m_MaxMemberCount"] = 30;
				pGuild["m_MasterNickName"] = strNick;
				pGuild["m_MasterLevel"] = (int)pAccount["m_UserLevel"];
				pGuilds.Add(pGuild);
				Join(pAccount, pGuild, MASTER);
			}
			else if (pReq is JPPacketJoinGuildReq)
			{
				// a free guild takes the player in, or one that invited the player; the others keep the request
				JPPacketJoinGuildReq pJoin = (JPPacketJoinGuildReq)pReq;
				JsonData pGuild = Find(pGuilds, "m_GuildName", pJoin.m_GuildName);
				JsonData pRequest = Section(pAccount, "m_GuildRequest");
				bool bInvited = Remove(pRequest["m_lstInvite"], pJoin.m_GuildName);
				int iJoinType = pGuild == null ? 0 : (int)pGuild["m_GuildJoinType"];
				if (pGuild != null && pJoin.m_Join == 0 && pMine == null)
				{
					if (bInvited || iJoinType == (int)EGuildJoinType.EGuildJoinType_Free || iJoinType == (int)EGuildJoinType.EGuildJoinType_PrivateFree)
						Join(pAccount, pGuild, MEMBER);
					else
					{
						Remove(pRequest["m_lstJoin"], pJoin.m_GuildName);
						pRequest["m_lstJoin"].Add(pJoin.m_GuildName);
					}
				}
			}
			else if (pReq is JPPacketCancelJoinGuildReq)
			{
				Remove(Section(pAccount, "m_GuildRequest")["m_lstJoin"], ((JPPacketCancelJoinGuildReq)pReq).m_GuildName);
			}
			else if (pReq is JPPacketLeaveGuildReq && pMine != null)
			{
				// the master's leaving breaks the guild up
				for (int i = pMembers.Count - 1; i >= 0; --i)
					if (pMembers[i] == pMe || ((int)pMe["m_MemberType"] == MASTER && (int)pMembers[i]["m_GuildUID"] == (int)pMine["m_GuildUID"]))
						((IList)pMembers).RemoveAt(i);
				if ((int)pMe["m_MemberType"] == MASTER)
					((IList)pGuilds).Remove(pMine);
				pMine["m_CurrentMemberCount"] = (int)pMine["m_CurrentMemberCount"] - 1;
			}
			else if (pReq is JPPacketGuildNameChangeReq && pMine != null)
			{
				pMine["m_GuildName"] = ((JPPacketGuildNameChangeReq)pReq).m_GuildName;
			}
			else if (pReq is JPPacketManageGuildReq && pMine != null)
			{
				JPPacketManageGuildReq pManage = (JPPacketManageGuildReq)pReq;
				EGuildManageType eType = (EGuildManageType)pManage.m_CommandType;
				if (eType == EGuildManageType.EGuildManageType_UpdateNotice)
					pMine["m_GuildNotice"] = pManage.m_Text;
				else if (eType == EGuildManageType.EGuildManageType_UpdateGreetings)
					pMine["m_GuildGreeting"] = pManage.m_Text;
				else if (eType >= EGuildManageType.EGuildManageType_ChangeFree && eType <= EGuildManageType.EGuildManageType_ChangePrivatePermit)
					pMine["m_GuildJoinType"] = (int)(eType - EGuildManageType.EGuildManageType_ChangeFree);
			}
			else if (pReq is JPPacketManageGuildMemberReq && pMine != null)
			{
				JPPacketManageGuildMemberReq pManage = (JPPacketManageGuildMemberReq)pReq;
				JsonData pTarget = Find(pMembers, "m_NickName", pManage.m_TargetNickName);
				if (pTarget == null || (int)pTarget["m_GuildUID"] != (int)pMine["m_GuildUID"])
					return lstPush;
				switch ((EGuildManageType)pManage.m_CommandType)
				{
				case EGuildManageType.EGuildManageType_DelegateMaster:
					pMe["m_MemberType"] = MEMBER;
					pTarget["m_MemberType"] = MASTER;
					pMine["m_MasterNickName"] = pManage.m_TargetNickName;
					break;
				case EGuildManageType.EGuildManageType_KickOut:
					((IList)pMembers).Remove(pTarget);
					pMine["m_CurrentMemberCount"] = (int)pMine["m_CurrentMemberCount"] - 1;
					break;
				case EGuildManageType.EGuildManageType_AppointSubMaster:
					pTarget["m_MemberType"] = SUBMASTER;
					break;
				case EGuildManageType.EGuildManageType_DismissSubMaster:
					pTarget["m_MemberType"] = MEMBER;
					break;
				}
			}
			else if (pReq is JPPacketSetGuildSkillReq && pMine != null)
			{
				// command 1 raises the skill one level, 0 takes every level back; the answer is the guild's update
				JPPacketSetGuildSkillReq pSkill = (JPPacketSetGuildSkillReq)pReq;
				JsonData pLevels = Section(pMine, "m_GuildSkill");
				int iSlot = PassiveSlot(pOwner.m_strDataDir, pSkill.m_SkillID);
				for (int i = pLevels.Count; i < 7; ++i)
					pLevels.Add(0);
				// a raise costs guild skill points: the price at the skill's base level plus its level (as GuildManagePopupUI shows it)
				if (pSkill.m_CommandType == 1 && iSlot >= 0)
					pMine["m_GuildSP"] = (int)pMine["m_GuildSP"] - Price(pOwner, EUserActionType.EUserActionType_GuildSkillLevelUp, StandIn.Int(pOwner.FindRow("SkillData", "iID", pSkill.m_SkillID), "iBaseLevel") + (int)pLevels[iSlot]);
				for (int i = 0; i < 7; ++i)
					if (pSkill.m_CommandType == 0 || i == iSlot)
						pLevels[i] = pSkill.m_CommandType == 0 ? 0 : (int)pLevels[i] + 1;
				pAccount["JPPacketGuildInfoUpdateAck"] = pMine;
				pMine["m_MemberCount"] = pMine["m_CurrentMemberCount"];
			}
			else if (pReq is JPPacketGuildLevelUpReq && pMine != null)
			{
				// the guild rises a level for its price in guild exp (at its level, as GuildBuffPanel reads it); the answer is the guild's update
				pMine["m_GuildExp"] = (int)pMine["m_GuildExp"] - Price(pOwner, EUserActionType.EUserActionType_GuildLevelUp, (int)pMine["m_GuildLevel"]);
				pMine["m_GuildLevel"] = (int)pMine["m_GuildLevel"] + 1;
				pAccount["JPPacketGuildInfoUpdateAck"] = pMine;
				pMine["m_MemberCount"] = pMine["m_CurrentMemberCount"];
			}
			else if (pReq is JPPacketGetGuildWarMainReq && pMine != null)
			{
				// the war is between the player's guild and the first other guild; the war standings sit with the guilds
				Section(pAccount, "JPPacketGetGuildWarMainAck")["m_Data"] = List(new JsonData[] { pMine, Enemy(pGuilds, pMine) })["m_Data"];
			}
			else if (pReq is JPPacketGetGuildWarBattleFieldReq && pMine != null)
			{
				// m_MyTeam 0 asks for the player's guild, 1 for the enemy's
				JsonData pGuild = ((JPPacketGetGuildWarBattleFieldReq)pReq).m_MyTeam == 0 ? pMine : Enemy(pGuilds, pMine);
				Section(pAccount, "JPPacketGetGuildWarBattleFieldAck")["m_Data"] = WarField(pMembers, pGuild);
			}
			else if (pReq is JPPacketGetGuildWarBattleProfileReq && pMine != null)
			{
				// the member at that place of the field; the parties are the account's
				JPPacketGetGuildWarBattleProfileReq pProfile = (JPPacketGetGuildWarBattleProfileReq)pReq;
				JsonData pField = WarField(pMembers, pProfile.m_MyTeam == 0 ? pMine : Enemy(pGuilds, pMine));
				if (pProfile.m_BattleFieldIndex >= 0 && pProfile.m_BattleFieldIndex < pField.Count)
				{
					JsonData pAck = Section(pAccount, "JPPacketGetGuildWarBattleProfileAck");
					pAck["m_NickName"] = pField[pProfile.m_BattleFieldIndex]["m_NickName"];
					pAck["m_UserLevel"] = pField[pProfile.m_BattleFieldIndex]["m_Level"];
					pAck["m_LeaderTID"] = pField[pProfile.m_BattleFieldIndex]["m_LeaderTID"];
				}
			}
			else if (pReq is JPPacketSetGuildWarSlotReq)
			{
				// the registered party is the player's own in the war profile
				JPPacketSetGuildWarSlotReq pSlot = (JPPacketSetGuildWarSlotReq)pReq;
				Section(pAccount, "JPPacketGetGuildWarBattleProfileAck")[pSlot.m_SlotType == 17 ? "m_MyTeamSlot1" : "m_MyTeamSlot2"] = Heroes(pAccount, pSlot.m_Slot);
			}
			else if (pReq is JPPacketSetGuildMazeHelperSlotReq && pMine != null)
			{
				// the registered helpers are the player's row of the guild's helper list
				JsonData pList = Section(pAccount, "JPPacketGetGuildMazeHelperListAck");
				if (!pList.ContainsKey("m_MemberData"))
				{
					pList["m_MemberData"] = new JsonData();
					pList["m_MemberData"].SetJsonType(JsonType.Array);
				}
				JsonData pRow = Find(pList["m_MemberData"], "m_NickName", strNick);
				if (pRow == null)
				{
					pRow = new JsonData();
					pRow["m_NickName"] = strNick;
					pRow["m_MemberType"] = pMe["m_MemberType"];
					pList["m_MemberData"].Add(pRow);
				}
				pRow["m_HelperData"] = Heroes(pAccount, ((JPPacketSetGuildMazeHelperSlotReq)pReq).m_MazeHelperSlot);
			}
			return lstPush;
		}

		static JsonData Enemy(JsonData pGuilds, JsonData pMine)
		{
			for (int i = 0; i < pGuilds.Count; ++i)
				if (pGuilds[i] != pMine)
					return pGuilds[i];
			return new JsonData();
		}

		/// <summary>
		/// The guild's members as places on the war field (GUILDWARMEBER), in list order.
		/// </summary>
		static JsonData WarField(JsonData pMembers, JsonData pGuild)
		{
			JsonData pField = new JsonData();
			pField.SetJsonType(JsonType.Array);
			for (int i = 0; pGuild.ContainsKey("m_GuildUID") && i < pMembers.Count; ++i)
			{
				JsonData pMember = pMembers[i];
				if ((int)pMember["m_GuildUID"] != (int)pGuild["m_GuildUID"])
					continue;
				JsonData pPlace = new JsonData();
				pPlace["m_NickName"] = pMember["m_NickName"];
				pPlace["m_Level"] = pMember["m_Level"];
				pPlace["m_GuildUID"] = pMember["m_GuildUID"];
				pPlace["m_LeaderTID"] = pMember.ContainsKey("m_LeaderSlot") ? pMember["m_LeaderSlot"]["m_TID"] : 0;
				pPlace["m_FieldIndex"] = pField.Count;
				pPlace["m_BattleState"] = pMember.ContainsKey("m_BattleState") ? pMember["m_BattleState"] : 0;
				pPlace["m_RemainHPSlot"] = new JsonData();
				pPlace["m_RemainHPSlot"].Add(100);
				pPlace["m_RemainHPSlot"].Add(100);
				pField.Add(pPlace);
			}
			return pField;
		}

		/// <summary>
		/// The account's heroes of these TIDs, in slot order (an empty slot stays empty).
		/// </summary>
		static JsonData Heroes(JsonData pAccount, int[] pTIDs)
		{
			JsonData pList = new JsonData();
			pList.SetJsonType(JsonType.Array);
			for (int i = 0; i < pTIDs.Length; ++i)
			{
				JsonData pHero = Find(pAccount["DB_CHARACTER_DATA"], "m_TID", pTIDs[i]);
				if (pHero == null)
				{
					pHero = new JsonData();
					pHero.SetJsonType(JsonType.Object);
				}
				pList.Add(pHero);
			}
			return pList;
		}

		static void Join(JsonData pAccount, JsonData pGuild, int iMemberType)
		{
			JsonData pMember = new JsonData();
			pMember["m_GuildUID"] = (int)pGuild["m_GuildUID"];
			pMember["m_NickName"] = (string)pAccount["m_NickName"];
			pMember["m_Level"] = (int)pAccount["m_UserLevel"];
			pMember["m_MemberType"] = iMemberType;
			JsonData pHeroes = pAccount["DB_CHARACTER_DATA"];
			if (pHeroes.Count > 0)
			{
				pMember["m_LeaderSlot"] = new JsonData();
				pMember["m_LeaderSlot"]["m_TID"] = (int)pHeroes[0]["m_TID"];
				pMember["m_LeaderSlot"]["m_Level"] = (int)pHeroes[0]["m_Level"];
			}
			pAccount["GUILD_MEMBER_SUMMARY"].Add(pMember);
			if (iMemberType != MASTER)
				pGuild["m_CurrentMemberCount"] = (int)pGuild["m_CurrentMemberCount"] + 1;
		}

		static JPPacket Summary(JsonData[] pGuilds)
		{
			JPPacketGuildSummaryAck pAck = new JPPacketGuildSummaryAck();
			PacketFiller.Fill(pAck, List(pGuilds), null);
			return pAck;
		}

		static JPPacket Members(JsonData pMembers, JsonData pGuild)
		{
			List<JsonData> lstMember = new List<JsonData>();
			for (int i = 0; pGuild != null && i < pMembers.Count; ++i)
				if ((int)pMembers[i]["m_GuildUID"] == (int)pGuild["m_GuildUID"])
					lstMember.Add(pMembers[i]);
			JPPacketGuildMemberAck pAck = new JPPacketGuildMemberAck();
			PacketFiller.Fill(pAck, List(lstMember.ToArray()), null);
			return pAck;
		}

		static JsonData List(JsonData[] pItems)
		{
			JsonData pList = new JsonData();
			pList.SetJsonType(JsonType.Array);
			foreach (JsonData pItem in pItems)
				pList.Add(pItem);
			JsonData pSection = new JsonData();
			pSection["m_Data"] = pList;
			return pSection;
		}

		static JsonData Find(JsonData pList, string strKey, object pValue)
		{
			for (int i = 0; pList != null && i < pList.Count; ++i)
				if (pList[i].ContainsKey(strKey) && pList[i][strKey].ToString() == pValue.ToString())
					return pList[i];
			return null;
		}

		static bool Remove(JsonData pList, string strName)
		{
			for (int i = 0; i < pList.Count; ++i)
			{
				if ((string)pList[i] == strName)
				{
					((IList)pList).RemoveAt(i);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// pData[strKey], made an empty object (or, for the request lists and skill levels, array) when missing.
		/// </summary>
		static JsonData Section(JsonData pData, string strKey)
		{
			if (!pData.ContainsKey(strKey))
			{
				pData[strKey] = new JsonData();
				if (strKey == "m_GuildSkill")
					pData[strKey].SetJsonType(JsonType.Array);
			}
			if (strKey == "m_GuildRequest")
			{
				foreach (string strList in new string[] { "m_lstInvite", "m_lstJoin" })
				{
					if (!pData[strKey].ContainsKey(strList))
					{
						pData[strKey][strList] = new JsonData();
						pData[strKey][strList].SetJsonType(JsonType.Array);
					}
				}
			}
			return pData[strKey];
		}

		/// <summary>
		/// The price of action eAction at index iIndex (its BillingInfo row).
		/// </summary>
		static int Price(StandIn pOwner, EUserActionType eAction, int iIndex)
		{
			return StandIn.Int(pOwner.FindRow("BillingInfo", "m_eActionType", (int)eAction, "m_iActionIndex", iIndex), "m_PriceValue");
		}

		/// <summary>
		/// The passive slot of a guild skill, from data/ds/GuildPassive.txt (rows: slot, skill ID).
		/// </summary>
		static int PassiveSlot(string strDataDir, int iSkillID)
		{
			string strFile = Path.Combine(strDataDir, "ds", "GuildPassive.txt");
			if (!File.Exists(strFile))
				return -1;
			string[] pLines = File.ReadAllLines(strFile);
			// the rows come after the second "#columns" line
			int iColumns = 0;
			foreach (string strLine in pLines)
			{
				if (strLine.StartsWith("#columns"))
					++iColumns;
				else if (iColumns >= 2 && !strLine.StartsWith("#") && !strLine.StartsWith("//"))
				{
					string[] pFields = strLine.Split('\t');
					if (pFields.Length >= 2 && pFields[1].Trim() == iSkillID.ToString())
						return int.Parse(pFields[0]);
				}
			}
			return -1;
		}
	}
}
