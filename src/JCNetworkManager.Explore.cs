
public partial class JCNetworkManager : JCNetworkSocket
{
	#region excplore
	/// <summary>
	/// Handles the battle-record reply. InitExploreBattleRecord runs before the error check, so its
	/// reset happens whether or not the server reported an error. On success, a new ExploreRecord
	/// takes the page number, the entry count and the record data from the packet.
	/// </summary>
	public void RecvExploreBattleRecordAck(JPPacket Packet)
	{
		JPPacketExploreBattleRecordAck pPacket = (JPPacketExploreBattleRecordAck)Packet;
		InitExploreBattleRecord();

		if (pPacket.m_Error != 0)
			return;

		// A new ExploreRecord is created for each successful reply rather than updating the
		// previous one in place.
		m_pExploreRecord = new ExploreRecord();

		m_pExploreRecord.m_Page				= pPacket.m_Page;
		m_pExploreRecord.m_DataCount		= pPacket.m_DataCount;
		m_pExploreRecord.m_BattleRecord		= pPacket.m_BattleRecord;
	}
	/// <summary>
	/// Asks the server for the detail of one battle record, chosen by index. On success,
	/// RecvExploreBattleRecordDetailAck stores the reply in m_pExploreMyData.m_RecordDetail.
	/// </summary>
	public void SendExploreBattleRecordDetailReq(JCCallbackFunc pFunc, int iIndex)
	{
		JPPacketExploreBattleRecordDetailReq pPacket = new JPPacketExploreBattleRecordDetailReq();
		pPacket.m_RecordIndex = iIndex;
		Send(pFunc, pPacket);
	}
	/// <summary>
	/// Only a successful reply replaces the detail on m_pExploreMyData. An error reply leaves the
	/// earlier detail in place.
	/// </summary>
	public void RecvExploreBattleRecordDetailAck(JPPacket Packet)
	{
		JPPacketExploreBattleRecordDetailAck pPacket = (JPPacketExploreBattleRecordDetailAck)Packet;

		if (pPacket.m_Error != 0)
			return;

		m_pExploreMyData.m_RecordDetail		= pPacket.m_BattleRecord;
	}

	/// <summary>
	/// Starting a new search first zeroes the enemy team's guild buff level and resets eNowSeach to
	/// SearchNone. Until an enemy or pirate reply arrives, the start, end and retire battle
	/// requests therefore match neither of their target branches.
	/// </summary>
	public void SendExploreSearchReq(short AreaType, JCCallbackFunc pFunc)
	{
		m_GuildBuff[GuildBuff.ENEMYTEAM].SetZeroBuffLevel();
		JPPacketExploreSearchReq pPacket = new JPPacketExploreSearchReq();
		m_pExploreSearchData.eNowSeach = ExploreSearchData.eSearchType.SearchNone;

		pPacket.m_AreaType = AreaType;

		Send(pFunc, (JPPacket)pPacket);
	}
	/// <summary>
	/// A successful search reply clears the five party-in-use flags on m_pExploreMyData. What was
	/// found is reported separately by the enemy, pirate or gold reply, each of which sets
	/// eNowSeach.
	/// </summary>
	public void RecvExploreSearchAck(JPPacket Packet)
	{
		JPPacketExploreSearchAck pPacket = (JPPacketExploreSearchAck)Packet;

		if (pPacket.m_Error != 0)
			return;

		for (int i = 0; i < 5; ++i)
			JCNetworkManager.Instance.m_pExploreMyData.m_bExploreUseParty[i] = false;
	}
	/// <summary>
	/// Records an enemy player as the search result and sets eNowSeach to SearchEnemy. Later battle
	/// requests then use battle type 2 and send m_iShipID as the target ship UID.
	/// </summary>
	public void RecvExploreSearchEnemyAck(JPPacket Packet)
	{
		JPPacketExploreSearchEnemyAck pPacket = (JPPacketExploreSearchEnemyAck)Packet;
		if (pPacket.m_Error != 0)
			return;
		
		m_pExploreSearchData.eNowSeach			= ExploreSearchData.eSearchType.SearchEnemy;
		m_pExploreSearchData.m_NickName			= pPacket.m_NickName;
		m_pExploreSearchData.m_Level			= pPacket.m_Level;
		m_pExploreSearchData.m_LeaderSlot.Set(pPacket.m_LeaderSlot);

		// The defense slot array is created once with five entries and reused after that. The loop
		// copies as many entries as this array holds, so the packet's m_DefenseSlot must have at
		// least that many.
		if (m_pExploreSearchData.m_DefenseSlot == null)
			m_pExploreSearchData.m_DefenseSlot	= new DB_CHARACTER_DATA[5];

		for (int i = 0; i < m_pExploreSearchData.m_DefenseSlot.Length; ++i)
		{
			m_pExploreSearchData.m_DefenseSlot[i].Set(pPacket.m_DefenseSlot[i]);	
		}

		m_pExploreSearchData.m_FriendHelpSlot.Set(pPacket.m_FriendSlot);
		m_pExploreSearchData.m_iShipID			= pPacket.m_ShipUID;
		
		// Resets six HP and SP entries to 100 and 50 for the new encounter. The pirate reply
		// applies the same reset.
		for (int i = 0; i < 6; ++i)
		{
			m_pExploreSearchData.m_PirateHP[i] = 100;
			m_pExploreSearchData.m_PirateSP[i] = 50;		
		}
	}
	
