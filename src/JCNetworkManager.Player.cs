/*
 * Runs the player-side part of the network manager: it builds and sends request packets to the
 * server and applies the matching acknowledgement packets to the manager's cached player state.
 * Each Send method fills a packet and hands it to Send together with an optional callback, while
 * each Recv handler casts the incoming packet, stops at once on a nonzero m_Error, and otherwise
 * copies server values into fields such as energy, level, characters and equipment. Server timers
 * arrive as remaining durations and are stored as absolute ticks by adding GetNowTicks(). Login
 * goes in stages: SendPlayerLoginReq only opens the connection, and the login and login-info
 * handlers store the account data that later requests use. A few pure helpers read that cached
 * state to derive slot status, character stats and energy charge time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class JCNetworkManager : JCNetworkSocket
{
    /// <summary>
    /// Returns true for any slot type other than the two conquest types. For the conquest types it
    /// walks every slot index, skips empty slots, and returns true as soon as one slotted character
    /// has m_ConquestHP at or below zero. It returns false only when no filled slot has run out of
    /// HP, which includes a conquest lineup with no characters at all.
    /// </summary>
    public bool IsDeadPlaySlot(EPlaySlotType eType) 
    { 
        if(eType == EPlaySlotType.EPlaySlotType_Conquest || eType == EPlaySlotType.EPlaySlotType_ConquestRaid)
        {
            for(int i = 0; i < Instance.GetSlotCount(eType); ++i)
            {
                //슬롯 캐릭터 탐색
                JCItemCharacter pItemCharacter = null;
                pItemCharacter = Instance.FindSlotCharacter(eType, i);

                if(pItemCharacter != null)
                {

                    if(pItemCharacter.m_ConquestHP <= 0)
                        return true;
                }
            }
        }
        else
            return true;

        return false;
    }

    /// <summary>
    /// Computes a character's HP, attack and defense from its base stats plus the option stats of
    /// its equipment. The outputs are zeroed first, so a lookup failure makes the method return 0
    /// for all three.
    /// </summary>
    public void GetLogCharStat(int iTID, out int iHP, out int iAttack, out int iDefense)
    {
        iHP = 0;
        iAttack = 0;
        iDefense = 0;

        // Both arrays are indexed by EStat and start at zero. SetOriginStat fills the base array
        // and AddItemOptionStat adds into the equipment array.
        int[] BaseStat = new int[(int)EStat.MAX];
        int[] EquipStat = new int[(int)EStat.MAX];

        CharacterData pCharcterData = DataManager.Instance().GetCharacterData(iTID);
        if (pCharcterData == null)
            return;

        // The owned character is looked up by the table entry's iID rather than by the iTID
        // argument directly. The method returns zeros if the player does not own that character.
        JCItemCharacter pItemCharcter = Instance.GetCharacterItemTID(pCharcterData.iID);
        if (pItemCharcter == null)
            return;

        // Base stats depend on the character's requirement array, grade, rarity and level. The
        // three trailing zeros are passed as given.
        DataManager.Instance().SetOriginStat(BaseStat, pCharcterData, pItemCharcter.m_Requirement, (int)pItemCharcter.m_Grade, (int)pItemCharcter.m_Rare, (int)pItemCharcter.m_Level, 0, 0, 0);
        // Walks the four equipment slots. A slot whose item TID has no equipment table entry, such
        // as an empty slot, adds nothing.
        for (int i = 0; i < 4; ++i)
        {
            ItemEquipData pItemEquip = DataManager.Instance().GetItemEquipData(pItemCharcter.m_Equipment[i].m_TID);
            if (pItemEquip == null)
                continue;

            DataManager.Instance().AddItemOptionStat(EquipStat, pItemCharcter.m_Equipment[i], pItemCharcter.m_Equipment[i].m_Level, pItemCharcter.m_Grade, null);
        }

        iHP = BaseStat[(int)EStat.HP] + EquipStat[(int)EStat.HP];
        // Flat and rate stats are added together as plain integers. For example, base Attack 100,
        // base Attack_Rate 10, equipment Attack 20 and equipment Attack_Rate 5 give 135.
        iAttack = BaseStat[(int)EStat.Attack] + BaseStat[(int)EStat.Attack_Rate] + EquipStat[(int)EStat.Attack] + EquipStat[(int)EStat.Attack_Rate];
        iDefense = BaseStat[(int)EStat.Defense] + BaseStat[(int)EStat.Defense_Rate] + EquipStat[(int)EStat.Defense] + EquipStat[(int)EStat.Defense_Rate];
    }

    /// <summary>
    /// Returns how long it takes until energy is full. The remaining time of the current charge is
    /// added to 210 for every further missing point. For example, max 10, energy 7 and 50 remaining
    /// give (3 - 1) * 210 + 50 = 470.
    /// </summary>
    public int GetEnergyTotalChargeTime()
    {
        int iTotalCharge = Instance.GetEnergyMax() - Instance.GetEnergy();
        int iCurrentCharge = (int)DataManager.Instance().GetRemainTime(Instance.GetEnergyTime());

        // Clamps a remaining time that has already passed, which would otherwise be negative, so
        // it cannot lower the total.
        if (iCurrentCharge <= 0)
            iCurrentCharge = 0;

        // At or above max energy the result is 0, whatever the timer still reads.
        if (iTotalCharge > 0)
            return ((iTotalCharge - 1) * 210) + iCurrentCharge;
        else
            return 0;
    }

    public void SendCertifyReq(JCCallbackFunc Func)
    {
        JPPacketCertifyReq pPacket = new JPPacketCertifyReq();
        // Wraps the stored account token in a one-field JSON object with the key AccountToken.
        pPacket.m_Request = "{ \"AccountToken\":\"" + m_AccountToken + "\"}";
        Send(Func, pPacket, false);
    }

    /// <summary>
    /// Like several handlers below, this only checks the error code and changes no state. The
    /// caller's callback passed to Send carries any follow-up.
    /// </summary>
    public void RecvCertifyAck(JPPacket Packet)
    {
        JPPacketCertifyAck pPacket = (JPPacketCertifyAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    public void RecvPlayerLogoutAck(JPPacket Packet)
    {
        JPPacketPlayerLogoutAck pPacket = (JPPacketPlayerLogoutAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    /// <summary>
    /// Starts login by resetting the terminate flag, blocking UI input and connecting. No login
    /// packet is sent here, so the actual login request has to follow once the connection is made.
    /// </summary>
    public void SendPlayerLoginReq()
    {
        m_bTerminate = false;
        UIManager.Instance().SetUIInteractiveEnable(false, true);

        ConnectServerInfo pInfo = DataManager.Instance().GetMyInfo();
        // The connect info is changed in place before Connect, so the name is set by the time the
        // connection starts. On Android the name is overwritten with "Login" instead of the
        // account token.
        pInfo.strName = m_AccountToken;

        if (Application.platform == RuntimePlatform.Android)
            pInfo.strName = "Login";

        Connect(m_ServerIP, m_ServerPort);
    }

    /// <summary>
    /// Logs in again with the stored account ID and auth token saved earlier by
    /// RecvPlayerLoginInfoAck. OnLogin is used as the callback.
    /// </summary>
    public void SendPlayerReLoginReq()
    {
        JPPacketPlayerLoginReq pPacket = new JPPacketPlayerLoginReq();
        pPacket.m_ServiceType = (byte) EServiceType.EServiceType_AccountID;
        pPacket.m_AccountID = DataManager.Instance().GetAccountInfo().strUserID;
        pPacket.m_AuthCode = DataManager.Instance().GetAccountInfo().strAuthToken;
        pPacket.m_Country = null;

        // Device type and ID are filled only on Android and iOS. On other platforms those fields
        // keep their packet defaults.
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            pPacket.m_DeviceType = (byte) EPlatformType.EPlatformType_E;
            pPacket.m_DeviceID = SystemInfo.deviceUniqueIdentifier;
        }

        DataManager.Log("SendPlayerReLoginReq() " + pPacket.m_ServiceType + ", " + pPacket.m_AccountID + ", " + pPacket.m_DeviceType);

        Send(OnLogin, (JPPacket)(pPacket), true);
    }

    /// <summary>
    /// On success it stores the account ID and nickname, clears the cached normal mail list and
    /// saves the connect info.
    /// </summary>
    public void RecvPlayerLoginAck(JPPacket Packet)
    {
        JPPacketPlayerLoginAck pPacket = (JPPacketPlayerLoginAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        DataManager.Log("RecvPlayerLoginAck() " + pPacket.m_AccountID + ", " + pPacket.m_NickName);

        m_AccountID = pPacket.m_AccountID;
        m_NickName = pPacket.m_NickName;

        m_NormalMailList.Clear();

        DataManager.Instance().SaveMyConnectInfo();

        // An empty nickname is treated as a player who has not registered yet. Only a named player
        // joins the chat channel for the current language and gets the chat sanction end time
        // applied.
        if (string.IsNullOrEmpty(m_NickName) == false)
        {
            Instance.SendEnterChatChannelReq(null, (int)DataManager.Instance().m_eLanguageType, ChatUI.m_nChannel);
            ChatUI.SetSanctionTime(pPacket.m_ChatBlockEndTime, SANCTION_TYPE.SYSTEM);
        }

        // The tracker call is wrapped in try/catch, so a failure in the analytics SDK is only
        // printed and does not abort login handling.
        try
        {
            System.Collections.Generic.Dictionary<string, string> IdentityLink = new System.Collections.Generic.Dictionary<string, string>();
            IdentityLink.Add("AccountID", m_AccountID);
            IdentityLink.Add("NickName", m_NickName);
            Kochava.Tracker.SetIdentityLink(IdentityLink);
        }
        catch (System.Exception e)
        {
            MonoBehaviour.print("JCNetworkManager.RecvPlayerLoginAck() Kochava.Tracker.SetIdentityLink Error : " + e.Message);
        }
    }

    /// <summary>
    /// bSkip is sent as the tutorial-skip byte next to the chosen nickname.
    /// </summary>
    public void SendPlayerRegisterReq(JCCallbackFunc Func, string NickName, byte bSkip)
    {
        JPPacketPlayerRegisterReq pPacket = new JPPacketPlayerRegisterReq();
        pPacket.m_NickName = NickName;
        pPacket.m_TutorialSkip = bSkip;

        Send(Func, pPacket, false);
    }

    public void RecvPlayerRegisterAck(JPPacket Packet)
    {
        JPPacketPlayerRegisterAck pPacket = (JPPacketPlayerRegisterAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        // Sends a registration-complete event to the tracker. An exception is printed and
        // swallowed so registration handling goes on.
        try
        {
            Kochava.Tracker.SendEvent("Registration Complete");
        }
        catch (System.Exception e)
        {
            MonoBehaviour.print("JCNetworkManager.RecvPlayerLoginAck() Kochava.Tracker.SendEvent Error : " + e.Message);
        }
    }

    /// <summary>
    /// Sends the current SNS login type along with that provider's access token. A login type not
    /// covered by these branches leaves the token field at its packet default.
    /// </summary>
    public void SendPlayerLoginInfoReq(JCCallbackFunc Func)
    {
        JPPacketPlayerLoginInfoReq pPacket = new JPPacketPlayerLoginInfoReq();
        pPacket.m_DeviceType = (byte) EPlatformType.EPlatformType_E;
        pPacket.m_ServiceType = (byte) SNS.GetLoginType();

        if (SNS.GetLoginType() == EServiceType.EServiceType_Google)
            pPacket.m_LoginInfo.m_AccessToken = SNS.Google().GetAccessToken();
        else if (SNS.GetLoginType() == EServiceType.EServiceType_Facebook)
            pPacket.m_LoginInfo.m_AccessToken = SNS.Facebook().GetAccessToken();
        else if (SNS.GetLoginType() == EServiceType.EServiceType_Twitter)
            pPacket.m_LoginInfo.m_AccessToken = SNS.Twitter().GetAccessToken();
        else if (SNS.GetLoginType() == EServiceType.EServiceType_iOSGameCenter)
            pPacket.m_LoginInfo.m_AccessToken = SNS.GameCenter().GetAccessToken();
        else if (SNS.GetLoginType() == EServiceType.EServiceType_None)
            pPacket.m_LoginInfo.m_AccessToken = string.Empty;

        Send(Func, pPacket, true);
    }

    public void RecvPlayerLoginInfoAck(JPPacket Packet)
    {
        JPPacketPlayerLoginInfoAck pPacket = (JPPacketPlayerLoginInfoAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        // Persists the account ID and auth code from the server. SendPlayerReLoginReq later reads
        // them back.
        DataManager.Instance().SaveAccountInfo(pPacket.m_AccountID, pPacket.m_AuthCode);
        DataManager.Log("RecvPlayerLoginInfoAck() " + pPacket.m_AccountID);
    }

    public void RecvAccountSynchronizeAck(JPPacket Packet)
    {
        JPPacketAccountSynchronizeAck pPacket = (JPPacketAccountSynchronizeAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        // Only the account ID changes here. The stored auth token is read back and saved again
        // unchanged next to the new ID.
        string strID = pPacket.m_AccountID;
        string strCode = DataManager.Instance().GetAccountInfo().strAuthToken;

        DataManager.Instance().SaveAccountInfo(strID, strCode);
        Instance.m_AccountID = strID;
    }

    public void SendAccountSynchronizeReq(JCCallbackFunc Func)
    {
        JPPacketAccountSynchronizeReq pPacket = new JPPacketAccountSynchronizeReq();
        Send(Func, pPacket, true);
    }

    public void RecvGameOptionDataAck(JPPacket Packet)
    {
        JPPacketGameOptionDataAck pPacket = (JPPacketGameOptionDataAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        // The option bits are cached as a whole. GetPushAlaram reads bit 0 of this value.
        m_GameOption = pPacket.m_GameOption;
    }

    public void SendGameOptionReq(int GameOption)
    {
        JPPacketGameOptionReq pPacket = new JPPacketGameOptionReq();
        pPacket.m_GameOption = GameOption;

        // Sent with no callback, so the result arrives only through RecvGameOptionAck.
        Send(null, pPacket, false);
    }

    public void RecvGameOptionAck(JPPacket Packet)
    {
        JPPacketGameOptionAck pPacket = (JPPacketGameOptionAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    /// <summary>
    /// Tests bit 0 of the cached option flags. For example, an option value of 5 gives 1 and 4
    /// gives 0.
    /// </summary>
    public byte GetPushAlaram()
    {
        if ((m_GameOption & 0x01) == 0)
            return 0;
        return 1;
    }

    public void RecvTutorialDataAck(JPPacket Packet)
    {
        JPPacketTutorialDataAck pPacket = (JPPacketTutorialDataAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        // The tracker event fires only when the first-tutorial bit goes from clear in the cached
        // value to set in the new one. The comparison therefore has to run before m_Tutorial is
        // overwritten.
        if ((m_Tutorial & (int)ETutorialType.ETutorialType_FirstTuTorial) == 0
            && (pPacket.m_Tutorial & (int)ETutorialType.ETutorialType_FirstTuTorial) != 0)
        {
            try
            {
                Kochava.Tracker.SendEvent("Tutorial Complete");
            }
            catch (System.Exception e)
            {
                MonoBehaviour.print("JCNetworkManager.RecvTutorialDataAck() Kochava.Tracker.SendEvent Error : " + e.Message);
            }
        }

        m_Tutorial = pPacket.m_Tutorial;
    }

    public void SendTutorialClearReq(ETutorialType TutorialType, JCCallbackFunc Func)
    {
        JPPacketTutorialClearReq pPacket = new JPPacketTutorialClearReq();
        pPacket.m_TutorialType = (int) TutorialType;

        Send(Func, pPacket, false);
    }

    public void RecvTutorialClearAck(JPPacket Packet)
    {
        JPPacketTutorialClearAck pPacket = (JPPacketTutorialClearAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    public void RecvDailyRewardDataAck(JPPacket Packet)
    {
        JPPacketDailyRewardDataAck pPacket = (JPPacketDailyRewardDataAck)Packet;
        if (pPacket.m_Error != 0)
            return;

        int Index = 0;

        // Copies each reward entry and turns its receive time from a relative offset into absolute
        // ticks by adding the current tick count.
        for (Index = 0; Index < (int)EDailyRewardType.EDailyRewardType_Max; ++Index)
        {
            m_DailyReward[Index] = pPacket.m_DailyReward[Index];
            m_DailyReward[Index].m_RecvTime += GetNowTicks();
        }
        // m_MonthlyCard is indexed by reward type. Only the two monthly card entries update a
        // stored expiry, each as now plus the remaining duration; energy and premium entries are
        // ignored here.
        for (Index = 0; Index < (int)EDailyRewardType.EDailyRewardType_Max; ++Index)
        {
            EDailyRewardType eType = (EDailyRewardType)Index;
            switch (eType)
            {
                case EDailyRewardType.EDailyRewardType_Energy:
                    break;
                case EDailyRewardType.EDailyRewardType_MonthlyCard:
                    m_MonthlyCardCashTime = GetNowTicks() + pPacket.m_MonthlyCard[Index];
                    break;
                case EDailyRewardType.EDailyRewardType_EnergyMonthlyCard:
                    m_MonthlyCardEnergyTime = GetNowTicks() + pPacket.m_MonthlyCard[Index];
                    break;
                case EDailyRewardType.EDailyRewardType_PremiumMonthlyCard:
                    break;

            }
        }


        // The daily content reset time is stored the same way, as absolute ticks.
        m_ContentResetTime = GetNowTicks() + pPacket.m_DailyResetTime;

        // Both reward windows are refreshed only if they are currently found by UIManager.
        RewardUI ui = UIManager.Instance().GetUI("RewardUI") as RewardUI;
        if (ui != null)
        {
            ui.RefreshUI();
        }
        RewardNoMonthUI ui_nomonth = UIManager.Instance().GetUI("RewardNoMonthUI") as RewardNoMonthUI;
        if (ui_nomonth != null)
        {
            ui_nomonth.Refresh();
        }
    }

    public void SendDailyRewardReceiveReq(EDailyRewardType DailyRewardType, bool bMaxCheck, JCCallbackFunc Func)
    {
        JPPacketDailyRewardReceiveReq pPacket = new JPPacketDailyRewardReceiveReq();
        pPacket.m_DailyRewardType = (int) DailyRewardType;
        pPacket.m_MaxCheck = (byte)(bMaxCheck ? 1 : 0);

        Send(Func, pPacket, false);
    }

    public void RecvDailyRewardReceiveAck(JPPacket Packet)
    {
        JPPacketDailyRewardReceiveAck pPacket = (JPPacketDailyRewardReceiveAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        // A zero m_Result sets m_bRewardResult to false and skips the UI updates, so callers can
        // read that flag after the callback.
        m_bRewardResult = (pPacket.m_Result == 0) ? false : true;
        if (m_bRewardResult == false)
            return;

        RewardUI ui = UIManager.Instance().GetUI("RewardUI") as RewardUI;
        if (ui != null)
        {
            // A zero item TID in the second entry means only one reward was granted. Otherwise
            // both rewards are shown.
            if (pPacket.m_Data[1].m_ItemTID == 0)
                ui.SetRecvReward(pPacket.m_Data[0].m_ItemTID, pPacket.m_Data[0].m_ItemCount);
            else
                ui.SetRecvRewardTwo(pPacket.m_Data[0].m_ItemTID, pPacket.m_Data[0].m_ItemCount, pPacket.m_Data[1].m_ItemTID, pPacket.m_Data[1].m_ItemCount);
        }

        RewardNoMonthUI ui_nomonth = UIManager.Instance().GetUI("RewardNoMonthUI") as RewardNoMonthUI;
        if (ui_nomonth != null)
        {
            if (pPacket.m_Data[1].m_ItemTID == 0)
                ui_nomonth.SetRecvReward(pPacket.m_Data[0].m_ItemTID, pPacket.m_Data[0].m_ItemCount);
            else
                ui_nomonth.SetRecvRewardTwo(pPacket.m_Data[0].m_ItemTID, pPacket.m_Data[0].m_ItemCount, pPacket.m_Data[1].m_ItemTID, pPacket.m_Data[1].m_ItemCount);
        }
    }

    public void RecvUserLevelDataAck(JPPacket Packet)
    {
        JPPacketUserLevelDataAck pPacket = (JPPacketUserLevelDataAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        // A cached level of 0 is taken as the first level data since login, so it only seeds the
        // level-up UI's starting level and sends no events.
        if (m_UserLevel == 0)
            UserLevelUpUI.m_nDefaultLevel = pPacket.m_UserLevel;
        else if (m_UserLevel != pPacket.m_UserLevel)
        {
            //레벨이 변경되면...Share 트래커 이벤트 날림
            {
                // A level change reports the new level once to AppsFlyer and once to Unity
                // Analytics. Both use the same event name.
                System.Collections.Generic.Dictionary<string, string> eventValues = new System.Collections.Generic.Dictionary<string, string>();
                eventValues.Add("af_level", pPacket.m_UserLevel.ToString());
                AppsFlyer.trackRichEvent("af_level_achieved", eventValues);

                Dictionary<string, object> EventParameters = new Dictionary<string, object>();
                EventParameters.Add("Level_UpTotal", 1);
                EventParameters.Add("Level_decimal", pPacket.m_UserLevel);
                EventParameters.Add("Level_String", pPacket.m_UserLevel.ToString());
                UnityEngine.Analytics.Analytics.CustomEvent("af_level_achieved", EventParameters);
            }
            // When the level goes down, the level-up UI's starting level is reset to the new lower
            // level.
            if(pPacket.m_UserLevel < m_UserLevel)
                UserLevelUpUI.m_nDefaultLevel = pPacket.m_UserLevel;
        }

        // While the tutorial is shown and has not gone past the Stage1 step, the server EXP is
        // ignored and the cached EXP stays as it was.
        if (TutorialManager.IsVisible())
        {
            if (TutorialManager.m_iStep <= ETutorialType.ETutorialType_Stage1)
            {
                
            }
            else
            {
                m_UserEXP = pPacket.m_UserEXP;
            }
        }
        else
            m_UserEXP = pPacket.m_UserEXP;

        // Recomputes the EXP bounds of the current level from the cached EXP, which may not have
        // just been updated, before the new level is stored.
        DataManager.Instance().GetUserLV(m_UserEXP, out m_iBeforeLVEXP, out m_iNextLVEXP);
            
        m_UserLevel = pPacket.m_UserLevel;
    }

    public void RecvVIPLevelDataAck(JPPacket Packet)
    {
    }

    public void RecvGamePointDataAck(JPPacket Packet)
    {
        JPPacketGamePointDataAck pPacket = (JPPacketGamePointDataAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        m_GamePointRechargeCount = pPacket.m_GamePointRechargeCount;
    }

    public void SendGamePointRechargeReq(JCCallbackFunc pFunc)
    {
        JPPacketGamePointRechargeReq pPacket = new JPPacketGamePointRechargeReq();

        Send(pFunc, pPacket, false);
    }

    public void RecvGamePointRechargeAck(JPPacket Packet)
    {
        JPPacketGamePointRechargeAck pPacket = (JPPacketGamePointRechargeAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        m_GamePointRechargeMultiple = pPacket.m_Multiple;
    }

    public void RecvGuildPointDataAck(JPPacket Packet)
    {
        JPPacketGuildPointDataAck pPacket = (JPPacketGuildPointDataAck) Packet;
        if (pPacket.m_Error != 0)
            return;
        if (m_pMyGuild != null)
        {
            m_pMyGuild.m_GuildExp = pPacket.m_GuildExp;
        }
    }

    public void RecvEnergyDataAck(JPPacket Packet)
    {
        JPPacketEnergyDataAck pPacket = (JPPacketEnergyDataAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        // The UI refresh runs only when energy actually changed and must come before m_Energy is
        // overwritten, since it compares with the old value. With the gem purchase popup open, the
        // popup refreshes with false and the background with true.
        if (m_Energy != pPacket.m_Energy)
        {
            AllBGUI ui = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
            PurchaseGemUI popup = UIManager.Instance().GetUI("PurchaseGemUI") as PurchaseGemUI;
            if (ui != null)
            {
                if (popup != null)
                {
                    popup.RefreshPoint(false);
                    ui.RefreshPoint(true);
                }
                else
                {
                    ui.RefreshPoint(false);
                }
            }
        }

        m_Energy = pPacket.m_Energy;
        // The recovery time arrives as a remaining duration and is stored as absolute ticks.
        m_EnergyRecoveryTime = GetNowTicks() + pPacket.m_EnergyRecoveryTime;
        m_EnergyRechargeCount = pPacket.m_EnergyRechargeCount;
    }

    public void SendEnergyRechargeReq(JCCallbackFunc pFunc)
    {
        JPPacketEnergyRechargeReq pPacket = new JPPacketEnergyRechargeReq();

        Send(pFunc, pPacket, false);
    }

    public void RecvEnergyRechargeAck(JPPacket Packet)
    {
        JPPacketEnergyRechargeAck pPacket = (JPPacketEnergyRechargeAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    public void RecvSkillPointDataAck(JPPacket Packet)
    {
        JPPacketSkillPointDataAck pPacket = (JPPacketSkillPointDataAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        m_SkillPoint = pPacket.m_SkillPoint;
        // Stored as absolute ticks, the same way as the energy recovery time.
        m_SkillPointRecoveryTime = GetNowTicks() + pPacket.m_SkillPointRecoveryTime;
        m_SkillPointRechargeCount = pPacket.m_SkillPointRechargeCount;
    }

    public void SendSkillPointRechargeReq(JCCallbackFunc pFunc)
    {
        JPPacketSkillPointRechargeReq pPacket = new JPPacketSkillPointRechargeReq();

        Send(pFunc, pPacket, false);
    }

    public void RecvSkillPointRechargeAck(JPPacket Packet)
    {
        JPPacketSkillPointRechargeAck pPacket = (JPPacketSkillPointRechargeAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    public void RecvCharacterDataAck(JPPacket Packet)
    {
        JPPacketCharacterDataAck pPacket = (JPPacketCharacterDataAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        // The character list is a delta: each entry updates, creates or removes a single character
        // keyed by TID.
        m_iLeaderIndex = 0;
        for (int Index = 0; Index < pPacket.m_DataCount; ++Index)
        {
            // 지워지는 캐릭터 처리
            if (pPacket.m_Data[Index].m_State <= 0)
            {
                m_ItemCharacterDic.Remove(pPacket.m_Data[Index].m_TID);
                continue;
            }

            // 캐릭터 생성
            JCItemCharacter pCharacter = null;
            // An unknown TID creates a new character object and adds it to the dictionary. A known
            // one is updated in place, so references held elsewhere see the new values.
            if (!m_ItemCharacterDic.TryGetValue(pPacket.m_Data[Index].m_TID, out pCharacter))
            {
                pCharacter = new JCItemCharacter();
                m_ItemCharacterDic.Add(pPacket.m_Data[Index].m_TID, pCharacter);
            }
            
            pCharacter.m_TID = pPacket.m_Data[Index].m_TID;
            pCharacter.m_Level = pPacket.m_Data[Index].m_Level;
            pCharacter.m_Grade = pPacket.m_Data[Index].m_Grade;
            pCharacter.m_Rare = pPacket.m_Data[Index].m_Rare;
            pCharacter.m_EXP = pPacket.m_Data[Index].m_EXP;

            int i;
            // All 60 play slot values are copied. m_ConquestHP is then taken from entry 35 and
            // m_ConquestSP from entry 48 of the same array.
            for (i = 0;i < 60; ++i)
                pCharacter.m_PlaySlot[i] = pPacket.m_Data[Index].m_PlaySlot[i];

            pCharacter.m_ConquestHP = pPacket.m_Data[Index].m_PlaySlot[35];
            pCharacter.m_ConquestSP = pPacket.m_Data[Index].m_PlaySlot[48];

            for (i = 0;i < 8; ++i)
                pCharacter.m_SkillLevel[i] = pPacket.m_Data[Index].m_SkillLevel[i];

            for (i = 0;i < 6; ++i)
                pCharacter.m_Requirement[i] = pPacket.m_Data[Index].m_Requirement[i];
            
            // Equipment slots are copied with Set into the existing slot objects rather than
            // replacing them.
            for (i = 0;i < 4; ++i)
                pCharacter.m_Equipment[i].Set(pPacket.m_Data[Index].m_Equipment[i]);

            // Derives the character's EXP bounds from its EXP after the new values are applied.
            DataManager.Instance().GetChLV(pCharacter.m_EXP, out pCharacter.iBeforeExp, out pCharacter.iNextExp);
        }

        // Set after every entry has been applied, so it can serve as a flag that character data
        // has arrived.
        m_bCharacterDataAck = true;
    }

    public void SendCharacterLevelReq(JCCallbackFunc Func, int MaterialTID, int CharacterTID, int iItemCount)
    {
        JPPacketCharacterLevelReq pPacket = new JPPacketCharacterLevelReq();
        pPacket.m_CharacterTID = CharacterTID;
        // The material is sent as a single item TID with a count.
        pPacket.m_Item.m_ItemTID = MaterialTID;
        pPacket.m_Item.m_ItemCount = iItemCount;

        Send(Func, pPacket, false);
    }

    public void RecvCharacterLevelAck(JPPacket Packet)
    {
        JPPacketCharacterLevelAck pPacket = (JPPacketCharacterLevelAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    public void SendCharacterGradeReq(JCCallbackFunc Func, int CharacterTID)
    {
        JPPacketCharacterGradeReq pPacket = new JPPacketCharacterGradeReq();
        pPacket.m_CharacterTID = CharacterTID;

        Send(Func, pPacket, false);
    }

    public void RecvCharacterGradeAck(JPPacket Packet)
    {
        JPPacketCharacterGradeAck pPacket = (JPPacketCharacterGradeAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    public void SendCharacterRareReq(JCCallbackFunc Func, int CharacterTID, ITEM_BASE_DATA pEvolutionStone)
    {
        JPPacketCharacterRareReq pPacket = new JPPacketCharacterRareReq();
        pPacket.m_CharacterTID = CharacterTID;
        pPacket.m_EvolutionStone.Set(pEvolutionStone);

        Send(Func, pPacket, false);
    }

    public void RecvCharacterRareAck(JPPacket Packet)
    {
        JPPacketCharacterRareAck pPacket = (JPPacketCharacterRareAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    public void SendCharacterSkillLevelReq(JCCallbackFunc Func, int CharacterTID, int Index)
    {
        JPPacketCharacterSkillLevelReq pPacket = new JPPacketCharacterSkillLevelReq();
        pPacket.m_CharacterTID = CharacterTID;
        pPacket.m_Index = Index;

        Send(Func, pPacket, false);

    }

    public void RecvCharacterSkillLevelAck(JPPacket Packet)
    {
        JPPacketCharacterSkillLevelAck pPacket = (JPPacketCharacterSkillLevelAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    public void SendCharacterRequirementReq(JCCallbackFunc Func, int Index, int CharacterTID)
    {
        JPPacketCharacterRequirementReq pPacket = new JPPacketCharacterRequirementReq();
        pPacket.m_CharacterTID = CharacterTID;
        pPacket.m_Index = Index;

        Send (Func, pPacket, false);
    }

    public void RecvCharacterRequirementAck(JPPacket Packet)
    {
        JPPacketCharacterRequirementAck pPacket = (JPPacketCharacterRequirementAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    public void SendCharacterEquipmentReq(JCCallbackFunc Func, int Index, int CharacterTID, int EquipmentUID)
    {
        JPPacketCharacterEquipmentReq pPacket = new JPPacketCharacterEquipmentReq();
        pPacket.m_CharacterTID = CharacterTID;
        pPacket.m_Index = Index;
        pPacket.m_EquipmentUID = EquipmentUID;

        Send(Func, pPacket, false);
    }

    public void RecvCharacterEquipmentAck(JPPacket Packet)
    {
        JPPacketCharacterEquipmentAck pPacket = (JPPacketCharacterEquipmentAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    /// <summary>
    /// Left empty: no costume packet is built or sent, and the callback is never passed to Send.
    /// </summary>
    public void SendCharacterCostumeReq(JCCallbackFunc Func, int CharacterTID, int MaterialTID)
    {
    }

    public void RecvCharacterCostumeAck(JPPacket Packet)
    {
    }

    public void SendCharacterLeaderReq(int CharacterTID, JCCallbackFunc Func)
    {
        JPPacketCharacterLeaderReq pPacket = new JPPacketCharacterLeaderReq();
        pPacket.m_CharacterTID = CharacterTID;

        Send(Func, pPacket, false);
    }

    public void RecvCharacterLeaderAck(JPPacket Packet)
    {
        JPPacketCharacterLeaderAck pPacket = (JPPacketCharacterLeaderAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    public void RecvEquipmentDataAck(JPPacket Packet)
    {
        JPPacketEquipmentDataAck pPacket = (JPPacketEquipmentDataAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        // Equipment entries follow the same delta rules as characters, but are keyed by UID rather
        // than TID.
        for (int Index = 0; Index < pPacket.m_DataCount; ++Index)
        {
            if (pPacket.m_Data[Index].m_State <= 0)
            {
                m_ItemEquipmentDic.Remove(pPacket.m_Data[Index].m_UID);
                continue;
            }

            JCItemEquip pItemEquip = null;
            if (!m_ItemEquipmentDic.TryGetValue(pPacket.m_Data[Index].m_UID, out pItemEquip))
            {
                // A new equipment entry is added only if its TID exists in the equipment table.
                // Otherwise it is skipped and nothing is cached for that UID.
                ItemEquipData pItemEquipData = DataManager.Instance().GetItemEquipData(pPacket.m_Data[Index].m_TID);
                if (pItemEquipData == null)
                    continue;

                pItemEquip = new JCItemEquip();
                m_ItemEquipmentDic.Add(pPacket.m_Data[Index].m_UID, pItemEquip);
            }

            pItemEquip.m_UID = pPacket.m_Data[Index].m_UID;
            pItemEquip.m_TID = pPacket.m_Data[Index].m_TID;
            pItemEquip.m_Level = pPacket.m_Data[Index].m_Level;
            pItemEquip.m_EXP = pPacket.m_Data[Index].m_EXP;
            pItemEquip.m_Grade = pPacket.m_Data[Index].m_Grade;
            pItemEquip.m_Rare = pPacket.m_Data[Index].m_Rare;

            // Copies three default options and three expanded options into the existing option
            // objects.
            for (int i = 0; i < 3; ++i)
            {
                pItemEquip.m_DefaultOption[i].Set(pPacket.m_Data[Index].m_DefaultOption[i]);
                pItemEquip.m_ExpandOption[i].Set(pPacket.m_Data[Index].m_ExpandOption[i]);
            }
        }
    }

    public void SendEquipmentSellReq(JCCallbackFunc Func, int[] EquipmentUID)
    {
        JPPacketEquipmentSellReq pPacket = new JPPacketEquipmentSellReq();
        // At most the first 50 UIDs are copied into the packet. Any extra ones are silently
        // dropped.
        for (int Index = 0; Index < EquipmentUID.Length; ++Index)
        {
            if (Index >= 50)
                break;

            pPacket.m_UID[Index] = EquipmentUID[Index];
        }

        Send(Func, pPacket, false);
    }

    public void SendCharacterDataReq(JCCallbackFunc Func)
    {
        JPPacketCharacterDataReq pPacket = new JPPacketCharacterDataReq();

        Send(Func, pPacket, false);
    }

    public void RecvEquipmentSellAck(JPPacket Packet)
    {
        JPPacketEquipmentSellAck pPacket = (JPPacketEquipmentSellAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    public void SendEquipmentLevelReq(JCCallbackFunc Func, int CharacterTID, int Target, int[] MaterialTID, int[] MaterialNumber)
    {
        JPPacketEquipmentLevelReq pPacket = new JPPacketEquipmentLevelReq();
        pPacket.m_CharacterTID = CharacterTID;
        pPacket.m_Target = Target;

        // Copies up to 50 material pairs. MaterialNumber must be at least as long as MaterialTID,
        // or indexing it throws.
        for (int Index = 0; Index < MaterialTID.Length; ++Index)
        {
            if (Index >= 50)
                break;

            pPacket.m_Data[Index].m_ItemTID = MaterialTID[Index];
            pPacket.m_Data[Index].m_ItemCount = MaterialNumber[Index];
        }

        Send(Func, pPacket, false);
    }

    public void RecvEquipmentLevelAck(JPPacket Packet)
    {
        JPPacketEquipmentLevelAck pPacket = (JPPacketEquipmentLevelAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    public void SendEquipmentDismantleReq(JCCallbackFunc Func, int[] EquipmentUID)
    {
        JPPacketEquipmentDismantleReq pPacket = new JPPacketEquipmentDismantleReq();
        // The same 50-entry limit as selling applies to dismantling.
        for (int Index = 0; Index < EquipmentUID.Length; ++Index)
        {
            if (Index >= 50)
                break;

            pPacket.m_UID[Index] = EquipmentUID[Index];
        }

        Send(Func, pPacket, false);
    }

    public void RecvEquipmentDismantleAck(JPPacket Packet)
    {
        JPPacketEquipmentDismantleAck pPacket = (JPPacketEquipmentDismantleAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        // The dismantle results are passed to whichever of the two dismantle windows is currently
        // found. If both are found, both get the data.
        EnchantPopupUI ui = UIManager.Instance().GetUI("EnchantPopupUI") as EnchantPopupUI;
        if (ui != null)
        {
            ui.SetBreakItem(pPacket.m_Data, pPacket.m_DataCount);
        }
        InvenBreakAllUI ui2 = UIManager.Instance().GetUI("InvenBreakAllUI") as InvenBreakAllUI;
        if (ui2 != null)
        {
            ui2.SetData(pPacket.m_Data, pPacket.m_DataCount);
        }
    }

    public void SendEquipmentMagicalReq(JCCallbackFunc Func, int CharacterTID, int Target, int MagicalType)
    {
        JPPacketEquipmentMagicalReq pPacket = new JPPacketEquipmentMagicalReq();
        pPacket.m_CharacterTID = CharacterTID;
        pPacket.m_Target = Target;
        pPacket.m_MagicalType = MagicalType;

        Send(Func, pPacket, false);
    }

    public void RecvEquipmentMagicalAck(JPPacket Packet)
    {
        JPPacketEquipmentMagicalAck pPacket = (JPPacketEquipmentMagicalAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    public void SendEquipmentCancelReq(JCCallbackFunc Func, int CharacterTID, int Target, int OptionIndex)
    {
        JPPacketEquipmentCancelReq pPacket = new JPPacketEquipmentCancelReq();
        pPacket.m_CharacterTID = CharacterTID;
        pPacket.m_Target = Target;
        pPacket.m_OptionIndex = OptionIndex;

        Send(Func, pPacket, false);
    }

    public void RecvEquipmentCancelAck(JPPacket Packet)
    {
        JPPacketEquipmentCancelAck pPacket = (JPPacketEquipmentCancelAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    public void RecvUnequipItemAck(JPPacket Packet)
    {
        JPPacketUnequipItemAck pPacket = (JPPacketUnequipItemAck) Packet;
        if (pPacket.m_Error != 0)
            return;
    }

    public void SendUnequipItemReq(JCCallbackFunc Func, int iCharTID, int iSlot)
    {
        JPPacketUnequipItemReq pPacket = new JPPacketUnequipItemReq();
        pPacket.m_CharacterTID = iCharTID;
        pPacket.m_Index = iSlot;

        Send(Func, pPacket, false);
    }

    public void SendEquipmentOptionChangeReq(JCCallbackFunc Func, int CharacterTID, int Target)
    {
        JPPackeEquipmentOptionChangeReq pPacket = new JPPackeEquipmentOptionChangeReq();
        pPacket.m_CharacterTID = CharacterTID;
        pPacket.m_Target = Target;

        Send(Func, pPacket, false);
    }

    public void RecvEquipmentOptionChangeAck(JPPacket Packet)
    {
        JPPackeEquipmentOptionChangeAck pPacket = (JPPackeEquipmentOptionChangeAck) Packet;
        if (pPacket.m_Error != 0)
            return;

        // The new option data goes to the option change window only if that window is found.
        // Nothing is cached here.
        OptionChagneUI ui = UIManager.Instance().GetUI("OptionChangeUI") as OptionChagneUI;
        if (ui != null)
        {
            ui.SetNewOptionData(pPacket.m_Data);
        }
    }
}
