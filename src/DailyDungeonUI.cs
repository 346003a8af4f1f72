/*
 * Lists up to five daily dungeon groups, each with an open or closed state, a reward icon and a
 * countdown, and opens the selection screen for an open group. Open state, play count and change
 * times come from JCNetworkManager.Instance.m_DailyDungeonData, and texts and dungeon tables come
 * from DataManager. MakeDailyDungeonListPanel binds the slot buttons, time labels and play count
 * label that Update rewrites every frame. Clicking an open group with plays left adds
 * DailyDungeonSelUI and fills it through OnDailyDungeonSelUI. Closing starts a five-update
 * countdown before the screen removes itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyDungeonUI : UIBase
{
	/// <summary>
	/// Five slots indexed by group, bound by name to ItemButton1 to ItemButton5.
	/// </summary>
	private UIButton[] m_pDailyDungeonButtons;

	/// <summary>
	/// Holds the button of the last open group met by MakeDailyDungeonListPanel.
	/// </summary>
	public UIButton m_pButtonOpenDailyDungeon;

	/// <summary>
	/// Starts true, so the first SetActive(true) does not rebuild the panel that InitUI already
	/// built.
	/// </summary>
	private bool m_bPrvActive = true;

	/// <summary>
	/// One more than the highest group index that has group info, so a group without info below it
	/// still counts.
	/// </summary>
	private int m_iDailyDungeonCount;

	private UILabel m_pPlayCountLabel;

	private UILabel[] m_pRemainTimeLabel;

	/// <summary>
	/// Updates left before removal once CloseUI has run; zero means the screen is not closing.
	/// </summary>
	protected int m_iCloseCount;

	public override void Create()
	{
		this.m_bPrvActive = true;
		base.Create();
		// When the material dungeon view is set and that screen doesn't exist yet, it is added.
		// Its callback sets it up, hides it and resets the fade of its parent UI.
		if (UIBase.IsSetView("MaterialDungeonselUI"))
		{
			MaterialDungeonselUI materialDungeonselUI = UIManager.Instance().GetUI("MaterialDungeonselUI") as MaterialDungeonselUI;
			if (materialDungeonselUI == null)
			{
				UIManager.Instance().AddUI("MaterialDungeonselUI", new UICallback(this.UICallback_MaterialDungeonselUI), 0);
			}
		}
	}

	private void UICallback_MaterialDungeonselUI(UIBase pUi, int iSel)
	{
		MaterialDungeonselUI materialDungeonselUI = pUi as MaterialDungeonselUI;
		if (materialDungeonselUI != null)
		{
			materialDungeonselUI.SettingWindow();
			materialDungeonselUI.SetActive(false);
			UIManager.Instance().ResetUIFade(materialDungeonselUI.GetParentUI());
		}
	}

	public override void InitUI()
	{
		base.InitUI();
		if (this.m_pParent == null)
		{
			return;
		}
		this.MakeDailyDungeonListPanel();
	}

	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);
		// Rebuilds only on a change from inactive to active, so state that changed while hidden is
		// shown on return.
		if (this.m_bPrvActive != bActive && bActive)
		{
			this.MakeDailyDungeonListPanel();
		}
		this.m_bPrvActive = bActive;
	}

	public void MakeDailyDungeonListPanel()
	{
		this.m_iDailyDungeonCount = 0;
		int num = 0;
		int num2 = 0;
		num = 0;
		// For example, if groups 0, 1 and 3 have info, the count ends at 4 and slot 2 is still
		// built.
		while (num < 5)
		{
			if (DataManager.Instance().GetDailyDungeonGroupInfo(num) != null)
			{
				this.m_iDailyDungeonCount = num + 1;
			}
			num++;
		}
		UIButton[] componentsInChildren = this.m_pParent.GetComponentsInChildren<UIButton>(true);
		UIButton[] componentsInChildren2 = this.m_pParent.GetComponentsInChildren<UIButton>(true);
		this.m_pDailyDungeonButtons = new UIButton[5];
		num = 0;
		while (num < componentsInChildren2.Length)
		{
			num2 = 0;
			// The null check keeps the first button found for each name when names repeat.
			while (num2 < 5)
			{
				if (!(this.m_pDailyDungeonButtons[num2] != null))
				{
					if (componentsInChildren2[num].name == "ItemButton" + (num2 + 1))
					{
						this.m_pDailyDungeonButtons[num2] = componentsInChildren2[num];
						break;
					}
				}
				num2++;
			}
			num++;
		}
		// Created before the loop because SetDailyDungeonInfo stores each slot's time label into
		// it by group index.
		this.m_pRemainTimeLabel = new UILabel[this.m_iDailyDungeonCount];
		num = 0;
		while (num < this.m_iDailyDungeonCount)
		{
			this.SetDailyDungeonInfo(this.m_pDailyDungeonButtons[num].gameObject, num);
			// State 1 means open and enables the button; any other state disables it.
			if (JCNetworkManager.Instance.m_DailyDungeonData.m_DailyDungeonState[num] == 1)
			{
				this.m_pDailyDungeonButtons[num].EnableButton(true);
				this.m_pButtonOpenDailyDungeon = this.m_pDailyDungeonButtons[num];
			}
			else
			{
				this.m_pDailyDungeonButtons[num].EnableButton(false);
			}
			num++;
		}
		UILabel[] componentsInChildren3 = this.m_pParent.GetComponentsInChildren<UILabel>(true);
		num = 0;
		while (num < componentsInChildren3.Length)
		{
			if (componentsInChildren3[num].name == "PlayCountLabel")
			{
				this.m_pPlayCountLabel = componentsInChildren3[num];
				break;
			}
			num++;
		}
	}

	/// <summary>
	/// The second parameter is the group index, not a count. A missing group leaves its
	/// "DungeonInfoLabel" text as it is.
	/// </summary>
	public void SetDailyDungeonInfo(GameObject pUI, int iDailyDungeonCount)
	{
		if (pUI == null)
		{
			return;
		}
		// m_DailyDungeonState and m_pRemainTimeLabel are both indexed by this group index, so it
		// must stay below m_iDailyDungeonCount.
		DungeonGroupInfo dailyDungeonGroupInfo = DataManager.Instance().GetDailyDungeonGroupInfo(iDailyDungeonCount);
		Transform[] componentsInChildren = pUI.GetComponentsInChildren<Transform>(true);
		UILabel[] componentsInChildren3 = pUI.GetComponentsInChildren<UILabel>(true);
		UIButton[] componentsInChildren4 = pUI.GetComponentsInChildren<UIButton>(true);
		int num = 0;
		num = 0;
		while (num < componentsInChildren.Length)
		{
			// Exactly one of the two info objects is shown, chosen by whether the group's state is
			// 1.
			if (componentsInChildren[num].name == "DungeonInfoActive")
			{
				if (JCNetworkManager.Instance.m_DailyDungeonData.m_DailyDungeonState[iDailyDungeonCount] == 1)
				{
					componentsInChildren[num].gameObject.SetActive(true);
				}
				else
				{
					componentsInChildren[num].gameObject.SetActive(false);
				}
			}
			else
			{
				if (componentsInChildren[num].name == "DungeonInfoDeactive")
				{
					if (JCNetworkManager.Instance.m_DailyDungeonData.m_DailyDungeonState[iDailyDungeonCount] != 1)
					{
						componentsInChildren[num].gameObject.SetActive(true);
					}
					else
					{
						componentsInChildren[num].gameObject.SetActive(false);
					}
				}
			}
			num++;
		}
		num = 0;
		while (num < componentsInChildren3.Length)
		{
			if (componentsInChildren3[num].name == "DungeonTimeLabel")
			{
				this.m_pRemainTimeLabel[iDailyDungeonCount] = componentsInChildren3[num];
			}
			else
			{
				if (componentsInChildren3[num].name == "DungeonInfoLabel" && dailyDungeonGroupInfo != null)
				{
					componentsInChildren3[num].text = dailyDungeonGroupInfo.m_Desc;
				}
			}
			num++;
		}
		num = 0;
		while (num < componentsInChildren4.Length)
		{
			if (componentsInChildren4[num].name == "RewardIcon" && DataManager.Instance().GetDailyDungeonGroupInfo(iDailyDungeonCount) != null)
			{
				Dictionary<int, DungeonInfo> dailyDungeonDic = DataManager.Instance().GetDailyDungeonDic();
				// The reward icon comes from the first drop of the first dungeon of this group met
				// in dictionary order. The loop stops at that dungeon even if it has no drops, and
				// a drop that is not an upgrade material leaves the icon unset.
				foreach (DungeonInfo current in dailyDungeonDic.Values)
				{
					if (iDailyDungeonCount == current.m_Group)
					{
						if (current.m_DropList != null && current.m_DropList.Count > 0)
						{
							ItemBase itemData = DataManager.Instance().GetItemData(current.m_DropList[0].m_ItemTID);
							ItemUpgradeRequirementData itemUpgradeRequirementData = itemData as ItemUpgradeRequirementData;
							if (itemUpgradeRequirementData != null)
							{
								// A closed group shows the icon with grade 0, which SetItemIcon
								// turns into the plain box sprite.
								if (JCNetworkManager.Instance.m_DailyDungeonData.m_DailyDungeonState[iDailyDungeonCount] == 1)
								{
									this.SetItemIcon(itemUpgradeRequirementData, componentsInChildren4[num].gameObject, 0, itemUpgradeRequirementData.iGrade, 0);
								}
								else
								{
									this.SetItemIcon(itemUpgradeRequirementData, componentsInChildren4[num].gameObject, 0, 0, 0);
								}
							}
						}
						break;
					}
				}
			}
			num++;
		}
	}

	public void SetItemIcon(ItemUpgradeRequirementData pReq, GameObject pUI, int iLevel, int iGrade, int iRare)
	{
		this.SetIconUI(pReq, pUI, iLevel, iGrade, iRare, 0, 1, null, 1f, false, 16f);
		this.SetIconTip(pReq.iID, pUI, 0, 0.5f);
		// With grade 0, the first BoxSprite found is switched to SourceIcon1 after SetIconUI has
		// drawn the icon.
		if (iGrade == 0)
		{
			UISprite[] componentsInChildren = pUI.GetComponentsInChildren<UISprite>(true);
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				if (componentsInChildren[i].name == "BoxSprite")
				{
					componentsInChildren[i].spriteName = "SourceIcon1";
					break;
				}
			}
		}
	}

	public void Callback_RuleUI(UIBase pUi, int nSel)
	{
		if (pUi == null)
		{
			return;
		}
		RuleUI ruleUI = pUi as RuleUI;
		// Hands this screen to the rule popup once it has been created.
		ruleUI.SettingMainUI(this);
	}

	public override void OnClick(GameObject gs)
	{
		if (this.m_iCloseCount > 0)
		{
			return;
		}
		if (gs.name == "CloseButton")
		{
			this.CloseUI();
		}
		else
		{
			if (gs.name == "RuleButton")
			{
				UIManager.Instance().AddUI("RuleUI", new UICallback(this.Callback_RuleUI), 0);
			}
			else
			{
				int num = 0;
				num = 0;
				while (num < 5)
				{
					if (this.m_pDailyDungeonButtons[num] != null && gs == this.m_pDailyDungeonButtons[num].gameObject)
					{
						bool flag = false;
						string text = null;
						// An open group with a play count above zero opens the selection screen
						// for group num. An open group with no plays left, or a closed group,
						// shows a popup with the matching error text.
						if (JCNetworkManager.Instance.m_DailyDungeonData.m_DailyDungeonState[num] == 1)
						{
							flag = true;
							if (JCNetworkManager.Instance.m_DailyDungeonData.m_DailyDungeonPlayCount <= 0)
							{
								flag = false;
								text = DataManager.Instance().GetGameText("EErrorType_DailyDungeonPlayCount");
							}
						}
						else
						{
							text = DataManager.Instance().GetGameText("EErrorType_DailyDungeonClose");
						}
						if (flag)
						{
							UIManager.Instance().AddUI("DailyDungeonSelUI", new UICallback(this.OnDailyDungeonSelUI), num);
						}
						else
						{
							UIManager.Instance().OpenPopup(null, null, text, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
						}
					}
					num++;
				}
			}
		}
	}

	public override bool CloseUI()
	{
		// Repeated closes during the countdown return true without running the restore steps
		// again.
		if (this.m_iCloseCount > 0)
		{
			return true;
		}
		// Update decrements this once per call: 5, 4, 3, 2, 1. On reaching 0 it removes the screen
		// and returns false, so removal happens on the fifth update after this call.
		this.m_iCloseCount = 5;
		CharacterInfoUI characterInfoUI = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
		LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		// When a character info screen exists, the top menu, character info, combine and location
		// screens are shown and refreshed, and the lobby is hidden. Otherwise the lobby is shown
		// only when the current scene is the lobby.
		if (characterInfoUI != null)
		{
			AllBGUI allBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
			if (allBGUI != null)
			{
				allBGUI.SetActiveTopMenu(true);
			}
			characterInfoUI.SetActive(true);
			characterInfoUI.RefreshNowChInfo(true);
			CombineUI combineUI = UIManager.Instance().GetUI("CombineUI") as CombineUI;
			if (combineUI != null)
			{
				combineUI.SetActive(true);
				combineUI.RefreshNowItem();
			}
			LocationUI locationUI = UIManager.Instance().GetUI("LocationUI") as LocationUI;
			if (locationUI != null)
			{
				locationUI.SetActive(true);
			}
			if (lobbyUI != null)
			{
				lobbyUI.SetActive(false);
			}
		}
		else
		{
			if (lobbyUI != null && SceneManager.Instance().IsNowScene(SceneType.EScene_Lobby))
			{
				lobbyUI.SetActive(true);
			}
		}
		return true;
	}

	public void OnDailyDungeonSelUI(UIBase pUI, int iSel)
	{
		DailyDungeonSelUI dailyDungeonSelUI = pUI as DailyDungeonSelUI;
		if (dailyDungeonSelUI == null)
		{
			return;
		}
		// iSel is the group index given to AddUI in OnClick.
		dailyDungeonSelUI.SetDailyDungeonList(iSel);
	}

	public override void Release()
	{
		base.Release();
	}

	public override bool Update()
	{
		int num = 0;
		num = 0;
		// Countdown and play count labels are rewritten on every update, so they stay current
		// while the screen is open.
		while (num < this.m_iDailyDungeonCount)
		{
			this.SetRemainTime(num);
			num++;
		}
		this.SetPlayCountLabel();
		if (this.m_iCloseCount > 0)
		{
			this.m_iCloseCount--;
			if (this.m_iCloseCount <= 0)
			{
				UIManager.Instance().RemoveUI("DailyDungeonUI");
				return false;
			}
		}
		return true;
	}

	public void SetPlayCountLabel()
	{
		// A positive count fills the EnterToday template with it; zero or less shows the
		// Weekly_DEnterFailed text.
		if (JCNetworkManager.Instance.m_DailyDungeonData.m_DailyDungeonPlayCount > 0)
		{
			string gameText = DataManager.Instance().GetGameText("EnterToday");
			if (gameText != null)
			{
				this.m_pPlayCountLabel.text = string.Format(gameText, JCNetworkManager.Instance.m_DailyDungeonData.m_DailyDungeonPlayCount, 2);
			}
		}
		else
		{
			this.m_pPlayCountLabel.text = DataManager.Instance().GetGameText("Weekly_DEnterFailed");
		}
	}

	public void SetRemainTime(int iCount)
	{
		// Groups without a DungeonTimeLabel are skipped.
		if (this.m_pRemainTimeLabel[iCount] != null)
		{
			string text = DataManager.Instance().GetRemainTimeString(JCNetworkManager.Instance.m_DailyDungeonData.m_DailyDungeonChangeTime[iCount]);
			string text2 = null;
			// An open group uses the end-time template and a closed one the open-time template.
			// Without a template, the raw time string is shown.
			if (JCNetworkManager.Instance.m_DailyDungeonData.m_DailyDungeonState[iCount] == 1)
			{
				text2 = DataManager.Instance().GetGameText("Weekly_DungeonEndTime");
			}
			else
			{
				text2 = DataManager.Instance().GetGameText("Weekly_DungeonOpenTime");
			}
			if (text2 != null)
			{
				text = string.Format(text2, text);
			}
			// The NGUI color prefix draws open groups in white and closed groups in gray.
			if (JCNetworkManager.Instance.m_DailyDungeonData.m_DailyDungeonState[iCount] == 1)
			{
				this.m_pRemainTimeLabel[iCount].text = "[ffffff]" + text;
			}
			else
			{
				this.m_pRemainTimeLabel[iCount].text = "[808080]" + text;
			}
		}
	}
}