	/// <summary>
	/// Records a pirate encounter and sets eNowSeach to SearchPirate. Battle requests then use type
	/// 1 and send m_PirateIndex in the target ship UID field.
	/// </summary>
	public void RecvExploreSearchPirateAck(JPPacket Packet)
	{
		JPPacketExploreSearchPirateAck pPacket = (JPPacketExploreSearchPirateAck)Packet;
		if (pPacket.m_Error != 0)
			return;

		m_pExploreSearchData.eNowSeach			= ExploreSearchData.eSearchType.SearchPirate;
		m_pExploreSearchData.m_PirateIndex		= pPacket.m_PirateIndex;
		
		for (int i = 0; i < 6; ++i)
		{
			m_pExploreSearchData.m_PirateHP[i] = 100;
			m_pExploreSearchData.m_PirateSP[i] = 50;
		}
	}
	
	/// <summary>
	/// A gold find sets SearchReward and stores the packet's data. In this state neither target
	/// branch in SendExploreStartBattleReq or SendExploreRetireBattleReq matches, so those requests
	/// go out without a target or battle type set here.
	/// </summary>
	public void RecvExploreSearchGoldAck(JPPacket Packet)
	{
		JPPacketExploreSearchGoldAck pPacket = (JPPacketExploreSearchGoldAck)Packet;
		if (pPacket.m_Error != 0)
			return;
		
		m_pExploreSearchData.eNowSeach			= ExploreSearchData.eSearchType.SearchReward;
		m_pExploreSearchData.m_Data				= pPacket.m_Data;
	}
	/// <summary>
	/// Builds the voyage start request. iShopUID is sent as the ship UID, together with area, hour
	/// type, friend account and battle power.
	/// </summary>
	public void SendExploreStartVoyageReq(int iShopUID, short AreaType, short HourType, long FriendAccountUID, int BattlePower, JCCallbackFunc pFunc)
	{
		JPPacketExploreStartVoyageReq pPacket = new JPPacketExploreStartVoyageReq();

		pPacket.m_ShipUID = iShopUID;
		pPacket.m_AreaType = AreaType;
		pPacket.m_HourType = HourType;

		pPacket.m_FriendAccountUID = FriendAccountUID;
		pPacket.m_BattlePower = BattlePower;

		Send(pFunc, (JPPacket)pPacket);
	}
	/// <summary>
	/// On success, keeps the friend account UID returned by the server in m_FriendAccountUID.
	/// </summary>
	public void RecvExploreStartVoyageAck(JPPacket Packet)
	{
		JPPacketExploreStartVoyageAck pPacket = (JPPacketExploreStartVoyageAck)Packet;
		if (pPacket.m_Error != 0)
			return;

		m_FriendAccountUID = pPacket.m_FriendAccountUID;
	}

	/// <summary>
	/// m_pExploreEndReward is cleared before sending. Until a successful reply arrives it stays
	/// null, so callers can tell a pending or failed end-of-voyage result from a successful one.
	/// </summary>
	public void SendExploreEndVoyageReq(int iShopUID, JCCallbackFunc pFunc)
	{
		JPPacketExploreEndVoyageReq pPacket = new JPPacketExploreEndVoyageReq();

		pPacket.m_ShipUID				= iShopUID;

		m_pExploreEndReward = null;

		Send(pFunc, (JPPacket)pPacket);
	}

	/// <summary>
	/// A successful reply builds a new reward holder. When m_DataCount is zero or negative, m_Data
	/// is left null. Otherwise an array of that size is filled element by element; for example,
	/// m_DataCount 3 copies pPacket.m_Data[0] through [2].
	/// </summary>
	public void RecvExploreEndVoyageAck(JPPacket Packet)
	{
		JPPacketExploreEndVoyageAck pPacket = (JPPacketExploreEndVoyageAck)Packet;

		if (pPacket.m_Error != 0)
			return;

		m_pExploreEndReward			= new ExploreEndReward();

		m_pExploreEndReward.m_ShipUID		= pPacket.m_ShipUID;

		if (pPacket.m_DataCount > 0)
			m_pExploreEndReward.m_Data		= new ITEM_BASE_DATA[pPacket.m_DataCount];
		else
			m_pExploreEndReward.m_Data		= null;

		// The null test in the loop condition makes the empty-reward case skip the loop entirely.
		for(int i = 0; m_pExploreEndReward.m_Data != null && i < m_pExploreEndReward.m_Data.Length; ++i)
		{
			m_pExploreEndReward.m_Data[i] = pPacket.m_Data[i];
		}
	}

	/// <summary>
	/// Sends the current character placement for one of the five explore slots. Explore1 to
	/// Explore5 map to ship index 0 to 4 in m_ExploreShipDesc. Any other slot type, or a null
	/// m_pExploreMyData, returns without sending anything.
	/// </summary>
	public void SendExploreSlotReq(JCCallbackFunc Func, EPlaySlotType Type)
	{
		if(m_pExploreMyData == null) 
		{
			return;
		}

		int iTarget = -1;
		JPPacketExploreShipSlotReq pPacket = new JPPacketExploreShipSlotReq();
		switch (Type)
		{
		case EPlaySlotType.EPlaySlotType_Explore1:
			iTarget = 0;
			break;
		case EPlaySlotType.EPlaySlotType_Explore2:
			iTarget = 1;
			break;
		case EPlaySlotType.EPlaySlotType_Explore3:
			iTarget = 2;
			break;
		case EPlaySlotType.EPlaySlotType_Explore4:
			iTarget = 3;
			break;
		case EPlaySlotType.EPlaySlotType_Explore5:
			iTarget = 4;
			break;
		default:
			return;
		}

		// The ship UID is read from the ship description matching the chosen slot index.
		pPacket.m_ShipUID = m_pExploreMyData.m_ExploreShipDesc[iTarget].m_ShipUID;
		int iTemp = 0;

		// Each character's m_PlaySlot value for this slot type is a 1-based position, with 0
		// meaning not placed. Position p goes into m_Slot[p-1], so values 1 to 6 are accepted and
		// 7 or more are skipped. For example, a value of 3 puts the character's TID in m_Slot[2].
		// If two characters share a position, the one enumerated later overwrites the earlier one.
		foreach(JCItemCharacter pItem in m_ItemCharacterDic.Values)
		{	
			iTemp = pItem.m_PlaySlot[(int)Type];
			if(iTemp == 0)
				continue;

			if((iTemp-1) >= 6)
				continue;

			pPacket.m_Slot[iTemp-1]	= pItem.m_TID;
		}

		Send(Func, (JPPacket)pPacket);
	}
	public void RecvExploreShipSlotAck(JPPacket Packet)
	{
		JPPacketExploreShipSlotAck pPacket = (JPPacketExploreShipSlotAck)Packet;

		if (pPacket.m_Error != 0)
			return;
	}

