/*
 * Shows the level-up popup and then, one popup at a time, the benefits unlocked at each level
 * gained since the static m_nDefaultLevel. Create reads the current level from JCNetworkManager
 * and fills the level panel with the summed level-up energy and the change in max energy. It also
 * binds the new-menu panel's labels and icon. CloseUI and Update walk the levels above
 * m_nDefaultLevel through BenefitPopUpView, which picks one unshown benefit, has SettingNewMenu
 * fill the panel and flags it in m_bBenefitVew. When no level has anything left, close either
 * removes this UI at once or, during a tutorial event, closes other UIs and lets Update remove it
 * later.
 */
using UnityEngine;
using System.Collections.Generic;




public class UserLevelUpUI : UIBase
{

	/// <summary>
	/// Highest level whose benefits have already been walked through. It is static, so it outlives
	/// each popup instance. Create treats it as the previous level, and the level walks in Update
	/// and CloseUI advance it one level at a time.
	/// </summary>
	public static int m_nDefaultLevel = 0;
	
	//CacheData
	protected UserExpData	m_PrvLvExpData;
	protected UserExpData	m_NowLvExpData;

	//UI Components
	protected UIPanel		m_pUserLevelPanel;
	protected UILabel		m_pUserLevel_LevelLabel;
	protected UILabel		m_pUserLevel_GetCoinLabel;
	protected UILabel		m_pUserLevel_PlayCoinLabel;

	protected UIPanel		m_pNewMenuPanel;
	protected UISprite		m_pNewMenu_IconSprite;
	protected UILabel		m_pNewMenu_InfoLabel;
	protected UILabel		m_pNewMenu_TitleLabel;

	protected GameObject m_pObjectTimeLine;

	/// <summary>
	/// New-menu popup timing: after the popup opens, clicks are ignored for 0.5 s, and after a
	/// close request Update waits a further 0.3 s before moving on.
	/// </summary>
	protected bool			m_bNewMenuClose;
	protected float			m_fNewMenuOpenTime;
	protected float			m_fNewMenuCloseTime;

	protected bool			m_bNewMenuOpenUI;
	protected bool			m_bPopupFxSound;
	protected UI2DEffect	m_pFxUserLevelUp = null;

	/// <summary>
	/// Frame countdown set to 6 by close on the tutorial path. Update removes the UI once it drops
	/// below zero, which is the eighth Update call if the lobby never becomes active first.
	/// </summary>
	protected int m_bLobbyLimitFrame = 0;

	protected bool m_bLobbyUI = false;

	protected bool m_bCloseUI = false;
	/// <summary>
	/// One flag per EUserBenefitType value (cast to int), marking benefits already shown by this
	/// instance so a benefit appears at most once per popup.
	/// </summary>
	bool[] m_bBenefitVew = new bool[30];

	public override void Create()
	{
	


		base.Create();

		//check   
		if ( m_pParent == null )
			return;
		
		// A level of 0 ends Create early, so no widgets or exp data are bound.
		int nLevel = JCNetworkManager.Instance.GetLV();
		if ( nLevel == 0 )
			return;

		// The previous level comes from the static m_nDefaultLevel, not from nLevel - 1, so a jump
		// of several levels is shown as one change.
		m_PrvLvExpData = DataManager.Instance().GetUserExpData(m_nDefaultLevel);
		m_NowLvExpData = DataManager.Instance().GetUserExpData(nLevel);


		if ( m_NowLvExpData == null || m_PrvLvExpData == null )
			return;


		// Finds the child named "TwoButtons" and sets it active only when no tutorial is visible
		// and m_UserLevel is a multiple of 10. The SetActive call after the loop then sets it
		// inactive again.
		Transform[] pTrans = m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < pTrans.Length; i++)
		{
			if (pTrans[i].name == "TwoButtons")
			{
				m_pObjectTimeLine = pTrans[i].gameObject;
				if (TutorialManager.IsVisible() == false)
				{
					if (JCNetworkManager.Instance.m_UserLevel % 10 == 0)
					{
						m_pObjectTimeLine.SetActive(true);
					}
					else
					{
						m_pObjectTimeLine.SetActive(false);
					}
				}
				else
				{
					m_pObjectTimeLine.SetActive(false);
				}
			}
		}
		SetActive(m_pObjectTimeLine, false);

