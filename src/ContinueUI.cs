/*
 * Runs an automatic repeat-play loop on top of other game screens by finding their buttons by
 * GameObject name and calling their OnClick handlers, one step per Update call. Create or
 * SetExploreType calls SettingContinue, which loads the stop settings from ContinueManager, binds
 * the counter labels and buttons under m_pParent, and picks the first step. Each Update then
 * dispatches by m_Type to UpdateMap, UpdateDungeon or UpdateExplore, which advance m_Step or
 * m_ExStep when the expected screen is active and update the five counters in m_iNowAttribute
 * along the way. CheckContinueEnd compares those counters with m_iSettingAttribute before a new
 * run and calls Stop, which swaps the labels, may open a popup, and sets m_bStop so the next
 * Update removes this UI.
 */
using UnityEngine;

public class ContinueUI : UIBase
{
	public enum eContinueStep
	{
		CLICK_FRIENDUI,
		CLICK_MAPSTARTUI,
		CLICK_RESTARTBUTTON
	}

	public enum eExploreContinueStep
	{
		CLICK_EXPLORE,
		CLICK_EXPLORESTARTUI,
		CLICK_EXPLORERESULT
	}

	/// <summary>
	/// Step of the map and dungeon loops; each branch in UpdateMap and UpdateDungeon shows which
	/// screen it waits for, so read the branches rather than the step names. SettingContinue resets
	/// it to CLICK_MAPSTARTUI for non-explore types.
	/// </summary>
	private ContinueUI.eContinueStep m_Step = ContinueUI.eContinueStep.CLICK_MAPSTARTUI;

	private eContinueType m_Type;

	/// <summary>
	/// Step of the explore loop, used only by UpdateExplore; SettingContinue starts it at
	/// CLICK_EXPLORESTARTUI for the two explore types.
	/// </summary>
	private ContinueUI.eExploreContinueStep m_ExStep;

	/// <summary>
	/// Selects which SearchButton UpdateExplore clicks: 1 takes the one under a parent named Info1,
	/// 2 takes one under any other parent. Set by SetExploreType.
	/// </summary>
	private int m_iExploreIndex = 1;

	/// <summary>
	/// Per-Update countdown that holds back a click after a screen appears; the dungeon and explore
	/// loops reset it to 15, so a click comes about 15 Update calls after the screen is seen.
	/// UpdateMap does not use it. Some branches let it fall below zero, which still passes the
	/// greater-than-zero checks.
	/// </summary>
	public int m_iNextFrame = 15;

	private int m_iDungeonIndex;

	/// <summary>
	/// Seconds counted down with scaled Time.deltaTime in the CLICK_EXPLORESTARTUI step; set to 1
	/// after an explore result is quit, so that step waits for both this time and m_iNextFrame.
	/// </summary>
	public float m_fWaitTime;

	private UIButton m_pRePlayButton;

	private UIButton m_pBetteryButton;

	/// <summary>
	/// Last value passed to SetStopButtonActive; Update feeds it to ViewSettingIcon whenever GameUI
	/// is up and no LoadingUI is shown.
	/// </summary>
	private bool m_bRePlayButtonActive = true;

	/// <summary>
	/// Once set by Stop it stays set: Stop and OnClick return early, and the next Update removes
	/// ContinueUI.
	/// </summary>
	private bool m_bStop;

	/// <summary>
	/// Counter labels indexed like m_iNowAttribute; SettingContinue fills them from the CountLabel
	/// under each StopIcon parent, and null entries are skipped when labels are written.
	/// </summary>
	private UILabel[] m_pStateLabel = new UILabel[5];

	/// <summary>
	/// Level read in Create; NowAttributeLevel subtracts it from the current level to get levels
	/// gained.
	/// </summary>
	private int m_iStartUserLevel;

	/// <summary>
	/// Running counters in five slots that CheckContinueEnd reads as levels gained, defeats,
	/// equipment count, battles started and items gained, in that order. SettingContinue zeroes
	/// them each time it configures a type.
	/// </summary>
	private int[] m_iNowAttribute = new int[5];

	/// <summary>
	/// Stop settings from ContinueManager for the current type, in the same slot order. Null until
	/// SettingContinue runs, which is why the counter setters skip the label refresh while it is
	/// null.
	/// </summary>
	private int[] m_iSettingAttribute;

	/// <summary>
	/// Unscaled seconds spent in the current delay; Update ends the delay once this passes 5.
	/// </summary>
	private float m_bDelayTime;

	private bool m_bDelay;

	private UI2DEffect pRePlayButtonEff;

	private UI2DEffect pBetteryButtonEff;

	/// <summary>
	/// Number of explore searches started, raised by UpdateExplore on each SearchButton click;
	/// SetExploreType sets it to 1.
	/// </summary>
	private int m_iExploreCircleCount;

	/// <summary>
	/// Copy of m_iExploreCircleCount from when the battle counter was last raised; comparing the
	/// two lets a retried party step in the same search start a battle without counting it again.
	/// </summary>
	private int m_iBkExploreCircleCount;

	public ContinueUI()
	{
	}

	/// <summary>
	/// Records the starting level, clears the explore and delay state, and configures the loop with
	/// the type ContinueManager reports. Without a parent object it returns before any of this and
	/// SettingContinue is not called.
	/// </summary>
	public override void Create()
	{
		base.Create();
		if (this.m_pParent == null)
		{
			return;
		}
		this.m_iStartUserLevel = JCNetworkManager.Instance.GetLV();
		this.m_iExploreCircleCount = 0;
		this.m_bDelayTime = 0f;
		this.m_bDelay = false;
		eContinueType continueType = ContinueManager.getInstance().GetContinueType();
		// With NONE the loop is not configured here; SetExploreType can configure it later.
		if (continueType != eContinueType.NONE)
		{
			this.SettingContinue(continueType);
		}
	}

