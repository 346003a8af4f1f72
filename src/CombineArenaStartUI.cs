/*
 * Drives the world-arena start screen. Create finds the hero button and coin label, attaches a
 * ModeStart helper for the world-arena slot type, and hides the shared top menu. A start request
 * runs as a chain: GameStart, then ModeStart.SendChangeSlot(BattleStart), then
 * SendWorldArenaBattleStartReq(OnEnterWorldArena), then a change to the game scene. Each callback
 * in the chain stops on a nonzero error. Update redraws the coin count every frame. Closing
 * restores the top menu, removes this screen and any open FormationUI, and saves the party when at
 * least one slot is filled.
 */
using UnityEngine;

internal class CombineArenaStartUI : UIBase
{
	// Buttons
	protected UIButton m_pButtonHero;

	// Labels
	protected UILabel m_pPlayCoinLabel;

	// Etc.
	private ModeStart m_pModeStart = new ModeStart();

	public override void Create()
	{
		base.Create();

		// If several children share a matched name, the last one found is the one kept.
		UIButton[] aButton = m_pParent.GetComponentsInChildren<UIButton>(true);
		for(int i = 0; i < aButton.Length; ++i)
		{
			if(aButton[i].name == "HeroButton")
			{
				m_pButtonHero = aButton[i];
				SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
			}
		}

		UILabel[] aLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < aLabel.Length; ++i)
		{
			if(aLabel[i].name == "HonorArenaPoint")
				m_pPlayCoinLabel = aLabel[i];
		}

