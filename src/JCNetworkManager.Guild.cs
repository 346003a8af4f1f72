/*
 * Builds request packets for the guild, guild war, shop, random box and raid features, and applies
 * the server's matching replies to JCNetworkManager's cached state. Each Send method fills a
 * request, often clears the cache its reply will refill, and passes it to Send with the caller's
 * callback. The paired Recv method casts the packet, usually returns early on a non-OK error code,
 * and writes into shared fields such as m_pMyGuild, m_pGuildWarField, m_GuildWarPlayerData,
 * m_lstGuildInfo, the page arrays, m_ShopData and m_pRaidInfos. Durations that arrive as remaining
 * time become absolute deadlines by adding GetNowTicks(). Paged lists depend on the order of
 * calls: a Send for page 1 resets the list, and later replies fill or extend it.
 */
using System;
using System.Collections.Generic;

public partial class JCNetworkManager : JCNetworkSocket
{
      #region Guild
      // 길드 휘장 설정
      public void SendSetGuildSkill(int iCommandType, int iSkillID, JCCallbackFunc Func)
    {
        // Packs the skill ID and command type into a request. Nothing is cached here, so the
        // outcome reaches the caller only through the callback.
        JPPacketSetGuildSkillReq kCallPacket = new JPPacketSetGuildSkillReq() ;
        kCallPacket.m_SkillID     = iSkillID;
        kCallPacket.m_CommandType = iCommandType;
        Send( Func, kCallPacket, false );
    }

    // 나의 길드 정보
    public void SendGetMyGuildReq(JCCallbackFunc Func)
    {
        JPPacketGetMyGuildReq kCallPacket = new JPPacketGetMyGuildReq();
        // Clears the cached my-guild summary before sending, so the reply fills a cleared entry
        // instead of mixing with older data.
        GuildDataReset(EGUILDSUMMARY.E_MYGUILD); 
        Send( Func, kCallPacket, false );
    }

    // 나의 길드 정보
    public void RecvGetMyGuildAck(JPPacket Packet)
    {
        JPPacketGetMyGuildAck kCallPacket = (JPPacketGetMyGuildAck)Packet;
        // On a non-OK code nothing below runs, including the guild war time update at the end.
        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;
        // 가입한 길드가 없을 경우 
        if ( kCallPacket.m_GuildUID == 0 ) 
        { 
            // A guild UID of zero means the player belongs to no guild, so the cached guild is
            // reset.
            ResetMyGuild(); 
        }
        else
        {
            // The flags are copied only onto a guild that is already loaded with a non-zero UID.
            // If no guild is cached, these flags in the reply are dropped.
            if(m_pMyGuild != null && m_pMyGuild.m_GuildUID != 0)
            {
                // The mappings differ: an attendance value of 0 gives true and any other value
                // gives false. The two delegation lines below map 0 to false and any non-zero
                // value to true.
                m_pMyGuild.m_bGuildAttend           = (kCallPacket.m_Attendance == 0 ? true : false); 
                m_pMyGuild.m_bDelegationState       = (kCallPacket.m_DelegationState == 0 ? false : true);	// 위임상태인 사람이 우두머리일 때, 가입 승인을 자동으로 할 것인지 물어본다.(0 or 1)
				m_pMyGuild.m_bDelegatedBySystem     = (kCallPacket.m_DelegatedBySystem == 0 ? false : true);
            }
        }

        // The server sends remaining time, and adding the current ticks turns it into an absolute
        // deadline. For example, 600 remaining at tick 10000 is stored as 10600, to be compared
        // against GetNowTicks() later.
        m_RemainGuildWarTime = kCallPacket.m_RemainGuildWarTime + GetNowTicks(); 
    }

    // 길드 조회
    public void SendSearchGuildReq(EGUILDSUMMARY eGuildSummary, string m_GuildName, JCCallbackFunc Func)
    {
        JPPacketSearchGuildReq kCallPacket = new JPPacketSearchGuildReq();
        // Clears both the chosen guild summary list and the E_SERCHUSER member list before the
        // search goes out.
        GuildDataReset(eGuildSummary);
        GuildMemberReset(EGUILDMEMBER.E_SERCHUSER);
        kCallPacket.m_GuildName   = m_GuildName; 
        Send( Func, kCallPacket, false );
    }

    // 길드 조회
    public void RecvSearchGuildAck(JPPacket Packet)
    {
        JPPacketSearchGuildAck kCallPacket = (JPPacketSearchGuildAck)Packet;

        // The page markers are set to -1 before the error check, so a failed search leaves them at
        // -1 rather than at the values from an earlier search.
        m_nGuildInfoPage[(int)EGUILDMEMBER.E_SERCHUSER] = -1;
        m_nGuildInfoMaxPage[(int)EGUILDMEMBER.E_SERCHUSER] = -1;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;

        // 리스트 가져온값 넣을곳.
        GuildMemberAdd();
        
        // A successful search counts as a single page, so the current page and the max page are
        // both 1.
        m_nGuildInfoPage[(int)EGUILDMEMBER.E_SERCHUSER] = 1;
        m_nGuildInfoMaxPage[(int)EGUILDMEMBER.E_SERCHUSER] = 1;
    }

    public void SendSetGuildWarSlot(JCCallbackFunc Func, int iParty)
    {
        JPPacketSetGuildWarSlotReq kCallPacket = new JPPacketSetGuildWarSlotReq();
        // The attack tab sends slot type 17 and the defense tab sends 18. Any other iParty leaves
        // m_SlotType at its default and places no characters, because iSlot stays 0.
        if(iParty == (int)EPARTYTAB.ATTACK)
        {
            kCallPacket.m_SlotType = 17;
        }
        else if(iParty == (int)EPARTYTAB.DEFENCE)
        {
            kCallPacket.m_SlotType = 18;
        }

        // Walks every owned character and writes its TID into the request at that character's
        // guild war play-slot position for the chosen tab.
        int iSlot = 0;
        foreach(JCItemCharacter ItemChar in m_ItemCharacterDic.Values)
        {
            if(iParty == (int)EPARTYTAB.ATTACK)
            {
                iSlot = ItemChar.m_PlaySlot[(int)EPlaySlotType.EPlaySlotType_GuildWar1];
            }
            else if(iParty == (int)EPARTYTAB.DEFENCE)
            {
                iSlot = ItemChar.m_PlaySlot[(int)EPlaySlotType.EPlaySlotType_GuildWar2];
            }
                
            // Play slots are 1-based and 0 means the character is not placed. For example, slot 3
            // writes m_Slot[2]. A slot beyond ETEAMSIZE.MAX is skipped so the index stays inside
            // the array.
            if(iSlot == 0) continue;
            if(iSlot - 1 >= (int)ETEAMSIZE.MAX) continue;
            kCallPacket.m_Slot[iSlot - 1] = ItemChar.m_TID;
        }
        Send(Func, kCallPacket, false );
    }

