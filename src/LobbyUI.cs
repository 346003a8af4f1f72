using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The lobby hub. It shows the player's nickname, level, experience, energy, gold and gems, the
/// name plates over the team heroes, and one button per lobby content (ELobbyOpenUIType). A button
/// tap, or a tap on the matching 3D object of the lobby map (LobbyScene calls CheckUIObjPush and
/// OpenUI), opens that content. Locked contents (user level below the benefit start level, or
/// switched off by the server's contents data) show a lock and tell the level they open at.
/// SetActive also shows or hides the 3D lobby (LobbyScene.SetActive).
/// </summary>
public class LobbyUI : UIBase
{
	/// <summary>
	/// Kind of the mini-game board event (RecvMiniGameBoardTypeAck); it picks the event screen of
	/// the FAMILYDAY button.
	/// </summary>
	public static EMiniGameBoardType m_MiniGameBoardType = EMiniGameBoardType.EMiniGameBoardType_None;

	/// <summary>
	/// Set once the attendance screen has closed this session; from then on the lobby may show
	/// the limited offers it is asked to show (m_bShowLimitedUICall).
	/// </summary>
	public static bool m_bFristLimitedItemManagerShow = false;

	/// <summary>
	/// Contents switches from the server (RecvContentsDataAck), one byte per contents index; 0 is
	/// off. Before the data arrives every contents counts as on.
	/// </summary>
	private static byte[] s_ContentsEnable = null;

	/// <summary>
	/// Contents index of the world arena and of the conquest in the server's contents data.
	/// </summary>
	public const int CONTENTS_WORLDARENA = 10;
	public const int CONTENTS_CONQUEST = 11;

	/// <summary>
	/// Index that CheckUIObjPush returns when no lobby object was hit.
	/// </summary>
	public const int NONE_OBJECT = (int)ELobbyOpenUIType.MAXCOUNT;

	/// <summary>
	/// Button of each ELobbyOpenUIType in the lobby prefab (null: the contents has no button).
	/// </summary>
	public static readonly string[] BUTTONNAMES = new string[(int)ELobbyOpenUIType.MAXCOUNT]
	{
		"HeroButton",				// HERO
		"AchievementButton",		// ACHIEVEMENT
		null,						// ACHIEVEMENT_DUMY
		"RewardButton",				// REWARD
		"MailButton",				// MAIL
		"FriendButton",				// FRIEND
		"GotchaButton",				// GOTCHA
		"InvenButton",				// INVEN
		"ShopButton",				// SHOP
		"GuildButton",				// GUILD
		"StageButton",				// STAGE
		"ArenaButton",				// ARENA
		"RaidButton",				// RAID
		"DungeonButton",			// DUNGEON
		"DailyDungeonButton",		// DAILYDUNGEON
		"ConquestButton",			// CONQUEST
		"ExploreButton",			// EXPLORE
		"AttendButton",				// ATTEND
		"OptionButton",				// OPTION
		"RankingButton",			// RANKING
		"ConnectionRewardButton",	// CONNECTIONREWARD
		"PackageShopButton",		// PACKAGESHOP
		null,						// LEADERBOARDS
		null,						// ACHIEVEMENTS
		"PurchaseEventButton",		// PURCHASEEVENT
		"MineStageButton",			// MINESTAGE
		"SmithyButton",				// SMITHY
		"EventStageButton",			// EVENTSTAGE
		"LuckyBagButton",			// LUCKYBAG
		"SMissionButton",			// SMISSION
		"WorldArenaButton",			// WORLDARENA
		"Stage2Button",				// STAGE2
		"HaienBlessButton",			// HAIENBLESS
		"CostumeShopButton",		// COSTUMESHOP
		"ThanksGivingButton",		// THANKSGIVING
		"UserEventButton",			// USEREVENT
		"EventShopButton",			// EVENTSHOP
		"FamilyDayButton",			// FAMILYDAY
	};

	/// <summary>
	/// Button that carries each CheckNewUI mark: 0 special mission (JCNetworkManager.NEW_UI),
	/// 1 mail and 2 friend (EMainButton), 3 package mission (ENewType), 4 rewards (PANEL_INDEX).
	/// </summary>
	public static readonly string[] NEWUI_BUTTONNAMES = new string[]
	{
		"SMissionButton", "MailButton", "FriendButton", "HaienBlessButton", "RewardButton"
	};

	/// <summary>
	/// Name plates over the team heroes ("ChInfo1".."ChInfo5"); LobbyScene places them.
	/// </summary>
	public GameObject[] m_pUnitUIInfos = new GameObject[5];
	public ChUIUnitInfo[] m_pChUIUnitInfo = new ChUIUnitInfo[5];

	/// <summary>
	/// The 3D lobby object of each contents; LobbyScene hit-tests m_ObjRoot. Slot 9 (GUILD) is the
	/// guild flag model that LobbyScene hands over through SetUIOpenRoot.
	/// </summary>
	public LobbyOpenUIInfo[] m_pUiOpenInfos = new LobbyOpenUIInfo[(int)ELobbyOpenUIType.MAXCOUNT];

	/// <summary>
	/// Asks the lobby to show the limited offers (LimitedItemManager) once it is free; cleared
	/// when they have been shown.
	/// </summary>
	public bool m_bShowLimitedUICall = false;

	/// <summary>
	/// The summon screen while it is open; GotchaUI clears it when it closes.
	/// </summary>
	public GotchaUI m_pGotchaUI = null;

	UILabel m_pNickNameLabel = null;
	UILabel m_pLevelLabel = null;
	UILabel m_pExpLabel = null;
	UISprite m_pExpGauge = null;
	UILabel m_pEnergyLabel = null;
	UILabel m_pGoldLabel = null;
	UILabel m_pGemLabel = null;
	GameObject m_pSMissionInfoObject = null;

	GameObject[] m_pButtons = new GameObject[(int)ELobbyOpenUIType.MAXCOUNT];
	bool[] m_bLocked = new bool[(int)ELobbyOpenUIType.MAXCOUNT];
	bool m_bLimitedUIShowing = false;
	float m_fRefreshTime = 0.0f;

	/// <summary>
	/// Seconds between two refreshes of the lock states and new marks.
	/// </summary>
	const float REFRESH_INTERVAL = 1.0f;