		m_pModeStart.Create(m_pParent, this);
		m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_WorldArena, false);

		AllBGUI pBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if(pBG != null)
			pBG.SetActiveTopMenu(false);
	}

	/// <summary>
	/// Purchase-popup callback: iSel is read as a PurchaseUIType, and nothing happens unless the
	/// popup really is a PurchaseUI.
	/// </summary>
	public void OnPurchaseUI(UIBase pUI, int iSel)
	{
		PurchaseUI pPopup = pUI as PurchaseUI;

		if(pPopup == null)
			return;

		pPopup.RefreshPurchase((PurchaseUIType)iSel);
	}

	/// <summary>
	/// Dispatches on the clicked object's name; any name not handled here is passed on to
	/// ModeStart, which handles slot and party clicks.
	/// </summary>
	public override void OnClick( GameObject gs ) 
	{
		if (gs.name == "ArenaButton")
		{
			UIManager.Instance().OpenBuyPopup("PurchasePopupUI", EUserActionType.EUserActionType_WorldArenaCoinRecharge);
		}
		else if(gs.name == "CloseButton")
		{
			CloseUI(true);
		}
		else if(gs.name == "StartButton")
		{
			GameStart();
		}
		else if(gs.name == "HeroButton")
		{
			LobbyScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
			pScene.CreateUI(HSceneUI.HEROUI, 0, this);
		}
		else
		{
			m_pModeStart.OnClick(gs);
		}
	}

	public void GameStart(bool bTutorial = false)
	{
		// Checks run in order: a banned hero in the party blocks the start, then a fully empty
		// party blocks it, before coins are looked at.
		if (JCNetworkManager.Instance.IsWorldArenaBanPlaySlot())
		{
			UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_banherojoinmassage"));
			return;
		}
		if (JCNetworkManager.Instance.IsAllEmptyPlaySlot(EPlaySlotType.EPlaySlotType_WorldArena))
		{
			UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("NeedOneParty"));
			return;
		}

		// The tutorial path skips the partial-party confirmation and goes straight to the coin
		// check.
		if(bTutorial == true)
		{
			if(JCNetworkManager.Instance.m_pWorldArenaInfo.m_WorldArenaCoin <= 0)
				UIManager.Instance().OpenBuyPopup("PurchasePopupUI", EUserActionType.EUserActionType_WorldArenaCoinRecharge);
			else
				m_pModeStart.SendChangeSlot(BattleStart);
		}
		else
		{
			// A partly filled party asks for confirmation; pressing OK continues in
			// PopupNeedMoreUnit.
			if(JCNetworkManager.Instance.IsEmptyPlaySlot(EPlaySlotType.EPlaySlotType_WorldArena))
				UIManager.Instance().OpenPopup(PopupNeedMoreUnit, null, DataManager.Instance().GetGameText("notenoughparty"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel);
			else if(JCNetworkManager.Instance.m_pWorldArenaInfo.m_WorldArenaCoin <= 0)
				UIManager.Instance().OpenBuyPopup("PurchasePopupUI", EUserActionType.EUserActionType_WorldArenaCoinRecharge);
			else
				m_pModeStart.SendChangeSlot(BattleStart);
		}
	}

	public void PopupNeedMoreUnit(bool bOK)
	{
		if (!bOK)
			return;

		m_pModeStart.SendChangeSlot(BattleStart);
	}

	/// <summary>
	/// Called once the slot change is answered; the battle-start request is sent only when the
	/// server reports error 0.
	/// </summary>
	public void BattleStart(short sError)
	{
		if(sError != 0)
			return;

		JCNetworkManager.Instance.SendWorldArenaBattleStartReq(OnEnterWorldArena);
	}

	/// <summary>
	/// The parameterless close always takes the return-to-lobby path.
	/// </summary>
	public override bool CloseUI()
	{
		CloseUI(true);
		return true;
	}

	public override bool Update()
	{
		// With 5 or more coins the count is shown with the bracketed markup, e.g. 5 becomes
		// "[1FFFFC]5[FFFFFF]/5". Below 5, e.g. 3, it shows "3/5 (" plus the remaining recovery
		// time.
		if(JCNetworkManager.Instance.m_pWorldArenaInfo.m_WorldArenaCoin >= 5)
			m_pPlayCoinLabel.text = "[1FFFFC]" + JCNetworkManager.Instance.m_pWorldArenaInfo.m_WorldArenaCoin + "[FFFFFF]/" + 5;
		else
			m_pPlayCoinLabel.text = JCNetworkManager.Instance.m_pWorldArenaInfo.m_WorldArenaCoin + "/" + 5 + " (" + DataManager.Instance().GetRemainTimeString(JCNetworkManager.Instance.m_pWorldArenaInfo.m_WorldArenaCoinRecoveryTime) + ")";

		// The hero button is disabled for as long as FormationUI exists, so the hero screen cannot
		// be opened over party editing.
		if(UIManager.Instance().GetUI("FormationUI") != null)
			SetEnabled(m_pButtonHero, false);
		else
			SetEnabled(m_pButtonHero, true);

		m_pModeStart.Update();
		return true;
	}

	/// <summary>
	/// bBack true re-shows the arena lobby; false also removes ALLBG and the lobby, leaving the
	/// arena flow entirely.
	/// </summary>
	public void CloseUI(bool bBack)
	{
		AllBGUI pBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if(pBG != null)
			pBG.SetActiveTopMenu(true);

		UIManager.Instance().RemoveUI("CombineArenaStartUI");

		if(UIManager.Instance().GetUI("FormationUI") != null)
			UIManager.Instance().RemoveUI("FormationUI");

		if(bBack == true)
		{
			CombineArenaLobbyUI pUI = UIManager.Instance().GetUI("CombineArenaLobbyUI") as CombineArenaLobbyUI;
			if(pUI != null)
				pUI.SetActive(true);
		}
		else
		{
			UIManager.Instance().RemoveUI("ALLBG");
			UIManager.Instance().RemoveUI("CombineArenaLobbyUI");

		}

		// Sends the current slots with no callback so the party is saved on any close, but only if
		// at least one slot is filled.
		if (JCNetworkManager.Instance.IsAllEmptyPlaySlot(EPlaySlotType.EPlaySlotType_WorldArena) == false)
			m_pModeStart.SendChangeSlot(null);
	}

	public void OnEnterWorldArena(short sError)
	{
		if (sError != 0)
			return;

		// The mode is recorded on the network manager before the scene switch.
		JCNetworkManager.Instance.m_PlayStageType = EPlaySlotType.EPlaySlotType_WorldArena;

		LoadingScene pLoadingScene = (LoadingScene)SceneManager.Instance().GetScene(SceneType.EScene_Loading);
		if (pLoadingScene != null)
			pLoadingScene.SetMapString("background_challenge");

		SceneManager pSceneManager = SceneManager.Instance();
		if (pSceneManager != null)
			pSceneManager.ChangeScene(SceneType.EScene_Game);
	}

	/// <summary>
	/// On reactivation the top menu is hidden again, ModeStart is flagged to refresh, and the hero
	/// "new" marker is re-evaluated.
	/// </summary>
	public override void SetActive(bool bActive)
	{
		if (bActive == true)
		{
			AllBGUI pBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
			if (pBG != null)
				pBG.SetActiveTopMenu(false);

			m_pModeStart.m_bRefresh = true;

            if (m_pButtonHero != null)
			{
                SetNewIcon(m_pButtonHero.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
            }
		}

		base.SetActive(bActive);
	}

	public void PartyEditButtonTutorial()
	{
		m_pModeStart.OpenFormationUI();
	}
}
