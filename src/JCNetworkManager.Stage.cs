/*
 * Bridges this partial network manager between server packets and client state for materials,
 * chat, battle, stages and mines. Each Send method builds a request packet from arguments or
 * manager fields and hands it to Send with a callback. Each Recv method casts the incoming packet,
 * returns early unless m_Error is Success, and then updates shared fields (material dictionary,
 * point totals, reward arrays, battle slots, stage reward flags) or pushes lines into ChatUI.
 * Several pairs depend on call order: stage and mine start acks fill the reward arrays before
 * RewardFilter runs, and the theme reward set ack writes into the array built by the load ack.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Security.Cryptography;

public partial class JCNetworkManager : JCNetworkSocket
{
    #region INITIALIZE
    /// <summary>
    /// Returns false for the listed item TIDs and true for every other TID, including ones not in
    /// any table. Several of the listed TIDs (2004, 2005, 2006 to 2009, 2278, 2279, 3394) are the
    /// same ones RecvMaterialDataAck reads back into the gold, gem and point fields.
    /// </summary>
    public bool IsInvenViewItemSlot( int iItemTID )
    {
        switch(iItemTID)
        {
            case 2001:      //스태미너
            case 2002:      //신비한돌
            case 2004:      //무료골드
            case 2005:      //무료젬
            case 2006:      //사회의포인트
            case 2007:      //아레나포인트
            case 2008:      //레이드포인트
            case 2009:      //컨퀘스트포인트
            case 2011:      //경험치북
            case 2012:      //스태이향상아이템
			case 2278:      //유료골드
			case 2279:      //유료젬
			case 2281:		//경험치북_5천
			case 2283:		//경험치북_2만
			case 3394:		//길드포인트
			case 3395:		//꼬꼬마잠못이룸
			case 3658:		//골드 티켓
			case 3663:		//젬 티켓
			case 3799:		//컬러 티켓
				return false;
            default :
                return true;
        }
    }

    /// <summary>
    /// Applies a batch of material counts to m_ItemMaterialDic, then recomputes the money and point
    /// fields from item counts and refreshes the UI that shows them.
    /// </summary>
    public void RecvMaterialDataAck(JPPacket Packet)
    {
        JPPacketMaterialDataAck PacketAck = (JPPacketMaterialDataAck)Packet;

        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }
        bool bUpdate = false;

        // Only the first m_DataCount entries of m_Data are read; any later array entries are
        // ignored.
        for (int i = 0; i < PacketAck.m_DataCount; i++)
        {
            // A count of zero or less deletes the entry, so the dictionary never keeps a material
            // with a non-positive count. Removing a TID that is absent is harmless for a
            // Dictionary.
            if (PacketAck.m_Data[i].m_Count <= 0)
            {
                m_ItemMaterialDic.Remove(PacketAck.m_Data[i].m_TID);
            }
            else
            {
                JCItemMaterial ItemMaterial = null;
                // Upsert: a TID seen for the first time gets a new JCItemMaterial added before its
                // fields are set, so the code below always has an object to write to.
                if (m_ItemMaterialDic.TryGetValue(PacketAck.m_Data[i].m_TID, out ItemMaterial) == false)
                {
                    ItemMaterial = new JCItemMaterial();
                    m_ItemMaterialDic.Add(PacketAck.m_Data[i].m_TID, ItemMaterial);
                }

                ItemMaterial.m_TID = PacketAck.m_Data[i].m_TID;
                // The old count is compared before it is overwritten below, so bUpdate becomes
                // true only when the color ticket count differs from the stored one. Changes to
                // any other TID never set it.
                if (ItemMaterial.m_Count != PacketAck.m_Data[i].m_Count)
                {
                    switch (ItemMaterial.m_TID)
					{
						case (int)EMaterial.EMaterial_Color_Ticket :
							bUpdate = true;
							break;
					}
                }

                ItemMaterial.m_Count = PacketAck.m_Data[i].m_Count;
            }
        }


        // The lobby new-icon check runs once after the whole batch, not per entry, and only while
        // the lobby UI exists and is active.
        if (bUpdate)
        {
            LobbyUI lobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
            if (lobby != null && true == lobby.GetActive())
            {
                lobby.CheckNewIcon();
            }
        }


		// These totals are read after the dictionary loop, so they reflect this packet. Each total
		// is the sum of its free and paid parts: for example 100 free gold plus 50 paid gold gives
		// GamePoint 150.
		GameMoney.Instance().FreeGoldPoint = GetItemCount(2004);
		GameMoney.Instance().RealGoldPoint = GetItemCount(2278);
		GameMoney.Instance().GamePoint = GameMoney.Instance().FreeGoldPoint + GameMoney.Instance().RealGoldPoint;
		GameMoney.Instance().FreeCashPoint = GetItemCount(2005);
		GameMoney.Instance().RealCashPoint =GetItemCount(2279);
		GameMoney.Instance().CashPoint = GameMoney.Instance().FreeCashPoint + GameMoney.Instance().RealCashPoint;

        // When either change flag is set, the refresh below runs and both flags are then cleared,
        // so a later ack refreshes again only if a flag is set again in between.
        if (GameMoney.Instance().bChangeCashPoint == true || GameMoney.Instance().bChangeGamePoint == true)
        {
            AllBGUI AllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
            PurchaseGemUI PurchaseGemUIs = UIManager.Instance().GetUI("PurchaseGemUI") as PurchaseGemUI;

            if (AllBG != null)
            {
                // When the gem purchase UI is found, it is refreshed with false and the background
                // with true. Otherwise only the background is refreshed, with false.
                if (PurchaseGemUIs != null)
                {
                    PurchaseGemUIs.RefreshPoint(false);
                    AllBG.RefreshPoint(true);
                }
                else
                {
                    AllBG.RefreshPoint(false);
                }
            }

            GameMoney.Instance().bChangeCashPoint = false;
            GameMoney.Instance().bChangeGamePoint = false;
        }        

        // The activity point fields are also copied from item counts, after the money update.
        m_SocialPoint = GetItemCount(2006);
        m_ArenaPoint = GetItemCount(2007);
        m_RaidPoint = GetItemCount(2008);
        m_ConquestPoint = GetItemCount(2009);
        m_GuildPoint = GetItemCount(3394);
    }

    /// <summary>
    /// Copies parallel arrays tids and counts into the request, entry i of each going into slot i.
    /// counts must be at least as long as the entries read from tids.
    /// </summary>
    public void SendMaterialSellReq(JCCallbackFunc Func, int[] tids, int[] counts)
    {
        JPPacketMaterialSellReq Req = new JPPacketMaterialSellReq();

        for (int i = 0; i < tids.Length; i++)
        {
            if (i >= 50) { break; } // 최대 50개.

            Req.m_Data[i].m_ItemTID = tids[i];
            Req.m_Data[i].m_ItemCount = counts[i];
        }

        Send(Func, Req);
    }

    /// <summary>
    /// A successful sale only triggers a conquest point refresh, and only when both the
    /// ConquestShopUI and the NewconquestUI are found. Material counts are not changed here.
    /// </summary>
    public void RecvMaterialSellAck(JPPacket Packet)
    {
        JPPacketMaterialSellAck PacketAck = (JPPacketMaterialSellAck)Packet;

        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }

        ConquestShopUI conquestUI = UIManager.Instance().GetUI("ConquestShopUI") as ConquestShopUI;
        if(null != conquestUI)
        {
            NewconquestUI nconquestUI = UIManager.Instance().GetUI("NewconquestUI") as NewconquestUI;
            if (null != nconquestUI)
            {
                nconquestUI.ConquestGamePointUpdate();
            }
        }
    }

    public void SendMakingRequirementReq(JCCallbackFunc Func, int MaterialTID)
    {
        JPPacketMakingRequirementReq Req = new JPPacketMakingRequirementReq();

        Req.m_MaterialTID = MaterialTID;


        Send(Func, Req);
    }

    /// <summary>
    /// Only the error check is done. A successful ack changes no state in this method.
    /// </summary>
    public void RecvMakingRequirementAck(JPPacket Packet)
    {
        JPPacketMakingRequirementAck PacketAck = (JPPacketMakingRequirementAck)Packet;
        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }

    }
    #endregion INITIALIZE

    #region CHAT
    /// <summary>
    /// A null chat text returns before Send, so no request goes out and the callback is never
    /// passed on. An empty string is still sent.
    /// </summary>
    public void SendChatReq(JCCallbackFunc Func, EChatType ChatType, string Chat)
    {
        JPPacketChatReq Req = new JPPacketChatReq();

        if (Chat == null)
        {
            return;
        }

        Req.m_ChatType = (byte)ChatType;
        Req.m_Chat = Chat;

        Send(Func, Req);
    }

    /// <summary>
    /// Prints a batch of chat entries into ChatUI, reading them as a circular buffer of
    /// m_TotalCount entries that starts at m_StartIndex.
    /// </summary>
    public void RecvChatAck(JPPacket Packet)
    {
        JPPacketChatAck PacketAck = (JPPacketChatAck)Packet;

        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            // Of all error codes, only LimitTime1Day prints a system line. Every other error
            // returns silently.
            if (PacketAck.m_Error == (int)EServerError.LimitTime1Day)
            {
                ChatUI.AddChatInfo(0, string.Empty, "error", EChatType.EChatType_System, ECHARTUI.ENORMAL);
            }

            return;
        }

        // i walks the buffer circularly while j counts visits, so each of the m_TotalCount entries
        // is visited once. For example, with start 3 and total 5 the order is 3, 4, 0, 1, 2. A
        // total of zero skips the loop.
        int i = PacketAck.m_StartIndex;
        string sMsg;
        string sfinalMsg = null;

        for (int j = 0; j < PacketAck.m_TotalCount; j++)
        {
            // Entries with a null text are skipped, except types 5 and 6, which show a fixed game
            // text instead of the message. The index is advanced before continue, so the next pass
            // reads the next entry.
            if (PacketAck.m_Data[i].m_Chat == null && PacketAck.m_Data[i].m_ChatType != 5 && PacketAck.m_Data[i].m_ChatType != 6)
            {
                i = (i + 1) % PacketAck.m_TotalCount;
                continue;
            }

            switch (PacketAck.m_Data[i].m_ChatType)
            {
                // Player talk: carriage returns and line feeds become spaces so the line stays on
                // one row, and then the text goes through the chat filter.
                case 0:
                    sfinalMsg = PacketAck.m_Data[i].m_Chat.Replace("\r", " ");
                    sfinalMsg = sfinalMsg.Replace("\n", " ");
                    sMsg = DataManager.Instance().FilteringChattingMessage(sfinalMsg);
                    ChatUI.AddChatInfo(0, PacketAck.m_Data[i].m_NickName, sMsg, EChatType.EChatType_Talk, ECHARTUI.ENORMAL);
                    break;
                // Types 1 to 3 pass the server text through unchanged, with no newline replacement
                // and no filter, and differ only in the EChatType they are shown as.
                case 1:
                    sMsg = PacketAck.m_Data[i].m_Chat;
                    ChatUI.AddChatInfo(0, PacketAck.m_Data[i].m_NickName, sMsg, EChatType.EChatType_Notice, ECHARTUI.ENORMAL);
                    break;
                case 2:
                    sMsg = PacketAck.m_Data[i].m_Chat;
                    ChatUI.AddChatInfo(0, PacketAck.m_Data[i].m_NickName, sMsg, EChatType.EChatType_System, ECHARTUI.ENORMAL);
                    break;
                case 3:
                    sMsg = PacketAck.m_Data[i].m_Chat;
                    ChatUI.AddChatInfo(0, PacketAck.m_Data[i].m_NickName, sMsg, EChatType.EChatType_GetItem, ECHARTUI.ENORMAL);
                    break;
                // Types 4, 8 and 9 get the same cleanup and filter as type 0, but go to the guild
                // tab and are cast directly to EChatType, so their numbers must match that enum.
                case 4:
                case 8:
                case 9:
                    sfinalMsg = PacketAck.m_Data[i].m_Chat.Replace("\r", " ");
                    sfinalMsg = sfinalMsg.Replace("\n", " ");
                    sMsg = DataManager.Instance().FilteringChattingMessage(sfinalMsg);
                    ChatUI.AddChatInfo(0, PacketAck.m_Data[i].m_NickName, sMsg, (EChatType)PacketAck.m_Data[i].m_ChatType, ECHARTUI.EGUiLD);
                    break;
                // Guild login and logout notices (types 5 and 6) show fixed game text. They are
                // skipped when the name is the local player's own m_NickName, so players see no
                // notice about themselves.
                case 5:
                    if (PacketAck.m_Data[i].m_NickName != m_NickName)
                    {
                        ChatUI.AddChatInfo(0, PacketAck.m_Data[i].m_NickName, DataManager.Instance().GetGameText("Chat_Log_Alert1"), EChatType.EChatType_Guild_Login, ECHARTUI.EGUiLD);
                    }
                    break;
                case 6:
                    if (PacketAck.m_Data[i].m_NickName != m_NickName)
                    {
                        ChatUI.AddChatInfo(0, PacketAck.m_Data[i].m_NickName, DataManager.Instance().GetGameText("Chat_Log_Alert2"), EChatType.EChatType_Guild_Logout, ECHARTUI.EGUiLD);
                    }
                    break;
                // Guild notices are shown only when the text is non-empty. An empty notice is
                // consumed without output.
                case 7:
                    if (String.IsNullOrEmpty(PacketAck.m_Data[i].m_Chat) == false)
                    {
                        sfinalMsg = PacketAck.m_Data[i].m_Chat.Replace("\r", " ");
                        sfinalMsg = sfinalMsg.Replace("\n", " ");
                        sMsg = DataManager.Instance().FilteringChattingMessage(sfinalMsg);
                        ChatUI.AddChatInfo(0, PacketAck.m_Data[i].m_NickName, sMsg, EChatType.EChatType_Guild_Notice, ECHARTUI.EGUiLD);
                    }
                    break;

                default:
                    break;
            }

            // Same wraparound as the skip branch above: after the last index, reading continues at
            // 0.
            i++;
            if (i >= PacketAck.m_TotalCount)
            {
                i = 0;
            }
        }
    }

   
    /// <summary>
    /// m_NickName being empty is used as the not-logged-in test. In that case nothing is sent.
    /// </summary>
    public void SendEnterChatChannelReq(JCCallbackFunc Func, int nLanguage, int nChannel)
    {
        //로그인 이전 상태이면 리턴 
        if (String.IsNullOrEmpty(m_NickName) == true)
        {
            return;
        }

        JPPacketEnterChatChannelReq Req = new JPPacketEnterChatChannelReq();

        // Language and channel are narrowed to short to fit the packet fields.
        Req.m_Language = (short)nLanguage;
        Req.m_Channel = (short)nChannel;
        Send(Func, Req);
        return;
    }

    /// <summary>
    /// m_ChatBkLanguage and m_ChatBkChannel keep the last confirmed language and channel. A
    /// negative value means unset.
    /// </summary>
    public void RecvEnterChatChannelAck(JPPacket Packet)
    {
        JPPacketEnterChatChannelAck PacketAck = (JPPacketEnterChatChannelAck)Packet;

        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }

        // The first successful ack seeds the stored values from the packet. Because of that, the
        // comparison below is equal and no change message is printed on the first entry.
        if (this.m_ChatBkLanguage < 0)
        {
            this.m_ChatBkLanguage = PacketAck.m_Language;
        }

        if (this.m_ChatBkChannel < 0)
        {
            this.m_ChatBkChannel = PacketAck.m_Channel;
        }

        // The channel UI is updated on every successful ack, whether or not anything changed.
        ChatUI.SetChannelChange(PacketAck.m_Channel);

        // A later ack whose language or channel differs prints the change text with the channel
        // number as argument {0}. For example, stored channel 2 and ack channel 5 prints with "5",
        // then stores 5. The stored values are updated even when the text is missing.
        if (m_ChatBkLanguage != PacketAck.m_Language || (m_ChatBkChannel != PacketAck.m_Channel))
        {
            string sStr = DataManager.Instance().GetGameText("ChatUI_Systeminfo_ChannelChang");

            string sStr2 = PacketAck.m_Channel.ToString();

            if (String.IsNullOrEmpty(sStr) == false)
            {
                ChatUI.AddChatInfo(0, null, String.Format(sStr, sStr2),
                EChatType.EChatType_System, ECHARTUI.ENORMAL);
            }
            
            m_ChatBkLanguage = PacketAck.m_Language;
            m_ChatBkChannel = PacketAck.m_Channel;
        }
    }


    /// <summary>
    /// Prints ranking announcements for entries from m_StartIndex up to m_StartIndex +
    /// m_TotalCount. The loop stops at the end of m_Data instead of wrapping around.
    /// </summary>
    public void RecvChatRankAck(JPPacket Packet)
    {
        JPPacketChatRankAck PacketAck = (JPPacketChatRankAck)Packet;

        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }
        string sStr = null;
        string sfinalStr = null;

        for (int i = PacketAck.m_StartIndex; i < PacketAck.m_StartIndex + PacketAck.m_TotalCount; i++)
        {
            if (i >= PacketAck.m_Data.Length)
            {
                break;
            }
            // Only ArenaWin has a text here. The format receives winner name as {0}, loser name as
            // {1} and rank as {2}.
            ERankType eType = (ERankType)PacketAck.m_Data[i].m_RankType;
            switch (eType)
            {
                case ERankType.ERankType_ArenaWin:
                    sStr = DataManager.Instance().GetGameText("ChatUI_InfoArenaWin");
                    break;
                default:
                    break;
            }
            if (String.IsNullOrEmpty(sStr) == true)
            {
                continue;
            }
            sfinalStr = String.Format(sStr, PacketAck.m_Data[i].m_WinnerNickName, PacketAck.m_Data[i].m_LoserNickName, PacketAck.m_Data[i].m_Rank);
            if (sfinalStr != null)
            {
                ChatUI.AddChatInfo(0, null, sfinalStr, EChatType.EChatType_GetItem, ECHARTUI.ENORMAL);
            }
        }
    }

    /// <summary>
    /// Prints item announcements (gacha, summon, upgrade) into the chat as GetItem lines. Entries
    /// with an unknown item TID or an empty nickname are skipped.
    /// </summary>
    public void RecvChatItemAck(JPPacket Packet)
    {
        JPPacketChatItemAck PacketAck = (JPPacketChatItemAck)Packet;

        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }

		ItemBase ItemData = null;

		string ItemName = null;
		string sStr = null;
		string sfinalStr = null;
        // The gacha UI is looked up once before the loop. Its result state is checked per entry
        // below.
        GotchaUI GachaUIs = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");

        // Entries are read linearly from m_StartIndex and stop at the end of m_Data, without
        // wraparound.
        for (int i = PacketAck.m_StartIndex; i < PacketAck.m_StartIndex + PacketAck.m_TotalCount; i++)
        {
            if (i >= PacketAck.m_Data.Length)
            {
                break;
            }

            ItemData = DataManager.Instance().GetItemData(PacketAck.m_Data[i].m_ItemTID);
            if (ItemData == null)
            {
                DataManager.Log("ItemListPanel.SetItem() : " + PacketAck.m_Data[i].m_ItemTID);
                continue;
            }
            ItemName = ItemData.pItemName;
            // sStr is cleared for each entry, so the text set for one entry never carries into the
            // next.
            sStr = null;
  
			if (String.IsNullOrEmpty(PacketAck.m_Data[i].m_NickName) == true)
			{
				continue;
			}


            // The action type picks the game text. A continue inside a case skips to the next loop
            // entry, not just out of the switch.
            switch ((EUserActionType)PacketAck.m_Data[i].m_UserActionType)
            {
                case EUserActionType.EUserActionType_RandomBoxEvent1One:
				case EUserActionType.EUserActionType_RandomBoxEvent1Ten:
				case EUserActionType.EUserActionType_RandomBoxEvent2One:
				case EUserActionType.EUserActionType_RandomBoxEvent2Ten:
				case EUserActionType.EUserActionType_RandomBoxEvent3One:
				case EUserActionType.EUserActionType_RandomBoxEvent3Ten:
				case EUserActionType.EUserActionType_RandomBoxEvent4One:
				case EUserActionType.EUserActionType_RandomBoxEvent4Ten:
				case EUserActionType.EUserActionType_RandomBoxEvent5One:
				case EUserActionType.EUserActionType_RandomBoxEvent5Ten:
				case EUserActionType.EUserActionType_RandomBoxNormalTen:
				case EUserActionType.EUserActionType_RandomBoxCharacterOne:
				case EUserActionType.EUserActionType_RandomBoxCharacterTen:
				case EUserActionType.EUserActionType_RandomBoxEquipmentOne:
				case EUserActionType.EUserActionType_RandomBoxEquipmentTen:
				case EUserActionType.EUserActionType_RandomBoxNormalOne:
				case EUserActionType.EUserActionType_RandomBoxPremiumOne:
				case EUserActionType.EUserActionType_RandomBoxPremiumTen:
                    {
                        //전광판 scroll 가챠 scroll 중복 제거
                        if (GachaUIs != null)
                        {
                            // When the gacha screen shows a result (state not 0), the player's own
                            // draws are skipped here, because that screen already shows them.
                            if (GachaUIs.GetGotchaResultState() != 0)
                            {
                                if (PacketAck.m_Data[i].m_NickName == Instance.GetNickName())
                                {
                                    continue;
                                }
                            }
                        }

                        // The text depends on what the TID resolves to: character data is checked
                        // first, then equipment data. A TID that is neither leaves sStr empty, so
                        // the entry is dropped below.
                        if (DataManager.Instance().GetCharacterData(PacketAck.m_Data[i].m_ItemTID) != null)
                        {
                            sStr = DataManager.Instance().GetGameText("ChatUI_InfoGotchCharater");
                        }
                        else if (DataManager.Instance().GetItemEquipData(PacketAck.m_Data[i].m_ItemTID) != null)
                        {
                            sStr = DataManager.Instance().GetGameText("ChatUI_InfoGotchEquipment");
                        }
                    }
                    break;
                // Summons use the same own-draw skip as the random boxes, but the text does not
                // depend on the item kind.
                case EUserActionType.EUserActionType_CharacterSummon:
                    {
                        //전광판 scroll 가챠 scroll 중복 제거
                        if (GachaUIs != null)
                        {
                            if (GachaUIs.GetGotchaResultState() != 0)
                            {
                                if (PacketAck.m_Data[i].m_NickName == Instance.GetNickName())
                                {
                                    continue;
                                }
                            }
                        }

                        sStr = DataManager.Instance().GetGameText("ChatUI_InfoSummonCharater");

                    }
                    break;
                case EUserActionType.EUserActionType_EquipmentLevel:
                    sStr = DataManager.Instance().GetGameText("ChatUI_InfoUpgradeEquipment");
                    break;
                case EUserActionType.EUserActionType_CharacterRare:
                    sStr = DataManager.Instance().GetGameText("ChatUI_InfoEvolveCharater");
                    break;
                // Both forge upgrade types share one text.
                case EUserActionType.EUserActionType_EquipmentUpgrade_S:
                case EUserActionType.EUserActionType_EquipmentUpgrade_R:
                    {
                        sStr = DataManager.Instance().GetGameText("ChatUI_InfoForgeUpgrade");
                    }
                    break;
				// The mileage character and mileage equipment draws use the own-draw skip and fix
				// the text by type, without the character or equipment lookup.
				case EUserActionType.EUserActionType_RandomBoxMileageCharacter:
					{
						//전광판 scroll 가챠 scroll 중복 제거
						if (GachaUIs != null)
						{
							if (GachaUIs.GetGotchaResultState() != 0)
							{
								if (PacketAck.m_Data[i].m_NickName == Instance.GetNickName())
								{
									continue;
								}
							}
						}

						sStr = DataManager.Instance().GetGameText("ChatUI_InfoGotchCharater");
					}
					break;
				case EUserActionType.EUserActionType_RandomBoxMileageEquipment:
					{
						//전광판 scroll 가챠 scroll 중복 제거
						if (GachaUIs != null)
						{
							if (GachaUIs.GetGotchaResultState() != 0)
							{
								if (PacketAck.m_Data[i].m_NickName == Instance.GetNickName())
								{
									continue;
								}
							}
						}

						sStr = DataManager.Instance().GetGameText("ChatUI_InfoGotchEquipment");
					}
					break;
                default :
                    break;
            }

			// sStr is cleared for each entry, so an entry whose action type sets no text is
			// skipped.
			if (String.IsNullOrEmpty(sStr) == true)
			{
				continue;
			}

			// Argument order differs by action type, and each game text must use the matching
			// placeholders. EquipmentLevel passes {0} nickname, {1} item name, {2} grade icon from
			// m_ItemRare and {3} level.
			if (PacketAck.m_Data[i].m_UserActionType == (byte)EUserActionType.EUserActionType_EquipmentLevel)
			{
                sfinalStr = String.Format(sStr, PacketAck.m_Data[i].m_NickName,
ItemName, DataManager.Instance().GetGradeIconString(PacketAck.m_Data[i].m_ItemRare),
PacketAck.m_Data[i].m_ItemLevel);
			}
			else if (PacketAck.m_Data[i].m_UserActionType == (byte)EUserActionType.EUserActionType_RandomBoxNormalOne ||
						PacketAck.m_Data[i].m_UserActionType == (byte)EUserActionType.EUserActionType_RandomBoxPremiumOne ||
						PacketAck.m_Data[i].m_UserActionType == (byte)EUserActionType.EUserActionType_RandomBoxPremiumTen)
			{
                // The normal-one, premium-one and premium-ten boxes pass {0} nickname, {1} grade
                // icon and {2} item name.
                sfinalStr = String.Format(sStr, PacketAck.m_Data[i].m_NickName,
DataManager.Instance().GetGradeIconString(PacketAck.m_Data[i].m_ItemRare), ItemName);
			}
			else
			{
                // Every other type passes {0} nickname, {1} item name, {2} level, {3} grade and
                // {4} the raw rare value.
                sfinalStr = String.Format(sStr, PacketAck.m_Data[i].m_NickName,
ItemName, PacketAck.m_Data[i].m_ItemLevel, PacketAck.m_Data[i].m_ItemGrade,
PacketAck.m_Data[i].m_ItemRare );
			}

            if (sfinalStr != null)
            {
                ChatUI.AddChatInfo(0, null, sfinalStr, EChatType.EChatType_GetItem, ECHARTUI.ENORMAL);
            }
            
        }
    }

    #endregion CHAT

    #region BATTLE
    /// <summary>
    /// The caller builds the battle request. It is passed to Send with the callback after the loop
    /// over m_Data.
    /// </summary>
    public void SendBattlePlayReq(JPPacketBattlePlayReq Req, JCCallbackFunc Func)
    {
        int nAllyTotalStat = 0;
        int nEnemyTotalStat = 0;
        for (int i = 0; i < Req.m_Data.Length; i++)
        {
            if ((Req.m_Data[i].m_Player == 0) && (Req.m_Data[i].m_UID > 0))
            {
                nAllyTotalStat += Req.m_Data[i].m_Final;
            }
            else if ((Req.m_Data[i].m_Player == 1) && (Req.m_Data[i].m_UID > 0))
            {
                nEnemyTotalStat += Req.m_Data[i].m_Final;
            }
        }
        Send(Func, Req);
    }

    public void RecvBattlePlayAck(JPPacket Packet)
    {
        JPPacketBattlePlayAck PacketAck = (JPPacketBattlePlayAck)Packet;

        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }

    }

    /// <summary>
    /// m_eBattleResult is reset to None before sending. A failed or missing ack therefore leaves
    /// None instead of the previous battle's result.
    /// </summary>
    public void SendBattleResultReq(JPPacketBattleResultReq Req, JCCallbackFunc Func)
    {
        m_eBattleResult = EBattleResultType.EBattleResultType_None;
        Send(Func, Req);
    }

    /// <summary>
    /// Stores the server's battle outcome only on success. Otherwise the None set by
    /// SendBattleResultReq stays.
    /// </summary>
    public void RecvBattleResultAck(JPPacket Packet)
    {
        JPPacketBattleResultAck PacketAck = (JPPacketBattleResultAck)Packet;

        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }

        m_eBattleResult = (EBattleResultType)PacketAck.m_BattleResult;
    }
    #endregion BATTLE

    /// <summary>
    /// Clears team and TID in all 28 start slots, leaving any stat arrays allocated. Does nothing
    /// when the slot array is missing.
    /// </summary>
    public void ResetBattleInfo()
    {
        if (m_StartBattleInfo == null) return;

        int i = 0;

        for (i = 0; i < 28; i++)
        {
            m_StartBattleInfo[i].m_Team = 0;
            m_StartBattleInfo[i].m_TID = 0;
        }
    }

    /// <summary>
    /// Copies the 28 battle slots from the server and records where the enemy team starts.
    /// </summary>
    public void RecvBattlInfoAck(JPPacket Packet)
    {
        // m_EnemyStartIndex is reset before the error check, so a failed ack leaves -1. On success
        // it becomes the first slot whose team is Enemy, or stays -1 if no slot is.
        m_EnemyStartIndex = -1;
        JPPacketBattleInfoAck PacketAck = (JPPacketBattleInfoAck)Packet;

        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }

        m_ServerBattleUniqueKey = PacketAck.m_TimeStamp;

        int i = 0;
        int j = 0;

        for (i = 0; i < 28; i++)
        {
            m_StartBattleInfo[i].m_Team = PacketAck.m_Data[i].m_Team;
            m_StartBattleInfo[i].m_TID = PacketAck.m_Data[i].m_TID;
            if (m_EnemyStartIndex == -1 && PacketAck.m_Data[i].m_Team == (int)ETeamType.ETeamType_Enemy)
                m_EnemyStartIndex = i;

            // Each slot's stat array is allocated once, sized ETotalStat_End, and reused by later
            // acks.
            if (m_StartBattleInfo[i].m_Stat == null) m_StartBattleInfo[i].m_Stat = new int[(int)ETotalStat.ETotalStat_End];

            for (j = 0; j < (int)ETotalStat.ETotalStat_End; j++)
            {
                // Each received stat is XORed with a key derived from its slot index, (i + 15) *
                // 9. Slot 0 uses 135 and slot 1 uses 144, so a received value v in slot 0 is
                // stored as v ^ 135.
                m_StartBattleInfo[i].m_Stat[j] = PacketAck.m_Data[i].m_Stat[j] ^ ((i + 15) * 9);
            }
        }
    }

    #region STAGE
    /// <summary>
    /// Resets the stage held in m_StageID. The ack only checks the error.
    /// </summary>
    public void SendStageResetReq(JCCallbackFunc Func)
    {
        JPPacketStageResetReq Req = new JPPacketStageResetReq();

        Req.m_StageTID = m_StageID;

        Send(Func, Req);
    }

    public void RecvStageResetAck(JPPacket Packet)
    {
        JPPacketStageResetAck PacketAck = (JPPacketStageResetAck)Packet;

        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }
    }

    /// <summary>
    /// Builds the five-entry stage lineup from the characters' stage play slots.
    /// </summary>
    public void SendStageSlotReq(JCCallbackFunc Func)
    {
        JPPacketStageSlotReq Req = new JPPacketStageSlotReq();

        int tempIndex = 0;

        foreach (JCItemCharacter info in m_ItemCharacterDic.Values)
        {
            // The stage play slot is 1-based: 0 means not placed, and values above 5 are ignored.
            // For example, slot 3 writes the character TID into m_StageSlot[2].
            tempIndex = info.m_PlaySlot[(int)EPositionSlot.EPositionSlot_Stage];
            if (tempIndex == 0) continue;
            if (tempIndex - 1 >= 5) continue;
            Req.m_StageSlot[tempIndex - 1] = info.m_TID;
        }

        Send(Func, Req);
    }

    public void RecvStageSlotAck(JPPacket Packet)
    {
        JPPacketStageSlotAck PacketAck = (JPPacketStageSlotAck)Packet;
        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }
    }

    /// <summary>
    /// Fills a JCStagePlayInfo for the block starting at m_StartIndex with 100 score, play count
    /// and reset count entries. If none is created, nothing is written.
    /// </summary>
    public void RecvStageDataAck(JPPacket Packet)
    {
        JPPacketStageDataAck PacketAck = (JPPacketStageDataAck)Packet;

        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }

        JCStagePlayInfo StagePlayInfo = CreateStagePlayInfo(PacketAck.m_StartIndex);

        if (StagePlayInfo == null)
        {
            return;
        }

        for (int i = 0; i < 100; i++)
        {
            StagePlayInfo.m_Score[i] = PacketAck.m_Score[i];
            StagePlayInfo.m_PlayCount[i] = PacketAck.m_PlayCount[i];
            StagePlayInfo.m_ResetCount[i] = PacketAck.m_ResetCount[i];
        }
    }

    /// <summary>
    /// Starts the stage held in m_StageID with an optional friend. The booster flags are sent as 1
    /// or 0.
    /// </summary>
    public void SendStageStartReq(JCCallbackFunc Func, long FriendAccountUID, bool bExpBooster, bool bItemBooster)
    {
        JPPacketStageStartReq Req = new JPPacketStageStartReq();

        Req.m_StageTID = m_StageID;
        Req.m_FriendAccountUID = FriendAccountUID;

        if (bExpBooster == true)
        {
            Req.m_UseEXPBooster = 1;
        }
        else
        {
            Req.m_UseEXPBooster = 0;
        }

        if (bItemBooster == true)
        {
            Req.m_UseItemBooster = 1;
        }
        else
        {
            Req.m_UseItemBooster = 0;
        }

        Send(Func, Req);
    }

    /// <summary>
    /// m_FriendAccountUID is cleared before the error check, so a failed start leaves 0 instead of
    /// the previous friend.
    /// </summary>
    public void RecvStageStartAck(JPPacket Packet)
    {
        m_FriendAccountUID = 0;
        JPPacketStageStartAck PacketAck = (JPPacketStageStartAck)Packet;

        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }
        m_FriendAccountUID = PacketAck.m_FriendAccountUID;

        int i;

        // All 50 random and fixed reward slots are replaced, and then RewardFilter runs on the new
        // values.
        for (i = 0; i < 50; i++)
        {
            m_RandomReward[i] = PacketAck.m_RandomReward[i];
            m_FixedReward[i] = PacketAck.m_FixedReward[i];
        }

        RewardFilter();
    }

    /// <summary>
    /// Loads tutorial rewards into the same arrays that a stage start fills, then runs
    /// RewardFilter. A null info changes nothing.
    /// </summary>
    public void SetTutorialRewardInfo(TutorialStageIfno pInfo)
    {
        if (pInfo == null)
        {
            return;
        }

        int i;

        // All 50 slots are cleared first, so no reward from an earlier stage remains past the
        // tutorial entries.
        for (i = 0; i < 50; i++)
        {
            m_RandomReward[i].m_ItemTID = 0;
            m_RandomReward[i].m_ItemCount = 0;
            m_FixedReward[i].m_ItemTID = 0;
            m_FixedReward[i].m_ItemCount = 0;
        }

        // Only the first TUTORREWARDCOUNT random slots get tutorial items. The fixed rewards stay
        // empty.
        for (i = 0; i < TutorialStageIfno.TUTORREWARDCOUNT; i++)
        {
            m_RandomReward[i].m_ItemTID = pInfo.m_iItemID[i];
            m_RandomReward[i].m_ItemCount = pInfo.m_iItemCount[i];
        }

        RewardFilter();
    }

    public void InitRewardGold()
    {
        m_iRewardGold = 0;
    }

    public void SendStageEndReq(JCCallbackFunc Func)
    {
        JPPacketStageEndReq Req = new JPPacketStageEndReq();

        Send(Func, Req);
    }

    /// <summary>
    /// On success, stores the final score and replaces the 50 reward slots with the end-of-stage
    /// rewards.
    /// </summary>
    public void RecvStageEndAck(JPPacket Packet)
    {
        JPPacketStageEndAck PacketAck = (JPPacketStageEndAck)Packet;

        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }

        m_iEndGameScore = PacketAck.m_Score;

        int i;

        for (i = 0; i < 50; i++)
        {
            m_RandomReward[i] = PacketAck.m_RandomReward[i];
            m_FixedReward[i] = PacketAck.m_FixedReward[i];
        }
    }

    /// <summary>
    /// Same as the stage start request but for repeated instant clears: iCount goes out as the play
    /// count.
    /// </summary>
    public void SendStageImmediatelyReq(JCCallbackFunc Func, int iCount, bool bExpBooster, bool bItemBooster)
    {
        JPPacketStageImmediatelyReq Req = new JPPacketStageImmediatelyReq();

        Req.m_StageTID = m_StageID;
        Req.m_PlayCount = iCount;

        if (bExpBooster == true)
        {
            Req.m_UseEXPBooster = 1;
        }
        else
        {
            Req.m_UseEXPBooster = 0;
        }

        if (bItemBooster == true)
        {
            Req.m_UseItemBooster = 1;
        }
        else
        {
            Req.m_UseItemBooster = 0;
        }

        Send(Func, Req);
    }

    /// <summary>
    /// On success, the instant clear rewards overwrite all 50 random and fixed slots.
    /// </summary>
    public void RecvStageImmediatelyAck(JPPacket Packet)
    {
        JPPacketStageImmediatelyAck PacketAck = (JPPacketStageImmediatelyAck)Packet;

        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }

        int i;
        for (i = 0; i < 50; i++)
        {
            m_RandomReward[i] = PacketAck.m_RandomReward[i];
            m_FixedReward[i] = PacketAck.m_FixedReward[i];
        }
    }

	/// <summary>
	/// Rebuilds m_pStageRewardReceive from the packet. Index 0 of both the world and theme arrays
	/// is not copied, so world w and theme t are stored at [w - 1] and [t - 1].
	/// </summary>
	public void RecvStageThemeRewardLoadAck(JPPacket Packet)
	{
		JPPacketStageThemeRewardLoadAck PacketAck = (JPPacketStageThemeRewardLoadAck)Packet;
		
		if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }

		m_pStageRewardReceive = new STAGE_WORLD_REWARD_STATUS_DATA[PacketAck.m_RwdStat.Length - 1];

		for (int i = 1; i < PacketAck.m_RwdStat.Length; i++)
		{
			// Each world gets a theme array one shorter than the packet's, and the three claim
			// flags are copied per theme.
			m_pStageRewardReceive[i - 1].m_Theme = new STAGE_THEME_REWARD_STATUS_DATA[PacketAck.m_RwdStat[i].m_Theme.Length - 1];

			for (int j = 1; j < PacketAck.m_RwdStat[i].m_Theme.Length; j++)
			{
				m_pStageRewardReceive[i - 1].m_Theme[j - 1].m_RwdStat1 = PacketAck.m_RwdStat[i].m_Theme[j].m_RwdStat1;
				m_pStageRewardReceive[i - 1].m_Theme[j - 1].m_RwdStat2 = PacketAck.m_RwdStat[i].m_Theme[j].m_RwdStat2;
				m_pStageRewardReceive[i - 1].m_Theme[j - 1].m_RwdStat3 = PacketAck.m_RwdStat[i].m_Theme[j].m_RwdStat3;
			}
		}
	}

	/// <summary>
	/// Marks one theme reward as claimed in the array built by RecvStageThemeRewardLoadAck, which
	/// must have run first. World and theme are 1-based: world 2, theme 3, index 1 sets
	/// [1].m_Theme[2].m_RwdStat1 = 1.
	/// </summary>
	public void RecvStageThemeRewardSetAck(JPPacket Packet)
	{
		JPPacketStageThemeRewardSetAck PacketAck = (JPPacketStageThemeRewardSetAck)Packet;

		if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }
		
		if (PacketAck.m_RewardIndex == 1)
		{
			m_pStageRewardReceive[PacketAck.m_World - 1].m_Theme[PacketAck.m_Theme - 1].m_RwdStat1 = 1;
		}
		else if (PacketAck.m_RewardIndex == 2)
		{
			m_pStageRewardReceive[PacketAck.m_World - 1].m_Theme[PacketAck.m_Theme - 1].m_RwdStat2 = 1;
		}
		else if (PacketAck.m_RewardIndex == 3)
		{
			m_pStageRewardReceive[PacketAck.m_World - 1].m_Theme[PacketAck.m_Theme - 1].m_RwdStat3 = 1;
		}

        // The accept popup opens with the granted item and count whenever the popup UI exists,
        // even for a reward index other than 1 to 3.
        StageRewardPopupUI StageReward = (StageRewardPopupUI)UIManager.Instance().GetUI("StageRewardPopupUI");
        if (StageReward != null)
            StageReward.OpenAcceptUI((int)PacketAck.m_ItemTID, PacketAck.m_ItemCount);
    }

    /// <summary>
    /// World, theme and reward index are narrowed to byte. The ack above reads them back as 1-based
    /// positions.
    /// </summary>
    public void SendStageThemeRewardSetReq(JCCallbackFunc Func, int iWorld, int iTheme, int iIndex)
    {
        JPPacketStageThemeRewardSetReq Req = new JPPacketStageThemeRewardSetReq();

        Req.m_World = (byte)iWorld;
        Req.m_Theme = (byte)iTheme;
        Req.m_RewardIndex = (byte)iIndex;

        Send(Func, Req);
    }
    #endregion STAGE

    #region MINE
    /// <summary>
    /// The mine uses m_StageID as its TID, so the caller sets m_StageID before sending, as for
    /// stages.
    /// </summary>
    public void SendMineStartReq(JCCallbackFunc Func, long FriendAccountUID)
    {
        JPPacketMineStartReq Req = new JPPacketMineStartReq();

        Req.m_MineTID = m_StageID;
        Req.m_FriendAccountUID = FriendAccountUID;

        Send(Func, Req);
    }

    /// <summary>
    /// Mirrors RecvStageStartAck: the friend is cleared first, and on success the friend and all 50
    /// reward slots are copied before RewardFilter runs.
    /// </summary>
    public void RecvMineStartAck(JPPacket Packet)
    {
        JPPacketMineStartAck PacketAck = (JPPacketMineStartAck)Packet;
        m_FriendAccountUID = 0;

        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }

        m_FriendAccountUID = PacketAck.m_FriendAccountUID;

        int i;

        for (i = 0; i < 50; i++)
        {
            m_RandomReward[i] = PacketAck.m_RandomReward[i];
            m_FixedReward[i] = PacketAck.m_FixedReward[i];
        }

        RewardFilter();
    }

    public void SendMineEndReq(JCCallbackFunc Func)
    {
        JPPacketMineEndReq Req = new JPPacketMineEndReq();

        Send(Func, Req);
    }

    public void RecvMineEndAck(JPPacket Packet)
    {
        JPPacketMineEndAck PacketAck = (JPPacketMineEndAck)Packet;
        // The score and rewards are applied only when m_Error reports success.
        if (PacketAck.m_Error != (int)EServerError.Success)
        {
            return;
        }

        // The mine score is stored in the same m_iEndGameScore field that stage end uses.
        m_iEndGameScore = PacketAck.m_Score;

        int i;

        // The mine end rewards overwrite all 50 random and fixed slots.
        for (i = 0; i < 50; i++)
        {
            m_RandomReward[i] = PacketAck.m_RandomReward[i];
            m_FixedReward[i] = PacketAck.m_FixedReward[i];
        }
    }
    #endregion MINE
}
