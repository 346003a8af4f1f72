// Stand-in for the login and game servers: answers each request with its answer packet, filled from the account.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using LitJson;

namespace Server
{
	/// <summary>
	/// Serves both sockets: the login one (patch, certify, first-login info) and the game one
	/// (player login with the account push, nickname, billing, and the generic answer for the
	/// rest). The generic answer is the paired answer packet with error 0, the callback ID echoed,
	/// request fields of the same name copied and account values filled in (PacketFiller).
	/// </summary>
	public class ProtocolServer : PacketServer
	{
		public const int CHUNK_SIZE = 8192;

		StandIn m_pOwner;
		HashSet<int> m_RealMoneyTIDSet = new HashSet<int>();

		public ProtocolServer(StandIn pOwner, string strName, int iPort)
			: base(strName, iPort)
		{
			m_pOwner = pOwner;
			Listen();
		}

		protected override void OnPacket(NetworkStream pStream, JPPacket pReq)
		{
			lock (m_pOwner)
			{
				m_pOwner.m_lstReceived.Add(pReq);
				try
				{
					OnRequest(pStream, pReq);
				}
				catch (Exception e)
				{
					// A bare answer still releases the client's wait for this callback.
					StandIn.Log(m_strName + " " + pReq.GetType().Name + ": " + e);
					Send(pStream, new JPPacket(), (short)(pReq.m_Type + 1), pReq.m_CallbackID, 0);
				}
			}
		}

