// Stand-in game server's social part: records claims of mail, achievements, missions, daily rewards and friend points, friend changes and chat lines; gives star chests (their claims are not recorded).
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace Server
{
	/// <summary>
	/// What a social request changes is written into the account. A claimed mail leaves
	/// "JPPacketMailBoxListAck"; a claimed achievement or mission is no longer current; a daily
	/// reward is counted in "JPPacketDailyRewardDataAck" and a connection tier flagged in
	/// "JPPacketDailyConnectionRewardDataAck"; what they give (the mail's items, else the reward
	/// its table row names, as a chapter's star chest its StageClearReward row) joins the account
	/// through a Ledger, stamina also as m_Energy. Friends ("JPPacketFriendDataAck", m_State 1
	/// friend, 2 asking) are accepted, removed or given to; a visited player or world arena ranker
	/// is answered as the account's lists name them; a chat line joins the log ("JPPacketChatAck")
	/// and comes back to the sender. Pushes go out before the answer; Answer returns the answer
	/// when it is built here, else null.
	/// </summary>
	public static class SocialAnswers
	{
		const int STAMINA = 2001;
		const int FRIEND_POINT = 2006;

		public static JPPacket Answer(JPPacket pReq, StandIn pOwner, List<JPPacket> lstPush)
		{
			JsonData pAccount = pOwner.m_Account;
			Ledger pLedger = new Ledger(pOwner);
			JPPacket pAck = null;

			if (pReq is JPPacketMailBoxReceiveReq)
			{
				JPPacketMailBoxReceiveAck pMailAck = new JPPacketMailBoxReceiveAck();
				pMailAck.m_MailBoxUID = ((JPPacketMailBoxReceiveReq)pReq).m_MailBoxUID;
				JsonData pMails = pAccount["JPPacketMailBoxListAck"]["m_Data"];
				JsonData pMail = Find(pMails, "m_UID", pMailAck.m_MailBoxUID);
				if (pMail != null)
				{
					((IList)pMails).Remove(pMail);
					for (int i = 0; i < pMail["m_ItemTID"].Count && i < pMail["m_ItemCount"].Count; ++i)
						Give(pLedger, pAccount, lstPush, (int)pMail["m_ItemTID"][i], (int)pMail["m_ItemCount"][i]);
				}
				pLedger.FillGiven(pMailAck.m_Data, ref pMailAck.m_DataCount);
				pAck = pMailAck;
			}
			else if (pReq is JPPacketAchievementReceiveReq)
			{
				JPPacketAchievementReceiveAck pTakeAck = new JPPacketAchievementReceiveAck();
				pTakeAck.m_AchievementTID = ((JPPacketAchievementReceiveReq)pReq).m_AchievementTID;
				JsonData pDone = Find(pAccount["JPPacketAchievementDataAck"]["m_Data"], "m_CurrentTID", pTakeAck.m_AchievementTID);
				if (pDone != null)
					pDone["m_CurrentTID"] = 0;
				lstPush.Add(Filled("JPPacketAchievementDataAck", pAccount));
				Dictionary<string, string> pRow = pOwner.FindRow("AchievementData", "TID", pTakeAck.m_AchievementTID);
				Give(pLedger, pAccount, lstPush, StandIn.Int(pRow, "ItemTID1"), StandIn.Int(pRow, "ItemCount1"));
				Give(pLedger, pAccount, lstPush, StandIn.Int(pRow, "ItemTID2"), StandIn.Int(pRow, "ItemCount2"));
				pLedger.FillGiven(pTakeAck.m_Data, ref pTakeAck.m_DataCount);
				pAck = pTakeAck;
			}
			else if (pReq is JPPacketSpecialMissionRewardReq)
			{
				JPPacketSpecialMissionRewardAck pTakeAck = new JPPacketSpecialMissionRewardAck();
				Dictionary<string, string> pRow = pOwner.FindRow("SpecialMission", "m_iID", ((JPPacketSpecialMissionRewardReq)pReq).m_iSpecialMissionIdx);
				pAccount["JPPacketSpecialMissionDataAck"]["m_Data"]["m_Idx"] = 0;
				lstPush.Add(Filled("JPPacketSpecialMissionDataAck", pAccount));
				Give(pLedger, pAccount, lstPush, StandIn.Int(pRow, "m_iItemID"), StandIn.Int(pRow, "m_iItemCount"));
				pLedger.FillGiven(pTakeAck.m_Reward, ref pTakeAck.m_DataCount);
				pAck = pTakeAck;
			}
			else if (pReq is JPPacketDailyRewardReceiveReq)
			{
				// one more of the day's claims of that kind (EDailyRewardType, the DailyReward row)
				JPPacketDailyRewardReceiveAck pTakeAck = new JPPacketDailyRewardReceiveAck();
				pTakeAck.m_DailyRewardType = ((JPPacketDailyRewardReceiveReq)pReq).m_DailyRewardType;
				pTakeAck.m_Result = 1;
				JsonData pCount = pAccount["JPPacketDailyRewardDataAck"]["m_DailyReward"][pTakeAck.m_DailyRewardType];
				pCount["m_RecvCount"] = (pCount.ContainsKey("m_RecvCount") ? (int)pCount["m_RecvCount"] : 0) + 1;
				lstPush.Add(Filled("JPPacketDailyRewardDataAck", pAccount));
				Dictionary<string, string> pRow = pOwner.FindRow("DailyReward", "iID", pTakeAck.m_DailyRewardType);
				for (int i = 0; i < 4; i += 2)
					Give(pLedger, pAccount, lstPush, StandIn.Int(pRow, "item/count[" + i + "]"), StandIn.Int(pRow, "item/count[" + (i + 1) + "]"));
				pLedger.FillGiven(pTakeAck.m_Data, ref pTakeAck.m_DataCount);
				pAck = pTakeAck;
			}
			else if (pReq is JPPacketDailyConnectionRewardReq)
			{
				// connection tier iID is taken: bit iID of the flag
				int iID = ((JPPacketDailyConnectionRewardReq)pReq).m_ConnectionRewardIndex;
				JPPacketDailyConnectionRewardAck pTakeAck = new JPPacketDailyConnectionRewardAck();
				JsonData pData = pAccount["JPPacketDailyConnectionRewardDataAck"];
				pData["m_DailyConnectionFlag"] = (int)pData["m_DailyConnectionFlag"] | (1 << iID);
				pTakeAck.m_DailyConnectionFlag = (int)pData["m_DailyConnectionFlag"];
				pTakeAck.m_Result = 1;
				Dictionary<string, string> pRow = pOwner.FindRow("ConnectionReward", "iID", iID);
				for (int i = 0; i < 4; i += 2)
					Give(pLedger, pAccount, lstPush, StandIn.Int(pRow, "item/count[" + i + "]"), StandIn.Int(pRow, "item/count[" + (i + 1) + "]"));
				pLedger.FillGiven(pTakeAck.m_Data, ref pTakeAck.m_DataCount);
				pAck = pTakeAck;
			}
			else if (pReq is JPPacketFriendAcceptReq)
			{
				// the new friend can be given points at once; the list goes out before the answer
				JsonData pFriend = FindFriend(pAccount, ((JPPacketFriendAcceptReq)pReq).m_FriendAccountUID);
				if (pFriend != null)
				{
					pFriend["m_State"] = 1;
					pFriend["m_GiveTime"] = 1;
				}
				lstPush.Add(Filled("JPPacketFriendDataAck", pAccount));
			}
			else if (pReq is JPPacketFriendRemoveReq)
			{
				JsonData pFriend = FindFriend(pAccount, ((JPPacketFriendRemoveReq)pReq).m_FriendAccountUID);
				if (pFriend != null)
					((IList)pAccount["JPPacketFriendDataAck"]["m_Data"]).Remove(pFriend);
			}
			else if (pReq is JPPacketFriendGiveReq)
			{
				// given today: no more until the reset
				JsonData pFriend = FindFriend(pAccount, ((JPPacketFriendGiveReq)pReq).m_FriendAccountUID);
				if (pFriend != null)
					pFriend["m_GiveTime"] = 0;
			}
			else if (pReq is JPPacketFriendReceiveReq)
			{
				// the friend's given (type 0) or help (type 1) points are taken as friendship points
				JPPacketFriendReceiveReq pTake = (JPPacketFriendReceiveReq)pReq;
				JPPacketFriendReceiveAck pTakeAck = new JPPacketFriendReceiveAck();
				pTakeAck.m_FriendAccountUID = pTake.m_FriendAccountUID;
				JsonData pFriend = FindFriend(pAccount, pTake.m_FriendAccountUID);
				if (pFriend != null)
				{
					string strKey = pTake.m_ReceiveType == 0 ? "m_RecvGivePoint" : "m_RecvHelpPoint";
					if (pFriend.ContainsKey(strKey))
						Give(pLedger, pAccount, lstPush, FRIEND_POINT, (int)pFriend[strKey]);
					pFriend[strKey] = 0;
					pTakeAck.m_RecvGivePoint = pFriend.ContainsKey("m_RecvGivePoint") ? (int)pFriend["m_RecvGivePoint"] : 0;
					pTakeAck.m_RecvHelpPoint = pFriend.ContainsKey("m_RecvHelpPoint") ? (int)pFriend["m_RecvHelpPoint"] : 0;
				}
				pAck = pTakeAck;
			}
			else if (pReq is JPPacketUserVisiteReq)
			{
				// the visited player's heroes come first; the answer names the player asked for
				lstPush.Add(Filled("JPPacketUserCharacterAck", pAccount));
				JPPacketUserVisiteAck pVisitAck = (JPPacketUserVisiteAck)Filled("JPPacketUserVisiteAck", pAccount);
				pVisitAck.m_UserNickName = ((JPPacketUserVisiteReq)pReq).m_NickName;
				// the level the account's friend, recommended, ranked or guild member lists give that player
				string[,] pLists = { { "JPPacketFriendDataAck", "m_Data", "m_UserLevel" }, { "JPPacketFriendRecommendListAck", "m_Data", "m_UserLevel" }, { "JPPacketRankRecordAck", "m_RankRecord", "m_Level" }, { "GUILD_MEMBER_SUMMARY", "", "m_Level" } };
				for (int i = 0; i < pLists.GetLength(0); ++i)
				{
					JsonData pPlayer = pAccount.ContainsKey(pLists[i, 0]) ? FindName(pLists[i, 1].Length > 0 ? pAccount[pLists[i, 0]][pLists[i, 1]] : pAccount[pLists[i, 0]], pVisitAck.m_UserNickName) : null;
					if (pPlayer != null && pPlayer.ContainsKey(pLists[i, 2]))
					{
						pVisitAck.m_UserLevel = (int)pPlayer[pLists[i, 2]];
						break;
					}
				}
				pAck = pVisitAck;
			}
			else if (pReq is JPPacketWorldArenaDetailReq)
			{
				// the ranker asked for, by account UID, as the account's ranker lists give it: each value m_X
				// of its entries is the answer's m_TargetX (m_ArenaSlot, the ranker's party, is kept there too)
				long lAccountUID = ((JPPacketWorldArenaDetailReq)pReq).m_TargetAccountUID;
				JsonData pTarget = JsonMapper.ToObject("{}");
				foreach (JsonData pList in new JsonData[] { pAccount["WORLD_ARENA_RANKER_DATA"], pAccount["JPPacketWorldArenaTopRankAck"]["m_Data"], pAccount["JPPacketWorldArenaMyRankAck"]["m_Data"] })
				{
					JsonData pRanker = Find(pList, "m_AccountUID", lAccountUID);
					if (pRanker != null)
						foreach (string strKey in pRanker.Keys)
							pTarget["m_Target" + strKey.Substring(2)] = pRanker[strKey];
				}
				pAck = new JPPacketWorldArenaDetailAck();
				PacketFiller.Fill(pAck, pTarget, null);
			}
			else if (pReq is JPPacketStageThemeRewardSetReq)
			{
				// chest m_RewardIndex (1 to 3) of the chapter's StageClearReward row (world * 12 + theme): its item and count
				JPPacketStageThemeRewardSetReq pChest = (JPPacketStageThemeRewardSetReq)pReq;
				JPPacketStageThemeRewardSetAck pChestAck = new JPPacketStageThemeRewardSetAck();
				PacketFiller.Echo(pChest, pChestAck);
				Dictionary<string, string> pRow = pOwner.FindRow("StageClearReward", "iID", pChest.m_World * 12 + pChest.m_Theme);
				int iColumn = (pChest.m_RewardIndex - 1) * 3;
				pChestAck.m_ItemTID = StandIn.Int(pRow, "star/item/count[" + (iColumn + 1) + "]");
				pChestAck.m_ItemCount = StandIn.Int(pRow, "star/item/count[" + (iColumn + 2) + "]");
				Give(pLedger, pAccount, lstPush, pChestAck.m_ItemTID, pChestAck.m_ItemCount);
				pAck = pChestAck;
			}
			else if (pReq is JPPacketEnterChatChannelReq)
			{
				// the channel's recent lines and item broadcasts
				lstPush.Add(Filled("JPPacketChatAck", pAccount));
				lstPush.Add(Filled("JPPacketChatItemAck", pAccount));
			}
			else if (pReq is JPPacketChatReq)
			{
				JPPacketChatReq pChat = (JPPacketChatReq)pReq;
				JsonData pLine = new JsonData();
				pLine["m_ChatType"] = (int)pChat.m_ChatType;
				pLine["m_NickName"] = (string)pAccount["m_NickName"];
				pLine["m_Chat"] = pChat.m_Chat;
				pAccount["JPPacketChatAck"]["m_Data"].Add(pLine);

				JPPacketChatAck pChatAck = new JPPacketChatAck();
				pChatAck.m_TotalCount = 1;
				pChatAck.m_Data[0].m_ChatType = pChat.m_ChatType;
				pChatAck.m_Data[0].m_NickName = (string)pLine["m_NickName"];
				pChatAck.m_Data[0].m_Chat = pChat.m_Chat;
				pAck = pChatAck;
			}
			lstPush.AddRange(pLedger.Packets());
			return pAck;
		}

		public static JPPacket Filled(string strName, JsonData pAccount)
		{
			JPPacket pAck = PacketTypes.Create(strName);
			PacketFiller.Fill(pAck, pAccount.ContainsKey(strName) ? pAccount[strName] : null, pAccount);
			return pAck;
		}

		/// <summary>Item iTID joins the account; stamina also fills the energy.</summary>
		static void Give(Ledger pLedger, JsonData pAccount, List<JPPacket> lstPush, int iTID, int iCount)
		{
			if (iTID <= 0 || iCount <= 0)
				return;
			pLedger.Add(iTID, iCount);
			if (iTID != STAMINA)
				return;
			pAccount["m_Energy"] = (int)pAccount["m_Energy"] + iCount;
			lstPush.Add(Filled("JPPacketEnergyDataAck", pAccount));
		}

		static JsonData Find(JsonData pList, string strKey, long lValue)
		{
			for (int i = 0; i < pList.Count; ++i)
				if (pList[i].ContainsKey(strKey) && pList[i][strKey].ToString() == lValue.ToString())
					return pList[i];
			return null;
		}

		static JsonData FindName(JsonData pList, string strName)
		{
			for (int i = 0; i < pList.Count; ++i)
				if (pList[i].ContainsKey("m_NickName") && (string)pList[i]["m_NickName"] == strName)
					return pList[i];
			return null;
		}

		static JsonData FindFriend(JsonData pAccount, long lAccountUID)
		{
			return Find(pAccount["JPPacketFriendDataAck"]["m_Data"], "m_AccountUID", lAccountUID);
		}
	}
}