	/// <summary>
	/// Stores the current point count and the recharge count. The recovery time is treated as an
	/// offset from now and made absolute by adding GetNowTicks(); for example, now 1000 plus an
	/// offset of 300 gives 1300.
	/// </summary>
	public void RecvExplorePointDataAck(JPPacket Packet)
	{
		JPPacketExplorePointDataAck pPacket = (JPPacketExplorePointDataAck)Packet;

		if (pPacket.m_Error != 0)
			return;

		int iCheck = m_pExploreMyData.m_ExploreCurPoint;

		m_pExploreMyData.m_ExploreCurPoint					= pPacket.m_ExplorePoint;
		m_pExploreMyData.m_ExplorePointRechargeCount		= pPacket.m_ExplorePointRechargeCount;
		m_pExploreMyData.m_ExplorePointRecoveryTime			= GetNowTicks() + pPacket.m_ExplorePointRecoveryTime;
	}

	/// <summary>
	/// The target and battle type come from the last search result. SearchEnemy sends the enemy's
	/// ship ID with type 2, and SearchPirate sends the pirate index with type 1. In any other state
	/// both fields keep the values the new packet was created with.
	/// </summary>
	public void SendExploreStartBattleReq(JCCallbackFunc Func, int iShipID)
	{
		JPPacketExploreStartBattleReq pPacket = new JPPacketExploreStartBattleReq();

		pPacket.m_ShipUID = iShipID;

		if (m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchEnemy)
		{
			pPacket.m_TargetShipUID = m_pExploreSearchData.m_iShipID;
			pPacket.m_BattleType = 2;
		}
		else if (m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchPirate)
		{
			pPacket.m_TargetShipUID = m_pExploreSearchData.m_PirateIndex;
			pPacket.m_BattleType = 1;
		}
		
		Send(Func, (JPPacket)pPacket);
	}
	public void RecvExploreStartBattleAck(JPPacket Packet)
	{
		JPPacketExploreStartBattleAck pPacket = (JPPacketExploreStartBattleAck)Packet;

		if (pPacket.m_Error != 0)
			return;
	}
	
	/// <summary>
	/// m_bNewExplore becomes true only when m_New is exactly 1. Any other value clears it.
	/// </summary>
	public void RecvExploreNewAlramAck(JPPacket Packet)
	{
		JPPacketExploreNewAlramAck pPacket = (JPPacketExploreNewAlramAck)Packet;

		if (pPacket.m_Error != 0)
			return;

		if (pPacket.m_New == 1)
			m_bNewExplore = true;
		else
			m_bNewExplore = false;
	}

	/// <summary>
	/// The recharge request carries no fields beyond the packet type itself.
	/// </summary>
	public void SendRechargeExplorePointReq(JCCallbackFunc Func)
	{
		JPPacketRechargeExplorePointReq pPacket = new JPPacketRechargeExplorePointReq();

		Send(Func, (JPPacket)pPacket);
	}
	public void RecvRechargeExplorePointAck(JPPacket Packet)
	{
		JPPacketRechargeExplorePointAck pPacket = (JPPacketRechargeExplorePointAck)Packet;

		if (pPacket.m_Error != 0)
			return;
	}

	/// <summary>
	/// byWin and iPower are forwarded unchanged. The battle type follows the same rule as the start
	/// request (2 for enemy, 1 for pirate), read from eNowSeach at send time.
	/// </summary>
	public void SendExploreEndBattleReq(JCCallbackFunc Func, short byWin, int iPower)
	{
		JPPacketExploreEndBattleReq pPacket = new JPPacketExploreEndBattleReq();

		pPacket.m_Win = byWin;
		pPacket.m_BattlePower = iPower;

		if (m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchEnemy)
			pPacket.m_BattleType = 2;
		else if (m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchPirate)
			pPacket.m_BattleType = 1;

		Send(Func, (JPPacket)pPacket);
	}
	/// <summary>
	/// On success, the search state is cleared only for result 2, as the existing note says. Any
	/// other result leaves eNowSeach unchanged.
	/// </summary>
	public void RecvExploreEndBattleAck(JPPacket Packet)
	{
		JPPacketExploreEndBattleAck pPacket = (JPPacketExploreEndBattleAck)Packet;

		if (pPacket.m_Error != 0)
			return;

		//찾기 했던 유저가 이겨서 배에 타면 찾기 타입을 none 처리해준다.
		if (pPacket.m_BattleResult == 2)
			m_pExploreSearchData.eNowSeach = ExploreSearchData.eSearchType.SearchNone;

		// For each of 50 entries, the random reward is overwritten from pPacket.m_Data and the
		// fixed reward is zeroed. m_RandomReward, m_FixedReward and the packet data must each hold
		// at least 50 entries.
		for (int i = 0; i < 50; ++i)
		{
			m_RandomReward[i].m_ItemTID = 0;
			m_RandomReward[i].m_ItemCount = 0;

			m_RandomReward[i].m_ItemTID = pPacket.m_Data[i].m_ItemTID;
			m_RandomReward[i].m_ItemCount = pPacket.m_Data[i].m_ItemCount;

			m_FixedReward[i].m_ItemTID = 0;
			m_FixedReward[i].m_ItemCount = 0;
		}
		// RewardFilter runs only after both arrays are set, so it sees the new random rewards and
		// the cleared fixed rewards.
		RewardFilter();
	}

