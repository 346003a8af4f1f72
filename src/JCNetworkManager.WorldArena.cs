/*
 * Handles the client side of world arena, event dungeon, attendance, billing and explore traffic,
 * plus play-slot and crafting helpers. Each Send method builds a request packet and passes it with
 * a callback to Send, and the matching Recv handler casts the reply and copies its fields into
 * shared state, mainly m_pWorldArenaInfo, which most handlers create lazily when it is null. Most
 * handlers return without touching state when m_Error is nonzero. The near-rank and top-rank Send
 * methods empty their lists so that the Recv handlers, which only append, start from an empty
 * list. GetSlotCount sets the slot bounds that SetPlaySlot and FindSlotCharacter enforce, and
 * GetCombineItemCount builds its totals through AddReqItemCount.
 */
using System.Collections.Generic;

public partial class JCNetworkManager : JCNetworkSocket
{
	/// <summary>
	/// On success, the cooldown refresh price is rebuilt from the packet's recharge payment type
	/// and amount, and the entry ticket price is replaced with a new PriceData whose fields are not
	/// taken from the packet.
	/// </summary>
	public void RecvArenaPaymentInfoAck(JPPacket Packet)
	{
		JPPacketArenaPaymentInfoAck pAck = (JPPacketArenaPaymentInfoAck)Packet;

		if(0 != pAck.m_Error)
		{
			return;
		}

		m_pArenaInfo.m_RefreshCoolTimePrice = new PriceData();
		m_pArenaInfo.m_RefreshCoolTimePrice.m_Type = pAck.m_ArenaPointRechargePaymentTID;
		m_pArenaInfo.m_RefreshCoolTimePrice.m_Amount = pAck.m_ArenaPointRechargePaymentAmount;

		m_pArenaInfo.m_RefreshEnterTicketPrice = new PriceData();
	}

	// 월드 아레나 정보 
	public void SendWorldArenaDetailReq(JCCallbackFunc Func, int iWorldCode, long lAccountID)
	{
		// The target player is identified by world code plus account UID; RecvWorldArenaDetailAck
		// stores the reply in m_SelectUser.
		JPPacketWorldArenaDetailReq pReq = new JPPacketWorldArenaDetailReq();
		
		pReq.m_TargetWorldCode = iWorldCode;
		pReq.m_TargetAccountUID = lAccountID;
		
		Send(Func, pReq);	
	}
	/// <summary>
	/// There is no error check here. An existing m_SelectUser is reused and overwritten field by
	/// field, so a previous selection's values are replaced rather than merged.
	/// </summary>
	public void RecvWorldArenaDetailAck(JPPacket Packet)
	{
		JPPacketWorldArenaDetailAck pAck = (JPPacketWorldArenaDetailAck)Packet;

		if(m_pWorldArenaInfo.m_SelectUser == null)
		{
			m_pWorldArenaInfo.m_SelectUser = new CWorldArenaPlayerData();
		}

		m_pWorldArenaInfo.m_SelectUser.m_WorldCode = pAck.m_TargetWorldCode;
		m_pWorldArenaInfo.m_SelectUser.m_AccountUID = pAck.m_TargetAccountUID;
		m_pWorldArenaInfo.m_SelectUser.m_UserLevel = pAck.m_TargetUserLevel;
		m_pWorldArenaInfo.m_SelectUser.m_NickName = pAck.m_TargetNickName;
		m_pWorldArenaInfo.m_SelectUser.m_GuildName = pAck.m_TargetGuildName;
		m_pWorldArenaInfo.m_SelectUser.m_LeaderSlot.Set(pAck.m_TargetLeaderSlot);
		// The slot array is reallocated to the packet's length on every reply, and each element is
		// then copied in the same order.
		m_pWorldArenaInfo.m_SelectUser.m_ArenaSlot = new DB_CHARACTER_DATA[pAck.m_TargetArenaSlot.Length];
		for(int i =0; i<pAck.m_TargetArenaSlot.Length; ++i)
		{
			m_pWorldArenaInfo.m_SelectUser.m_ArenaSlot[i].Set(pAck.m_TargetArenaSlot[i]);
		}
		m_pWorldArenaInfo.m_SelectUser.m_Score  = pAck.m_TargetScore;
		m_pWorldArenaInfo.m_SelectUser.m_Rank = pAck.m_TargetRank;
		m_pWorldArenaInfo.m_SelectUser.m_Grade  = pAck.m_TargetGrade;			
	}

	/// <summary>
	/// Both the container and m_MyData are created on demand, so this reply can arrive before any
	/// other arena packet; the actual copy is done by CWorldArenaPlayerData.Set.
	/// </summary>
	public void RecvWorldArenaScoreDataAck(JPPacket Packet)
	{
		JPPacketWorldArenaScoreDataAck pInfo = (JPPacketWorldArenaScoreDataAck)Packet;
		
		if(0 != pInfo.m_Error)
		{
			return;
		}

		if(null == m_pWorldArenaInfo)
		{
			m_pWorldArenaInfo = new WorldArenaInfo();
		}
		if(null == m_pWorldArenaInfo.m_MyData)
		{
			m_pWorldArenaInfo.m_MyData = new CWorldArenaPlayerData();
		}
		m_pWorldArenaInfo.m_MyData.Set(pInfo);
	}

