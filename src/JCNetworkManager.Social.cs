/*
 * Handles the social-feature packets of the network manager: achievements, the mailbox, friends
 * and guilds. Each Send method builds a request packet, sometimes first clears the list its reply
 * will refill, and passes it to Send with a callback. Each Recv method casts the packet, stops on
 * any error other than Success, merges the data into manager fields, and refreshes the lobby, mail
 * or guild UI when present. Some replies depend on order: RecvUserCharacterAck buffers characters
 * that RecvUserVisiteAck later copies and clears. RecvGuildMemberAck buffers members for
 * GuildMemberAdd, and RecvGuildSummaryAck writes into the list chosen by the last GuildDataReset.
 */
using System;
using System.Net.Sockets;

using System.Collections.Generic;

// Global Guid
using TCP_SESSION = System.String;

public partial class JCNetworkManager : JCNetworkSocket
{
	#region 업적 정보
	/// <summary>
	/// For each entry, looks up its table row by current TID and stores the entry in the array for
	/// its main type, at its subtype slot. When the slot already held an entry, it also updates
	/// that slot's show record. Afterwards it computes the display values on the table row.
	/// </summary>
	public void RecvAchievementDataAck(JPPacket Packet) 
	{
		JPPacketAchievementDataAck pg = (JPPacketAchievementDataAck)Packet;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
		
		// A TID missing from the table leaves this null: the entry is still stored, but Google
		// reporting and display values are skipped for it.
		AchievementData pAchievement = null;
		for(int ii = 0; ii < pg.m_DataCount; ii++) {
			pAchievement = DataManager.Instance().GetAchievementData(pg.m_Data[ii].m_CurrentTID);
			switch(pg.m_Data[ii].m_MainType) {
			case (int)EAchievementMainType.EAchievementMainType_Day:			// 일일 업적 
				// Subtypes outside 0..199 are ignored entirely, so they never index the arrays.
				if(pg.m_Data[ii].m_SubType >= 0 && pg.m_Data[ii].m_SubType < 200) {
					// A stored TID above 0 means the slot was filled before. A slot's first fill
					// creates no show record, so nothing is flagged on the initial load.
					if(m_AchievementDaily[pg.m_Data[ii].m_SubType].m_CurrentTID > 0) {
						if(m_AchievementDailyShow[pg.m_Data[ii].m_SubType] == null) {
							m_AchievementDailyShow[pg.m_Data[ii].m_SubType] = new AchievementShow();
						}
						
						// ShowTID is set only on the transition to complete. For example, an old
						// entry of 4/5 followed by a new 5/5 sets it, while 5/5 followed by 5/5
						// only refreshes TID.
						if(m_AchievementDaily[pg.m_Data[ii].m_SubType].m_CurrentCount < m_AchievementDaily[pg.m_Data[ii].m_SubType].m_CurrentMax && pg.m_Data[ii].m_CurrentCount >= pg.m_Data[ii].m_CurrentMax) {
							m_AchievementDailyShow[pg.m_Data[ii].m_SubType].TID		= pg.m_Data[ii].m_CurrentTID;
							m_AchievementDailyShow[pg.m_Data[ii].m_SubType].ShowTID = pg.m_Data[ii].m_CurrentTID;
						}
						else {
							m_AchievementDailyShow[pg.m_Data[ii].m_SubType].TID		= pg.m_Data[ii].m_CurrentTID;
						}
					}
					// The slot must be overwritten after the comparison above, because the
					// comparison needs the previous count.
					m_AchievementDaily[pg.m_Data[ii].m_SubType] = pg.m_Data[ii];
				}
				break;
			case (int)EAchievementMainType.EAchievementMainType_Total:			// 누적 업적 
				if(pg.m_Data[ii].m_SubType >= 0 && pg.m_Data[ii].m_SubType < 200) {
					// Cumulative achievements with a GoogleID are also reported through
					// SNS.Google(). This happens when a reflush flag is set on Google or
					// GameCenter, or when the total value differs from the stored one.
					if(pAchievement != null && string.IsNullOrEmpty(pAchievement.GoogleID) == false) {
						//구글 이나 게임센터 연동시에는 미리 값을 보낸다
						if(SNS.Google().m_bReflush || SNS.GameCenter().m_bReflush ||
							m_AchievementTotal[pg.m_Data[ii].m_SubType].m_TotalValue != pg.m_Data[ii].m_TotalValue) {
							StageInfo LastClearStageInfo = JCNetworkManager.Instance.GetDifferLastClearStageInfo(1, SeasonMapType.SeasonOneMap);
							// && binds tighter than ||, so the report is sent when stage info is
							// null, or when it exists with m_Index above 2.
							if(LastClearStageInfo != null && LastClearStageInfo.m_Index > 2 || LastClearStageInfo == null) {
								//일단 챕터 1-3 클리어전에는 업적 보고하지않는다
								SNS.Google().AddAchievementData(pg.m_Data[ii].m_TotalValue, pAchievement);
							}
						}
					}
					
					// Same show-record rule as the daily branch: a flag is set only for a slot
					// filled earlier, and ShowTID only when the entry crosses from count < max to
					// count >= max.
					if(m_AchievementTotal[pg.m_Data[ii].m_SubType].m_CurrentTID > 0) {
						if(m_AchievementTotalShow[pg.m_Data[ii].m_SubType] == null) {
							m_AchievementTotalShow[pg.m_Data[ii].m_SubType] = new AchievementShow();
						}
						
						if(m_AchievementTotal[pg.m_Data[ii].m_SubType].m_CurrentCount < m_AchievementTotal[pg.m_Data[ii].m_SubType].m_CurrentMax && pg.m_Data[ii].m_CurrentCount >= pg.m_Data[ii].m_CurrentMax) {
							m_AchievementTotalShow[pg.m_Data[ii].m_SubType].TID = pg.m_Data[ii].m_CurrentTID;
							m_AchievementTotalShow[pg.m_Data[ii].m_SubType].ShowTID = pg.m_Data[ii].m_CurrentTID;
						}
						else {
							m_AchievementTotalShow[pg.m_Data[ii].m_SubType].TID = pg.m_Data[ii].m_CurrentTID;
						}
					}
					// Overwritten after the reporting and show checks, which both compare against
					// the old entry.
					m_AchievementTotal[pg.m_Data[ii].m_SubType] = pg.m_Data[ii];
				}
				break;
			// Event achievements follow the same store-and-flag rule as daily ones, with their own
			// arrays.
			case (int)EAchievementMainType.EAchievementMainType_Event:			// 이벤트 업적 
				if(pg.m_Data[ii].m_SubType >= 0 && pg.m_Data[ii].m_SubType < 200) {
					if(m_AchievementEvent[pg.m_Data[ii].m_SubType].m_CurrentTID > 0) {
						if(m_AchievementEventShow[pg.m_Data[ii].m_SubType] == null) {
							m_AchievementEventShow[pg.m_Data[ii].m_SubType] = new AchievementShow();
						}
						
						if(m_AchievementEvent[pg.m_Data[ii].m_SubType].m_CurrentCount < m_AchievementEvent[pg.m_Data[ii].m_SubType].m_CurrentMax && pg.m_Data[ii].m_CurrentCount >= pg.m_Data[ii].m_CurrentMax) {
							m_AchievementEventShow[pg.m_Data[ii].m_SubType].TID = pg.m_Data[ii].m_CurrentTID;
							m_AchievementEventShow[pg.m_Data[ii].m_SubType].ShowTID = pg.m_Data[ii].m_CurrentTID;
						}
						else {
							m_AchievementEventShow[pg.m_Data[ii].m_SubType].TID = pg.m_Data[ii].m_CurrentTID;
						}
					}
					// Stored only after the transition check has read the previous entry.
					m_AchievementEvent[pg.m_Data[ii].m_SubType] = pg.m_Data[ii];
				}
				break;
			// Guild achievements follow the same store-and-flag rule, with their own arrays.
			case (int)EAchievementMainType.EAchievementMainType_Guild:			// 길드 업적 
				if(pg.m_Data[ii].m_SubType >= 0 && pg.m_Data[ii].m_SubType < 200) {
					if(m_AchievementGuild[pg.m_Data[ii].m_SubType].m_CurrentTID > 0) {
						if(m_AchievementGuildShow[pg.m_Data[ii].m_SubType] == null) {
							m_AchievementGuildShow[pg.m_Data[ii].m_SubType] = new AchievementShow();
						}
						
						if(m_AchievementGuild[pg.m_Data[ii].m_SubType].m_CurrentCount < m_AchievementGuild[pg.m_Data[ii].m_SubType].m_CurrentMax && pg.m_Data[ii].m_CurrentCount >= pg.m_Data[ii].m_CurrentMax) {
							m_AchievementGuildShow[pg.m_Data[ii].m_SubType].TID = pg.m_Data[ii].m_CurrentTID;
							m_AchievementGuildShow[pg.m_Data[ii].m_SubType].ShowTID = pg.m_Data[ii].m_CurrentTID;
						}
						else {
							m_AchievementGuildShow[pg.m_Data[ii].m_SubType].TID = pg.m_Data[ii].m_CurrentTID;
						}
					}
					// Stored only after the transition check has read the previous entry.
					m_AchievementGuild[pg.m_Data[ii].m_SubType] = pg.m_Data[ii];
				}
				break;
			}
			
			// 갱신된 업적 정보
			if(pAchievement != null) {
				// 계산해주기 
				switch((EAchievementSubType)pAchievement.AchievementSubType) {
				// The account-level achievement shows the current user level against
				// AchievementValue1, ignoring the server's count.
				case EAchievementSubType.EAchievementSubType_UserLevel:		//계정의 레벨
					pAchievement.iShowCurrentValue = Instance.m_UserLevel;
					pAchievement.iShowMaxValue = pAchievement.AchievementValue1;
					break;
				// All three character subtypes share one list of owned playable characters and use
				// AchievementValue2 as the target. For the rare and grade subtypes,
				// AchievementValue1 is the minimum each character must reach.
				case EAchievementSubType.EAchievementSubType_CharacterCount:	//일정등급이상의 몇단계이상 강화한 캐릭터의 수 					
				case EAchievementSubType.EAchievementSubType_CharacterRare:	//일정등급이상의 몇단계이상 강화한 캐릭터의 수
				case EAchievementSubType.EAchievementSubType_CharacterGrade:// 일정등급이상의 몇단계이상 강화한 캐릭터의 수 
					pAchievement.iShowMaxValue = pAchievement.AchievementValue2;
					
					int iCharacterCount = Instance.GetCharacterCount();
					JCItemCharacter pCharacterItem;
					CharacterData pCharacterData;
					List<UnitSortInfo> UnitSortInfoList = new List<UnitSortInfo>();
					for(int jj = 0; jj < iCharacterCount; jj++) {
						pCharacterItem = Instance.GetCharacterItemByCount(jj);
						// Character items or table rows that cannot be resolved are skipped and do
						// not count.
						if(pCharacterItem == null) {
							continue;
						}
						pCharacterData = DataManager.Instance().GetCharacterData(pCharacterItem.m_TID);
						if(pCharacterData == null) {
							continue;
						}
						// Only characters with a nonzero iPlayable are counted.
						if(pCharacterData.iPlayable != 0) {
							// 소속 카테고리 : 영웅 양성소(보유영웅)와 업적 통과 조건을 맞추기 위함
							UnitSortInfo sortInfo = new UnitSortInfo();
							sortInfo.SetServerData(pCharacterItem, pCharacterData);
							UnitSortInfoList.Add(sortInfo);
						}
					}
					
					// Reset to 0 because the rare and grade cases count upward with ++.
					pAchievement.iShowCurrentValue = 0;
					switch((EAchievementSubType)pAchievement.AchievementSubType) {
					case EAchievementSubType.EAchievementSubType_CharacterCount:
						// The count of playable characters held in the list.
						pAchievement.iShowCurrentValue = UnitSortInfoList.Count;
						break;
					case EAchievementSubType.EAchievementSubType_CharacterRare:	//일정등급이상의 몇단계이상 강화한 캐릭터의 수
						// Counts characters whose m_Rare is at least AchievementValue1. For
						// example, with a threshold of 3 and rares 2, 3 and 5, the result is 2.
						for(int jj = 0; jj < UnitSortInfoList.Count; jj++) {
							if(UnitSortInfoList[jj].pServerData == null) {
								continue;
							}
							if(UnitSortInfoList[jj].pServerData.m_Rare >= pAchievement.AchievementValue1) {
								pAchievement.iShowCurrentValue++;
							}
						}
						break;
					case EAchievementSubType.EAchievementSubType_CharacterGrade:// 일정등급이상의 몇단계이상 강화한 캐릭터의 수
						// Same as rare but compares m_Grade. Entries without server data are
						// skipped.
						for(int jj = 0; jj < UnitSortInfoList.Count; jj++) {
							if(UnitSortInfoList[jj].pServerData == null) {
								continue;
							}
							if(UnitSortInfoList[jj].pServerData.m_Grade >= pAchievement.AchievementValue1) {
								pAchievement.iShowCurrentValue++;
							}
						}
						break;
					}
					break;
				// Any other subtype mirrors the server's count and max directly.
				default:
					pAchievement.iShowCurrentValue = pg.m_Data[ii].m_CurrentCount;
					pAchievement.iShowMaxValue = pg.m_Data[ii].m_CurrentMax;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Clears m_AchievementGiftList before sending, so the reply lists only this claim's rewards.
	/// </summary>
	public void SendAchievementReceiveReq(JCCallbackFunc Func,
										  int AchievementTID,
										  int AchievementMainType,
										  int AchievementSubType) 
	{
		JPPacketAchievementReceiveReq Packet = new JPPacketAchievementReceiveReq();
		Packet.m_AchievementTID				= AchievementTID;									// 업적 TID
		Packet.m_AchievementMainType			= AchievementMainType;								// 업적 그룹
		Packet.m_AchievementSubType			= AchievementSubType;								// 업적 그룹의 서브타입
		m_AchievementGiftList.Clear();
		Send(Func, Packet);
	}

	/// <summary>
	/// Appends each reward to m_AchievementGiftList. A reward whose item TID resolves to a
	/// character, with a count of 999 or more, also records that character's ID in
	/// m_NowCharAchievementList.
	/// </summary>
	public void RecvAchievementReceiveAck(JPPacket Packet) 
	{
		JPPacketAchievementReceiveAck pg = (JPPacketAchievementReceiveAck)Packet;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
		
		for(int ii = 0; ii < pg.m_DataCount; ii++) {
			m_AchievementGiftList.Add(pg.m_Data[ii]);
			
			//캐릭터 업적완료체크
			CharacterData cd = DataManager.Instance().GetCharacterData(pg.m_Data[ii].m_ItemTID);
			if(cd != null) {
				// Rewards under 999, or items that are not characters, are only added to the gift
				// list.
				if(pg.m_Data[ii].m_ItemCount >= 999) {
					m_NowCharAchievementList.Add(cd.iID);
				}
			}
		}
	}
    #endregion 

	#region 우편함
	/// <summary>
	/// The lobby mail badge is recomputed only while the lobby is active. The mail UI list is
	/// rebuilt whenever that UI exists, active or not.
	/// </summary>
	public void ReflushPostList()
	{
		LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if(pLobbyUI != null && pLobbyUI.GetActive() == true) {
			pLobbyUI.CheckNewUI((int)EMainButton.EMainButton_Mail, pLobbyUI.IsCheckMailNew());
		}
		MailUI pMailUI = UIManager.Instance().GetUI("MailUI") as MailUI;
		if(pMailUI != null) {
			pMailUI.SettingServerList();
		}
	}

	/// <summary>
	/// Merges listed mails into the normal or shop list by UID, then refreshes the post UI once
	/// after the whole batch. Mail types other than these two are ignored.
	/// </summary>
	public void RecvMailBoxListAck(JPPacket Packet) 
	{
		JPPacketMailBoxListAck pg = (JPPacketMailBoxListAck)Packet;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
		
		int ii = 0;
		long iNowTicks = GetNowTicks();
		for(ii = 0; ii < pg.m_DataCount; ii++) {
			bool bNew = true;
			// Adds the current ticks to the packet value before Set copies it, so a value of N is
			// stored as N ticks after now.
			pg.m_Data[ii].m_RemoveTime += iNowTicks;
			switch((EMailType)pg.m_Data[ii].m_MailType) {
			case EMailType.EMailType_Normal:
				// A known UID is removed and put back at the same position only when its state is
				// 0. Any other state drops the mail from the list.
				for(int jj = 0; jj < m_NormalMailList.Count; jj++) {	// 중복체크 하여 
					if(m_NormalMailList[jj].m_UID == pg.m_Data[ii].m_UID) {
						m_NormalMailList.RemoveAt(jj);
						if(pg.m_Data[ii].m_State == 0) {
							MAIL_BOX_DATA pMailData;
							pMailData = new MAIL_BOX_DATA();
							pMailData.Set(pg.m_Data[ii]);
							m_NormalMailList.Insert(jj,pMailData);
						}
						bNew = false;
						break;
					}
				}
				// Unknown UIDs with state 0 go to the front of the list, so the newest mail
				// appears first.
				if(pg.m_Data[ii].m_State == 0 && bNew == true) {
					MAIL_BOX_DATA pMailData;												// 없던거면 첨으로 
					pMailData = new MAIL_BOX_DATA();
					pMailData.Set(pg.m_Data[ii]);
					m_NormalMailList.Insert(0,pMailData);
				}
				break;
			case EMailType.EMailType_Shop:
				// The shop list uses the same replace-or-drop rule as the normal list.
				for(int jj = 0; jj < m_PayMailList.Count; jj++) {	// 중복체크 하여 
					if(m_PayMailList[jj].m_UID == pg.m_Data[ii].m_UID) {
						m_PayMailList.RemoveAt(jj);
						if(pg.m_Data[ii].m_State == 0) {
							MAIL_BOX_DATA pMailData;
							pMailData = new MAIL_BOX_DATA();
							pMailData.Set(pg.m_Data[ii]);
							m_PayMailList.Insert(jj,pMailData);
						}
						bNew = false;
						break;
					}
				}
				// New shop mail with state 0 is also inserted at the front.
				if(pg.m_Data[ii].m_State == 0 && bNew == true) {
					MAIL_BOX_DATA pMailData;												// 없던거면 첨으로 
					pMailData = new MAIL_BOX_DATA();
					pMailData.Set(pg.m_Data[ii]);
					m_PayMailList.Insert(0,pMailData);
				}
				break;
			}
		}
		
		// Runs even when the packet held no data.
		ReflushPostList();
	}

	/// <summary>
	/// Passing -1 sends UID 0, and any other value is sent as given. Clears m_MailGiftList, which
	/// the reply refills.
	/// </summary>
	public void SendMailBoxReceiveReq(JCCallbackFunc	Func,
									  long	iID) 
	{
		JPPacketMailBoxReceiveReq Packet = new JPPacketMailBoxReceiveReq();
		if(iID == -1) {
			Packet.m_MailBoxUID					= 0;												// 리스트에 최초옵션
		}
		else {
			Packet.m_MailBoxUID					= iID;											// 리스트에 최초옵션
		}		
		m_MailGiftList.Clear();
		Send(Func, Packet);
	}

	/// <summary>
	/// Error_Mail_NoSelect is tolerated: no gifts are recorded, but the mail with m_MailBoxUID is
	/// still removed locally. Any other error returns before touching the lists. The post UI is not
	/// refreshed here.
	/// </summary>
	public void RecvMailBoxReceiveAck(JPPacket Packet)
	{
		JPPacketMailBoxReceiveAck pg = (JPPacketMailBoxReceiveAck)Packet;
		if(pg.m_Error == (int)ENetResult.Error_Mail_NoSelect) {
			//메일함이 없던건 봐준다 미리 뽑아놨을수도 있기때문에 
		}
		else if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
		
		for(int ii = 0; ii < pg.m_DataCount; ii++) {
			// With Error_Mail_NoSelect this breaks on the first pass, so the gift list stays
			// empty.
			if(pg.m_Error == (int)ENetResult.Error_Mail_NoSelect) {
				break;
			}
			m_MailGiftList.Add(pg.m_Data[ii]);
		}
		
		// Removes only the first normal mail with that UID, then checks the shop list the same
		// way.
		for(int ii = 0; ii < m_NormalMailList.Count; ii++) {			// 받은녀석 삭제해주기 
			if(m_NormalMailList[ii].m_UID == pg.m_MailBoxUID) {
				m_NormalMailList.RemoveAt(ii);
				break;
			}
		}
		for(int ii = 0; ii < m_PayMailList.Count; ii++) {				// 받은녀석 삭제해주기 
			if(m_PayMailList[ii].m_UID == pg.m_MailBoxUID) {
				m_PayMailList.RemoveAt(ii);
				break;
			}
		}		
    }
    #endregion 

	#region 친구
	/// <summary>
	/// Syncs friends by account UID and skips entries with an empty nickname. Login time is shifted
	/// by the current ticks.
	/// </summary>
	public void RecvFriendDataAck(JPPacket Packet) 
	{
		JPPacketFriendDataAck pg = (JPPacketFriendDataAck)Packet;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
		
		JCFriend pFriend = null;
		EFriendState FriendState;
		long NowTick = GetNowTicks();
		for(int ii = 0; ii < pg.m_DataCount; ii++) {
			if(string.IsNullOrEmpty(pg.m_Data[ii].m_NickName) == true) {
				continue;
			}
			
			//주의! 친구입장 기준의 정보로 내려온다. 혼란예방을 위해 별도 변수에 담아 사용한다.
			pFriend = null;
			// The returned state is not used here; only the out parameter decides update versus
			// replace.
			FriendState = m_FriendManager.GetFriend(pg.m_Data[ii].m_AccountUID, out pFriend);
			if(pFriend != null) {
				// An existing friend is updated in place only when both state and nickname match
				// the server.
				if(pFriend.m_State == pg.m_Data[ii].m_State &&			//요거랑 
				   pFriend.m_FriendNickName == pg.m_Data[ii].m_NickName) {//요거의 서버응답값이 
					//같다면 갱신하고
					pFriend.m_FriendAccountUID		= pg.m_Data[ii].m_AccountUID;	// FriendAccountUID
					pFriend.m_FriendUserLevel		= pg.m_Data[ii].m_UserLevel;	// FriendLevel
					pFriend.m_LeaderSlot.Set		(pg.m_Data[ii].m_LeaderSlot);	// FriendLeaderTID
					pFriend.m_ConquestTID			= pg.m_Data[ii].m_ConquestTID;	// FriendConquestTID
					pFriend.m_RecvGivePoint			= pg.m_Data[ii].m_RecvGivePoint;// FriendRecvGivePoint
					pFriend.m_RecvHelpPoint			= pg.m_Data[ii].m_RecvHelpPoint;// FriendRecvHelpPoint
					// The byte cast keeps only the low 8 bits of the give and help values in the
					// default unchecked context.
					pFriend.m_GiveFlag				= (byte)pg.m_Data[ii].m_GiveTime;		// FriendGiveFlag
					pFriend.m_HelpFlag				= (byte)pg.m_Data[ii].m_HelpTime;		// FriendHelpFlag
					pFriend.m_LoginTime				= pg.m_Data[ii].m_LoginTime + NowTick;//FriendLogintime
					pFriend.m_State					= pg.m_Data[ii].m_State;		// FriendMode 
				}
				else {
					//틀리면 이거삭제되었거나 다른 이유로 신청자가 갱신된거니 데이타 삭제하자. 
					m_FriendManager.RemoveFriend(pFriend.m_FriendNickName);
					// Setting this to null makes the block below add a fresh entry for the same
					// account.
					pFriend = null;
				}
			}
			
			// Reached for unknown accounts and for entries just removed because of a mismatch.
			if(pFriend == null) {
				pFriend = new JCFriend();
				pFriend.m_FriendAccountUID		= pg.m_Data[ii].m_AccountUID;			// FriendAccountUID
				pFriend.m_FriendUserLevel		= pg.m_Data[ii].m_UserLevel;			// FriendLevel
				pFriend.m_FriendNickName		= pg.m_Data[ii].m_NickName;				// FriendNickname
				pFriend.m_LeaderSlot.Set		(pg.m_Data[ii].m_LeaderSlot);			// FriendLeaderTID
				pFriend.m_ConquestTID			= pg.m_Data[ii].m_ConquestTID;			// FriendConquestTID
				pFriend.m_RecvGivePoint			= pg.m_Data[ii].m_RecvGivePoint;		// FriendRecvGivePoint
				pFriend.m_RecvHelpPoint			= pg.m_Data[ii].m_RecvHelpPoint;		// FriendRecvHelpPoint
				pFriend.m_GiveFlag				= (byte)pg.m_Data[ii].m_GiveTime;				// FriendGiveFlag
				pFriend.m_HelpFlag				= (byte)pg.m_Data[ii].m_HelpTime;				// FriendHelpFlag
				pFriend.m_LoginTime				= pg.m_Data[ii].m_LoginTime + NowTick;	// FriendLogintime
				pFriend.m_State					= pg.m_Data[ii].m_State;				// FriendMode 
				m_FriendManager.AddFriend(pFriend);
			}
		}
		
		//업데이트만 해주자 리플래시는 하지말자 너무 자주끼어든다.
		LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		// Only the lobby badge is updated, and only while the lobby is active. The mail UI list is
		// rebuilt whenever that UI exists.
		if(pLobbyUI != null && pLobbyUI.GetActive() == true) {
			pLobbyUI.CheckNewUI((int)EMainButton.EMainButton_Friend, pLobbyUI.IsCheckFriendNew());
		}
		
		//우편함도 업데이트 도와주시렵니까~
		MailUI pMailUI = UIManager.Instance().GetUI("MailUI") as MailUI;
		if(pMailUI != null) {
			pMailUI.SettingServerList();
		}
	}

	/// <summary>
	/// Sends the target's nickname. The reply changes no local state.
	/// </summary>
	public void SendFriendInviteReq(string			FriendNickName,
									JCCallbackFunc	Func) 
	{
		JPPacketFriendInviteReq Packet = new JPPacketFriendInviteReq();
		Packet.m_FriendNickName = FriendNickName;															// 초대할 대상 아이디
		Send(Func, Packet);
	}

	public void RecvFriendInviteAck(JPPacket Packet)
	{
		JPPacketFriendInviteAck pg = (JPPacketFriendInviteAck)Packet;
		// Success changes nothing locally; any result handling is left to the callback passed to
		// Send.
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
		
    }	

	/// <summary>
	/// Accepts by account UID; the reply marks that friend as accepted in the friend manager.
	/// </summary>
	public void SendFriendAcceptReq(long			FriendAccountUID,
									JCCallbackFunc	Func)
	{
		JPPacketFriendAcceptReq Packet = new JPPacketFriendAcceptReq();
		Packet.m_FriendAccountUID = FriendAccountUID;
		Send(Func, Packet);
    }

	public void RecvFriendAcceptAck(JPPacket Packet)
	{
		JPPacketFriendAcceptAck pg = (JPPacketFriendAcceptAck)Packet;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
		
		// Called only after a Success result.
		m_FriendManager.AccectFriend(pg.m_FriendAccountUID);
    }	

	/// <summary>
	/// Removes by account UID, unlike the nickname-based removal in RecvFriendDataAck.
	/// </summary>
	public void SendFriendRemoveReq(long			FriendAccountUID,
									JCCallbackFunc	Func)
	{
		JPPacketFriendRemoveReq Packet = new JPPacketFriendRemoveReq();
		Packet.m_FriendAccountUID = FriendAccountUID;
		Send(Func, Packet);
    }
	
	public void RecvFriendRemoveAck(JPPacket Packet)
	{
		JPPacketFriendRemoveAck pg = (JPPacketFriendRemoveAck)Packet;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
		
		// Removal happens only after the server reports Success.
		m_FriendManager.RemoveFriend(pg.m_FriendAccountUID);
    }
	
	/// <summary>
	/// The reply updates the give flag of the matching friend.
	/// </summary>
	public void SendFriendGiveReq(long				FriendAccountUID,
								  JCCallbackFunc	Func) 
	{
		JPPacketFriendGiveReq Packet = new JPPacketFriendGiveReq();
		Packet.m_FriendAccountUID	= FriendAccountUID;
		Send(Func, Packet);
	}

	public void RecvFriendGiveAck(JPPacket Packet)
	{
		JPPacketFriendGiveAck pg = (JPPacketFriendGiveAck)Packet;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
		// Linear scan over the friend dictionary's values. Only the first friend with the matching
		// account UID is updated, and nothing happens if none matches.
		foreach(JCFriend value in Instance.m_FriendManager.m_MyFriends.Values) {
			if(value.m_FriendAccountUID == pg.m_FriendAccountUID) {
				value.m_GiveFlag = pg.m_GiveFlag;
				break;
			}
		}
	}

	/// <summary>
	/// ReceiveType is passed to the server as given.
	/// </summary>
	public void SendFriendReceiveReq(JCCallbackFunc	Func,
									 long			FriendAccountUID,
									 byte			ReceiveType)
	{
		JPPacketFriendReceiveReq Packet = new JPPacketFriendReceiveReq();
		Packet.m_FriendAccountUID = FriendAccountUID;
		Packet.m_ReceiveType = ReceiveType;
		Send(Func, Packet);
	}

	public void RecvFriendReceiveAck(JPPacket Packet)
	{
		JPPacketFriendReceiveAck pg = (JPPacketFriendReceiveAck)Packet;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
		
		// Updates both received-point counters for the first matching friend.
		foreach(JCFriend value in Instance.m_FriendManager.m_MyFriends.Values) {
			if(value.m_FriendAccountUID == pg.m_FriendAccountUID) {
				value.m_RecvGivePoint = pg.m_RecvGivePoint;
				value.m_RecvHelpPoint = pg.m_RecvHelpPoint;
				break;
			}
		}
		
		// Unlike ReflushPostList, this updates the lobby mail badge even when the lobby is not
		// active.
		LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if(pLobbyUI != null) {
			pLobbyUI.CheckNewUI((int)EMainButton.EMainButton_Mail,
								pLobbyUI.IsCheckMailNew());
		}
		
		// The mail UI list is rebuilt as well when that UI exists.
		MailUI pMailUI = UIManager.Instance().GetUI("MailUI") as MailUI;
		if(pMailUI != null) {
			pMailUI.SettingServerList();
		}
	}
	
	public void RecvFriendHelpAck(JPPacket Packet)
	{
		JPPacketFriendHelpAck pg = (JPPacketFriendHelpAck)Packet;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
		
		// Copies the server's help flag onto the first friend with that account UID.
		foreach(JCFriend value in Instance.m_FriendManager.m_MyFriends.Values) {
			if(value.m_FriendAccountUID == pg.m_FriendAccountUID) {
				value.m_HelpFlag = pg.m_HelpFlag;
				break;
			}
		}
	}

	/// <summary>
	/// Requests the recommended-user list; the reply replaces all current recommendations.
	/// </summary>
	public void SendUserListReq(JCCallbackFunc	Func)
	{
		JPPacketFriendRecommendListReq Packet = new JPPacketFriendRecommendListReq();
		Send(Func, Packet);
	}

	public void RecvUserListAck(JPPacket Packet)
	{
		JPPacketFriendRecommendListAck pg = (JPPacketFriendRecommendListAck)Packet;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
		
		// Old recommendations are cleared first, even if every new entry ends up skipped.
		m_FriendManager.ClearRecommendFriends();
		for(int ii = 0; ii < pg.m_DataCount; ii++) {
			if(string.IsNullOrEmpty(pg.m_Data[ii].m_NickName) == true) {
				continue;
			}
			JCFriend pFriend = null;
			// Nicknames already known to the friend manager, in any state, are not added again as
			// recommendations.
			EFriendState State = m_FriendManager.GetFriend(pg.m_Data[ii].m_NickName, out pFriend);
			if(pFriend != null) {
				continue;
			}
			// Recommendations carry only state, nickname, leader TID and login time; the other
			// fields keep their defaults.
			pFriend = new JCFriend();
			pFriend.m_State					= (int)EFriendState.EFriendState_Recommend;												// FriendMode
			pFriend.m_FriendNickName		= pg.m_Data[ii].m_NickName;																// FriendNickname
			pFriend.m_LeaderSlot.m_TID				= pg.m_Data[ii].m_LeaderTID;																// FriendLeaderTID
			pFriend.m_LoginTime				= (pg.m_Data[ii].m_LoginTime + GetNowTicks());											// FriendLogintime
			m_FriendManager.AddFriend(pFriend);
		}
	}

	/// <summary>
	/// Requests the visited user's profile by nickname.
	/// </summary>
	public void SendUserVisiteReq(string			FriendNickName,
								  JCCallbackFunc	Func)
	{
		JPPacketUserVisiteReq Packet = new JPPacketUserVisiteReq();
		Packet.m_NickName = FriendNickName;
		Send(Func, Packet);
	}

	/// <summary>
	/// Stores the visited user's level, name, guild and arena data. It then moves the characters
	/// buffered by RecvUserCharacterAck into m_VisitSlot, so those packets must arrive before this
	/// reply.
	/// </summary>
	public void RecvUserVisiteAck(JPPacket Packet) 
	{
		JPPacketUserVisiteAck pg = (JPPacketUserVisiteAck)Packet;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
		
        //여기서 예약 합니다.
		m_FriendManager.m_VisitUserLevel = pg.m_UserLevel;
		m_sVisitNickName = pg.m_UserNickName;
		m_iVisitLevel = pg.m_UserLevel;
		
		m_FriendManager.m_GuildLevel = pg.m_GuildLevel;
		m_FriendManager.m_GuildMark = pg.m_GuildMark;
		m_FriendManager.m_GuildName = pg.m_GuildName;
		m_FriendManager.m_AreanaGrade = pg.m_ArenaGrade;
		
		// The slot array is sized to the buffered count, so zero buffered characters gives an
		// empty array.
		m_FriendManager.m_VisitSlot = new DB_CHARACTER_DATA[m_FriendManager.m_FirendData.Count];

        for(int i=0;i<m_FriendManager.m_FirendData.Count;i++) 
		{
			DB_CHARACTER_DATA p = m_FriendManager.m_FirendData[i];
			m_FriendManager.m_VisitSlot[i].Set(p);
		}
		
		// The buffer is cleared so the next visit starts empty.
		m_FriendManager.m_FirendData.Clear();
	}

	public void RecvUserCharacterAck(JPPacket Packet) 
	{
		// Has no error check: every listed character is appended to the visit buffer.
		JPPacketUserCharacterAck pg = (JPPacketUserCharacterAck)Packet;
		
		for(int ii = 0; ii < pg.m_DataCount; ii++) {
			DB_CHARACTER_DATA pFriend;
			pFriend = new DB_CHARACTER_DATA();
			pFriend.Set(pg.m_Data[ii]);
			m_FriendManager.m_FirendData.Add(pFriend);
			
		}
	}
	#endregion 

	#region 길드정보
	/** 
	 * @brief 데이터 초기화
	 */
	public void GuildMemberReset(EGUILDMEMBER eGuildMember)
	{
		// Remembers which member list GuildMemberAdd fills and creates it if missing. Clears both
		// that list and the shared buffer.
		m_eGuildMember = eGuildMember;
		if( m_lstGuildUserData[(int)m_eGuildMember] == null ) {
			m_lstGuildUserData[(int)m_eGuildMember] = new List<GuildMemberData>();
		}

		m_lstBkGuildUserSummary.Clear();
		m_lstGuildUserData[(int)m_eGuildMember].Clear();	
	}

	/**
	 * @brief 리스트 데이터 적용
	 */
	public void GuildMemberAdd()
	{

		// Copies the buffered summaries into the list chosen by the last GuildMemberReset. The
		// buffer is not cleared, so a second call adds them again.
		if( m_lstGuildUserData[(int)m_eGuildMember] == null ) {
			m_lstGuildUserData[(int)m_eGuildMember] = new List<GuildMemberData>();
		}
		
		for(int i=0;i<m_lstBkGuildUserSummary.Count;i++) 
		{
			GuildMemberData gd = new GuildMemberData();
			gd.Set( m_lstBkGuildUserSummary[i] );
			m_lstGuildUserData[(int)m_eGuildMember].Add( gd );
		}
	}

	/** 
	 * @brief 데이터 초기화
	 */
	public void GuildDataReset(EGUILDSUMMARY eGuildSummary)
	{
		// Sets m_eGuildSummary, which RecvGuildSummaryAck uses to pick its target list, and
		// empties that list.
		m_eGuildSummary = eGuildSummary;
		if( m_lstGuildInfo[(int)m_eGuildSummary] == null ) {
			m_lstGuildInfo[(int)m_eGuildSummary] = new List<GuildData>();
		}
		m_lstGuildInfo[(int)m_eGuildSummary].Clear();	
	}


	/** 
	 * @brief 연합 정보 요청
	 */
	public void RecvGuildSummaryAck(JPPacket Packet) 
	{
		// Replies with no data leave everything unchanged.
		JPPacketGuildSummaryAck pg = (JPPacketGuildSummaryAck)Packet;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}

		if(pg.m_DataCount<=0) {
			return;
		}

		// For E_MYGUILD only the first entry is used. A GuildUID of 0 leaves m_pMyGuild and the
		// buffs untouched.
		if(m_eGuildSummary == EGUILDSUMMARY.E_MYGUILD) {
			if( pg.m_Data[0].m_GuildUID != 0 ) {
				if( m_pMyGuild == null )  {
					m_pMyGuild = new GuildData();
				}
				m_pMyGuild.Set( pg.m_Data[0] );

				if( pg.m_Data[0].m_GuildSkill != null ) {
					if( pg.m_Data[0].m_GuildSkill.Length > 0 ) {
						// Skill level i goes to passive index i of the MYTEAM buff.
						for(int i = 0;i<pg.m_Data[0].m_GuildSkill.Length; ++i ) {
							m_GuildBuff[GuildBuff.MYTEAM].SetLevel( i, pg.m_Data[0].m_GuildSkill[i] );
						}
					}
				}
			}
			return;
		}

		if( m_lstGuildInfo[(int)m_eGuildSummary] == null ) {
			m_lstGuildInfo[(int)m_eGuildSummary] = new List<GuildData>();
		}

		GuildData gd = null;
		bool bReapet = false;
		// Other summaries are merged by GuildUID: known guilds are updated in place and new ones
		// appended. UID 0 entries are skipped.
		for(int i=0;i<pg.m_DataCount;i++) {
			if( pg.m_Data[i].m_GuildUID == 0 ) {  //비정상 데이터 방어
				continue;
			}

			bReapet = false;
			for(int j = 0; j < m_lstGuildInfo[(int)m_eGuildSummary].Count; j++) {
				if( m_lstGuildInfo[(int)m_eGuildSummary][j].m_GuildUID == pg.m_Data[i].m_GuildUID ) {
					m_lstGuildInfo[(int)m_eGuildSummary][j].Set( pg.m_Data[i] );	
					bReapet = true;
					break;
				}
			}
			
			// A guild already in the list is not appended a second time.
			if( bReapet ) {
				continue;
			}
			
			//길드정보
			gd = new GuildData();
			gd.Set( pg.m_Data[i] );
			m_lstGuildInfo[(int)m_eGuildSummary].Add( gd );
		}
	}

	/** 
	 * @brief 길드데이터 초기화
	 */
	public void ResetMyGuild()
	{
		// Clears the guild, zeroes the MYTEAM buff levels, and saves a disabled guild-war party
		// setting.
		m_pMyGuild = null;

		Instance.m_GuildBuff[GuildBuff.MYTEAM].SetZeroBuffLevel();

		// 길드 패시브 아이템 사용에 대한 크래시를 방지하기 위해 0으로 설정한다.
		DataManager.Instance().m_bGuildWarPartySetting = false;
		DataManager.Instance().SaveMyGuildWarSetting();
	}

	/**
	 * @brief 길드 멤버 요청
	 */
	public void RecvGuildMemberAck(JPPacket Packet) 
	{
		// Only buffers members with a nonempty nickname. GuildMemberAdd moves them into the
		// visible list.
		JPPacketGuildMemberAck pg = (JPPacketGuildMemberAck)Packet;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
		
		for(int i=0; i<pg.m_DataCount; i++) {
			if(string.IsNullOrEmpty(pg.m_Data[i].m_NickName) == true) {
				continue;
			}


			m_lstBkGuildUserSummary.Add( pg.m_Data[i] );
		}
	}

	/// <summary>
	/// Of the parameters, only the name and mark are written into the packet.
	/// </summary>
	public void SendCreateGuildReq(string			m_GuildName,
								   string			m_GuildNotice,
								   string			m_GuildGreeting,
								   short			m_GuildMark,
								   short			m_GuildJoinType,
								   JCCallbackFunc	Func) 
	{
		JPPacketCreateGuildReq Packet = new JPPacketCreateGuildReq();
		Packet.m_GuildName		= m_GuildName;			// 길드명
		Packet.m_GuildMark		= m_GuildMark;
		Send(Func, Packet);
	}

	public void RecvCreateGuildAck(JPPacket Packet) 
	{
		JPPacketCreateGuildAck pg = (JPPacketCreateGuildAck)Packet;
		// Success changes no local state; the callback given to Send receives the result.
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
	}

	public void SendGuildNameChangeReq(string			pGuildName,
									   JCCallbackFunc	Func)
	{
		JPPacketGuildNameChangeReq Packet = new JPPacketGuildNameChangeReq();
		Packet.m_GuildName = pGuildName;
		Send(Func, Packet);
	}

	/// <summary>
	/// Creates m_pMyGuild when missing and sets only its name.
	/// </summary>
	public void RecvGuildNameChangeAck(JPPacket Packet)
	{
		JPPacketGuildNameChangeAck pg = (JPPacketGuildNameChangeAck)Packet;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}

		if( m_pMyGuild == null )  {
			m_pMyGuild = new GuildData();
		}
		m_pMyGuild.m_GuildName = pg.m_GuildName;

    }

	/// <summary>
	/// Resets the recommend list and selects it before sending, so summary replies that follow fill
	/// that list.
	/// </summary>
	public void SendRecommendGuildReq(JCCallbackFunc	Func) 
	{
		JPPacketRecommendGuildReq Packet = new JPPacketRecommendGuildReq();
		GuildDataReset(EGUILDSUMMARY.E_RECOMMEND);
		Send(Func, Packet);
	}

	public void RecvRecommendGuildAck(JPPacket Packet) 
	{
		JPPacketRecommendGuildAck pg = (JPPacketRecommendGuildAck)Packet;
		// Page slot 2 stays at -1 on failure, and becomes 1 of 1 on success.
		m_nGuildInfoPage[2] = -1;
		m_nGuildInfoMaxPage[2] = -1;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}
		m_nGuildInfoPage[2] = 1;
		m_nGuildInfoMaxPage[2] = 1;
	}

	public void SendGuildLoadReq(JCCallbackFunc	Func) 
	{
		JPPacketGetMyGuildReq Packet = new JPPacketGetMyGuildReq();
		Send(Func, Packet);
	}

	/// <summary>
	/// A GuildUID of 0 returns at once, leaving m_pMyGuild and the buffs as they were.
	/// </summary>
	public void RecvGuildLoadAck(JPPacket Packet) 
	{
		JPPacketGuildLoadAck pg = (JPPacketGuildLoadAck)Packet;
		if(pg.m_Error != (int)ENetResult.Success) {
			return;
		}

		if(pg.m_GuildUID != 0) {
			if(m_pMyGuild == null) {
				m_pMyGuild = new GuildData();
			}
			m_pMyGuild.Set(pg);
             
			if(string.IsNullOrEmpty(m_pMyGuild.m_GuildNotice) == false) {
				string strTemp;
				// Line breaks become spaces before filtering, so the notice posts as one
				// guild-notice chat line.
				strTemp = m_pMyGuild.m_GuildNotice.Replace("\r"," ");
				strTemp = strTemp.Replace("\n"," ");
				string sMessage = DataManager.Instance().FilteringChattingMessage(strTemp);
				ChatUI.AddChatInfo(0, null, sMessage, EChatType.EChatType_Guild_Notice, ECHARTUI.EGUiLD);
			}
		}
		else {
			return;
		}
		
		// 길드 버프 정보
		if( (Instance.m_GuildBuff==null) || (Instance.m_GuildBuff.Length<=0) || (Instance.m_GuildBuff[GuildBuff.MYTEAM]==null) ) {
			return;
		}
		
		// Copies only as many levels as the passive array holds. For example, 5 skills and a
		// length of 3 copy the first 3.
		for(int ii = 0; ii < pg.m_GuildSkill.Length; ii++) {
			if(ii < Instance.m_GuildBuff[GuildBuff.MYTEAM].m_iGuildPassiveLevel.Length) {
				Instance.m_GuildBuff[GuildBuff.MYTEAM].m_iGuildPassiveLevel[ii] = (int)pg.m_GuildSkill[ii];
			}
		}
	}

	public void RecvGuildInfoUpdateAck(JPPacket Packet) 
	{
        // The as-cast makes a packet of another type return like a failed reply.
        JPPacketGuildInfoUpdateAck pg = Packet as JPPacketGuildInfoUpdateAck;
		if(pg == null || pg.m_Error != (int)ENetResult.Success) {
			return;
		}

        // Ignored when no guild is loaded, since the update has nothing to merge into.
        if( m_pMyGuild == null ) {
			return;
        }

        m_pMyGuild.Set(pg);
        GuildUI guildUI = UIManager.Instance().GetUI("GuildUI") as GuildUI;
        if (guildUI != null)
        {
            // The guild UI is refreshed before the buff levels are copied below.
            guildUI.RefreshGuildInfo();
        }
		
		// 길드 버프 정보
		if( (Instance.m_GuildBuff==null) || (Instance.m_GuildBuff.Length<=0) || (Instance.m_GuildBuff[GuildBuff.MYTEAM]==null) ) {
			return;
		}
		
		// Same bounded copy of skill levels as in RecvGuildLoadAck.
		for(int ii = 0; ii < pg.m_GuildSkill.Length; ii++) {
			if(ii < Instance.m_GuildBuff[GuildBuff.MYTEAM].m_iGuildPassiveLevel.Length) {
				Instance.m_GuildBuff[GuildBuff.MYTEAM].m_iGuildPassiveLevel[ii] = (int)pg.m_GuildSkill[ii];
			}
		}
	}
	
	#region 길드 레이드
	/// <summary>
	/// Sends a level-up request with no fields beyond the packet itself.
	/// </summary>
	public void SendGuildLevelUpReq(JCCallbackFunc Func)
	{
		JPPacketGuildLevelUpReq Packet = new JPPacketGuildLevelUpReq();
		Send(Func, Packet);
	}
	#endregion
	#endregion 
}