	/// <summary>
	/// A lobby object grows by this much while it is pressed.
	/// </summary>
	const float PRESS_SCALE = 1.1f;

	/// <summary>
	/// Seconds a "level N" lock notice stays up.
	/// </summary>
	const float LEVELLOCK_TIME = 2.0f;

	#region Contents switches

	public static void SetContentsEnable(byte[] pData)
	{
		if (pData == null)
		{
			s_ContentsEnable = null;
			return;
		}
		s_ContentsEnable = (byte[])pData.Clone();
	}

	public static bool IsContentsEnable(int iIndex)
	{
		if (s_ContentsEnable == null || iIndex < 0 || iIndex >= s_ContentsEnable.Length)
			return true;
		return s_ContentsEnable[iIndex] != 0;
	}

	#endregion

	#region Create / Update

	public override void Create()
	{
		base.Create();

		if (m_pParent == null)
			return;

		m_pNickNameLabel = FindChild<UILabel>("NickNameLabel");
		m_pLevelLabel = FindChild<UILabel>("LevelLabel");
		m_pExpLabel = FindChild<UILabel>("ExpLabel");
		m_pExpGauge = FindChild<UISprite>("ExpGauge");
		m_pEnergyLabel = FindChild<UILabel>("EnergyLabel");
		m_pGoldLabel = FindChild<UILabel>("GoldLabel");
		m_pGemLabel = FindChild<UILabel>("GemLabel");
		m_pSMissionInfoObject = FindChild("SmissionInfo");

		for (int i = 0; i < BUTTONNAMES.Length; i++)
		{
			if (BUTTONNAMES[i] != null)
				m_pButtons[i] = FindChild(BUTTONNAMES[i]);
		}

		for (int i = 0; i < m_pUiOpenInfos.Length; i++)
		{
			m_pUiOpenInfos[i].Init();
			m_pUiOpenInfos[i].m_ObjScale = Vector3.one;
		}

		CreateUnitInfos();

		RefreshInfo();
		RefreshOpenContent(false);
		CheckNewIcon();
	}

	/// <summary>
	/// The prefab holds the plate "ChInfo1"; the other four are copies of it beside it.
	/// </summary>
	void CreateUnitInfos()
	{
		m_pUnitUIInfos[0] = FindChild("ChInfo1");
		if (m_pUnitUIInfos[0] == null)
			return;

		for (int i = 1; i < 5; ++i)
		{
			m_pUnitUIInfos[i] = FindExistingChild(m_pParent, "ChInfo" + (i + 1));
			if (m_pUnitUIInfos[i] != null)
				continue;

			m_pUnitUIInfos[i] = Instantiate(m_pUnitUIInfos[0]) as GameObject;
			if (m_pUnitUIInfos[i] == null)
				continue;

			m_pUnitUIInfos[i].name = "ChInfo" + (i + 1);
			m_pUnitUIInfos[i].transform.parent = m_pUnitUIInfos[0].transform.parent;
			m_pUnitUIInfos[i].transform.localScale = Vector3.one;
		}

		for (int i = 0; i < 5; ++i)
		{
			if (m_pUnitUIInfos[i] == null)
				continue;

			m_pChUIUnitInfo[i] = new ChUIUnitInfo();
			m_pChUIUnitInfo[i].m_pLVLabel = FindChild<UILabel>(m_pUnitUIInfos[i], "ChLevelLabel");
			m_pChUIUnitInfo[i].m_pNameLabel = FindChild<UILabel>(m_pUnitUIInfos[i], "ChNameLabel");
			m_pChUIUnitInfo[i].m_pClassImg = FindChild<UISprite>(m_pUnitUIInfos[i], "ChClassImg");
			// Plates stay hidden until LobbyScene has a hero model under them.
			m_pUnitUIInfos[i].SetActive(false);
		}
	}

	public override bool Update()
	{
		if (GetActive() == false)
			return base.Update();

		RefreshInfo();

		// A guide the player has not had yet starts once the lobby is the screen in front: no screen
		// still loading or waiting for the server (as one a tap just asked for), no menu or popup open.
		UIBase pNoInput = UIManager.Instance().GetUI("NoInput");
		if (TutorialManager.IsExecuteEvent() && CheckNoInput(false) && UIManager.Instance().IsInputPossible()
			&& (pNoInput == null || pNoInput.GetActive() == false)
			&& UIManager.Instance().IsMenuSelUI() && UIManager.Instance().IsExecuteTutorial())
			TutorialManager.ExecuteEvent(false);

		// The summon screen opens hidden and takes over from the lobby once its model has loaded.
		if (m_pGotchaUI != null)
			m_pGotchaUI.CheckLoadModelPossible();

		// Limited offers asked for (AttendUI) are shown once the attendance flow is over.
		if (m_bShowLimitedUICall && m_bFristLimitedItemManagerShow && m_bLimitedUIShowing == false)
		{
			m_bLimitedUIShowing = true;
			LimitedItemManager.Instance().ShowLimitedUI(new ShowLimitedUICallbackFunc(OnShowLimitedUI));
		}

		// The offer window is set up hidden (UICallback_LimitedEdition); it shows over the lobby while on view.
		LimitedEdition pLimited = LimitedItemManager.Instance().GetLimitedEdition();
		if (pLimited != null && LimitedItemManager.Instance().IsView() && pLimited.GetActive() == false)
			pLimited.SetActive(true);

		return base.Update();
	}

