/*
 * Drives the game's scripted tutorials and story talks through static state. The Execute* methods
 * check the server-held bitmask JCNetworkManager.Instance.m_Tutorial, the user level and which
 * screens are open, then call Open with a script name. Open loads the script and story data,
 * closes conflicting screens, sets m_bVisible and asks UIManager for a TutorialUI, whose callback
 * OnOpen binds it to the covered screen. Close undoes this, restores game time or pause, and uses
 * the talk-mode flags to bring up the result page or the map start screen. Other helpers write
 * placeholder characters and materials into the local inventory dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialManager
{
	/// <summary>
	/// Which tutorial is running. Each Execute* method sets it only after Open succeeds, except
	/// ExecuteEvolveCharacter, which sets it regardless. IsTutorialStage012/0123 read it, and Close
	/// does not reset it, so it keeps its last value after the overlay closes.
	/// </summary>
	public static ETutorialType m_iStep;
	/// <summary>
	/// Screen the overlay sits on. Open stores it before adding TutorialUI so OnOpen can pass it to
	/// SetData, and Close clears it. It is null for replayed talks.
	/// </summary>
	public static UIBase m_pWorkUI;
	/// <summary>
	/// The UI handed to OnOpen, cast to TutorialUI. It stays null until that callback runs and is
	/// nulled again by Close.
	/// </summary>
	private static TutorialUI m_pTutorialUI;
	/// <summary>
	/// Text of the last resource read by LoadXML; null when the asset is missing.
	/// </summary>
	public static string m_sTutorialXML;
	public static bool m_bIntroTalkMode;	// 스테이지 소개 모드
	public static bool m_bStageTalkMode;	// 스테이지 중간 Talk 모드
	/// <summary>
	/// ReplayTalk sets this before calling Open, and only Close clears it.
	/// </summary>
	public static  bool m_bReplayMode;
	/// <summary>
	/// True from a successful Open until Close. ExecuteEvent, ExecuteSkill, ExecuteGotcha,
	/// ExecuteEvolveCharacter and ExecuteUseTime return early while it is set. Open itself also
	/// refuses while a TutorialUI exists.
	/// </summary>
	public static bool m_bVisible;
	/// <summary>
	/// While set, ExecuteEvent returns false at once. No method in this class writes it.
	/// </summary>
	public static bool m_bBlock;
	/// <summary>
	/// Set only by the world arena enter callback when the reply carries an error; this class
	/// neither reads nor clears it.
	/// </summary>
	public static bool m_bForceNotPopup;
	
	/// <summary>
	/// Latched true just before the world arena enter request is sent, so ExecuteEvent sends that
	/// request at most once. Nothing here resets it.
	/// </summary>
	public static bool m_bWorldArenaCheck;

	/// <summary>
	/// When it is Stage0 or Stage1, ExecuteEvent tries that stage's script even if its bit in
	/// m_Tutorial is already set.
	/// </summary>
	public static ETutorialType m_eForceTutorialType;
	/// <summary>
	/// Cleared in OnOpen once the tutorial UI is initialised; no method in this class sets it.
	/// </summary>
	public static bool	m_bNoInput;
	/// <summary>
	/// Story entries for the current script. Open refills it after the script file loads.
	/// </summary>
	public static List<StoryData> m_pListStory;

	/// <summary>
	/// None of these item IDs is read in this class.
	/// </summary>
	public static int TID_REINFORCE_EQUIP = 31007;
	public static int TID_REINFORCE_MATERIAL = 2017;
	public static int TID_BREAK_MATERIAL1 = 7341;
	public static int TID_BREAK_MATERIAL2 = 3440;

    public static int TID_FORGE_EQUIP1 = 31001;
    public static int TID_FORGE_EQUIP2 = 31002;

	/// <summary>
	/// Callback passed to UIManager.AddUI in Open. m_pWorkUI is already set when it runs, so
	/// SetData receives the covered screen, and InitUI follows so the UI starts with that target.
	/// The two time logs bracket the setup cost.
	/// </summary>
	static public void OnOpen(UIBase pUI , int iSel)
	{
		DataManager.Log("Tutorial_Time1 : " + Time.realtimeSinceStartup);
		m_pTutorialUI = pUI as TutorialUI;
		m_pTutorialUI.SetData(m_pWorkUI);
		m_pTutorialUI.InitUI();	
		DataManager.Log("Tutorial_Time2 : " + Time.realtimeSinceStartup);
		m_bNoInput = false;
	}

	static public bool IsVisible()
	{
		return m_bVisible;
	}

	static public bool IsReplayMode()
	{
		return m_bReplayMode;
	}
	static public bool IsStageTalkMode()
	{
		return m_bStageTalkMode;
	}	
	static public TutorialUI GetTutorialUI()
	{
		return m_pTutorialUI;
	}
	/// <summary>
	/// Returns the forced type rather than a flag; callers compare it with a specific stage.
	/// </summary>
	static public ETutorialType IsForceMode()
	{
		return m_eForceTutorialType;
	}
	static public void SetForceMode( ETutorialType eType )
	{
		m_eForceTutorialType = eType;
	}
	static public void ClearForceMode()
	{
		// Newbie means no stage is forced, since ExecuteEvent only tests for Stage0 and Stage1.
		m_eForceTutorialType = ETutorialType.ETutorialType_Newbie;
	}

	/// <summary>
	/// True only while a tutorial is visible and the step is Stage0 or Stage1. Stage2 is included
	/// only by IsTutorialStage0123.
	/// </summary>
	static public bool IsTutorialStage012()
	{
		if(m_bVisible)
		{
			if (m_iStep == ETutorialType.ETutorialType_Stage0 ||
			    m_iStep == ETutorialType.ETutorialType_Stage1)
			{
				return true;
			}
		}

		return false;
	}

	static public bool IsTutorialStage0123()
	{
		if(m_bVisible)
		{
			if (m_iStep == ETutorialType.ETutorialType_Stage0 ||
			    m_iStep == ETutorialType.ETutorialType_Stage1 ||
			    m_iStep == ETutorialType.ETutorialType_Stage2)
			{
					return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Reads a TextAsset from Resources under Common/tutorial_jp/ and keeps its text. The field is
	/// reset first, so a failed load never leaves the previous script behind. Returns false for a
	/// missing asset or empty text. Open does not use this method; it loads through DataManager.
	/// </summary>
	static public bool LoadXML( string sFileName )
	{
		m_sTutorialXML = null;

		TextAsset asset = Resources.Load( "Common/tutorial_jp/" + sFileName, typeof(TextAsset)) as TextAsset;
			
		if ( asset != null )
		{
			m_sTutorialXML = asset.text;
		}

		if ( m_sTutorialXML == null || m_sTutorialXML.Length == 0)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Starts a script on top of pWorkUI. Returns false, changing no field of this class, if a
	/// TutorialUI already exists or the script file fails to load. On success it loads story data,
	/// closes the PvP selection, continent and achievement screens if present, disables
	/// tutorial-affected UI and requests TutorialUI. A true result means creation was requested.
	/// </summary>
	static public bool Open( string sScriptName, UIBase pWorkUI )
	{
		TutorialUI pUITutorial = (TutorialUI)UIManager.Instance().GetUI("TutorialUI");
		
		if( pUITutorial != null )
		{
			DataManager.Log( "Tutorial Exist." );
			return false;
		}

        if (!DataManager.Instance().LoadTutorialFile(sScriptName))
        {
			return false;
		}

		// stage1_1 and stage1_2 load their own script files but share stage1's story data. The
		// name is remapped only after LoadTutorialFile has used the original.
		if( sScriptName == "stage1_1" || sScriptName == "stage1_2")
		{
			sScriptName = "stage1";
		}
		
		m_pListStory = DataManager.Instance().LoadStoryDS(sScriptName, JCNetworkManager.Instance.m_eCurrStory);
		
		// Each screen is looked up by name and closed only if present, before the overlay is
		// added.
		PvpSelUI pUIPvpSel = (PvpSelUI)UIManager.Instance().GetUI("PvpSelUI");

		if( pUIPvpSel != null )
		{
			pUIPvpSel.CloseUI();
		}

		ContinentUI pUIcontinent = (ContinentUI)UIManager.Instance().GetUI("ContinentUI");

		if( pUIcontinent != null )
		{
			pUIcontinent.CloseUI();
		}

		AchievementSelUI pUIAchievement = (AchievementSelUI)UIManager.Instance().GetUI("AchievementSelUI");

		if( pUIAchievement != null )
		{
			pUIAchievement.CloseUI();
		}

		// Paired with SetTutorialUIEnable(null, true) in Close.
		UIManager.Instance().SetTutorialUIEnable( null, false );
		
		m_pWorkUI = pWorkUI;
		m_bVisible = true;	// UIManager.Instance().AddUI 하기 전에 이미 OnOpen으로 넘어가서 여기에서 셋팅

		DataManager.Log("Tutorial_Time0 : " + Time.realtimeSinceStartup);

		// OnOpen receives the created UI; m_pWorkUI and m_bVisible are already set by then.
		UIManager.Instance().AddUI("TutorialUI", OnOpen );	

		return true;
	}

	/// <summary>
	/// Ends the current tutorial. If a GameUI exists, game and battle pause are lifted through
	/// GameScene; otherwise time scale is reset to 1. The replay, visible and talk flags are
	/// cleared. Each talk flag is read before it is cleared: a stage talk that GameScene marks as
	/// the last talk opens the result page, and an intro talk re-shows or creates MapStartUI.
	/// </summary>
	static public void Close()
	{
		// Fetched once because both the unpause path and the last-talk result page use it.
		GameScene pGS = SceneManager.Instance().GetScene( SceneType.EScene_Game ) as GameScene;

		GameUI pUIGame = UIManager.Instance().GetUI( "GameUI" ) as GameUI;

		SoundManager.Instance().StopStory();

		if (pUIGame != null)
		{
			pGS.UnPauseGame();
			pGS.UnPauseGameBattle();
		}
		else
		{
			Time.timeScale = 1.0f;
		}

		UIManager.Instance().SetTutorialUIEnable( null, true );

		UIManager.Instance().RemoveUI("TutorialUI");

		m_pWorkUI = null;
		m_pTutorialUI = null;
		m_bReplayMode = false;
		m_bVisible = false;

		// m_bStageTalkMode has to be read here, before the line below clears it.
		if (m_bStageTalkMode == true)
		{
			if (pGS.m_bStageLastTalkMode == true)
			{
				pGS.OpenResultPage();
			}
		}
		m_bStageTalkMode = false;
		
		if (m_bIntroTalkMode == true)
		{
			UIBase pUIMapStart = UIManager.Instance().GetUI( "MapStartUI" );
			
			if (pUIMapStart == null)
			{
				// When the start screen is absent it is created, and OnMapStartUI finishes setting
				// it up.
				UIManager.Instance().AddUI("MapStartUI", OnMapStartUI );
			}
			else
			{
				pUIMapStart.SetActive(true);
			}
		}
		m_bIntroTalkMode = false;
		
		// Releases the texture assets registered under the tutorial key.
		UIManager.Instance().RemoveTextureAsset( "tutorial" );
	}
	
	/// <summary>
	/// Callback for the MapStartUI created in Close. It resets the replay info, shows the start
	/// screen and hides MapSelUI, leaving the start screen in view. It returns silently if pUI is
	/// not a MapStartUI.
	/// </summary>
	static public void OnMapStartUI(UIBase pUI , int iSel)
	{
		MapStartUI pUIMapStart = pUI as MapStartUI;
		if (pUIMapStart == null)
		{
			return;
		} // pUIMapStart

		UIManager.Instance().m_pReplayInfo.Init();
		pUIMapStart.SetActive(true);

		MapSelUI pUIStage = (MapSelUI)UIManager.Instance().GetUI( "MapSelUI" );
		if (pUIStage != null)
		{
			pUIStage.SetActive(false);
		} // pUIStage
	}

	/// <summary>
	/// Reports whether any tutorial is still pending, without opening one. It tests the same bits
	/// in the same order as ExecuteEvent but ignores force mode, visibility, open screens and the
	/// extra world arena conditions. Bits 4, 64, 128 and 8 count unconditionally; later bits also
	/// need the feature's open level to be positive and reached. Example: bits 4, 64, 128 and 8
	/// set, bit 16 clear, skill open level 10, user level 9: no match there, so checking moves on
	/// to bit 1024.
	/// </summary>
	static public bool IsExecuteEvent()
	{
		if ((JCNetworkManager.Instance.m_Tutorial & 4) == 0)
		{ // 0스테이지가 실행되어야 한다
			return true;
		}
		if ((JCNetworkManager.Instance.m_Tutorial & 64) == 0)
		{ // 1스테이지가 실행되어야 한다
			return true;
		}
		if ((JCNetworkManager.Instance.m_Tutorial & 128) == 0)
		{ // 2스테이지가 실행되어야 한다
			return true;
		}
		if ((JCNetworkManager.Instance.m_Tutorial & 8) == 0)
		{ // 강화 설명이 실행되어야 한다
			return true;
		}
		if ((JCNetworkManager.Instance.m_Tutorial & 16) == 0)
		{ // 스킬 설명이 실행되어야 한다
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_SkillUpgrade);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 스킬 설명이 실행 가능하다
				return true;
			} // 스킬 설명 실행 가능하니 보자
		}
		if ((JCNetworkManager.Instance.m_Tutorial & 1024) == 0)
		{ // PVP 설명이 실행되어야 한다
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Arena);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // PVP 설명이 실행 가능하다
				return true;
			} // PVP 설명 실행 가능하니 보자
		}
		if ((JCNetworkManager.Instance.m_Tutorial & 67108864) == 0)
		{ // 월드아레나 설명이 실행되어야 한다
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_WorldArena);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 월드아레나 설명이 실행 가능하다
				return true;
			} // 월드아레나 설명 실행 가능하니 보자
		}
		if ((JCNetworkManager.Instance.m_Tutorial & 33554432) == 0)
		{ // 금광 설명이 실행되어야 한다
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Mine);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 금광 설명이 실행 가능하다
                return true;
			} // 금광 설명 실행 가능하니 보자
		}
        // As in ExecuteEvent, the dungeon check also needs GetOpenDungeonSlot to be non-negative.
        if ((JCNetworkManager.Instance.m_Tutorial & 2048) == 0 && (JCNetworkManager.Instance.GetOpenDungeonSlot() >= 0))
		{ // 던전 설명이 실행되어야 한다
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Dungeon);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 던전 설명이 실행 가능하다
				return true;
			} // 던전 설명 실행 가능하니 보자
		}
		if ((JCNetworkManager.Instance.m_Tutorial & 4096) == 0)
		{ // 강화 설명이 실행되어야 한다
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_EquipmentUpgrade);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 강화 설명이 실행 가능하다
				return true;
			} // 강화 설명 실행 가능하니 보자
		}
        if ((JCNetworkManager.Instance.m_Tutorial & 2097152) == 0)
        { // 대장간 설명이 실행되어야 한다
            int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Forge);
            if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
            { // 대장간 설명이 실행 가능하다
                return true;
            } // 대장간 설명 실행 가능하니 보자
        }
		if ((JCNetworkManager.Instance.m_Tutorial & 4194304) == 0)
		{ // 탐험 설명이 실행되어야 한다
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Explore);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 탐험 설명이 실행 가능하다
				return true;
			} // 탐험 설명 실행 가능하니 보자
		}
		if ((JCNetworkManager.Instance.m_Tutorial & 16384) == 0)
		{ // Raid 설명이 실행되어야 한다
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Raid);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // Raid 설명이 실행 가능하다
				return true;
			} // Raid 설명 실행 가능하니 보자
		}
		// This if has no braces and governs the whole block below, so the content check runs only
		// while bit 262144 is clear.
		if ((JCNetworkManager.Instance.m_Tutorial & 262144) == 0)
			if ( LobbyUI.IsContentsEnable(11) )	
			{
				int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Conquest);
				if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
				{ 
					return true;
				} 
			}
		if ((JCNetworkManager.Instance.m_Tutorial & 16777216) == 0)
		{ // 오팔 설명이 실행되어야 한다
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_DailyDungeon);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 오팔 설명이 실행 가능하다
				return true;
			} // 오팔 설명 실행 가능하니 보자
		}
		if ((JCNetworkManager.Instance.m_Tutorial & 524288) == 0)
		{ // 신규 별자리 스타트 튜토리얼이 실행되어야 한다
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Season2);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 신규 별자리 스타트 튜토리얼이 실행 가능하다
				return true;
			} // 신규 별자리 스타트 튜토리얼 실행 가능하니 보자
		}
		return false;
	}

	/// <summary>
	/// Opens the first pending tutorial whose conditions hold and returns true. Bits are tried in a
	/// fixed priority order, from the stage tutorials down to the season 2 start. With bGame true
	/// only stage0 is tried, over an active GameUI; every lobby step needs an active LobbyUI.
	/// Returns false early when a tutorial is visible or m_bBlock is set, and, outside the game,
	/// when the material dungeon or PvP selection screen is open.
	/// </summary>
	static public bool ExecuteEvent( bool bGame)
	{
		if( m_bVisible == true)
		{
			return false;
		}
		if( m_bBlock == true)
		{
			return false;
		}
		if(bGame == false)
		{
			if(UIManager.Instance().GetUI( "MaterialDungeonselUI" ) != null)
				return false;
			if(UIManager.Instance().GetUI( "PvpSelUI" ) != null)
				return false;
		}

		// Force mode lets stage0 run again even when bit 4 is already set.
		if ((IsForceMode() == ETutorialType.ETutorialType_Stage0) ||
			((JCNetworkManager.Instance.m_Tutorial & 4) == 0 ))
		{
			UIBase pUIGame = UIManager.Instance().GetUI( "GameUI" );

			if( pUIGame != null && (pUIGame.GetActive() == true) && (Open( "stage0" , pUIGame ) == true) )
			{
				m_iStep = ETutorialType.ETutorialType_Stage0;
				return true;
			}
		}

		// In-game calls stop here, so lobby tutorials never open from the game screen.
		if( bGame == true ) 
		{
			return false;
		}

		if( IsForceMode() == ETutorialType.ETutorialType_Stage1 || (JCNetworkManager.Instance.m_Tutorial & 64) == 0)
		{
			UIBase pUILobby = UIManager.Instance().GetUI( "LobbyUI" );

			if( pUILobby != null && (pUILobby.GetActive() == true))
			{
				// m_iStoryCount chooses the script part: below 2 opens stage1, 2 opens stage1_1
				// and 3 opens stage1_2. At 4 or more nothing opens and the check falls through to
				// bit 128.
				if (JCNetworkManager.Instance.m_iStoryCount < 2)
				{
					// Experience is reset and the result screen is primed to show 6 gained of 6
					// total. These values are written before Open is tried.
					JCNetworkManager.Instance.m_UserEXP = 0;
					GameResultUI.m_iTutorialGetEXP = 6;
					GameResultUI.m_iTutorialTotalEXP = 6;
					if( Open( "stage1" , pUILobby ) == true )
					{
						m_iStep = ETutorialType.ETutorialType_Stage1;
						return true;
					}
				}
				else if (JCNetworkManager.Instance.m_iStoryCount == 2)
				{
					if (Open("stage1_1", pUILobby) == true)
					{
						m_iStep = ETutorialType.ETutorialType_Stage1;
						return true;
					}
				}
				else if (JCNetworkManager.Instance.m_iStoryCount == 3)
				{
					if (Open("stage1_2", pUILobby) == true)
					{
						m_iStep = ETutorialType.ETutorialType_Stage1;
						return true;
					}
				}
			}
		}

		if( (JCNetworkManager.Instance.m_Tutorial & 128) == 0)
		{
			UIBase pUILobby = UIManager.Instance().GetUI( "LobbyUI" );

			if( pUILobby != null && (pUILobby.GetActive() == true))
			{
				JCNetworkManager.Instance.m_UserEXP = 6; // 처음에는 6이 된다
				GameResultUI.m_iTutorialGetEXP = 6;
				GameResultUI.m_iTutorialTotalEXP = 12;
                // Seeds local stage records, a score of 3 for stage index 1, before the stage2
                // script runs.
                JCNetworkManager.Instance.CreateStagePlayInfo(0);
                JCNetworkManager.Instance.SetStageScore(1, 3);
				if( Open( "stage2" , pUILobby ) == true )
				{
					m_iStep = ETutorialType.ETutorialType_Stage2;
					return true;
				}
			}
		}

		if( (JCNetworkManager.Instance.m_Tutorial & 8) == 0)
		{
			UIBase pUILobby = UIManager.Instance().GetUI( "LobbyUI" );

			if( pUILobby != null && (pUILobby.GetActive() == true))
			{
				// Unlike stage2, the experience values here are written only after Open succeeds.
				if( Open( "upgrade" , pUILobby ) == true )
				{
					JCNetworkManager.Instance.m_UserEXP = 6; // 먼저 한 것 처럼 만들었다
					GameResultUI.m_iTutorialGetEXP = 6;
					GameResultUI.m_iTutorialTotalEXP = 12;
					if( pUILobby.GetParentUI() != null )
					{
						// The true argument includes inactive children, so hidden sprites named
						// HeroNew under the lobby's parent are found and switched on.
						UISprite[] spriteList = pUILobby.GetParentUI().GetComponentsInChildren<UISprite>(true);
						int i; 
						for(i = 0; i < spriteList.Length; i++)
						{
							if(spriteList[i].name == "HeroNew")
							{
								spriteList[i].gameObject.SetActive(true);
							}
						} // spriteList
					}
					m_iStep = ETutorialType.ETutorialType_Upgrade;
					return true;
				}
			}
		}

		if( (JCNetworkManager.Instance.m_Tutorial & 16) == 0)
		{
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_SkillUpgrade);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 오픈 레벨에 도달했다
				LobbyUI pUILobby = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );

				if( pUILobby != null && (pUILobby.GetActive() == true))
				{
					if( Open( "skill_lobby" , pUILobby ) == true )
					{
						m_iStep = ETutorialType.ETutorialType_Skill;
						return true;
					}
				}
			}
		}

		if( (JCNetworkManager.Instance.m_Tutorial & 1024) == 0)
		{
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Arena);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 오픈 레벨에 도달했다
				UIBase pUILobby = UIManager.Instance().GetUI( "LobbyUI" );

				if( pUILobby != null && (pUILobby.GetActive() == true))
				{
					if( Open( "arena" , pUILobby ) == true )
					{
						m_iStep = ETutorialType.ETutorialType_Arena;
						return true;
					}
				}
			}
		}

		if ((JCNetworkManager.Instance.m_Tutorial & 67108864) == 0)
		{
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_WorldArena);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 오픈 레벨에 도달했다
				LobbyUI	pUILobby = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );

				// Every condition must hold before the request is sent. The check flag is set
				// first, so a later call cannot send a second request.
				if ((pUILobby != null)&&(m_bWorldArenaCheck == false)
					&& DataManager.Instance().IsKoreaTimeRange( 3, 50, 4, 32 ) == false
					&& LobbyUI.IsContentsEnable(10)
					&& (pUILobby.CheckLockState(ELobbyOpenUIType.WORLDARENA, false, null) > 0)
					&& (JCNetworkManager.Instance.IsPlayWorldArena() == true)
					&& (JCNetworkManager.Instance.m_pWorldArenaInfo.m_WorldArenaCoin > 0)
					)
				{ // 나라별 오픈시간이 아니다 - 통과해야만 패킷을 보내볼수 있다
					m_bWorldArenaCheck = true;
					// The reply comes back through this callback, so this branch never returns
					// true itself and checking continues with the next bits. The pvp script opens
					// only if the reply has no error and the lobby is still active by then.
					JCNetworkManager.Instance.SendWorldArenaEnterReq(delegate(short sError) {
						if (sError == 0)
						{
							UIBase pLobbyUI = UIManager.Instance().GetUI("LobbyUI");
							if ((pLobbyUI != null) && (pLobbyUI.GetActive() == true))
							{
								if (Open("pvp", pLobbyUI) == true)
								{
									m_iStep = ETutorialType.ETutorialType_WorldArena;
								}
							}
						}
						else
						{ // 월드아레나 오류가 나면 튜토리얼은 멈추고 팝업도 띄워주지 않는다
							m_bForceNotPopup = true;
						}
					});
				}
			}
		}

		if( (JCNetworkManager.Instance.m_Tutorial & 33554432 ) == 0)
		{
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Mine);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 오픈 레벨에 도달했다
				UIBase pUILobby = UIManager.Instance().GetUI( "LobbyUI" );

				if( pUILobby != null && (pUILobby.GetActive() == true))
				{
					if( Open( "mine" , pUILobby ) == true )
					{
						m_iStep = ETutorialType.ETutorialType_GoldMine;
						return true;
					}
				}
			}
		}

		// The dungeon step also requires a non-negative open dungeon slot, matching
		// IsExecuteEvent.
		if( (JCNetworkManager.Instance.m_Tutorial & 2048) == 0 && (JCNetworkManager.Instance.GetOpenDungeonSlot() >= 0))
		{
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Dungeon);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 오픈 레벨에 도달했다
				UIBase pUILobby = UIManager.Instance().GetUI( "LobbyUI" );

				if( pUILobby != null && (pUILobby.GetActive() == true))
				{
					if( Open( "dungeon" , pUILobby ) == true )
					{
						m_iStep = ETutorialType.ETutorialType_Dungeon;
						return true;
					}
				}
			}
		}

		if( (JCNetworkManager.Instance.m_Tutorial & 4096) == 0)
		{
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_EquipmentUpgrade);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 오픈 레벨에 도달했다
				UIBase pUILobby = UIManager.Instance().GetUI( "LobbyUI" );

				if( pUILobby != null && (pUILobby.GetActive() == true))
				{
					if (Open("reinforce", pUILobby) == true)
					{
                        m_iStep = ETutorialType.ETutorialType_Reinforce;
						return true;
					}
				}
			}
		}

        if ((JCNetworkManager.Instance.m_Tutorial & 2097152) == 0)
        {
            int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Forge);
            if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
            { // 오픈 레벨에 도달했다
                UIBase pUILobby = UIManager.Instance().GetUI("LobbyUI");

                if (pUILobby != null && (pUILobby.GetActive() == true))
                {
                    if (Open("forge", pUILobby) == true)
                    {
                        m_iStep = ETutorialType.ETutorialType_Forge;
                        return true;
                    }
                }
            }
        }
        

        if( (JCNetworkManager.Instance.m_Tutorial & 4194304) == 0)
		{
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Explore);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 오픈 레벨에 도달했다
				UIBase pUILobby = UIManager.Instance().GetUI( "LobbyUI" );

				if( pUILobby != null && (pUILobby.GetActive() == true))
				{
					if( Open( "explore" , pUILobby ) == true )
					{
						m_iStep = ETutorialType.ETutorialType_Explore;
						return true;
					}
				}
			}
		}

		if( (JCNetworkManager.Instance.m_Tutorial & 16384) == 0)
		{
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Raid);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 오픈 레벨에 도달했다
				UIBase pUILobby = UIManager.Instance().GetUI( "LobbyUI" );

				if( pUILobby != null && (pUILobby.GetActive() == true))
				{
					if( Open( "raid" , pUILobby ) == true )
					{
						m_iStep = ETutorialType.ETutorialType_Raid;
						return true;
					}
				}
			}
		}

		// 하늘탑
		if ((JCNetworkManager.Instance.m_Tutorial & 262144) == 0)
			if ( LobbyUI.IsContentsEnable(11) )
			{
				int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Conquest);
				if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
				{ 
					UIBase pUILobby = UIManager.Instance().GetUI( "LobbyUI" );
					if( pUILobby != null && (pUILobby.GetActive() == true))
					{
						if( Open( "tower" , pUILobby ) == true )
						{
							m_iStep = ETutorialType.ETutorialType_SkyTower;
							return true;
						}
					}
				}
			}

		if( (JCNetworkManager.Instance.m_Tutorial & 16777216) == 0)
		{
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_DailyDungeon);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 오픈 레벨에 도달했다
				UIBase pUILobby = UIManager.Instance().GetUI( "LobbyUI" );

				if( pUILobby != null && (pUILobby.GetActive() == true))
				{
					if( Open( "opal" , pUILobby ) == true )
					{
						m_iStep = ETutorialType.ETutorialType_OpalMine;
						return true;
					}
				}
			}
		}

		if( (JCNetworkManager.Instance.m_Tutorial & 524288) == 0)
		{
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Season2);
			if ((iOpenStartLevel > 0) && (JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 오픈 레벨에 도달했다
				UIBase pUILobby = UIManager.Instance().GetUI( "LobbyUI" );

				if( pUILobby != null && (pUILobby.GetActive() == true))
				{
					if( Open( "newstage_1" , pUILobby ) == true )
					{
						m_iStep = ETutorialType.ETutorialType_Season2;
						return true;
					}
				}
			}
		}

		// Reached only when nothing opened; clears any leftover stage-talk flag.
		m_bStageTalkMode = false;
		return false;
	}

	/// <summary>
	/// Writes three fixed units into the local character dictionary, with settings that depend on
	/// the first pending stage. Before stage0 all three have 0 experience, a slot value of 0 and no
	/// leader. Before stage1, only while m_iStoryCount is below 2, the third gets slot value 1 and
	/// leadership. Before stage2 each has 51 experience, slot values 1 to 3, and the third leads.
	/// Once bits 4, 64 and 128 are all set nothing is written.
	/// </summary>
	static public void ExecutePreEvent()
	{
        if ((JCNetworkManager.Instance.m_Tutorial & 4) == 0)
        {
            AddCharacterUnit(1029, 0, 0, false);
            AddCharacterUnit(1021, 0, 0, false);
            AddCharacterUnit(1008, 0, 0, false);
        }
        else
        {
            if ((JCNetworkManager.Instance.m_Tutorial & 64) == 0)
            {
                if (JCNetworkManager.Instance.m_iStoryCount < 2)
                {
                    AddCharacterUnit(1029, 0, 0, false);
                    AddCharacterUnit(1021, 0, 0, false);
                    AddCharacterUnit(1008, 0, 1, true);
                }
            }
            else
            {
                if ((JCNetworkManager.Instance.m_Tutorial & 128) == 0)
                {
                    AddCharacterUnit(1029, 51, 1, false);
                    AddCharacterUnit(1021, 51, 2, false);
                    AddCharacterUnit(1008, 51, 3, true);
                }
            }
        }
	}

	/// <summary>
	/// Opens the skill script over a character info screen when bit 16 is clear and the user level
	/// has reached the skill upgrade open level. It does nothing while a tutorial is visible, for a
	/// null or inactive screen, or when the screen is on tab index 1.
	/// </summary>
	static public bool	ExecuteSkill( CharacterInfoUI pUI )
	{
		if( m_bVisible == true)
		{
			return false;
		}

		if( pUI == null || (pUI.GetActive() == false))
		{
			return false;
		}
		
		if( pUI.m_iTabIndex == 1)
		{
			return false;
		}

		if( (JCNetworkManager.Instance.m_Tutorial & 16) == 0) 
		{
			int iOpenStartLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_SkillUpgrade);
			if ((JCNetworkManager.Instance.m_UserLevel >= iOpenStartLevel))
			{ // 오픈 레벨에 도달했다
				if( Open( "skill" , pUI ) == true )
				{
					m_iStep = ETutorialType.ETutorialType_Skill;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Runs only on the first draw result, and only when GotchaUI is open on a character box with
	/// the normal open type and bit 256 is clear.
	/// </summary>
	static public bool	ExecuteGotcha( GotchaResultUI pUI )
	{
		if( m_bVisible == true)
		{
			return false;
		}

		if( pUI == null || (pUI.GetActive() == false))
		{
			return false;
		}

        if (pUI.IsFirstGatcha() == false)
		{
			return false;
		}

		GotchaUI pGotchaUI = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");
		if (pGotchaUI != null && pGotchaUI.GetRandomBoxType() == ERandomBoxType.ERandomBoxType_Character && pGotchaUI.GetOpenType() == EOpenType.EOpenType_Normal)
		{
			if( (JCNetworkManager.Instance.m_Tutorial & 256) == 0) 
			{
				if( Open( "gotcha" , pUI ) == true )
				{
					m_iStep = ETutorialType.ETutorialType_Gotcha;
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Opens the evolve script when bit 32768 is clear and the player holds enough material for the
	/// next rarity. The material is looked up by the client character ID, and the requirement row
	/// by the character's tier.
	/// </summary>
	static public bool	ExecuteEvolveCharacter( JCItemCharacter pServerData, CharacterData pClientData, CharacterInfoUI pUI )
	{
		if( m_bVisible == true)
		{
			return false;
		}

		if( pUI == null || (pUI.GetActive() == false))
		{
			return false;
		}

		if( pServerData == null)
		{
			return false;
		}

		if( (JCNetworkManager.Instance.m_Tutorial & 32768) == 0) 
		{
			UpRareCharacterRequirement pEvolveData = DataManager.Instance().GetCharacterUpRareRequirement( pClientData.iTear );
			if( pEvolveData != null)
			{
				int iNeedReqCount = 0;
				int iHaveReqCount = 0;
				JCItemMaterial pReqData = JCNetworkManager.Instance.GetItemMaterialInfo( pClientData.iID );
				if( pReqData != null)
				{
					iHaveReqCount = pReqData.m_Count;
				}

				// The requirement table is indexed by the current rarity; at rarity 5 or more
				// iNeedReqCount stays 0, so nothing opens. Example: rarity 2 reads m_ReqCount[2];
				// holding 3 against a need of 3 opens the script.
				if( pServerData.m_Rare < 5)
				{
					iNeedReqCount = pEvolveData.m_ReqCount[ pServerData.m_Rare ];
				}

				if( iNeedReqCount > 0 && (iHaveReqCount >= iNeedReqCount))
				{
					Open( "evolve" , pUI );
					m_iStep = ETutorialType.ETutorialType_Evolve;
					return true;
				}
			}
		}

		return false;
	}

	static public void	ExecuteGuild( GuildUI pUI )
	{
	}

	/// <summary>
	/// When bit 131072 is clear, scans the material inventory and opens the usetime script over the
	/// map start screen as soon as a held material's item data has ID 2000. It then stops scanning.
	/// </summary>
	static public void	ExecuteUseTime( MapStartUI pUI )
	{
		if( m_bVisible == true)
		{
			return;
		}

		if( (JCNetworkManager.Instance.m_Tutorial & 131072) == 0)
		{
			if( pUI == null)
			{
				return ;
			}

			Dictionary<int,JCItemMaterial> pItemList = JCNetworkManager.Instance.GetItemMaterialDic();
			foreach (JCItemMaterial item in pItemList.Values)
			{
				ItemEtcData pClientData = DataManager.Instance().GetItemEtcData( item.m_TID );
				if( pClientData != null)
				{
					if( pClientData.iID == 2000)
					{
						Open( "usetime" , pUI );
						m_iStep = ETutorialType.ETutorialType_UseTime;
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// The script name comes from theme and stage: theme 3, stage 2 gives stage_3_2. The intro flag
	/// mirrors the Open result, so Close knows whether to bring up MapStartUI. If MapSelUI is
	/// absent, a null work UI is passed.
	/// </summary>
	static public bool	ExecuteIntroTalk( int iNowTheme, int iNowStage )
	{
		UIBase pUIMapSel = UIManager.Instance().GetUI("MapSelUI");
		if (Open( "stage_" + iNowTheme + "_" + iNowStage , pUIMapSel) == true) 
		{ 
			m_bIntroTalkMode = true;
			return true;
		}
		else
		{
			m_bIntroTalkMode = false;
			return false;
		}
	}

	/// <summary>
	/// Needs an existing GameUI. Example: theme 1, stage 4, phase 2 opens talk1_4_2. The stage-talk
	/// flag lets Close open the result page after the last talk.
	/// </summary>
	static public bool	ExecuteTalk( int iNowTheme, int iNowStage, int iNowPhase )
	{
		UIBase pUIGame = UIManager.Instance().GetUI("GameUI");
		if (pUIGame != null)
		{
			if (Open("talk" + iNowTheme + "_" + iNowStage + "_" + iNowPhase, pUIGame) == true)
			{ 
				m_bStageTalkMode = true;
				return true;
			}
		}
		m_bStageTalkMode = false;
		return false;
	}

	/// <summary>
	/// A talk can be replayed only for a stage whose stored score is nonzero.
	/// </summary>
	static public bool	IsReplayTalk( int iNowStage )
	{
		if( JCNetworkManager.Instance.GetStageScore(iNowStage) == 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Sets replay mode before Open and passes no work UI. m_bStageTalkMode is set only if Open
	/// succeeds.
	/// </summary>
	static public void	ReplayTalk( int iNowTheme, int iNowStage, int iNowPhase )
	{
		m_bReplayMode = true;
		if( Open( "talk"+iNowTheme+"_"+iNowStage+"_"+iNowPhase , null) == true)
		{ // tutorial
			m_bStageTalkMode = true;		
		}
	}

	/// <summary>
	/// Checks the previous stage's score, so stage 5 is replayable once stage 4 has a nonzero
	/// score. iNowTheme is not used.
	/// </summary>
	static public bool	IsReplayIntro( int iNowTheme, int iNowStage )
	{
		if( JCNetworkManager.Instance.GetStageScore(iNowStage - 1) == 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Replays a stage intro according to the season map the stage belongs to. Stage indices of 1
	/// or less never replay. On season one, qualifying indices select the stage and open IntroUI.
	/// On season two, the stage is selected and the intro talk opens with a shifted theme and
	/// stage.
	/// </summary>
	static public bool	ReplayIntro( int iNowTheme, int iNowStage )
	{
		StageInfo pStageInfo = new StageInfo();  
		
		pStageInfo.m_Theme = iNowTheme;
		pStageInfo.m_Index = iNowStage;
        
		// Stays season one when neither season test matches.
		SeasonMapType currentMapType = SeasonMapType.SeasonOneMap; //현재 스테이지의 시즌
		JCNetworkManager pNetwork = JCNetworkManager.Instance;
		
		if(pNetwork.IsSeaonType(pStageInfo, SeasonMapType.SeasonOneMap) == true)
		{
			currentMapType = SeasonMapType.SeasonOneMap;
		}
		else if(pNetwork.IsSeaonType(pStageInfo, SeasonMapType.SeasonTwoMap) == true)
		{
			currentMapType = SeasonMapType.SeasonTwoMap;
		}
		
		int iScore = pNetwork.GetStageScore(pStageInfo.m_Index);
		
		if( pStageInfo.m_Index > 1)
		{
			if(currentMapType == SeasonMapType.SeasonOneMap)
			{
				// Example: index 21 gives 21 % 10 = 1 and 21 % 120 = 21, so its intro opens. Index
				// 121 gives 121 % 120 = 1 and is skipped.
				if( ( pStageInfo.m_Index % 10 ) == 1 && ( pStageInfo.m_Index % 120 ) != 1)
				{
					pNetwork.m_eStagePlayType = eSelStageType.NormalStage;
					pNetwork.SetSelStage( pStageInfo.m_Index );
					
                    UIManager.Instance().AddUI("IntroUI", null, 0);
                    return true;
				}
			}
			else if(currentMapType == SeasonMapType.SeasonTwoMap)
			{
				pNetwork.m_eStagePlayType = eSelStageType.NormalStage;
				pNetwork.SetSelStage( pStageInfo.m_Index);
				
				// Season two themes are offset by 12, and the stage becomes 1 to 10 within its
				// block of ten. Example: theme 2, index 25 gives theme 14, stage ((25 - 1) % 10) +
				// 1 = 5, so stage_14_5 is opened.
				iNowTheme = (12 + pStageInfo.m_Theme);
				iNowStage = (( pStageInfo.m_Index - 1) % 10) + 1;
				if( ExecuteIntroTalk(iNowTheme,iNowStage) == true)
				{
					return true;
				}
			} // currentMapType
		} // m_Index > 1
		return false;
	}

	/// <summary>
	/// Creates or overwrites a local character entry with baseline values. It sets grade and rarity
	/// 1 and the given experience, and clears all 60 play-slot bytes before setting slot byte 0 for
	/// a leader and byte 1 to iStageSlotCount. Eight skill levels become 1; six requirement entries
	/// and four equipment entries become 0, and the costume is cleared. Returns false if the unit
	/// has no character data or the dictionary is unavailable.
	/// </summary>
	static public bool	AddCharacterUnit( int iUnitID, int iExp, int iStageSlotCount, bool bLeader )
	{
		CharacterData pCD = DataManager.Instance().GetCharacterData( iUnitID );
		if (pCD == null)
		{
			return false;
		}

		Dictionary<int,JCItemCharacter> pCharDic = JCNetworkManager.Instance.GetItemCharacterDic();
		if ( pCharDic == null )
		{
			return false;
		}
	
		int iNamGap = 0;

		JCItemCharacter pCharInfo = null;
		if (!pCharDic.TryGetValue( iUnitID, out pCharInfo ))
		{
			pCharInfo = new JCItemCharacter();
			pCharDic.Add(iUnitID, pCharInfo);
		}
	
		pCharInfo.m_TID = iUnitID;
		pCharInfo.m_Grade = 1;
		pCharInfo.m_Rare = 1;
		pCharInfo.m_EXP = iExp;
		// The loops expect the arrays to already exist with at least 60, 8, 6 and 4 entries,
		// including in a freshly created JCItemCharacter.
		for (iNamGap = 0; iNamGap < 60; iNamGap++)
		{
			pCharInfo.m_PlaySlot[iNamGap] = 0;
		}
		if ( bLeader )
		{
			pCharInfo.m_PlaySlot[0] = 1;
		} // bLeader
		pCharInfo.m_PlaySlot[1] = (byte)iStageSlotCount;
		for (iNamGap = 0; iNamGap < 8; iNamGap++)
		{
			pCharInfo.m_SkillLevel[iNamGap] = 1;
		}
		for (iNamGap = 0; iNamGap < 6; iNamGap++)
		{
			pCharInfo.m_Requirement[iNamGap] = 0;
		}

		for (iNamGap = 0; iNamGap < 4; iNamGap++)
		{
			pCharInfo.m_Equipment[iNamGap].m_TID = 0;
			pCharInfo.m_Equipment[iNamGap].m_UID = 0;
		}

        pCharInfo.m_CostumeTID = 0;

        // The level is derived from the experience written above, and GetChLV also fills the
        // before and next experience bounds.
        pCharInfo.m_Level = (byte)DataManager.Instance().GetChLV(pCharInfo.m_EXP, out pCharInfo.iBeforeExp, out pCharInfo.iNextExp);

		return true;
	}

	/// <summary>
	/// Sets the count rather than adding to it: an entry holding 5 becomes iCount, not 5 + iCount.
	/// A missing entry is created first.
	/// </summary>
	static public bool AddMaterialItem( int iItemID, int iCount)
	{
		Dictionary<int,JCItemMaterial> pMaterialDic = JCNetworkManager.Instance.GetItemMaterialDic();
		if ( pMaterialDic == null )
		{
			return false;
		}
		
		JCItemMaterial pMaterialInfo = null;
		if (!pMaterialDic.TryGetValue( iItemID, out pMaterialInfo ) )
		{
			pMaterialInfo = new JCItemMaterial();
			pMaterialDic.Add( iItemID, pMaterialInfo );
		}
		
		pMaterialInfo.m_TID = iItemID;
		pMaterialInfo.m_Count = iCount;
		return true;
	}

	/// <summary>
	/// Does nothing for an unknown ID or a missing dictionary.
	/// </summary>
	static public void RemoveMaterialItem( int iItemID )
	{
		Dictionary<int,JCItemMaterial> pMaterialDic = JCNetworkManager.Instance.GetItemMaterialDic();
		   if ( pMaterialDic == null )
		{
			return;
		}
		
		JCItemMaterial pMaterialInfo = null;
		if (pMaterialDic.TryGetValue(iItemID, out pMaterialInfo))
		{
			pMaterialDic.Remove(iItemID);
		}
	}
}