	/// <summary>
	/// Uses the same target and battle type choice as the start request. A successful reply resets
	/// eNowSeach to SearchNone, so a new search is needed before another battle gets a target.
	/// </summary>
	public void SendExploreRetireBattleReq(JCCallbackFunc Func)
	{
		JPPacketExploreRetireBattleReq pPacket = new JPPacketExploreRetireBattleReq();

		if(m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchEnemy)
		{
			pPacket.m_TargetShipUID = m_pExploreSearchData.m_iShipID;
			pPacket.m_BattleType = 2;
		}
		else if(m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchPirate)
		{
			pPacket.m_TargetShipUID = m_pExploreSearchData.m_PirateIndex;
			pPacket.m_BattleType = 1;
		}

		Send(Func, pPacket);
	}
	public void RecvExploreRetireBattleAck(JPPacket Packet)
	{
		JPPacketExploreRetireBattleAck pPacket = (JPPacketExploreRetireBattleAck)Packet;

		if(pPacket.m_Error != 0)
			return;

		m_pExploreSearchData.eNowSeach = ExploreSearchData.eSearchType.SearchNone;
	}

	/// <summary>
	/// Requests one page of a ranking type, with iPage sent unchanged.
	/// </summary>
	public void SendRankRecordReq(JCCallbackFunc Func, int iRankType, int iPage)
	{
		JPPacketRankRecordReq pPacket	= new JPPacketRankRecordReq();
		pPacket.m_RankType	= iRankType;
		pPacket.m_Page		= iPage;
		Send(Func, pPacket);
	}
	/// <summary>
	/// The reply goes straight to RankingUI if it is open. Otherwise it is dropped, since nothing
	/// is cached here.
	/// </summary>
	public void RecvRankRecordAck(JPPacket Packet)
	{
		JPPacketRankRecordAck pPacket	= (JPPacketRankRecordAck)Packet;
		if(pPacket.m_Error != 0)
			return;

		RankingUI pRankingUI = (UIManager.Instance().GetUI("RankingUI") as RankingUI);

		if(pRankingUI != null)
			pRankingUI.SetData(pPacket.m_RankType, pPacket.m_Page, pPacket.m_RankRecord, pPacket.m_DataCount);
	}
	#endregion

	/// <summary>
	/// m_EventCount is updated, and LobbyUI is asked to recheck its new icon, only when the count
	/// changes. Each event's start and end dates are then shifted by GetNowTicks() to make them
	/// absolute. m_EventData must be able to hold m_EventCount entries.
	/// </summary>
	public void RecvEventListAck(JPPacket Packet)
	{
		JPPacketEventListAck pPacket = (JPPacketEventListAck)Packet;
		if(pPacket.m_Error != 0)
			return;

		if (m_EventCount != pPacket.m_EventCount)
		{
			m_EventCount = pPacket.m_EventCount;

			LobbyUI pUI = (UIManager.Instance().GetUI("LobbyUI") as LobbyUI);
			if (pUI != null)
				pUI.CheckNewIcon();
		}

		for (int k = 0; k < m_EventCount; ++k)
		{
			m_EventData[k] = pPacket.m_EventData[k];
			m_EventData[k].m_EndDate += GetNowTicks();
			m_EventData[k].m_StartDate += GetNowTicks();
		}
	}

	/// <summary>
	/// Saves the connection time together with the tick at which it arrived, in
	/// m_iGetDailyConnectionTime, so later code can measure elapsed time from that point.
	/// </summary>
	public void RecvDailyConnectionRewardDataAck(JPPacket Packet)
	{
		JPPacketDailyConnectionRewardDataAck pPacket = (JPPacketDailyConnectionRewardDataAck)Packet;
		if (pPacket.m_Error != 0)
			return;

		m_iDailyConnectionTime = pPacket.m_DailyConnectionTime;
		m_iGetDailyConnectionTime = GetNowTicks();
		m_DailyConnectionFlag = pPacket.m_DailyConnectionFlag;
	}

	/// <summary>
	/// m_bRewardResult is false only when m_Result is 0, and a false result returns before the flag
	/// or any UI is updated. On success, each open reward UI receives the items: if the second
	/// entry's TID is 0 only the first item is shown, otherwise both are.
	/// </summary>
	public void RecvDailyConnectionRewardAck(JPPacket Packet)
	{
		JPPacketDailyConnectionRewardAck pPacket = (JPPacketDailyConnectionRewardAck)Packet;

		if (pPacket.m_Error != 0)
			return;

		if (pPacket.m_Result == 0)
			m_bRewardResult = false;
		else
			m_bRewardResult = true;

		if (m_bRewardResult == false)
			return;

		m_DailyConnectionFlag = pPacket.m_DailyConnectionFlag;

		RewardUI pUI = (UIManager.Instance().GetUI("RewardUI") as RewardUI);
		if (pUI != null)
		{
			if (pPacket.m_Data[1].m_ItemTID == 0)
				pUI.SetRecvReward(pPacket.m_Data[0].m_ItemTID, pPacket.m_Data[0].m_ItemCount);
			else
				pUI.SetRecvRewardTwo(pPacket.m_Data[0].m_ItemTID, pPacket.m_Data[0].m_ItemCount, 
					pPacket.m_Data[1].m_ItemTID, pPacket.m_Data[1].m_ItemCount);
		}

		RewardNoMonthUI pNoMonthUI = (UIManager.Instance().GetUI("RewardNoMonthUI") as RewardNoMonthUI);
		if (pNoMonthUI != null)
		{
			if (pPacket.m_Data[1].m_ItemTID == 0)
				pNoMonthUI.SetRecvReward(pPacket.m_Data[0].m_ItemTID, pPacket.m_Data[0].m_ItemCount);
			else
				pNoMonthUI.SetRecvRewardTwo(pPacket.m_Data[0].m_ItemTID, pPacket.m_Data[0].m_ItemCount, 
					pPacket.m_Data[1].m_ItemTID, pPacket.m_Data[1].m_ItemCount);
		}
	}