	/// <summary>
	/// Uses two passes over the packet. The first counts entries with a nickname so the array can
	/// be sized exactly, and the second fills it. For example, five entries with two blank
	/// nicknames give a three-element array.
	/// </summary>
	public void RecvWorldArenaRankerDataAck(JPPacket Packet)
	{
		JPPacketWorldArenaRankerDataAck pInfo = (JPPacketWorldArenaRankerDataAck)Packet;

		if(0 != pInfo.m_Error)
		{
			return;
		}

		if(null == m_pWorldArenaInfo)
		{
			m_pWorldArenaInfo = new WorldArenaInfo();
		}

		int iRankerCount = 0;
		// 랭커 수 체크
		for(int i = 0 ; i < pInfo.m_DataCount ; ++i)
		{		
			// 닉네임 이 누락된것은 제외
			if(string.IsNullOrEmpty(pInfo.m_Data[i].m_NickName))
			{
				continue;
			}
			
			iRankerCount++;
		}
		
		// With no named entries, the method returns early, and the previous m_RankerCount and
		// m_pRankerData stay as they were.
		if(0 == iRankerCount)
		{			
			return;
		}
		
		m_pWorldArenaInfo.m_RankerCount = iRankerCount;
		m_pWorldArenaInfo.m_pRankerData = new CWorldArenaPlayerData[iRankerCount];	
		
		iRankerCount = 0;
		for(int i = 0 ; i < pInfo.m_DataCount ; ++i)
		{
			// 닉네임 이 누락된것은 제외
			if(string.IsNullOrEmpty(pInfo.m_Data[i].m_NickName))
			{
				continue;
			}
			
			m_pWorldArenaInfo.m_pRankerData[iRankerCount] = new CWorldArenaPlayerData();
			m_pWorldArenaInfo.m_pRankerData[iRankerCount].Set(pInfo.m_Data[i]);
			
			iRankerCount++;
		}
		
		// 랭크 순서로 정렬
		for(int i = 0 ; i < m_pWorldArenaInfo.m_RankerCount - 1 ; ++i)
		{
			// Exchange sort: each position i is compared with every later entry and swapped
			// whenever the later one belongs first. Any positive rank goes before rank 0, and
			// nonzero ranks go in ascending order. For example, ranks [0,3,1] become [3,0,1], then
			// [1,0,3], then [1,3,0], so unranked entries end up last.
			CWorldArenaPlayerData data = null;
			bool bChange = false;
			for(int iNext = i+1 ;iNext < m_pWorldArenaInfo.m_RankerCount ; ++iNext)
			{
				// Reset for every comparison so that an earlier swap cannot force another one.
				bChange = false;
				if(m_pWorldArenaInfo.m_pRankerData[i].m_Rank == 0 
				   && m_pWorldArenaInfo.m_pRankerData[iNext].m_Rank > 0)
				{
					bChange = true;
				}
				else if(m_pWorldArenaInfo.m_pRankerData[i].m_Rank != 0 
				    && m_pWorldArenaInfo.m_pRankerData[iNext].m_Rank != 0 
				    && m_pWorldArenaInfo.m_pRankerData[i].m_Rank > m_pWorldArenaInfo.m_pRankerData[iNext].m_Rank)
				{
					bChange = true;
				}				
					
				if(bChange)
				{
					data = m_pWorldArenaInfo.m_pRankerData[i];
					m_pWorldArenaInfo.m_pRankerData[i] = m_pWorldArenaInfo.m_pRankerData[iNext];
					m_pWorldArenaInfo.m_pRankerData[iNext] = data;
					
				}
				
			}
		}
	}

	/// <summary>
	/// Two passes again. Entries with a character TID of zero or less are dropped, and kept entries
	/// with a nonzero m_State are also counted for the current-league list. For example, TIDs
	/// [10,0,12] with states [1,0,0] give two banned entries, one of them current-league.
	/// </summary>
	public void RecvWorldArenaBanDataAck(JPPacket Packet)
	{
		JPPacketWorldArenaBanDataAck pInfo = (JPPacketWorldArenaBanDataAck)Packet;
		
		if(0 != pInfo.m_Error)
		{
			return;
		}

		int iBanCount = 0;
		int iNowLeagueBanCount = 0;
		for(int i=0; i<pInfo.m_DataCount; ++i)
		{
			if(0 >= pInfo.m_Data[i].m_CharacterTID)
			{
				continue;
			}
			
			iBanCount++;
			
			if(0 != pInfo.m_Data[i].m_State)
			{
				iNowLeagueBanCount++;
			}
		}

		if(null == m_pWorldArenaInfo)
		{
			m_pWorldArenaInfo = new WorldArenaInfo();
		}

		// Both arrays are replaced on every successful reply, so a reply with no valid entries
		// leaves empty arrays instead of the old data.
		m_pWorldArenaInfo.m_BanCharacterInfo = new WORLD_ARENA_BAN_DATA[iBanCount];
		m_pWorldArenaInfo.m_NowLeagueBanCharacterInfo = new WORLD_ARENA_BAN_DATA[iNowLeagueBanCount];

		iBanCount = 0;
		iNowLeagueBanCount = 0;
		for(int i=0; i<pInfo.m_DataCount; ++i)
		{
			if(0 >= pInfo.m_Data[i].m_CharacterTID)
			{
				continue;
			}

			// An entry with nonzero m_State is copied into both arrays, not just the
			// current-league one.
			m_pWorldArenaInfo.m_BanCharacterInfo[iBanCount].Set(pInfo.m_Data[i]);
			iBanCount++;

			if(0 != pInfo.m_Data[i].m_State)
			{
				m_pWorldArenaInfo.m_NowLeagueBanCharacterInfo[iNowLeagueBanCount].Set(pInfo.m_Data[i]);
				iNowLeagueBanCount++;
			}
		}
	}

	public void RecvWorldArenaCoinDataAck(JPPacket Packet)
	{
		JPPacketWorldArenaCoinDataAck pAck = (JPPacketWorldArenaCoinDataAck)Packet;
		
		if(0 != pAck.m_Error)
		{
			return;
		}
		if(null == m_pWorldArenaInfo)
		{
			m_pWorldArenaInfo = new WorldArenaInfo();
		}
		m_pWorldArenaInfo.Set(pAck);
	}