	/// <summary>
	/// Configures the UI for one loop type: loads the settings, zeroes the counters, walks every
	/// Transform under m_pParent to bind buttons and labels, packs the visible stop icons into a
	/// row, and sets the first step. NONE and MaxCnt return before anything changes.
	/// </summary>
	private void SettingContinue(eContinueType eType)
	{
		if (eType == eContinueType.NONE || eType == eContinueType.MaxCnt)
		{
			return;
		}
		this.m_Type = eType;
		this.m_iSettingAttribute = ContinueManager.getInstance().GetValue(this.m_Type);
		for (int i = 0; i < this.m_iNowAttribute.Length; i++)
		{
			this.m_iNowAttribute[i] = 0;
		}
		UIAnchor uIAnchor = null;
		UILabel uILabel = null;
		// The true argument includes inactive children, so icons hidden by an earlier call are
		// still found and bound again.
		Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
		// Stop icon parents in display order: slot 0 holds StopIcon5 and slot 4 holds StopIcon1,
		// the reverse of their names.
		Transform[] array = new Transform[5];
		for (int j = 0; j < componentsInChildren.Length; j++)
		{
			UIButton component;
			UILabel component2;
			// Both buttons start hidden; SetStopButtonActive shows them later.
			if ((component = componentsInChildren[j].GetComponent<UIButton>()) != null)
			{
				if (component.name == "RePlay")
				{
					this.m_pRePlayButton = component;
					this.m_pRePlayButton.gameObject.SetActive(false);
				}
				else if (component.name == "Economy")
				{
					this.m_pBetteryButton = component;
					this.m_pBetteryButton.gameObject.SetActive(false);
				}
			}
			else if ((component2 = componentsInChildren[j].GetComponent<UILabel>()) != null)
			{
				string name;
				switch (name = component2.name)
				{
				case "CountLabel":
					// A CountLabel is bound only through its parent's name, so one without a
					// parent is ignored.
					if (!(component2.transform.parent != null))
					{
						break;
					}
					switch (component2.transform.parent.name)
					{
					case "StopIcon1":
						// An icon is hidden when its setting is zero, yet it is still stored for
						// layout and its label still bound, so its counter keeps being written.
						if (this.m_iSettingAttribute[(int)EContinueAttribute.BattleDefeat] == 0)
						{
							component2.transform.parent.gameObject.SetActive(false);
						}
						array[4] = component2.transform.parent;
						this.m_pStateLabel[(int)EContinueAttribute.BattleDefeat] = component2;
						break;
					case "StopIcon2":
						if (this.m_iSettingAttribute[(int)EContinueAttribute.UserLevelUp] == 0)
						{
							component2.transform.parent.gameObject.SetActive(false);
						}
						array[3] = component2.transform.parent;
						this.m_pStateLabel[(int)EContinueAttribute.UserLevelUp] = component2;
						break;
					case "StopIcon3":
						if (this.m_iSettingAttribute[(int)EContinueAttribute.BagFull] == 0)
						{
							component2.transform.parent.gameObject.SetActive(false);
						}
						array[2] = component2.transform.parent;
						this.m_pStateLabel[(int)EContinueAttribute.BagFull] = component2;
						break;
					case "StopIcon4":
						// The battle count icon and the item count icon (StopIcon5) depend on the
						// replay item selection: with iSelItem zero or more only the item icon can
						// show, below zero only the battle icon can.
						if (UIManager.Instance().m_pReplayInfo.iSelItem >= 0 || this.m_iSettingAttribute[(int)EContinueAttribute.BattleCount] == 0)
						{
							component2.transform.parent.gameObject.SetActive(false);
						}
						array[1] = component2.transform.parent;
						this.m_pStateLabel[(int)EContinueAttribute.BattleCount] = component2;
						break;
					case "StopIcon5":
						if (UIManager.Instance().m_pReplayInfo.iSelItem < 0)
						{
							component2.transform.parent.gameObject.SetActive(false);
						}
						array[0] = component2.transform.parent;
						this.m_pStateLabel[(int)EContinueAttribute.GetItemCount] = component2;
						break;
					}
					break;
				case "PlayingLabel":
					// For explore types the explore label is shown instead, and whichever label is
					// shown becomes the anchor target for fxcontinue below.
					if (this.m_Type == eContinueType.CONTINUE_EXPLORE_GOLD_SEA || this.m_Type == eContinueType.CONTINUE_EXPLORE_TIME_MIND)
					{
						component2.gameObject.SetActive(false);
					}
					else
					{
						component2.gameObject.SetActive(true);
						uILabel = component2;
					}
					break;
				case "ExploreLabel":
					if (this.m_Type == eContinueType.CONTINUE_EXPLORE_GOLD_SEA || this.m_Type == eContinueType.CONTINUE_EXPLORE_TIME_MIND)
					{
						component2.gameObject.SetActive(true);
						uILabel = component2;
					}
					else
					{
						component2.gameObject.SetActive(false);
					}
					break;
				}
			}
			else
			{
				string name;
				if ((name = componentsInChildren[j].name) != null && name == "fxcontinue")
				{
					uIAnchor = componentsInChildren[j].GetComponent<UIAnchor>();
				}
			}
		}
		// Layout runs only if all five icon parents were found; otherwise positions stay as placed
		// in the scene.
		bool flag = false;
		for (int k = 0; k < array.Length; k++)
		{
			if (array[k] == null)
			{
				flag = true;
				break;
			}
		}
		if (!flag)
		{
			// Active icons are packed from the x of array[0] with the spacing between StopIcon1
			// and StopIcon2, both read before any move. Example: array[0] at x -200, StopIcon1 at
			// 100 and StopIcon2 at 50 give a step of 50; with only array[0], array[2] and array[4]
			// active they land at -200, -150 and -100, keeping y and z.
			float x = array[0].transform.localPosition.x;
			float num = array[4].transform.localPosition.x - array[3].transform.localPosition.x;
			int num2 = 0;
			for (int l = 0; l < array.Length; l++)
			{
				if (array[l].gameObject.activeSelf)
				{
					array[l].localPosition = new Vector3(x + num * (float)num2, array[l].localPosition.y, array[l].localPosition.z);
					num2++;
				}
			}
		}
		// Makes fxcontinue follow the playing or explore label picked above.
		if (uIAnchor != null && uILabel != null)
		{
			uIAnchor.widgetContainer = uILabel;
		}
		// Map, mine and dungeon start at the friend selection step; explore types start at the
		// search start step, and the other step variable keeps its value.
		if (this.m_Type != eContinueType.CONTINUE_EXPLORE_GOLD_SEA && this.m_Type != eContinueType.CONTINUE_EXPLORE_TIME_MIND)
		{
			this.m_Step = ContinueUI.eContinueStep.CLICK_MAPSTARTUI;
		}
		else
		{
			this.m_ExStep = ContinueUI.eExploreContinueStep.CLICK_EXPLORESTARTUI;
		}
		// Seeds the equipment counter so the labels show the current count before the first run.
		this.SetNowContinueAttribute(EContinueAttribute.BagFull, JCNetworkManager.Instance.GetEquipItemCount());
		this.SettingAttributeLabel();
		// If power saving was left on, it is applied again as soon as the loop is configured.
		if (ContinueManager.getInstance().IsPowerSave())
		{
			GameProcessSetting.getInstance().SettingPowersavingTime(true);
			GameProcessSetting.getInstance().PowersavingLow();
		}
	}

