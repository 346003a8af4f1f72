/*
 * Base for the screen shown before a dungeon starts; subclasses supply the slot type and the real
 * GameStart. Create finds the hero button, builds the shared ModeStart helper, passes it the slot
 * and hides the top menu. A start click checks that the party is filled, sends any pending slot
 * change, then calls GameStart. OnEnterDungeon runs on the server reply: it records the slot and
 * stage and switches to the game scene. CloseUI brings the top menu back and closes the formation
 * window.
 */
using UnityEngine;

public class GameStartBase : UIBase
{
	protected ModeStart			m_pModeStart = new ModeStart();
	private DungeonInfo			m_pDInfo;
	private EPlaySlotType		m_eSlot;
	private UIButton			m_pButtonHero;

	/// <summary>
	/// Defaults to the leader slot; Create reads this once, so an override must not rely on fields
	/// set after Create.
	/// </summary>
	virtual protected EPlaySlotType GetSlotType() { return EPlaySlotType.EPlaySlotType_Leader; }

    virtual protected void GameStart() { }

	public override void Create()
	{
		base.Create();

		// The true argument includes inactive children; the loop stops at the first button named
		// HeroButton, and m_pButtonHero stays null if none is found.
		UIButton[] Button = m_pParent.GetComponentsInChildren<UIButton>(true);

		for (int i=0; i<Button.Length; i++)
		{
			if (Button[i].name == "HeroButton")
			{
				m_pButtonHero = Button[i];
				UIBase.SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
				break;
			}
		}

		//------------------------------------------------------------------------------
		m_pModeStart.Create(m_pParent, this);
		//------------------------------------------------------------------------------

		m_eSlot = GetSlotType();
		// SetSlotType changes only m_eSlot afterwards, not the slot already given to ModeStart
		// here.
		m_pModeStart.SetSlotType(m_eSlot);

		AllBGUI pAllBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		
		if (pAllBGUI != null)
		{
			// Hidden while this screen is open; CloseUI shows it again, and SetActive(true) hides
			// it again.
			pAllBGUI.SetActiveTopMenu(false);
		}
	}

	//-------------------------------------------------------------
    // 버튼 클릭 핸들러
	//-------------------------------------------------------------
	virtual protected void GameStartButton()
	{
		// A fully empty party is refused with an OK popup. If no ContinueUI is open, a partly
		// empty party asks for confirmation and continues through PopupNeedMoreUnit. While
		// ContinueUI exists, the partial check is skipped.
		if (JCNetworkManager.Instance.IsAllEmptyPlaySlot(m_eSlot) == true)
		{
			UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("NeedOneParty"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
			return;
		}
		else if (UIManager.Instance().GetUI("ContinueUI") == null)
		{
			if (JCNetworkManager.Instance.IsEmptyPlaySlot(m_eSlot) == true)
			{
				UIManager.Instance().OpenPopup(new PopupCallBack(this.PopupNeedMoreUnit), null, DataManager.Instance().GetGameText("notenoughparty"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel);
				return;
			}
		}
		
		// A pending unit change is sent before the game starts, the same as in PopupNeedMoreUnit.
		if(m_pModeStart != null && m_pModeStart.m_bChangeUnit == true)
		{
			m_pModeStart.SendChangeSlot();
		}
		
		// Empty in this class; subclasses decide what starting means.
		GameStart();
	}

	//-------------------------------------------------------------
	public override void OnClick(GameObject gs)
	{
		if(gs.name == "CloseButton")
		{
			CloseUI();
		}
		else if(gs.name == "StartButton")
		{
			GameStartButton();
		}
		else if (gs.name == "HeroButton")
		{
			//---------------------------------------------------
			// 합성창이 열려 있으면 닫는다
			//---------------------------------------------------
			CharacterInfoUI pInfoUI = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
			
			// When the character info window exists, its combine and location sub-windows are
			// removed and it is hidden before the hero screen opens.
			if (pInfoUI != null)
			{
				CombineUI pCombineUI = UIManager.Instance().GetUI("CombineUI") as CombineUI;

				if (pCombineUI != null)
				{
					UIManager.Instance().RemoveUI("CombineUI");
				}

				LocationUI pLocationUI = UIManager.Instance().GetUI("LocationUI") as LocationUI;

				if (pLocationUI != null)
				{
					UIManager.Instance().RemoveUI("LocationUI");
				}

				pInfoUI.SetActive(false);
			}

			LobbyScene pLobby = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
			pLobby.CreateUI(HSceneUI.HEROUI, 0, this, 0);
		}

		// Runs after every click, including close and start, so ModeStart sees each button as
		// well.
		m_pModeStart.OnClick(gs);
	}

	public void OnEnterDungeon(short sError)
	{
		// Any nonzero error code leaves everything unchanged.
		if (sError != 0)
		{
			return;
		}

		JCNetworkManager.Instance.m_PlayStageType = m_eSlot;

		// With no dungeon info, the stage selection and map name are skipped, but the scene still
		// changes.
		if (m_pDInfo != null)
		{
			JCNetworkManager.Instance.SetSelStage(m_pDInfo.m_Index);
		}
        
		// 로딩 클래스 가져오기
		LoadingScene pLoadingUI = (LoadingScene)SceneManager.Instance().GetScene(SceneType.EScene_Loading);
		
		if (pLoadingUI != null && m_pDInfo != null)
		{
			pLoadingUI.SetMapString(m_pDInfo.m_MapName);
		}
		
		// 씬 변경
		SceneManager kSceneManager = SceneManager.Instance();
		
		if (kSceneManager != null)
		{
			kSceneManager.ChangeScene(SceneType.EScene_Game);
		}
	}

	public override bool CloseUI()
	{
		AllBGUI pAllBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		
		if (pAllBGUI != null)
		{
			pAllBGUI.SetActiveTopMenu(true);
		}
		
		FormationUI pFormUI = (FormationUI)UIManager.Instance().GetUI("FormationUI");

		if (pFormUI != null)
		{
			// Closed first so it can clean up, then removed from the manager.
			pFormUI.CloseUI();
			UIManager.Instance().RemoveUI("FormationUI");
		}
		
		base.CloseUI();
		
		return true;
	}

	public void PopupNeedMoreUnit(bool bOK)
	{
		// Cancel does nothing; only OK sends the change and starts.
		if (false == bOK) return;
		
		// 슬롯 체인지를 서버로 넘겨준다.
		if(m_pModeStart != null && m_pModeStart.m_bChangeUnit == true)
		{
			m_pModeStart.SendChangeSlot();
		}
		
		GameStart();
	}

	//-------------------------------------------------------------------
	//-------------------------------------------------------------------
	public override bool Update()
	{
		m_pModeStart.Update();

		// Checked on every Update, so the hero button is disabled only while the formation window
		// exists.
		if (UIManager.Instance().GetUI("FormationUI") != null)
		{
			SetEnabled(m_pButtonHero, false);
		}
		else
		{
			SetEnabled(m_pButtonHero, true);
		}
		
		return true;
	}

	//-------------------------------------------------------------------
	protected override string GetClassName()
	{
		return string.Empty;
	}

	public void SetSlotType(EPlaySlotType Type)
	{
		m_eSlot = Type;
	}

	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);
		// ModeStart is refreshed on both showing and hiding; only showing hides the top menu.
		m_pModeStart.Refresh();

		if (bActive == true)
		{
			AllBGUI pAllBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
			
			if (pAllBGUI != null)
			{
				pAllBGUI.SetActiveTopMenu(false);
			}
		}
	}
}