	public void SendWorldArenaEnterReq(JCCallbackFunc Func)
	{
		JPPacketWorldArenaEnterReq pReq = new JPPacketWorldArenaEnterReq();
		Send(Func, pReq);	
	}

	/// <summary>
	/// The nickname and level come from this manager's own account fields rather than from the
	/// packet. The guild name is written only when m_pMyGuild exists; otherwise whatever guild name
	/// m_MyData already held is kept.
	/// </summary>
	public void RecvWorldArenaEnterAck(JPPacket Packet)
	{
		JPPacketWorldArenaEnterAck pAck = (JPPacketWorldArenaEnterAck)Packet;

		if(0 != pAck.m_Error)
		{		
			return;
		}
		
		if(null == m_pWorldArenaInfo)
		{
			m_pWorldArenaInfo = new WorldArenaInfo();
		}
		
		if(null == m_pWorldArenaInfo.m_MyData)
		{
			m_pWorldArenaInfo.m_MyData = new CWorldArenaPlayerData();
		}
		
		m_pWorldArenaInfo.m_MyData.m_NickName = m_NickName;
		if(null != m_pMyGuild)
		{
			m_pWorldArenaInfo.m_MyData.m_GuildName = m_pMyGuild.m_GuildName;
		}		

		m_pWorldArenaInfo.m_MyData.m_UserLevel = m_UserLevel;
	}

	public void RecvWorldArenaLastRewardInfoAck(JPPacket Packet)
	{
		// The error check only applies when the cast succeeds. The lambda captures Ack and hands
		// it to the popup once UIManager supplies it.
		JPPacketWorldArenaLastRewardInfoAck Ack = Packet as JPPacketWorldArenaLastRewardInfoAck;
		if(null != Ack)
		{
			if(0 != Ack.m_Error)
			{
				return;
			}
		}

		UIManager.Instance().AddUI("CombineArenaRewardPopupUI", (UIBase pUi, int iSel) => {
			CombineArenaRewardPopupUI pCombineArenaRewardPopUI = pUi as CombineArenaRewardPopupUI;
			if(null != pCombineArenaRewardPopUI)
			{
				pCombineArenaRewardPopUI.SettingReward(Ack);
			}
		});
	}

	/// <summary>
	/// Fills the request from every owned character's world arena play slot. Stored slots are
	/// 1-based, with 0 meaning not placed, so slot 3 writes index 2. If two characters share a
	/// slot, the one enumerated later overwrites the earlier one.
	/// </summary>
	public void SendWorldArenaSlotReq(JCCallbackFunc Func)
	{
		JPPacketWorldArenaSlotReq pReq = new JPPacketWorldArenaSlotReq();

		int iPlaySlot = 0;
		foreach(JCItemCharacter pCharacter in m_ItemCharacterDic.Values)
		{
			iPlaySlot = pCharacter.m_PlaySlot[(int)EPlaySlotType.EPlaySlotType_WorldArena];
			if(0 == iPlaySlot)
			{
				continue;
			}
			
			// Limits writes to indices 0 to 5, which matches the six slots GetSlotCount reports
			// for world arena.
			if(iPlaySlot-1 >= 6)
			{
				continue;
			}

			pReq.m_CharacterTID[iPlaySlot-1] = pCharacter.m_TID;
		}

		Send(Func, pReq);
	}

	public void RecvWorldArenaSlotAck(JPPacket Packet)
	{
		JPPacketWorldArenaSlotAck pAck = (JPPacketWorldArenaSlotAck)Packet;

		if(pAck.m_Error != 0)
		{
			return;
		}

	}

	// 내 주변 순위
	public void SendWorldArenaMyRankReq(JCCallbackFunc Func)
	{
		// The near-rank list is emptied right after sending because RecvWorldArenaMyRankAck only
		// appends. This call also creates m_pWorldArenaInfo if needed, and the handler relies on
		// it being there.
		JPPacketWorldArenaMyRankReq pReq = new JPPacketWorldArenaMyRankReq();
		Send(Func, pReq);	

		if(null == m_pWorldArenaInfo)
		{
			m_pWorldArenaInfo = new WorldArenaInfo();
		}

		m_pWorldArenaInfo.m_pNearRankListData.Clear();
		m_pWorldArenaInfo.m_NearRankListCount = 0;
	}

	public void RecvWorldArenaMyRankAck(JPPacket Packet)
	{
		JPPacketWorldArenaMyRankAck pAck = (JPPacketWorldArenaMyRankAck)Packet;			

		if(0 != pAck.m_Error)
		{
			return;
		}

		// Entries without a nickname are skipped. The count is taken from the list afterwards, so
		// it reflects only the kept entries.
		for(int i=0; i<pAck.m_DataCount; ++i)
		{
			if(string.IsNullOrEmpty(pAck.m_Data[i].m_NickName))
			{
				continue;
			}

			CWorldArenaPlayerData data = new CWorldArenaPlayerData();
			data.Set(pAck.m_Data[i]);

			m_pWorldArenaInfo.m_pNearRankListData.Add(data);
		}//!for
		m_pWorldArenaInfo.m_NearRankListCount = m_pWorldArenaInfo.m_pNearRankListData.Count;
		// Sorted with SortWorldArenaRank, which, unlike the ranker exchange sort, places rank 0
		// ahead of rank 1.
		m_pWorldArenaInfo.m_pNearRankListData.Sort(SortWorldArenaRank);
	}
	
	// 월드 아레나 탑 랭킹
	public void SendWorldArenaTopRankReq(JCCallbackFunc Func)
	{
		// Same pattern as the near-rank request: it sends, then clears the list the handler
		// appends to.
		JPPacketWorldArenaTopRankReq pReq = new JPPacketWorldArenaTopRankReq();
		Send(Func, pReq);		

		if(null == m_pWorldArenaInfo)
		{
			m_pWorldArenaInfo = new WorldArenaInfo();
		}
		m_pWorldArenaInfo.m_pTopRankListData.Clear();
		m_pWorldArenaInfo.m_TopRankListCount = 0;
	}
	