	public eContinueType GetGamePlayType()
	{
		return this.m_Type;
	}

	public void SetDungonType(int iDungeonIdx)
	{
		this.m_iDungeonIndex = iDungeonIdx;
	}

	/// <summary>
	/// Maps 1 and 2 to the two explore types and configures the loop; any other value stores the
	/// index but leaves type and labels as they were. The circle count is then set to 1, and since
	/// the backup count of a new ContinueUI is 0, the first party step raises the battle counter
	/// once.
	/// </summary>
	public void SetExploreType(int iExploreType)
	{
		this.m_iExploreIndex = iExploreType;
		switch (this.m_iExploreIndex)
		{
		case 1:
			this.SettingContinue(eContinueType.CONTINUE_EXPLORE_GOLD_SEA);
			break;
		case 2:
			this.SettingContinue(eContinueType.CONTINUE_EXPLORE_TIME_MIND);
			break;
		}
		this.m_iExploreCircleCount = 1;
	}

	/// <summary>
	/// Shows or hides the RePlay and Economy buttons together with their effects. Does nothing
	/// until SettingContinue has found the RePlay button.
	/// </summary>
	public void SetStopButtonActive(bool bActive)
	{
		if (this.m_pRePlayButton == null)
		{
			return;
		}
		this.m_bRePlayButtonActive = bActive;
		this.m_pRePlayButton.gameObject.SetActive(bActive);
		this.m_pBetteryButton.gameObject.SetActive(bActive);
		if (bActive)
		{
			// Explore types get the search cancel effect; every other type gets the hunt cancel
			// effect.
			switch (this.m_Type)
			{
			case eContinueType.CONTINUE_EXPLORE_GOLD_SEA:
			case eContinueType.CONTINUE_EXPLORE_TIME_MIND:
				this.pRePlayButtonEff = UIManager.Instance().Create2DEffect("FxAutoSearchCancel", true);
				break;
			default:
				this.pRePlayButtonEff = UIManager.Instance().Create2DEffect("FxAutoHuntCancel", true);
				break;
			}
			if (this.pRePlayButtonEff != null)
			{
				// The position comes from the button: its x minus 640 and its negated y minus 360
				// go through Get2DEffectPosX and Get2DEffectPosY, then the parent's local position
				// is added and z is raised by 1. Example: a button at (500, -300) passes -140 and
				// -60.
				UIManager.Instance().SetUI2DEffectPos(this.pRePlayButtonEff, new Vector3(this.m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX((int)(this.m_pRePlayButton.transform.localPosition.x - 640f)), this.m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY((int)(-(int)this.m_pRePlayButton.transform.localPosition.y) - 360), this.m_pParent.transform.localPosition.z + 1f));
			}
			// Re-applies the saved power-save state, which also recreates the economy effect when
			// it is on.
			this.SetBetteryMode(ContinueManager.getInstance().IsPowerSave());
		}
		else
		{
			if (this.pRePlayButtonEff != null)
			{
				UIManager.Instance().Destroy2DEffect(this.pRePlayButtonEff);
				this.pRePlayButtonEff = null;
			}
			if (this.pBetteryButtonEff != null)
			{
				UIManager.Instance().Destroy2DEffect(this.pBetteryButtonEff);
				this.pBetteryButtonEff = null;
			}
		}
	}

	/// <summary>
	/// Stores the power-save flag in ContinueManager and shows the economy effect when on or
	/// removes it when off; GameProcessSetting is left to the callers.
	/// </summary>
	public void SetBetteryMode(bool bOn)
	{
		ContinueManager.getInstance().SetPowerSave(bOn);
		if (bOn)
		{
			this.pBetteryButtonEff = UIManager.Instance().Create2DEffect("FxEconomy", true);
			if (this.pBetteryButtonEff != null)
			{
				UIManager.Instance().SetUI2DEffectPos(this.pBetteryButtonEff, new Vector3(this.m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX((int)(this.m_pBetteryButton.transform.localPosition.x - 640f)), this.m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY((int)(-(int)this.m_pBetteryButton.transform.localPosition.y) - 360), this.m_pParent.transform.localPosition.z + 1f));
			}
		}
		else if (this.pBetteryButtonEff != null)
		{
			UIManager.Instance().Destroy2DEffect(this.pBetteryButtonEff);
			this.pBetteryButtonEff = null;
		}
	}

	public bool IsStop()
	{
		return this.m_bStop;
	}

	/// <summary>
	/// Starting or ending a delay always restarts the timer; while it runs, Update skips all other
	/// work for up to 5 unscaled seconds.
	/// </summary>
	public void ContinueDelay(bool bDelay)
	{
		this.m_bDelay = bDelay;
		this.m_bDelayTime = 0f;
	}

