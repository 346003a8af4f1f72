/*
 * Drives the game-server session for the network manager and answers queries about the player's
 * resources, inventory, stage progress and play slots. On connect it sends a login request whose
 * reply goes to OnLogin. OnWait and OnClose keep an input-lock counter in step with the UI, and
 * OnResult turns server error codes into popups, reconnect UI or a forced end of automatic
 * retries. OnClose, OnResult and the ContinueUI coroutine share the retry count and
 * m_ErrorMessage, so the order in which they run decides whether the reconnect UI appears. The
 * remaining methods read the item dictionaries and the m_StageData score grid, whose stage IDs
 * split into a row of hundreds and a column of the last two digits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class JCNetworkManager : JCNetworkSocket
{
	/// <summary>
	/// Sets m_bTerminate before calling Close so that OnClose, when it runs, returns before it can
	/// show the reconnect UI or start another reconnect.
	/// </summary>
	public void Terminate()
	{
		DataManager.LogWarning(Time.realtimeSinceStartup + "]Network - Terminate");
		m_bTerminate = true;
		Close();
	}

	/// <summary>
	/// Runs one Tick of the socket for each call, so the caller must call this every frame for the
	/// socket to make progress.
	/// </summary>
	public void Update()
	{
        Tick();
	}
	//override
	public override void OnConnect()
	{
		// Fills the login request from the stored account info; m_Country is always sent as null.
		JPPacketPlayerLoginReq kPacket = new JPPacketPlayerLoginReq();
		kPacket.m_ServiceType = (byte)SNS.GetLoginType();
		kPacket.m_AccountID = DataManager.Instance().GetAccountInfo().strUserID;
		kPacket.m_AuthCode = DataManager.Instance().GetAccountInfo().strAuthToken;
		kPacket.m_Country = null;
		// Device type and device ID are set only on iPhone and Android players; on any other
		// platform both fields keep their default values.
		if ( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android )
		{
			kPacket.m_DeviceType = 5;
			kPacket.m_DeviceID = SystemInfo.deviceUniqueIdentifier;
		}
		DataManager.Log( "SendPlayerLoginReq() " + kPacket.m_AccountID + ", " + kPacket.m_DeviceType + ", " + kPacket.m_ServiceType + ", " + kPacket.m_DeviceID );
		// The reply is routed to OnLogin. The base OnConnect runs only after the request has been
		// queued.
		this.Send( new JCCallbackFunc( this.OnLogin ), (JPPacket) kPacket, true );

		base.OnConnect();
	}
	/// <summary>
	/// Handles the login reply: the login UI is told the code first, then success runs
	/// ReconnectFuncCall and a failure either closes the socket or, for codes 20 to 27, leaves the
	/// connection open.
	/// </summary>
	public void OnLogin( Int16 Error )
	{
		// The flag is set whatever the error code is, so it records that a reply arrived rather
		// than that the login succeeded.
		m_bIsLoginSuccess = true;
		OnLoingToUI( Error );

		if( Error != 0 )
		{
			if( Error == 20 ||
				Error == 22 ||
				Error == 23 ||
				Error == 24 ||
				Error == 25 ||
				Error == 26 ||
				Error == 27 ||
                Error == 21 )
			{//post error로 게임종료를 시켜야한다.
				return;
			}
			// Any other nonzero code closes the socket, which leads into the OnClose retry
			// handling.
			Close();
		}
		else
		{
			this.ReconnectFuncCall();
		}
	}
	/// <summary>
	/// Runs on every socket close: it starts the ContinueUI wind-down, drops all input locks and
	/// re-enables the UI before deciding whether to retry.
	/// </summary>
	public override void OnClose()
	{
        SetContinueUIStopPrc();
        // Resets the lock counter to zero because any OnWait(false) calls still pending will never
        // arrive for the closed socket.
        m_InputLockCount = 0;
        UIManager.Instance().SetUIInteractiveEnable(true, true);
        base.OnClose();

        // After Terminate, the UI cleanup above still runs but no retry or popup follows.
        if ( m_bTerminate == true )
        {
            return;
        }

		// Once m_iTryingConnectCount reaches the automatic limit, the player is asked through
		// ServerReconnectUI; below the limit a new login is started at once. OnResult forces this
		// branch for codes 20, 23, 24 and 25 by raising the count to the limit.
		if (m_iTryingConnectCount >= JCNetworkSocket.m_iAutoTryingCount)
		{
			m_ErrorMessage = "GameServerRetry";
			UIManager.Instance().AddUI("ServerReconnectUI", CallBakReconnectUI);
		}
		else
		{
			Reconnect(true);
		}
	}
    /// <summary>
    /// Callback for the ServerReconnectUI created here; the selection value nSel is ignored and the
    /// UI is only told SetCurNetworkManager(false).
    /// </summary>
    public void CallBakReconnectUI(UIBase pUi, int nSel)
    {
        ServerReconnectUI pUIServerReconnectUI = pUi as ServerReconnectUI;
        if (pUIServerReconnectUI == null)
            return;

        pUIServerReconnectUI.SetCurNetworkManager(false);
    }
	/// <summary>
	/// Holds "GameServerRetry" after the retry limit is reached, or an EErrorType name set by
	/// OnResult, until ClearErrorMsg empties it.
	/// </summary>
	public string GetErrorMessage()
	{
		return m_ErrorMessage;
	}
	public void ClearErrorMsg()
	{
		m_ErrorMessage = string.Empty;
	}
	/// <summary>
	/// Keeps a counter of pending waits: UI input is disabled while the count is positive and
	/// re-enabled when it returns to zero or below.
	/// </summary>
	public override void OnWait( bool Flag )
	{
		if( Flag == true )
		{
            // A wait is counted only while the socket is in the Connect or Update state, but every
            // OnWait(false) decrements, so the <= 0 test below still re-enables input when the
            // count has gone below zero.
            if (GetSocketState() == ESocketState.Connect || GetSocketState() == ESocketState.Update)
            {
                m_InputLockCount++;
                // When ServerReconnectUI is already open, the count still rises but input is not
                // disabled here.
                if (UIManager.Instance().GetUI("ServerReconnectUI") == null)
                {
                    UIManager.Instance().SetUIInteractiveEnable(false, true);
                }
			}
		}
		else
		{
			m_InputLockCount--;
			if( m_InputLockCount <= 0 )
			{
				UIManager.Instance().SetUIInteractiveEnable( true, true );
			}
		}

        base.OnWait( Flag );
    }
    /// <summary>
    /// Popup callback for error 860: on OK, and only when GuildUI is open, it returns to the guild
    /// UI; on cancel it does nothing.
    /// </summary>
    public void PopupCallBack_EErrorType_CloseThisGuildWar( bool bOK )
	{
		//길드전시즌체크. 
		if( bOK )
		{
			GuildUI guildUI = UIManager.Instance().GetUI("GuildUI") as GuildUI;
            if( guildUI != null )
			{
                GuildWarUIManager.Instance().BackGuildUI();
            }
            return;
		}


	}

	/// <summary>
	/// Runs the coroutine on the DataManager instance so that it keeps going after this call
	/// returns.
	/// </summary>
	private void SetContinueUIStopPrc()
	{
        DataManager.Instance().StartCoroutine(ContinueUIStopPrc());
    }
    /// <summary>
    /// Gives the ContinueUI time to see a reconnect before stopping it. It first waits about a
    /// third of a second of frames, then up to about a second more. It ends early as soon as the
    /// socket reaches the Update state, and the second phase also ends once retries are used up.
    /// </summary>
    private IEnumerator ContinueUIStopPrc()
	{
        // m_bContinueUIStopPrc keeps more than one copy of the coroutine from running; every exit
        // path below clears it again.
        if( m_bContinueUIStopPrc == true )
        {
            yield break;
        }
        m_bContinueUIStopPrc = true;

        ContinueUI pContinueUI = UIManager.Instance().GetUI("ContinueUI") as ContinueUI;
		if (pContinueUI == null)
        {
            m_bContinueUIStopPrc = false;
            yield break;
		}
		((ContinueUI)pContinueUI).ContinueDelay( true );

        Int32 iFrameCount = 0;
        Int32 iMaxF = 0;
        // Frame budget example: a targetFrameRate of 60 gives 20 frames for the first phase and 60
        // for the second. An unset rate (below 1) uses 45, giving 15 and 45. A rate of 9 gives 3,
        // which is raised to the minimum of 5 and then becomes 15.
        if ( Application.targetFrameRate < 1)
        {
            iMaxF = 45;
        }
        else
        { 
            iMaxF = Application.targetFrameRate;
        }
        iMaxF = iMaxF / 3;
        if (iMaxF < 5)
        {
            iMaxF = 5;
        }
        while (true)
        {
            iFrameCount++;
            // The state is checked before the frame limit, so the first phase looks at the socket
            // iMaxF + 1 times before giving up.
            if (GetSocketState() == ESocketState.Update)
            {
                pContinueUI = UIManager.Instance().GetUI("ContinueUI") as ContinueUI;
                if (pContinueUI != null)
                    ((ContinueUI)pContinueUI).ContinueDelay(false);
                m_bContinueUIStopPrc = false;
                yield break;
            }

            if (iFrameCount > iMaxF)
            {
                break;
            }
            yield return null;
        }

        iMaxF = iMaxF * 3;
        iFrameCount = 0;
        while (true)
        {
            iFrameCount++;
            if (GetSocketState() == ESocketState.Update)
            {
                pContinueUI = UIManager.Instance().GetUI("ContinueUI") as ContinueUI;
                if (pContinueUI != null)
                    ((ContinueUI)pContinueUI).ContinueDelay(false);
                m_bContinueUIStopPrc = false;
                yield break;
            }

            if (iFrameCount > iMaxF)
            {
                break;
            }

            // Stops waiting once the retry count has hit the limit, because OnClose will then show
            // ServerReconnectUI instead of retrying.
            if (m_iTryingConnectCount >= JCNetworkSocket.m_iAutoTryingCount)
            {
                break;
            }

            yield return null;
        }

        // Only a socket that never reached Update makes the ContinueUI stop; otherwise the delay
        // was already lifted inside the loops.
        if( GetSocketState() != ESocketState.Update )
        {
            pContinueUI = UIManager.Instance().GetUI("ContinueUI") as ContinueUI;
            if( pContinueUI != null )
            {
                ((ContinueUI)pContinueUI).Stop( false, EContinueAttribute.NONE, null );
            }
        }

        m_bContinueUIStopPrc = false;
    }
    /// <summary>
    /// Maps a server result code to UI handling before passing it on to the base class. Codes 860
    /// and 21 return early and skip base.OnResult; every other code reaches it.
    /// </summary>
    public override void OnResult( Int16 Error )
	{
		// Any nonzero code stops a running ContinueUI, including the codes that are otherwise
		// ignored below.
		if( Error != 0 )
		{
			ContinueUI pContinueUI = UIManager.Instance().GetUI("ContinueUI") as ContinueUI;
			if (pContinueUI != null)
            {
                ((ContinueUI)pContinueUI).Stop(false, EContinueAttribute.NONE, null);
            }
        }
        switch( Error )
        {
		case 860:
		{
			// Popup text is looked up with the EErrorType name as the key; when no text exists,
			// the name itself is shown.
			string strError = ((EErrorType) Error).ToString();
			string strText = DataManager.Instance().GetGameText( strError );
			if( string.IsNullOrEmpty( strText ) )
				strText = strError;

			UIManager.Instance().OpenPopup( PopupCallBack_EErrorType_CloseThisGuildWar, null, strText, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0 );
			return;
		}
		case 21:
			UIManager.Instance().OpenPopup(AppUpdateFunc, AppUpdatePopupUISetting, DataManager.Instance().GetGameText("AppUpdate_Req"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel);
			return;
		case 0:
			break;
		case 22:
			UIManager.Instance().OpenPopupServerShutdown();
			break;
		case 20:
		case 23:
		case 24:
		case 25:
			// An existing m_ErrorMessage is kept, so the first error message stays until
			// ClearErrorMsg runs.
			if (string.IsNullOrEmpty(m_ErrorMessage) == true)
			{
                m_ErrorMessage = ((EErrorType)Error).ToString();
			}
			// Raising the retry count to the limit stops automatic reconnects, so the next OnClose
			// shows the reconnect UI instead.
			m_iTryingConnectCount = JCNetworkSocket.m_iAutoTryingCount;
			UIManager.Instance().AddUI("ServerReconnectUI", CallBakReconnectUI);
			break;
		case 2507:	// 친구가 아니다
			{
				string strErrorAttackWait = ((EErrorType)Error).ToString();
				MailUI mailUI = UIManager.Instance().GetUI("MailUI") as MailUI;
				// The popup and input unlock happen only while MailUI is open in its friend panel;
				// otherwise this code is ignored.
				if (mailUI != null
							&& mailUI.GetPanelMode() == MailUI.EMAILMODE.E_FRIEND)
				{
					m_InputLockCount = 0;
					UIManager.Instance().SetUIInteractiveEnable(true, true);

					string strText = DataManager.Instance().GetGameText(strErrorAttackWait);
					if (string.IsNullOrEmpty(strText) == true)
						strText = strErrorAttackWait;
					UIManager.Instance().OpenPopup(null, null, strText, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0);
				}
			}
			break;
		case 816:	// 시간동안에는 기다려라
			break;
		case (short)EErrorType.EErrorType_MineCoinShortage:	// no pickaxes: the shortage popup leads to the refill
			m_InputLockCount = 0;
			UIManager.Instance().SetUIInteractiveEnable(true, true);
			UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, (int)ECurrencyType.eJOINT_POSSESSION);
			break;
        default:
            {
                // Code 100 on the login scene also sends code 10 to the login UI, in the same way
                // as a refused reconnect does.
                if (Error == 100)
                {
                    if (SceneManager.Instance().IsNowScene(SceneType.EScene_Login) == true)
                    {
                        OnLoingToUI(10);
                    }
                }
                m_InputLockCount = 0;
				UIManager.Instance().SetUIInteractiveEnable(true, true);

				string strError = ((EErrorType) Error).ToString();
				string strText = DataManager.Instance().GetGameText( strError );
				if( string.IsNullOrEmpty( strText ) )
					strText = strError;

				UIManager.Instance().OpenPopup( null, null, strText, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0 );
            }
				break;
            }

		base.OnResult(Error);
	}

	/// <summary>
	/// Passes a login result to whichever login UI is open, trying LoginUI first and then
	/// LoginSmallSizeUI. It returns false when neither is open.
	/// </summary>
	public bool OnLoingToUI( Int16 sError )
	{
		LoginUI UI = UIManager.Instance().GetUI("LoginUI") as LoginUI;
		if( UI == null )
			UI = UIManager.Instance().GetUI("LoginSmallSizeUI") as LoginUI;

		if( UI == null )
			return false;

		UI.OnLogin( sError );
		return true;
	}
	/// <summary>
	/// Reconnect prompt result: OK sends a new login request; a refusal on the login scene reports
	/// code 10 to the login UI, and anywhere else quits the application.
	/// </summary>
	public void Reconnect( bool bOK )
	{
		if(bOK)
		{
			SendPlayerLoginReq();
		}
		else if (SceneManager.Instance().IsNowScene(SceneType.EScene_Login) == true)
		{
			OnLoingToUI(10);
		}
		else
		{
			//게임을 종료한다.
			Application.Quit();
		}
	}
	/// <summary>
	/// Quits whatever the value of bOK.
	/// </summary>
	public void AppQuit( bool bOK )
	{
		//게임을 종료한다.
		Application.Quit();
	}
	public void ChangeCIScene( bool bOK )
	{
		UIManager.Instance().ChangeCIScene();
	}
	public void SetAccountToken( string token )
	{
		m_AccountToken = token;
	}
	/// <summary>
	/// A port string that cannot be parsed leaves m_ServerPort at 0, because TryParse writes 0 on
	/// failure.
	/// </summary>
	public void SelectServer( ConnectServerInfo info )
	{
		m_ServerIP = info.strIP;
		Int32.TryParse(info.strPort, out m_ServerPort);

		// Copies the server code, status and name into the object returned by GetMyInfo; the IP
		// and port are kept only on this manager.
		ConnectServerInfo myInfo = DataManager.Instance().GetMyInfo();
		myInfo.strServerCode = info.strServerCode;
		myInfo.strServerStat = info.strServerStat;
		myInfo.strName = info.strName;
	}
	public string GetLoginServerIP()
	{
		return m_ServerIP;
	}
	public int GetLoginServerPort()
	{
		return m_ServerPort;
	}
	public string GetAccountID()
	{
		return m_AccountID;
	}
	public string GetPlatformUserID()
	{
		return m_PlatformUserID;
	}
	public string GetNickName()
	{
		return m_NickName;
	}
	/// <summary>
	/// True only for a nickname that is neither null nor empty.
	/// </summary>
	public bool CheckNickName()
	{
		if( m_NickName == null )
			return false;

		if( m_NickName.Length <= 0 )
			return false;
		
		return true;
	}

	public int GetGamePointRechargeCount()
	{
		return m_GamePointRechargeCount;
	}
	public int GetGamePointRechargeCountMax()
	{
		return 0;
	}

	public int GetEnergy()
	{
		return m_Energy;
	}
	/// <summary>
	/// Returns the first entry of the Benefit table for the current level, or 0 when the level has
	/// no UserExpData.
	/// </summary>
	public int GetEnergyMax()
	{
		UserExpData data = DataManager.Instance().GetUserExpData( m_UserLevel );
		if( data == null )
			return 0;

		return data.Benefit[0];
	}
	public long GetEnergyTime()
	{
		return m_EnergyRecoveryTime;
	}
	public int GetEnergyRechargeCount()
	{
		return m_EnergyRechargeCount;
	}
	public int GetEnergyRechargeCountMax()
	{
		return 0;
	}

	public int GetSkillPoint()
	{
		return m_SkillPoint;
	}
	/// <summary>
	/// Uses entry 17 of the same per-level Benefit table used by GetEnergyMax, or 0 when the level
	/// has no data.
	/// </summary>
	public int GetSkillPointMax()
	{
		UserExpData data = DataManager.Instance().GetUserExpData( m_UserLevel );
		if( data == null )
			return 0;

		return data.Benefit[17];
	}
	public long GetSkillPointTime()
	{
		return m_SkillPointRecoveryTime;
	}
	public int GetSkillPointRechargeCount()
	{
		return m_SkillPointRechargeCount;
	}
	public int GetSkillPointRechargeCountMax()
	{
		return 0;
	}

	public int GetEXP()
	{
		return m_UserEXP;
	}

    // 다음 레벨 필요 경험치
    public int GetNextLevelExp()
    {
        // Width of the current level band; for example, if the previous level starts at 100 EXP
        // and the next at 250, this returns 150.
        return m_iNextLVEXP - m_iBeforeLVEXP;
    }
    // 현재 레벨 경험치
   public int GetNowLevelExp()
    {
        // The expression simplifies to m_UserEXP - m_iBeforeLVEXP; with before 100, next 250 and
        // user 180 it gives 150 - 70 = 80.
        Int32 iNextLevelEX = m_iNextLVEXP - m_iBeforeLVEXP;
        Int32 iRetEXP = iNextLevelEX - (m_iNextLVEXP - m_UserEXP);
        return iRetEXP;
    }
    // 경험치 오바될경우 그것를 % 화한다
    public float GetEXPPercent()
    {
        // Returns 0 for unset bounds and 1 for a zero-width band; otherwise the value is (user -
        // before) / (next - before), for example 80 / 150 ≈ 0.53, and it goes above 1 once user
        // EXP passes the next level's value.
        if (m_iNextLVEXP <= 0 || m_iBeforeLVEXP < 0)
        {
            return 0.0f;
        }
        float fTemp = m_iNextLVEXP - m_iBeforeLVEXP;
        if (fTemp == 0 )
        {
            return 1.0f;
        }
        float fTotEXP = fTemp - (m_iNextLVEXP - m_UserEXP);
        float fRE = fTotEXP / fTemp;
        return fRE;
    }

    public int GetLV()
	{
		return m_UserLevel;
	}

	//----------------------------------------

	public int GetItemMaterialCount()
	{
		return m_ItemMaterialDic.Count;
	}

	public int GetCharacterCount()
	{
		return m_ItemCharacterDic.Count;
	}

	public int GetEquipItemCount()
	{
		return m_ItemEquipmentDic.Count;
	}

	public Dictionary<int, JCItemCharacter> GetItemCharacterDic()
	{
		return m_ItemCharacterDic;
	}
	public Dictionary<int, JCItemMaterial> GetItemMaterialDic()
	{
		return m_ItemMaterialDic;
	}

	public Dictionary<int, JCItemEquip> GetEquipItemMaterialDic()
	{
		return m_ItemEquipmentDic;
	}

	/// <summary>
	/// Returns the item at a position in the dictionary's enumeration order, which is not a key
	/// order, by walking the values, so each call costs time in proportion to Index.
	/// </summary>
	public JCItemCharacter GetCharacterItemByCount( int Index )
	{
		if( Index < 0 || Index >= m_ItemCharacterDic.Count )
			return null;

		int i = 0;
		foreach(JCItemCharacter value in m_ItemCharacterDic.Values )
		{
			if( i == Index )
				return value;

			++i;
		}

		return null;
	}

	/// <summary>
	/// Linear scan that returns the first character whose m_TID matches, or null when there is
	/// none.
	/// </summary>
	public JCItemCharacter GetCharacterItemTID( int TID )
	{
		foreach(JCItemCharacter value in m_ItemCharacterDic.Values )
		{
			if( value.m_TID == TID )
				return value;
		}

		return null;
	}

	public JCItemMaterial GetMaterialItemByCount( int Index )
	{
		if( Index < 0 || Index >= m_ItemMaterialDic.Count )
			return null;

		int i = 0;
		foreach(JCItemMaterial value in m_ItemMaterialDic.Values )
		{
			if( i == Index )
				return value;

			++i;

		}

		return null;
	}

	public JCItemEquip GetEquipItemByCount( int Index )
	{
		if( Index < 0 || Index >= m_ItemEquipmentDic.Count )
			return null;

		int i = 0;
		foreach(JCItemEquip value in m_ItemEquipmentDic.Values )
		{
			if( i == Index )
				return value;

			++i;
		}

		return null;
	}

	/// <summary>
	/// Count of the material stored under this key, with 0 when it is absent rather than null.
	/// </summary>
	public int      GetItemCount( int tid )
	{
		JCItemMaterial data = null;

		if (!m_ItemMaterialDic.TryGetValue(tid, out data))
			return 0;

		return data.m_Count;
	}

	public JCItemMaterial GetItemMaterialInfo( int iID )
	{
		JCItemMaterial data = null;

		if (!m_ItemMaterialDic.TryGetValue(iID, out data))
		{
			return null;
		}
		
		return data;
	}

	public JCItemEquip GetEquipItemInfo( int UID )
	{
		JCItemEquip Equipdata = null;
		
		m_ItemEquipmentDic.TryGetValue( UID, out Equipdata );
		
		return Equipdata;
	}

	public JCItemCharacter GetItemCData( int Key )
	{
		JCItemCharacter data = null;

		if (!m_ItemCharacterDic.TryGetValue(Key, out data))
			return null;

		return data;
	}
    //미장착 소멸권
	public int GetUnEquipmentTicketCount()
	{
		// Reads the count of material 3446 and returns 0 when the player has none.
		JCItemMaterial data = Instance.GetItemMaterialInfo( 3446 );
		if( data != null )
			return data.m_Count;

		return 0;
	}
    // 가챠 다시하기 횟수
    public int GetRetryGotchaTicketCount()
    {
        return 0;
    }
	public int GetSelStage()
	{
		return m_StageID;
	}
	public void SetSelStage(Int32 StageID )
	{
		// The ID is narrowed to Int16 before it is stored.
		m_StageID = (Int16) StageID;

		// Updates the lobby's selected season only while the lobby scene exists and the stage is
		// known; a stage that fits neither season leaves the selection unchanged.
		LobbyScene pLobbyScene = SceneManager.Instance().GetScene( SceneType.EScene_Lobby ) as LobbyScene;
		if( pLobbyScene != null )
		{
			StageInfo pStageInfo = DataManager.Instance().GetStageInfo(StageID);
            if (pStageInfo != null)
            {
                if (IsSeaonType(pStageInfo, SeasonMapType.SeasonOneMap))
                {
                    pLobbyScene.m_eSelSeasonType = SeasonMapType.SeasonOneMap;
                }
                else if (IsSeaonType(pStageInfo, SeasonMapType.SeasonTwoMap))
                {
                    pLobbyScene.m_eSelSeasonType = SeasonMapType.SeasonTwoMap;
                }
            }
		}
	}
    /// <summary>
    /// A stage can be entered when the player's level meets its requirement and the stage with the
    /// ID one lower has a positive score; for example, entering 105 checks the score of 104.
    /// </summary>
    public bool IsGoNextStage(Int32 iNextStageID)
    {
        StageInfo pNextStage = DataManager.Instance().GetStageInfo(iNextStageID);
        if (pNextStage == null)
            return false;

        if (pNextStage.m_UserLevel > m_UserLevel)
            return false;

        if (GetStageScore(iNextStageID - 1) > 0)
        {
            return true;
        }
  
        return false;
    }
	/// <summary>
	/// Returns the mode fields to normal stage play.
	/// </summary>
	public void ClearMineMode()
	{
		Instance.m_bMineMapMode = false;
		Instance.m_eStagePlayType = eSelStageType.NormalStage;
		Instance.m_bMineInstantMode = false;
	}
	/// <summary>
	/// A mine stage can be entered when the level requirement is met and m_iMineTID, the highest
	/// cleared mine stage, is at least the previous ID.
	/// </summary>
	public bool IsGoMineNextStage(Int32 iNextStageID)
	{
		MineStageInfo pNextStage = DataManager.Instance().GetMineStageInfo(iNextStageID);
		if (pNextStage == null)
			return false;

		if (pNextStage.m_UserLevel > Instance.m_UserLevel)
			return false;

		if (Instance.m_iMineTID >= (iNextStageID - 1))
		{
			return true;
		}

		return false;
	}
	/// <summary>
	/// Places the stages of one world (iDiffer 0 means every world) and season by m_Index - 1, then
	/// searches from the top for boss stages, meaning indexes divisible by 5.
	/// </summary>
	public StageInfo GetLastBossStageInfo( Int32 iDiffer, SeasonMapType eSeasonType )
	{
		StageInfo[] pList = new StageInfo[DataManager.Instance().GetStageDic().Count];
		foreach (StageInfo cell in DataManager.Instance().GetStageDic().Values)
		{
			if (cell.m_World != iDiffer && iDiffer != 0)
				continue;

            if (IsSeaonType(cell, eSeasonType) == false)
            {
                continue;
            }

			// m_Index values must be 1-based and within the dictionary's count for this slot to
			// exist.
			pList[cell.m_Index - 1] = cell;
		}

		for (int index = (pList.Length - 1); index >= 1; --index)
		{
			if (pList[index] == null)
				continue;

			// The check starts from the highest boss stage, and the first one that is newly
			// reachable wins. That means the stage before it is scored and this one is not, or it
			// is scored and has a play count above zero.
			if( pList[index].m_Index % 5 != 0 )
				continue;

			Int32 pre_score = Instance.GetStageScore( pList[index-1].m_Index );
			if( pre_score > 0 && Instance.GetStageScore( pList[index].m_Index ) == 0 )
			{
				return pList[index];
			}
			else
			{
				Int32 cur_score = Instance.GetStageScore( pList[index].m_Index );
				if( cur_score > 0 && Instance.GetBossStagePlayCount( pList[index].m_Index ) > 0 )
				{
					return pList[index];
				}
				else
				{
					continue;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Same boss search as GetLastBossStageInfo, applied to every mine stage without any world or
	/// season filter.
	/// </summary>
	public StageInfo GetLastBossMineStageInfo()
	{
		StageInfo[] pList = new StageInfo[DataManager.Instance().GetMineStageDic().Count];
		foreach (StageInfo cell in DataManager.Instance().GetMineStageDic().Values)
		{
			pList[cell.m_Index - 1] = cell;
		}

		for (int index = (pList.Length - 1); index >= 1; --index)
		{
			if (pList[index] == null)
				continue;

			if (pList[index].m_Index % 5 != 0)
				continue;

			Int32 pre_score = Instance.GetStageScore(pList[index - 1].m_Index);
			if (pre_score > 0 && Instance.GetStageScore(pList[index].m_Index) == 0)
			{
				return pList[index];
			}
			else
			{
				Int32 cur_score = Instance.GetStageScore(pList[index].m_Index);
				if (cur_score > 0 && Instance.GetBossStagePlayCount(pList[index].m_Index) > 0)
				{
					return pList[index];
				}
				else
				{
					continue;
				}
			}
		}

		return null;
	}
    // 스테이지에서 마지막  클리어된것을 찾아준다
    public StageInfo GetLastClearStageInfo(SeasonMapType eSeasonType)
    {
        StageInfo prev_stage = null;
        foreach (StageInfo cell in DataManager.Instance().GetStageDic().Values)
        {
            if (cell == null)
                continue;

			if (IsSeaonType(cell, eSeasonType) == false)
			{
				continue;
			}

            Int32 cur_score = Instance.GetStageScore(cell.m_Index);
            if (cur_score <= 0)
            {
                return cell;
            }

            prev_stage = cell;
        }

        return prev_stage;
    }

	//해당 난이도의 클리어된 스테이지중 마지막 것을 리턴한다
	//우선 순서는 클리어되지 않은것, 클리어된 마지막것
	public StageInfo GetDifferLastClearStageInfo( Int32 iDiffer, SeasonMapType eSeasonType  )
	{
		// The array is sized by the largest stage key, so gaps between indexes stay null and are
		// skipped in both passes below.
		StageInfo[] pList = new StageInfo[DataManager.Instance().GetStageDic().Keys.Max()];
		foreach (StageInfo cell in DataManager.Instance().GetStageDic().Values)
		{
			if (cell.m_World != iDiffer && iDiffer != 0)
				continue;

            if (IsSeaonType(cell, eSeasonType) == false)
            {
                continue;
            }

			// Each stage goes into slot m_Index - 1; indexes without a stage leave null holes.
			pList[cell.m_Index - 1] = cell;
		}

		// The first pass returns the lowest-indexed stage that has not been scored.
		for (int index = 0; index < pList.Length; ++index )
		{
			StageInfo pStage = pList[index];
			if (pStage == null)
				continue;

			Int32 cur_score = Instance.GetStageScore(pStage.m_Index);
			if (cur_score <= 0)
			{
				return pStage;
			}
		}

		// When every stage is scored, the highest-indexed stage present is returned instead.
		for (int index = (pList.Length - 1); index >= 0; --index)
		{
			StageInfo pStage = pList[index];
			if (pStage == null)
				continue;

			return pStage;
		}
		return null;
	}

    /// <summary>
    /// Season is decided only by index: SeasonOneMap covers indexes up to 360, and every other
    /// season type covers indexes above 360. A null stage matches nothing.
    /// </summary>
    public bool IsSeaonType(StageInfo pStage, SeasonMapType eType)
    {
        if (pStage == null)
        {
            return false;
        }

        if (eType == SeasonMapType.SeasonOneMap)
        {
            if (pStage.m_Index <= 360)
            {
                return true;
            }
        }
        else
        {
            if (pStage.m_Index > 360)
            {
                return true;
            }
        }

        return false;
    }
	/// <summary>
	/// Returns the mine stage after m_iMineTID; for example, an m_iMineTID of 7 returns the stage
	/// with index 8. With nothing cleared it falls back to slot 0, and past the end to the last
	/// slot.
	/// </summary>
	public StageInfo GetLastClearMineStageInfo()
	{
		StageInfo[] pList = new StageInfo[DataManager.Instance().GetMineStageDic().Count];
		foreach (StageInfo cell in DataManager.Instance().GetMineStageDic().Values)
		{
			pList[cell.m_Index - 1] = cell;
		}

		for (int index = 0; index < pList.Length; ++index)
		{
			if (pList[index] == null)
				continue;

			if (pList[index].m_Index == Instance.m_iMineTID + 1)
			{
				return pList[index];
			}
		}

		if( Instance.m_iMineTID == 0 )
		{
			return pList[0];
		}

		return pList[pList.Length-1];
	}

	public void SetRaidHP(long HP)
	{
		m_RaidHP = HP;
	}

	public void SetRaidHPMax(long HPMax)
	{
		m_RaidHPMax = HPMax;
	}

	public long GetRaidHP()
	{
		return m_RaidHP;
	}

	public long GetRaidHPMax()
	{
		return m_RaidHPMax;
	}

	/// <summary>
	/// Grows m_StageData so that startindex is valid and returns that row. For example, with a
	/// length of 3 and startindex 5, the new array has 6 rows: rows 0 to 2 hold the old objects and
	/// rows 3 to 5 are new.
	/// </summary>
	public JCStagePlayInfo CreateStagePlayInfo( int startindex )
	{
		int size = 0;
		if( m_StageData != null )
		{
			size = m_StageData.Length;
		}

		if( startindex >= size )
		{
			JCStagePlayInfo[] newarray = new JCStagePlayInfo[startindex+1];
			for( int i = 0 ; i < newarray.Length ; ++i )
			{
				newarray[ i ] = new JCStagePlayInfo();
			}

			for( int i = 0 ; i < size ; ++i )
			{
				newarray[ i ] = m_StageData[ i ];
			}

			m_StageData = newarray;

		}

		return m_StageData[ startindex ];
	}

	/// <summary>
	/// Stage ID 1205 maps to row 12, column 5. IDs of 0 or below, a missing array and rows past the
	/// end all give 0; the column is not range-checked.
	/// </summary>
	public byte GetStageScore( int StageTID )
	{
		if( StageTID <= 0 )
			return 0;

		int index0 = (StageTID/100);
		int index1 = (StageTID%100);

		if( m_StageData == null )
			return 0;

		if( index0 >= m_StageData.Length )
			return 0;

		return m_StageData[ index0 ].m_Score[ index1 ];
	}

	/// <summary>
	/// Uses the same row and column split as GetStageScore, and writes nothing when the row does
	/// not exist. The cast to byte keeps only the low eight bits of the score.
	/// </summary>
	public void SetStageScore( int StageTID, Int32 iScore )
	{
		if( StageTID <= 0 )
			return;

		int index0 = (StageTID/100);
		int index1 = (StageTID%100);

		if( m_StageData == null )
			return;

		if( index0 >= m_StageData.Length )
			return;


		m_StageData[ index0 ].m_Score[ index1 ] = (byte)iScore;	
	}

	/// <summary>
	/// Slots 0, 1 and 2 read RwdStat1, RwdStat2 and RwdStat3, and any other slot returns false.
	/// iWorld and iTheme must be valid indexes, because they are not range-checked.
	/// </summary>
	public bool IsStageRewardReceive( int iWorld, int iTheme, int iSlot )
	{
		if( iSlot == 0 )
		{
			if (m_pStageRewardReceive[iWorld].m_Theme[iTheme].m_RwdStat1 == 0)
				return false;
			return true;
		}
		else if( iSlot == 1 )
		{
			if (m_pStageRewardReceive[iWorld].m_Theme[iTheme].m_RwdStat2 == 0)
				return false;
			return true;
		}
		else if( iSlot == 2 )
		{
			if (m_pStageRewardReceive[iWorld].m_Theme[iTheme].m_RwdStat3 == 0)
				return false;
			return true;
		}


		return false;
	}

	public byte GetBossStagePlayCount( int StageTID )
	{
		if( StageTID <= 0 )
			return 0;

		int index0 = (StageTID/100);
		int index1 = (StageTID%100);

		if( m_StageData == null )
			return 0;

		if( index0 >= m_StageData.Length )
			return 0;

		return m_StageData[ index0 ].m_PlayCount[ index1 ];
	}

	/// <summary>
	/// A fixed maximum of 3 for any positive stage ID.
	/// </summary>
	public byte GetBossStagePlayCountMax( int StageTID )
	{
		if( StageTID <= 0 )
			return 0;

		return 3;
	}

	public byte GetBossStageResetCount( int StageTID )
	{
		if( StageTID <= 0 )
			return 0;

		int index0 = (StageTID/100);
		int index1 = (StageTID%100);

		if( m_StageData == null )
			return 0;

		if( index0 >= m_StageData.Length )
			return 0;

		return m_StageData[ index0 ].m_ResetCount[ index1 ];
	}

	public int GetBossStageResetCountMax( int StageTID )
	{
		if( StageTID <= 0 )
			return 0;

		return 0;
	}

	/// <summary>
	/// Hard mode skips world 1 and normal mode skips world 2. For a stage in the requested chapter,
	/// it returns the first mine stage of that theme whose m_iCheckClearStage is below iStage.
	/// </summary>
	public MineStageInfo GetPlayMineStage(bool bHardMode, Int32 iChapter, Int32 iStage)
	{
		Dictionary<Int32, StageInfo> pStageInfo = DataManager.Instance().GetStageDic();
		Dictionary<Int32, MineStageInfo> pMineStageInfo = DataManager.Instance().GetMineStageDic();
		foreach (StageInfo cell in pStageInfo.Values)
		{
			if (cell == null)
				continue;

			if (bHardMode == true && cell.m_World == 1 )
				continue;

			if (bHardMode == false && cell.m_World == 2)
				continue;

			if (iChapter == cell.m_Theme)
			{
				//마지막 플레이한 스테이지의 정보.
				foreach (MineStageInfo pCell in pMineStageInfo.Values)
				{
					if (pCell.m_Theme == cell.m_Theme &&
						iStage > pCell.m_iCheckClearStage)
					{
						return pCell;
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// The unlocked count is one past the highest group index from 0 to 4 that has data; for
	/// example, groups 0, 1 and 3 give 4. The method then returns the first of those slots in state
	/// 1, or -1 when there is none.
	/// </summary>
	public Int32 GetOpenDungeonSlot()
	{
		Int32 iUnlocked = 0;
		for(Int32 i = 0; i < 5; ++i)
		{
			if (DataManager.Instance().GetDungeonGroupInfo(i) != null)
				iUnlocked = i + 1;
		}

		for (Int32 i = 0; i < iUnlocked; ++i)
		{
			if (Instance.m_DungeonData.m_DungeonState[i] == 1)
			{
				return i;
			}
		}

		return -1;
	}

    /// <summary>
    /// 일일던전 - 던전과 겹침
    /// </summary>
    public Int32 GetOpenDailyDungeonSlot()
    {
        // Same rule as GetOpenDungeonSlot, using the daily dungeon group info and the daily
        // dungeon states.
        Int32 iUnlocked = 0;
        for (Int32 i = 0; i < 5; ++i)
        {
            if (DataManager.Instance().GetDailyDungeonGroupInfo(i) != null)
                iUnlocked = i + 1;
        }

        for (Int32 i = 0; i < iUnlocked; ++i)
        {
            if (Instance.m_DailyDungeonData.m_DailyDungeonState[i] == 1)
            {
                return i;
            }
        }

        return -1;
    }
    /// <summary>
    /// 영웅 업그레이드 체크
    /// </summary>
    public bool IsCheckHeroNew()
    {
        // Returns true as soon as any owned character meets one of the checks below. After that it
        // looks for a playable character the player does not own whose material count reaches the
        // first requirement for its tier.
        Int32 i = 0;

        Int32 iCount = Instance.GetCharacterCount();
        List<Int32> cKlist = new List<Int32>();
        for (i = 0; i < iCount; ++i)
        {
            JCItemCharacter pCharItem = Instance.GetCharacterItemByCount(i);
            cKlist.Add(pCharItem.m_TID);

            if (DataManager.Instance().IsBeforeHaveUnit(pCharItem.m_TID) == false)
            {
                return true;
            }
            
            if (DataManager.Instance().IsHaveUpgradeItem(pCharItem) == true)
            {
                return true;
            }
            if (DataManager.Instance().IsUpRareUnit(pCharItem) == true)
            {
                return true;
            }
            if (DataManager.Instance().IsGradeUpgrade(pCharItem) == true)
            {
                return true;
            }
            if (DataManager.Instance().IsMaxSkillLevel(pCharItem) == false)
            {
                return true;
            }

            if (CharacterInfoUI.IsLevelUpNew(pCharItem) == true)
            {
                return true;
            }
        }

        Dictionary<Int32, CharacterData> pCharData = DataManager.Instance().GetCharacterDic();

        if (pCharData == null)
        {
            return false;
        }
        else
        {
            foreach (CharacterData kInfo in pCharData.Values)
            {
                if (kInfo == null || kInfo.iPlayable == 0)
                    continue;

                // 있는 놈은 제외
                Boolean bPass = true;
                for (i = 0; i < iCount; ++i)
                {
                    if (kInfo.iID == cKlist[i])
                    {
                        bPass = false;
                        break;
                    }
                }

                if (bPass == false)
                    continue;

                // 영웅이 없으면
                // 영웅의 소울 체크
                JCItemMaterial pMat = Instance.GetItemMaterialInfo(kInfo.iID);
                if (pMat == null)
                    continue;

                UpRareCharacterRequirement pReq = DataManager.Instance().GetCharacterUpRareRequirement(kInfo.iTear);

                if (pReq == null)
                    continue;

                if (pMat.m_Count >= pReq.m_ReqCount[0])
                {
                    return true;
                }
            }
        }

        return false;
    }
    /// <summary>
    /// 빈슬롯 체크-지역임무의 로직이 포함
    /// </summary>
    public bool IsEmptyPlaySlot(EPlaySlotType eType)
    {
		// 영웅의 수
		Int32 iActiveCharacterCount = 0;

        // 정복은 encamp 에 연관됨
		if (eType == EPlaySlotType.EPlaySlotType_Conquest || eType == EPlaySlotType.EPlaySlotType_ConquestRaid)
		{
			Int32 iCharacterCount = Instance.GetCharacterCount();


			for (Int32 iLoop = 0; iLoop < iCharacterCount; ++iLoop)
			{
				JCItemCharacter pCharacter = GetCharacterItemByCount(iLoop);
				if (pCharacter == null)
					continue;

				// Conquest slots count only characters with at least 1 conquest HP.
				if (pCharacter.m_ConquestHP < 1)
					continue;

				iActiveCharacterCount++;
			}
		}
		else if (DataManager.Instance().IsExploreType(eType) == true)
		{
			Int32 iCharacterCount = Instance.GetCharacterCount();

			for (Int32 iLoop = 0; iLoop < iCharacterCount; ++iLoop)
			{
				JCItemCharacter pCharacter = GetCharacterItemByCount(iLoop);
				if (pCharacter == null)
					continue;

				// When the ship list is null, no character is counted for explore types.
				if (Instance.m_pExploreMyData.m_ExploreShipDesc == null)
					continue;

				Boolean Explorerunit = false;

				for (Int32 i = 0 ; i < Instance.m_pExploreMyData.m_ExploreShipDesc.Length ; ++i )
				{
					if( Instance.m_pExploreMyData.m_ExploreShipDesc[i] == null )
						continue;

					// 같은 슬롯 타입은 중복시켜준다
					if( (Int32) eType == Instance.m_pExploreMyData.m_ExploreShipDesc[i].m_PlaySlotType )
						continue;

					// 지역임무 예약중 5번 이상 시간이 넘어가면 R_EXPLORE_MY_INFO_RES 패킷으로 4를 셋팅하여 준다고 되어 있음.
					if (Instance.m_pExploreMyData.m_ExploreShipDesc[i].m_ShipState == 2 ||
						Instance.m_pExploreMyData.m_ExploreShipDesc[i].m_ShipState == 3 ||
						Instance.m_pExploreMyData.m_ExploreShipDesc[i].m_ShipState == 4 ||
						Instance.m_pExploreMyData.m_ExploreShipDesc[i].m_ShipState == 5 )
					{
						if ( pCharacter.IsSlotUnit((EPlaySlotType)Instance.m_pExploreMyData.m_ExploreShipDesc[i].m_PlaySlotType) == true )
						{
							Explorerunit = true;
							break;
						}
					}
				}
				// 지역임무 + 개인임무 체크 , 아니면 숙적 or 실시간 PVP
				if (Explorerunit == false)
				{
					iActiveCharacterCount++;
				}
			}
		}
		else
		{
			// For every other slot type, all owned characters count as available.
			iActiveCharacterCount = Instance.GetCharacterCount();
		}

		Int32 iCharacterSelect = 0;
        Boolean bcheck = false;
        Int32 iActiveSlotCount = Instance.GetSlotCount(eType);

        for (Int32 index = 0; index < iActiveSlotCount; index++)
        {
            JCItemCharacter pCharacter = null;
            pCharacter = Instance.FindSlotCharacter(eType, index);
            if (pCharacter != null)
            {
                bcheck = true;
                iCharacterSelect++;
            }
        }
        // 선택된 슬롯이 있다면
        if (bcheck == true)
        {
            Int32 iSlotcount = iActiveSlotCount;
            if (DataManager.Instance().IsExploreType(eType) == true)
            {
                // Explore types and ConquestRaid compare against 5 slots instead of the value from
                // GetSlotCount.
                iSlotcount = 5;
            }
            else if (eType == EPlaySlotType.EPlaySlotType_ConquestRaid)
            {
                iSlotcount = 5;
            }

            // iActiveCharacterCount : 다 받지는 못한다
            if ((iSlotcount != iCharacterSelect && iSlotcount <= iActiveCharacterCount) || (iSlotcount > iActiveCharacterCount && iCharacterSelect != iActiveCharacterCount))
            {
                return true;
            }
        }
        else
        {//그 프로필의 슬롯에 선택된 영웅이 아무도 없다
            return true;
        }
		// 그전까지는 false 로 
		return false;
	}

	/// <summary>
	/// Returns false until m_pWorldArenaInfo has been received; after that it returns true when any
	/// filled world-arena slot holds a banned character.
	/// </summary>
	public bool IsWorldArenaBanPlaySlot( )
	{
		if( Instance.m_pWorldArenaInfo == null )
			return false;

		for( int index=0; index<Instance.GetSlotCount(EPlaySlotType.EPlaySlotType_WorldArena); index++ )
		{
			JCItemCharacter character=null;
			character = Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_WorldArena, index);
			if(character!=null)
			{
				if( Instance.m_pWorldArenaInfo.IsBanCharacter( character.m_TID ) )
					return true;
			}	
		}


		return false;
	}

	/// <summary>
	/// True when at least one owned character has CharacterData and is not banned.
	/// </summary>
	public bool IsPlayWorldArena()
	{
		Int32 iCharacterCount = Instance.GetCharacterCount();
		Int32 iActiveCharacterCount = 0;

		for (Int32 iLoop = 0; iLoop < iCharacterCount; ++iLoop)
		{
			// 우선 모든 캐릭터 순회
			JCItemCharacter pCharacter = Instance.GetCharacterItemByCount(iLoop);
			if (pCharacter == null )
				continue;

			CharacterData pCharacterData = DataManager.Instance().GetCharacterData(pCharacter.m_TID);
			if (pCharacterData == null )
				continue;

			// Ban checks apply only once m_pWorldArenaInfo has been received.
			if (Instance.m_pWorldArenaInfo != null && Instance.m_pWorldArenaInfo.IsBanCharacter(pCharacterData.iID) == true)
				continue;

			++iActiveCharacterCount;
		}

		if (iActiveCharacterCount >= 1)
			return true;

		return false;
	}

    /// <summary>
    /// Also returns true when the slot type has no slots at all.
    /// </summary>
    public bool IsAllEmptyPlaySlot(EPlaySlotType eType)
    {
        Boolean bEmptyCheck = true;
        for (Int32 index = 0; index < Instance.GetSlotCount(eType); index++)
        {
            JCItemCharacter character = null;
            character = Instance.FindSlotCharacter(eType, index);
            if (character != null)
            {
                bEmptyCheck = false;
            }
        }

        return bEmptyCheck;
    }
}
