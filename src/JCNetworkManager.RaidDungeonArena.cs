/*
 * Handles the client side of the raid, dungeon, daily dungeon, conquest and arena request and
 * acknowledgement exchanges for the network manager. Each Send method builds a request packet,
 * fills it from its arguments or from the player's character slot assignments, and passes it with
 * a callback to Send. Each Recv method casts the incoming packet to its acknowledgement type and
 * returns early unless the error code equals the success value; it then copies server data into
 * shared manager state such as m_pRaidInfos, m_DungeonData, m_ConquestData and m_pArenaInfo.
 * Remaining-time values from the server become absolute times by adding GetNowTicks().
 * SendRaidStartReq records m_StageID, which CheckRaidGameEnd later compares with raid data
 * refreshed by the raid detail and raid data acknowledgements, while dungeon start
 * acknowledgements store reward arrays and run RewardFilter on them.
 */
using UnityEngine;

public partial class JCNetworkManager : JCNetworkSocket
{
    /// <summary>
    /// Checks the raid being played against fresh server data and calls Scene.EndRaidGameUnusal
    /// when they disagree. This happens only while the game scene is current, its battle manager
    /// exists and the stage type is a raid type. RecvRaidDetailAck and RecvRaidDataAck call it
    /// after updating m_pRaidInfos, so each refresh is checked right away.
    /// </summary>
    public void CheckRaidGameEnd()
    {
        // Returns when any scene other than the game scene is current, so raid refreshes received
        // outside a battle do nothing here.
        if (!SceneManager.Instance().IsNowScene(SceneType.EScene_Game))
            return;
        GameScene Scene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
        // GetScene may return an object that is not a GameScene; the as cast then yields null and
        // the method stops.
        if (Scene == null)
            return;
        int i = 0;
        if (Scene.m_pBattleMgr != null && DataManager.Instance().IsRaidType(Scene.GetNowStageType()))
        {
            for (i = 0; i < 5; ++i)
            {
                // Skips empty slots; SendRaidStartReq sets m_StageID to the started raid TID, so
                // only that raid's slot is compared.
                if (m_pRaidInfos[i] != null && m_pRaidInfos[i].pData.m_RaidTID == m_StageID)
                {
                    // Example: if m_iRaidSpawnIndex is 3 and the server now reports spawn index 4
                    // for this raid, the battle is ended. An open type of 4 triggers the same call
                    // whatever the spawn index.
                    if (m_pRaidInfos[i].pData.m_SpawnIndex != m_iRaidSpawnIndex || m_pRaidInfos[i].pData.m_OpenType == 4)
                    {
                        Scene.EndRaidGameUnusal();
                    }
                }
            }  
        }       
    }