	/// <summary>
	/// bMaxCheck is sent as a byte, 1 for true and 0 for false, along with the reward index.
	/// </summary>
	public void SendDailyConnectionRewardReq(JCCallbackFunc Func, bool bMaxCheck, int iIndex)
	{
		JPPacketDailyConnectionRewardReq pPacket = new JPPacketDailyConnectionRewardReq();

		pPacket.m_ConnectionRewardIndex	= iIndex;
		pPacket.m_MaxCheck				= (bMaxCheck == true) ? (byte)1 : (byte)0;
		Send(Func, (JPPacket)pPacket);
	}

	/// <summary>
	/// Sends the TID of the event achievement to complete. The reply handler only checks the error
	/// code.
	/// </summary>
	public void SendEventAchievementCompleteReq(int iTID, JCCallbackFunc	Func)
	{
		JPPacketEventAchievementCompleteReq pPacket = new JPPacketEventAchievementCompleteReq();

		pPacket.m_EventAchievementTID = iTID;
		Send(Func, (JPPacket)pPacket);
	}

	public void RecvEventAchievementCompleteAck(JPPacket Packet)
	{
		JPPacketEventAchievementCompleteAck pPacket = (JPPacketEventAchievementCompleteAck)Packet;

		if (pPacket.m_Error != 0)
			return;
	}

	/// <summary>
	/// For each history entry, every billing info whose limit data matches both main and sub group
	/// takes the server's buy count. m_bBuy becomes true only when the count reaches a positive
	/// maximum, so a maximum of 0 never marks the item as bought; for example, count 3 with max 3
	/// gives true, and count 3 with max 0 gives false.
	/// </summary>
	public void RecvBillingHistoryAck(JPPacket Packet)
	{
		JPPacketBillingHistoryAck pPacket = (JPPacketBillingHistoryAck)Packet;

		if (pPacket.m_Error != 0)
			return;

		if (pPacket.m_DataCount > 0)
		{
			for (int iData = 0; iData < pPacket.m_DataCount; ++iData)
			{
				foreach (BillingInfo pBillingInfo in DataManager.Instance().GetBillingInfoDic().Values)
				{
					// This entry depends only on iData, even though it is read inside the inner
					// loop.
					DB_BILLING_HISTORY_DATA pDailyItemInfo = pPacket.m_Data[iData];

					if (pBillingInfo.m_pLimitData != null && pBillingInfo.m_pLimitData.m_pMainID == pDailyItemInfo.m_MainGroup &&
						pBillingInfo.m_pLimitData.m_iSubID == pDailyItemInfo.m_SubGroup)
					{
						pBillingInfo.m_pLimitData.m_iDayBuyCount = pDailyItemInfo.m_BuyCount;
						if (pBillingInfo.m_pLimitData.m_iDayBuyCount >= pBillingInfo.m_pLimitData.m_iMaxBuyCount && pBillingInfo.m_pLimitData.m_iMaxBuyCount > 0)
							pBillingInfo.m_pLimitData.m_bBuy = true;
						else
							pBillingInfo.m_pLimitData.m_bBuy = false;
					}
				}
			}
		}

		// After the limits are updated, the package popup is reinitialised if open and the rolling
		// banner list is filtered again. This also happens when the packet carried no history. The
		// direct cast requires GetUI to return a PackagePopupUI or null for this name.
		PackagePopupUI pUI = (PackagePopupUI)(UIManager.Instance().GetUI("PackagePopupUI"));
		if (pUI != null)
			pUI.Init(0);

		DataManager.Instance().RollingBannerFiltering(false);
	}

	/// <summary>
	/// The sanction end date is applied as a system sanction without checking m_Error.
	/// </summary>
	public void RecvChatBlockAck(JPPacket Packet)
	{
		JPPacketChatBlockAck pPacket = (JPPacketChatBlockAck)Packet;

		ChatUI.SetSanctionTime(pPacket.m_EndDate, SANCTION_TYPE.SYSTEM);
	}

	/// <summary>
	/// The event item list is rebuilt from scratch on success. It keeps at most the first five
	/// items, even when m_EventCount is larger.
	/// </summary>
	public void RecvEventAck(JPPacket Packet)
	{
		JPPacketEventAck pPacket = (JPPacketEventAck)Packet;
		if (pPacket.m_Error != 0)
			return;

		m_pEventItemDataList.Clear();

		for (int i = 0; i < pPacket.m_EventCount; ++i)
		{
			if (i >= 5)
				break;

			m_pEventItemDataList.Add(pPacket.m_EventItem[i]);
		}
	}

	/// <summary>
	/// Sends the event ID and the index of the item to buy within that event.
	/// </summary>
	public void SendEventItemBuyReq(JCCallbackFunc Func, int iEventID, int iItemIdx)
	{
		JPPacketEventItemBuyReq pPacket = new JPPacketEventItemBuyReq();

		pPacket.m_EventID = iEventID;
		pPacket.m_ItemIdx = iItemIdx;
		
		Send(Func, (JPPacket)pPacket);
	}