    public void RecvSetGuildWarSlot(JPPacket Packet)
    {
        JPPacketSetGuildWarSlotAck kCallPacket = (JPPacketSetGuildWarSlotAck)Packet;
        // Only the error code is checked and nothing is cached, so the caller's callback must
        // handle the result.
        if(kCallPacket.m_Error != (int)Protocol.EC_OK)
            return;
    }

    public void SendGetGuildWarBattleFieldReq(JCCallbackFunc Func, bool bMyTeam)
    {
        JPPacketGetGuildWarBattleFieldReq kCallPacket = new JPPacketGetGuildWarBattleFieldReq() ; 
        // The wire value is the reverse of the flag: 0 asks for the player's own team and 1 for
        // the enemy. RecvGetGuildWarBattleFieldAck reads the same field back to pick a side.
        if ( bMyTeam == true )
            kCallPacket.m_MyTeam = 0; 
        else
            kCallPacket.m_MyTeam = 1; 

        // Without loaded season data, the war index keeps the packet's default value.
        if(m_pGuildWarSeason != null)
        { 
            kCallPacket.m_GuildWarIndex = m_pGuildWarSeason.m_GuildWarIndex;
        }

        Send( Func, kCallPacket, false ); 
    }

    public void RecvGetGuildWarBattleFieldAck(JPPacket Packet)
    {
        JPPacketGetGuildWarBattleFieldAck kCallPacket = Packet as JPPacketGetGuildWarBattleFieldAck;
        if(kCallPacket.m_Error != (int)Protocol.EC_OK)
            return;
        int iCount = 0;

        // An m_MyTeam of 1 marks an enemy-side reply, so the member count and rows go to the enemy
        // arrays. Any other value fills the player's own side.
        if(kCallPacket.m_MyTeam == 1)
        { 
            m_pGuildWarField.m_EnemyMemberCount = kCallPacket.m_DataCount;
        }
        else
        { 
            m_pGuildWarField.m_MyMemberCount    = kCallPacket.m_DataCount;
        }

        // The attack counts and team totals are copied for both sides, whichever team was
        // requested.
        m_pGuildWarField.m_MyAttackCount        = kCallPacket.m_MyAttackCount;
        m_pGuildWarField.m_MaxAttackCount       = kCallPacket.m_MaxAttackCount;
        m_pGuildWarField.m_MyTeamFinishAttackCount= kCallPacket.m_MyTeamFinishAttackCount;
        m_pGuildWarField.m_MyTeamTotalCount     = kCallPacket.m_MyTeamTotalCount;
        m_pGuildWarField.m_MyTeamTotalHp        = kCallPacket.m_MyTeamTotalHp;
        m_pGuildWarField.m_EnermyFinishAttackCount= kCallPacket.m_EnermyFinishAttackCount;
        m_pGuildWarField.m_EnermyTotalCount     = kCallPacket.m_EnermyTotalCount;
        m_pGuildWarField.m_EnermyTotalHp        = kCallPacket.m_EnermyTotalHp; 
        iCount = 0;

        // Copies m_DataCount rows with Set into existing member entries. The count has to fit both
        // the reply's data array and the member arrays.
        for(; iCount < kCallPacket.m_DataCount; iCount++ )
        {
            if(kCallPacket.m_MyTeam == 1)
                m_pGuildWarField.m_EnemyMembers[iCount].Set(kCallPacket.m_Data[iCount]);
            else
                m_pGuildWarField.m_MyMembers[iCount].Set(kCallPacket.m_Data[iCount]);
        }
    }

    public void SendGetGuildWarBattleProfileReq(JCCallbackFunc Func, bool bMyTeam, short sSelectIndex)
    {
        JPPacketGetGuildWarBattleProfileReq kCallPacket = new JPPacketGetGuildWarBattleProfileReq();
        // The battlefield index and the team side use the same encoding as
        // SendGetGuildWarBattleFieldReq.
        kCallPacket.m_BattleFieldIndex = sSelectIndex;

        if ( bMyTeam == true )
            kCallPacket.m_MyTeam = 0; 
        else
            kCallPacket.m_MyTeam = 1; 

        if(m_pGuildWarSeason != null)
            kCallPacket.m_GuildWarIndex = m_pGuildWarSeason.m_GuildWarIndex;

        Send( Func, kCallPacket, false ); 
    }

    public void RecvGetGuildWarBattleProfileAck(JPPacket Packet)
    { 
        JPPacketGetGuildWarBattleProfileAck kCallPacket = Packet as JPPacketGetGuildWarBattleProfileAck;
        // Overwrites the single cached profile in m_GuildWarPlayerData, so each reply replaces the
        // previous one.
        m_GuildWarPlayerData.m_BattleFieldIndex     = kCallPacket.m_BattleFieldIndex;
        m_GuildWarPlayerData.m_UserLevel            = kCallPacket.m_UserLevel;
        m_GuildWarPlayerData.m_NickName             = kCallPacket.m_NickName;
        m_GuildWarPlayerData.m_LeaderTID            = kCallPacket.m_LeaderTID;
        m_GuildWarPlayerData.m_MyTeamAttekedSlotCount = kCallPacket.m_MyTeamAttekedSlotCount;
        int iCount = 0;
        iCount = 0;
        // Copies exactly ETEAMSIZE.MAX entries of both enemy slot sets with their HP and SP, along
        // with both of the player's own slot sets.
        for (; iCount < (int)ETEAMSIZE.MAX; iCount++)
        {
            m_GuildWarPlayerData.m_EnermySlot1[iCount].Set(kCallPacket.m_EnermySlot1[iCount]);
            m_GuildWarPlayerData.m_EnermySlot2[iCount].Set(kCallPacket.m_EnermySlot2[iCount]);
            m_GuildWarPlayerData.m_EnemyHP1[iCount] = kCallPacket.m_EnermyHP1[iCount];
            m_GuildWarPlayerData.m_EnemyHP2[iCount] = kCallPacket.m_EnermyHP2[iCount];
            m_GuildWarPlayerData.m_EnemySP1[iCount] = kCallPacket.m_EnermySP1[iCount];
            m_GuildWarPlayerData.m_EnemySP2[iCount] = kCallPacket.m_EnermySP2[iCount];
            m_GuildWarPlayerData.m_MyTeamSlot1[iCount].Set(kCallPacket.m_MyTeamSlot1[iCount]);
            m_GuildWarPlayerData.m_MyTeamSlot2[iCount].Set(kCallPacket.m_MyTeamSlot2[iCount]);
        } 
    }