	public void RecvWorldArenaTopRankAck(JPPacket Packet)
	{
		// Appends named entries only, then records the count and sorts by SortWorldArenaRank.
		JPPacketWorldArenaTopRankAck pAck = (JPPacketWorldArenaTopRankAck)Packet;			
		
		if(0 != pAck.m_Error)
		{
			return;
		}
		
		for(int i=0; i<pAck.m_DataCount; ++i)
		{
			if(string.IsNullOrEmpty(pAck.m_Data[i].m_NickName))
			{
				continue;
			}
			
			CWorldArenaPlayerData data = new CWorldArenaPlayerData();
			data.Set(pAck.m_Data[i]);
			
			m_pWorldArenaInfo.m_pTopRankListData.Add(data);
		}//!for
		m_pWorldArenaInfo.m_TopRankListCount = m_pWorldArenaInfo.m_pTopRankListData.Count;
		m_pWorldArenaInfo.m_pTopRankListData.Sort(SortWorldArenaRank);
	}


	/// <summary>
	/// Comparator for List.Sort. Entries without a nickname sort after named ones, and two unnamed
	/// entries compare equal. Named entries compare by plain ascending rank, so ranks 0 and 5 give
	/// -1 and rank 0 comes first.
	/// </summary>
	public int SortWorldArenaRank(CWorldArenaPlayerData pRank0, CWorldArenaPlayerData pRank1)
	{
		if(string.IsNullOrEmpty(pRank0.m_NickName) && string.IsNullOrEmpty(pRank1.m_NickName))
		{
			return 0;
		}
		
		if(string.IsNullOrEmpty(pRank0.m_NickName))
		{
			return 1;
		}
		
		if(string.IsNullOrEmpty(pRank1.m_NickName))
		{
			return -1;
		}
		
		return pRank0.m_Rank.CompareTo(pRank1.m_Rank);
	}

	// 월드 아레나 등급 정보
	public void SendWorldArenaGradeReq(JCCallbackFunc Func)
	{
		JPPacketWorldArenaGradeReq pReq = new JPPacketWorldArenaGradeReq();
		Send(Func, pReq);		
	}
		
	public void RecvWorldArenaGradeAck(JPPacket Packet)
	{
		JPPacketWorldArenaGradeAck pAck = (JPPacketWorldArenaGradeAck)Packet;			
		
		if(0 != pAck.m_Error)
		{
			return;
		}
		
		if(null == m_pWorldArenaInfo)
		{
			m_pWorldArenaInfo = new WorldArenaInfo();
		}
		
		// The count and the array are both taken directly from m_DataCount, and the array is
		// replaced on every successful reply.
		m_pWorldArenaInfo.m_GradeInfoListCount = pAck.m_DataCount;		
		m_pWorldArenaInfo.m_pGradeInfoData = new WORLD_ARENA_GRADE_DATA[pAck.m_DataCount];	
		for(int i=0; i<pAck.m_DataCount; ++i)
		{
			m_pWorldArenaInfo.m_pGradeInfoData[i].Set(pAck.m_Data[i]);
		}
	}

	// 월드 아레나 충전하기
	public void SendWorldArenaRechargeReq(JCCallbackFunc Func)
	{
		JPPacketWorldArenaRechargeReq pReq = new JPPacketWorldArenaRechargeReq();
		Send(Func, pReq);			
	}

	public void RecvWorldArenaRechargeAck(JPPacket Packet)
	{
		JPPacketWorldArenaRechargeAck pAck = (JPPacketWorldArenaRechargeAck)Packet;

		if(0 != pAck.m_Error)
		{
			return;
		}

	}

	// 밴
	public void SendWorldArenaBanReq(int[] iCharacterTID, JCCallbackFunc Func)
	{
		// The TIDs are copied element by element into a new array, so changing the caller's array
		// after this call does not alter the packet.
		JPPacketWorldArenaBanReq pReq = new JPPacketWorldArenaBanReq();
		pReq.m_CharacterTID = new int[iCharacterTID.Length];
		for(int i = 0; i < iCharacterTID.Length; ++i)
		{
			pReq.m_CharacterTID[i] = iCharacterTID[i];
		}

		Send(Func, pReq);			
	}

	public void RecvWorldArenaBanAck(JPPacket Packet)
	{
		JPPacketWorldArenaBanAck pAck = (JPPacketWorldArenaBanAck)Packet;

		if(0 != pAck.m_Error)
		{			
			return;
		}

	}

	// 전투 시작
	public void SendWorldArenaBattleStartReq(JCCallbackFunc Func)
	{
		JPPacketWorldArenaBattleStartReq pReq = new JPPacketWorldArenaBattleStartReq();
		Send(Func, pReq);			
	}

	public void RecvWorldArenaBattleStartAck(JPPacket Packet)
	{
		JPPacketWorldArenaBattleStartAck pAck = (JPPacketWorldArenaBattleStartAck)Packet;

		if(0 != pAck.m_Error)
		{	
			return;
		}

		if(null == m_pWorldArenaInfo)
		{
			m_pWorldArenaInfo = new WorldArenaInfo();
		}
		// All battle-start fields are copied by WorldArenaInfo.Set.
		m_pWorldArenaInfo.Set(pAck);
	}

	// 전투 종료
	public void SendWorldArenaBattleEndReq(JCCallbackFunc Func)
	{
		JPPacketWorldArenaBattleEndReq pReq = new JPPacketWorldArenaBattleEndReq();
		Send(Func, pReq);		
	}
		