		//get components
		UIPanel[] pPanel = m_pParent.GetComponentsInChildren<UIPanel>(true);
		foreach ( UIPanel panel in pPanel )
		{
			if ( panel.name == "UserLevelPanel" )
			{
				m_pFxUserLevelUp = UIManager.Instance().Create2DEffect("FxUserLevelUp", true);
				if (m_pFxUserLevelUp != null)
				{
					//2d Effect
					Vector3 vPos = GetUIPos(panel.gameObject, "userlevelupui(Clone)");
					// The effect is placed at the parent's position plus the negated panel
					// position, shifted by 640 and 360 and converted by Get2DEffectPosX/Y. Its z
					// comes from the parent's local position.
					UIManager.Instance().SetUI2DEffectPos(	m_pFxUserLevelUp,
															new Vector3(m_pParent.transform.position.x + UIManager.Get2DEffectPosX((int)(-vPos.x) - 640),
																		m_pParent.transform.position.y + UIManager.Get2DEffectPosY((int)(-vPos.y) - 360),
																		m_pParent.transform.localPosition.z));
				}

				m_pUserLevelPanel = panel;
				m_pUserLevelPanel.gameObject.SetActive(true);
				UILabel[] pLabel = m_pUserLevelPanel.GetComponentsInChildren<UILabel>(true);
				foreach (UILabel label in pLabel)
				{
					if (label.name == "LevelLabel")
					{
						m_pUserLevel_LevelLabel = label;
						string text = DataManager.Instance().GetGameText("UserLevelUpUI_UserLevel");							
						if (string.IsNullOrEmpty(text))
							text = "유저레벨 {0}";

						m_pUserLevel_LevelLabel.text = string.Format(text, nLevel);
					}
					else if ( label.name == "GetCoinLabel" )
					{
						m_pUserLevel_GetCoinLabel = label;

						// Sums the level-up energy for every level gained. For example, with
						// m_nDefaultLevel 3 and nLevel 5, the values for levels 4 and 5 are added.
						// The "{0:00}" format pads to two digits, so 7 shows as "07".
						int nBag = 0;
						for(int i = m_nDefaultLevel + 1; i <= nLevel; ++i)
						{
							UserExpData lvExpData = DataManager.Instance().GetUserExpData(i);
							nBag += lvExpData.Benefit[(int)EUserBenefitType.EUserBenefitType_LevelUpEnergy];
						}

						m_pUserLevel_GetCoinLabel.text = string.Format("{0:00}", nBag);
					}
					else if ( label.name == "PlayCoinLabel" )
					{
						m_pUserLevel_PlayCoinLabel = label;
						string text = DataManager.Instance().GetGameText("UserLevelUpUI_MaxEnergy");							
						if (string.IsNullOrEmpty(text))
							text = "MaxEnergy [ffffff]{0:0}▶{1:0}";
						// Formats the old and new max energy into the {0} and {1} slots of the
						// localized or fallback text.
						m_pUserLevel_PlayCoinLabel.text = string.Format(text, m_PrvLvExpData.Benefit[(int)EUserBenefitType.EUserBenefitType_Energy], 
																				m_NowLvExpData.Benefit[(int)EUserBenefitType.EUserBenefitType_Energy]);
					}
					else if ( label.name == "HeroLevelLabel" )
					{
						label.text = string.Empty;
					}
				}
			}
			else if ( panel.name == "NewMenuPanel" )
			{
				m_pNewMenuPanel = panel;
				// Kept hidden until BenefitPopUpView has something to show, which also hides the
				// level panel.
				m_pNewMenuPanel.gameObject.SetActive(false);

				UILabel[] pLabel = m_pNewMenuPanel.GetComponentsInChildren<UILabel>(true);
				foreach ( UILabel label in pLabel )
				{
					if ( label.name == "InfoLabel" )
					{
						m_pNewMenu_InfoLabel = label;
					}
					else if ( label.name == "TitleLabel" )
					{
						m_pNewMenu_TitleLabel = label;
					}
				}

				UISprite[] pSprite = m_pNewMenuPanel.GetComponentsInChildren<UISprite>(true);
				foreach ( UISprite sprite in pSprite )
				{
					if ( sprite.name == "IconSprite" )
					{
						m_pNewMenu_IconSprite = sprite;
					}
				}
			}
		}