	/// <summary>
	/// For each reward slot with a positive item TID, a RewardInfo is appended to the open
	/// PurchaseEventUI's received list. Slots with a TID of 0 or less are skipped, and nothing is
	/// recorded when that UI is closed.
	/// </summary>
	public void RecvEventItemBuyAck(JPPacket Packet)
	{
		JPPacketEventItemBuyAck pPacket = (JPPacketEventItemBuyAck)Packet;
		if (pPacket.m_Error != 0)
			return;

		if (m_pEventItemDataList == null)
			return;

		PurchaseEventUI pUI = (UIManager.Instance().GetUI("PurchaseEventUI") as PurchaseEventUI);
		if (pUI != null)
		{
			for (int i = 0; i < pPacket.m_Data.Length; ++i)
			{
				if (pPacket.m_Data[i].m_ItemTID > 0)
				{
					RewardInfo	pRewardInfo = new RewardInfo();
					pRewardInfo.m_TID = pPacket.m_Data[i].m_ItemTID;
					pRewardInfo.m_Count = pPacket.m_Data[i].m_ItemCount;
					pUI.m_pRewardReceived.Add(pRewardInfo);
				}
			}
		}
		
	}

	/// <summary>
	/// The coupon string is placed in the packet unchanged.
	/// </summary>
	public void SendUseCouponReq(JCCallbackFunc Func, string CouponSerial)
	{
		JPPacketCouponUseReq pPacket = new JPPacketCouponUseReq();

		pPacket.m_CouponCode = CouponSerial;

		Send(Func, (JPPacket)pPacket);
	}
	public void RecvUseCouponAck(JPPacket Packet)
	{
		JPPacketCouponUseAck pPacket = (JPPacketCouponUseAck)Packet;

		if (pPacket.m_Error != 0)
			return;
	}

	/// <summary>
	/// On success, only the mine TID is kept from the reply.
	/// </summary>
	public void RecvMineDataAck(JPPacket Packet)
	{
		JPPacketMineDataAck pPacket = (JPPacketMineDataAck)Packet;

		if (pPacket.m_Error != 0)
			return;

		m_iMineTID = pPacket.m_MineTID;
	}

	public void SendMineRechargeReq(JCCallbackFunc Func)
	{
		JPPacketMineRechargeReq pPacket = new JPPacketMineRechargeReq();

		Send(Func, (JPPacket)pPacket);
	}
	public void RecvMineRechargeAck(JPPacket Packet)
	{
		JPPacketMineRechargeAck pPacket = (JPPacketMineRechargeAck)Packet;

		if (pPacket.m_Error != 0)
			return;
	}

	/// <summary>
	/// The item UID is sent in the packet's m_Index field.
	/// </summary>
	public void SendForgeComposeReq(JCCallbackFunc Func, int iItemUID)
	{
		JPPacketForgeComposeReq pPacket = new JPPacketForgeComposeReq();

		pPacket.m_Index = iItemUID;

		Send(Func, (JPPacket)pPacket);
	}
	public void RecvForgeComposeAck(JPPacket Packet)
	{
		JPPacketForgeComposeAck pPacket = (JPPacketForgeComposeAck)Packet;
	}

	/// <summary>
	/// Copies up to 50 materials into the packet, dropping any beyond index 49. MaterialNumber must
	/// have at least as many entries as are read from MaterialTID. FixedOption is sent as 1 or 0.
	/// </summary>
	public void SendForgeUpgradeReq(JCCallbackFunc Func, int iItemUID, int[] MaterialTID, int[] MaterialNumber, bool FixedOption, int ReqIndex, int CharacterTID)
	{
		JPPacketForgeUpgradeReq pPacket = new JPPacketForgeUpgradeReq();

		pPacket.m_Target = iItemUID;
		for (int i = 0; i < MaterialTID.Length; i++)
		{
			// 개수 초과.
			if (i >= 50)
				break;

			pPacket.m_Data[i].m_ItemTID		= MaterialTID[i];
			pPacket.m_Data[i].m_ItemCount	= MaterialNumber[i];
		}

		if (FixedOption == true)
			pPacket.m_FixedOption = 1;
		else
			pPacket.m_FixedOption = 0;

		pPacket.m_ReqIndex = ReqIndex;
		pPacket.m_CharacterTID = CharacterTID;

		Send(Func, (JPPacket)pPacket);
	}
	/// <summary>
	/// A nonzero m_ItemUID means the result is an existing equipment item, found with
	/// GetEquipItemInfo. Zero means the result is built from the m_Equipment data carried in the
	/// packet. Either way it only reaches ForgeUI when that UI is open.
	/// </summary>
	public void RecvForgeUpgradeAck(JPPacket Packet)
	{
		JPPacketForgeUpgradeAck pPacket = (JPPacketForgeUpgradeAck)Packet;

		if (pPacket.m_Error != 0)
			return;

		ForgeUI pForgeUI = (ForgeUI)(UIManager.Instance().GetUI("ForgeUI"));

		if (pForgeUI != null)
		{
			if (pPacket.m_ItemUID != 0)
				pForgeUI.SetResultEquipUID(GetEquipItemInfo(pPacket.m_ItemUID));
			else
				pForgeUI.SetResultEquipUID(new JCItemEquip(pPacket.m_Equipment));
		}
	}