	/// <summary>
	/// Ends the loop once; later calls return at once. It hides the running labels and fxcontinue,
	/// shows the stop label that matches the type, turns the GameUI option buttons back on, and
	/// then either opens a popup for the given reason or goes straight to the level-up screen.
	/// </summary>
	public void Stop(bool bPopup, EContinueAttribute eAtb = EContinueAttribute.NONE, string pPopupMsg = null)
	{
		if (this.m_bStop)
		{
			return;
		}
		this.ContinueDelay(false);
		this.m_bStop = true;
		UILabel[] componentsInChildren = this.m_pParent.GetComponentsInChildren<UILabel>(true);
		int i;
		for (i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name == "PlayingLabel")
			{
				componentsInChildren[i].gameObject.SetActive(false);
			}
			else if (componentsInChildren[i].name == "ExploreLabel")
			{
				componentsInChildren[i].gameObject.SetActive(false);
			}
			else if (componentsInChildren[i].name == "StopLabel")
			{
				// The map stop label is shown only for map and dungeon types, so mine runs show no
				// stop label.
				if (this.m_Type == eContinueType.CONTINUE_MAP || this.m_Type == eContinueType.CONTINUE_DUNGEON)
				{
					componentsInChildren[i].gameObject.SetActive(true);
				}
			}
			else if (componentsInChildren[i].name == "ExploreStopLabel")
			{
				if (this.m_Type == eContinueType.CONTINUE_EXPLORE_GOLD_SEA || this.m_Type == eContinueType.CONTINUE_EXPLORE_TIME_MIND)
				{
					componentsInChildren[i].gameObject.SetActive(true);
				}
			}
		}
		Transform[] componentsInChildren2 = this.m_pParent.GetComponentsInChildren<Transform>(true);
		i = 0;
		while (i < componentsInChildren2.Length)
		{
			if (componentsInChildren2[i].name == "fxcontinue")
			{
				componentsInChildren2[i].gameObject.SetActive(false);
			}
			i++;
		}
		this.SetGameOptoinButtonsActive();
		// A popup opens only when asked for and when no PopupUI is already open; in every other
		// case the else branch below runs.
		if (bPopup && UIManager.Instance().GetUI("PopupUI") == null)
		{
			switch (eAtb)
			{
			// The four limit popups return to PopupCallBack_ExitContinue, which shows the level-up
			// screen after OK.
			case EContinueAttribute.UserLevelUp:
				UIManager.Instance().OpenPopup(new PopupCallBack(this.PopupCallBack_ExitContinue), null, DataManager.Instance().GetGameText("Auto_Hunt_End_Popup_Text_LevelUp"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
				break;
			case EContinueAttribute.BattleDefeat:
				UIManager.Instance().OpenPopup(new PopupCallBack(this.PopupCallBack_ExitContinue), null, DataManager.Instance().GetGameText("Auto_Hunt_End_Popup_Text_Fail"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
				break;
			case EContinueAttribute.BagFull:
				UIManager.Instance().OpenPopup(new PopupCallBack(this.PopupCallBack_ExitContinue), null, DataManager.Instance().GetGameText("Auto_Hunt_End_Popup_Text_Inven"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
				break;
			case EContinueAttribute.BattleCount:
				UIManager.Instance().OpenPopup(new PopupCallBack(this.PopupCallBack_ExitContinue), null, DataManager.Instance().GetGameText("Auto_Hunt_End_Popup_Text_Number"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
				break;
			case EContinueAttribute.GetItemCount:
				// The item count reason opens the result popup instead, whose callback passes the
				// selected item and the item counter.
				if (UIManager.Instance().GetUI("ContinueResultPopupUI") == null)
				{
					UIManager.Instance().AddUI("ContinueResultPopupUI", new UICallback(this.UICallback_ContinueResultPopupUI), 0);
				}
				break;
			case EContinueAttribute.NONE:
				// Without a message, the default text depends on explore versus other types; this
				// popup has no callback, so no level-up screen follows it.
				if (string.IsNullOrEmpty(pPopupMsg))
				{
					switch (this.GetGamePlayType())
					{
					case eContinueType.CONTINUE_EXPLORE_GOLD_SEA:
					case eContinueType.CONTINUE_EXPLORE_TIME_MIND:
						pPopupMsg = DataManager.Instance().GetGameText("ContinuousExplore_Info");
						break;
					default:
						pPopupMsg = DataManager.Instance().GetGameText("ContinuousPlay_Info");
						break;
					}
				}
				UIManager.Instance().OpenPopup(null, null, pPopupMsg, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
				break;
			}
		}
		else if (this.m_iNowAttribute[0] > 0 && UserLevelUpUI.m_nDefaultLevel < JCNetworkManager.Instance.GetLV())
		{
			UserLevelUpUI userLevelUpUI = (UserLevelUpUI)UIManager.Instance().GetUI("UserLevelUpUI");
			if (userLevelUpUI == null && !TutorialManager.IsVisible())
			{
				UIManager.Instance().AddUI("UserLevelUpUI", null, 0);
			}
		}
	}

	private void PopupCallBack_ExitContinue(bool bOk)
	{
		if (bOk && this.m_iNowAttribute[0] > 0 && UserLevelUpUI.m_nDefaultLevel < JCNetworkManager.Instance.GetLV())
		{
			UserLevelUpUI userLevelUpUI = (UserLevelUpUI)UIManager.Instance().GetUI("UserLevelUpUI");
			if (userLevelUpUI == null && !TutorialManager.IsVisible())
			{
				UIManager.Instance().AddUI("UserLevelUpUI", null, 0);
			}
		}
	}

	/// <summary>
	/// Called when the result popup is created; any UI that is not a ContinueResultPopupUI is
	/// ignored.
	/// </summary>
	private void UICallback_ContinueResultPopupUI(UIBase pUi, int iSel)
	{
		ContinueResultPopupUI continueResultPopupUI = pUi as ContinueResultPopupUI;
		if (continueResultPopupUI == null)
		{
			return;
		}
		continueResultPopupUI.SetItemInfo(UIManager.Instance().m_pReplayInfo.iSelItem, this.m_iNowAttribute[4]);
	}

	private void SetGameOptoinButtonsActive()
	{
		GameUI gameUI = UIManager.Instance().GetUI("GameUI") as GameUI;
		if (gameUI != null)
		{
			gameUI.SetOptoinButtonsActive(true);
		}
	}

	/// <summary>
	/// Shows or hides the RePlay button and stop icons on each Update, applying the same hide rules
	/// as SettingContinue, so zero settings and the item selection keep their icons hidden whatever
	/// bActive is. It reads m_iSettingAttribute and m_pRePlayButton, so SettingContinue must have
	/// run first.
	/// </summary>
	public void ViewSettingIcon(bool bActive)
	{
		this.m_pRePlayButton.gameObject.SetActive(bActive);
		for (int i = 0; i < this.m_iSettingAttribute.Length; i++)
		{
			if (this.m_pStateLabel[i] == null || this.m_pStateLabel[i].transform.parent == null)
			{
				continue;
			}
			bool bHide = false;
			switch ((EContinueAttribute)i)
			{
			case EContinueAttribute.UserLevelUp:
				bHide = this.m_iSettingAttribute[0] == 0;
				break;
			case EContinueAttribute.BattleDefeat:
				bHide = this.m_iSettingAttribute[1] == 0;
				break;
			case EContinueAttribute.BagFull:
				bHide = this.m_iSettingAttribute[2] == 0;
				break;
			case EContinueAttribute.BattleCount:
				bHide = UIManager.Instance().m_pReplayInfo.iSelItem >= 0 || this.m_iSettingAttribute[3] == 0;
				break;
			case EContinueAttribute.GetItemCount:
				bHide = UIManager.Instance().m_pReplayInfo.iSelItem < 0;
				break;
			}
			if (bHide)
			{
				this.m_pStateLabel[i].transform.parent.gameObject.SetActive(false);
			}
			else
			{
				this.m_pStateLabel[i].transform.parent.gameObject.SetActive(bActive);
			}
		}
	}

	/// <summary>
	/// Turns off the power-saving timer and saves the power setting before the base cleanup.
	/// </summary>
	public override void Release()
	{
		GameProcessSetting.getInstance().SettingPowersavingTime(false);
		ContinueManager.getInstance().SaveContinuePower();
		base.Release();
	}

	/// <summary>
	/// Runs once per frame and returns false only on the Update after Stop, after removing this UI.
	/// Checks run in order: stop, delay, any open popup, icon visibility, then the step machine for
	/// m_Type.
	/// </summary>
	public override bool Update()
	{
		if (this.m_bStop)
		{
			UIManager.Instance().RemoveUI("ContinueUI");
			return false;
		}
		if (this.m_bDelay)
		{
			// The delay ends on the first Update after more than 5 seconds, and that same Update
			// goes on to the checks below.
			if (this.m_bDelayTime > 5f)
			{
				this.ContinueDelay(false);
			}
			else
			{
				this.m_bDelayTime += Time.unscaledDeltaTime;
				return true;
			}
		}
		// Any open PopupUI ends the loop quietly, without a popup of its own.
		if (UIManager.Instance().GetUI("PopupUI") != null)
		{
			this.Stop(false, EContinueAttribute.NONE, null);
			return true;
		}
		// Icons are hidden while GameUI is missing or a LoadingUI is up.
		if (!(UIManager.Instance().GetUI("GameUI") is GameUI))
		{
			this.ViewSettingIcon(false);
		}
		else if (UIManager.Instance().GetUI("LoadingUI") is LoadingUI)
		{
			this.ViewSettingIcon(false);
		}
		else
		{
			this.ViewSettingIcon(this.m_bRePlayButtonActive);
		}
		bool flag = false;
		bool flag2 = false;
		// At most one flag is set; the step methods use them to act only in the scene each step
		// expects.
		if (SceneManager.Instance().IsNowScene(SceneType.EScene_Lobby))
		{
			flag = true;
		}
		else if (SceneManager.Instance().IsNowScene(SceneType.EScene_Game))
		{
			flag2 = true;
		}
		// Other types do nothing here.
		switch (this.m_Type)
		{
		case eContinueType.CONTINUE_MAP:
		case eContinueType.CONTINUE_MINE:
			this.UpdateMap(flag, flag2);
			break;
		case eContinueType.CONTINUE_DUNGEON:
			this.UpdateDungeon(flag, flag2);
			break;
		case eContinueType.CONTINUE_EXPLORE_GOLD_SEA:
		case eContinueType.CONTINUE_EXPLORE_TIME_MIND:
			this.UpdateExplore(flag, flag2);
			break;
		}
		return true;
	}

	/// <summary>
	/// Dungeon loop: DungeonStartUI's StartButton, then FriendSelUI's DungeonStartButton, then
	/// DungeonResultUI's QuitButton, and back. Each click waits 15 Update calls after its screen is
	/// found and resets the countdown when it advances.
	/// </summary>
	public void UpdateDungeon(bool bLobbyScene, bool bGameScene)
	{
		if (this.m_Step == ContinueUI.eContinueStep.CLICK_FRIENDUI)
		{
			if (!bLobbyScene)
			{
				return;
			}
			DungeonStartUI dungeonStartUI = UIManager.Instance().GetUI("DungeonStartUI") as DungeonStartUI;
			if (dungeonStartUI == null || !dungeonStartUI.GetActive())
			{
				return;
			}
			this.m_iNextFrame--;
			if (this.m_iNextFrame > 0)
			{
				return;
			}
			// The end check runs only after the countdown has expired, right before a new run
			// would start.
			if (this.CheckContinueEnd())
			{
				return;
			}
			GameObject parentUI = dungeonStartUI.GetParentUI();
			if (parentUI != null)
			{
				UIButton[] componentsInChildren = parentUI.GetComponentsInChildren<UIButton>(true);
				int i;
				for (i = 0; i < componentsInChildren.Length; i++)
				{
					if (componentsInChildren[i].name == "StartButton")
					{
						dungeonStartUI.OnClick(componentsInChildren[i].gameObject);
						this.m_Step = ContinueUI.eContinueStep.CLICK_MAPSTARTUI;
						this.m_iNextFrame = 15;
					}
				}
			}
		}
		else if (this.m_Step == ContinueUI.eContinueStep.CLICK_MAPSTARTUI)
		{
			if (!bLobbyScene)
			{
				return;
			}
			FriendSelUI friendSelUI = UIManager.Instance().GetUI("FriendSelUI") as FriendSelUI;
			if (friendSelUI == null || !friendSelUI.GetActive())
			{
				return;
			}
			this.m_iNextFrame--;
			if (this.m_iNextFrame > 0)
			{
				return;
			}
			GameObject parentUI2 = friendSelUI.GetParentUI();
			if (parentUI2 != null)
			{
				UIButton[] componentsInChildren2 = parentUI2.GetComponentsInChildren<UIButton>(true);
				int j;
				for (j = 0; j < componentsInChildren2.Length; j++)
				{
					if (componentsInChildren2[j].name == "DungeonStartButton")
					{
						friendSelUI.OnClick(componentsInChildren2[j].gameObject);
						// A battle is counted when the run is launched, before its result is
						// known; auto skill and double speed are turned on if the game scene
						// exists.
						this.AddNowContinueAttribute(EContinueAttribute.BattleCount, 1);
						this.m_Step = ContinueUI.eContinueStep.CLICK_RESTARTBUTTON;
						this.m_iNextFrame = 15;
						GameScene gameScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
						if (gameScene != null)
						{
							gameScene.SetAutoSkill(true);
							gameScene.Set2XGameSpeed(true);
						}
					}
				}
			}
		}
		else if (this.m_Step == ContinueUI.eContinueStep.CLICK_RESTARTBUTTON)
		{
			if (!bGameScene)
			{
				return;
			}
			DungeonResultUI dungeonResultUI = UIManager.Instance().GetUI("DungeonResultUI") as DungeonResultUI;
			if (dungeonResultUI != null)
			{
				this.m_iNextFrame--;
				if (this.m_iNextFrame > 0)
				{
					return;
				}
				// Before leaving the result, the equipment and level counters are refreshed and a
				// loss adds a defeat, so CheckContinueEnd sees them at the next start screen.
				this.SetNowContinueAttribute(EContinueAttribute.BagFull, JCNetworkManager.Instance.GetEquipItemCount());
				this.NowAttributeLevel();
				if (dungeonResultUI.GetResultType() == EBattleResultType.EBattleResultType_Lose)
				{
					this.AddNowContinueAttribute(EContinueAttribute.BattleDefeat, 1);
				}
				GameObject parentUI3 = dungeonResultUI.GetParentUI();
				if (parentUI3 != null)
				{
					UIButton[] componentsInChildren3 = parentUI3.GetComponentsInChildren<UIButton>(true);
					int k;
					for (k = 0; k < componentsInChildren3.Length; k++)
					{
						// Only a QuitButton active in the hierarchy is clicked; if none is, the
						// step stays and is tried again on each later Update.
						if (componentsInChildren3[k].name == "QuitButton" && componentsInChildren3[k].gameObject.activeInHierarchy)
						{
							dungeonResultUI.OnClick(componentsInChildren3[k].gameObject);
							this.m_Step = ContinueUI.eContinueStep.CLICK_FRIENDUI;
							this.m_iNextFrame = 15;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Map and mine loop without frame countdowns: MapStartUI's StartButton, then FriendSelUI's
	/// StartButton, then the result screen, and back. Mine stages skip the result buttons and
	/// return to the lobby directly.
	/// </summary>
	public void UpdateMap(bool bLobbyScene, bool bGameScene)
	{
		if (this.m_Step == ContinueUI.eContinueStep.CLICK_FRIENDUI)
		{
			if (!bLobbyScene)
			{
				return;
			}
			MapStartUI mapStartUI = UIManager.Instance().GetUI("MapStartUI") as MapStartUI;
			if (mapStartUI == null || !mapStartUI.GetActive())
			{
				return;
			}
			// The equipment count is refreshed and the end check runs on every Update while the
			// map start screen is up, before its StartButton is clicked.
			this.SetNowContinueAttribute(EContinueAttribute.BagFull, JCNetworkManager.Instance.GetEquipItemCount());
			if (this.CheckContinueEnd())
			{
				return;
			}
			GameObject parentUI = mapStartUI.GetParentUI();
			if (parentUI != null)
			{
				UIButton[] componentsInChildren = parentUI.GetComponentsInChildren<UIButton>(true);
				int i;
				for (i = 0; i < componentsInChildren.Length; i++)
				{
					if (componentsInChildren[i].name == "StartButton")
					{
						mapStartUI.OnClick(componentsInChildren[i].gameObject);
						this.m_Step = ContinueUI.eContinueStep.CLICK_MAPSTARTUI;
					}
				}
			}
		}
		else if (this.m_Step == ContinueUI.eContinueStep.CLICK_MAPSTARTUI)
		{
			if (!bLobbyScene)
			{
				return;
			}
			FriendSelUI friendSelUI = UIManager.Instance().GetUI("FriendSelUI") as FriendSelUI;
			if (friendSelUI == null || !friendSelUI.GetActive())
			{
				return;
			}
			GameObject parentUI2 = friendSelUI.GetParentUI();
			if (parentUI2 != null)
			{
				UIButton[] componentsInChildren2 = parentUI2.GetComponentsInChildren<UIButton>(true);
				int j;
				for (j = 0; j < componentsInChildren2.Length; j++)
				{
					if (componentsInChildren2[j].name == "StartButton")
					{
						friendSelUI.OnClick(componentsInChildren2[j].gameObject);
						this.AddNowContinueAttribute(EContinueAttribute.BattleCount, 1);
						this.m_Step = ContinueUI.eContinueStep.CLICK_RESTARTBUTTON;
						GameScene gameScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
						if (gameScene != null)
						{
							gameScene.SetAutoSkill(true);
							gameScene.Set2XGameSpeed(true);
						}
					}
				}
			}
		}
		else if (this.m_Step == ContinueUI.eContinueStep.CLICK_RESTARTBUTTON)
		{
			if (!bGameScene)
			{
				return;
			}
			// Mine results need no button click: the replay info flags are set and the scene
			// changes straight to the lobby.
			if (JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage)
			{
				MineResultUI mineResultUI = UIManager.Instance().GetUI("MineResultUI") as MineResultUI;
				if (mineResultUI == null || !mineResultUI.GetActive())
				{
					return;
				}
				this.SetNowContinueAttribute(EContinueAttribute.BagFull, JCNetworkManager.Instance.GetEquipItemCount());
				this.NowAttributeLevel();
				if (mineResultUI.GetResultType() == EBattleResultType.EBattleResultType_Lose)
				{
					this.AddNowContinueAttribute(EContinueAttribute.BattleDefeat, 1);
				}
				UIManager.Instance().m_pReplayInfo.bReplayStage = true;
				UIManager.Instance().m_pReplayInfo.bBeStrongButton = false;
				SceneManager.Instance().ChangeScene(SceneType.EScene_Lobby);
				this.m_Step = ContinueUI.eContinueStep.CLICK_FRIENDUI;
			}
			else
			{
				GameResultUI gameResultUI = UIManager.Instance().GetUI("GameResultUI") as GameResultUI;
				if (gameResultUI == null || !gameResultUI.GetActive())
				{
					return;
				}
				this.SetNowContinueAttribute(EContinueAttribute.BagFull, JCNetworkManager.Instance.GetEquipItemCount());
				this.NowAttributeLevel();
				if (gameResultUI.GetResultType() == EBattleResultType.EBattleResultType_Lose)
				{
					this.AddNowContinueAttribute(EContinueAttribute.BattleDefeat, 1);
				}
				GameObject parentUI3 = gameResultUI.GetParentUI();
				if (parentUI3 != null)
				{
					UIButton[] componentsInChildren3 = parentUI3.GetComponentsInChildren<UIButton>(true);
					int k;
					for (k = 0; k < componentsInChildren3.Length; k++)
					{
						// Only a ReplayButton active in the hierarchy is clicked; otherwise the
						// step stays and is tried again on the next Update.
						if (componentsInChildren3[k].name == "ReplayButton" && componentsInChildren3[k].gameObject.activeInHierarchy)
						{
							gameResultUI.OnClick(componentsInChildren3[k].gameObject);
							this.m_Step = ContinueUI.eContinueStep.CLICK_FRIENDUI;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Explore loop: ExploreUI's SearchButton, then SearchStartUI with the first usable party, then
	/// ExploreResultUI's QuitButton; a reward screen may appear in between and is closed through
	/// its CloseButton. A loss retries the party step without starting a new search.
	/// </summary>
	public void UpdateExplore(bool bLobbyScene, bool bGameScene)
	{
		if (this.m_ExStep == ContinueUI.eExploreContinueStep.CLICK_EXPLORE)
		{
			if (!bLobbyScene)
			{
				return;
			}
			// While ExploreRewardUI exists, this step waits.
			ExploreRewardUI exploreRewardUI = UIManager.Instance().GetUI("ExploreRewardUI") as ExploreRewardUI;
			if (exploreRewardUI != null)
			{
				return;
			}
			ExploreUI exploreUI = UIManager.Instance().GetUI("ExploreUI") as ExploreUI;
			if (exploreUI == null || !exploreUI.GetActive())
			{
				return;
			}
			// Here the end check comes before the countdown, so it runs on every Update while
			// ExploreUI is up.
			if (this.CheckContinueEnd())
			{
				return;
			}
			this.m_iNextFrame--;
			if (this.m_iNextFrame > 0)
			{
				return;
			}
			GameObject parentUI = exploreUI.GetParentUI();
			if (parentUI != null)
			{
				UIButton[] componentsInChildren = parentUI.GetComponentsInChildren<UIButton>(true);
				int i;
				for (i = 0; i < componentsInChildren.Length; i++)
				{
					// Index 1 picks the SearchButton whose parent is named Info1, index 2 the
					// first one whose parent has any other name; the method returns after one
					// click.
					if (componentsInChildren[i].name == "SearchButton" && ((this.m_iExploreIndex == 1 && componentsInChildren[i].transform.parent.name == "Info1") || (this.m_iExploreIndex == 2 && componentsInChildren[i].transform.parent.name != "Info1")))
					{
						exploreUI.OnClick(componentsInChildren[i].gameObject);
						this.m_iExploreCircleCount++;
						this.m_ExStep = ContinueUI.eExploreContinueStep.CLICK_EXPLORESTARTUI;
						return;
					}
				}
			}
		}
		else if (this.m_ExStep == ContinueUI.eExploreContinueStep.CLICK_EXPLORESTARTUI)
		{
			// This step does not check the scene flags; it acts on whichever of the two screens is
			// active, search start first.
			SearchStartUI searchStartUI = UIManager.Instance().GetUI("SearchStartUI") as SearchStartUI;
			ExploreRewardUI exploreRewardUI2 = UIManager.Instance().GetUI("ExploreRewardUI") as ExploreRewardUI;
			if (searchStartUI != null && searchStartUI.GetActive())
			{
				this.m_fWaitTime -= Time.deltaTime;
				this.m_iNextFrame--;
				// Both m_fWaitTime and m_iNextFrame must run out; they fall together, so the
				// slower one decides. Example: at 60 frames per second a 1 second wait outlasts 15
				// frames.
				if (this.m_fWaitTime > 0f)
				{
					return;
				}
				if (this.m_iNextFrame > 0)
				{
					return;
				}
				// Counts one battle per search: after a loss the step is entered again with the
				// same circle count and nothing is added.
				if (this.m_iExploreCircleCount != this.m_iBkExploreCircleCount)
				{
					this.m_iBkExploreCircleCount = this.m_iExploreCircleCount;
					this.AddNowContinueAttribute(EContinueAttribute.BattleCount, 1);
				}
				// Parties 0 to 2 are tried in order and the first usable one is sent.
				for (int i = 0; i < 3; i++)
				{
					UIButton uIButton = searchStartUI.IsUseAbleParty(i);
					if (uIButton != null)
					{
						searchStartUI.OnClick(uIButton.gameObject);
						this.m_ExStep = ContinueUI.eExploreContinueStep.CLICK_EXPLORERESULT;
						this.m_iNextFrame = 15;
						GameScene gameScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
						if (gameScene != null)
						{
							gameScene.SetAutoSkill(true);
							gameScene.Set2XGameSpeed(true);
						}
						return;
					}
				}
				// No usable party counts as a defeat, closes the search start screen and returns
				// to the search step, where the end check can stop the loop.
				this.AddNowContinueAttribute(EContinueAttribute.BattleDefeat, 1);
				searchStartUI.CloseFunc(true);
				this.m_ExStep = ContinueUI.eExploreContinueStep.CLICK_EXPLORE;
				this.m_iNextFrame = 15;
			}
			else if (exploreRewardUI2 != null && exploreRewardUI2.GetActive())
			{
				this.m_fWaitTime -= Time.deltaTime;
				this.m_iNextFrame--;
				if (this.m_fWaitTime > 0f)
				{
					return;
				}
				if (this.m_iNextFrame > 0)
				{
					return;
				}
				GameObject parentUI2 = exploreRewardUI2.GetParentUI();
				UIButton[] componentsInChildren = parentUI2.GetComponentsInChildren<UIButton>(true);
				int i;
				// The loop stops at the first CloseButton found; if it is inactive in the
				// hierarchy, the step stays and is retried on the next Update.
				for (i = 0; i < componentsInChildren.Length; i++)
				{
					if (componentsInChildren[i].name == "CloseButton")
					{
						if (componentsInChildren[i].gameObject.activeInHierarchy)
						{
							exploreRewardUI2.OnClick(componentsInChildren[i].gameObject);
							this.m_ExStep = ContinueUI.eExploreContinueStep.CLICK_EXPLORE;
							this.m_iNextFrame = 15;
						}
						return;
					}
				}
			}
		}
		else if (this.m_ExStep == ContinueUI.eExploreContinueStep.CLICK_EXPLORERESULT)
		{
			if (!bGameScene)
			{
				return;
			}
			ExploreResultUI exploreResultUI = UIManager.Instance().GetUI("ExploreResultUI") as ExploreResultUI;
			if (exploreResultUI != null)
			{
				if (exploreResultUI == null || !exploreResultUI.GetActive())
				{
					return;
				}
				// Waits 15 Update calls after the result screen is found, then refreshes the
				// equipment and level counters before quitting.
				this.m_iNextFrame--;
				if (this.m_iNextFrame > 0)
				{
					return;
				}
				this.SetNowContinueAttribute(EContinueAttribute.BagFull, JCNetworkManager.Instance.GetEquipItemCount());
				this.NowAttributeLevel();
				GameObject parentUI3 = exploreResultUI.GetParentUI();
				if (parentUI3 != null)
				{
					UIButton[] componentsInChildren2 = parentUI3.GetComponentsInChildren<UIButton>(true);
					int j;
					for (j = 0; j < componentsInChildren2.Length; j++)
					{
						if (componentsInChildren2[j].name == "QuitButton" && componentsInChildren2[j].gameObject.activeInHierarchy)
						{
							exploreResultUI.OnClick(componentsInChildren2[j].gameObject);
							GameScene gameScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
							// If the game scene reports no win, the party step is retried for the
							// same search; a win, or no game scene, goes back to the search step.
							// Both paths wait 15 Update calls and 1 second.
							if (gameScene != null && !gameScene.IsGameWin())
							{
								this.m_ExStep = ContinueUI.eExploreContinueStep.CLICK_EXPLORESTARTUI;
							}
							else
							{
								this.m_ExStep = ContinueUI.eExploreContinueStep.CLICK_EXPLORE;
							}
							this.m_iNextFrame = 15;
							this.m_fWaitTime = 1f;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Handles this UI's own buttons by name and then calls the base handler, unless the loop has
	/// already stopped.
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		if (this.m_bStop)
		{
			return;
		}
		switch (gs.name)
		{
		// RePlay ends the loop with the general information popup and disables the button so it
		// cannot be pressed again.
		case "RePlay":
			if (!this.m_bStop)
			{
				this.Stop(true, EContinueAttribute.NONE, null);
			}
			UIButton component = gs.GetComponent<UIButton>();
			if (component != null)
			{
				component.EnableButton(false);
			}
			break;
		case "Economy":
			// Economy flips the stored power-save flag; the GameProcessSetting timer follows the
			// new value, and low mode is applied only when it turns on.
			this.SetBetteryMode(!ContinueManager.getInstance().IsPowerSave());
			GameProcessSetting.getInstance().SettingPowersavingTime(ContinueManager.getInstance().IsPowerSave());
			if (ContinueManager.getInstance().IsPowerSave())
			{
				GameProcessSetting.getInstance().ContinueUIPowersavingLow();
			}
			break;
		case "ChatBtn":
			UIManager.Instance().AddUI("ChatUI", null, 0);
			break;
		}
		base.OnClick(gs);
	}

	public override bool CloseUI()
	{
		return true;
	}

	/// <summary>
	/// Sets slot 0 to levels gained since Create rather than adding, so repeated calls do not pile
	/// up. Example: starting at level 12 and now at 14 gives 2.
	/// </summary>
	private void NowAttributeLevel()
	{
		int iAddValue = JCNetworkManager.Instance.GetLV() - this.m_iStartUserLevel;
		this.SetNowContinueAttribute(EContinueAttribute.UserLevelUp, iAddValue);
	}

	/// <summary>
	/// Sets one counter and refreshes all labels once settings are loaded.
	/// </summary>
	public void SetNowContinueAttribute(EContinueAttribute eAtb, int iValue)
	{
		this.m_iNowAttribute[(int)eAtb] = iValue;
		if (this.m_iSettingAttribute == null)
		{
			return;
		}
		this.SettingAttributeLabel();
	}

	/// <summary>
	/// Adds to one counter; the label refresh is skipped until SettingContinue has loaded settings,
	/// but the counter still changes.
	/// </summary>
	public void AddNowContinueAttribute(EContinueAttribute eAtb, int iAddValue = 1)
	{
		this.m_iNowAttribute[(int)eAtb] += iAddValue;
		if (this.m_iSettingAttribute == null)
		{
			return;
		}
		this.SettingAttributeLabel();
	}

	/// <summary>
	/// Writes each bound label from the counters. Slot 0 shows the plain count; slot 1 shows
	/// defeats over the battle counter, so 2 defeats in 7 battles gives 2/7; slot 2 is shown over
	/// Benefit[18] of the level's UserExpData; slot 3 shows the plain count when its setting is
	/// zero and count/setting otherwise; slot 4 always shows count/setting.
	/// </summary>
	private void SettingAttributeLabel()
	{
		for (int i = 0; i < 5; i++)
		{
			UILabel uILabel = this.m_pStateLabel[i];
			if (!(uILabel == null))
			{
				switch (i)
				{
				case 0:
					uILabel.text = this.m_iNowAttribute[i].ToString();
					break;
				case 1:
					uILabel.text = string.Format("{0}/{1}", this.m_iNowAttribute[i], this.m_iNowAttribute[3]);
					break;
				case 2:
				{
					UserExpData userExpData = DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV());
					// The cap can only lower the stored counter, so a value above the current
					// equipment count is brought down to it here.
					if (this.m_iNowAttribute[2] > JCNetworkManager.Instance.GetEquipItemCount())
					{
						this.m_iNowAttribute[2] = JCNetworkManager.Instance.GetEquipItemCount();
					}
					uILabel.text = string.Format("{0}/{1}", this.m_iNowAttribute[i], userExpData.Benefit[18]);
					break;
				}
				case 3:
					if (this.m_iSettingAttribute[i] == 0)
					{
						uILabel.text = this.m_iNowAttribute[i].ToString();
					}
					else
					{
						uILabel.text = string.Format("{0}/{1}", this.m_iNowAttribute[i], this.m_iSettingAttribute[i]);
					}
					break;
				case 4:
					uILabel.text = string.Format("{0}/{1}", this.m_iNowAttribute[i], this.m_iSettingAttribute[i]);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns true and calls Stop with the reason when an end condition holds, and the first match
	/// in this order wins. For levels, defeats and bag, a zero setting means the first occurrence
	/// ends the loop; battle count and item count apply only with a non-zero limit and depend on
	/// the replay item selection.
	/// </summary>
	private bool CheckContinueEnd()
	{
		UserExpData userExpData = DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV());
		EContinueAttribute eContinueAttribute = EContinueAttribute.NONE;
		if (this.m_iSettingAttribute[0] == 0 && this.m_iNowAttribute[0] > 0)
		{
			eContinueAttribute = EContinueAttribute.UserLevelUp;
		}
		else if (this.m_iSettingAttribute[1] == 0 && this.m_iNowAttribute[1] > 0)
		{
			eContinueAttribute = EContinueAttribute.BattleDefeat;
		}
		else if (this.m_iSettingAttribute[2] == 0 && JCNetworkManager.Instance.GetEquipItemCount() >= userExpData.Benefit[18])
		{
			eContinueAttribute = EContinueAttribute.BagFull;
		}
		else if (UIManager.Instance().m_pReplayInfo.iSelItem < 0 && this.m_iSettingAttribute[3] != 0 && this.m_iNowAttribute[3] >= this.m_iSettingAttribute[3])
		{
			eContinueAttribute = EContinueAttribute.BattleCount;
		}
		else if (UIManager.Instance().m_pReplayInfo.iSelItem >= 0 && this.m_iSettingAttribute[4] != 0 && this.m_iNowAttribute[4] >= this.m_iSettingAttribute[4])
		{
			eContinueAttribute = EContinueAttribute.GetItemCount;
		}
		if (eContinueAttribute != EContinueAttribute.NONE)
		{
			this.Stop(true, eContinueAttribute, null);
			return true;
		}
		return false;
	}
}