		// Resets the popup timing state and clears every shown-benefit flag for this instance.
		m_bNewMenuClose = false;
		m_fNewMenuOpenTime = 0.0f;
		m_fNewMenuCloseTime = 0.0f;
		m_bNewMenuOpenUI = false;

		for(int i = 0 ; i < m_bBenefitVew.Length; ++i)
		{
			m_bBenefitVew[i] = false;
		}
	}

	/// <summary>
	/// Destroys the level-up effect if one is still alive and clears the tutorial no-input flag
	/// that close may have set.
	/// </summary>
	public override void Release()
	{
		if (m_pFxUserLevelUp != null)
		{
			UIManager.Instance().Destroy2DEffect(m_pFxUserLevelUp);
		}
		m_pFxUserLevelUp = null;
		TutorialManager.m_bNoInput = false;
		base.Release();
	}

	/// <summary>
	/// Fills the new-menu panel for one benefit type and reports whether anything was displayed.
	/// Menu-unlock types use localized text with a fallback and a fixed icon. The four capacity
	/// types compare the table value at Lv - 1 with the value at Lv and replace the title. The two
	/// energy types, and any type with no case, return false.
	/// </summary>
	public bool SettingNewMenu(EUserBenefitType eType, int Lv)
	{

		string strText = null;

		if ( m_pNewMenu_IconSprite != null )
		{
			m_pNewMenu_IconSprite.bMakePixelPerfect = true;
		}

		// Default title. The capacity cases below overwrite it with the "LevelUpTitle_Info" text.
		m_pNewMenu_TitleLabel.text = DataManager.Instance().GetGameText("NewMenuOpen");

		switch ( eType )
		{
			case EUserBenefitType.EUserBenefitType_Arena:
			{
				strText = DataManager.Instance().GetGameText("UserLevelUpUI_BenefitType_Arena");							
				if (string.IsNullOrEmpty(strText))
					strText = "결투장 메뉴를 이용할 수 있습니다.";
				m_pNewMenu_InfoLabel.text = strText;
				m_pNewMenu_IconSprite.spriteName = "MenuIcon1";
			}
			return true;
			case EUserBenefitType.EUserBenefitType_SkillUpgrade: 
			{
				strText = DataManager.Instance().GetGameText("UserLevelUpUI_BenefitType_SkillUpgrade");							
				if (string.IsNullOrEmpty(strText))
					strText = "스킬을 강화시킬 수 있습니다.";
				m_pNewMenu_InfoLabel.text = strText;
				m_pNewMenu_IconSprite.spriteName = "MenuIcon2";
			}
			return true;
			case EUserBenefitType.EUserBenefitType_Dungeon:
			{
				strText = DataManager.Instance().GetGameText("UserLevelUpUI_BenefitType_Dungeon");							
				if (string.IsNullOrEmpty(strText))
					strText = "고대의 던전 메뉴를 이용할 수 있습니다.";
				m_pNewMenu_InfoLabel.text = strText;
				m_pNewMenu_IconSprite.spriteName = "MenuIcon3";
			}		
			return true;
			case EUserBenefitType.EUserBenefitType_EquipmentSlot:
			{
				strText = DataManager.Instance().GetGameText("UserLevelUpUI_BenefitType_EquipmentSlot");							
				if (string.IsNullOrEmpty(strText))
					strText = "영웅에게 장비를 장착시킬 수 있습니다.";
				m_pNewMenu_InfoLabel.text = strText;
				m_pNewMenu_IconSprite.spriteName = "MenuIcon4";
			}
			return true;
			case EUserBenefitType.EUserBenefitType_EquipmentUpgrade:
			{
				strText = DataManager.Instance().GetGameText("UserLevelUpUI_BenefitType_EquipmentUpgrade");							
				if (string.IsNullOrEmpty(strText))
					strText = "장비를 강화시킬 수 있습니다.";
				m_pNewMenu_InfoLabel.text = strText;
				m_pNewMenu_IconSprite.spriteName = "MenuIcon5";
			}
			return true;
			case EUserBenefitType.EUserBenefitType_Guild:
			{
				strText = DataManager.Instance().GetGameText("UserLevelUpUI_BenefitType_Guild");							
				if (string.IsNullOrEmpty(strText))
					strText = "길드 메뉴를 이용할 수 있습니다.";
				m_pNewMenu_InfoLabel.text = strText;
				m_pNewMenu_IconSprite.spriteName = "MenuIcon6";
			}
			return true;
			case EUserBenefitType.EUserBenefitType_Conquest:
			{
				strText = DataManager.Instance().GetGameText("UserLevelUpUI_BenefitType_Conquest");							
				if (string.IsNullOrEmpty(strText))
					strText = "천공의 성 메뉴를 이용할 수 있습니다.";
				m_pNewMenu_InfoLabel.text = strText;
				m_pNewMenu_IconSprite.spriteName = "MenuIcon7";
			}
			return true;
			case EUserBenefitType.EUserBenefitType_Raid:
			{
				strText = DataManager.Instance().GetGameText("UserLevelUpUI_BenefitType_Raid");							
				if (string.IsNullOrEmpty(strText))
					strText = "차원의 포식자 메뉴를 이용할 수 있습니다.";
				m_pNewMenu_InfoLabel.text = strText;
				m_pNewMenu_IconSprite.spriteName = "MenuIcon8";
			}
			return true;
			case EUserBenefitType.EUserBenefitType_Explore:
			{
				strText = DataManager.Instance().GetGameText("UserLevelUpUI_BenefitType_Explore");							
				if (string.IsNullOrEmpty(strText))
					strText = "차원탐사 메뉴를 이용할 수 있습니다.";
				m_pNewMenu_InfoLabel.text = strText;
				m_pNewMenu_IconSprite.spriteName = "MenuIcon9";
			}
			return true;
			case EUserBenefitType.EUserBenefitType_Mine:
			{
				strText = DataManager.Instance().GetGameText("UserLevelUpUI_BenefitType_Gold");							
				if (string.IsNullOrEmpty(strText))
					strText = "골드 던전 메뉴를 이용할 수 있습니다.(n)";
				m_pNewMenu_InfoLabel.text = strText;
				m_pNewMenu_IconSprite.spriteName = "MenuIcon10";
			}
			return true;
			case EUserBenefitType.EUserBenefitType_Forge:
			{
				strText = DataManager.Instance().GetGameText("UserLevelUpUI_BenefitType_Forge");							
				if (string.IsNullOrEmpty(strText))
					strText = "대장간 메뉴를 이용할 수 있습니다.(n)";
				m_pNewMenu_InfoLabel.text = strText;
				m_pNewMenu_IconSprite.spriteName = "MenuIcon11";
			}
			return true;
			case EUserBenefitType.EUserBenefitType_DailyDungeon:
			{
				strText = DataManager.Instance().GetGameText("UserLevelUpUI_BenefitType_Weekly_Dungeon");							
				if (string.IsNullOrEmpty(strText))
					strText = "요일 던전 메뉴를 이용할 수 있습니다.(n)";
				m_pNewMenu_InfoLabel.text = strText;
				m_pNewMenu_IconSprite.spriteName = "MenuIcon12";
			}
			return true;
			case EUserBenefitType.EUserBenefitType_WorldArena:
			{
				strText = DataManager.Instance().GetGameText("UserLevelUpUI_BenefitType_Warofhonor");							
				if (string.IsNullOrEmpty(strText))
					strText = "명예의 전장 메뉴를 이용할 수 있습니다.(n)";
				m_pNewMenu_InfoLabel.text = strText;
				m_pNewMenu_IconSprite.spriteName = "MenuIcon13";
			}
			return true;
			case EUserBenefitType.EUserBenefitType_Season2:
			{
				strText = DataManager.Instance().GetGameText("UserLevelUpUI_BenefitType_NewAdventure");							
				if (string.IsNullOrEmpty(strText))
					strText = "새로운 모험 메뉴를 이용할 수 있습니다..(n)";
				m_pNewMenu_InfoLabel.text = strText;
				m_pNewMenu_IconSprite.spriteName = "MenuIcon14";
			}
			return true;
			// Neither energy type is in the lists BenefitPopUpView searches, so these cases only
			// matter for other callers.
			case EUserBenefitType.EUserBenefitType_Energy:
			{
				return false;
			}
			case EUserBenefitType.EUserBenefitType_LevelUpEnergy:
			{
				return false;
			}
			case EUserBenefitType.EUserBenefitType_SkillPointMax:
			{
				// Shows the change from the previous level. For example, at Lv 12 with 20 points
				// at level 11 and 25 at level 12, the text is formatted with 20 and 25. A missing
				// row at either level returns false and shows nothing.
				UserExpData preLvExpData = DataManager.Instance().GetUserExpData(Lv-1);
				if ( preLvExpData == null )
					return false;
				int preValue = preLvExpData.Benefit[(int)eType];
				UserExpData nowLvExpData = DataManager.Instance().GetUserExpData(Lv);
				if ( nowLvExpData == null )
					return false;
				int nowValue = nowLvExpData.Benefit[(int)eType];
				
				strText = DataManager.Instance().GetGameText("LevelUpSkillPoint_Info");
				m_pNewMenu_TitleLabel.text = DataManager.Instance().GetGameText("LevelUpTitle_Info");
				m_pNewMenu_InfoLabel.text = string.Format(strText, preValue, nowValue);
				m_pNewMenu_IconSprite.spriteName = "MenuIcon2";
			}
			return true;
			case EUserBenefitType.EUserBenefitType_InventoryMax:
			{
				UserExpData preLvExpData = DataManager.Instance().GetUserExpData(Lv-1);
				if ( preLvExpData == null )
					return false;
				int preValue = preLvExpData.Benefit[(int)eType];
				UserExpData nowLvExpData = DataManager.Instance().GetUserExpData(Lv);
				if ( nowLvExpData == null )
					return false;
				int nowValue = nowLvExpData.Benefit[(int)eType];

				strText = DataManager.Instance().GetGameText("LevelUpInventory_Info");
				m_pNewMenu_TitleLabel.text = DataManager.Instance().GetGameText("LevelUpTitle_Info");
				m_pNewMenu_InfoLabel.text = string.Format(strText, preValue , nowValue);
				m_pNewMenu_IconSprite.spriteName = "MenuIcon16";
			}
			return true;
		
			case EUserBenefitType.EUserBenefitType_ExploreShipMax:
			{
				UserExpData preLvExpData = DataManager.Instance().GetUserExpData(Lv-1);
				if ( preLvExpData == null )
					return false;
				int preValue = preLvExpData.Benefit[(int)eType];
				UserExpData nowLvExpData = DataManager.Instance().GetUserExpData(Lv);
				if ( nowLvExpData == null )
					return false;
				int nowValue = nowLvExpData.Benefit[(int)eType];

				strText = DataManager.Instance().GetGameText("LevelUpExplore_Info");
				m_pNewMenu_TitleLabel.text = DataManager.Instance().GetGameText("LevelUpTitle_Info");
				m_pNewMenu_InfoLabel.text = string.Format(strText, preValue , nowValue);
				m_pNewMenu_IconSprite.spriteName = "MenuIcon9";
			}
			return true;
			case EUserBenefitType.EUserBenefitType_ConquestResetCount:
			{
				UserExpData preLvExpData = DataManager.Instance().GetUserExpData(Lv-1);
				if ( preLvExpData == null )
					return false;
				int preValue = preLvExpData.Benefit[(int)eType];
				UserExpData nowLvExpData = DataManager.Instance().GetUserExpData(Lv);
				if ( nowLvExpData == null )
					return false;
				int nowValue = nowLvExpData.Benefit[(int)eType];
				
				strText = DataManager.Instance().GetGameText("LevelUpManaStone_Info");
				m_pNewMenu_TitleLabel.text = DataManager.Instance().GetGameText("LevelUpTitle_Info");
				m_pNewMenu_InfoLabel.text = string.Format(strText, preValue , nowValue);
				m_pNewMenu_IconSprite.spriteName = "MenuIcon15";
			}
			return true;
		}

		return false;
	}
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	public override bool Update ()
	{
		// Set by close on the tutorial path. Removal happens as soon as LobbyUI is active, or when
		// the frame countdown runs out.
		if (m_bCloseUI && m_bLobbyUI)
		{
			LobbyUI pLobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
			if (pLobby != null && pLobby.GetActive() == true)
			{
				UIManager.Instance().RemoveUI("UserLevelUpUI");
				return false;
			}
			else
			{
				if (m_bLobbyLimitFrame < 0)
				{
					UIManager.Instance().RemoveUI("UserLevelUpUI");
					return false;
				}
				m_bLobbyLimitFrame--;
			}
		}

		// The flag starts false, so the sound plays on the first Update of each instance.
		if (m_bPopupFxSound == false)
		{
			SoundManager.Instance().PlayEffect("POPUPOPEN_LEVELUP");
			m_bPopupFxSound = true;
		}

		if ( m_bNewMenuOpenUI )
		{

			m_fNewMenuOpenTime += Time.deltaTime;
			if ( m_fNewMenuOpenTime > 0.5f )
			{
				if ( Input.GetMouseButtonDown(0) )
				{
					m_bNewMenuClose = true;
				}
			}

			if ( m_bNewMenuClose )
			{
				m_fNewMenuCloseTime += Time.deltaTime;
				if ( m_fNewMenuCloseTime > 0.3f )
				{

					bool bBenefit = false;
					// Resumes the walk at m_nDefaultLevel + 1. A level with nothing left to show
					// advances m_nDefaultLevel. A level that opened a popup stops the loop without
					// advancing, so its other benefits are checked again after the next close.
					if (m_nDefaultLevel < JCNetworkManager.Instance.GetLV() )
					{
						for(int i = m_nDefaultLevel+1 ; i <= JCNetworkManager.Instance.GetLV(); ++i)
						{
							if (!BenefitPopUpView(i))
							{
								bBenefit = true;
								break;
							}
							m_nDefaultLevel = i;
						}
					}

					// No level had anything left, so the popup sequence ends and the UI closes.
					if (!bBenefit)
					{
						m_nDefaultLevel = JCNetworkManager.Instance.GetLV();
						this.close();						
						return false;
					}

					// A new popup was opened, so its timers start over.
					m_bNewMenuClose = false;
					m_fNewMenuOpenTime = 0.0f;
					m_fNewMenuCloseTime = 0.0f;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Before any benefit popup, this runs the same level walk as Update. If a benefit exists it
	/// opens the first popup, otherwise it closes. With a popup open, it adds deltaTime to the open
	/// timer and requests a close once 0.5 s have passed, leaving Update to advance. It always
	/// returns true.
	/// </summary>
	public override bool CloseUI()
	{
		bool bBenefit = false;
		if ( m_bNewMenuOpenUI )
		{
			m_fNewMenuOpenTime += Time.deltaTime;
			if ( m_fNewMenuOpenTime > 0.5f )
			{
				m_bNewMenuClose = true;					
			}
		}else
		{
			if (m_nDefaultLevel < JCNetworkManager.Instance.GetLV() )
			{
				for(int i = m_nDefaultLevel+1 ; i <= JCNetworkManager.Instance.GetLV(); ++i)
				{
					if (!BenefitPopUpView(i))
					{
						bBenefit = true;
						break;
					}
					m_nDefaultLevel = i;
				}
			}


			if (!bBenefit)
			{
				m_nDefaultLevel = JCNetworkManager.Instance.GetLV();
				this.close();
			}
		}
		return true;
	}

	/// <summary>
	/// m_bCloseUI makes repeated calls no-ops. During a tutorial event, input is blocked and, in
	/// battle (GameUI present), the stage is exited to the lobby. Outside battle, every other UI
	/// except the listed ones is closed, with HeroUI last. Removal is then left to Update.
	/// Otherwise the UI is removed immediately.
	/// </summary>
	public void close()
	{
		if (m_bCloseUI == true)
			return;

		m_bCloseUI = true;
		if(TutorialManager.IsExecuteEvent())
		{
			TutorialManager.m_bNoInput = true;
			if(UIManager.Instance().GetUI("GameUI") != null) // 전투중
			{
				UIManager.Instance().m_pReplayInfo.bExitStage = true;

				SceneManager scene = SceneManager.Instance();
				
				if ( scene != null )
				{
					UIManager.Instance().SetReplayTypeNone();
					scene.ChangeScene(SceneType.EScene_Lobby);
				}
			}
			else
			{
				Dictionary<string, UIBase> dic = UIManager.Instance().GetUIDic();
				// Copies the values into an array so that the dictionary is not being enumerated
				// while the CloseUI calls run.
				UIBase[] uiArr = new UIBase[dic.Count];

				int nIndex = 0;
				foreach(UIBase ui in dic.Values)
				{
					uiArr[nIndex] = ui;
					nIndex++;
				}

				HeroUI pHero = null;
				for(int i = 0; i < uiArr.Length; i++)
				{
					if(uiArr[i].m_strUIPanelName == "ServerReconnectUI")
						continue;
					else if(uiArr[i].m_strUIPanelName == "LobbyUI")
						continue;
					else if(uiArr[i].m_strUIPanelName == "ALLBG")
						continue;
					else if(uiArr[i].m_strUIPanelName == "TutorialUI")
						continue;
					else if(uiArr[i].m_strUIPanelName == "UserLevelUpUI")
						continue;
					else if(uiArr[i].m_strUIPanelName == "HeroUI")
					{
						pHero = uiArr[i] as HeroUI;	// 용병은 CloseUI하면 로비의 용병만 변경해주는 코드로 변경됨
					} 
					else
						uiArr[i].CloseUI();
				}

				if(pHero != null)
					pHero.CloseUI();
			}

			m_bLobbyUI = true;
			m_bLobbyLimitFrame = 6;
		}
		else
		{
			UIManager.Instance().RemoveUI("UserLevelUpUI");
		}
	}

	/// <summary>
	/// Returns false when it opened a benefit popup for level nLv and true when that level has
	/// nothing more to show. Capacity types are checked first, picking the first unshown one whose
	/// table value changed between nLv - 1 and nLv. Menu types are checked next, picking the first
	/// unshown one whose start level equals nLv. SkillPointMax is in both lists, but its flag keeps
	/// it from showing twice.
	/// </summary>
	public bool BenefitPopUpView(int nLv)
	{
		bool bBenefit = false;
		
		int benefitLevel = nLv;

		EUserBenefitType[] arrType = new[]
		{
			EUserBenefitType.EUserBenefitType_Arena
			,EUserBenefitType.EUserBenefitType_SkillUpgrade
			,EUserBenefitType.EUserBenefitType_Dungeon
			,EUserBenefitType.EUserBenefitType_EquipmentSlot
			,EUserBenefitType.EUserBenefitType_EquipmentUpgrade
			,EUserBenefitType.EUserBenefitType_Guild
			,EUserBenefitType.EUserBenefitType_Conquest
			,EUserBenefitType.EUserBenefitType_Raid
			,EUserBenefitType.EUserBenefitType_Explore
			,EUserBenefitType.EUserBenefitType_Mine
			,EUserBenefitType.EUserBenefitType_Forge
			,EUserBenefitType.EUserBenefitType_DailyDungeon
			,EUserBenefitType.EUserBenefitType_WorldArena
			,EUserBenefitType.EUserBenefitType_Season2
			,EUserBenefitType.EUserBenefitType_SkillPointMax
		};
		
		EUserBenefitType[] arrType_sub = new[]
		{
			EUserBenefitType.EUserBenefitType_SkillPointMax
			,EUserBenefitType.EUserBenefitType_InventoryMax
			,EUserBenefitType.EUserBenefitType_ExploreShipMax
			,EUserBenefitType.EUserBenefitType_ConquestResetCount
		};
		
		EUserBenefitType eBenefit = EUserBenefitType.EUserBenefitType_Max;
		
		if (eBenefit == EUserBenefitType.EUserBenefitType_Max)
		{
			//서브 타입에 대해서 검사.
			foreach(var type in arrType_sub)
			{
				{
					if (m_bBenefitVew[(int)type] == false)
					{
						UserExpData  preLvExpData = DataManager.Instance().GetUserExpData(nLv-1);
						if ( preLvExpData == null )
							continue;
						int preValue = preLvExpData.Benefit[(int)type];
						UserExpData nowLvExpData = DataManager.Instance().GetUserExpData(nLv);
						if ( nowLvExpData == null )
							continue;
						int nowValue = nowLvExpData.Benefit[(int)type];


						// An unchanged value is skipped. For example, InventoryMax at 40 for level
						// 9 and 45 for level 10 is picked when nLv is 10.
						if (preValue == nowValue)
						{
							continue;
						}

						//find
						eBenefit = type;
						break;
					}
				}
			}
			
		}
		if (eBenefit == EUserBenefitType.EUserBenefitType_Max)
		{
			//정규 : 정의된 레벨업해서 메뉴가 1:1 매칭되는 타입.의 경우에 대해서 검사

			foreach(var type in arrType)
			{
				{
					if (m_bBenefitVew[(int)type] == false)
					{
						if (benefitLevel == DataManager.Instance().GetUserBenefitStartLevel(type))
						{
							//find
							eBenefit = type;

							break;
						}
					}
				}
			}


		}

		if (eBenefit!=EUserBenefitType.EUserBenefitType_Max)
		{
			// On success, swaps the level panel for the new-menu panel, drops the level-up effect
			// and flags the benefit. It also sets m_bNewMenuOpenUI so Update starts timing clicks.
			if (SettingNewMenu(eBenefit, nLv))
			{
				// 효과 음 	POPUPOPEN_BENEFIT
				SoundManager.Instance().PlayEffect("POPUPOPEN_BENEFIT");

				m_pNewMenuPanel.gameObject.SetActive(true);
				m_pUserLevelPanel.gameObject.SetActive(false);
				if (m_pFxUserLevelUp != null)
				{
					UIManager.Instance().Destroy2DEffect(m_pFxUserLevelUp);
				}
				m_pFxUserLevelUp = null;

				m_bBenefitVew[(int)eBenefit] = true;

				m_bNewMenuOpenUI = true;
			}
			else
			{
				// SettingNewMenu declined the type, so it is reported as nothing shown and is not
				// flagged.
				bBenefit = true;
			}

		}else
		{
			bBenefit = true;
		}

		return bBenefit;
	}

	//Click Callback
	public override void OnClick(GameObject gs)
	{
		// Ignores null objects, objects without a parent, and clicks while m_bWaitServer is set.
		if ( gs == null )
			return;

		if ( gs.transform.parent == null )
			return;

		if ( m_bWaitServer )
			return;

		// The close button hides "TwoButtons" and goes through CloseUI, which either opens the
		// first benefit popup or closes this UI.
		if ( gs.name == "CloseButton" )
		{
			SetActive(m_pObjectTimeLine, false);
			CloseUI();
		}
	}
}
