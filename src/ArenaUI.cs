/*
 * Drives the arena lobby screen, which shows the player's rank, score, record and medal, the
 * top-ranked user and up to four recommended opponents. InitUI finds the labels, buttons and rows
 * by object name. After that, Update refreshes the timers and counters on every call, and
 * SetActive redraws the lists each time the screen is shown again. Clicks send arena requests
 * through JCNetworkManager. Their replies come back through the On* callbacks and open further
 * panels. For the record and ranking panels, the request's error code is stored in
 * m_RecvPacketError so that ProcRecvUI gives the same result whichever arrives first, the panel or
 * the reply.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaUI: UIBase
{
	/// <summary>
	/// Frames left before the screen removes itself. Zero means the screen is open, and any
	/// positive value means it is closing.
	/// </summary>
	int		m_iCloseCount = 0 ;
	UILabel	m_pPlayCount = null ;
	/// <summary>
	/// Becomes true in InitUI. Until then SetActive only calls the base, because the rows and
	/// labels it would redraw have not been found yet.
	/// </summary>
	bool	m_bInitUI = false ;
	
	protected List<StageInfo> m_pRwardStages = new List<StageInfo>() ;
	
	/// <summary>
	/// Filled by InitUI from the "ArenaDailyRewardLabel" object. Update writes the reward countdown
	/// into it.
	/// </summary>
	public UILabel	m_pArenaRewardLabel = null ;
	protected UIButton	m_pResetButton = null ;
	protected UILabel	m_pResetLabel = null ;
	protected UILabel	m_pArenaCountLabel = null ;
	
	// battle index
	protected int m_iBattleIndex = -1 ;
	
	// on recv
	public short[] m_RecvPacketError = new short[3] ;
	
	/// <summary>
	/// Rows "Item1" to "Item4" for recommended opponents. Slot i also indexes m_pUserBattleButton,
	/// m_pUserPartyButton and m_RecommendData.
	/// </summary>
	protected GameObject[] m_pUserUI = new GameObject[ 4 ] ;
	protected UIButton[] m_pUserBattleButton = new UIButton[ 4 ] ;
	protected UIButton[] m_pUserPartyButton = new UIButton[ 4 ] ;

    private ArenaRewardDragGrid m_ArenaRewardDragGrid = new ArenaRewardDragGrid();

    public ArenaUI()
	{
	}

	/// <summary>
	/// The PvpSelUI step runs only when IsSetView reports that view. It adds the selection panel if
	/// it is not already loaded and hides an active lobby behind it.
	/// </summary>
	public override void Create()
	{
		base.Create() ;
	
		if( IsSetView( "PvpSelUI" ) == true )
		{
			PvpSelUI		pPvpSelUI = UIManager.Instance().GetUI( "PvpSelUI") as PvpSelUI ;
			if( pPvpSelUI == null )
				UIManager.Instance().AddUI( "PvpSelUI", UICallback_PvpSelUI ) ;
			
			UIBase	pLobbyUI = UIManager.Instance().GetUI( "LobbyUI") ;
            if (pLobbyUI != null && pLobbyUI.GetActive() == true)
            {
                pLobbyUI.SetActive(false);
            }
		}

        m_ArenaRewardDragGrid.Create(m_pParent, 1);
        m_ArenaRewardDragGrid.SetTipBaseUI(this);
	}
	
	/// <summary>
	/// Hides the PvpSelUI panel once it is added and resets the fade on its parent UI.
	/// </summary>
	void UICallback_PvpSelUI( UIBase pUi, int iSel )
	{
		PvpSelUI	pPvpSelUI = pUi as PvpSelUI ;
		if( pPvpSelUI != null )
		{
			pPvpSelUI.SetActive( false ) ;
			UIManager.Instance().ResetUIFade( pPvpSelUI.GetParentUI() ) ;
		}	
	}
	
	int GetMyRank()
	{
		return JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_ArenaRank ;
	}
	
	/// <summary>
	/// Builds the screen from the scene hierarchy. It makes one pass each over labels, buttons,
	/// transforms and sprites, matching each by name, then fills the opponent rows and the reward
	/// grid for the current rank.
	/// </summary>
	public override void InitUI()
	{
		m_bInitUI = true ;
		
		base.InitUI() ;
	
		UILabel[]	labels = m_pParent.GetComponentsInChildren<UILabel>( true ) ;
		for( int i=0; i<labels.Length; i++ )
		{
			if( labels[i].name == "PlayCountLabel" )
			{
				m_pPlayCount = labels[i] ;
			}
			else if( labels[i].name == "MyRankingLabel" )
			{
				string	value = DataManager.Instance().GetGameText( "Ranking" ) ;
				if( value != null )
				{
					int rank = JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_ArenaRank ;
					
					// A rank of zero or less shows "-" in the "Ranking" text instead of a number.
					if( rank > 0 ) value = string.Format( value, GetMyRank().ToString() ) ;
					else value = string.Format( value, "-" ) ;
					
					labels[i].text = value ;
				}
			}
			else if( labels[i].name == "MyScoreLabel" )
			{
				labels[i].text = JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_ArenaScore.ToString() + DataManager.Instance().GetGameText( "Point" ) ;
			}
			else if( labels[i].name == "MyRecordLabel" )
			{
				labels[i].text = JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_WinCount + DataManager.Instance().GetGameText( "Win" ) + " " + JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_LoseCount + DataManager.Instance().GetGameText( "Lose" ) ;
			}
			else if( labels[i].name == "MedalLabel" )
			{
				int grade = JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_ArenaGrade ;
				// Grades outside 1..9 fall back to 9. For example, a grade of 0 or 12 reads the
				// "ArenaGrade9" text, and a grade of 3 reads "ArenaGrade3".
				if( grade <= 0 || grade >= 10 ) grade = 9 ;
			
				labels[i].text = DataManager.Instance().GetGameText( "ArenaGrade" ) + DataManager.Instance().GetGameText( "ArenaGrade" + grade ) ; 
			}
			else if( labels[i].name == "ArenaDailyRewardLabel" )
			{
				m_pArenaRewardLabel = labels[i] ;
			}
			else if( labels[i].name == "ArenaCountLabel" )
			{
				m_pArenaCountLabel = labels[i] ;
			}
			else if( labels[i].name == "ArenaResetLabel" )
			{
				m_pResetLabel = labels[i] ;
			}
		}
		
		UIButton[]	buttons = m_pParent.GetComponentsInChildren<UIButton>( true ) ;
		for( int i=0; i<buttons.Length; i++ )
		{
			if( buttons[i].name == "ArenaResetButton" )
			{
                // The reset button starts hidden. SetResetButton shows it only while an arena
                // point recovery time remains.
                buttons[i].gameObject.SetActive(false);
            
				m_pResetButton = buttons[i] ;
			}
		}
		
		Transform[]	transforms = m_pParent.GetComponentsInChildren<Transform>( true ) ;
		for( int i=0; i<transforms.Length; i++ )
		{
			if( transforms[i].name == "TopUser" )
			{
				SetRankingInfo( transforms[i].gameObject, JCNetworkManager.Instance.m_pArenaInfo.m_TopData ) ;
			}
			else if( transforms[i].name == "Item1" )
			{
				m_pUserUI[ 0 ] = transforms[i].gameObject ;
				// Each row's battle and party buttons are looked up as soon as that row is found.
				FindUserButton( 0 ) ;
			}
			else if( transforms[i].name == "Item2" )
			{
				m_pUserUI[ 1 ] = transforms[i].gameObject ;
				FindUserButton( 1 ) ;
			}
			else if( transforms[i].name == "Item3" )
			{
				m_pUserUI[ 2 ] = transforms[i].gameObject ;
				FindUserButton( 2 ) ;
			}
			else if( transforms[i].name == "Item4" )
			{
				m_pUserUI[ 3 ] = transforms[i].gameObject ;
				FindUserButton( 3 ) ;
			}
			else if( transforms[i].name == "PowBox" && transforms[i].parent.name == "Info" )
			{
				int power = 0 ;
				
				JCItemCharacter pPlayCharacter = null ;
				// The player's power is the sum of CalcPower over the arena play slots, and empty
				// slots are skipped. SetActive repeats the same sum.
				for( int j=0, jCount = JCNetworkManager.Instance.GetSlotCount( EPlaySlotType.EPlaySlotType_Arena ); j<jCount; j++ )
				{
					pPlayCharacter = JCNetworkManager.Instance.FindSlotCharacter( EPlaySlotType.EPlaySlotType_Arena, j ) ;
					if( pPlayCharacter == null ) continue ;
					
					power += DataManager.Instance().CalcPower(pPlayCharacter) ;
				}
				
				SetPowerLabel( transforms[i].gameObject, power ) ;
			}
		}
		
		UISprite[]	sprites = m_pParent.GetComponentsInChildren<UISprite>( true ) ;
		for( int i=0; i<sprites.Length; i++ )
		{
			if( sprites[i].name == "MedalSprite" )
			{
				int grade = JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_ArenaGrade ;
				// Uses the same grade fallback as the medal label, so the icon name is always
				// "GradeIcon1" to "GradeIcon9".
				if( grade <= 0 || grade >= 10 ) 
					grade = 9 ;
				
				sprites[i].spriteName = "GradeIcon" + grade ;
				sprites[i].MakePixelPerfect() ;
			}
		}
		
		MakeUserList() ;
		
        m_ArenaRewardDragGrid.SetRank(GetMyRank());
        m_ArenaRewardDragGrid.Refresh();
	}
	
	/// <summary>
	/// Starts a five-frame close and shows the lobby again at once. Update then removes this UI
	/// when the count reaches zero. A second call while the close is running returns true and
	/// changes nothing.
	/// </summary>
	public override bool CloseUI()
	{
		if( m_iCloseCount > 0 ) return true ;
		
		m_iCloseCount = 5 ;
		
		LobbyUI	pLobbyUI = UIManager.Instance().GetUI( "LobbyUI") as LobbyUI ;
		if( pLobbyUI != null ) {
			pLobbyUI.SetActive( true );
		}
		
		return true ;
	}
	
	public void FindUserButton( int iCount )
	{
		// Indexes outside 0..3, or a row that was not found, are ignored, so the row arrays are
		// never read out of range here.
		if( iCount < 0 || iCount >= 4 ) return ;
		if( m_pUserUI[ iCount ] == null ) return ;
		
		UIButton[]	buttons = m_pUserUI[ iCount ].GetComponentsInChildren<UIButton>( true ) ;
		for( int i=0; i<buttons.Length; i++ )
		{
			if( buttons[i].name == "BattleButton" )
			{
				m_pUserBattleButton[ iCount ] = buttons[i] ;
			}
			else if( buttons[i].name == "PartyButton" )
			{
				m_pUserPartyButton[ iCount ] = buttons[i] ;
			}
		}
	}
	
	/// <summary>
	/// Fills one user row from pData with rank, score, level and nickname, win/loss record, power
	/// and the leader's icon. Power is the sum of CalcPower over five defense slots, and slots
	/// whose m_TID is 0 count as empty.
	/// </summary>
	public void SetRankingInfo( GameObject pRootObj, ARENA_USER_DATA pData )
	{
		if( pRootObj == null ) return ;
		
		UILabel[]	labels	= pRootObj.GetComponentsInChildren<UILabel>( true ) ;
		
		int power = 0 ;
		for( int j=0; j<5; j++ )
		{
			if( pData.m_DefenseSlot[j].m_TID == 0 ) continue ;
			power += DataManager.Instance().CalcPower( pData.m_DefenseSlot[j] ) ;
		}

		for( int i=0; i<labels.Length; i++ )
		{
			if( labels[i].name == "RankingLabel" )
			{
				string	value	= DataManager.Instance().GetGameText( "Ranking" ) ;
				if( value != null )
				{
					value	= string.Format( value, pData.m_ArenaRank ) ;
					labels[i].text = value ;
				}
			}
			else if( labels[i].name == "ScoreLabel" )
			{
				labels[i].text = pData.m_ArenaScore + DataManager.Instance().GetGameText( "Point" ) ;
			}
			else if( labels[i].name == "PowerLabel" )
			{
				labels[i].text = power.ToString() ;
			}
			else if( labels[i].name == "UserLabel" )
			{
				labels[i].text = DataManager.Instance().GetGameText( "Word_LV" ) + pData.m_UserLevel + " " + pData.m_NickName ;
			}
			else if( labels[i].name == "RecordLabel" )
			{
				labels[i].text = pData.m_WinCount + DataManager.Instance().GetGameText( "Win" ) + " " + pData.m_LoseCount + DataManager.Instance().GetGameText( "Lose" ) ;
			}
		}
		
		UITexture[]	textures = pRootObj.GetComponentsInChildren<UITexture>( true ) ;
		for( int i=0; i<textures.Length; i++ )
		{
			if( textures[i].name == "ItemCard" )
			{
                // The card texture is hidden first, so a leader with no character data leaves no
                // stale icon behind. It is shown again once the leader's icon is set.
                textures[i].gameObject.SetActive(false);
            
				CharacterData pData2 = DataManager.Instance().GetCharacterData( pData.m_LeaderSlot.m_TID ) ;
				if( pData2 == null ) continue ;
				
				UITextureInfo pUITexInfo = UIManager.Instance().GetUITex( GetIconPath( pData2.iIconID ) ) ;
				if( pUITexInfo != null )
				{
                    textures[i].m_OriginColor = new Color(1.0f, 1.0f, 1.0f);
                    textures[i].SetCustomTexture( pUITexInfo ) ; 
                    textures[i].gameObject.SetActive(true);
				}
			}
		}

		UISprite[]	sprites	= pRootObj.GetComponentsInChildren<UISprite>( true ) ;
		for( int i=0; i<sprites.Length; i++ )
		{
			if( sprites[i].name == "ItemCard" )
			{
                // Any sprite named "ItemCard" is always hidden. The leader shows only through the
                // texture of the same name.
                sprites[i].gameObject.SetActive(false);
            }
		}
		
		Transform[]	transforms = pRootObj.GetComponentsInChildren<Transform>( true ) ;
		for( int i=0; i<transforms.Length; i++ )
		{
			if( transforms[i].name == "PowerNum" )
			{
				SetPowerLabel( transforms[i].gameObject, power ) ;
			}
		}
	}
	
	/// <summary>
	/// Shows and fills one row for each recommended user, up to four, and hides the rest. For
	/// example, with m_RecommendCount = 2, Item1 and Item2 are filled while Item3 and Item4 are
	/// hidden. With a count above four, the extra entries are skipped and no row is hidden.
	/// </summary>
	public void MakeUserList()
	{
		int iCount = JCNetworkManager.Instance.m_pArenaInfo.m_RecommendCount ;
		for( int i=0; i<iCount; i++ )
		{
			if(i >= 4) continue ;
			if( m_pUserUI[ i ] == null ) continue ;
			
			if( m_pUserUI[i].gameObject.activeSelf == false )
			{
				m_pUserUI[i].gameObject.SetActive(true) ;
			}
			
			SetRankingInfo( m_pUserUI[i], JCNetworkManager.Instance.m_pArenaInfo.m_RecommendData[i] ) ;
		}
		
		for( int i=iCount; i<4; i++ )
		{
			if( m_pUserUI[ i ] != null )
			{
				m_pUserUI[ i ].gameObject.SetActive(false) ;
			}
		}
	}

	public void Callback_RuleUI( UIBase pUi, int nSel )
	{
		if( pUi == null )
			return ;

		RuleUI pUI = pUi as RuleUI ;
		pUI.SettingMainUI( this ) ;
	}
		
	/// <summary>
	/// Clicks are ignored while the screen is closing. Branches that do not return pass the click
	/// on to the reward grid at the end.
	/// </summary>
	public override void OnClick( GameObject gs )
	{
		if( m_iCloseCount > 0 ) return ;
		
		if( gs.name == "CloseButton" )
		{
			CloseUI() ;
		}
		else if( gs.name == "ListResetButton" )
		{
			JCNetworkManager.Instance.SendArenaRecommendListReq( OnRecommend ) ;
		}
		else if( gs.name == "ShopButton" )
		{
			AllBGUI	pAllBGUI = UIManager.Instance().GetUI( "ALLBG") as AllBGUI ;

			if( pAllBGUI != null ) {
				pAllBGUI.OpenShopUI( EShopType.EShopType_Arena ) ;
			}
		}
		else if( gs.name == "RecordButton" )
		{
			// 10 marks the record reply as still pending. If the ArenaRecordUI panel arrives
			// first, ProcRecvUI hides it until OnRecord stores the real error code.
			m_RecvPacketError[ 0 ] = 10 ;
			JCNetworkManager.Instance.SendArenaRecordReq( OnRecord ) ;
			UIManager.Instance().AddUI( "ArenaRecordUI", OnRecvUI ) ;
		}
		else if( gs.name == "TopRankingButton" )
		{
			// Slot 1 of m_RecvPacketError is the ranking reply. The pending value 10 works the
			// same way as for the record panel.
			m_RecvPacketError[ 1 ] = 10 ;
			JCNetworkManager.Instance.SendArenaTopRankListReq( OnTopList, 1 ) ;
			UIManager.Instance().AddUI( "ArenaRankingUI", OnRecvUI, 1 ) ;
		}
		else if( m_pResetButton != null && gs == m_pResetButton.gameObject )
		{
			// The recharge popup opens only when fewer than 5 entries remain. The return keeps
			// this click from reaching the reward grid.
			if( GetEntranceCount() < 5 )
				UIManager.Instance().OpenBuyPopup( EUserActionType.EUserActionType_ArenaPointRecharge );
			return ;
		}
        else if (gs.name == "RewardButton")
        {
        }
        else if (gs.name == "TopUser")
        {
            JCNetworkManager.Instance.SendUserVisiteReq(JCNetworkManager.Instance.m_pArenaInfo.m_TopData.m_NickName, OnTopUserVisit);
        }
        else if (gs.name == "BattleButton")
        {
            // Finds which row's battle button was clicked and starts the battle against that row's
            // user.
            for (int i = 0; i < 4; i++)
            {
                if (m_pUserBattleButton[i].gameObject == gs)
                {
                    StartArenaVS(i);
                    return;
                }
            }
        }
		else if( gs.name == "PartyButton" )
		{
			for( int i=0; i<4; i++ )
			{
				if( m_pUserPartyButton[ i ].gameObject == gs )
				{
					// Stores the row's user as the visit user before the party panel opens.
					// OnArenaPartyUI then receives the row index.
					m_VisitUser = JCNetworkManager.Instance.m_pArenaInfo.m_RecommendData[ i ] ;
					UIManager.Instance().AddUI( "ArenaPartyUI", OnArenaPartyUI, i ) ;
					return ;
				}
			}
		}
        else if (gs.name == "RuleButton")
        {
            UIManager.Instance().AddUI("RuleUI", Callback_RuleUI );
        }
		m_ArenaRewardDragGrid.OnClick( gs ) ;
	}

    /// <summary>
    /// Shows the reset button with its buy text while the point recovery time is still running, and
    /// hides it otherwise. Update calls this on every frame.
    /// </summary>
    public void SetResetButton()
    {
        if (m_pResetButton == null) return;

        if (DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_ArenaPointRecoveryTime) > 0)
        {
            if (m_pResetButton.gameObject.activeSelf == false)
            {
                m_pResetButton.gameObject.SetActive(true);
            }

            if (m_pResetLabel != null)
            {
                m_pResetLabel.text = DataManager.Instance().GetGameText("ArenaTiketBuy_Btn");
            }
        }
        else
        {
            if (m_pResetButton.gameObject.activeSelf == true)
            {
                m_pResetButton.gameObject.SetActive(false);
            }
        }
    }
	
	/// <summary>
	/// Keeps the chosen row in m_iBattleIndex, because OnBattleUser passes it on when it opens
	/// ArenaStartUI.
	/// </summary>
	public void StartArenaVS( int iBattleIndex)
    {
		m_iBattleIndex = iBattleIndex ;
		
		JCNetworkManager.Instance.SendArenaReservedBattleReq( JCNetworkManager.Instance.m_pArenaInfo.m_RecommendData[ m_iBattleIndex ].m_NickName, OnBattleUser ) ;
    }
    
    public void UICallback_PurchaseUI( UIBase pUi, int nSel )
	{
		PurchaseUI	pPurchaseUI = (PurchaseUI)pUi ;
		
		pPurchaseUI.RefreshPurchase( (PurchaseUIType)nSel ) ;
	}
	
	public void OnArenaPartyUI( UIBase pUI, int iSel )
	{
		ArenaPartyUI	pArenaPartyUI = pUI as ArenaPartyUI ;
		if( pArenaPartyUI == null ) return ;
		
		// Places the party panel at the party button's position relative to "ListPanel", with y
		// negated before it is passed on.
		if( m_pUserPartyButton[iSel].name == "PartyButton" )
		{
			Vector3 pos = GetUIPos( m_pUserPartyButton[iSel].gameObject, "ListPanel" ) ;
			pos = new Vector3( pos.x, -pos.y, pos.z ) ;
			
			pArenaPartyUI.SetPanelPosition( true, JCNetworkManager.Instance.m_pArenaInfo.m_RecommendData[ iSel ], pos ) ;
		}
	}
	
	/// <summary>
	/// Hides this screen while the start panel shows the chosen opponent from m_RecommendData.
	/// </summary>
	public void OnArenaStartUI( UIBase pUI,int iSel )
	{
		ArenaStartUI	pArenaStartUI = pUI as ArenaStartUI ;
		if( pArenaStartUI == null ) return ;
		
		SetActive( false ) ;
		pArenaStartUI.SetArenaUserInfo( JCNetworkManager.Instance.m_pArenaInfo.m_RecommendData[ iSel ] ) ;
	
		m_bHideStart = false ;
	}
	/// <summary>
	/// Runs the close countdown and returns false on the frame it removes the screen. Otherwise it
	/// rewrites the entry count as "EnterToday" with the current points and the cap of 5, appends
	/// the recovery countdown while one is running, and updates the reward timer, today's play
	/// count and the reward grid.
	/// </summary>
	public override bool Update()
	{
        SetResetButton() ;
	
		if( m_iCloseCount > 0 )
		{
			m_iCloseCount -- ;
			
			if( m_iCloseCount == 0 )
			{
				UIManager.Instance().RemoveUI( "ArenaUI" ) ;
				return false ;
			}
		}
		
		long remainTime = DataManager.Instance().GetRemainTime( JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_ArenaPointRecoveryTime );
		
		if( m_pPlayCount != null )
		{
			string	value = DataManager.Instance().GetGameText( "EnterToday" ) ;
			if( value != null )
			{
				m_pPlayCount.text = string.Format( value,GetEntranceCount(), 5 ) ;
			}
			
			if(DataManager.Instance().GetRemainTime( JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_ArenaPointRecoveryTime ) > 0)
			{
				value = DataManager.Instance().GetGameText( "RemainTime" ) ;
				if( value != null )
				{
					m_pPlayCount.text += string.Format( value, DataManager.Instance().GetRemainTimeString( JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_ArenaPointRecoveryTime ) ) ;
				}
			}
		}

		if( m_pArenaRewardLabel != null )
		{
			m_pArenaRewardLabel.text = string.Format( DataManager.Instance().GetGameText( "ArenaRewardTime" ), DataManager.Instance().GetRemainTimeString( JCNetworkManager.Instance.m_pArenaInfo.m_ArenaRewardTime ) ) ;
		}
		
		if( m_pArenaCountLabel != null )
		{
			m_pArenaCountLabel.text = JCNetworkManager.Instance.m_pArenaInfo.m_TodayPlayCount.ToString() ;
		}

        m_ArenaRewardDragGrid.Update();
	
		return true ;
	}
	
	public void 		OnBattleUser( short sError )
	{
		// Any error ends the battle request. Codes 1903 and 1904 return with no further action,
		// and every other error asks for a new recommended list.
		if( sError != 0 ) 
		{
			if( sError != 1903 && sError != 1904 )
				JCNetworkManager.Instance.SendArenaRecommendListReq( OnRecommend ) ;
			return ;
		}
			
		UIManager.Instance().AddUI( "ArenaStartUI", OnArenaStartUI, m_iBattleIndex ) ;
	}
	
	/// <summary>
	/// Redraws the opponent rows from the list received, whatever the error code.
	/// </summary>
	public void 		OnRecommend ( short sError )
	{
        MakeUserList();
	}
    
    public void OnTopUserVisit(short sError)
    {
        if (sError != 0) return;

        // On success, the top-ranked user becomes the visit user that the VisitUI panel can read
        // through GetVisitUser.
        m_VisitUser = JCNetworkManager.Instance.m_pArenaInfo.m_TopData;

        UIManager.Instance().AddUI("VisitUI", null);
    }
	
	
	/// <summary>
	/// On activation after InitUI, redraws the top user, the opponent rows and the player's power,
	/// hides the lobby again and refreshes the reward grid. Deactivation only calls the base.
	/// </summary>
	public override void SetActive( bool bActive )
	{
		base.SetActive( bActive ) ;
		
		if( m_bInitUI == false ) return ;
		
		if( bActive == true )
		{
			Transform[]	transforms = m_pParent.GetComponentsInChildren<Transform>( true ) ;
			for( int i=0; i<transforms.Length; i++ )
			{
				if( transforms[i].name == "TopUser" )
				{
					SetRankingInfo( transforms[i].gameObject, JCNetworkManager.Instance.m_pArenaInfo.m_TopData ) ;
				}
			}
			
			MakeUserList() ;
			
			int power = 0 ;
			
			JCItemCharacter pPlayCharacter = null ;
			for( int j=0, jCount = JCNetworkManager.Instance.GetSlotCount( EPlaySlotType.EPlaySlotType_Arena ); j<jCount; j++ )
			{
				pPlayCharacter = JCNetworkManager.Instance.FindSlotCharacter( EPlaySlotType.EPlaySlotType_Arena, j ) ;
				if( pPlayCharacter == null ) continue ;
				
				power += DataManager.Instance().CalcPower(pPlayCharacter) ;
			}
			
			for( int i=0; i<transforms.Length; i++ )
			{
				if( transforms[i].name == "PowBox" && transforms[i].parent.name == "Info" )
				{
					SetPowerLabel( transforms[i].gameObject, power ) ;
				}
			}
			
			UIBase	pLobbyUI = UIManager.Instance().GetUI( "LobbyUI") ;
            if (pLobbyUI != null && pLobbyUI.GetActive() == true)
            {
                pLobbyUI.SetActive(false);
            }

			m_ArenaRewardDragGrid.Refresh();
		}
	}
	
	public void OnRecvUI( UIBase pUI, int iSel )
	{
		ProcRecvUI(pUI,iSel) ;
	}
	
	public void OnRecord( short sError )
	{
		m_RecvPacketError[ 0 ]	= sError ;
		ProcRecvUI( UIManager.Instance().GetUI( "ArenaRecordUI"), 0 ) ;
	}

	public void OnTopList( short sError )
	{
		m_RecvPacketError[ 1 ]	= sError ;
		ProcRecvUI( UIManager.Instance().GetUI( "ArenaRankingUI"), 1 ) ;
	}
	
	/// <summary>
	/// iType 0 is the record panel and 1 is the ranking panel. Error 0 shows the panel, builds its
	/// list and calls InitUI. Error 10, the pending mark, hides the panel. Any other error removes
	/// the panel. A null panel does nothing, so a reply that arrives before its panel exists is
	/// applied later through OnRecvUI.
	/// </summary>
	public void ProcRecvUI( UIBase pUI,int iType )
	{
		if( iType < 0 || iType >= 3 ) return ;
	
		if( pUI != null ) 
		{
			if( m_RecvPacketError[ iType ] == 0 )
			{
				if( pUI.GetActive() == false ) pUI.SetActive( true ) ;
				
				if( iType == 0 )
				{
					ArenaRecordUI	pRecordUI	= pUI as ArenaRecordUI ;
					if( pRecordUI != null ) pRecordUI.MakeUserRecordPanel() ;
				}
				else if( iType == 1 )
				{
					ArenaRankingUI	pRankingUI	= pUI as ArenaRankingUI ;
					if( pRankingUI != null ) pRankingUI.MakeUserListPanel() ;
				}
				
				pUI.InitUI() ;
			}
			else if( m_RecvPacketError[ iType ] == 10 )
			{
				pUI.SetActive( false ) ;
			}
			else
			{
				UIManager.Instance().RemoveUI( pUI.m_strUIPanelName ) ;
			}
		}	
	}
	
	/// <summary>
	/// The user whose details another panel shows. The party button and the top user visit set it.
	/// </summary>
	protected ARENA_USER_DATA m_VisitUser ;
	public ARENA_USER_DATA GetVisitUser() { return m_VisitUser ; }
	public void SetVisitUser( ARENA_USER_DATA data ) { m_VisitUser = data ; }
	public void OnRefreshTime( short sError )
	{

	}

	public void OnRefreshCount( short sError )
	{

	}
	
	/// <summary>
	/// The arena point count, used as the number of entries left against the cap of 5.
	/// </summary>
	int		GetEntranceCount()
	{
		return JCNetworkManager.Instance.m_pArenaInfo.m_MyData.m_ArenaPoint ;
	}
}