	public void RecvWorldArenaBattleEndAck(JPPacket Packet)
	{
		JPPacketWorldArenaBattleEndAck pAck = (JPPacketWorldArenaBattleEndAck)Packet;			
		
		if(0 != pAck.m_Error)
		{			
			return;
		}

		if(null == m_pWorldArenaInfo)
		{
			m_pWorldArenaInfo = new WorldArenaInfo();
		}

		if(null == m_pWorldArenaInfo.m_MyData)
		{
			m_pWorldArenaInfo.m_MyData = new CWorldArenaPlayerData();
		}

		// Must run before m_MyData.Set, because Set overwrites m_Score. For example, an old score
		// of 1200 and a packet score of 1235 give a change of 35.
		CombineArenaResultUI.m_ChageScore = pAck.m_Score - m_pWorldArenaInfo.m_MyData.m_Score;

		m_pWorldArenaInfo.m_MyData.Set(pAck);
	}

	public void RecvEventDungeonDataAck(JPPacket Packet)
	{
		JPPacketEventDungeonDataAck pAck = (JPPacketEventDungeonDataAck)Packet;
		// The leave time is the current tick count plus the packet's remaining time, so it becomes
		// an absolute deadline.
		m_EventStageID = (short)pAck.m_EventDungeonStage;
		m_EventStageLeaveTime = GetNowTicks() + pAck.m_EventDungeonTime;
		
		EventStartUI pPopupUI = UIManager.Instance().GetUI("EventStartUI") as EventStartUI;
		// Stage 0 together with an open EventStartUI makes the popup reinitialize itself.
		if(0 == m_EventStageID && null != pPopupUI)
		{
			pPopupUI.PopuiInitEventStartUI();
		}
	}

	public void SendEventDungeonStartReq(JCCallbackFunc pFunc)
	{
		JPPacketEventDungeonStartReq pReq = new JPPacketEventDungeonStartReq();
		// Always asks for the stage after the stored one: a stored stage of 3 requests stage 4.
		pReq.m_EventDungeonStage = m_EventStageID + 1;
		
		Send(pFunc, pReq);
	}

	public void RecvEventDungeonStartAck(JPPacket Packet)
	{
		JPPacketEventDungeonStartAck pAck = (JPPacketEventDungeonStartAck)Packet;

		int iIndex = 0;
		// Clears the first 50 entries of both reward arrays before RewardFilter runs, so rewards
		// from the previous run are not shown again.
		for(iIndex = 0; iIndex < 50; iIndex++)
		{
			m_RandomReward[iIndex].m_ItemTID = 0;
			m_RandomReward[iIndex].m_ItemCount = 0;
			m_FixedReward[iIndex].m_ItemTID = 0;
			m_FixedReward[iIndex].m_ItemCount = 0;
		}

		RewardFilter();
	}

	public void SendEventDungeonEndReq(JCCallbackFunc pFunc)
	{
		JPPacketEventDungeonEndReq pReq = new JPPacketEventDungeonEndReq();
		Send(pFunc, pReq);
	}

	public void RecvEventDungeonEndAck(JPPacket Packet)
	{
		JPPacketEventDungeonEndAck pAck = (JPPacketEventDungeonEndAck)Packet;

		int iIndex = 0;
		// Only the first m_RewardCount random-reward entries are written. Entries past that keep
		// the zeros written when the run started.
		for(iIndex = 0; iIndex < pAck.m_RewardCount; iIndex++)
		{
			m_RandomReward[iIndex].m_ItemTID = pAck.m_Reward[iIndex].m_ItemTID;
			m_RandomReward[iIndex].m_ItemCount = pAck.m_Reward[iIndex].m_ItemCount;
		}
		m_EventStageID = (short)pAck.m_OpenEventDungeonStage;
		m_iEndGameScore = pAck.m_Score;
		RewardFilter();
	}



	public void SendAttendanceReq(JCCallbackFunc pFunc)
	{
		JPPacketAttendanceReq pReq = new JPPacketAttendanceReq();
		Send(pFunc, pReq);
	}

	public void RecvAttendanceAck(JPPacket Packet)
	{
		JPPacketAttendanceAck pAck = (JPPacketAttendanceAck)Packet;

		if(0 != pAck.m_Error)
		{
			return;
		}

		// m_iAttendanceLastDay starts at 28 and can only be lowered below.
		m_iAttendanceType = pAck.m_AttendanceType;
		m_iAttendanceDayCount = pAck.m_AttendanceDayCount;
		m_iAttendanceMonth = pAck.m_Month;
		m_iAttendanceLastDay = 28;		
		m_bRecvAttnedance = true;

		int iLastDay = 0;
		List<AttendanceReward> pAttendRewardNormalList = DataManager.Instance().m_AttendRewardNormalList;
		// Finds the highest reward day among normal rewards whose m_iOrder equals the current
		// month.
		for(int i=0; i<pAttendRewardNormalList.Count; ++i)
		{	
			if(pAttendRewardNormalList[i].m_iOrder == m_iAttendanceMonth &&
			   pAttendRewardNormalList[i].m_iDay > iLastDay)
			{
				iLastDay = pAttendRewardNormalList[i].m_iDay;
			}
		}
		// Together with the next check, this makes the last day the smaller of 28 and the month's
		// highest reward day. For example, rewards up to day 25 with a day count of 27 give a last
		// day of 25 and a day count of 25, while rewards up to day 31 cap at 28.
		if(iLastDay > m_iAttendanceLastDay)
		{
			iLastDay = m_iAttendanceLastDay;
		}
		if(iLastDay < m_iAttendanceLastDay)
		{
			m_iAttendanceLastDay = iLastDay;
		}
		if(m_iAttendanceDayCount > m_iAttendanceLastDay)
		{
			m_iAttendanceDayCount = m_iAttendanceLastDay;
		}
		// 출석 일수가 0일 경우는 없어야 함 
		if(0 >= m_iAttendanceLastDay)
		{
			m_iAttendanceType = 0;
		}

		// The flag is true only when the server reports the reward as received now and the type is
		// still positive.
		if(pAck.m_NowRecv == 1 && m_iAttendanceType > 0)
		{
			m_bNowRecvAttendanceReward = true;
		}
		else
		{
			m_bNowRecvAttendanceReward = false;
		}
	}