		void OnRequest(NetworkStream pStream, JPPacket pReq)
		{
			JsonData pAccount = m_pOwner.m_Account;

			if (pReq is JPPacketPatchReq)
			{
				SendText(pStream, pReq, m_pOwner.BuildServerConfig() + m_pOwner.m_pFileServer.BuildPatchList(), typeof(JPPacketPatchAck));
				return;
			}
			if (pReq is JPPacketCertifyReq)
			{
				SendText(pStream, pReq, m_pOwner.BuildServerList(), typeof(JPPacketCertifyAck));
				return;
			}
			if (pReq is JPPacketPlayerLoginReq)
			{
				// The account packets go out before the login answer, so they are in when OnLogin runs.
				Push(pStream, pAccount["m_lstLoginPush"]);
			}
			else if (pReq is JPPacketPlayerRegisterReq)
			{
				// The registered account is a new one: level 1, no EXP, no stage cleared, in its first story round and, unless the tutorial is skipped, no guide read.
				pAccount["m_NickName"] = ((JPPacketPlayerRegisterReq)pReq).m_NickName;
				pAccount["m_UserLevel"] = 1;
				pAccount["m_UserEXP"] = 0;
				pAccount["JPPacketStageDataAck"]["m_Score"] = JsonMapper.ToObject("[]");
				pAccount["JPPacketStorySetAck"]["m_Rotation"] = 1;
				if (((JPPacketPlayerRegisterReq)pReq).m_TutorialSkip == 0)
					pAccount["m_Tutorial"] = 0;
				StandIn.Log(m_strName + " register " + (string)pAccount["m_NickName"] + ", tutorial skip " + ((JPPacketPlayerRegisterReq)pReq).m_TutorialSkip);
				Push(pStream, JsonMapper.ToObject("[\"JPPacketUserLevelDataAck\", \"JPPacketTutorialDataAck\", \"JPPacketStageDataAck\"]"));
				// The register answer carries no name: the registered account's login answer goes first, then the mail box it empties.
				Send(pStream, SocialAnswers.Filled("JPPacketPlayerLoginAck", pAccount), JPPacketPlayerLoginAck.g_Type, 0, 0);
				Send(pStream, SocialAnswers.Filled("JPPacketMailBoxListAck", pAccount), JPPacketMailBoxListAck.g_Type, 0, 0);
			}
			else if (pReq is JPPacketStorySetReq)
			{
				// the chosen story is the one in progress
				pAccount["JPPacketStorySetAck"]["m_InProgress"] = (int)((JPPacketStorySetReq)pReq).m_Story;
				StandIn.Log(m_strName + " story " + ((JPPacketStorySetReq)pReq).m_Story);
			}
			else if (pReq is JPPacketTutorialClearReq)
			{
				// the cleared guide's bit is kept for the next login's tutorial data
				pAccount["m_Tutorial"] = (int)pAccount["m_Tutorial"] | ((JPPacketTutorialClearReq)pReq).m_TutorialType;
				StandIn.Log(m_strName + " tutorial " + ((JPPacketTutorialClearReq)pReq).m_TutorialType);
			}
			else if (pReq is JPPacketNickNameChangeReq)
			{
				JPPacketNickNameChangeAck pAck = new JPPacketNickNameChangeAck();
				pAck.m_OldNickName = (string)pAccount["m_NickName"];
				pAck.m_NewNickName = ((JPPacketNickNameChangeReq)pReq).m_NickName;
				pAccount["m_NickName"] = pAck.m_NewNickName;
				Send(pStream, pAck, JPPacketNickNameChangeAck.g_Type, pReq.m_CallbackID, 0);
				return;
			}
			else if (pReq is JPPacketBillingReserveReq)
			{
				// A price in money (a currency code or a nonzero price) marks the item as bought with money.
				JPPacketBillingReserveReq pReserve = (JPPacketBillingReserveReq)pReq;
				double dPrice;
				if (!string.IsNullOrEmpty(pReserve.m_Currency) || (double.TryParse(pReserve.m_Price, out dPrice) && dPrice > 0))
					m_RealMoneyTIDSet.Add(pReserve.m_BillingTID);
			}
			else if (pReq is JPPacketBillingVerifyReq)
			{
				// Nothing is paid here: a purchase with money is answered unpaid.
				int iTID;
				int.TryParse(((JPPacketBillingVerifyReq)pReq).m_PayInfo, out iTID);
				if (m_RealMoneyTIDSet.Contains(iTID) || m_pOwner.IsRealMoneyItem(iTID))
				{
					Send(pStream, new JPPacketBillingVerifyAck(), JPPacketBillingVerifyAck.g_Type, pReq.m_CallbackID, (short)EErrorType.EErrorType_BillingFailed);
					return;
				}
			}
			// guild lists go out before the answer, as the client reads them
			foreach (JPPacket pPush in GuildAnswers.Before(pReq, pAccount, m_pOwner))
				Send(pStream, pPush, PacketTypes.GetType(pPush.GetType()), 0, 0);
			// social claims and changes, purchases (price spent, goods given), hero and item changes are
			// recorded; their pushes (the changed heroes and pieces) go first, and the answer is built there
			foreach (Func<JPPacket, StandIn, List<JPPacket>, JPPacket> fAnswer in new Func<JPPacket, StandIn, List<JPPacket>, JPPacket>[] { SocialAnswers.Answer, ShopAnswers.Answer, ItemAnswers.Answer })
			{
				List<JPPacket> lstPush = new List<JPPacket>();
				JPPacket pAnswer = fAnswer(pReq, m_pOwner, lstPush);
				foreach (JPPacket pPush in lstPush)
					Send(pStream, pPush, PacketTypes.GetType(pPush.GetType()), 0, 0);
				if (pAnswer != null)
				{
					Send(pStream, pAnswer, PacketTypes.GetType(pAnswer.GetType()), pReq.m_CallbackID, pAnswer.m_Error);
					return;
				}
			}
			// packets the account sends ahead of a request's answer ("m_PushBefore": request name -> packet names)
			if (pAccount.ContainsKey("m_PushBefore") && pAccount["m_PushBefore"].ContainsKey(pReq.GetType().Name))
				Push(pStream, pAccount["m_PushBefore"][pReq.GetType().Name]);
			// an explore find goes out before the search answer; voyages are recorded in the ships
			List<JPPacket> lstExplore = new List<JPPacket>();
			JPPacket pExplore = ExploreAnswers.Answer(pReq, pAccount, lstExplore, m_strName);
			foreach (JPPacket pPush in lstExplore)
				Send(pStream, pPush, PacketTypes.GetType(pPush.GetType()), 0, 0);
			if (pExplore != null)
			{
				Send(pStream, pExplore, PacketTypes.GetType(pExplore.GetType()), pReq.m_CallbackID, 0);
				return;
			}
			// a party (slot) request is recorded in the account's heroes; a raid's state goes before its entry, a stage's score before its end
			ModeAnswers.Record(pReq, pAccount, m_strName);
			foreach (JPPacket pPush in ModeAnswers.Before(pReq, pAccount))
				Send(pStream, pPush, PacketTypes.GetType(pPush.GetType()), 0, 0);
			Answer(pStream, pReq);
			// the mail box comes after the login answer, which empties the client's mail list
			if (pReq is JPPacketPlayerLoginReq)
				Send(pStream, SocialAnswers.Filled("JPPacketMailBoxListAck", pAccount), JPPacketMailBoxListAck.g_Type, 0, 0);
		}

