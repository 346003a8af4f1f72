// Stand-in game server's social part: records claims of mail, achievements, missions and friend points, friend changes and chat lines.
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace Server
{
	/// <summary>
	/// What a social request changes is written into the account: a claimed mail leaves
	/// "JPPacketMailBoxListAck" and a claimed achievement or mission is no longer current, their
	/// items joining "DB_MATERIAL_DATA" (pushed again as JPPacketMaterialDataAck); friends
	/// ("JPPacketFriendDataAck", m_State 1 friend, 2 asking) are accepted, removed or given to;
	/// a chat line joins the log ("JPPacketChatAck") and comes back to the sender. Pushes go out
	/// before the answer; Answer returns the answer when it is built here, else null.
	/// </summary>
	public static class SocialAnswers
	{
		const int FRIEND_POINT = 2006;

		public static JPPacket Answer(JPPacket pReq, JsonData pAccount, List<JPPacket> lstPush)
		{
			if (pReq is JPPacketMailBoxReceiveReq)
			{
				JPPacketMailBoxReceiveAck pAck = new JPPacketMailBoxReceiveAck();
				pAck.m_MailBoxUID = ((JPPacketMailBoxReceiveReq)pReq).m_MailBoxUID;
				JsonData pMails = pAccount["JPPacketMailBoxListAck"]["m_Data"];
				JsonData pMail = Find(pMails, "m_UID", pAck.m_MailBoxUID);
				if (pMail == null)
					return pAck;
				((IList)pMails).Remove(pMail);
				for (int i = 0; i < pMail["m_ItemTID"].Count && i < pMail["m_ItemCount"].Count; ++i)
				{
					int iTID = (int)pMail["m_ItemTID"][i], iCount = (int)pMail["m_ItemCount"][i];
					if (iTID <= 0 || iCount <= 0)
						continue;
					pAck.m_Data[pAck.m_DataCount].m_ItemTID = iTID;
					pAck.m_Data[pAck.m_DataCount++].m_ItemCount = iCount;
					AddItem(pAccount, iTID, iCount);
				}
				lstPush.Add(Filled("JPPacketMaterialDataAck", pAccount));
				return pAck;
			}
			if (pReq is JPPacketAchievementReceiveReq)
			{
				JsonData pDone = Find(pAccount["JPPacketAchievementDataAck"]["m_Data"], "m_CurrentTID", ((JPPacketAchievementReceiveReq)pReq).m_AchievementTID);
				if (pDone != null)
					pDone["m_CurrentTID"] = 0;
				lstPush.Add(Filled("JPPacketAchievementDataAck", pAccount));
				AddItems(pAccount, pAccount["JPPacketAchievementReceiveAck"]["m_Data"], lstPush);
			}
			else if (pReq is JPPacketSpecialMissionRewardReq)
			{
				pAccount["JPPacketSpecialMissionDataAck"]["m_Data"]["m_Idx"] = 0;
				lstPush.Add(Filled("JPPacketSpecialMissionDataAck", pAccount));
				AddItems(pAccount, pAccount["JPPacketSpecialMissionRewardAck"]["m_Reward"], lstPush);
			}
			else if (pReq is JPPacketFriendAcceptReq)
			{
				JsonData pFriend = FindFriend(pAccount, ((JPPacketFriendAcceptReq)pReq).m_FriendAccountUID);
				if (pFriend != null)
					pFriend["m_State"] = 1;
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
				JPPacketFriendReceiveAck pAck = new JPPacketFriendReceiveAck();
				pAck.m_FriendAccountUID = pTake.m_FriendAccountUID;
				JsonData pFriend = FindFriend(pAccount, pTake.m_FriendAccountUID);
				if (pFriend == null)
					return pAck;
				string strKey = pTake.m_ReceiveType == 0 ? "m_RecvGivePoint" : "m_RecvHelpPoint";
				AddItem(pAccount, FRIEND_POINT, (int)pFriend[strKey]);
				pFriend[strKey] = 0;
				lstPush.Add(Filled("JPPacketMaterialDataAck", pAccount));
				pAck.m_RecvGivePoint = (int)pFriend["m_RecvGivePoint"];
				pAck.m_RecvHelpPoint = (int)pFriend["m_RecvHelpPoint"];
				return pAck;
			}
			else if (pReq is JPPacketUserVisiteReq)
			{
				// the visited player's heroes come first; the answer names the player asked for
				lstPush.Add(Filled("JPPacketUserCharacterAck", pAccount));
				JPPacketUserVisiteAck pAck = (JPPacketUserVisiteAck)Filled("JPPacketUserVisiteAck", pAccount);
				pAck.m_UserNickName = ((JPPacketUserVisiteReq)pReq).m_NickName;
				return pAck;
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

				JPPacketChatAck pAck = new JPPacketChatAck();
				pAck.m_TotalCount = 1;
				pAck.m_Data[0].m_ChatType = pChat.m_ChatType;
				pAck.m_Data[0].m_NickName = (string)pLine["m_NickName"];
				pAck.m_Data[0].m_Chat = pChat.m_Chat;
				return pAck;
			}
			return null;
		}

		static JPPacket Filled(string strName, JsonData pAccount)
		{
			JPPacket pAck = PacketTypes.Create(strName);
			PacketFiller.Fill(pAck, pAccount.ContainsKey(strName) ? pAccount[strName] : null, pAccount);
			return pAck;
		}

		static JsonData Find(JsonData pList, string strKey, long lValue)
		{
			for (int i = 0; i < pList.Count; ++i)
				if (pList[i].ContainsKey(strKey) && pList[i][strKey].ToString() == lValue.ToString())
					return pList[i];
			return null;
		}

		static JsonData FindFriend(JsonData pAccount, long lAccountUID)
		{
			return Find(pAccount["JPPacketFriendDataAck"]["m_Data"], "m_AccountUID", lAccountUID);
		}

		static void AddItem(JsonData pAccount, int iTID, int iCount)
		{
			JsonData pMaterials = pAccount["DB_MATERIAL_DATA"];
			JsonData pMaterial = Find(pMaterials, "m_TID", iTID);
			if (pMaterial == null)
			{
				pMaterial = new JsonData();
				pMaterial["m_TID"] = iTID;
				pMaterial["m_Count"] = 0;
				pMaterials.Add(pMaterial);
			}
			pMaterial["m_Count"] = (int)pMaterial["m_Count"] + iCount;
		}

		static void AddItems(JsonData pAccount, JsonData pItems, List<JPPacket> lstPush)
		{
			for (int i = 0; i < pItems.Count; ++i)
				AddItem(pAccount, (int)pItems[i]["m_ItemTID"], (int)pItems[i]["m_ItemCount"]);
			lstPush.Add(Filled("JPPacketMaterialDataAck", pAccount));
		}
	}
}