	public void RecvEventAttendanceAck(JPPacket Packet)
	{
		JPPacketEventAttendanceAck pAck = (JPPacketEventAttendanceAck)Packet;

		int iIndex = 0;
		int iFirstIndex = 0;
		int iSecondIndex = 0;
		bool bRewardAvailableCheck = false;
		
		// The 21 reward items are mapped onto seven days of three items each: day is index / 3 and
		// item slot is index % 3, so index 7 goes to [2,1].
		for(iIndex = 0; iIndex < 21; iIndex++)
		{
			iFirstIndex = iIndex / 3;
			iSecondIndex = iIndex % 3;

			m_iSevenDayRewardID[iFirstIndex, iSecondIndex] = pAck.m_RewardItem[iIndex].m_ItemTID;
			m_iSevenDayRewardCount[iFirstIndex, iSecondIndex] = pAck.m_RewardItem[iIndex].m_ItemCount;

			if(m_iSevenDayRewardID[iFirstIndex, iSecondIndex] > 0)
			{
				bRewardAvailableCheck = true;
			}
		}

		m_iSevenDayGetReward = pAck.m_RecvCount;
		m_iSevenDayAttendType = pAck.m_AttendanceType;

		// If no item has a positive TID, the type is forced to 0.
		if(bRewardAvailableCheck == false)
		{
			m_iSevenDayAttendType = 0;
		}

		// This only ever sets the flag to true, so a true value left by an earlier reply stays
		// true here.
		if(pAck.m_RecvFlag == 1 && m_iSevenDayAttendType > 0)
		{
			m_bGetSevenDayReward = true;
		}
	}

	/// <summary>
	/// Caches the TID of the character in leader slot 0, with 0 meaning not cached. When no leader
	/// is placed, 0 is returned and nothing is cached, so the lookup repeats on the next call. Once
	/// set, the cache is not refreshed by this method.
	/// </summary>
	public int GetLeaderIndex()
	{
		if(0 == m_iLeaderIndex)
		{
			JCItemCharacter pItem = FindSlotCharacter(EPlaySlotType.EPlaySlotType_Leader, 0);
			if(null == pItem)
			{
				return 0;
			}
			m_iLeaderIndex = pItem.m_TID;
		}

		return m_iLeaderIndex;
	}

	public short GetClearWorld()
	{
		return m_ClearWorldID;
	}

	public short GetClearTheme()
	{
		return m_ClearThemeID;
	}

	public short GetClearStage()
	{
		return m_ClearStageID;
	}


	/// <summary>
	/// The checks run in order and the first match wins. Any unrecognized type returns 0, which
	/// makes SetPlaySlot accept only 0 and makes FindSlotCharacter always return null.
	/// </summary>
	public int GetSlotCount(EPlaySlotType eSlotType)
	{
		if(EPlaySlotType.EPlaySlotType_Stage == eSlotType)
		{
			return 5;
		}
		// 레이드
		else if(DataManager.Instance().IsRaidType(eSlotType))
		{
			return 8;
		}
		// 리더
		else if(EPlaySlotType.EPlaySlotType_Leader == eSlotType)
		{
			return 1;
		}
		// 정벌전
		else if(EPlaySlotType.EPlaySlotType_Conquest == eSlotType)
		{
			return 5;
		}
		else if(EPlaySlotType.EPlaySlotType_ConquestRaid == eSlotType)
		{
			return 6;
		}
		// 결투장
		else if(EPlaySlotType.EPlaySlotType_Arena == eSlotType)
		{
			return 5;
		}
		else if(EPlaySlotType.EPlaySlotType_WorldArena == eSlotType)
		{
			return 6;
		}
		// 캐릭같은경우일반던전
		else if(DataManager.Instance().IsDungeonType(eSlotType))
		{
			return 5;
		}
		else if(DataManager.Instance().IsDailyDungeonType(eSlotType))
		{
			return 5;
		}		
		else if(EPlaySlotType.EPlaySlotType_Tutorial == eSlotType)
		{
			return 5;
		}
		// 길드 레이드
		else if(DataManager.Instance().IsGuildWarType(eSlotType))
		{
			return 5;
		}
		// 소모원정대
		// EPlaySlotType으로는 5개만 넣으면 되나 횟수차감등 연출이 필요해서 한슬롯더줌
		// 따라서 길드 도우미를 포함한 6개
		else if(DataManager.Instance().IsExploreType(eSlotType))
		{
			return 6;
		}
		// 일일던전
		else if(DataManager.Instance().IsDailyDungeonType(eSlotType))
		{
			return 5;
		}
		else if(EPlaySlotType.EPlaySlotType_GuildMazeHelper == eSlotType)
		{
			return 2;
		}
		else if(EPlaySlotType.EPlaySlotType_GuildMaze == eSlotType)
		{
			return 4;
		}	

		return 0;
	}	

	public void SetPlaySlot(EPlaySlotType eSlotType, JCItemCharacter pOwner, int iSlot)
	{
		// Stored slots are 1-based and 0 clears a slot, so the valid range is 0 to the slot count
		// inclusive. For world arena's six slots, values 0 to 6 pass and 7 is ignored.
		if(null == pOwner || iSlot < 0 || iSlot > GetSlotCount(eSlotType))
			return;

		pOwner.m_PlaySlot[(int)eSlotType] = (byte)iSlot;
	}