    /// <summary>
    /// Stores the player's own damage, rank percent and top rank for one raid. The packet's raid
    /// TID is used directly as the index into m_pRaidInfos, so only values 0 to 4 are accepted and
    /// anything else is dropped.
    /// </summary>
    public void RecvRaidPlayerDataAck(JPPacket Packet)
    {
        JPPacketRaidPlayerDataAck Ack = (JPPacketRaidPlayerDataAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
        int iRaid = Ack.m_RaidTID;
        if (iRaid < 0 || iRaid >= 5)
            return;

        m_pRaidInfos[iRaid].m_MyDamage = Ack.m_Damage;
        m_pRaidInfos[iRaid].m_MyDamagePercent = Ack.m_RankPercent;
        m_pRaidInfos[iRaid].m_MyTopRank = Ack.m_TopRank;
    }

    /// <summary>
    /// Refreshes one raid's detail and ranking entries; the raid TID again doubles as the slot
    /// index and must lie in 0 to 4.
    /// </summary>
    public void RecvRaidDetailAck(JPPacket Packet)
    {
        JPPacketRaidDetailAck Ack = (JPPacketRaidDetailAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
        int iRaid = Ack.m_RaidData.m_RaidTID;
        if (iRaid < 0 || iRaid >= 5)
            return;

        // SetRaidChatInfo gets the stored data before Set overwrites it, together with the new
        // data; swapping this line with the next would give it already-updated stored data.
        SetRaidChatInfo(m_pRaidInfos[iRaid].pData, Ack.m_RaidData);
         
        m_pRaidInfos[iRaid].pData.Set(Ack.m_RaidData);
        // The close time arrives as a remaining duration; adding GetNowTicks() makes it absolute.
        // Example: remaining 600 with GetNowTicks() at 10000 stores 10600.
        m_pRaidInfos[iRaid].pData.m_CloseTime += GetNowTicks();

        int i = 0;
        // Copies as many ranking entries as the local array holds, so the acknowledgement's
        // ranking array must be at least that long or the indexing throws.
        for (i = 0; i < m_pRaidInfos[iRaid].m_RankingData.Length; ++i)
        {
            m_pRaidInfos[iRaid].m_RankingData[i].Set(Ack.m_RankingData[i]);
        }

        // Re-checks the running raid against the spawn index and open type just stored.
        CheckRaidGameEnd();
    }

    /// <summary>
    /// Receives play count, play time and recharge count for all five raids. Missing slots are
    /// created here; RecvRaidPlayerDataAck and RecvRaidDetailAck index slots with no null check, so
    /// they rely on the slot already existing.
    /// </summary>
    public void RecvRaidDataAck(JPPacket Packet)
    {
        JPPacketRaidDataAck Ack = (JPPacketRaidDataAck)Packet;

        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        int i = 0;
        for(i = 0; i < 5; ++i)
        {
            if(m_pRaidInfos[i] == null)
                m_pRaidInfos[i] = new JCRaid();
            m_pRaidInfos[i].m_RaidPlayCount = Ack.m_RaidPlayCount[i];
            // The raid table entry is looked up by slot index; when none exists, the slot keeps
            // whatever maximum play count it had before.
            var RaidInfo = DataManager.Instance().GetRaidInfo(i);
            if (RaidInfo != null)
            {
                m_pRaidInfos[i].m_RaidPlayCountMax = RaidInfo.m_PlayCountMax;
            }
            
            // Converts remaining play time to an absolute value, the same way the close time is
            // handled in RecvRaidDetailAck.
            m_pRaidInfos[i].m_RaidPlayTime = Ack.m_RaidPlayTime[i] + GetNowTicks();
            m_pRaidInfos[i].m_RaidRechargeCount = Ack.m_RaidRechargeCount[i];
        }

        CheckRaidGameEnd();
    }

    /// <summary>
    /// Asks the server to enter raid iTID, handing the callback to Send with the packet;
    /// RecvRaidEnterAck stores nothing from the reply.
    /// </summary>
    public void SendRaidEnterReq(JCCallbackFunc Func, int iTID)
    {
        JPPacketRaidEnterReq Packet = new JPPacketRaidEnterReq();
        
        Packet.m_RaidTID = iTID;

        Send(Func, Packet, false);
    }

    public void RecvRaidEnterAck(JPPacket Packet)
    {
        JPPacketRaidEnterAck Ack = (JPPacketRaidEnterAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    /// <summary>
    /// Requests a play time reset for raid iTID; updated raid times come through other
    /// acknowledgements, since RecvRaidTimeResetAck stores nothing.
    /// </summary>
    public void SendRaidTimeResetReq(JCCallbackFunc Func, int iTID)
    {
        JPPacketRaidTimeResetReq Packet = new JPPacketRaidTimeResetReq();
        Packet.m_RaidTID = iTID;

        Send(Func, Packet, false);
    }

    public void RecvRaidTimeResetAck(JPPacket Packet)
    {
        JPPacketRaidTimeResetAck Ack = (JPPacketRaidTimeResetAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    /// <summary>
    /// Requests a recharge for raid iTID; RecvRaidRechargeAck stores nothing from the reply.
    /// </summary>
    public void SendRaidRechargeReq(JCCallbackFunc Func, int iTID)
    {
        JPPacketRaidRechargeReq Packet = new JPPacketRaidRechargeReq();

        Packet.m_RaidTID = iTID;

        Send(Func, Packet, false);
    }

    public void RecvRaidRechargeAck(JPPacket Packet)
    {
        JPPacketRaidRechargeAck Ack = (JPPacketRaidRechargeAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    /// <summary>
    /// Sends the team placed in a raid slot type. Slot types that are not raid types are rejected
    /// before a packet is built, so nothing is sent. Each character's m_PlaySlot entry for this
    /// type is a 1-based position where 0 means not placed, and position p fills array index p-1.
    /// </summary>
    public void SendRaidSlotReq(JCCallbackFunc Func, EPlaySlotType eRaidType)
    {
        if(!DataManager.Instance().IsRaidType(eRaidType))
            return;
        JPPacketRaidSlotReq Packet = new JPPacketRaidSlotReq();

        Packet.m_PlaySlotType = (int)eRaidType;

        int iSlot = 0;
        foreach (JCItemCharacter Character in m_ItemCharacterDic.Values)
        {
            iSlot = Character.m_PlaySlot[(int)eRaidType];
            if (0 == iSlot)
                continue;

            // Raid teams have eight positions, so anything above 8 is skipped. Example: a
            // character at position 3 fills m_RaidSlot[2], one at position 9 is left out. Two
            // characters with the same position leave the later one in the dictionary's
            // enumeration order.
            if (iSlot - 1 >= 8)
                continue;

            Packet.m_RaidSlot[iSlot - 1] = Character.m_TID;
        }

        Send(Func, Packet, false);
    }

    public void RecvRaidSlotAck(JPPacket Packet)
    {
        JPPacketRaidSlotAck Ack = (JPPacketRaidSlotAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    /// <summary>
    /// Records the raid TID in m_StageID, narrowed to short, before sending, so CheckRaidGameEnd
    /// can find this raid's slot when later raid data arrives.
    /// </summary>
    public void SendRaidStartReq(int iTID, JCCallbackFunc Func)
    {
        JPPacketRaidStartReq Packet = new JPPacketRaidStartReq();
        Packet.m_RaidTID = iTID;
        m_StageID = (short)iTID;
        
        Send(Func, Packet, false);
    }

    public void RecvRaidStartAck(JPPacket Packet)
    {
        JPPacketRaidStartAck Ack = (JPPacketRaidStartAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    public void SendRaidEndReq(JCCallbackFunc Func)
    {
        JPPacketRaidEndReq Packet = new JPPacketRaidEndReq();

        Send(Func, Packet, false);
    }

    public void RecvRaidEndAck(JPPacket Packet)
    {
        JPPacketRaidEndAck Ack = (JPPacketRaidEndAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        // Raid results report damage, which goes into the same m_iEndGameScore field that the
        // dungeon and conquest end handlers fill.
        m_iEndGameScore = Ack.m_Damage;
    }

    /// <summary>
    /// Stores state, play count, change time and play time for five dungeons; both times arrive as
    /// remaining durations and are made absolute by adding GetNowTicks().
    /// </summary>
    public void RecvDungeonDataAck(JPPacket Packet)
    {
        JPPacketDungeonDataAck Ack = (JPPacketDungeonDataAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        for (int i = 0; i < 5; ++i)
        {
            m_DungeonData.m_DungeonChangeTime[i] = GetNowTicks() + Ack.m_DungeonChangeTime[i];
            m_DungeonData.m_DungeonState[i] = Ack.m_DungeonState[i];
            m_DungeonData.m_DungeonPlayCount[i] = Ack.m_DungeonPlayCount[i];
            m_DungeonData.m_DungeonPlayTime[i] = GetNowTicks() + Ack.m_DungeonPlayTime[i];
        }
    }

    /// <summary>
    /// Sends an enter request with no fields; RecvDungeonEnterAck stores nothing from the reply.
    /// </summary>
    public void SendDungeonEnterReq(JCCallbackFunc Func)
    {
        JPPacketDungeonEnterReq Packet = new JPPacketDungeonEnterReq();

        Send(Func, Packet, false);
    }

    public void RecvDungeonEnterAck(JPPacket Packet)
    {
        JPPacketDungeonEnterAck Ack = (JPPacketDungeonEnterAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    /// <summary>
    /// Packs the dungeon team the same way as SendRaidSlotReq, but dungeon teams have five
    /// positions and the slot type is not checked first.
    /// </summary>
    public void SendDungeonSlotReq(JCCallbackFunc Func, EPlaySlotType Type)
    {
        JPPacketDungeonSlotReq Packet = new JPPacketDungeonSlotReq();

        Packet.m_PlaySlotType = (int)Type;

        int iSlot = 0;
        foreach (JCItemCharacter Character in m_ItemCharacterDic.Values)
        {
            iSlot = Character.m_PlaySlot[(int)Type];
            if (0 == iSlot)
                continue;

            if (iSlot - 1 >= 5)
                continue;

            Packet.m_Slot[iSlot - 1] = Character.m_TID;
        }

        Send(Func, Packet, false);
    }

    public void RecvDungeonSlotAck(JPPacket Packet)
    {
        JPPacketDungeonSlotAck Ack = (JPPacketDungeonSlotAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    public void SendDungeonStartReq(int iTID, JCCallbackFunc Func)
    {
        JPPacketDungeonStartReq Packet = new JPPacketDungeonStartReq();
        Packet.m_DungeonTID = iTID;

        Send(Func, Packet, false);

        // SetSelStage runs right after the packet is passed to Send, without waiting for
        // RecvDungeonStartAck, so the selected stage changes even if the server later rejects the
        // start.
        SetSelStage(iTID);
    }
    /// <summary>
    /// Splits the 50-entry random and fixed reward arrays into a gold total and a compact list of
    /// item rewards. It resets m_iRewardGold, m_iMaxRandomRewardCount and m_iPayRewardCount. For
    /// each non-empty entry, a TID in the cart range from bronze to black adds to gold only when it
    /// is the gold cart, and other cart TIDs are dropped; every other TID is appended to
    /// m_iRewardItemID and m_iRewardItemCount, random rewards first, then fixed ones.
    /// </summary>
    public void RewardFilter()
    {
        m_iMaxRandomRewardCount = 0;
        m_iPayRewardCount = 0;
        m_iRewardGold = 0;
        int i = 0;
        for (i = 0; i < 50; ++i)
        {
            // An item TID of 0 marks an empty reward entry.
            if (Instance.m_RandomReward[i].m_ItemTID == 0)
            {
                continue;
            }
            else
            {
                if (Instance.m_RandomReward[i].m_ItemTID >= (int)ECartType.EG_CART_BRONZE
                    && Instance.m_RandomReward[i].m_ItemTID <= (int)ECartType.EG_CART_BLACK)
                {
                    if (Instance.m_RandomReward[i].m_ItemTID == (int)ECartType.EG_CART_GOLD)
                    {
                        // Example: random entries of gold cart x100 and gold cart x50 plus a fixed
                        // gold cart x20 give m_iRewardGold 170.
                        m_iRewardGold += m_RandomReward[i].m_ItemCount;
                    }
                }
                else
                {
                    // Items are packed from index 0 with no gaps; m_iMaxRandomRewardCount is both
                    // the next free index and, at the end, the number of item rewards.
                    m_iRewardItemID[m_iMaxRandomRewardCount] = m_RandomReward[i].m_ItemTID;
                    m_iRewardItemCount[m_iMaxRandomRewardCount] = m_RandomReward[i].m_ItemCount;
                    m_iMaxRandomRewardCount += 1;
                }
            }
        }
        for (i = 0; i < 50; ++i)
        {
            if (Instance.m_FixedReward[i].m_ItemTID == 0)
            {
                continue;
            }
            else
            {
                if (Instance.m_FixedReward[i].m_ItemTID >= (int)ECartType.EG_CART_BRONZE
                    && Instance.m_FixedReward[i].m_ItemTID <= (int)ECartType.EG_CART_BLACK)
                {
                    if (Instance.m_FixedReward[i].m_ItemTID == (int)ECartType.EG_CART_GOLD)
                    {
                        m_iRewardGold += m_FixedReward[i].m_ItemCount;
                    }
                }
                else
                {
                    // Fixed items continue after the random items in the same arrays, because the
                    // counter is not reset between loops. Example: 2 random and 3 fixed items end
                    // with a count of 5, the fixed ones at indices 2 to 4.
                    m_iRewardItemID[m_iMaxRandomRewardCount] = m_FixedReward[i].m_ItemTID;
                    m_iRewardItemCount[m_iMaxRandomRewardCount] = m_FixedReward[i].m_ItemCount;
                    m_iMaxRandomRewardCount += 1;
                }
            }
        }
    }
    /// <summary>
    /// Copies the 50 random and fixed reward entries and then calls RewardFilter, which reads the
    /// item counts from m_RandomReward and m_FixedReward; running it before the copy would
    /// summarize the previous rewards.
    /// </summary>
    public void RecvDungeonStartAck(JPPacket Packet)
    {
        JPPacketDungeonStartAck Ack = (JPPacketDungeonStartAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        int i = 0;
        for (i = 0; i < 50; ++i)
        {
            m_RandomReward[i] = Ack.m_RandomReward[i];
            m_FixedReward[i] = Ack.m_FixedReward[i];
        }
        RewardFilter();
    }

    public void SendDungeonEndReq(JCCallbackFunc Func)
    {
        JPPacketDungeonEndReq Packet = new JPPacketDungeonEndReq();

        Send(Func, Packet, false);
    }

    public void RecvDungeonEndAck(JPPacket Packet)
    {
        JPPacketDungeonEndAck Ack = (JPPacketDungeonEndAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        // Dungeon results report a score rather than damage.
        m_iEndGameScore = Ack.m_Score;

    }

    /// <summary>
    /// Like RecvDungeonDataAck, the five change times become absolute by adding GetNowTicks(); the
    /// daily play count is one value rather than one per dungeon.
    /// </summary>
    public void RecvDailyDungeonDataAck(JPPacket Packet)
    {
        JPPacketDailyDungeonDataAck Ack = (JPPacketDailyDungeonDataAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        for (int i = 0; i < 5; ++i)
        {
            m_DailyDungeonData.m_DailyDungeonChangeTime[i] = GetNowTicks() + Ack.m_DailyDungeonChangeTime[i];
            m_DailyDungeonData.m_DailyDungeonState[i] = Ack.m_DailyDungeonState[i];
        }

        m_DailyDungeonData.m_DailyDungeonPlayCount = Ack.m_DailyDungeonPlayCount;
    }

    public void SendDailyDungeonEnterReq(JCCallbackFunc Func)
    {
        JPPacketDailyDungeonEnterReq Packet = new JPPacketDailyDungeonEnterReq();

        Send(Func, Packet, false);
    }

    public void RecvDailyDungeonEnterAck(JPPacket Packet)
    {
        JPPacketDailyDungeonEnterAck Ack = (JPPacketDailyDungeonEnterAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    /// <summary>
    /// Packs the daily dungeon team with five positions, using the same 1-based position scheme as
    /// the other slot requests.
    /// </summary>
    public void SendDailyDungeonSlotReq(JCCallbackFunc Func, EPlaySlotType Type)
    {
        JPPacketDailyDungeonSlotReq Packet = new JPPacketDailyDungeonSlotReq();

        Packet.m_PlaySlotType = (int)Type;

        int iSlot = 0;
        foreach (JCItemCharacter Character in m_ItemCharacterDic.Values)
        {
            iSlot = Character.m_PlaySlot[(int)Type];
            if (0 == iSlot)
                continue;

            if (iSlot - 1 >= 5)
                continue;

            Packet.m_Slot[iSlot - 1] = Character.m_TID;
        }

        Send(Func, Packet, false);
    }

    public void RecvDailyDungeonSlotAck(JPPacket Packet)
    {
        JPPacketDailyDungeonSlotAck Ack = (JPPacketDailyDungeonSlotAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    public void SendDailyDungeonStartReq(int iTID, JCCallbackFunc Func)
    {
        JPPacketDailyDungeonStartReq Packet = new JPPacketDailyDungeonStartReq();
        Packet.m_DailyDungeonTID = iTID;

        Send(Func, Packet, false);

        // As in SendDungeonStartReq, the stage is selected right after sending, not on the
        // acknowledgement.
        SetSelStage(iTID);
    }

    /// <summary>
    /// Shares m_RandomReward, m_FixedReward and the RewardFilter results with the normal dungeon
    /// start, so whichever start acknowledgement arrives last decides the reward summary.
    /// </summary>
    public void RecvDailyDungeonStartAck(JPPacket Packet)
    {
        JPPacketDailyDungeonStartAck Ack = (JPPacketDailyDungeonStartAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        int i = 0;
        for (i = 0; i < 50; ++i)
        {
            m_RandomReward[i] = Ack.m_RandomReward[i];
            m_FixedReward[i] = Ack.m_FixedReward[i];
        }

        RewardFilter();
        
    }

    public void SendDailyDungeonEndReq(JCCallbackFunc Func)
    {
        JPPacketDailyDungeonEndReq Packet = new JPPacketDailyDungeonEndReq();

        Send(Func, Packet, false);
    }

    public void RecvDailyDungeonEndAck(JPPacket Packet)
    {
        JPPacketDailyDungeonEndAck Ack = (JPPacketDailyDungeonEndAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        // Daily dungeon results report a score, stored like the dungeon score.
        m_iEndGameScore = Ack.m_Score;
    }

    /// <summary>
    /// Replaces the stored conquest state. The server's reset count goes into
    /// m_ConquestRefreshCount. m_InitDateCheckTimer records Unity's Time.time, seconds since
    /// startup, at the moment this data arrived, next to the server's m_InitDateTime.
    /// </summary>
    public void RecvConquestDataAck(JPPacket Packet)
    {
        JPPacketConquestDataAck Ack = (JPPacketConquestDataAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        m_ConquestData.m_ConquestTID = Ack.m_ConquestTID;

        m_ConquestData.m_ConquestRefreshCount = Ack.m_ConquestResetCount;

        m_ConquestData.m_RaidPlayCount = Ack.m_ConquestRaidPlayCount;

        m_ConquestData.m_RaidBestDamage = Ack.m_ConquestRaidBestDamage;

        m_ConquestData.m_RaidDamage = Ack.m_ConquestRaidDamage;

        m_ConquestData.m_InitFlag = Ack.m_InitFlag;

        m_ConquestData.m_InitDateTime = Ack.m_InitDateTime;

        m_ConquestData.m_InitDateCheckTimer = Time.time;

        m_ConquestData.m_RaidResetTime = Ack.m_ResetTime;
        // The ranking array is reallocated to the acknowledgement's length each time, so its size
        // follows the server rather than staying fixed.
        m_ConquestData.m_RaidRank = new CONQUEST_RANKING_DATA[Ack.m_RankingData.Length];
        for (int i = 0; i < Ack.m_RankingData.Length; ++i)
        {
            m_ConquestData.m_RaidRank[i].Set(Ack.m_RankingData[i]);
        }

        // Ten enemy HP and SP values are copied; both acknowledgement arrays must hold at least
        // ten entries.
        for (int i = 0; i < 10; ++i)
        {
            m_ConquestData.m_ConquestEnemyHP[i] = Ack.m_ConquestEnemyHP[i];

            m_ConquestData.m_ConquestEnemySP[i] = Ack.m_ConquestEnemySP[i];
        }
    }

    public void SendConquestRaidRankerReq(JCCallbackFunc Func)
    {
        JPPacketConquestRaidRankerReq Packet = new JPPacketConquestRaidRankerReq();

        Send(Func, Packet, false);
    }

    public void SendConquestEnterReq(JCCallbackFunc Func)
    {
        JPPacketConquestEnterReq Packet = new JPPacketConquestEnterReq();

        Send(Func, Packet, false);
    }

    public void RecvConquestEnterAck(JPPacket Packet)
    {
        JPPacketConquestEnterAck Ack = (JPPacketConquestEnterAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    /// <summary>
    /// Sends the chosen friend's account UID; RecvConquestRaidStartAck stores the UID carried in
    /// the reply in m_FriendAccountUID.
    /// </summary>
    public void SendConquestRaidStartReq(JCCallbackFunc Func, long FriendAccountUID)
    {
        JPPacketConquestRaidStartReq Packet = new JPPacketConquestRaidStartReq();

        Packet.m_FriendAccountUID = FriendAccountUID;

        Send(Func, Packet, false);
    }

    public void RecvConquestRaidStartAck(JPPacket Packet)
    {
        JPPacketConquestRaidStartAck Ack = (JPPacketConquestRaidStartAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        m_FriendAccountUID = Ack.m_FriendAccountUID;
    }

    /// <summary>
    /// Packs the conquest defence team with eight positions; the slot type is fixed, so no type
    /// argument is taken.
    /// </summary>
    public void SendConquestSlotReq(JCCallbackFunc Func)
    {
        JPPacketConquestSlotReq Packet = new JPPacketConquestSlotReq();

        int iSlot = 0;
        foreach (JCItemCharacter Character in m_ItemCharacterDic.Values)
        {
            iSlot = Character.m_PlaySlot[(int)EPlaySlotType.E_PLAY_SLOT_CONQUEST_DEFENCE];
            if (0 == iSlot)
                continue;

            if (iSlot - 1 >= 8)
                continue;

            Packet.m_Slot[iSlot - 1] = Character.m_TID;
        }

        Send(Func, Packet, false);
    }

    /// <summary>
    /// Packs the conquest raid team with five positions, from the conquest raid slot type.
    /// </summary>
    public void SendConquestRaidSlotReq(JCCallbackFunc Func)
    {
        JPPacketConquestRaidSlotReq Packet = new JPPacketConquestRaidSlotReq();

        int iSlot = 0;
        foreach (JCItemCharacter Character in m_ItemCharacterDic.Values)
        {
            iSlot = Character.m_PlaySlot[(int)EPlaySlotType.E_PLAY_SLOT_CONQUEST_RAID];
            if (0 == iSlot)
                continue;

            if (iSlot - 1 >= 5)
                continue;

            Packet.m_Slot[iSlot - 1] = Character.m_TID;
        }

        Send(Func, Packet, false);
    }

    public void SendConquestStartReq(JCCallbackFunc Func)
    {
        JPPacketConquestStartReq Packet = new JPPacketConquestStartReq();

        Send(Func, Packet, false);
    }

    public void RecvConquestStartAck(JPPacket Packet)
    {
        JPPacketConquestStartAck Ack = (JPPacketConquestStartAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        // Marks conquest as replaying once the server accepts the start.
        m_ConquestData.m_bReplayConquest = true;
    }

    public void SendConquestEndReq(JCCallbackFunc Func)
    {
        JPPacketConquestEndReq Packet = new JPPacketConquestEndReq();

        Send(Func, Packet, false);
    }

    /// <summary>
    /// Stores the score and reward array, then rebuilds m_NowCharConquestList from the first
    /// m_ConquestRewardCount rewards. A reward is listed only when its TID resolves to character
    /// data and its count is at least 999; the list holds the character's iID. Example: a character
    /// TID with count 999 is listed, the same TID with count 10 is not.
    /// </summary>
    public void RecvConquestEndAck(JPPacket Packet)
    {
        JPPacketConquestEndAck Ack = (JPPacketConquestEndAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        m_iEndGameScore = Ack.m_Score;

        m_ConquestReward = Ack.m_RandomReward;

        m_ConquestRewardCount = Ack.m_RandomRewardCount;

        // Cleared first so the list reflects only this conquest's rewards.
        m_NowCharConquestList.Clear();

        for (int i = 0; i < m_ConquestRewardCount; ++i)
        {
            var CharData = DataManager.Instance().GetCharacterData(m_ConquestReward[i].m_ItemTID);
            if(CharData != null && m_ConquestReward[i].m_ItemCount >= 999)
            {
                m_NowCharConquestList.Add(CharData.iID);
            }
        }

    }

    public void SendConquestRaidEndReq(JCCallbackFunc Func)
    {
        JPPacketConquestRaidEndReq Packet = new JPPacketConquestRaidEndReq();

        Send(Func, Packet, false);
    }

    public void RecvConquestRaidEndAck(JPPacket Packet)
    {
        JPPacketConquestRaidEndAck Ack = (JPPacketConquestRaidEndAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        // Conquest raid results report damage as the score and keep the reward separately in
        // m_ConquestRaidReward.
        m_iEndGameScore = Ack.m_Damage;

        m_ConquestRaidReward = Ack.m_Reward;
    }

    public void SendConquestRefreshReq(JCCallbackFunc Func)
    {
        JPPacketConquestRefreshReq Packet = new JPPacketConquestRefreshReq();

        Send(Func, Packet, false);
    }

    public void RecvConquestRefreshAck(JPPacket Packet)
    {
        JPPacketConquestRefreshAck Ack = (JPPacketConquestRefreshAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        // Keeps the effect index returned by a refresh in m_RefreshResult.
        m_ConquestData.m_RefreshResult = Ack.m_EffectIdx;
    }

    public void SendArenaMainReq(JCCallbackFunc Func)
    {
        JPPacketArenaMainReq Packet = new JPPacketArenaMainReq();

        Send(Func, Packet, false);
    }

    public void RecvArenaMainAck(JPPacket Packet)
    {
        JPPacketArenaMainAck Ack = (JPPacketArenaMainAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    /// <summary>
    /// Replaces the player's arena data. The recovery time is read back from m_MyData after the
    /// assignment and made absolute by adding GetNowTicks(), so the conversion must follow the
    /// assignment.
    /// </summary>
    public void RecvArenaMyInfoAck(JPPacket Packet)
    {
        JPPacketArenaMyInfoAck Ack = (JPPacketArenaMyInfoAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        m_pArenaInfo.m_MyData = Ack.m_Data;

        m_pArenaInfo.m_MyData.m_ArenaPointRecoveryTime = GetNowTicks() + m_pArenaInfo.m_MyData.m_ArenaPointRecoveryTime;

        // Example: a reward remainder of 3600 with GetNowTicks() at 50000 stores 53600.
        m_pArenaInfo.m_ArenaRewardTime = GetNowTicks() + Ack.m_RewardRemainSecond;

        m_pArenaInfo.m_TodayPlayCount = Ack.m_TodayPlayCount;
    }

    public void RecvArenaTopPlayerInfoAck(JPPacket Packet)
    {
        JPPacketArenaTopPlayerInfoAck Ack = (JPPacketArenaTopPlayerInfoAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        m_pArenaInfo.m_TopData = Ack.m_Data;
    }

    public void SendArenaRecommendListReq(JCCallbackFunc Func)
    {
        JPPacketArenaRecommendListReq Packet = new JPPacketArenaRecommendListReq();

        Send(Func, Packet, false);
    }

    /// <summary>
    /// Orders recommended opponents by ascending arena rank without moving the acknowledgement's
    /// data: an index table holding 0 to 3 is sorted by an exchange sort, then entries are copied
    /// in the sorted index order.
    /// </summary>
    public void RecvArenaRecommendListAck(JPPacket Packet)
    {
        JPPacketArenaRecommendListAck Ack = (JPPacketArenaRecommendListAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        m_pArenaInfo.m_RecommendCount = Ack.m_DataCount;

        int[] iIndexTable = new int[4];

        int i = 0;
        int j = 0;

        for (i = 0; i < 4; ++i )
        {
            iIndexTable[i] = i;
        }

        // Only the first m_RecommendCount indices are sorted; the rest stay in place. Example:
        // count 3 with ranks 50, 10, 30 ends with index order 1, 2, 0, 3.
        for (i = 0; i < m_pArenaInfo.m_RecommendCount - 1; ++i )
        {
            for (j = i + 1; j < m_pArenaInfo.m_RecommendCount; ++j )
            {
                if (Ack.m_Data[iIndexTable[i]].m_ArenaRank > Ack.m_Data[iIndexTable[j]].m_ArenaRank)
                {
                    int iTemp = iIndexTable[i];
                    iIndexTable[i] = iIndexTable[j];
                    iIndexTable[j] = iTemp;
                }
            }
        }

        // Four entries are copied whatever the count, so positions at and beyond m_RecommendCount
        // hold whatever the acknowledgement carried there.
        for (i = 0; i < 4; ++i)
        {
            m_pArenaInfo.m_RecommendData[i] = Ack.m_Data[iIndexTable[i]];
        }
    }

    /// <summary>
    /// Packs the arena defence team with five positions, using the same 1-based position scheme as
    /// the other slot requests.
    /// </summary>
    public void SendArenaSetDefenceSlotReq(JCCallbackFunc Func)
    {
        JPPacketArenaSetDefenseSlotReq Packet = new JPPacketArenaSetDefenseSlotReq();

        int iSlot = 0;
        foreach (JCItemCharacter Character in m_ItemCharacterDic.Values)
        {
            iSlot = Character.m_PlaySlot[(int)EPlaySlotType.E_PLAY_SLOT_ARENA_DEFENCE];
            if (0 == iSlot)
                continue;

            if (iSlot - 1 >= 5)
                continue;

            Packet.m_DefenseSlot[iSlot - 1] = Character.m_TID;
        }

        Send(Func, Packet, false);
    }

    public void RecvArenaSetDefenseSlotAck(JPPacket Packet)
    {
        JPPacketArenaSetDefenseSlotAck Ack = (JPPacketArenaSetDefenseSlotAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    /// <summary>
    /// Returns false without sending when the nickname is null or empty. Before sending, it zeroes
    /// the enemy team's guild buff levels so a previous opponent's buffs are not kept until
    /// RecvGetTargetGuildSkillAck sets them.
    /// </summary>
    public bool SendArenaReservedBattleReq(string strNick, JCCallbackFunc Func)
    {
        if (string.IsNullOrEmpty(strNick))
            return false;

        m_GuildBuff[GuildBuff.ENEMYTEAM].SetZeroBuffLevel();
        JPPacketArenaReservedBattleReq Packet = new JPPacketArenaReservedBattleReq();
        Packet.m_TargetNickName = strNick;

        Send(Func, Packet, false);

        return true;
    }

    public void RecvArenaReservedBattleAck(JPPacket Packet)
    {
        JPPacketArenaReservedBattleAck Ack = (JPPacketArenaReservedBattleAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    /// <summary>
    /// Returns true once the request has been passed to Send.
    /// </summary>
    public bool SendArenaRevengeReq(JCCallbackFunc Func, int iArenaIndex)
    {
        JPPacketArenaRevengeReq Packet = new JPPacketArenaRevengeReq();
        Packet.m_ArenaIndex = iArenaIndex;

        Send(Func, Packet, false);

        return true;
    }

    /// <summary>
    /// Copies the revenge target's defence team, leader, nickname, level, win and lose counts and
    /// rank into m_pArenaRevengeUserData.
    /// </summary>
    public void RecvArenaRevengeAck(JPPacket Packet)
    {
        JPPacketArenaRevengeAck Ack = (JPPacketArenaRevengeAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        m_pArenaRevengeUserData.m_DefenseSlot = Ack.m_DefenseSlot;
        m_pArenaRevengeUserData.m_LeaderSlot = Ack.m_LeaderSlot;
        m_pArenaRevengeUserData.m_NickName = Ack.m_NickName;
        m_pArenaRevengeUserData.m_UserLevel = Ack.m_UserLevel;
        m_pArenaRevengeUserData.m_WinCount = Ack.m_WinCount;
        m_pArenaRevengeUserData.m_LoseCount = Ack.m_LoseCount;
        m_pArenaRevengeUserData.m_ArenaRank = Ack.m_Rank;
    }

    public bool SendArenaStartRevengeReq(JCCallbackFunc Func, int iArenaIndex)
    {
        JPPacketArenaStartRevengeReq Packet = new JPPacketArenaStartRevengeReq();
        Packet.m_ArenaIndex = iArenaIndex;
        Send(Func, Packet, false);
        return true;
    }

    public void RecvArenaStartRevengeAck(JPPacket Packet)
    {
        JPPacketArenaStartRevengeAck Ack = (JPPacketArenaStartRevengeAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    public bool SendArenaFinishRevengeReq(JCCallbackFunc Func, int iArenaIndex)
    {
        JPPacketArenaFinishRevengeReq Packet = new JPPacketArenaFinishRevengeReq();
        Packet.m_ArenaIndex = iArenaIndex;
        Send(Func, Packet, false);
        return true;
    }

    public void RecvArenaFinishRevengeAck(JPPacket Packet)
    {
        JPPacketArenaFinishRevengeAck Ack = (JPPacketArenaFinishRevengeAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    /// <summary>
    /// Rebuilds the enemy team's guild buff with no error-code check: levels are zeroed, then skill
    /// slots 0 to 6 are set from the acknowledgement.
    /// </summary>
    public void RecvGetTargetGuildSkillAck(JPPacket Packet)
    {
        JPPacketGetTargetGuildSkillAck Ack = (JPPacketGetTargetGuildSkillAck)Packet;

        m_GuildBuff[GuildBuff.ENEMYTEAM].SetZeroBuffLevel();
        int i = 0;
        for (i = 0; i < 7 ; ++i)
            m_GuildBuff[GuildBuff.ENEMYTEAM].SetLevel(i, Ack.m_GuildSkill[i]);
    }

    /// <summary>
    /// Does nothing for a null or empty nickname; unlike SendArenaReservedBattleReq, there is no
    /// return value to report this.
    /// </summary>
    public void SendArenaStartBattleReq(string strNick, JCCallbackFunc Func)
    {
        if (string.IsNullOrEmpty(strNick))
            return;

        JPPacketArenaStartBattleReq Packet = new JPPacketArenaStartBattleReq();
        Packet.m_TargetNickName = strNick;

        Send(Func, Packet, false);
    }

    public void RecvArenaStartBattleAck(JPPacket Packet)
    {
        JPPacketArenaStartBattleAck Ack = (JPPacketArenaStartBattleAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    public void SendArenaEndBattleReq(JCCallbackFunc Func, short byWin = 0, long iBattleTime = 0)
    {
        JPPacketArenaEndBattleReq Packet = new JPPacketArenaEndBattleReq();

        Send(Func, Packet, false);
    }

    public void RecvArenaEndBattleAck(JPPacket Packet)
    {
        JPPacketArenaEndBattleAck Ack = (JPPacketArenaEndBattleAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        // The rank change is written straight to ArenaResultUI.m_iChangeRank rather than to
        // manager state.
        ArenaResultUI.m_iChangeRank = Ack.m_ModifyRank;
    }

    public void SendArenaTopRankListReq(JCCallbackFunc Func, int iPage)
    {
        JPPacketArenaTopRankListReq Packet = new JPPacketArenaTopRankListReq();

        Packet.m_Page = iPage;

        Send(Func, Packet, false);
    }

    /// <summary>
    /// Copies m_DataCount entries into m_pTopRankListData; entries past the count keep their
    /// previous contents.
    /// </summary>
    public void RecvArenaTopRankListAck(JPPacket Packet)
    {
        JPPacketArenaTopRankListAck Ack = (JPPacketArenaTopRankListAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        m_pArenaInfo.m_TopRankListCount = Ack.m_DataCount;
        int i = 0;
        for (i = 0; i < m_pArenaInfo.m_TopRankListCount; ++i)
        {
            m_pArenaInfo.m_pTopRankListData[i] = Ack.m_Data[i];
        }
    }

    public void SendArenaRecordReq(JCCallbackFunc Func)
    {
        JPPacketArenaRecordReq Packet = new JPPacketArenaRecordReq();

        Send(Func, Packet, false);
    }

    /// <summary>
    /// Copies m_DataCount record entries and stamps m_iRecordRecvTime with GetNowTicks() when the
    /// list arrives.
    /// </summary>
    public void RecvArenaRecordAck(JPPacket Packet)
    {
        JPPacketArenaRecordAck Ack = (JPPacketArenaRecordAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        m_pArenaInfo.m_RecordCount = Ack.m_DataCount;
        int i = 0;
        for (i = 0; i < m_pArenaInfo.m_RecordCount; ++i)
        {
            m_pArenaInfo.m_pRecordData[i] = Ack.m_Data[i];
        }

        m_pArenaInfo.m_iRecordRecvTime = GetNowTicks();
    }

    public void SendArenaRecordDetailReq(JCCallbackFunc Func, int iIndex)
    {
        JPPacketArenaRecordDetailReq Packet = new JPPacketArenaRecordDetailReq();

        Packet.m_ArenaIndex = iIndex;

        Send(Func, Packet, false);
    }

    public void RecvArenaRecordDetailAck(JPPacket Packet)
    {
        JPPacketArenaRecordDetailAck Ack = (JPPacketArenaRecordDetailAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        // Replaces the stored detail of the record requested by index.
        m_pArenaInfo.m_ArenaDetail = Ack.m_Data;
    }

    public void SendArenaPointRechargeReq(JCCallbackFunc Func)
    {
        JPPacketArenaPointRechargeReq Packet = new JPPacketArenaPointRechargeReq();

        Send(Func, Packet, false);
    }

    public void RecvArenaPointRechargeAck(JPPacket Packet)
    {
        JPPacketArenaPointRechargeAck Ack = (JPPacketArenaPointRechargeAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;
    }

    /// <summary>
    /// Updates only point, reset count and recovery time inside m_MyData, leaving the rest from
    /// RecvArenaMyInfoAck; recovery time is made absolute the same way.
    /// </summary>
    public void RecvArenaDataAck(JPPacket Packet)
    {
        JPPacketArenaDataAck Ack = (JPPacketArenaDataAck)Packet;
        if (Ack.m_Error != (int)EErrorCode.ERR_SUCCESS_PROTOCOL)
            return;

        m_pArenaInfo.m_MyData.m_ArenaPoint = Ack.m_ArenaPoint;
        m_pArenaInfo.m_MyData.m_ArenaResetCount = Ack.m_ArenaResetCount;
        m_pArenaInfo.m_MyData.m_ArenaPointRecoveryTime = GetNowTicks() + Ack.m_ArenaPointRecoveryTime;
    }
}