		void Answer(NetworkStream pStream, JPPacket pReq)
		{
			Type pType = pReq is JPPacketGuildLevelUpReq ? typeof(JPPacketGuildInfoUpdateAck) : PacketTypes.GetAnswer(pReq.GetType(), pReq.m_Type);
			JPPacket pAck = pType == null ? new JPPacket() : (JPPacket)Activator.CreateInstance(pType);
			if (pType != null)
			{
				PacketFiller.Echo(pReq, pAck);
				PacketFiller.Fill(pAck, Section(pAck), m_pOwner.m_Account);
			}
			Send(pStream, pAck, pType == null ? (short)(pReq.m_Type + 1) : PacketTypes.GetType(pType), pReq.m_CallbackID, 0);
		}

		/// <summary>
		/// The packets named in pList, filled from the account, each with no callback ID.
		/// </summary>
		void Push(NetworkStream pStream, JsonData pList)
		{
			for (int i = 0; i < pList.Count; ++i)
			{
				JPPacket pAck = PacketTypes.Create((string)pList[i]);
				if (pAck == null)
				{
					StandIn.Log(m_strName + " no packet class " + (string)pList[i]);
					continue;
				}
				PacketFiller.Fill(pAck, Section(pAck), m_pOwner.m_Account);
				Send(pStream, pAck, PacketTypes.GetType(pAck.GetType()), 0, 0);
			}
		}

		JsonData Section(JPPacket pAck)
		{
			string strName = pAck.GetType().Name;
			return m_pOwner.m_Account.ContainsKey(strName) ? m_pOwner.m_Account[strName] : null;
		}

		/// <summary>
		/// A long text goes out in 8192-byte pieces; only the last carries the callback ID, since
		/// the client's callback reads the whole text.
		/// </summary>
		void SendText(NetworkStream pStream, JPPacket pReq, string strText, Type pAckType)
		{
			byte[] pText = Encoding.UTF8.GetBytes(strText);
			int iOffset = 0;
			do
			{
				int iSize = Math.Min(CHUNK_SIZE, pText.Length - iOffset);
				JPPacket pAck = (JPPacket)Activator.CreateInstance(pAckType);
				pAckType.GetField("m_TotalSize").SetValue(pAck, pText.Length);
				pAckType.GetField("m_ResponseOffset").SetValue(pAck, iOffset);
				pAckType.GetField("m_ResponseSize").SetValue(pAck, iSize);
				Buffer.BlockCopy(pText, iOffset, (byte[])pAckType.GetField("m_Response").GetValue(pAck), 0, iSize);
				iOffset += iSize;
				Send(pStream, pAck, PacketTypes.GetType(pAckType), iOffset >= pText.Length ? pReq.m_CallbackID : (short)0, 0);
			}
			while (iOffset < pText.Length);
		}
	}
}