	public JCItemCharacter FindSlotCharacter(EPlaySlotType eSlotType, int iSlotNum)
	{
		// Takes a 0-based slot number and converts it to the 1-based stored value. It returns the
		// first character enumerated with that value.
		if(iSlotNum < 0 || iSlotNum >= GetSlotCount(eSlotType))
			return null;

		iSlotNum += 1;

		foreach(JCItemCharacter pItem in m_ItemCharacterDic.Values)
		{
			if(pItem.m_PlaySlot[(int)eSlotType] == iSlotNum)
			{
				return pItem;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns 1 when the item can be made from owned materials, allowing one level of
	/// sub-crafting, and 0 otherwise. For each of up to four ingredients, the owned amount up to
	/// the requirement is counted. Any shortfall must be covered by that ingredient's own recipe,
	/// scaled by the shortfall. For example, needing 5 A while holding 2 adds A:2, and if A needs 4
	/// B, adds B:12. All totals are then checked against inventory.
	/// </summary>
	public int GetCombineItemCount(int iItemID)
	{
		ItemUpgradeRequirementData pReqData = DataManager.Instance().GetItemUpgradeRequirementData(iItemID);
		if(null == pReqData)
		{			
			return 0;
		}	

		// Both lists are rebuilt on each call, and AddReqItemCount merges totals into them.
		m_pCombineReqID.Clear();
		m_pCombineReqCount.Clear();

		int iIndex = 0;
		int iIngredientIndex = 0;
		int iLackCount = 0;
		bool bIngredientCheck = false;
		for(iIndex = 0; iIndex < 4; iIndex++)
		{
			if(pReqData.iReqItemID[iIndex] == 0)
			{
				continue;
			}

			JCItemMaterial pItem = JCNetworkManager.Instance.GetItemMaterialInfo(pReqData.iReqItemID[iIndex]);

			if(pItem == null)
			{
				iLackCount = pReqData.iReqItemCount[iIndex];
			}
			else
			{
				iLackCount = pReqData.iReqItemCount[iIndex] - pItem.m_Count;
			
				if(iLackCount > 0)
				{
					AddReqItemCount(pReqData.iReqItemID[iIndex], pItem.m_Count);
				}
				else
				{
					AddReqItemCount(pReqData.iReqItemID[iIndex], pReqData.iReqItemCount[iIndex]);
				}
			}

			ItemUpgradeRequirementData pCheckItem = DataManager.Instance().GetItemUpgradeRequirementData(pReqData.iReqItemID[iIndex]);

			// Returns 0 when a missing ingredient has no recipe, or when its recipe lists no
			// ingredients.
			if(iLackCount > 0)
			{
				bIngredientCheck = false;

				if(null == pCheckItem)
				{
					return 0;
				}

				// 제조준비가 가능한지 체크
				for(iIngredientIndex = 0; iIngredientIndex < 4; iIngredientIndex++)
				{
					if(pCheckItem.iReqItemID[iIngredientIndex] == 0)
					{
						continue;
					}

					AddReqItemCount(pCheckItem.iReqItemID[iIngredientIndex], pCheckItem.iReqItemCount[iIngredientIndex] * iLackCount);
					bIngredientCheck = true;
				}

				if(bIngredientCheck == false)
				{
					// 제작 준비 재료가 없으므로 실패한다.
					return 0;
				}
			}			
		}

		// Empty when every requirement slot is 0, and also when an ingredient has no stock and its
		// recipe adds nothing.
		if(m_pCombineReqID.Count == 0)
		{
			return 0;
		}

		// The final check is per merged ID, so an ingredient needed both directly and for
		// sub-crafting must cover the combined total.
		for(iIndex = 0; iIndex < m_pCombineReqID.Count; iIndex++)
		{
			JCItemMaterial pItem = JCNetworkManager.Instance.GetItemMaterialInfo(m_pCombineReqID[iIndex]);

			if(null == pItem)
			{
				return 0;
			}

			if(pItem.m_Count < m_pCombineReqCount[iIndex])
			{
				return 0;
			}
		}

		return 1;
	}

	/// <summary>
	/// Parallel lists that share indices. A repeated ID adds to its existing count instead of
	/// adding a new entry, and a zero ID or zero count is ignored.
	/// </summary>
	public void AddReqItemCount(int iID, int iReqCount)
	{
		if(iID == 0 || iReqCount == 0)
		{
			return;
		}

		int iIndex = 0;

		for(iIndex = 0; iIndex < m_pCombineReqID.Count; iIndex++)
		{
			if(m_pCombineReqID[iIndex] == iID)
			{
				m_pCombineReqCount[iIndex] += iReqCount;
				return;
			}
		}

		m_pCombineReqID.Add(iID);
		m_pCombineReqCount.Add(iReqCount);
	}


	public void SendBillingReserveReq(JCCallbackFunc pFunc, int BillingTID, string Currency, string Price)
	{
		JPPacketBillingReserveReq pReq = new JPPacketBillingReserveReq();
		DataManager.Log("SendBillingReserveReq() " + BillingTID + ", " + Currency + ", " + Price);
		pReq.m_BillingTID = BillingTID;
		pReq.m_Currency = Currency;
		pReq.m_Price = Price;

		Send(pFunc, pReq);
	}

	public void RecvBillingReserveAck(JPPacket Packet)
	{
		JPPacketBillingReserveAck pAck = (JPPacketBillingReserveAck)Packet;

		if(0 != pAck.m_Error)
		{		
			return;
		}
		
		// The reserved order ID is stored only when the reply has no error.
		m_sReservationID = pAck.m_ReservedOrderID;


	}

	public void SendBillingVerifyReq(JCCallbackFunc pFunc, string payInfo)
	{
		JPPacketBillingVerifyReq pReq = new JPPacketBillingVerifyReq();
		DataManager.Log("SendBillingVerifyReq()");
		pReq.m_DeviceType = DataManager.Instance().m_MarketID;
		pReq.m_PayInfo = payInfo;

		// The billing item list is emptied when verification is sent, and again when a successful
		// reply arrives.
		m_lstBillingItem.Clear();

		Send(pFunc, pReq);
	}

	public void RecvBillingVerifyAck(JPPacket Packet)
	{
		JPPacketBillingVerifyAck pAck = (JPPacketBillingVerifyAck)Packet;

		if(0 != pAck.m_Error)
		{			
			return;
		}

		m_lstBillingItem.Clear();

		bool isNewItem = true;

		// Merges reward lines by item TID. pAddItem is used as scratch: each existing entry is
		// copied into it until one matches, and the match is then replaced at the same index with
		// the summed count. For example, A×2, B×1, A×3 become [A×5, B×1].
		for(int iResult = 0; iResult < pAck.m_DataCount; iResult++)
		{			
			ITEM_BASE_DATA pAddItem = new ITEM_BASE_DATA();
			isNewItem = true;

			for(int i=0; i<m_lstBillingItem.Count; ++i)
			{
				pAddItem.Set(m_lstBillingItem[i]);
				
				if(pAddItem.m_ItemTID == pAck.m_Data[iResult].m_ItemTID)
				{
					pAddItem.m_ItemCount = pAddItem.m_ItemCount + pAck.m_Data[iResult].m_ItemCount;
					m_lstBillingItem.RemoveAt(i);
					m_lstBillingItem.Insert(i, pAddItem);
					
					isNewItem = false;
					break;
				}
			
			}

			// With no match, the scratch object is overwritten with the packet line and appended.
			if(isNewItem == true)
			{
				pAddItem.Set(pAck.m_Data[iResult]);
				m_lstBillingItem.Add(pAddItem);
			}
		}
		
		// After the merge, rolling banner filtering is rerun and the package popup, if open, is
		// re-initialized.
		DataManager.Instance().RollingBannerFiltering(false);

		PackagePopupUI pPackagePopup = UIManager.Instance().GetUI("PackagePopupUI") as PackagePopupUI;
		if(null != pPackagePopup)
		{
			pPackagePopup.Init(0);
		}		
	}



	///////////////////////////////
	// 소모원정대 NEW
	public void SendExploreStatusReq(JCCallbackFunc pFunc)
	{
		// After sending, fills any null ship entries among the first five so the handler and UI
		// can read them without null checks.
		JPPacketExploreStatusReq pReq = new JPPacketExploreStatusReq();
		Send(pFunc, pReq);

		// m_ExploreShipDesc도 초기화 한다.
		for(int i=0; i < 5 ; ++i)
		{
			if(null == m_pExploreMyData.m_ExploreShipDesc[i])
			{
				m_pExploreMyData.m_ExploreShipDesc[i] = new MyShipData();
			}

		}
	}

	public void RecvExploreStatusAck(JPPacket Packet)
	{
		JPPacketExploreStatusAck pAck = (JPPacketExploreStatusAck)Packet;
			
		if(0 != pAck.m_Error)
		{			
			return;
		}	

		m_bNewExplore = false;

		int tmpPoint = m_pExploreMyData.m_ExploreCurPoint;

		// Copies five ship entries in fixed order. The finish time is stored twice: once as the
		// current tick count plus the packet value, and once as the raw packet value.
		for(int i=0; i<5 ; ++i)
		{	
			if(null == m_pExploreMyData.m_ExploreShipDesc[i])
			{
				m_pExploreMyData.m_ExploreShipDesc[i] = new MyShipData();
			}
		
			m_pExploreMyData.m_ExploreShipDesc[i].m_ShipUID = pAck.m_ExploreShipDesc[i].m_ShipUID;
			m_pExploreMyData.m_ExploreShipDesc[i].m_ShipState = pAck.m_ExploreShipDesc[i].m_ShipState;
			m_pExploreMyData.m_ExploreShipDesc[i].m_AreaType = pAck.m_ExploreShipDesc[i].m_AreaType;
			m_pExploreMyData.m_ExploreShipDesc[i].m_HourType = pAck.m_ExploreShipDesc[i].m_HourType;
			m_pExploreMyData.m_ExploreShipDesc[i].m_PlaySlotType = pAck.m_ExploreShipDesc[i].m_PlaySlotType;
			m_pExploreMyData.m_ExploreShipDesc[i].m_VoyageFinishTime = this.GetNowTicks() + pAck.m_ExploreShipDesc[i].m_VoyageFinishTime;
			m_pExploreMyData.m_ExploreShipDesc[i].m_VoyageFinishSecTime = pAck.m_ExploreShipDesc[i].m_VoyageFinishTime;
			// The packet's friend account UID is stored as the ship's helper account.
			m_pExploreMyData.m_ExploreShipDesc[i].m_HelpAccountUID = pAck.m_ExploreShipDesc[i].m_FriendAccountUID;
			m_pExploreMyData.m_ExploreShipDesc[i].m_RewardType = pAck.m_ExploreShipDesc[i].m_RewardType;
			m_pExploreMyData.m_ExploreShipDesc[i].m_RewardQuantity = pAck.m_ExploreShipDesc[i].m_RewardQuantity;
			m_pExploreMyData.m_ExploreShipDesc[i].m_PlunderQuantity = pAck.m_ExploreShipDesc[i].m_PlunderQuantity;
		}
	}

	public void InitExploreBattleRecord()
	{
		// Drops the cached battle record by setting it to null.
		m_pExploreRecord = null;
	}
	
	public void SendExploreBattleRecordReq(int iPage, JCCallbackFunc pFunc)
	{
		JPPacketExploreBattleRecordReq pReq = new JPPacketExploreBattleRecordReq();
		// The page number is forwarded unchanged.
		pReq.m_Page = iPage;
		Send(pFunc, pReq);
	}
}
