/*
 * Runs the raid start screen. It shows the selected raid's boss state, the player's damage and
 * rank, the ranking and reward lists, and sends the start request. SetRaidInfo stores the raid and
 * calls Refresh, which finds child widgets by GameObject name, builds the two drag panels on first
 * use and fills the labels. Update then redraws the play-time labels every frame and counts down a
 * delayed ranking refresh. Starting runs StartRaid, then SendStartRaid, then the network request,
 * then OnEnterRaid, which closes the screen and switches to the game scene; m_bBack decides what
 * CloseUI leaves behind.
 */
using System;
using UnityEngine;

public class RaidStartUI : UIBase
{
	public RaidStartUI()
	{
	}

	/// <summary>
	/// Sets up the embedded ModeStart for the current stage type and hides the shared background's
	/// top menu. It then caches three buttons by name; a button stays null when no child has that
	/// name. The true argument includes inactive children in the search.
	/// </summary>
	public override void Create()
	{
		base.Create();
		this.m_pModeStart.Create(this.m_pParent, this);
		this.m_pModeStart.SetSlotType(JCNetworkManager.Instance.m_PlayStageType, false);
		AllBGUI allBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (allBGUI != null)
		{
			allBGUI.SetActiveTopMenu(false);
		}
		UIButton[] componentsInChildren = this.m_pParent.GetComponentsInChildren<UIButton>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name == "HeroButton")
			{
				this.m_pHeroButton = componentsInChildren[i];
				// The hero button's new-mark follows the network state's new-hero check;
				// SetActive(true) repeats this when the screen is shown again.
				this.SetNewIcon(this.m_pHeroButton.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
			}
			else if (componentsInChildren[i].name == "RankingRefreshButton")
			{
				this.m_pRankingRefreshButton = componentsInChildren[i];
			}
			else if (componentsInChildren[i].name == "StartButton")
			{
				this.m_pStartButton = componentsInChildren[i];
			}
		}
	}

	/// <summary>
	/// A null raid is ignored and leaves the previous one in place. Otherwise the raid is stored
	/// and drawn, and any open type other than 1 marks the raid as not startable.
	/// </summary>
	public void SetRaidInfo(JCRaid pSelRaid)
	{
		if (pSelRaid == null)
		{
			return;
		}
		this.m_pSelRaid = pSelRaid;
		this.Refresh();
		// Open type 1 is the only value that leaves the start button enabled. Types 2 and 4 share
		// the Eliminate overlay and effect, and type 3 uses TimeOver. Any other value only
		// disables the button, with no overlay or effect.
		if (this.m_pSelRaid != null && this.m_pSelRaid.pData.m_OpenType != 1)
		{
			if (this.m_pStartButton != null)
			{
				this.m_pStartButton.EnableButton(false);
			}
			// Inactive transforms are included so that overlays can be found and switched on here.
			Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				if (componentsInChildren[i].name == "TimeOver")
				{
					if (this.m_pSelRaid.pData.m_OpenType == 3)
					{
						componentsInChildren[i].gameObject.SetActive(true);
					}
				}
				else if (componentsInChildren[i].name == "Eliminate" && (this.m_pSelRaid.pData.m_OpenType == 2 || this.m_pSelRaid.pData.m_OpenType == 4))
				{
					componentsInChildren[i].gameObject.SetActive(true);
				}
			}
			if (this.m_pSelRaid.pData.m_OpenType == 2 || this.m_pSelRaid.pData.m_OpenType == 4)
			{
				this.m_pEndEffect = UIManager.Instance().Create2DEffect("FxRaidEliminate", true);
			}
			else if (this.m_pSelRaid.pData.m_OpenType == 3)
			{
				this.m_pEndEffect = UIManager.Instance().Create2DEffect("FxRaidTimeOver", true);
			}
			if (this.m_pEndEffect != null)
			{
				// The effect is placed relative to the screen root's local position, offset by
				// (-6, -277) through UIManager's effect-position helpers; z is copied from the
				// root.
				UIManager.Instance().SetUI2DEffectPos(this.m_pEndEffect, new Vector3(this.m_pParent.transform.localPosition.x + (float)UIManager.Get2DEffectPosX(-6), this.m_pParent.transform.localPosition.y + (float)UIManager.Get2DEffectPosY(-277), this.m_pParent.transform.localPosition.z));
			}
		}
	}

	/// <summary>
	/// Pending slot changes in ModeStart are submitted first. Two gates follow: no plays left opens
	/// the count-reset purchase, and a positive cooldown opens the time-reset purchase, each
	/// returning false. The count is checked first, so when both apply only the count-reset popup
	/// appears. True means the start request was sent with OnEnterRaid as its reply handler.
	/// </summary>
	public bool SendStartRaid()
	{
		if (this.m_pModeStart != null && this.m_pModeStart.m_bChangeUnit)
		{
			this.m_pModeStart.SendChangeSlot(null);
		}
		long remainTime = DataManager.Instance().GetRemainTime(this.m_pSelRaid.m_RaidPlayTime);
		if (this.m_pSelRaid.m_RaidPlayCount <= 0)
		{
			UIManager.Instance().OpenBuyPopup(EUserActionType.EUserActionType_RaidCountReset, 0, this.m_pSelRaid.pData.m_RaidTID, null, null, null, true);
			return false;
		}
		if (remainTime > 0L)
		{
			UIManager.Instance().OpenBuyPopup(EUserActionType.EUserActionType_RaidTimeReset, 0, this.m_pSelRaid.pData.m_RaidTID, null, null, null, true);
			return false;
		}
		JCNetworkManager.Instance.SendRaidStartReq(this.m_pSelRaid.pData.m_RaidTID, new JCCallbackFunc(this.OnEnterRaid));
		// The spawn index is stored right after sending, before any reply arrives.
		JCNetworkManager.Instance.m_iRaidSpawnIndex = this.m_pSelRaid.pData.m_SpawnIndex;
		return true;
	}

	/// <summary>
	/// Returns false only when SendStartRaid refuses. With every slot empty it shows a plain notice
	/// and sends nothing. With some slots empty it asks for confirmation and leaves sending to
	/// PopupNeedMoreUnit. Both of these paths still return true, so true does not mean a request
	/// went out.
	/// </summary>
	public bool StartRaid()
	{
		if (JCNetworkManager.Instance.IsAllEmptyPlaySlot(JCNetworkManager.Instance.m_PlayStageType))
		{
			UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("NeedOneParty"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
		}
		else if (JCNetworkManager.Instance.IsEmptyPlaySlot(JCNetworkManager.Instance.m_PlayStageType))
		{
			UIManager.Instance().OpenPopup(new PopupCallBack(this.PopupNeedMoreUnit), null, DataManager.Instance().GetGameText("notenoughparty"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
		}
		else if (!this.SendStartRaid())
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// pUi is cast to PurchaseUI and nSel read as a PurchaseUIType; the raid is handed over before
	/// RefreshPurchase runs.
	/// </summary>
	public void UICallback_PurchaseUI(UIBase pUi, int nSel)
	{
		((PurchaseUI)pUi).SetRaidData(this.m_pSelRaid);
		((PurchaseUI)pUi).RefreshPurchase((PurchaseUIType)nSel);
	}

	/// <summary>
	/// Clicks are routed by the clicked object's name. The refresh button only arms a one-second
	/// countdown that Update turns into a request, and clicks while it runs are ignored, so each
	/// countdown sends one request.
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		if (gs.name == "CloseButton")
		{
			// With m_bBack true, CloseUI shows RaidUI again instead of removing it.
			this.m_bBack = true;
			this.CloseUI();
		}
		else if (gs.name == "RefreshButton")
		{
			if (this.m_fRaidRankingUpdateTime <= 0f)
			{
				this.m_fRaidRankingUpdateTime = 1f;
			}
		}
		else if (gs.name == "StartButton")
		{
			this.StartRaid();
		}
		else if (gs.name == "HeroButton")
		{
			// The hero screen opens with this UI as its owner while this one hides;
			// SetActive(true) restores it later.
			LobbyScene lobbyScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
			lobbyScene.CreateUI(HSceneUI.HEROUI, 0, this, 0);
			this.SetActive(false);
		}
		else
		{
			// Any other click is first matched against the ranking rows' VisitButton. rowIndex
			// indexes m_RankingData in the same order SetRaidRaking filled the rows. Unmatched
			// clicks go to ModeStart.
			int rowIndex;
			int buttonIndex;
			if (this.m_pRankingPanel.GetButtonByGO(gs, out rowIndex, out buttonIndex))
			{
				string nickName = this.m_pSelRaid.m_RankingData[rowIndex].m_NickName;
				JCNetworkManager.Instance.SendUserVisiteReq(nickName, new JCCallbackFunc(this.OnFriendVisit));
			}
			else
			{
				this.m_pModeStart.OnClick(gs);
			}
		}
	}

	/// <summary>
	/// A nonzero error is logged and dropped; success opens VisitUI.
	/// </summary>
	public void OnFriendVisit(short sError)
	{
		if (sError != 0)
		{
			DataManager.Log("FriendUI.OnFriendVisit " + sError);
			return;
		}
		UIManager.Instance().AddUI("VisitUI", new UICallback(this.OnFriendUI), 0);
	}

	public void OnFriendUI(UIBase pUI, int iSel)
	{
	}

	/// <summary>
	/// Reply to the delayed refresh request. It rereads the raid info by TID and redraws only the
	/// ranking list. An error or missing info leaves the list as it was.
	/// </summary>
	public void OnRefresh(short sError)
	{
		if (sError != 0)
		{
			return;
		}
		RaidInfo raidInfo = DataManager.Instance().GetRaidInfo(this.m_pSelRaid.pData.m_RaidTID);
		if (raidInfo == null)
		{
			return;
		}
		if (this.m_pRankingPanel != null)
		{
			this.SetRaidRaking(raidInfo);
		}
	}

	/// <summary>
	/// Writes m_rewardTitle into the popup's first label named TitleLabel and activates it,
	/// stopping at that match. Nothing happens when the popup or the title is null.
	/// </summary>
	public void RewardUIFunc(UIBase pUI, int iSel)
	{
		if (pUI == null || this.m_rewardTitle == null)
		{
			return;
		}
		UILabel[] componentsInChildren = pUI.GetParentUI().GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name == "TitleLabel")
			{
				componentsInChildren[i].text = this.m_rewardTitle;
				componentsInChildren[i].gameObject.SetActive(true);
				return;
			}
		}
	}

	public void RewardFunc(bool bOK)
	{
	}

	/// <summary>
	/// Places the RaidPartyUI at the three stored floats as x, y, z, then passes it the stored raid
	/// and iSel.
	/// </summary>
	public void RaidPartyUI_Callback(UIBase pUI, int iSel)
	{
		((RaidPartyUI)pUI).SetPos(new Vector3(this.m_ReidPartyUI_Float[0], this.m_ReidPartyUI_Float[1], this.m_ReidPartyUI_Float[2]));
		((RaidPartyUI)pUI).SetUI(this.m_pRaidPartyUI_SelRaid, iSel);
	}

	/// <summary>
	/// Runs every frame and always returns true. The hero button stays disabled while FormationUI
	/// exists.
	/// </summary>
	public override bool Update()
	{
		this.SetPlayTime();
		this.m_pModeStart.Update();
		if (this.m_pHeroButton != null)
		{
			if (UIManager.Instance().GetUI("FormationUI") != null)
			{
				this.SetEnabled(this.m_pHeroButton, false, true);
			}
			else
			{
				this.SetEnabled(this.m_pHeroButton, true, true);
			}
		}
		if (this.m_fRaidRankingUpdateTime > 0f)
		{
			// Example: a click sets 1; once frame times add up to at least one second the value
			// drops to 0 or below. The request is sent once, because the outer check then fails on
			// later frames.
			this.m_fRaidRankingUpdateTime -= Time.deltaTime;
			if (this.m_fRaidRankingUpdateTime <= 0f)
			{
				JCNetworkManager.Instance.SendRaidRefreshlReq(new JCCallbackFunc(this.OnRefresh), this.m_pSelRaid.pData.m_RaidTID);
			}
		}
		return true;
	}

	/// <summary>
	/// Rebuilds both labels on every call. The label references come from Refresh, so before the
	/// first Refresh nothing is written.
	/// </summary>
	public void SetPlayTime()
	{
		if (this.m_pRaidTimeLabel != null)
		{
			this.m_pRaidTimeLabel.text = string.Format(DataManager.Instance().GetGameText("EnterToday"), this.m_pSelRaid.m_RaidPlayCount.ToString(), this.m_pSelRaid.m_RaidPlayCountMax.ToString());
			long remainTime = DataManager.Instance().GetRemainTime(this.m_pSelRaid.m_RaidPlayTime);
			if (remainTime > 0L)
			{
				// The cooldown line is appended only while time remains.
				this.m_pRaidTimeLabel.text += "\n";
				this.m_pRaidTimeLabel.text += string.Format(DataManager.Instance().GetGameText("RemainTime"), DataManager.Instance().GetRemainTimeString(this.m_pSelRaid.m_RaidPlayTime));
			}
		}
		if (this.m_pBossRemainTimeLabel != null)
		{
			long closeRemainTime = DataManager.Instance().GetRemainTime(this.m_pSelRaid.pData.m_CloseTime);
			string text = string.Empty;
			// The close countdown appears only with time left and open type 1. Otherwise the
			// raid-closed text is shown, even for a non-open raid with time remaining. A missing
			// DungeonEndTime text leaves the bare time string.
			if (closeRemainTime > 0L && this.m_pSelRaid.pData.m_OpenType == 1)
			{
				text = DataManager.Instance().GetTimeText(closeRemainTime);
				string gameText = DataManager.Instance().GetGameText("DungeonEndTime");
				if (gameText != null)
				{
					text = string.Format(gameText, text);
				}
			}
			else
			{
				text = DataManager.Instance().GetGameText("EErrorType_RaidClose");
			}
			this.m_pBossRemainTimeLabel.text = text;
		}
	}

	/// <summary>
	/// Confirming the partial-party warning goes on to SendStartRaid, which still applies the count
	/// and cooldown gates; its result is not used here.
	/// </summary>
	public void PopupNeedMoreUnit(bool bOK)
	{
		if (!bOK)
		{
			return;
		}
		this.SendStartRaid();
	}

	/// <summary>
	/// On success it copies boss HP and max HP to the network manager and reads the map name for
	/// GetSelStage. It then closes with m_bBack false, so the background and RaidUI are removed,
	/// sets the loading map name and changes to the game scene. An error leaves the screen open.
	/// </summary>
	public void OnEnterRaid(short sError)
	{
		if (sError != 0)
		{
			return;
		}
		JCNetworkManager.Instance.SetRaidHP(this.m_pSelRaid.pData.m_HP);
		JCNetworkManager.Instance.SetRaidHPMax(this.m_pSelRaid.pData.m_HPMax);
		RaidInfo raidInfo = DataManager.Instance().GetRaidInfo(JCNetworkManager.Instance.GetSelStage());
		this.m_bBack = false;
		this.CloseUI();
		LoadingScene loadingScene = (LoadingScene)SceneManager.Instance().GetScene(SceneType.EScene_Loading);
		if (loadingScene != null && raidInfo != null)
		{
			loadingScene.SetMapString(raidInfo.m_RaidMapName);
		}
		SceneManager sceneManager = SceneManager.Instance();
		if (sceneManager != null)
		{
			sceneManager.ChangeScene(SceneType.EScene_Game);
		}
	}

	/// <summary>
	/// Restores the top menu before ALLBG may be removed, then removes this UI and any FormationUI.
	/// Going back reactivates RaidUI; entering a raid removes ALLBG and RaidUI. The end effect is
	/// destroyed in both cases.
	/// </summary>
	public override bool CloseUI()
	{
		AllBGUI allBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (allBGUI != null)
		{
			allBGUI.SetActiveTopMenu(true);
		}
		UIManager.Instance().RemoveUI("RaidStartUI");
		if (UIManager.Instance().GetUI("FormationUI") != null)
		{
			UIManager.Instance().RemoveUI("FormationUI");
		}
		if (this.m_bBack)
		{
			RaidUI raidUI = UIManager.Instance().GetUI("RaidUI") as RaidUI;
			if (raidUI != null)
			{
				raidUI.SetActive(true);
			}
		}
		else
		{
			UIManager.Instance().RemoveUI("ALLBG");
			UIManager.Instance().RemoveUI("RaidUI");
		}
		if (this.m_pEndEffect != null)
		{
			UIManager.Instance().Destroy2DEffect(this.m_pEndEffect);
		}
		return true;
	}

	/// <summary>
	/// Showing the screen hides the top menu again, flags ModeStart to refresh and updates the hero
	/// new-mark. The end effect follows the screen's state, and Refresh runs in both directions.
	/// </summary>
	public override void SetActive(bool bActive)
	{
		if (bActive)
		{
			AllBGUI allBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
			if (allBGUI != null)
			{
				allBGUI.SetActiveTopMenu(false);
			}
			this.m_pModeStart.m_bRefresh = true;
			if (this.m_pHeroButton != null)
			{
				this.SetNewIcon(this.m_pHeroButton.gameObject, "NewImg", JCNetworkManager.Instance.IsCheckHeroNew());
			}
		}
		else if (this.m_pRewardPanel != null)
		{
			// When hiding, every texture under the reward panel's parent is deactivated and its
			// texture reference dropped.
			UITexture[] componentsInChildren = this.m_pRewardPanel.GetParent().GetComponentsInChildren<UITexture>(true);
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				componentsInChildren[i].gameObject.SetActive(false);
				componentsInChildren[i].mainTexture = null;
			}
		}
		base.SetActive(bActive);
		if (this.m_pEndEffect != null && this.m_pEndEffect.m_pEffect != null)
		{
			this.m_pEndEffect.m_pEffect.SetActive(bActive);
		}
		this.Refresh();
	}

	/// <summary>
	/// Needs a selected raid and its RaidInfo, or it returns without drawing. One pass over the
	/// children creates each panel only the first time and finds BossBuff. Ranking and reward are
	/// filled next, then the HP ratio, the named labels, the buff panel, the play time and the
	/// sprites.
	/// </summary>
	public void Refresh()
	{
		if (this.m_pSelRaid == null)
		{
			return;
		}
		RaidInfo raidInfo = DataManager.Instance().GetRaidInfo(this.m_pSelRaid.pData.m_RaidTID);
		if (raidInfo == null)
		{
			return;
		}
		Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name == "Ranking" && this.m_pRankingPanel == null)
			{
				this.m_pRankingPanel = new DragPanel();
				this.m_pRankingPanel.Create(componentsInChildren[i].gameObject);
				this.m_pRankingPanel.SettingButtonCnt(1);
				this.m_pRankingPanel.SettingButtonInfo(0, "VisitButton");
				// Each row gets one button named VisitButton, which OnClick resolves to a row. Ten
				// rows are made at first; SetRaidRaking resizes the panel to the real count.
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
			else if (componentsInChildren[i].name == "BossBuff")
			{
				this.m_pBossBuff = componentsInChildren[i].gameObject;
			}
		}
		this.SetRaidRaking(raidInfo);
		this.SetRaidReward(raidInfo);
		float hpRate = 0f;
		// hpRate stays 0 unless both HP and max HP are positive, and it is capped at 1. Example:
		// 250000 of 1000000 gives 0.25, a quarter-filled bar and "25.00%".
		if (this.m_pSelRaid.pData.m_HPMax > 0L && this.m_pSelRaid.pData.m_HP > 0L)
		{
			hpRate = (float)((double)this.m_pSelRaid.pData.m_HP / (double)this.m_pSelRaid.pData.m_HPMax);
			if (hpRate > 1f)
			{
				hpRate = 1f;
			}
		}
		UILabel[] componentsInChildren2 = this.m_pParent.GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < componentsInChildren2.Length; i++)
		{
			if (componentsInChildren2[i].name == "GetRiadScoreLabel")
			{
				componentsInChildren2[i].text = this.m_pSelRaid.m_MyDamage.ToString();
			}
			else if (componentsInChildren2[i].name == "RaidPercentLabel")
			{
				// "-" means no damage. A nonzero top rank shows the rank text; otherwise the
				// damage percent in hundredths is shown, e.g. 1234 becomes "12.34%".
				if (this.m_pSelRaid.m_MyDamage == 0L)
				{
					componentsInChildren2[i].text = "-";
				}
				else if (this.m_pSelRaid.m_MyTopRank == 0)
				{
					componentsInChildren2[i].text = this.GetPercentString(this.m_pSelRaid.m_MyDamagePercent) + "%";
				}
				else
				{
					string gameText = DataManager.Instance().GetGameText("Ranking");
					if (gameText != null)
					{
						gameText = string.Format(gameText, this.m_pSelRaid.m_MyTopRank);
						componentsInChildren2[i].text = gameText;
					}
				}
			}
			else if (componentsInChildren2[i].name == "RaidPointLabel")
			{
				long raidPoint = 0L;
				if (this.m_pSelRaid.m_MyDamage > 0L)
				{
					if (raidInfo.m_RaidPointPerPoint > 0)
					{
						// Example: damage 10500, 100 per point and a basic amount of 5 give 105 +
						// 5 = 110, then capped at m_RaidPointMax. With no damage the label shows
						// 0, not the basic amount.
						raidPoint = this.m_pSelRaid.m_MyDamage / (long)raidInfo.m_RaidPointPerPoint + (long)raidInfo.m_RaidBasicAmount;
					}
					else
					{
						raidPoint = (long)raidInfo.m_RaidBasicAmount;
					}
					if (raidPoint > (long)raidInfo.m_RaidPointMax)
					{
						raidPoint = (long)raidInfo.m_RaidPointMax;
					}
				}
				componentsInChildren2[i].text = raidPoint.ToString();
			}
			else if (componentsInChildren2[i].name == "UserName")
			{
				componentsInChildren2[i].text = JCNetworkManager.Instance.GetNickName();
			}
			else if (componentsInChildren2[i].name == "SummonPercentLabel")
			{
				float summonPercent = hpRate * 100f;
				// A positive value under 0.01 is raised to 0.01, so a nearly beaten boss shows
				// "0.01%" instead of "0.00%". Example: hpRate 0.00005 gives 0.005, shown as 0.01%.
				if (summonPercent == 0f)
				{
					summonPercent = 0f;
				}
				else if (summonPercent < 0.01f && summonPercent > 0f)
				{
					summonPercent = 0.01f;
				}
				componentsInChildren2[i].text = string.Format("{0:0.00}%", summonPercent);
			}
			else if (componentsInChildren2[i].name == "BossLevelLabel")
			{
				componentsInChildren2[i].text = DataManager.Instance().GetGameText("Word_LV") + this.m_pSelRaid.pData.m_Level;
			}
			else if (componentsInChildren2[i].name == "NameLabel")
			{
				componentsInChildren2[i].text = raidInfo.m_RaidName;
				// ModeStart also receives the raid name.
				this.m_pModeStart.m_StageName = raidInfo.m_RaidName;
			}
			else if (componentsInChildren2[i].name == "PlayCountLabel")
			{
				// Cached for SetPlayTime, which rewrites it every frame.
				this.m_pRaidTimeLabel = componentsInChildren2[i];
			}
			else if (componentsInChildren2[i].name == "BossRemainLabel")
			{
				this.m_pBossRemainTimeLabel = componentsInChildren2[i];
			}
			else if (componentsInChildren2[i].name == "BossBuffLabel02")
			{
				this.m_pBossBuffLabel[1] = componentsInChildren2[i];
			}
			else if (componentsInChildren2[i].name == "BossBuffLabel03")
			{
				this.m_pBossBuffLabel[2] = componentsInChildren2[i];
			}
		}
		if (this.m_pBossBuff != null && this.m_pSelRaid.pData.m_RaidTID > 0)
		{
			for (int i = 0; i < 3; i++)
			{
				if (this.m_pBossBuffLabel[i] != null)
				{
					this.SetActive(this.m_pBossBuffLabel[i], false);
				}
			}
			// m_RaidTID doubles as a 1-based index into the three buff labels, so a TID of 1 shows
			// label 0 and TID 3 shows label 2. A TID above 3 hides the buff panel. Only labels
			// 02 and 03 are looked up above, so slot 0 stays null and a TID of 1 hides the buff
			// panel.
			if (this.m_pSelRaid.pData.m_RaidTID <= this.m_pBossBuffLabel.Length && this.m_pBossBuffLabel[this.m_pSelRaid.pData.m_RaidTID - 1] != null)
			{
				this.SetActive(this.m_pBossBuffLabel[this.m_pSelRaid.pData.m_RaidTID - 1], true);
				this.SetActive(this.m_pBossBuff, true);
			}
			else
			{
				this.SetActive(this.m_pBossBuff, false);
			}
		}
		this.SetPlayTime();
		UISprite[] componentsInChildren3 = this.m_pParent.GetComponentsInChildren<UISprite>(true);
		for (int i = 0; i < componentsInChildren3.Length; i++)
		{
			if (componentsInChildren3[i].name == "WorldBossImg")
			{
				// Image mapping: TID 2 uses image 3, TID 3 uses image 2, and any other TID uses
				// image 1.
				int number = 1;
				if (this.m_pSelRaid.pData.m_RaidTID == 2)
				{
					number = 3;
				}
				else if (this.m_pSelRaid.pData.m_RaidTID == 3)
				{
					number = 2;
				}
				componentsInChildren3[i].spriteName = "WorldBossImg" + number;
			}
			else if (componentsInChildren3[i].name == "SummonBar")
			{
				// A zero ratio hides the bar instead of drawing an empty fill.
				if (hpRate == 0f)
				{
					componentsInChildren3[i].gameObject.SetActive(false);
				}
				else
				{
					componentsInChildren3[i].gameObject.SetActive(true);
					componentsInChildren3[i].type = UISprite.Type.Filled;
					componentsInChildren3[i].fillDirection = UISprite.FillDirection.Horizontal;
					componentsInChildren3[i].fillAmount = hpRate;
				}
			}
		}
	}

	/// <summary>
	/// Rows are counted up to the first empty nickname. Example: names A, B, "", D give two rows,
	/// and D is not shown. Each row's rank text is its position plus one.
	/// </summary>
	public void SetRaidRaking(RaidInfo pInfo)
	{
		if (this.m_pRankingPanel == null || this.m_pSelRaid == null)
		{
			return;
		}
		int rankCount = 0;
		for (int i = 0; i < this.m_pSelRaid.m_RankingData.Length; i++)
		{
			if (string.IsNullOrEmpty(this.m_pSelRaid.m_RankingData[i].m_NickName))
			{
				break;
			}
			rankCount++;
		}
		this.m_pRankingPanel.ResetUICount(rankCount, true);
		for (int i = 0; i < rankCount; i++)
		{
			PanelItemInfo panel = this.m_pRankingPanel.GetPanel(i);
			// Rows whose root object is missing are skipped, leaving their labels unchanged.
			if (!(panel.pPanelRootObj == null))
			{
				UILabel[] componentsInChildren = panel.pPanelRootObj.GetComponentsInChildren<UILabel>(true);
				for (int j = 0; j < componentsInChildren.Length; j++)
				{
					if (componentsInChildren[j].name == "UserLabel")
					{
						componentsInChildren[j].text = DataManager.Instance().GetGameText("Word_LV") + this.m_pSelRaid.m_RankingData[i].m_UserLevel + " " + this.m_pSelRaid.m_RankingData[i].m_NickName;
					}
					else if (componentsInChildren[j].name == "UserRankLabel")
					{
						componentsInChildren[j].text = i + 1 + ".";
					}
					else if (componentsInChildren[j].name == "ScoreLabel")
					{
						componentsInChildren[j].text = this.m_pSelRaid.m_RankingData[i].m_Damage.ToString();
					}
				}
			}
		}
		this.m_pRankingPanel.Refresh(true);
	}

	/// <summary>
	/// Reads the reward list at index 2 of m_pRaidRewards. With bAddRank true, rewardCount equals
	/// list.Count and GetRewardByCount(i) returns the i-th entry.
	/// </summary>
	public void SetRaidReward(RaidInfo pInfo)
	{
		if (this.m_pRewardPanel == null || pInfo == null)
		{
			return;
		}
		bool bAddRank = true;
		System.Collections.Generic.List<RaidReward> list = pInfo.m_pRaidRewards[2];
		if (list == null)
		{
			return;
		}
		int rewardCount = list.Count;
		for (int i = 0; i < list.Count; i++)
		{
			if (!bAddRank && list[i].eRankType == ERaidRewardType.ERaidRewardType_Ranking)
			{
				rewardCount--;
			}
		}
		this.m_pRewardPanel.ResetUICount(rewardCount, true);
		float dragAmount = 0f;
		for (int i = 0; i < rewardCount; i++)
		{
			PanelItemInfo panel = this.m_pRewardPanel.GetPanel(i);
			if (!(panel.pPanelRootObj == null))
			{
				RaidReward rewardByCount = this.GetRewardByCount(i, bAddRank, list);
				if (rewardByCount != null)
				{
					UILabel[] componentsInChildren = panel.pPanelRootObj.GetComponentsInChildren<UILabel>(true);
					for (int j = 0; j < componentsInChildren.Length; j++)
					{
						if (!(componentsInChildren[j].name == "DamageRankingLabel"))
						{
							if (componentsInChildren[j].name == "RankNumLabel")
							{
								if (rewardByCount.eRankType == ERaidRewardType.ERaidRewardType_Ranking)
								{
									// Ranking rows use the text key for their position, such as
									// RaidUI_DamageRank_1. Other rows fill the range text with
									// iMin and iMax read as hundredths, e.g. 500 and 1000 become
									// "5" and "10".
									componentsInChildren[j].text = DataManager.Instance().GetGameText("RaidUI_DamageRank_" + (i + 1));
								}
								else
								{
									string gameText = DataManager.Instance().GetGameText("RaidUI_DamageRank_4");
									if (gameText != null)
									{
										componentsInChildren[j].text = string.Format(gameText, this.GetPercentString(rewardByCount.iMin), this.GetPercentString(rewardByCount.iMax));
									}
								}
							}
						}
					}
					UIButton[] componentsInChildren2 = panel.pPanelRootObj.GetComponentsInChildren<UIButton>(true);
					for (int j = 0; j < componentsInChildren2.Length; j++)
					{
						if (componentsInChildren2[j].name == "IconButton1")
						{
							this.SetReward(componentsInChildren2[j].gameObject, rewardByCount.iRewardType[0], rewardByCount.iRewardAmount[0]);
						}
						else if (componentsInChildren2[j].name == "IconButton2")
						{
							this.SetReward(componentsInChildren2[j].gameObject, rewardByCount.iRewardType[1], rewardByCount.iRewardAmount[1]);
						}
					}
					UISprite[] componentsInChildren3 = panel.pPanelRootObj.GetComponentsInChildren<UISprite>(true);
					for (int j = 0; j < componentsInChildren3.Length; j++)
					{
						if (componentsInChildren3[j].name == "RankIconSprite")
						{
							// The first four ranking-type rows get icons Ranking1 to Ranking4; any
							// other row's icon is hidden.
							if (i < 4 && rewardByCount.eRankType == ERaidRewardType.ERaidRewardType_Ranking)
							{
								if (!componentsInChildren3[j].gameObject.activeSelf)
								{
									componentsInChildren3[j].gameObject.SetActive(true);
								}
								componentsInChildren3[j].spriteName = "Ranking" + (i + 1);
							}
							else
							{
								componentsInChildren3[j].gameObject.SetActive(false);
							}
						}
						else if (componentsInChildren3[j].name == "SelectSprite")
						{
							// A player with a top rank gets highlighted on ranking rows whose
							// [iMin, iMax] contains that rank. Otherwise, with damage above zero,
							// the highlight goes on damage rows whose range contains the damage
							// percent. Each match sets the scroll position to i / list.Count, so
							// the last match wins: a match in row 3 of 8 gives 0.375.
							if (this.m_pSelRaid.m_MyTopRank != 0 && bAddRank)
							{
								if (rewardByCount.eRankType == ERaidRewardType.ERaidRewardType_Ranking && rewardByCount.iMin <= this.m_pSelRaid.m_MyTopRank && this.m_pSelRaid.m_MyTopRank <= rewardByCount.iMax)
								{
									componentsInChildren3[j].gameObject.SetActive(true);
									dragAmount = (float)i / (float)list.Count;
								}
							}
							else if (this.m_pSelRaid.m_MyDamage > 0L && rewardByCount.eRankType == ERaidRewardType.ERaidRewardType_Damage && (long)rewardByCount.iMin <= this.m_pSelRaid.m_MyDamagePercent && this.m_pSelRaid.m_MyDamagePercent <= (long)rewardByCount.iMax)
							{
								componentsInChildren3[j].gameObject.SetActive(true);
								dragAmount = (float)i / (float)list.Count;
							}
						}
					}
				}
			}
		}
		this.m_pRewardPanel.Refresh(true);
		// A match in row 0 gives 0, so no scroll is applied and the panel keeps its position.
		if (this.m_pRewardPanel.m_pOwnerDraggable != null && dragAmount != 0f)
		{
			this.m_pRewardPanel.m_pOwnerDraggable.SetDragAmount(0f, dragAmount, false);
		}
	}

	/// <summary>
	/// Returns the iCount-th entry among those kept, skipping ranking entries when bAddRank is
	/// false. Returns null when iCount is past the end.
	/// </summary>
	public RaidReward GetRewardByCount(int iCount, bool bAddRank, System.Collections.Generic.List<RaidReward> pRaidRewards)
	{
		int index = 0;
		for (int i = 0; i < pRaidRewards.Count; i++)
		{
			if (bAddRank || pRaidRewards[i].eRankType != ERaidRewardType.ERaidRewardType_Ranking)
			{
				if (iCount == index)
				{
					return pRaidRewards[i];
				}
				index++;
			}
		}
		return null;
	}

	/// <summary>
	/// A type of 0 or less hides the slot. Otherwise the icon is drawn with its amount, and a
	/// tooltip is added when the item data exists.
	/// </summary>
	private void SetReward(GameObject pObj, int iType, int iAmount)
	{
		if (pObj == null)
		{
			return;
		}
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

	/// <summary>
	/// Reads the value as hundredths of a percent: 1234 gives "12.34" and 500 gives "5".
	/// </summary>
	public string GetPercentString(int iPercent)
	{
		int intPart = iPercent / 100;
		int fracPart = iPercent % 100;
		if (fracPart == 0)
		{
			return intPart.ToString();
		}
		return intPart + "." + fracPart;
	}

	/// <summary>
	/// Set only by SetRaidInfo. SendStartRaid, OnEnterRaid and the refresh countdown read it
	/// without a null check, so it must be set before those run.
	/// </summary>
	private JCRaid m_pSelRaid;

	/// <summary>
	/// Owned by this screen. It receives Create, Update, unmatched clicks and the refresh flag.
	/// </summary>
	private ModeStart m_pModeStart = new ModeStart();

	protected UILabel m_pRaidTimeLabel;

	protected UILabel m_pBossRemainTimeLabel;

	/// <summary>
	/// Three slots, indexed by raid TID minus one and filled by Refresh.
	/// </summary>
	protected UILabel[] m_pBossBuffLabel = new UILabel[3];

	protected GameObject m_pBossBuff;

	/// <summary>
	/// Defaults to true, so every close except entering a raid returns to RaidUI; OnEnterRaid sets
	/// it to false.
	/// </summary>
	private bool m_bBack = true;

	private JCRaid m_pRaidPartyUI_SelRaid;

	/// <summary>
	/// Read by RaidPartyUI_Callback as the x, y, z position.
	/// </summary>
	private float[] m_ReidPartyUI_Float = new float[3];

	private string m_rewardTitle;

	protected UIButton m_pHeroButton;

	protected UIButton m_pStartButton;

	protected DragPanel m_pRankingPanel;

	protected DragPanel m_pRewardPanel;

	protected UIButton m_pRankingRefreshButton;

	/// <summary>
	/// Seconds left until the ranking refresh request; 0 or below means no countdown is running.
	/// </summary>
	protected float m_fRaidRankingUpdateTime;

	/// <summary>
	/// Created by SetRaidInfo for raids that are not open, shown and hidden with the screen, and
	/// destroyed in CloseUI.
	/// </summary>
	protected UI2DEffect m_pEndEffect;
}
