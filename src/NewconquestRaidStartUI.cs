/*
 * Runs the raid start screen. Create finds its buttons by name, works out the player's rank from
 * the cached raid ranking, sets up a ModeStart party helper for the raid slot type, hides the top
 * menu and the conquest screen, then fills every label through Refresh. Each Update redraws the
 * play count and reset countdown and can fire one delayed ranking request, whose callback runs
 * Refresh again. Starting a raid is a callback chain: StartRaid checks the party and play count,
 * ModeStart.SendChangeSlot saves the slots, Callback_SendChangeSlot asks the server to start the
 * raid, and OnEnterRaid switches to the game scene. Refresh assigns m_pInfo and m_pData, which
 * SetPlayTime reads every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NewconquestRaidStartUI : UIBase
{
	/// <summary>
	/// Built once in Refresh from the child named "Ranking". SetRaidRaking fills its rows, and
	/// OnClick absorbs clicks on them.
	/// </summary>
	protected DragPanel m_pRankingPanel;
	/// <summary>
	/// Built once in Refresh from the child named "Reward". When the screen hides, the textures
	/// under its parent are hidden and cleared.
	/// </summary>
	protected DragPanel m_pRewardPanel;
	/// <summary>
	/// Found by name in Refresh and rewritten each frame by SetPlayTime, as is
	/// m_pBossRemainTimeLabel.
	/// </summary>
	protected UILabel m_pPlayCountLabel;
	protected UILabel m_pBossRemainTimeLabel;
	/// <summary>
	/// Countdown in seconds before a ranking request is sent. A value of zero or below means
	/// nothing is pending.
	/// </summary>
	protected float m_fRaidRankingUpdateTime;
	protected UIButton m_pHeroButton;
	protected UIButton m_pStartButton;
	protected UIButton m_pFriendButton;
	/// <summary>
	/// Friend hero shown in the friend slot. An m_TID of 0 means no friend is picked, and
	/// RefreshFriendSlot then draws the empty slot.
	/// </summary>
	public DB_CHARACTER_DATA m_pSelectFriendData;
	private JCConquestData m_pInfo;
	private ConquestRaidInfo m_pData;
	/// <summary>
	/// One-based position of the player's nickname in m_RaidRank. It keeps its old value if the
	/// name is not found.
	/// </summary>
	private int iMyRank;
	private ModeStart m_pModeStart = new ModeStart();
	/// <summary>
	/// Tick at which the raid resets: the current ticks plus m_RaidResetTime, taken when Refresh
	/// last ran.
	/// </summary>
	private long m_RaidReplayTime;
	/// <summary>
	/// Set by any hide. Update polls it until HeroUI is gone, then reshows FormationUI.
	/// </summary>
	private bool m_bFormationUIActiveOnFrame;
	public override void Create()
	{
		base.Create();
		// The true argument includes inactive buttons. RankingRefreshButton is matched only so it
		// is skipped.
		UIButton[] componentsInChildren = this.m_pParent.GetComponentsInChildren<UIButton>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name == "HeroButton")
			{
				this.m_pHeroButton = componentsInChildren[i];
				this.SetNewIcon(this.m_pHeroButton.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
			}
			else if (!(componentsInChildren[i].name == "RankingRefreshButton"))
			{
				if (componentsInChildren[i].name == "StartButton")
				{
					this.m_pStartButton = componentsInChildren[i];
				}
				else if (componentsInChildren[i].name == "HeroIcon6")
				{
					this.m_pFriendButton = componentsInChildren[i];
				}
			}
		}
		// Example: if the player's nickname is at index 2, iMyRank becomes 3.
		CONQUEST_RANKING_DATA[] raidRank = JCNetworkManager.Instance.m_ConquestData.m_RaidRank;
		for (int j = 0; j < raidRank.Length; j++)
		{
			CONQUEST_RANKING_DATA rankData = raidRank[j];
			if (rankData.m_NickName == JCNetworkManager.Instance.GetNickName())
			{
				this.iMyRank = j + 1;
				break;
			}
		}
		this.m_pModeStart.Create(this.m_pParent, this);
		this.m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_ConquestRaid, false);
		// Hides the top menu and the conquest screen while this one is open. CloseUI shows both
		// again.
		AllBGUI allBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (allBGUI != null)
		{
			allBGUI.SetActiveTopMenu(false);
		}
		UIBase conquestUI = UIManager.Instance().GetUI("NewconquestUI");
		if (conquestUI != null)
		{
			conquestUI.SetActive(false);
		}
		this.Refresh();
		this.RefreshFriendSlot();
	}
	public override bool Update()
	{
		// Once the hero screen has closed, this reshows the formation screen and sets m_bRefresh
		// so ModeStart redraws its slots.
		if (this.m_bFormationUIActiveOnFrame)
		{
			HeroUI heroUI = (HeroUI)UIManager.Instance().GetUI("HeroUI");
			if (heroUI == null)
			{
				FormationUI formationUI = (FormationUI)UIManager.Instance().GetUI("FormationUI");
				if (formationUI != null)
				{
					formationUI.SetActive(true);
				}
				this.m_bFormationUIActiveOnFrame = false;
				this.m_pModeStart.m_bRefresh = true;
			}
		}
		this.SetPlayTime();
		if (this.m_pModeStart != null)
		{
			this.m_pModeStart.Update();
		}
		if (this.m_pHeroButton != null)
		{
			// The hero button is disabled for as long as a FormationUI exists.
			this.SetEnabled(this.m_pHeroButton, UIManager.Instance().GetUI("FormationUI") == null, true);
		}
		// Example: RefreshButton sets 1f. At 60 frames per second it drops below zero after about
		// 60 frames and one request is sent. The value then stays negative, so no further request
		// is sent until the next click.
		if (this.m_fRaidRankingUpdateTime > 0f)
		{
			this.m_fRaidRankingUpdateTime -= Time.deltaTime;
			if (this.m_fRaidRankingUpdateTime <= 0f)
			{
				JCNetworkManager.Instance.SendConquestRaidRankerReq(new JCCallbackFunc(this.OnRefresh));
			}
		}
		return true;
	}
	public override void SetActive(bool bActive)
	{
		// The top menu is always set to the opposite of this screen's visibility.
		AllBGUI allBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (allBGUI != null)
		{
			allBGUI.SetActiveTopMenu(!bActive);
		}
		if (bActive)
		{
			this.m_pModeStart.Refresh();
			if (this.m_pHeroButton != null)
			{
				this.SetNewIcon(this.m_pHeroButton.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
			}
		}
		else
		{
			if (this.m_pRewardPanel != null)
			{
				UITexture[] componentsInChildren = this.m_pRewardPanel.GetParent().GetComponentsInChildren<UITexture>(true);
				int i = 0;
				for (i = 0; i < componentsInChildren.Length; i++)
				{
					componentsInChildren[i].gameObject.SetActive(false);
					componentsInChildren[i].mainTexture = null;
				}
			}
			this.m_bFormationUIActiveOnFrame = true;
		}
		base.SetActive(bActive);
		// Refresh and the friend slot are redrawn whether the screen is shown or hidden.
		this.Refresh();
		this.RefreshFriendSlot();
	}
	public override bool CloseUI()
	{
		// Reactivates and re-initialises the conquest screen and clears its m_bBlock. Then it
		// removes this screen under the name "ConquestRaidStartUI".
		NewconquestUI newconquestUI = UIManager.Instance().GetUI("NewconquestUI") as NewconquestUI;
		if (newconquestUI != null)
		{
			newconquestUI.SetActive(true);
			newconquestUI.InitUI();
			newconquestUI.m_bBlock = false;
		}
		UIManager.Instance().RemoveUI("ConquestRaidStartUI");
		AllBGUI allBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (allBGUI != null)
		{
			allBGUI.SetActiveTopMenu(true);
		}
		return true;
	}
	public override void OnClick(GameObject gs)
	{
		if (gs.name == "CloseButton")
		{
			this.CloseUI();
		}
		else if (gs.name == "RefreshButton")
		{
			// A countdown starts only if none is pending, so repeated clicks within the second
			// send no extra requests.
			if (this.m_fRaidRankingUpdateTime <= 0f)
			{
				this.m_fRaidRankingUpdateTime = 1f;
			}
		}
		else if (gs.name == "RuleButton")
		{
			UIManager.Instance().AddUI("RuleUI", new UICallback(this.Callback_RuleUI), 0);
		}
		else if (gs.name == "StartButton")
		{
			this.StartRaid();
		}
		else
		{
			if (gs.name == "HeroButton")
			{
				// Opens the hero screen with this screen as its owner. The SetActive(false) call
				// then sets m_bFormationUIActiveOnFrame.
				LobbyScene lobbyScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
				lobbyScene.CreateUI(HSceneUI.HEROUI, 0, this, 0);
				this.SetActive(false);
				return;
			}
			int iButton;
			int iPanel;
			// Clicks on ranking rows are absorbed here. Every other unmatched click goes to
			// ModeStart.
			if (this.m_pRankingPanel.GetButtonByGO(gs, out iButton, out iPanel))
			{
				return;
			}
			this.m_pModeStart.OnClick(gs);
		}
	}
	/// <summary>
	/// Applies the raid slot type again and flags ModeStart to redraw on its next Update.
	/// </summary>
	public void SetModeStart()
	{
		if (this.m_pModeStart != null)
		{
			this.m_pModeStart.SetSlotType(EPlaySlotType.EPlaySlotType_ConquestRaid, false);
			this.m_pModeStart.m_bRefresh = true;
		}
	}
	public bool StartRaid()
	{
		// The checks run in order: a party with every slot empty, then no plays left, then a party
		// with some slot empty. The last one asks the player to confirm, and OK continues through
		// PopupNeedMoreUnit. A return of true means the slot save or the popup has begun, not that
		// the raid has started.
		if (JCNetworkManager.Instance.IsAllEmptyPlaySlot(EPlaySlotType.EPlaySlotType_Conquest))
		{
			UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("NeedOneParty"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
			return false;
		}
		if (JCNetworkManager.Instance.m_ConquestData.m_RaidPlayCount <= 0)
		{
			UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_DailyDungeonPlayCount"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
			return false;
		}
		if (JCNetworkManager.Instance.IsEmptyPlaySlot(EPlaySlotType.EPlaySlotType_Conquest))
		{
			UIManager.Instance().OpenPopup(new PopupCallBack(this.PopupNeedMoreUnit), null, DataManager.Instance().GetGameText("notenoughparty"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
		}
		else if (this.m_pModeStart != null)
		{
			this.m_pModeStart.SendChangeSlot(new JCCallbackFunc(this.Callback_SendChangeSlot));
		}
		return true;
	}
	public void PopupNeedMoreUnit(bool bOK)
	{
		if (!bOK)
		{
			return;
		}
		if (this.m_pModeStart != null)
		{
			this.m_pModeStart.SendChangeSlot(new JCCallbackFunc(this.Callback_SendChangeSlot));
		}
	}
	public void Callback_SendChangeSlot(short sError)
	{
		if (sError != 0)
		{
			return;
		}
		// Stays 0 when no friend is selected.
		long friendAccountUID = 0L;
		if (this.m_pModeStart != null && this.m_pModeStart.m_pSelectFriend != null)
		{
			friendAccountUID = this.m_pModeStart.m_pSelectFriend.m_FriendAccountUID;
		}
		// The stage type is set before the start request is sent.
		JCNetworkManager.Instance.m_PlayStageType = EPlaySlotType.EPlaySlotType_ConquestRaid;
		JCNetworkManager.Instance.SendConquestRaidStartReq(new JCCallbackFunc(this.OnEnterRaid), friendAccountUID);
	}
	public void OnEnterRaid(short sError)
	{
		if (sError != 0)
		{
			return;
		}
		// Raid info id 1 supplies the boss HP. Current HP and max HP both start at m_RaidHP, and
		// the map name is given to the loading scene before the scene changes.
		ConquestRaidInfo conquestRaidInfo = DataManager.Instance().GetConquestRaidInfo(1);
		if (conquestRaidInfo != null)
		{
			JCNetworkManager.Instance.SetRaidHP(conquestRaidInfo.m_RaidHP);
			JCNetworkManager.Instance.SetRaidHPMax(conquestRaidInfo.m_RaidHP);
			LoadingScene loadingScene = (LoadingScene)SceneManager.Instance().GetScene(SceneType.EScene_Loading);
			if (loadingScene != null)
			{
				loadingScene.SetMapString(conquestRaidInfo.m_RaidMapName);
			}
			SceneManager sceneManager = SceneManager.Instance();
			if (sceneManager != null)
			{
				sceneManager.ChangeScene(SceneType.EScene_Game);
			}
		}
	}
	public void OnRefresh(short sError)
	{
		if (sError != 0)
		{
			return;
		}
		this.Refresh();
	}
	public void Refresh()
	{
		JCConquestData conquestData = JCNetworkManager.Instance.m_ConquestData;
		ConquestRaidInfo conquestRaidInfo = DataManager.Instance().GetConquestRaidInfo(1);
		if (conquestData == null || conquestRaidInfo == null)
		{
			return;
		}
		this.m_pInfo = conquestData;
		this.m_pData = conquestRaidInfo;
		this.m_RaidReplayTime = JCNetworkManager.Instance.GetNowTicks() + this.m_pInfo.m_RaidResetTime;
		int raidDamage = conquestData.m_RaidDamage;
		int i = 0;
		// The null checks mean each DragPanel is created only on the first Refresh. The ranking
		// panel starts with 10 rows, and SetRaidRaking then resizes it.
		Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
		i = 0;
		while (i < componentsInChildren.Length)
		{
			if (componentsInChildren[i].name == "Ranking" && this.m_pRankingPanel == null)
			{
				this.m_pRankingPanel = new DragPanel();
				this.m_pRankingPanel.Create(componentsInChildren[i].gameObject);
				this.m_pRankingPanel.SettingButtonCnt(1);
				this.m_pRankingPanel.SettingButtonInfo(0, "VisitButton");
				this.m_pRankingPanel.ResetUICount(10, true);
			}
			if (componentsInChildren[i].name == "Reward")
			{
				if (this.m_pRewardPanel == null)
				{
					this.m_pRewardPanel = new DragPanel();
					this.m_pRewardPanel.Create(componentsInChildren[i].gameObject);
				}
			}
			i++;
		}
		this.SetRaidRaking(conquestData.m_RaidRank);
		// The player's rank is recomputed because a refreshed ranking may have moved them.
		for (int k = 0; k < conquestData.m_RaidRank.Length; k++)
		{
			if (conquestData.m_RaidRank[k].m_NickName == JCNetworkManager.Instance.GetNickName())
			{
				this.iMyRank = k + 1;
				break;
			}
		}
		// A nonzero rate below 1% is rounded up. Example: 0.004 gives (int)0.4 = 0, which is
		// raised to 1 and shown as "1%".
		float summonRate = 0f;
		UILabel[] componentsInChildren2 = this.m_pParent.GetComponentsInChildren<UILabel>(true);
		i = 0;
		while (i < componentsInChildren2.Length)
		{
			if (componentsInChildren2[i].name == "GetRiadScoreLabel")
			{
				componentsInChildren2[i].text = raidDamage.ToString();
			}
			else if (componentsInChildren2[i].name == "RaidPercentLabel")
			{
				// With no damage dealt, "-" is shown. Otherwise the "Ranking" text is formatted
				// with iMyRank.
				if (raidDamage <= 0)
				{
					componentsInChildren2[i].text = "-";
				}
				else
				{
					string gameText = DataManager.Instance().GetGameText("Ranking");
					if (gameText != null)
					{
						gameText = string.Format(gameText, this.iMyRank);
						componentsInChildren2[i].text = gameText;
					}
				}
			}
			else if (componentsInChildren2[i].name == "RaidPointLabel")
			{
				long raidPoint = 0L;
				componentsInChildren2[i].text = raidPoint.ToString();
			}
			else if (componentsInChildren2[i].name == "UserName")
			{
				componentsInChildren2[i].text = JCNetworkManager.Instance.GetNickName();
			}
			else if (componentsInChildren2[i].name == "SummonPercentLabel")
			{
				int summonPercent = (int)(summonRate * 100f);
				if (summonRate > 0f && summonPercent == 0)
				{
					summonPercent = 1;
				}
				componentsInChildren2[i].text = summonPercent + "%";
			}
			else if (!(componentsInChildren2[i].name == "BossLevelLabel"))
			{
				if (!(componentsInChildren2[i].name == "NameLabel"))
				{
					if (componentsInChildren2[i].name == "PlayCountLabel")
					{
						this.m_pPlayCountLabel = componentsInChildren2[i];
					}
					else if (componentsInChildren2[i].name == "BossRemainLabel")
					{
						this.m_pBossRemainTimeLabel = componentsInChildren2[i];
					}
				}
			}
			i++;
		}
		UISprite[] componentsInChildren3 = this.m_pParent.GetComponentsInChildren<UISprite>(true);
		i = 0;
		while (i < componentsInChildren3.Length)
		{
			// The sprite name becomes "WorldBossImg1".
			if (componentsInChildren3[i].name == "WorldBossImg")
			{
				int bossImgIndex = 1;
				componentsInChildren3[i].spriteName = "WorldBossImg" + bossImgIndex;
			}
			i++;
		}
	}
	public void SetPlayTime()
	{
		int raidPlayCount = this.m_pInfo.m_RaidPlayCount;
		int playCountMax = this.m_pData.m_PlayCountMax;
		if (this.m_pPlayCountLabel != null)
		{
			string gameText = DataManager.Instance().GetGameText("EnterToday");
			if (gameText != null)
			{
				// m_RaidPlayCount is the number of plays left, since StartRaid refuses to start at
				// zero or below. Example: 2 left of 3 fills the "EnterToday" text with "2" and
				// "3".
				this.m_pPlayCountLabel.text = string.Format(gameText, raidPlayCount.ToString(), playCountMax.ToString());
			}
		}
		if (this.m_pBossRemainTimeLabel != null)
		{
			// A positive remaining time is shown in the "DungeonEndTime" text. Otherwise the
			// raid-closed text is shown.
			long remainTime2 = DataManager.Instance().GetRemainTime(this.m_RaidReplayTime);
			string text = string.Empty;
			if (remainTime2 > 0L)
			{
				text = DataManager.Instance().GetTimeText(remainTime2);
				string gameText2 = DataManager.Instance().GetGameText("DungeonEndTime");
				if (gameText2 != null)
				{
					text = string.Format(gameText2, text);
				}
			}
			else
			{
				text = DataManager.Instance().GetGameText("EErrorType_RaidClose");
			}
			this.m_pBossRemainTimeLabel.text = text;
		}
	}
	public void SetRaidRaking(CONQUEST_RANKING_DATA[] pRankInfo)
	{
		if (this.m_pRankingPanel == null)
		{
			return;
		}
		// Counts only the leading entries that have a nickname. Example: with five entries where
		// the third is empty, two rows are shown.
		int rankCount = 0;
		for (int i = 0; i < pRankInfo.Length; i++)
		{
			CONQUEST_RANKING_DATA rankData = pRankInfo[i];
			if (string.IsNullOrEmpty(rankData.m_NickName))
			{
				break;
			}
			rankCount++;
		}
		this.m_pRankingPanel.ResetUICount(rankCount, true);
		int j = 0;
		for (int i = 0; i < rankCount; i++)
		{
			PanelItemInfo panel = this.m_pRankingPanel.GetPanel(i);
			// Rows without a root object are skipped. Each row shows the level word, level, a
			// space and the nickname, then a rank such as "1." and the damage.
			if (!(panel.pPanelRootObj == null))
			{
				UILabel[] componentsInChildren = panel.pPanelRootObj.GetComponentsInChildren<UILabel>(true);
				j = 0;
				while (j < componentsInChildren.Length)
				{
					if (componentsInChildren[j].name == "UserLabel")
					{
						componentsInChildren[j].text = string.Concat(new object[]
						{
							DataManager.Instance().GetGameText("Word_LV"),
							pRankInfo[i].m_UserLevel,
							" ",
							pRankInfo[i].m_NickName
						});
					}
					else if (componentsInChildren[j].name == "UserRankLabel")
					{
						componentsInChildren[j].text = i + 1 + ".";
					}
					else if (componentsInChildren[j].name == "ScoreLabel")
					{
						componentsInChildren[j].text = pRankInfo[i].m_Damage.ToString();
					}
					j++;
				}
			}
		}
		this.m_pRankingPanel.Refresh(true);
	}
	public RaidReward GetRewardByCount(int iCount, bool bAddRank, List<RaidReward> pRaidRewards)
	{
		// Returns the iCount-th (zero-based) reward among the eligible entries. When bAddRank is
		// false, ranking-type rewards are skipped. Example: for [Ranking, A, B] with iCount 1, the
		// result is B when bAddRank is false and A when it is true. The result is null when iCount
		// is out of range.
		int i = 0;
		int num = 0;
		i = 0;
		while (i < pRaidRewards.Count)
		{
			if (bAddRank || pRaidRewards[i].eRankType != ERaidRewardType.ERaidRewardType_Ranking)
			{
				if (iCount == num)
				{
					return pRaidRewards[i];
				}
				num++;
			}
			i++;
		}
		return null;
	}
	private void SetReward(GameObject pObj, int iType, int iAmount)
	{
		if (pObj == null)
		{
			return;
		}
		// A type of zero or below hides the object. Otherwise an icon with the amount is drawn,
		// plus a tooltip if item data exists.
		if (iType <= 0)
		{
			pObj.gameObject.SetActive(false);
		}
		else
		{
			this.SetIconUI(iType, pObj, 0, 0, 0, iAmount, 1, null, 1f, false);
			ItemBase itemData = DataManager.Instance().GetItemData(iType);
			if (itemData != null)
			{
				this.SetTip(pObj, itemData.pItemName, itemData.pItemDescription, 0f, 0f, 0.5f);
			}
		}
	}
	public new void Callback_RuleUI(UIBase pUi, int nSel)
	{
		// Hands this screen to the rule popup as its main UI.
		if (pUi == null)
		{
			return;
		}
		((RuleUI)pUi).SettingMainUI(this);
	}
	public void RefreshFriendSlot()
	{
		bool bReset = false;
		// An m_TID of 0 sends the slot down the empty-slot path.
		if (this.m_pSelectFriendData.m_TID == 0)
		{
			bReset = true;
		}
		if (this.m_pFriendButton != null)
		{
			this.SetFriendSlot(this.m_pFriendButton.gameObject, this.m_pSelectFriendData, bReset);
		}
	}
	public void SetFriendSlot(GameObject pObj, DB_CHARACTER_DATA pData, bool bReset)
	{
		// A reset zeroes only m_TID and leaves the rest of the stored data. Otherwise pData
		// replaces the selection before SetUnitSlot draws it.
		if (bReset)
		{
			this.m_pSelectFriendData.m_TID = 0;
		}
		else
		{
			this.m_pSelectFriendData = pData;
		}
		this.SetUnitSlot(pObj, pData, 0, 0, false);
		int num = 0;
		UITexture[] componentsInChildren = pObj.gameObject.GetComponentsInChildren<UITexture>(true);
		num = 0;
		while (num < componentsInChildren.Length)
		{
			// A reset hides the item card, level label and rarity image, shows the friend-select
			// label and sets BoxSprite to "HeroIcon1". A filled slot hides the select label and
			// shows the rarity image.
			if (componentsInChildren[num].name == "ItemCard" && bReset)
			{
				componentsInChildren[num].gameObject.SetActive(false);
			}
			num++;
		}
		UILabel[] componentsInChildren2 = pObj.gameObject.GetComponentsInChildren<UILabel>(true);
		num = 0;
		while (num < componentsInChildren2.Length)
		{
			if (componentsInChildren2[num].name == "LevelLabel")
			{
				if (bReset)
				{
					componentsInChildren2[num].gameObject.SetActive(false);
				}
			}
			else if (componentsInChildren2[num].name == "FriendSelLabel")
			{
				if (!bReset)
				{
					componentsInChildren2[num].gameObject.SetActive(false);
				}
				else
				{
					componentsInChildren2[num].gameObject.SetActive(true);
				}
			}
			num++;
		}
		UISprite[] componentsInChildren3 = pObj.gameObject.GetComponentsInChildren<UISprite>(true);
		num = 0;
		while (num < componentsInChildren3.Length)
		{
			if (componentsInChildren3[num].name == "RareImg")
			{
				if (bReset)
				{
					componentsInChildren3[num].gameObject.SetActive(false);
				}
				else
				{
					componentsInChildren3[num].gameObject.SetActive(true);
				}
			}
			else if (componentsInChildren3[num].name == "BoxSprite" && bReset)
			{
				componentsInChildren3[num].spriteName = "HeroIcon1";
			}
			num++;
		}
		// The party power is recalculated because the friend slot may have changed.
		if (this.m_pModeStart != null)
		{
			this.m_pModeStart.CalcUnitPower();
		}
	}
}