	/// <summary>
	/// Only nonzero summon TIDs among the first three are packed, moved to the front of m_Data. For
	/// example, TIDs {5, 0, 7} put 5 in m_Data[0] and 7 in m_Data[1], with the counts from
	/// positions 0 and 2. SummonTID and SummonCount need at least three entries.
	/// </summary>
	public void SendMakingHeroesScrollReq(JCCallbackFunc Func, int iItemTID, int[] SummonTID, int[] SummonCount)
	{
		JPPacketMakingHeroesScrollReq pPacket = new JPPacketMakingHeroesScrollReq();

		pPacket.m_MaterialTID = iItemTID;

		int SetCount = 0;
		for (int i = 0; i < 3; ++i)
		{
			if (SummonTID[i] == 0)
				continue;

			pPacket.m_Data[SetCount].m_ItemTID		= SummonTID[i];
			pPacket.m_Data[SetCount].m_ItemCount	= SummonCount[i];
			SetCount++;
		}

		Send(Func, (JPPacket)pPacket);
	}
	/// <summary>
	/// The scroll data is stored without checking m_Error.
	/// </summary>
	public void RecvMakingHeroesScrollAck(JPPacket Packet)
	{
		JPPacketMakingHeroesScrollAck pPacket = (JPPacketMakingHeroesScrollAck)Packet;
		m_pMakingHeroesScrollData.Set(pPacket.m_Data);
	}

	/// <summary>
	/// The nickname is replaced with the reply's value without checking m_Error.
	/// </summary>
	public void RecvNickNameChangeAck(JPPacket Packet)
	{
		JPPacketNickNameChangeAck pPacket = (JPPacketNickNameChangeAck)Packet;
		m_NickName = pPacket.m_NewNickName;
	}
	public void SendNickNameChangeReq(JCCallbackFunc Func, string strNewNickName)
	{
		JPPacketNickNameChangeReq pPacket = new JPPacketNickNameChangeReq();
		pPacket.m_NickName = strNewNickName;
		Send(Func, (JPPacket)pPacket);
	}

	/// <summary>
	/// Mini-game data goes to the first of the three event UIs, checked in this order, that is
	/// open. If none is open the data is not kept.
	/// </summary>
	public void RecvMiniGameDataAck(JPPacket Packet)
	{
		JPPacketMiniGameDataAck pPacket = (JPPacketMiniGameDataAck)Packet;

		if(((EventNewyearUI)UIManager.Instance().GetUI("EventNewYearUI")) != null)
		{
			((EventNewyearUI)UIManager.Instance().GetUI("EventNewYearUI")).SetDataInitialize(pPacket.m_ResetTime, pPacket.m_Data);
		}
		else if (((EventThanksGivingUI)UIManager.Instance().GetUI("EventThanksGivingUI")) != null)
		{
			((EventThanksGivingUI)UIManager.Instance().GetUI("EventThanksGivingUI")).SetDataInitialize(pPacket.m_ResetTime, pPacket.m_Data);
		}
		else if (((EventNewYearDiceUI)UIManager.Instance().GetUI("EventNewYearDiceUI")) != null)
		{
			((EventNewYearDiceUI)UIManager.Instance().GetUI("EventNewYearDiceUI")).SetDataInitialize(pPacket.m_ResetTime, pPacket.m_Data);
		}
	}

	public void SendMiniGameEnterReq(JCCallbackFunc Func)
	{
		JPPacketMiniGameEnterReq pPacket = new JPPacketMiniGameEnterReq();

		Send(Func, (JPPacket)pPacket);
	}
		
	/// <summary>
	/// Throw results follow the same order as the data reply: new year, then thanksgiving, then
	/// dice. They reach only the first UI found open.
	/// </summary>
	public void RecvMiniGameThrowAck(JPPacket Packet)
	{
		JPPacketMiniGameThrowAck pPacket = (JPPacketMiniGameThrowAck)Packet;

		if (((EventNewyearUI)UIManager.Instance().GetUI("EventNewYearUI")) != null)
		{
			((EventNewyearUI)UIManager.Instance().GetUI("EventNewYearUI")).SetThrowResult(pPacket.m_ActionData, pPacket.m_ActionDataCount);
		}
		else if (((EventThanksGivingUI)UIManager.Instance().GetUI("EventThanksGivingUI")) != null)
		{
			((EventThanksGivingUI)UIManager.Instance().GetUI("EventThanksGivingUI")).SetThrowResult(pPacket.m_ActionData, pPacket.m_ActionDataCount);
		}
		else if (((EventNewYearDiceUI)UIManager.Instance().GetUI("EventNewYearDiceUI")) != null)
		{
			((EventNewYearDiceUI)UIManager.Instance().GetUI("EventNewYearDiceUI")).SetThrowResult(pPacket.m_ActionData, pPacket.m_ActionDataCount);
		}
	}
	
	/// <summary>
	/// A count of zero or less sets the package data to null, so readers must handle null.
	/// Otherwise a new array sized to the count is filled with Set from each packet entry.
	/// </summary>
	public void RecvMissionPackageDataAck(JPPacket Packet)
	{
		JPPacketMissionPackageDataAck pPacket	= (JPPacketMissionPackageDataAck)Packet;

		if (pPacket.m_DataCount <= 0)
		{
			m_pMissionPackageData = null;
			return;
		}

		m_pMissionPackageData = new MISSION_PACKAGE_DATA[pPacket.m_DataCount];

		for (int i = 0; i < pPacket.m_DataCount; i++)
		{
			m_pMissionPackageData[i].Set(pPacket.m_Data[i]);
		}
	}

	//-------------------------------------------------------------------------------------------------------
	public void SendMissionPackageReceiveReq(JCCallbackFunc Func, int iGroup, int iIndex)
	{
		JPPacketMissionPackageReceiveReq pPacket = new JPPacketMissionPackageReceiveReq();

		pPacket.m_Group = iGroup;
		pPacket.m_Index = iIndex;
		
		Send(Func, (JPPacket)pPacket);
	}