	void OnShowLimitedUI(bool bShow)
	{
		m_bLimitedUIShowing = false;
		m_bShowLimitedUICall = false;
	}

	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);

		// The 3D lobby (map, cameras, hero models and the sub menus) follows the lobby screen.
		if (SceneManager.Instance() != null && SceneManager.Instance().IsNowScene(SceneType.EScene_Lobby))
		{
			LobbyScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
			if (pScene != null)
				pScene.SetActive(bActive);
		}

		if (bActive)
		{
			RefreshInfo();
			RefreshOpenContent(false);
			CheckNewIcon();
		}
	}

	#endregion

	#region Player info

	/// <summary>
	/// Nickname, level, experience, energy, gold and gems of the player.
	/// </summary>
	void RefreshInfo()
	{
		JCNetworkManager pNet = JCNetworkManager.Instance;
		if (pNet == null)
			return;

		SetText(m_pNickNameLabel, pNet.GetNickName());
		SetText(m_pLevelLabel, pNet.GetLV().ToString());
		SetText(m_pExpLabel, string.Format("{0}/{1}", pNet.GetNowLevelExp(), pNet.GetNextLevelExp()));
		if (m_pExpGauge != null)
			m_pExpGauge.fillAmount = Mathf.Clamp01(pNet.GetEXPPercent());
		SetText(m_pEnergyLabel, string.Format("{0}/{1}", pNet.GetEnergy(), pNet.GetEnergyMax()));
		if (GameMoney.Instance() != null)
		{
			SetText(m_pGoldLabel, GameMoney.Instance().GamePoint.ToString());
			SetText(m_pGemLabel, GameMoney.Instance().CashPoint.ToString());
		}
	}

	static void SetText(UILabel pLabel, string strText)
	{
		if (pLabel == null)
			return;
		if (strText == null)
			strText = string.Empty;
		if (pLabel.text != strText)
			pLabel.text = strText;
	}

	/// <summary>
	/// The nickname was changed (NickChangeUI).
	/// </summary>
	public void ChangeNickName()
	{
		SetText(m_pNickNameLabel, JCNetworkManager.Instance.GetNickName());
	}

	/// <summary>
	/// The language changed: texts are set again.
	/// </summary>
	public void ReLocalizeUI()
	{
		if (m_pParent != null)
		{
			UILabel[] pLabels = m_pParent.GetComponentsInChildren<UILabel>(true);
			for (int i = 0; i < pLabels.Length; i++)
				pLabels[i].ReLocalizeString();
		}
		RefreshInfo();
		LobbyScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
		if (pScene != null)
			pScene.RefreshCharacterUInfo();
	}

	/// <summary>
	/// Plate iIndex shows a hero's name, level and rarity stars.
	/// </summary>
	public void SetSlotUnitInfo(int iIndex, string strName, int iLevel, int iGradeLV)
	{
		if (iIndex < 0 || iIndex >= 5)
			return;

		if (m_pUnitUIInfos[iIndex] == null || m_pChUIUnitInfo[iIndex] == null)
			return;

		if (m_pChUIUnitInfo[iIndex].m_pLVLabel != null)
			m_pChUIUnitInfo[iIndex].m_pLVLabel.text = DataManager.Instance().GetGameText("Word_LV") + iLevel;
		if (m_pChUIUnitInfo[iIndex].m_pNameLabel != null)
			m_pChUIUnitInfo[iIndex].m_pNameLabel.text = strName;
		if (m_pChUIUnitInfo[iIndex].m_pClassImg != null)
		{
			// Rarity 1 uses "StarSmall3", as on the visit screen.
			m_pChUIUnitInfo[iIndex].m_pClassImg.spriteName = "StarSmall" + (iGradeLV + 2);
			m_pChUIUnitInfo[iIndex].m_pClassImg.MakePixelPerfect();
		}
	}

	public GameObject GetSMissionInfoObject()
	{
		return m_pSMissionInfoObject;
	}

	#endregion

	#region Lock states

	/// <summary>
	/// User level at which contents eType opens (0: always open).
	/// </summary>
	public static int GetOpenLevel(ELobbyOpenUIType eType)
	{
		EUserBenefitType eBenefit;
		switch (eType)
		{
		case ELobbyOpenUIType.ARENA: eBenefit = EUserBenefitType.EUserBenefitType_Arena; break;
		case ELobbyOpenUIType.WORLDARENA: eBenefit = EUserBenefitType.EUserBenefitType_WorldArena; break;
		case ELobbyOpenUIType.RAID: eBenefit = EUserBenefitType.EUserBenefitType_Raid; break;
		case ELobbyOpenUIType.DUNGEON: eBenefit = EUserBenefitType.EUserBenefitType_Dungeon; break;
		case ELobbyOpenUIType.DAILYDUNGEON: eBenefit = EUserBenefitType.EUserBenefitType_DailyDungeon; break;
		case ELobbyOpenUIType.CONQUEST: eBenefit = EUserBenefitType.EUserBenefitType_Conquest; break;
		case ELobbyOpenUIType.EXPLORE: eBenefit = EUserBenefitType.EUserBenefitType_Explore; break;
		case ELobbyOpenUIType.MINESTAGE: eBenefit = EUserBenefitType.EUserBenefitType_Mine; break;
		case ELobbyOpenUIType.GUILD: eBenefit = EUserBenefitType.EUserBenefitType_Guild; break;
		case ELobbyOpenUIType.SMITHY: eBenefit = EUserBenefitType.EUserBenefitType_Forge; break;
		case ELobbyOpenUIType.STAGE2: eBenefit = EUserBenefitType.EUserBenefitType_Season2; break;
		default: return 0;
		}
		return DataManager.Instance().GetUserBenefitStartLevel(eBenefit);
	}

	/// <summary>
	/// Greater than 0 when contents eType is open to the player, 0 when it is locked. A locked
	/// contents tells its opening level when bShowMsg is set: on pView (the lock notice of a sub
	/// menu) if given, else in a popup.
	/// </summary>
	public int CheckLockState(ELobbyOpenUIType eType, bool bShowMsg = false, LevelLockView pView = null)
	{
		if (eType == ELobbyOpenUIType.WORLDARENA && IsContentsEnable(CONTENTS_WORLDARENA) == false)
			return 0;
		if (eType == ELobbyOpenUIType.CONQUEST && IsContentsEnable(CONTENTS_CONQUEST) == false)
			return 0;

		int iOpenLevel = GetOpenLevel(eType);
		if (iOpenLevel <= 0 || JCNetworkManager.Instance.GetLV() >= iOpenLevel)
			return 1;

		if (bShowMsg)
			ShowLevelLock(iOpenLevel, pView);
		return 0;
	}

	void ShowLevelLock(int iOpenLevel, LevelLockView pView)
	{
		string strText = DataManager.Instance().GetWarringText("OpenContentLevel");
		try
		{
			strText = string.Format(strText, iOpenLevel);
		}
		catch (System.FormatException)
		{
		}

		if (pView != null && pView.m_pLevelLockPanel != null)
		{
			pView.m_pLevelLockPanel.SetActive(true);
			if (pView.m_pLevelLockLabel != null)
			{
				pView.m_pLevelLockLabel.text = strText;
				pView.m_pLevelLockLabel.color = Color.white;
			}
			if (pView.m_pLevelLockSprite != null)
				pView.m_pLevelLockSprite.color = Color.white;
			pView.m_fLevelLockOpenTime = LEVELLOCK_TIME;
			return;
		}

		UIManager.Instance().OpenPopup(null, null, strText, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
	}

	/// <summary>
	/// Lock marks and new marks of all contents; with bCheckTime at most once per second (LobbyScene
	/// calls it every frame).
	/// </summary>
	public void RefreshOpenContent(bool bCheckTime)
	{
		if (bCheckTime)
		{
			if (Time.realtimeSinceStartup - m_fRefreshTime < REFRESH_INTERVAL)
				return;
		}
		m_fRefreshTime = Time.realtimeSinceStartup;

		for (int i = 0; i < (int)ELobbyOpenUIType.MAXCOUNT; i++)
		{
			bool bLocked = CheckLockState((ELobbyOpenUIType)i, false, null) <= 0;
			m_bLocked[i] = bLocked;

			if (m_pButtons[i] != null)
				SetActive(FindChild(m_pButtons[i], "LockSprite"), bLocked);

			if (m_pUiOpenInfos[i].m_ObjTop != null)
				m_pUiOpenInfos[i].SetEnabled(!bLocked);
		}

		if (bCheckTime)
			CheckNewIcon();
	}

	#endregion

	#region New marks

	/// <summary>
	/// The new mark iIndex (see NEWUI_BUTTONNAMES) shows or hides.
	/// </summary>
	public void CheckNewUI(int iIndex, bool bNew)
	{
		if (iIndex < 0 || iIndex >= NEWUI_BUTTONNAMES.Length)
			return;
		SetNewIcon(FindChild(NEWUI_BUTTONNAMES[iIndex]), "NewImg", bNew);
	}

	/// <summary>
	/// Every new mark of the lobby again.
	/// </summary>
	public void CheckNewIcon()
	{
		if (m_pParent == null)
			return;

		CheckNewUI((int)JCNetworkManager.NEW_UI.NEW_SMISSION_REWARD, SMissionUI.IsNew(this, GetSMissionInfoObject()));
		CheckNewUI((int)EMainButton.EMainButton_Mail, IsCheckMailNew());
		CheckNewUI((int)EMainButton.EMainButton_Friend, IsCheckFriendNew());
		CheckNewUI((int)ENewType.ENewType_PackageMission, HaienBlessUI.IsNew());
		CheckNewUI((int)PANEL_INDEX.EPANEL_REWARD, RewardUI.IsPosibleAllReward());

		SetButtonNew(ELobbyOpenUIType.HERO, JCNetworkManager.Instance.IsCheckHeroNew());
		SetButtonNew(ELobbyOpenUIType.ACHIEVEMENT, IsCheckTotalMissionNew() || IsCheckDailyMissionNew() || IsCheckGuildMissionNew());
		SetButtonNew(ELobbyOpenUIType.GOTCHA, IsCheckGotchaNew());
		SetButtonNew(ELobbyOpenUIType.ARENA, IsCheckArenaNew() || IsCheckWorldArenaNew());
		SetButtonNew(ELobbyOpenUIType.WORLDARENA, IsCheckWorldArenaNew());
		SetButtonNew(ELobbyOpenUIType.DUNGEON, IsCheckDungeonNew() || IsCheckDailyDungeonNew() || IsCheckGoldDungeonNew());
		SetButtonNew(ELobbyOpenUIType.DAILYDUNGEON, IsCheckDailyDungeonNew());
		SetButtonNew(ELobbyOpenUIType.MINESTAGE, IsCheckGoldDungeonNew());
		SetButtonNew(ELobbyOpenUIType.RAID, IsCheckRaidNew(true));
		SetButtonNew(ELobbyOpenUIType.EXPLORE, JCNetworkManager.Instance.m_bNewExplore && m_bLocked[(int)ELobbyOpenUIType.EXPLORE] == false);
	}

	void SetButtonNew(ELobbyOpenUIType eType, bool bNew)
	{
		GameObject pButton = m_pButtons[(int)eType];
		if (pButton != null)
			SetNewIcon(pButton, "NewImg", bNew);
	}

	bool IsOpen(ELobbyOpenUIType eType)
	{
		return CheckLockState(eType, false, null) > 0;
	}

	/// <summary>
	/// Mail waits, or friend points wait to be taken from the mail box.
	/// </summary>
	public bool IsCheckMailNew()
	{
		JCNetworkManager pNet = JCNetworkManager.Instance;
		if (pNet.m_NormalMailList != null && pNet.m_NormalMailList.Count > 0)
			return true;
		if (pNet.m_PayMailList != null && pNet.m_PayMailList.Count > 0)
			return true;
		if (pNet.m_FriendManager != null)
		{
			foreach (JCFriend pFriend in pNet.m_FriendManager.m_MyFriends.Values)
			{
				if (pFriend != null && (pFriend.m_RecvGivePoint > 0 || pFriend.m_RecvHelpPoint > 0))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Friend requests wait for an answer.
	/// </summary>
	public bool IsCheckFriendNew()
	{
		JCNetworkManager pNet = JCNetworkManager.Instance;
		return pNet.m_FriendManager != null && pNet.m_FriendManager.m_FriendAccepts.Count > 0;
	}

	/// <summary>
	/// The arena is open and was not played today.
	/// </summary>
	public bool IsCheckArenaNew()
	{
		if (IsOpen(ELobbyOpenUIType.ARENA) == false)
			return false;
		ArenaInfo pInfo = JCNetworkManager.Instance.m_pArenaInfo;
		return pInfo != null && pInfo.m_TodayPlayCount == 0;
	}

	/// <summary>
	/// The world arena is open, playable with the current heroes, and a coin is left.
	/// </summary>
	public bool IsCheckWorldArenaNew()
	{
		if (IsOpen(ELobbyOpenUIType.WORLDARENA) == false)
			return false;
		WorldArenaInfo pInfo = JCNetworkManager.Instance.m_pWorldArenaInfo;
		return pInfo != null && pInfo.m_WorldArenaCoin > 0 && JCNetworkManager.Instance.IsPlayWorldArena();
	}

	/// <summary>
	/// A material dungeon is open and has plays left.
	/// </summary>
	public bool IsCheckDungeonNew()
	{
		if (IsOpen(ELobbyOpenUIType.DUNGEON) == false)
			return false;
		JCDungeonData pData = JCNetworkManager.Instance.m_DungeonData;
		if (pData == null || pData.m_DungeonPlayCount == null)
			return false;
		for (int i = 0; i < pData.m_DungeonPlayCount.Length; i++)
		{
			if (pData.m_DungeonPlayCount[i] > 0)
				return true;
		}
		return false;
	}

	/// <summary>
	/// The daily dungeon is open and has plays left.
	/// </summary>
	public bool IsCheckDailyDungeonNew()
	{
		if (IsOpen(ELobbyOpenUIType.DAILYDUNGEON) == false)
			return false;
		JCDailyDungeonData pData = JCNetworkManager.Instance.m_DailyDungeonData;
		return pData != null && pData.m_DailyDungeonPlayCount > 0;
	}

	/// <summary>
	/// The gold dungeon (mine) is open and a mine pickaxe (item 3799) is held.
	/// </summary>
	public bool IsCheckGoldDungeonNew()
	{
		if (IsOpen(ELobbyOpenUIType.MINESTAGE) == false)
			return false;
		return DataManager.Instance().GetHaveNum(3799) > 0;
	}

	/// <summary>
	/// A free summon is ready (normal box with free draws left, or the premium box's timer ran
	/// out).
	/// </summary>
	public bool IsCheckGotchaNew()
	{
		RandomBoxInfo pInfo = JCNetworkManager.Instance.m_RandomBoxInfo;
		if (pInfo == null)
			return false;
		if (pInfo.m_RandomBoxNormalCount > 0 && DataManager.Instance().GetRemainTime(pInfo.m_RandomBoxNormalTime) <= 0)
			return true;
		return DataManager.Instance().GetRemainTime(pInfo.m_RandomBoxPremiumTime) <= 0;
	}

	/// <summary>
	/// A raid has plays left; with bCheckLock only while the raid is open.
	/// </summary>
	public bool IsCheckRaidNew(bool bCheckLock)
	{
		if (bCheckLock && IsOpen(ELobbyOpenUIType.RAID) == false)
			return false;
		JCRaid[] pRaids = JCNetworkManager.Instance.m_pRaidInfos;
		if (pRaids == null)
			return false;
		for (int i = 0; i < pRaids.Length; i++)
		{
			if (pRaids[i] != null && pRaids[i].pData.m_RaidTID > 0 && pRaids[i].m_RaidPlayCount > 0)
				return true;
		}
		return false;
	}

	public bool IsCheckTotalMissionNew()
	{
		return IsAchievementNew(JCNetworkManager.Instance.m_AchievementTotal);
	}

	public bool IsCheckDailyMissionNew()
	{
		return IsAchievementNew(JCNetworkManager.Instance.m_AchievementDaily);
	}

	public bool IsCheckGuildMissionNew()
	{
		if (JCNetworkManager.Instance.m_pMyGuild == null)
			return false;
		return IsAchievementNew(JCNetworkManager.Instance.m_AchievementGuild);
	}

	/// <summary>
	/// Some achievement of pData has reached its goal (its reward waits).
	/// </summary>
	static bool IsAchievementNew(ACHIEVEMENT_DATA[] pData)
	{
		if (pData == null)
			return false;
		for (int i = 0; i < pData.Length; i++)
		{
			if (pData[i].m_CurrentTID != 0 && pData[i].m_CurrentMax > 0 && pData[i].m_CurrentCount >= pData[i].m_CurrentMax)
				return true;
		}
		return false;
	}

	#endregion

	#region 3D lobby objects

	/// <summary>
	/// Name of the 3D lobby object of each contents in the lobby map ("lobby").
	/// </summary>
	public static string GetOpenObjName(ELobbyOpenUIType eType)
	{
		return "Obj_" + eType.ToString();
	}

	/// <summary>
	/// Finds the 3D object of every contents in the lobby map. Slot 9 (GUILD) keeps the guild flag
	/// model that LobbyScene set.
	/// </summary>
	public void SettingOpenUIObj()
	{
		GameObject pMap = null;
		LobbyScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
		if (pScene != null)
			pMap = pScene.GetCurMap();
		if (pMap == null)
			pMap = GameObject.Find("lobby");
		if (pMap == null)
			return;

		Transform[] pChildren = pMap.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < (int)ELobbyOpenUIType.MAXCOUNT; i++)
		{
			if (i == (int)ELobbyOpenUIType.GUILD && m_pUiOpenInfos[i].m_ObjRoot != null)
				continue;

			string strName = GetOpenObjName((ELobbyOpenUIType)i);
			for (int j = 0; j < pChildren.Length; j++)
			{
				if (pChildren[j].name != strName)
					continue;

				SetUIOpenRoot(pChildren[j].gameObject, i);
				m_pUiOpenInfos[i].m_ObjTop = pChildren[j].gameObject;
				m_pUiOpenInfos[i].m_bObjRootActive = pChildren[j].gameObject.activeSelf;
				break;
			}
		}

		RefreshOpenContent(false);
	}

	/// <summary>
	/// pObj is the 3D object that opens contents iIndex.
	/// </summary>
	public void SetUIOpenRoot(GameObject pObj, int iIndex)
	{
		if (iIndex < 0 || iIndex >= m_pUiOpenInfos.Length || pObj == null)
			return;

		m_pUiOpenInfos[iIndex].m_ObjRoot = pObj;
		m_pUiOpenInfos[iIndex].m_ObjScale = pObj.transform.localScale;
		m_pUiOpenInfos[iIndex].m_ObjColider = pObj.GetComponent<Collider>();
		m_pUiOpenInfos[iIndex].m_bObjRootActive = pObj.activeSelf;
	}

	/// <summary>
	/// Index of the contents whose 3D object pHit is (it grows while pressed); NONE_OBJECT (38)
	/// for anything else.
	/// </summary>
	public int CheckUIObjPush(GameObject pHit)
	{
		if (pHit == null)
			return NONE_OBJECT;

		for (int i = 0; i < m_pUiOpenInfos.Length; i++)
		{
			if (m_pUiOpenInfos[i].m_ObjRoot == null || m_pUiOpenInfos[i].m_ObjRoot != pHit)
				continue;

			Vector3 vScale = m_pUiOpenInfos[i].m_ObjScale;
			pHit.transform.localScale = new Vector3(vScale.x * PRESS_SCALE, vScale.y * PRESS_SCALE, vScale.z * PRESS_SCALE);
			return i;
		}
		return NONE_OBJECT;
	}

	/// <summary>
	/// Whether taps on the 3D lobby count: the lobby is shown, nothing else is open above it and no
	/// tutorial runs. bLog prints why not.
	/// </summary>
	public bool CheckNoInput(bool bLog)
	{
		string strWhy = null;
		if (GetActive() == false)
			strWhy = "lobby hidden";
		else if (TutorialManager.IsVisible())
			strWhy = "tutorial";
		else if (UIManager.Instance().IsActiveOne("LobbyUI") == false)
			strWhy = "another screen is open";

		if (strWhy != null && bLog)
			DataManager.Log("LobbyUI no input: " + strWhy);
		return strWhy == null;
	}

	/// <summary>
	/// Keeps each 3D object's shown state and drops the waits of contents whose screen never came.
	/// </summary>
	public void UpdatOpenUI()
	{
		for (int i = 0; i < m_pUiOpenInfos.Length; i++)
		{
			if (m_pUiOpenInfos[i].m_bWaitUI && Time.realtimeSinceStartup - m_pUiOpenInfos[i].m_fStartWaitTime > 5.0f)
				m_pUiOpenInfos[i].m_bWaitUI = false;

			GameObject pRoot = m_pUiOpenInfos[i].m_ObjRoot;
			if (pRoot != null && m_pUiOpenInfos[i].m_ObjColider != null)
				m_pUiOpenInfos[i].m_ObjColider.enabled = pRoot.activeInHierarchy;
		}
	}

	/// <summary>
	/// Opens contents iIndex (ELobbyOpenUIType), as its lobby object or button does.
	/// </summary>
	public void OpenUI(int iIndex)
	{
		if (iIndex < 0 || iIndex >= (int)ELobbyOpenUIType.MAXCOUNT)
			return;

		if (m_pUiOpenInfos[iIndex].m_ObjRoot != null)
			m_pUiOpenInfos[iIndex].m_ObjRoot.transform.localScale = m_pUiOpenInfos[iIndex].m_ObjScale;

		if (m_pUiOpenInfos[iIndex].m_bWaitUI)
			return;

		switch ((ELobbyOpenUIType)iIndex)
		{
		case ELobbyOpenUIType.HERO: OnClickHero(); break;
		case ELobbyOpenUIType.ACHIEVEMENT:
		case ELobbyOpenUIType.ACHIEVEMENT_DUMY: OpenSubUI("AchievementSelUI"); break;
		case ELobbyOpenUIType.REWARD: OnClickReward(); break;
		case ELobbyOpenUIType.MAIL: OnClickMail(); break;
		case ELobbyOpenUIType.FRIEND: OnClickFriend(); break;
		case ELobbyOpenUIType.GOTCHA: OnClickGotcha(); break;
		case ELobbyOpenUIType.INVEN: OnClickInven(true, false); break;
		case ELobbyOpenUIType.SHOP:
		case ELobbyOpenUIType.COSTUMESHOP: OnClickShop(); break;
		case ELobbyOpenUIType.GUILD: OnClickGuild(); break;
		case ELobbyOpenUIType.STAGE: OpenSubUI("ContinentUI"); break;
		case ELobbyOpenUIType.ARENA: OpenSubUI("PvpSelUI"); break;
		case ELobbyOpenUIType.RAID: OnClickRaid(); break;
		case ELobbyOpenUIType.DUNGEON: OpenSubUI("MaterialDungeonselUI"); break;
		case ELobbyOpenUIType.DAILYDUNGEON: OnClickDailyDungeon(null); break;
		case ELobbyOpenUIType.CONQUEST: OnClickConquestNew(); break;
		case ELobbyOpenUIType.EXPLORE: OnClickExploreUI(); break;
		case ELobbyOpenUIType.ATTEND: OpenSubUI("AttendSelUI"); break;
		case ELobbyOpenUIType.OPTION: OpenPopupUI("MenuPopupUI"); break;
		case ELobbyOpenUIType.RANKING: OpenPopupUI("RankingUI"); break;	// the lobby stays under it (its visits hide and show it)
		case ELobbyOpenUIType.CONNECTIONREWARD: OpenPopupUI("ConnectionRewardUI"); break;
		case ELobbyOpenUIType.PACKAGESHOP: OpenPopupUI("PackageShopUI"); break;
		case ELobbyOpenUIType.LEADERBOARDS:
		case ELobbyOpenUIType.ACHIEVEMENTS: break;	// platform game-service pages; none on this client
		case ELobbyOpenUIType.PURCHASEEVENT:
		case ELobbyOpenUIType.EVENTSHOP: OpenPopupUI("PurchaseEventUI"); break;
		case ELobbyOpenUIType.MINESTAGE: OnClickMineStage(false, null); break;
		case ELobbyOpenUIType.SMITHY: OnClickSmithy(); break;
		case ELobbyOpenUIType.EVENTSTAGE: OpenFullUI("EventStartUI", null); break;
		case ELobbyOpenUIType.LUCKYBAG: LimitedItemManager.Instance().AllItemShow(); LimitedItemManager.Instance().ShowLimitedUI(); break;
		case ELobbyOpenUIType.SMISSION: OnClickSMission(); break;
		case ELobbyOpenUIType.WORLDARENA: OnClickWorldArena(null); break;
		case ELobbyOpenUIType.STAGE2: OnClickStage(false, Differ.NONE, SeasonMapType.SeasonTwoMap, null); break;
		case ELobbyOpenUIType.HAIENBLESS: OnClickHaienBless(); break;
		case ELobbyOpenUIType.THANKSGIVING: OpenPopupUI("EventThanksGivingUI"); break;
		case ELobbyOpenUIType.USEREVENT: OpenPopupUI("EventUI"); break;
		case ELobbyOpenUIType.FAMILYDAY: OnClickMiniGame(); break;
		}
	}

	#endregion

	#region Opening screens

	/// <summary>
	/// A sub menu (ContinentUI, PvpSelUI, MaterialDungeonselUI, AchievementSelUI, AttendSelUI) over
	/// the lobby; an open one is shown again.
	/// </summary>
	void OpenSubUI(string strName)
	{
		UIBase pUI = UIManager.Instance().GetUI(strName);
		if (pUI != null)
		{
			pUI.SetActive(true);
			return;
		}
		UIManager.Instance().AddUI(strName, OnSubUI);
	}

	/// <summary>
	/// The dungeon menu picks its window layout before it is shown or refreshed.
	/// </summary>
	static void OnSubUI(UIBase pUI, int iValue)
	{
		MaterialDungeonselUI pMaterial = pUI as MaterialDungeonselUI;
		if (pMaterial != null)
			pMaterial.SettingWindow();
	}

	/// <summary>
	/// A window over the lobby; the lobby stays shown.
	/// </summary>
	void OpenPopupUI(string strName)
	{
		UIManager.Instance().AddUI(strName);
	}

	/// <summary>
	/// A full screen: the lobby hides once it has loaded (the screen shows the lobby again when it
	/// closes), then pCallback runs.
	/// </summary>
	void OpenFullUI(string strName, UICallback pCallback, int iSel = 0)
	{
		UIManager.Instance().AddUI(strName, delegate(UIBase pUI, int iValue)
		{
			if (pUI != null)
				SetActive(false);
			if (pCallback != null)
				pCallback(pUI, iValue);
		}, iSel);
	}

	/// <summary>
	/// Closes the sub menus, before a screen of theirs opens.
	/// </summary>
	void CloseSubUIs()
	{
		string[] pNames = { "ContinentUI", "PvpSelUI", "MaterialDungeonselUI", "AchievementSelUI", "AttendSelUI" };
		for (int i = 0; i < pNames.Length; i++)
		{
			if (UIManager.Instance().GetUI(pNames[i]) != null)
				UIManager.Instance().RemoveUI(pNames[i]);
		}
	}

	/// <summary>
	/// A screen that fills itself in InitUI is filled once it has opened.
	/// </summary>
	static void OnInitUI(UIBase pUI, int iValue)
	{
		if (pUI != null)
			pUI.InitUI();
	}

	static bool IsSuccess(short sError)
	{
		return sError == (short)NetErrorCheck.ERROR_SUCCESS;
	}

	public void OnClickHero()
	{
		LobbyScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
		if (pScene != null)
			pScene.CreateUI(HSceneUI.HEROUI, 0, null);
	}

	/// <summary>
	/// The stage map of season eSeason (STAGE/STAGE2): bBoss opens at the last boss stage, else at
	/// the last cleared one, of difficulty eDiffer (NONE: any).
	/// </summary>
	public void OnClickStage(bool bBoss, Differ eDiffer, SeasonMapType eSeason, LevelLockView pView = null)
	{
		if (eSeason == SeasonMapType.SeasonTwoMap && CheckLockState(ELobbyOpenUIType.STAGE2, true, pView) <= 0)
			return;

		CloseSubUIs();

		LobbyScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
		if (pScene != null)
			pScene.m_eSelSeasonType = eSeason;

		JCNetworkManager.Instance.m_bMineMapMode = false;
		JCNetworkManager.Instance.m_eStagePlayType = eSelStageType.NormalStage;
		// NONE: the map looks its stage up in every difficulty (the second continent has no Normal)
		MapSelUI.SetDiffer(eDiffer);
		MapSelUI.SetChapterAutoPos(bBoss ? ChapterPos.Boss : ChapterPos.Last);

		OpenFullUI("MapSelUI", null);
	}

	/// <summary>
	/// The gold dungeon (mine) map; bBoss opens at the last boss stage.
	/// </summary>
	public void OnClickMineStage(bool bBoss, LevelLockView pView = null)
	{
		if (CheckLockState(ELobbyOpenUIType.MINESTAGE, true, pView) <= 0)
			return;

		CloseSubUIs();

		JCNetworkManager.Instance.m_bMineMapMode = true;
		JCNetworkManager.Instance.m_eStagePlayType = eSelStageType.NormalStage;
		MapSelUI.SetChapterAutoPos(bBoss ? ChapterPos.Boss : ChapterPos.Last);

		OpenFullUI("MapSelUI", null);
	}

	public void OnClickArena(LevelLockView pView)
	{
		if (CheckLockState(ELobbyOpenUIType.ARENA, true, pView) <= 0)
			return;

		CloseSubUIs();
		JCNetworkManager.Instance.SendArenaMainReq(delegate(short sError)
		{
			if (IsSuccess(sError))
				OpenFullUI("ArenaUI", OnInitUI);
		});
	}

	public void OnClickWorldArena(LevelLockView pView)
	{
		if (CheckLockState(ELobbyOpenUIType.WORLDARENA, true, pView) <= 0)
			return;

		CloseSubUIs();
		JCNetworkManager.Instance.SendWorldArenaEnterReq(delegate(short sError)
		{
			if (IsSuccess(sError))
				OpenFullUI("CombineArenaLobbyUI", OnInitUI);
		});
	}

	public void OnClickDungeon(LevelLockView pView)
	{
		if (CheckLockState(ELobbyOpenUIType.DUNGEON, true, pView) <= 0)
			return;

		CloseSubUIs();
		JCNetworkManager.Instance.SendDungeonEnterReq(delegate(short sError)
		{
			if (IsSuccess(sError))
				OpenFullUI("DungeonUI", OnInitUI);
		});
	}

	public void OnClickDailyDungeon(LevelLockView pView)
	{
		if (CheckLockState(ELobbyOpenUIType.DAILYDUNGEON, true, pView) <= 0)
			return;

		CloseSubUIs();
		JCNetworkManager.Instance.SendDailyDungeonEnterReq(delegate(short sError)
		{
			if (IsSuccess(sError))
				OpenFullUI("DailyDungeonUI", OnInitUI);
		});
	}

	public void OnClickRaid()
	{
		if (CheckLockState(ELobbyOpenUIType.RAID, true) <= 0)
			return;
		OpenFullUI("RaidUI", null);
	}

	/// <summary>
	/// The conquest (sky tower) of this client is NewconquestUI; the legacy entry leads there too.
	/// </summary>
	public void OnClickConquest()
	{
		OnClickConquestNew();
	}

	public void OnClickConquestNew()
	{
		if (CheckLockState(ELobbyOpenUIType.CONQUEST, true) <= 0)
			return;

		JCNetworkManager.Instance.SendConquestEnterReq(delegate(short sError)
		{
			if (IsSuccess(sError))
				OpenFullUI("NewconquestUI", OnInitUI);
		});
	}

	public void OnClickExploreUI()
	{
		if (CheckLockState(ELobbyOpenUIType.EXPLORE, true) <= 0)
			return;
		// the ships come first: the explore screen draws them from its first frame
		JCNetworkManager.Instance.SendExploreStatusReq(delegate(short sError)
		{
			if (IsSuccess(sError))
				OpenFullUI("ExploreUI", delegate(UIBase pUI, int iValue)
				{
					OnInitUI(pUI, iValue);
					// its SetActive(true) puts the compasses in the top bar
					if (pUI != null)
						pUI.SetActive(true);
				});
		});
	}

	public void OnClickGuild()
	{
		if (CheckLockState(ELobbyOpenUIType.GUILD, true) <= 0)
			return;
		if (UIManager.Instance().GetUI("GuildUI") != null)
			return;
		OpenFullUI("GuildUI", null);
	}

	public void OnClickFriend()
	{
		OpenPopupUI("FriendUI");
	}

	public void OnClickMail()
	{
		if (UIManager.Instance().GetUI("MailUI") != null)
			return;
		OpenPopupUI("MailUI");
	}

	public void OnClickGotcha()
	{
		if (m_pGotchaUI != null)
			return;
		// GotchaUI hides the lobby itself once its model has loaded.
		UIManager.Instance().AddUI("GotchaUI", delegate(UIBase pUI, int iSel)
		{
			m_pGotchaUI = pUI as GotchaUI;
		});
	}

	/// <summary>
	/// The inventory; bHideLobby hides the lobby under it, bEquipMenu opens the equipment tab.
	/// </summary>
	public void OnClickInven(bool bHideLobby, bool bEquipMenu)
	{
		UICallback pCallback = null;
		if (bEquipMenu)
		{
			pCallback = delegate(UIBase pUI, int iSel)
			{
				InvenUI pInven = pUI as InvenUI;
				if (pInven != null)
					pInven.GoEquipMenu();
			};
		}

		if (bHideLobby)
			OpenFullUI("InvenUI", pCallback);
		else
			UIManager.Instance().AddUI("InvenUI", pCallback);
	}

	/// <summary>
	/// Achievement list of kind eType (from AchievementSelUI).
	/// </summary>
	public void OnClickAchievement(EAchievementMainType eType)
	{
		UIManager.Instance().AddUI("AchievementUI", delegate(UIBase pUI, int iSel)
		{
			AchievementUI pAchievement = pUI as AchievementUI;
			if (pAchievement != null)
				pAchievement.SetAchievementMainType(eType);
		});
	}

	/// <summary>
	/// Attendance calendar, after the server's attendance state has come.
	/// </summary>
	public void OnClickAttend()
	{
		JCNetworkManager.Instance.SendAttendanceReq(delegate(short sError)
		{
			if (IsSuccess(sError))
				UIManager.Instance().AddUI("AttendUI", OnInitUI);
		});
	}

	public void OnClickDailyReset()
	{
		OpenPopupUI("DailyResetUI");
	}

	public void OnClickHaienBless()
	{
		OpenPopupUI("HaienBlessUI");
	}

	/// <summary>
	/// The special mission window; its changes renew the mission button's new mark.
	/// </summary>
	public void OnClickSMission()
	{
		UIManager.Instance().AddUI("SMissionUI", delegate(UIBase pUI, int iSel)
		{
			SMissionUI pSMission = pUI as SMissionUI;
			if (pSMission != null)
				pSMission.SetSmissionButton(this, GetSMissionInfoObject(), m_pButtons[(int)ELobbyOpenUIType.SMISSION]);
		});
	}

	/// <summary>
	/// Daily rewards: with a monthly card running the card's reward screen, else the plain one.
	/// </summary>
	public void OnClickReward()
	{
		JCNetworkManager pNet = JCNetworkManager.Instance;
		bool bMonthly = DataManager.Instance().GetRemainTime(pNet.m_MonthlyCardCashTime) > 0
			|| DataManager.Instance().GetRemainTime(pNet.m_MonthlyCardEnergyTime) > 0;
		OpenPopupUI(bMonthly ? "RewardUI" : "RewardNoMonthUI");
	}

	public void OnClickShop()
	{
		AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (pAllBG != null)
			pAllBG.OpenShopUI(EShopType.EShopType_Lobby);
	}

	public void OnClickSmithy()
	{
		if (CheckLockState(ELobbyOpenUIType.SMITHY, true) <= 0)
			return;
		OpenPopupUI("ForgeUI");
	}

	/// <summary>
	/// The mini-game board event running now (m_MiniGameBoardType).
	/// </summary>
	public void OnClickMiniGame()
	{
		switch (m_MiniGameBoardType)
		{
		case EMiniGameBoardType.EMiniGameBoardType_NewYear: OpenPopupUI("EventNewYearUI"); break;
		case EMiniGameBoardType.EMiniGameBoardType_Moonlight: OpenPopupUI("EventNewYearDiceUI"); break;
		}
	}

	public override void OnClick(GameObject gs)
	{
		if (gs == null || m_bWaitServer)
			return;

		for (int i = 0; i < BUTTONNAMES.Length; i++)
		{
			if (BUTTONNAMES[i] != null && BUTTONNAMES[i] == gs.name)
			{
				SoundManager.Instance().PlayEffect("TOUCH1", false);
				OpenUI(i);
				return;
			}
		}

		switch (gs.name)
		{
		case "MagicSynthesisButton":
			OpenPopupUI("MagicSynthesisUI");
			break;
		case "DailyResetButton":
			OnClickDailyReset();
			break;
		}
	}

	#endregion
}