    public void SendSetGuildWarStartBattleAck(JCCallbackFunc Func, short sSelectIndex, short sAttackSlot, short sDefenceSlot)
    {
        JPPacketSetGuildWarStartBattleReq kCallPacket = new JPPacketSetGuildWarStartBattleReq() ; 

        // Despite the Ack in its name, this builds and sends the start-battle request, carrying
        // the battlefield index and the chosen attack and defense slots.
        kCallPacket.m_BattleFieldIndex  = sSelectIndex; 
        kCallPacket.m_AttackSlot        = sAttackSlot; 
        kCallPacket.m_DefenseSlot       = sDefenceSlot;
        if(m_pGuildWarSeason != null)
            kCallPacket.m_GuildWarIndex    = m_pGuildWarSeason.m_GuildWarIndex;

        Send( Func, kCallPacket, false ); 
    }
    public void RecvSetGuildWarStartBattleAck(JPPacket Packet)
    { 
        JPPacketSetGuildWarStartBattleAck kCallPacket = Packet as JPPacketSetGuildWarStartBattleAck;
        int iCount = 0;
        // GetSelStage decides which enemy set takes the reply's HP and SP. E_FIRST updates set 1
        // and any other stage updates set 2, because the reply carries only one set.
        if(GetSelStage() == (int)ETEAMSTAGE.E_FIRST)
        {
            for(iCount = 0; iCount < (int)ETEAMSIZE.MAX; iCount++)
            {
                m_GuildWarPlayerData.m_EnemyHP1[iCount] = kCallPacket.m_EnermyHP[iCount];
                m_GuildWarPlayerData.m_EnemySP1[iCount] = kCallPacket.m_EnermySP[iCount];
            }
        }
        else
        {
            for(iCount = 0; iCount < (int)ETEAMSIZE.MAX; iCount++)
            {
                m_GuildWarPlayerData.m_EnemyHP2[iCount] = kCallPacket.m_EnermyHP[iCount];
                m_GuildWarPlayerData.m_EnemySP2[iCount] = kCallPacket.m_EnermySP[iCount];
            }
        }
    }

    public void SendSetGuildWarEndBattleReq(JCCallbackFunc Func)
    { 
        // Only the season's war index is sent, and only when season data is loaded.
        JPPacketSetGuildWarEndBattleReq kCallPacket = new JPPacketSetGuildWarEndBattleReq() ; 

        if(m_pGuildWarSeason != null)
            kCallPacket.m_GuildWarIndex = m_pGuildWarSeason.m_GuildWarIndex;

        Send( Func, kCallPacket, false ); 
    }
    public void RecvSetGuildWarEndBattleAck(JPPacket Packet)
    { 
        JPPacketSetGuildWarEndBattleAck kCallPacket = Packet as JPPacketSetGuildWarEndBattleAck;
        // The server's remaining attack count replaces the cached count on the shared battlefield
        // data.
        Instance.m_pGuildWarField.m_MyAttackCount = kCallPacket.m_RemainAttackCount;
    }
    // 유저 조회
    public void SendSearchUserReq(string m_NickName, JCCallbackFunc Func)
    {
        JPPacketSearchUserReq kCallPacket = new JPPacketSearchUserReq();
        // Clears the E_SERCHUSER list, which guild search and user recommendations also use.
        GuildMemberReset(EGUILDMEMBER.E_SERCHUSER);
        kCallPacket.m_NickName = m_NickName;
        Send( Func, kCallPacket, false );
    }

    public void RecvSearchUserAck(JPPacket Packet)
    {
        JPPacketSearchUserAck kCallPacket = (JPPacketSearchUserAck)Packet;

        // Unlike guild search, this reply does not touch the page markers.
        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;

        // 리스트 가져온값 넣을곳.
        GuildMemberAdd();   
    }


    // 길드 가입
    public void SendJoinGuildReq(string m_GuildName, byte  iJoin, JCCallbackFunc Func)
    {
        JPPacketJoinGuildReq kCallPacket = new JPPacketJoinGuildReq();
        kCallPacket.m_GuildName = m_GuildName; 
        // The join byte is passed to the server unchanged.
        kCallPacket.m_Join = iJoin; 
        Send( Func, kCallPacket, false );
    }