	/// <summary>
	/// Clears the reward field, refreshes the blessing UI if open, and requests AcceptAllUI with
	/// OnRecvMissionPackageUI as its callback. The reward array is filled from the first
	/// m_DataCount entries after that request, without an error check.
	/// </summary>
	public void RecvMissionPackageReceiveAck(JPPacket Packet)
	{
		m_pMissionPackageReward = null;
		JPPacketMissionPackageReceiveAck pPacket	= (JPPacketMissionPackageReceiveAck)Packet;

		HaienBlessUI pHaienBlessUI = UIManager.Instance().GetUI("HaienBlessUI") as HaienBlessUI;
		if (pHaienBlessUI != null)
		{
			pHaienBlessUI.Refresh(false);
		}

		UIManager.Instance().AddUI("AcceptAllUI", OnRecvMissionPackageUI, 0);
		m_pMissionPackageReward = new RewardInfo[pPacket.m_DataCount];

		for (int i = 0; i < pPacket.m_DataCount; i++)
		{
			m_pMissionPackageReward[i] = new RewardInfo();
			m_pMissionPackageReward[i].m_TID = pPacket.m_Data[i].m_ItemTID;
			m_pMissionPackageReward[i].m_Count = pPacket.m_Data[i].m_ItemCount;
		}
	}

	//-------------------------------------------------------------------------------------------------------
	public void OnRecvMissionPackageUI(UIBase pUI, int iSel)
	{
		// Callback for AcceptAllUI. It ignores other UI types, adds the stored mission package
		// rewards only when m_pMissionPackageReward is not null, and sets the title from the
		// "ClaimReward" game text.
		AcceptAllUI pAcceptAllUI = pUI as AcceptAllUI;
		if (pAcceptAllUI == null)
			return;

		string strText1 = DataManager.Instance().GetGameText("ClaimReward");

		if (m_pMissionPackageReward != null)
			pAcceptAllUI.AddItem(m_pMissionPackageReward);

		pAcceptAllUI.SetRewardTitle(strText1);
	}

	//-------------------------------------------------------------------------------------------------------
	public void SendMiniGameThrowReq(JCCallbackFunc Func)
	{
		JPPacketMiniGameThrowReq pPacket = new JPPacketMiniGameThrowReq();

		Send(Func, (JPPacket)pPacket);
	}

	/// <summary>
	/// iID and iCount hold the mission ID and count from before this update. A completion entry is
	/// queued in m_pSMissionShow only when the mission exists in the data table, the previous ID
	/// was nonzero, and IsCompletSMission returns 0 for the old and new counts. If the mission UI
	/// is closed at that point, SMissionUI.m_bMainShow is set instead.
	/// </summary>
	public void RecvSpecialMissionDataAck(JPPacket Packet)
	{
		JPPacketSpecialMissionDataAck pPacket	= (JPPacketSpecialMissionDataAck)Packet;

		int iID		= m_iSpecialEventPlayID;
		int iCount	= m_iSpecialEventPlayCount;

		m_iSpecialEventPlayID		= pPacket.m_Data.m_Idx;
		m_iSpecialEventPlayCount	= pPacket.m_Data.m_Value;

		SMissionUI pSmissionUI = (UIManager.Instance().GetUI("SMissionUI") as SMissionUI);

		SpecialMission pData = DataManager.Instance().GetSpecialMission(pPacket.m_Data.m_Idx);

		if (pData != null && iID != 0 && SMissionUI.IsCompletSMission(pPacket.m_Data.m_Idx, iCount, m_iSpecialEventPlayCount) == 0)
		{
			AchievementShow pAchievementShow = new AchievementShow();
			pAchievementShow.TID = pPacket.m_Data.m_Idx;
			pAchievementShow.ShowTID = pPacket.m_Data.m_Idx;

			m_pSMissionShow.Add(pAchievementShow);

			if (pSmissionUI == null)
				SMissionUI.m_bMainShow = true;
		}

		// Afterwards, each of the mission UI, the lobby's new-reward badge and the map selection
		// button is refreshed only if its UI is open.
		if (pSmissionUI != null)
			pSmissionUI.Refresh();

		LobbyUI pLobbyUI = (UIManager.Instance().GetUI("LobbyUI") as LobbyUI);
		if (pLobbyUI != null)
			pLobbyUI.CheckNewUI((int)JCNetworkManager.NEW_UI.NEW_SMISSION_REWARD, SMissionUI.IsNew(pLobbyUI, pLobbyUI.GetSMissionInfoObject()));

		MapSelUI pMapSelUI = (UIManager.Instance().GetUI("MapSelUI") as MapSelUI);
		if (pMapSelUI != null)
			pMapSelUI.RefreshSmissionButton();
	}

	public void SendSpecialMissionRewardReq(JCCallbackFunc Func, int iID)
	{
		JPPacketSpecialMissionRewardReq pPacket = new JPPacketSpecialMissionRewardReq();

		pPacket.m_iSpecialMissionIdx = iID;

		Send(Func, (JPPacket)pPacket);
	}

	/// <summary>
	/// Clears the special event reward list and refills it from the first m_DataCount entries
	/// without an error check. It then rechecks the lobby's new icon and requests AcceptAllUI with
	/// OnRecvSpecialMissionReward as the callback.
	/// </summary>
	public void RecvSpecialMissionRewardAck(JPPacket Packet)
	{
		JPPacketSpecialMissionRewardAck pPacket	= (JPPacketSpecialMissionRewardAck)Packet;

		m_pSpecailEventReward.Clear();

		for (int i = 0; i < pPacket.m_DataCount; i++)
		{
			RewardInfo addItem			= new RewardInfo();
			addItem.m_TID				= pPacket.m_Reward[i].m_ItemTID;
			addItem.m_Count				= pPacket.m_Reward[i].m_ItemCount;

			m_pSpecailEventReward.Add(addItem);
		}

		LobbyUI pLobbyUI = (UIManager.Instance().GetUI("LobbyUI") as LobbyUI);
		if (pLobbyUI != null)
			pLobbyUI.CheckNewIcon();

		UIManager.Instance().AddUI("AcceptAllUI", OnRecvSpecialMissionReward, 0);
	}
}
