/*
 * Holds the JCNetworkManager handlers for guild maze, character rating, rolling banner, synthesis
 * and story traffic. Each Send…Req method builds a request packet and fills it from local state or
 * its arguments. It then queues the packet through the inherited Send. The matching Recv…Ack
 * method is called with the parsed reply. It writes the result into shared fields such as the
 * helper lists, lobby info, raid info and story flags, or pushes it into an open UI looked up by
 * name. The slot requests read 1-based slot numbers from each owned character's m_PlaySlot, so the
 * character dictionary must be current before they are sent.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

public partial class JCNetworkManager : JCNetworkSocket
{
	/// <summary>
	/// Exposed through Instance; ResetNetwork replaces it.
	/// </summary>
	private static JCNetworkManager		m_Instance = new JCNetworkManager();
	// Lobby new-icon index of the special mission reward (LobbyUI.CheckNewUI)
	public enum NEW_UI { NEW_SMISSION_REWARD }
	/// <summary>
	/// 9*3600 is 32400 seconds, that is nine hours.
	/// </summary>
	public static int					KoreaUtcOff = 9*3600;		// Time.timeZone를 한국 시간으로 변경하기 위한 offset

	/// <summary>
	/// Setup callback for an AcceptAllUI popup, with iSel unused. It sets one reward group with
	/// localized title and info text, then lists every entry of m_pSpecailEventReward. Any other UI
	/// type is ignored.
	/// </summary>
	public void OnRecvSpecialMissionReward(UIBase pUI, int iSel)
	{
		AcceptAllUI pUi = pUI as AcceptAllUI;
		if(pUi == null)
		{
			return;
		}


		bool bMax = false;

		string title = null;
		string info = null;

		title = DataManager.Instance().GetGameText("ClaimReward");
		info = DataManager.Instance().GetGameText("AcceptRewardInfo");
		
		pUi.SetRewardAllCount(1, title, info);
		
		for(int i = 0; i < m_pSpecailEventReward.Count ; i++)
		{
			bMax = false;
			
			// An entry is flagged as maxed only when its count is at least 999 and its TID
			// resolves to CharacterData. For example, count 999 of a character TID gives bMax
			// true. Count 999 of any other item, or 998 of a character, gives false.
			if(m_pSpecailEventReward[i].m_Count >= 999)
			{
				CharacterData pCharData = DataManager.Instance().GetItemData(m_pSpecailEventReward[i].m_TID) as CharacterData;
				if(pCharData != null)
				{
					bMax = true;
				}
			}
			
			pUi.AddItem(m_pSpecailEventReward[i], bMax);
		}
	}
	

	/// <summary>
	/// Returns whole seconds of local time since 0001-01-01, not ticks. DateTime ticks are 100 ns
	/// units, so dividing by TicksPerSecond (10,000,000) drops the sub-second part.
	/// </summary>
	public long GetNowTicks()
	{
		long curr;
		
		DateTime current = DateTime.Now;
		curr = current.Ticks / TimeSpan.TicksPerSecond;
		
		return curr;
	}


	#region GuildMaze

	public void RecvMiniGameBoardTypeAck(JPPacket Packet)
	{
		JPPacketMiniGameBoardTypeAck pkt = (JPPacketMiniGameBoardTypeAck)Packet;
		// The board type goes into a static LobbyUI field, so lobby code reads it from there
		// rather than getting it as a return value.
		LobbyUI.m_MiniGameBoardType = (EMiniGameBoardType)pkt.m_BoardType;
	}

	public void RecvContentsDataAck(JPPacket Packet)
	{
		JPPacketContentsDataAck pkt = (JPPacketContentsDataAck)Packet;
		LobbyUI.SetContentsEnable(pkt.m_Data);
	}

	/// <summary>
	/// Collects helper assignments from every owned character. m_PlaySlot holds a 1-based slot
	/// number, where 0 means unassigned. Only slots 1 and 2 are written, into packet indexes 0 and
	/// 1.
	/// </summary>
	public void SendSetGuildMazeHelperSlotReq(JCCallbackFunc Func)
	{
		JPPacketSetGuildMazeHelperSlotReq Packet = new JPPacketSetGuildMazeHelperSlotReq();
		int slotNum = 0;

		foreach(JCItemCharacter item in m_ItemCharacterDic.Values)
		{
			slotNum = item.m_PlaySlot[(int)ECharacterPlaySlot.GUILD_MAZE_HELPER_SLOT];
			if(slotNum == 0)
			{
				continue;
			}
			// Slot numbers above 2 are skipped. If two characters claim the same slot, the one
			// enumerated later overwrites the earlier TID.
			if(slotNum-1 >= 2)
			{
				continue;
			}

			Packet.m_MazeHelperSlot[slotNum-1] = item.m_TID;
		}

		Send(Func, Packet);	
	}

	public void RecvSetGuildMazeHelperSlotAck(JPPacket Packet)
	{
		JPPacketSetGuildMazeHelperSlotAck info = (JPPacketSetGuildMazeHelperSlotAck)Packet;
		
		if (info.m_Error != (short)EErrorType.EErrorType_None)
		{
			return;
		}
	}

	public void SendGetGuildMazeHelperListReq(JCCallbackFunc Func)
	{
		JPPacketGetGuildMazeHelperListReq Packet = new JPPacketGetGuildMazeHelperListReq();
		Send(Func, Packet);
	}

	public void RecvGetGuildMazeHelperListAck(JPPacket Packet)
	{
		JPPacketGetGuildMazeHelperListAck info = (JPPacketGetGuildMazeHelperListAck)Packet;
		
		GuildTestSoldierUI cur = UIManager.Instance().GetUI("GuildTestSoldierUI") as GuildTestSoldierUI;
		cur.SetInfo(info.m_MemberData);
	}

	///////////////////////////////////////////////
	/// Guild Maze Lobby Info
	///////////////////////////////////////////////

	public void SendGetGuildMazeLobbyInfoReq(JCCallbackFunc Func)
	{
		JPPacketGetGuildMazeLobbyInfoReq Packet = new JPPacketGetGuildMazeLobbyInfoReq();
		Send(Func, Packet);
	}

	public void RecvGetGuildMazeLobbyInfoAck(JPPacket Packet)
	{
		JPPacketGetGuildMazeLobbyInfoAck info = (JPPacketGetGuildMazeLobbyInfoAck)Packet;
		
		// The cached lobby info is replaced wholesale by one built from the reply.
		m_GuildMazeLobbyInfo = new GuildMazeLobbyInfo(info);
	}

	public void SendGuildMazeStartReq(JCCallbackFunc Func)
	{
		JPPacketGuildMazeStartReq Packet = new JPPacketGuildMazeStartReq();
		Send(Func, Packet);
	}

	public void RecvGuildMazeStartAck(JPPacket Packet)
	{
		JPPacketGuildMazeStartAck info = (JPPacketGuildMazeStartAck)Packet;
		// The helper list is rebuilt from scratch on each start reply. Entries with TID 0 are left
		// out, so m_GuildMazeHelperList can be shorter than the reply array.
		m_GuildMazeHelperList.Clear();
		for(int i=0;i<info.m_HelperList.Length;i++)
		{
			if(info.m_HelperList[i].m_TID == 0)
				continue;
			JCItemCharacter itemCharacter = new JCItemCharacter();
			itemCharacter.m_TID = info.m_HelperList[i].m_TID;
			itemCharacter.m_Level = info.m_HelperList[i].m_Level;
			itemCharacter.m_Grade = info.m_HelperList[i].m_Grade;
			itemCharacter.m_Rare = info.m_HelperList[i].m_Rare;
			itemCharacter.m_EXP = info.m_HelperList[i].m_EXP;
			
			for(int j = 0; j < (int)ECharacterPlaySlot.MAX; ++j)
			{
				itemCharacter.m_PlaySlot[j] = info.m_HelperList[i].m_PlaySlot[j];
			}
			// Conquest HP and SP are not separate fields in the reply. They are read from the
			// play-slot array at the CONQUEST_HP and CONQUEST_SP positions.
			itemCharacter.m_ConquestHP = info.m_HelperList[i].m_PlaySlot[(int)ECharacterPlaySlot.CONQUEST_HP];
			itemCharacter.m_ConquestSP = info.m_HelperList[i].m_PlaySlot[(int)ECharacterPlaySlot.CONQUEST_SP];
			
			for(int j = 0; j < (int)ESkillType.MAX; ++j)
			{
				itemCharacter.m_SkillLevel[j] = info.m_HelperList[i].m_SkillLevel[j];
			}
			
			for(int j = 0; j < (int)ECharacterRequirement.MAX; ++j)
			{
				itemCharacter.m_Requirement[j] = info.m_HelperList[i].m_Requirement[j];
			}
			
			for(int j = 0; j < (int)EPartsType.MAX; ++j)
			{
				itemCharacter.m_Equipment[j].Set(info.m_HelperList[i].m_Equipment[j]);
			}
			
			m_GuildMazeHelperList.Add(itemCharacter);
		}

		// The raw reply array is kept as well, including its TID 0 entries. The two helper lists
		// can therefore differ in length and in index.
		m_GuildMazeHelperList2 = info.m_HelperList;
	}
	
	/// <summary>
	/// Same scheme as the helper slot request, but for the guild maze character slot. Slot numbers
	/// 1 to 4 go to packet indexes 0 to 3, and 0 or anything above 4 is skipped.
	/// </summary>
	public void SendGuildMazeCharacterSlotReq(JCCallbackFunc Func)
	{
		JPPacketGuildMazeCharacterSlotReq Packet = new JPPacketGuildMazeCharacterSlotReq();
		int slotNum = 0;
		
		foreach(JCItemCharacter item in m_ItemCharacterDic.Values)
		{
			slotNum = item.m_PlaySlot[(int)ECharacterPlaySlot.GUILD_MAZE_CHARACTER_SLOT];
			if(slotNum == 0)
			{
				continue;
			}
			if(slotNum-1 >= 4)
			{
				continue;
			}
			
			Packet.m_MazeCharSlot[slotNum-1] = item.m_TID;
		}
		
		
		Send(Func, Packet);		
	}
	
	public void RecvGuildMazeCharacterSlotAck(JPPacket Packet)
	{
		JPPacketGuildMazeCharacterSlotAck info = (JPPacketGuildMazeCharacterSlotAck)Packet;
		
		if (info.m_Error != (short)EErrorType.EErrorType_None)
		{
			return;
		}
	}
	
	public void SendGuildMazeEndReq(JCCallbackFunc Func)
	{
		JPPacketGuildMazeEndReq Packet = new JPPacketGuildMazeEndReq();
		Send(Func, Packet);
	}

	public void RecvGuildMazeEndAck(JPPacket Packet)
	{
		JPPacketGuildMazeEndAck info = (JPPacketGuildMazeEndAck)Packet;

		// Leaving the maze clears the current stage. The run's total damage goes into the first
		// raid info entry, and m_Damage, cast to int, becomes the end-game score.
		m_StageID = 0;

		m_pRaidInfos[0].m_MyDamage = info.m_TotalDamage;
		m_iEndGameScore = (int)info.m_Damage;
		m_LastAttack = info.m_LastAttack;
	}
	#endregion




	public void SendGetCharacterRatingReq(int CharTID, JCCallbackFunc Func)
	{
		JPPacketGetCharacterRatingReq Packet = new JPPacketGetCharacterRatingReq();
		Packet.m_CharTID = CharTID;

		Send(Func, Packet);
	}

	public void RecvGetCharacterRatingAck(JPPacket Packet)
	{
		JPPacketGetCharacterRatingAck pkt = (JPPacketGetCharacterRatingAck)Packet;

		// Both rating replies update CharacterInfoUI only when it is open; otherwise the returned
		// rating is not applied anywhere.
		CharacterInfoUI ui = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
		if(ui!=null)
		{
			ui.SetHeroUserGrade((int)pkt.m_Rating);
		}
	}

	public void SendSetCharacterRatingReq(int CharTID, int Rating, JCCallbackFunc Func)
	{
		JPPacketSetCharacterRatingReq Packet = new JPPacketSetCharacterRatingReq();
		Packet.m_CharTID = CharTID;
		// The rating travels as a byte, so values outside 0 to 255 wrap; for example, 256 becomes
		// 0.
		Packet.m_Rating = (byte)Rating;
		Send(Func, Packet);
	}
	
	public void RecvSetCharacterRatingAck(JPPacket Packet)
	{
		JPPacketSetCharacterRatingAck pkt = (JPPacketSetCharacterRatingAck)Packet;

		CharacterInfoUI ui = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
		if(ui!=null)
		{
			ui.SetHeroUserGrade((int)pkt.m_Rating);
		}
	}






	/// <summary>
	/// Releases the textures of the previous banners before clearing the list, so replaced banners
	/// do not keep their loaded data. The list is then rebuilt from the reply.
	/// </summary>
	public void RecvBannerDataAck(JPPacket Packet)
	{
		JPPacketBannerDataAck pkt = (JPPacketBannerDataAck)Packet;

		//기존에 있던 배너 리소스 해제
		for(int i = 0; i < DataManager.Instance().m_RollingBannerInfoServerList.Count; ++i)
		{
			if(DataManager.Instance().m_RollingBannerInfoServerList[i].m_TextureInfo != null)
			{
				DataManager.Instance().m_RollingBannerInfoServerList[i].m_TextureInfo.ReleaseData();
			}
		}

		DataManager.Instance().m_RollingBannerInfoServerList.Clear();
		// At most 28 entries are read. The first null file name ends the list, so any entries
		// after a gap are ignored.
		for(int i=0;i<28;++i)
		{
			if(pkt.m_Data[i].m_FileName == null) 
				break;
			//						로드할(저장된) 파일이름,	링크타입,					링크 url,		언어타입,						단말타입
			DataManager.Instance().m_RollingBannerInfoServerList.Add(new BannerInfo(pkt.m_Data[i].m_FileName, (EUIName)pkt.m_Data[i].m_LinkType, pkt.m_Data[i].m_LinkPath, (ELanguageType)pkt.m_Data[i].m_LanguageType, (EDeviceType)pkt.m_Data[i].m_DeviceType) );
		}

		//로드 및 조건 판단
		DataManager.Instance().RollingBannerFiltering(true);
	}

	/// <summary>
	/// DsIndex is narrowed to short. All four material slots are always written in order, so unused
	/// slots carry whatever ID and count the caller passes.
	/// </summary>
	public void SendSynthesisReq(int DsIndex, int TargetID, int TargetCount
	                             , int MaterialID1, int MaterialCount1
	                             , int MaterialID2, int MaterialCount2
	                             , int MaterialID3, int MaterialCount3
	                             , int MaterialID4, int MaterialCount4
	                             , JCCallbackFunc Func)
	{
		JPPacketSynthesisReq Packet = new JPPacketSynthesisReq();		
		Packet.m_DsIndex = (short)DsIndex;
		
		Packet.m_Target.m_ItemTID = TargetID;
		Packet.m_Target.m_ItemCount = TargetCount;
		
		Packet.m_Material[0].m_ItemTID = MaterialID1;
		Packet.m_Material[0].m_ItemCount = MaterialCount1;
		Packet.m_Material[1].m_ItemTID = MaterialID2;
		Packet.m_Material[1].m_ItemCount = MaterialCount2;
		Packet.m_Material[2].m_ItemTID = MaterialID3;
		Packet.m_Material[2].m_ItemCount = MaterialCount3;
		Packet.m_Material[3].m_ItemTID = MaterialID4;
		Packet.m_Material[3].m_ItemCount = MaterialCount4;

		Send(Func, Packet);
	}
	
	public void RecvSynthesisAck(JPPacket Packet)
	{
		JPPacketSynthesisAck info = (JPPacketSynthesisAck)Packet;
		//획득했습니다.
		MagicSynthesisUI cur = UIManager.Instance().GetUI("MagicSynthesisUI") as MagicSynthesisUI;
		if(cur != null)
		{
			// The result and bonus item are shown only when the synthesis UI is open; the bonus
			// TID is logged either way.
			cur.SetBuyInfo(info.m_Result.m_ItemTID, info.m_Result.m_ItemCount, info.m_Bonus.m_ItemTID, info.m_Bonus.m_ItemCount);
		}

		Debug.LogWarning (info.m_Bonus.m_ItemTID.ToString());
	}






	#region Story
	public void SendStorySetReq(eStoryType eType, JCCallbackFunc Func)
	{
		JPPacketStorySetReq Packet = new JPPacketStorySetReq();
		// The story type is sent as a byte.
		Packet.m_Story = (byte)eType;
		Send(Func, Packet);
	}

	public void RecvStorySetAck(JPPacket Packet)
	{
		JPPacketStorySetAck Info = (JPPacketStorySetAck)Packet;
		// Copies the reply's clear flags into m_bUseStory index by index; any nonzero value counts
		// as cleared. Afterwards the story in progress and the rotation count are recorded.
		for(int i=0 ;i<Info.m_Clear.Length ; ++i)
		{
			if(Info.m_Clear[i] == 0)
			{//사용 가능
				m_bUseStory[i] = false;
			}
			else
			{//이미 완료
				m_bUseStory[i] = true;
			}
		}

		m_eCurrStory = (eStoryType)Info.m_InProgress;
		m_iStoryCount = Info.m_Rotation;
	}
	#endregion
}