    // 길드 가입
    public void RecvJoinGuildAck(JPPacket Packet)
    {
        JPPacketJoinGuildAck kCallPacket = (JPPacketJoinGuildAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;
    }

    // 길드 탈퇴  
    public void SendLeaveGuildReq(string m_GuildName, JCCallbackFunc Func)
    {
        JPPacketLeaveGuildReq kCallPacket = new JPPacketLeaveGuildReq();
        Send( Func, kCallPacket, false );
    }

    // 길드 탈퇴 
    public void RecvLeaveGuildAck(JPPacket Packet)
    {
        JPPacketLeaveGuildAck kCallPacket = (JPPacketLeaveGuildAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;

        // The cached guild is reset only after a successful reply.
        ResetMyGuild();
    }

    
    // 길드 관리(명의 위임, 방출) 
    public void SendManageGuildMemberReq(int m_CommandType, string m_TargetNickName, JCCallbackFunc Func)
    {
        JPPacketManageGuildMemberReq kCallPacket = new JPPacketManageGuildMemberReq();
        kCallPacket.m_CommandType = m_CommandType;
        kCallPacket.m_TargetNickName = m_TargetNickName;
        // Resets only the member list that this command's reply will refill. Other command types
        // leave every list as it is.
        if(m_CommandType == (int)EGUILDMEMBER.E_ACCEPTUISER)
        {
            GuildMemberReset(EGUILDMEMBER.E_ACCEPTUISER);
        }
        else if( m_CommandType == (int)EGUILDMEMBER.E_INVITEUSER)
        {
            GuildMemberReset(EGUILDMEMBER.E_INVITEUSER);
        }
        Send(Func, kCallPacket, false);
    }

    // 길드 관리(명의 위임, 방출) 
    public void RecvManageGuildMemberAck(JPPacket Packet)
    {
        JPPacketManageGuildMemberAck kCallPacket = (JPPacketManageGuildMemberAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;

        // Only the accept and invite commands refill a member list. Any other successful command
        // changes nothing in the cache.
        if    ( kCallPacket.m_CommandType == (int)EGUILDMEMBER.E_ACCEPTUISER
             || kCallPacket.m_CommandType == (int)EGUILDMEMBER.E_INVITEUSER )
            GuildMemberAdd();

    }

    // 길드 관리(가입 신청 수락, 거절) 
    public void SendManageGuildReq(int m_CommandType, string m_Text, JCCallbackFunc Func)
    {
        JPPacketManageGuildReq kCallPacket = new JPPacketManageGuildReq();
        kCallPacket.m_CommandType = m_CommandType;
        // The command type and free text are forwarded as given. No cached data is touched on
        // either side of this exchange.
        kCallPacket.m_Text = m_Text;
        Send( Func, kCallPacket, false );
    }
    // 길드 관리(가입 신청 수락, 거절)
    public void RecvManageGuildAck(JPPacket Packet)
    {
        JPPacketManageGuildAck kCallPacket = (JPPacketManageGuildAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;


    }
    // 길드 초대
    public void SendInviteGuildReq(string m_TargetNickName, JCCallbackFunc Func)
    {
        JPPacketInviteGuildReq kCallPacket = new JPPacketInviteGuildReq();
        kCallPacket.m_TargetNickName = m_TargetNickName;
        Send( Func, kCallPacket, false );
    }

    // 길드 초대
    public void RecvInviteGuildAck(JPPacket Packet)
    {
        JPPacketInviteGuildAck kCallPacket = (JPPacketInviteGuildAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;

    }

    //  랭킹 리스트. 
    public void SendGuildRankingReq(short m_Page, JCCallbackFunc Func)
    {
        JPPacketGuildRankingReq kCallPacket = new JPPacketGuildRankingReq();
        // A page of 1 or below starts a fresh listing by clearing the E_RANK summary. Later pages
        // keep what is already there.
        if(m_Page <= 1)
        {
            GuildDataReset(EGUILDSUMMARY.E_RANK);
        }
        
        kCallPacket.m_Page = m_Page;
        Send( Func, kCallPacket, false );
    }

    //  랭킹 리스트.
    public void RecvGuildRankingAck(JPPacket Packet)
    {
        JPPacketGuildRankingAck kCallPacket = (JPPacketGuildRankingAck)Packet;
        // The markers are set to -1 before the error check, so a failed reply shows as no valid
        // page. On success they take the server's values: page 2 of 5 stores 2 and 5.
        m_nGuildInfoPage   [(int)EGUILDSUMMARY.E_RANK] = -1;
        m_nGuildInfoMaxPage[(int)EGUILDSUMMARY.E_RANK] = -1;
        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;
        // 페이지에 따른 자료 넣기.
        m_nGuildInfoPage   [(int)EGUILDSUMMARY.E_RANK] = kCallPacket.m_Page;
        m_nGuildInfoMaxPage[(int)EGUILDSUMMARY.E_RANK] = kCallPacket.m_MaxPage;

    }


    // 길드 초대 리스트
    public void SendGuildInvitationListReq(short m_Page, JCCallbackFunc Func)
    {
        JPPacketGuildInvitationListReq kCallPacket = new JPPacketGuildInvitationListReq();
        // Same reset rule as the ranking list: page 1 or below clears the E_INVITE summary.
        if(m_Page <= 1)
        {
            GuildDataReset(EGUILDSUMMARY.E_INVITE);
        }
        kCallPacket.m_Page = m_Page;
        Send( Func, kCallPacket, false );
    }

    // 길드 초대 리스트
    public void RecvGuildInvitationListAck(JPPacket Packet)
    {
        JPPacketGuildInvitationListAck kCallPacket = (JPPacketGuildInvitationListAck)Packet;
        // As in the ranking reply, -1 marks a failed load and success stores the server's page and
        // max page.
        m_nGuildInfoPage   [(int)EGUILDSUMMARY.E_INVITE] = -1;
        m_nGuildInfoMaxPage[(int)EGUILDSUMMARY.E_INVITE] = -1;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;
        // 페이지에 따른 자료 넣기.
        m_nGuildInfoPage   [(int)EGUILDSUMMARY.E_INVITE] = kCallPacket.m_Page;
        m_nGuildInfoMaxPage[(int)EGUILDSUMMARY.E_INVITE] = kCallPacket.m_MaxPage;

    }

    // 길드원 리스트
    public void SendGuildMemberAllReq(string m_GuildName, JCCallbackFunc Func)
    {
        JPPacketGuildMemberAllReq kCallPacket = new JPPacketGuildMemberAllReq();
        kCallPacket.m_GuildName = m_GuildName;
        // Clears the player's guild member list so the reply rebuilds it.
        GuildMemberReset(EGUILDMEMBER.E_MYGUILDMEMBER);
        Send( Func, kCallPacket, false );
    }

    // 길드원 리스트
    public void RecvGuildMemberAllAck(JPPacket Packet)
    {
        JPPacketGuildMemberAllAck kCallPacket = (JPPacketGuildMemberAllAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;
        // 리스트 가져온값 넣을곳.
        GuildMemberAdd();
        
    }


    // 길드 맴버 정보 디테일
    public void SendGuildMemberDetailReq(string strNick, JCCallbackFunc Func)
    {
        JPPacketGuildMemberDetailReq kCallPacket = new JPPacketGuildMemberDetailReq();
        kCallPacket.m_NickName = strNick;
        Send( Func, kCallPacket, false );
    }

    // 길드 맴버 정보 디테일
    public void RecvGuildMemberDetailAck(JPPacket Packet)
    {
        JPPacketGuildMemberDetailAck kCallPacket = (JPPacketGuildMemberDetailAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;
    }

    // 유저추천 
    public void SendRecommendUserReq(JCCallbackFunc Func)
    {
        JPPacketRecommendUserReq kCallPacket = new JPPacketRecommendUserReq();
        // Shares the E_SERCHUSER list with user and guild search, so recommendations replace any
        // earlier search results.
        GuildMemberReset(EGUILDMEMBER.E_SERCHUSER);
        Send( Func, kCallPacket, false );
    }

    // 유저추천 
    public void RecvRecommendUserAck(JPPacket Packet)
    {
        JPPacketRecommendUserAck kCallPacket = (JPPacketRecommendUserAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;
        // 리스트 가져온값 넣을곳.
        GuildMemberAdd();
        
    }

    // 길드 가입 신청 리스트
    public void SendGuildSelfInvitationListReq(short m_Page, JCCallbackFunc Func)
    {
        JPPacketGuildSelfInvitationListReq kCallPacket = new JPPacketGuildSelfInvitationListReq();
        // Page 1 or below clears the E_JOIN summary before the request goes out.
        if(m_Page <= 1)
        {
            GuildDataReset(EGUILDSUMMARY.E_JOIN);
        }
        
        kCallPacket.m_Page = m_Page;
        Send( Func, kCallPacket, false );
    }

    // 길드 가입 신청 리스트
    public void RecvGuildSelfInvitationListAck(JPPacket Packet)
    {
        JPPacketGuildSelfInvitationListAck kCallPacket = (JPPacketGuildSelfInvitationListAck)Packet;
        // -1 marks a failed load, and success stores the page and max page the server sends.
        m_nGuildInfoPage   [(int)EGUILDSUMMARY.E_JOIN] = -1;
        m_nGuildInfoMaxPage[(int)EGUILDSUMMARY.E_JOIN] = -1;
        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;
        // 페이지에 따른 자료 넣기.
        m_nGuildInfoPage   [(int)EGUILDSUMMARY.E_JOIN] = kCallPacket.m_Page;
        m_nGuildInfoMaxPage[(int)EGUILDSUMMARY.E_JOIN] = kCallPacket.m_MaxPage;

    }

    // 길드 신청 취소
    public void SendCancelJoinGuildReq(string m_GuildName, JCCallbackFunc Func)
    {
        JPPacketCancelJoinGuildReq kCallPacket = new JPPacketCancelJoinGuildReq();
        kCallPacket.m_GuildName = m_GuildName;
        Send( Func, kCallPacket, false );
    }

    // 길드 신청 취소
    public void RecvCancelJoinGuildAck(JPPacket Packet)
    {
        JPPacketCancelJoinGuildAck kCallPacket = (JPPacketCancelJoinGuildAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;
    }

    // 길드원의 전투 기록
    public void SendGetMyGuildRecordReq(JCCallbackFunc Func)
    {
        JPPacketGetMyGuildRecordReq kCallPacket = new JPPacketGetMyGuildRecordReq();
        // The record list is emptied before sending, and only a successful reply refills it.
        m_lstGuildMemberRecord.Clear();
        Send( Func, kCallPacket, false );
    }
    
    // 길드원의 전투 기록
    public void RecvGetMyGuildRecordAck(JPPacket Packet)
    {
        JPPacketGetMyGuildRecordAck kCallPacket = (JPPacketGetMyGuildRecordAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;

        GuildRecordData pGuildRecord = null;
        // At most 30 records are kept, even if m_DataCount is larger. Each record also receives
        // the packet's maze boss total HP, which all entries share.
        for(int i=0; i<kCallPacket.m_DataCount; ++i)
        {
            if(i >= 30) break;
            pGuildRecord = new GuildRecordData();
            pGuildRecord.Set(kCallPacket.m_Data[i], kCallPacket.m_MazeBossTotalHP);
            m_lstGuildMemberRecord.Add(pGuildRecord);
        }

    }

    // 길드 위임 상태
    public void SendGuildDelegationStateReq(bool bDelegationState, JCCallbackFunc Func)
    {
        JPPacketGuildDelegationStateReq kCallPacket = new JPPacketGuildDelegationStateReq();
        // The flag is sent as a byte: 1 for true and 0 for false.
        kCallPacket.m_DelegationState = (byte)(bDelegationState ? 1 : 0);
        Send(Func, kCallPacket, false);
    }

    // 길드 위임 상태
    public void RecvGuildDelegationStateAck(JPPacket Packet)
    {
        JPPacketGuildDelegationStateAck kCallPacket = (JPPacketGuildDelegationStateAck)Packet;

        if(kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;
        // Creates an empty guild object if none is cached, so this reply's flag is always stored.
        // RecvGetMyGuildAck, by contrast, drops the flags when no guild is loaded.
        if(m_pMyGuild == null)
            m_pMyGuild = new GuildData(); 
        m_pMyGuild.m_bDelegationState = (kCallPacket.m_DelegationState == 0 ? false : true);
    }

    public void SendGetGuildWarMainReq(int GuildUID, JCCallbackFunc Func)
    { 
        JPPacketGetGuildWarMainReq kCallPacket = new JPPacketGetGuildWarMainReq();
        // The guild UID is sent as given.
        kCallPacket.m_GuildUID = GuildUID; 

        Send( Func, kCallPacket, false );
    }

    public void RecvGetGuildWarMainAck(JPPacket Packet)
    {
        JPPacketGetGuildWarMainAck kCallPacket = (JPPacketGetGuildWarMainAck)Packet;

        if(kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;

        // The season object is created on first use and then filled from the whole reply.
        if(m_pGuildWarSeason == null)
            m_pGuildWarSeason = new GuildWarSeasonData(); 

        m_pGuildWarSeason.Set(kCallPacket);

        m_pGuildWarField.m_EnermyGuildInfo = default(GUILDWARGUILD);// 길드전만료 시 안나오는 불상사가 발생할수 있어서 clear.
        // Each entry whose name matches the cached guild updates m_pMyGuild. Every other entry is
        // written to the single enemy slot, so when several entries do not match, the last one
        // wins.
        for(int i=0; i<kCallPacket.m_DataCount; ++i)
        {
            // m_pMyGuild is checked for null before its name is compared, so an entry only counts
            // as our own guild when one is loaded.
            if(m_pMyGuild != null && kCallPacket.m_Data[i].m_GuildName == m_pMyGuild.m_GuildName)
            {
                if(m_pMyGuild == null)
                    m_pMyGuild = new GuildData(); 

                m_pMyGuild.Set(kCallPacket.m_Data[i]);
            }
            else
            {
                if(m_pGuildWarField != null)
                    m_pGuildWarField.m_EnermyGuildInfo.Set(kCallPacket.m_Data[i]);
            }
        }

        // Converts the remaining war time into an absolute deadline, as RecvGetMyGuildAck does.
        m_RemainGuildWarTime = kCallPacket.m_RemainTime + GetNowTicks(); 
    }
    
    public void SendGetGuildWarRankReq(int iPage, JCCallbackFunc Func)
    {
        JPPacketGetGuildWarRankReq kCallPacket = new JPPacketGetGuildWarRankReq();
        // Requesting page 1 or below recreates or clears the E_RANK list and sets the markers to
        // E_FIRST and E_MAX before the duplicate check below.
        if(iPage <= 1)
        {
            if(m_lstGuildInfo[(int)EGUILDSUMMARY.E_RANK] == null)
                m_lstGuildInfo[(int)EGUILDSUMMARY.E_RANK] = new List<GuildData>(); 

            m_lstGuildInfo[(int)EGUILDSUMMARY.E_RANK].Clear();
            m_nGuildInfoPage[(int)EGUILDSUMMARY.E_RANK]    = (int)EDATAPAGE.E_FIRST;
            m_nGuildInfoMaxPage[(int)EGUILDSUMMARY.E_RANK] = (int)EDATAPAGE.E_MAX;
        }

        // Skips pages already loaded. For example, with page 3 stored, a request for page 2
        // returns without sending and a request for page 4 goes out. A stored page of E_FIRST
        // never blocks, so the first request after a reset is always sent.
        if(m_nGuildInfoPage[(int)EGUILDSUMMARY.E_RANK] >= iPage && m_nGuildInfoPage[(int)EGUILDSUMMARY.E_RANK] != (int)EDATAPAGE.E_FIRST) 
            return;

        kCallPacket.m_Page = iPage;

        Send( Func, kCallPacket, false );
    }

    public void RecvGetGuildWarRankAck(JPPacket Packet)
    {
        JPPacketGetGuildWarRankAck kCallPacket = (JPPacketGetGuildWarRankAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;

        // A reply is accepted only when its page is above the stored one, so a duplicate or late
        // page is dropped instead of being added twice.
        if(m_nGuildInfoPage[(int)EGUILDSUMMARY.E_RANK] >= kCallPacket.m_Page) 
            return;

        m_nGuildInfoPage[(int)EGUILDSUMMARY.E_RANK]    = kCallPacket.m_Page;

        if(m_lstGuildInfo[(int)EGUILDSUMMARY.E_RANK] == null)
            m_lstGuildInfo[(int)EGUILDSUMMARY.E_RANK] = new List<GuildData>(); 

        for(int i=0; i<kCallPacket.m_DataCount; ++i)
        {
            // Entries with empty names are skipped, so the list can grow by fewer than m_DataCount
            // items.
            if(string.IsNullOrEmpty(kCallPacket.m_Data[i].m_GuildName))
                continue; 
            GuildData pGuildData = new GuildData();
            pGuildData.Set(kCallPacket.m_Data[i]); 
            m_lstGuildInfo[(int)EGUILDSUMMARY.E_RANK].Add(pGuildData); 
        }
    }

    public void SendGetGuildWarRecordReq(JCCallbackFunc Func)
    {
        JPPacketGetGuildWarRecordReq kCallPacket = new JPPacketGetGuildWarRecordReq();
        // The list is cleared only if it exists. RecvGetGuildWarRecordAck creates it when needed.
        if(m_lstGuildInfo[(int)EGUILDSUMMARY.E_RECORD] != null)
            m_lstGuildInfo[(int)EGUILDSUMMARY.E_RECORD].Clear(); 

        Send( Func, kCallPacket, false );
    }

    public void RecvGetGuildWarRecordAck(JPPacket Packet)
    {
        JPPacketGetGuildWarRecordAck kCallPacket = (JPPacketGetGuildWarRecordAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;

        if(m_lstGuildInfo[(int)EGUILDSUMMARY.E_RECORD] == null)
            m_lstGuildInfo[(int)EGUILDSUMMARY.E_RECORD] = new List<GuildData>(); 

        // Reads a fixed seven entries without using a count, and skips those with an empty guild
        // name.
        for(int i=0; i<7; ++i)
        {
            if(string.IsNullOrEmpty(kCallPacket.m_Data[i].m_GuildName)) 
                continue;
            GuildData pGuildData = new GuildData();
            pGuildData.Set(kCallPacket.m_Data[i]); 
            m_lstGuildInfo[(int)EGUILDSUMMARY.E_RECORD].Add(pGuildData); 
        }
    }
    #endregion




    #region Shop
    public void RecvShopDataAck(JPPacket Packet)
    {
        JPPacketShopDataAck kCallPacket = (JPPacketShopDataAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;


		for ( int i = 0; i < (int)EShopType.MAX; ++i )
		{
            // Each shop type's data is copied first, then its refresh time is changed from
            // remaining ticks to a deadline. The order matters because the second line reads the
            // value Set just wrote.
            m_ShopData[i].Set(kCallPacket.m_Data[i]);
            m_ShopData[i].m_RefreshTime = GetNowTicks() + m_ShopData[i].m_RefreshTime;
        }
    }

    public void SendShopEnterReq(JCCallbackFunc Func, EShopType Type)
    {
        JPPacketShopEnterReq kCallPacket = new JPPacketShopEnterReq();
        // The shop type is sent as a byte.
        kCallPacket.m_ShopType = (byte)Type;

        Send( Func, kCallPacket, false );
    }
    
    public void RecvShopEnterAck(JPPacket Packet)
    {
        JPPacketShopEnterAck kCallPacket = (JPPacketShopEnterAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;

    }

    public void SendShopBuyReq(JCCallbackFunc Func, EShopType Type, int Index)
    {
        JPPacketShopBuyReq kCallPacket = new JPPacketShopBuyReq();
        kCallPacket.m_ShopType = (byte)Type;
        kCallPacket.m_ShopIndex = Index;
		// Records the shop type of the latest purchase request in m_eShopType.
		m_eShopType = Type;

        Send( Func, kCallPacket, false );
    }

    public void RecvShopBuyAck(JPPacket Packet)
    {
        JPPacketShopBuyAck kCallPacket = (JPPacketShopBuyAck)Packet;

		// The result is cleared before the error check, so a failed purchase leaves null rather
		// than the previous purchase's items.
		m_ShopBuyItemData = null;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;


		int Count = 0;

		// Collects the indexes of entries with a positive count. For example, counts [2,0,1,0]
		// give indexes 0 and 2, so Count is 2 and the result holds entries 0 and 2 in that order.
		int[] ItemIndexList = new int[kCallPacket.m_DataCount];

		for ( int i = 0; i < kCallPacket.m_DataCount; ++i )
		{
			if ( kCallPacket.m_Data[i].m_ItemCount > 0 )
			{
				ItemIndexList[Count] = i;

				++Count;
			}
		}

		if ( Count > 0 )
		{
			// The result array is created only when at least one item has a positive count. If
			// none do, m_ShopBuyItemData stays null.
			m_ShopBuyItemData = new ITEM_BASE_DATA[Count];

			for ( int i = 0; i < m_ShopBuyItemData.Length; ++i )
			{
				m_ShopBuyItemData[i] = kCallPacket.m_Data[ItemIndexList[i]];
			}
		}

    }

    public void SendShopRefreshReq(JCCallbackFunc Func, EShopType Type)
    {
        JPPacketShopRefreshReq kCallPacket = new JPPacketShopRefreshReq();
        // Only the shop type is sent, and the reply handler caches nothing.
        kCallPacket.m_ShopType = (byte)Type;

        Send( Func, kCallPacket, false );
    }

    
    public void RecvShopRefreshAck(JPPacket Packet)
    {
        JPPacketShopRefreshAck kCallPacket = (JPPacketShopRefreshAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;
    }

    #endregion

	#region Gotcha

	public void RecvRandomBoxDataAck(JPPacket Packet)
	{
	    JPPacketRandomBoxDataAck kCallPacket = (JPPacketRandomBoxDataAck)Packet;

	    if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
	        return;

		// The normal and premium times become absolute deadlines. The normal count is copied as it
		// arrives.
		m_RandomBoxInfo.m_RandomBoxNormalTime = GetNowTicks() + kCallPacket.m_RandomBoxNormalTime;
		m_RandomBoxInfo.m_RandomBoxNormalCount = kCallPacket.m_RandomBoxNormalCount;
		m_RandomBoxInfo.m_RandomBoxPremiumTime = GetNowTicks() + kCallPacket.m_RandomBoxPremiumTime;
	}

	public void SendRandomBoxBuyReq(JCCallbackFunc Func, ERandomBoxType eBoxType, EOpenType eOpenType)
	{
		JPPacketRandomBoxBuyReq kCallPacket = new JPPacketRandomBoxBuyReq();
		kCallPacket.m_RandomBoxType = (byte)eBoxType;
		kCallPacket.m_OpenType      = (byte)eOpenType;
		Send( Func, kCallPacket, false );
	}
	public void RecvRandomBoxBuyAck(JPPacket Packet)
	{
		JPPacketRandomBoxBuyAck kCallPacket = (JPPacketRandomBoxBuyAck)Packet;

		// The UI lookup happens before the error check. On failure nothing else changes, including
		// the repick flag.
		GotchaUI pGotchaUI = UIManager.Instance().GetUI("GotchaUI") as GotchaUI;

		if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
			return;
		// The repick flag is cleared before the item counts are pushed to the UI, then set to true
		// only when m_Repickable is non-zero.
		GotchaResultUI.SetRepickable(false);
		if (pGotchaUI != null)
		{
		    pGotchaUI.SetItemCount(kCallPacket);
		}
		if (kCallPacket.m_Repickable != 0)
		    GotchaResultUI.SetRepickable(true);
		else
		    GotchaResultUI.SetRepickable(false);
	}



	public void RecvRandomBoxOrderDataAck( JPPacket Packet )
	{
		JPPacketRandomBoxOrderDataAck kCallPacket = (JPPacketRandomBoxOrderDataAck)Packet;

		if( kCallPacket.m_Error != (int)Protocol.EC_OK )
			return;

		// The order list is rebuilt from scratch on every successful reply.
		m_RandomBoxOrderDataList.Clear();

		// Reads at most 20 entries, and the first zero or negative value ends the list, so any
		// entries after it are ignored.
		for( int i=0; i<20; ++i )
		{
			if ( kCallPacket.m_RandomBoxOrder[i] <= 0 )
				break;

			if ( kCallPacket.m_RandomBoxOrder[i] == 5 ) // 프리미엄 전용 영웅 뽑기 메뉴를 표시하지 않는다.
				continue;

			m_RandomBoxOrderDataList.Add( kCallPacket.m_RandomBoxOrder[i] );
		}
	}


	// 가챠 선택권. 선택권을 사용할때 보내주는 부분
	public void SendRandomBoxPickCharacterReq(JCCallbackFunc Func, ERandomBoxType eBoxType, int iCharTID)
	{
		JPPacketRandomBoxPickCharacterReq kCallPacket = new JPPacketRandomBoxPickCharacterReq();
		// The box type is sent as a byte together with the chosen character TID.
		kCallPacket.m_RandomBoxType = (byte)eBoxType;
		kCallPacket.m_CharTID = iCharTID;
		Send( Func, kCallPacket, false );
	}

	// 가챠 선택권. 선택권을 사용할때 서버검사 부분(서버는 패킷에 특별한 정보를 주지 않음.클라이언트에서 별도로 처리해줘야하는 부분)
	public void RecvRandomBoxPickCharacterAck(JPPacket Packet)
	{
		JPPacketRandomBoxPickCharacterAck kCallPacket = (JPPacketRandomBoxPickCharacterAck)Packet;
		if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
		    return;
	}
	#endregion

	#region Raid

	public int GetOpenRaidCount()
	{
	    // Counts the raid slots that are allocated and hold a positive raid TID. The result falls
	    // between 0 and ERAIDTYPE.MAX.
	    int iCountOpenRaid = 0;

		for ( int i = 0; i < (int)ERAIDTYPE.MAX; ++i )
		{
		    if (m_pRaidInfos[i] != null && m_pRaidInfos[i].pData.m_RaidTID > 0)
		        ++iCountOpenRaid;
		}
		return iCountOpenRaid;
	}
	//ChaterInfoUI획득하기 레이드일경우 이전정보를 비교해서 출력해주기 위한 체크.
	private void SetRaidChatInfo(RAID_DATA pPrvRaidData, RAID_DATA pNowRaidData)
	{
		// Compares two states of the same raid only. Different TIDs produce no message.
		if ( pPrvRaidData.m_RaidTID != pNowRaidData.m_RaidTID )
		    return;

		string fText = null;
	    string str = null;

	    // Without raid info there is no message, because the raid name is needed to format it.
	    RaidInfo info = DataManager.Instance().GetRaidInfo(pNowRaidData.m_RaidTID);
	    if (info == null)
	        return;

	    // Each branch fires on a move into RUN, CLOSE_TIME_OVER or CLOSE, and only when the
	    // previous state was neither WAIT nor already that target. For example, RUN then CLOSE
	    // gives ChatUI_InfoRaidClose_02, while WAIT then RUN gives no message.
	    if ( pPrvRaidData.m_OpenType != (int)PROTOCOL_RAID_OPEN_TYPE.OPEN_TYPE_WAIT &&
			 (pPrvRaidData.m_OpenType != (int)PROTOCOL_RAID_OPEN_TYPE.OPEN_TYPE_RUN) &&
			pNowRaidData.m_OpenType == (int)PROTOCOL_RAID_OPEN_TYPE.OPEN_TYPE_RUN)
	    {
	        fText = DataManager.Instance().GetGameText("ChatUI_InfoRaidOpen");
	    } // PROTOCOL_RAID_OPEN_TYPE.OPEN_TYPE_CLOSE_TIME_OVER - 보스사망
	    else if ( pPrvRaidData.m_OpenType != (int)PROTOCOL_RAID_OPEN_TYPE.OPEN_TYPE_WAIT &&
				(pPrvRaidData.m_OpenType != (int)PROTOCOL_RAID_OPEN_TYPE.OPEN_TYPE_CLOSE_TIME_OVER) &&
				pNowRaidData.m_OpenType == (int)PROTOCOL_RAID_OPEN_TYPE.OPEN_TYPE_CLOSE_TIME_OVER)
	    {
	        fText = DataManager.Instance().GetGameText("ChatUI_InfoRaidClose_01");
	    } // PROTOCOL_RAID_OPEN_TYPE.OPEN_TYPE_CLOSE - 레이드 종료.
	    else if ( pPrvRaidData.m_OpenType != (int)PROTOCOL_RAID_OPEN_TYPE.OPEN_TYPE_WAIT &&
				(pPrvRaidData.m_OpenType != (int)PROTOCOL_RAID_OPEN_TYPE.OPEN_TYPE_CLOSE) &&
				pNowRaidData.m_OpenType == (int)PROTOCOL_RAID_OPEN_TYPE.OPEN_TYPE_CLOSE)
	    {
	        fText = DataManager.Instance().GetGameText("ChatUI_InfoRaidClose_02");
	    }

	    if ( !string.IsNullOrEmpty(fText) )
	    {
	        // The game text is used as a format string with the raid name as its argument, and the
	        // result is posted as an item-type chat info line.
	        str = string.Format(fText, info.m_RaidName);
	        if ( !string.IsNullOrEmpty(str) )
	            ChatUI.AddChatInfo(0, null, str, EChatType.EChatType_GetItem, ECHARTUI.ENORMAL);
	    }
	}
		
    public void RecvRaidListAck(JPPacket Packet)
    {
        JPPacketRaidListAck kCallPacket = (JPPacketRaidListAck)Packet;

        if ( kCallPacket.m_Error != (int)Protocol.EC_OK )
            return;
        for ( int i = 0; i < (int)ERAIDTYPE.MAX; ++i )
        {
            // Entries with a non-positive TID are skipped, so the slot keeps whatever it held
            // before.
            if ( kCallPacket.m_Data[i].m_RaidTID <= 0 )
                continue;

			// A newly allocated slot gets no chat message. For an existing slot, the old data is
			// compared with the new data before it is overwritten, so this check must stay ahead
			// of the assignment.
			if ( m_pRaidInfos[i] == null )
                m_pRaidInfos[i] = new JCRaid();
			else
			    SetRaidChatInfo(m_pRaidInfos[i].pData, kCallPacket.m_Data[i]);

			m_pRaidInfos[i].pData = kCallPacket.m_Data[i];
			// The close time is made absolute after the copy, so it is not added twice to the
			// stored value.
			m_pRaidInfos[i].pData.m_CloseTime += GetNowTicks();
        } 
    }

	public void SendRaidRefreshlReq(JCCallbackFunc Func, int iID)
	{
	    JPPacketRaidRefreshReq kCallPacket = new JPPacketRaidRefreshReq();
	    // Only the raid TID is sent with this request.
	    kCallPacket.m_RaidTID = iID;

	    Send( Func, kCallPacket, false );
	}

	public void RecvRaidRefreshlReq(JPPacket Packet)
	{
	
	}

	#endregion
}
