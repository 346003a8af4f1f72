/*
 * Runs the weekly ban vote for the world arena. It shows up to four voted heroes with their vote
 * percentages and lets the player pick three heroes from a unit list to ban. Picks live in the
 * shared m_BanNowSelect array on WorldArenaInfo, and m_iBanCount tracks how many are filled.
 * SetBanCount turns that count into the remaining-picks label and the Select button state. Select
 * confirms through a popup and sends SendWorldArenaBanReq. On success ArenaBanResult marks the ban
 * as used, clears the picks and rebuilds the vote display. Closing the screen also clears the
 * picks.
 */
using UnityEngine;

internal class VotePopupUI : UIBase
{
	private const int g_iVoteCount = 4;

	// Hero set
	VoteHero[] m_VoteHero = new VoteHero[4];

	// Labels
	UILabel m_pLabelCount;

	// Buttons
	UIButton m_pButtonSelect;
	UIButton m_pButtonAuto;

	/// <summary>
	/// Number of filled entries in m_BanNowSelect, from 0 to 3. It is forced to 3 when banning is
	/// not allowed so that the label reads 0.
	/// </summary>
	private int m_iBanCount = 0;
	private bool m_bBanPossible = false;

	// Effect
	GameObject m_pEffectConfirm;

	// Unit list
	protected UnitListPanel m_pUnitPanel = new UnitListPanel();
	/// <summary>
	/// Class filter for the unit list: -1 means all; OnActivate sets the other values from the sort
	/// tab names.
	/// </summary>
	protected int m_iRefreshSubJob = -1;

	// ----------------------------------------------------------------------------------------------------------------
	// UIBase implementation
	// ----------------------------------------------------------------------------------------------------------------
	public override void Create()
	{
		// add to base
		AllBGUI pBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (pBG != null)
		{
			pBG.SetActiveTopMenu(false);
			pBG.SetEnableMail(false);
		}

		// Create unit panel and initialize
		m_pUnitPanel.Create(this, false, false, false, m_iRefreshSubJob, null, 5, EPlaySlotType.EPlaySlotType_WorldArena);
		m_pUnitPanel.SettingBanUnit(true);
		
		Transform[] aTrans = m_pParent.GetComponentsInChildren<Transform>(true);

		for(int i = 0; i < aTrans.Length; ++i)
		{
			// hero set
			if(aTrans[i].name == "Hero1" && aTrans[i].parent.name == "VoteNumPanel")
				m_VoteHero[0] = new VoteHero(aTrans[i].gameObject, 1);
			else if(aTrans[i].name == "Hero2" && aTrans[i].parent.name == "VoteNumPanel")
				m_VoteHero[1] = new VoteHero(aTrans[i].gameObject, 2);
			else if(aTrans[i].name == "Hero3" && aTrans[i].parent.name == "VoteNumPanel")
				m_VoteHero[2] = new VoteHero(aTrans[i].gameObject, 3);
			else if(aTrans[i].name == "Hero4" && aTrans[i].parent.name == "VoteNumPanel")
				m_VoteHero[3] = new VoteHero(aTrans[i].gameObject, 4);
			else if(aTrans[i].name == "button_start")
				m_pEffectConfirm = aTrans[i].gameObject;
		}

		UILabel[] aLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < aLabel.Length; ++i)
		{
			if(aLabel[i].name == "BanCountLabel")
				m_pLabelCount = aLabel[i];
		}

		UIButton[] aButton = m_pParent.GetComponentsInChildren<UIButton>(true);
		for(int i = 0; i < aButton.Length; ++i)
		{
			if(aButton[i].name == "AutoSelectButton")
				m_pButtonAuto = aButton[i];
			else if(aButton[i].name == "SelectButton")
				m_pButtonSelect = aButton[i];
		}

		// Setting Vote
		InitializeVote();

		// to parent
		base.Create();
	}

	// Setting vote
	public void InitializeVote()
	{
		WorldArenaInfo pInfo = JCNetworkManager.Instance.m_pWorldArenaInfo;

		// m_Ban 0 means this week's ban has not been used yet; without my data the flag keeps its
		// previous value.
		if (pInfo.m_MyData != null)
			m_bBanPossible = (pInfo.m_MyData.m_Ban == 0); // 1:Already done this week

		// Setting other player's infomation
		if (pInfo.m_BanCharacterInfo != null)
		{
			// Holds the vote count for each shown slot, so the percentages below line up with
			// slots rather than list entries.
			int[] bVoteTemp = new int[4];
			int iVoteTotalCount = 0;
			int iEmptyHero = 0;

			for (int i = 0; i < pInfo.m_BanCharacterInfo.Length; ++i)
			{
				WORLD_ARENA_BAN_DATA pItem = pInfo.m_BanCharacterInfo[i];
				// The list ends at the first entry whose TID is 0 or less; later entries are never
				// read.
				if (pItem.m_CharacterTID <= 0)
					break;
				
				// Only entries with a known character and state 0 fill a slot, and at most four
				// are shown.
				if (iEmptyHero < 4) // max 4 hero
				{
					CharacterData pData = DataManager.Instance().GetCharacterData(pItem.m_CharacterTID);
					if (pData != null)
					{
						if (pItem.m_State == 0) // exist
						{
							UITextureInfo pLeaderTex = UIManager.Instance().GetUITex(UIBase.GetIconPath(pData.iIconID));

							SetActive(m_VoteHero[iEmptyHero].m_pLabelRank, true);
							m_VoteHero[iEmptyHero].SetTexture(pLeaderTex);
							m_VoteHero[iEmptyHero].SetLabelName(pData.pItemName);
							// Provisional text showing the raw count with a percent sign; the loop
							// below replaces it for slots with votes.
							m_VoteHero[iEmptyHero].SetLabelPercent(string.Format("{0}%", pItem.m_Count));

							bVoteTemp[iEmptyHero] = pItem.m_Count;
							iEmptyHero += 1;
						}
					}
				}
				// Every entry's count goes into the total, including unshown ones. With shown
				// counts 5, 3, 1, 1 and an unshown 10, the total is 20 and the first slot shows
				// 25.
				iVoteTotalCount += pItem.m_Count;
			}

			// clear un-using hero
			for (int i = iEmptyHero; i < 4; ++i)
			{
				SetActive(m_VoteHero[i].m_pLabelRank, false);
				m_VoteHero[i].SetTexture(null);
				m_VoteHero[i].SetLabelName(string.Empty);
				m_VoteHero[i].SetLabelPercent(string.Empty);
			}

			// vote percent
			for (int i = 0; i < 4; ++i)
			{
				if (bVoteTemp[i] > 0)
				{
					float fPercent = 0.0f;

					// Truncates to two decimals: 1 vote of 3 gives 0.3333 × 10000 = 3333.33, which
					// becomes 3333 and then 33.33.
					if ((float)iVoteTotalCount == 0)
						fPercent = 0.0f;
					else
						fPercent = (int)((bVoteTemp[i] / (float)iVoteTotalCount) * 10000) / (float)100; // 2 number point

					string cFormat = DataManager.Instance().GetGameText("Warofhonor_voteper");
					if (string.IsNullOrEmpty(cFormat))
						m_VoteHero[i].SetLabelPercent("NonText"); // non-text percent
					else
						m_VoteHero[i].SetLabelPercent(string.Format(cFormat, fPercent));
				}
				else
				{
					// A shown hero with zero votes gets "0%"; empty slots stay blank.
					if (iEmptyHero > i) // default
						m_VoteHero[i].SetLabelPercent(string.Format("{0}%", 0));
				}
			}
		}
		else
		{
			// clear hero information
			for (int i = 0; i < 4; ++i)
			{
				SetActive(m_VoteHero[i].m_pLabelRank, false);
				m_VoteHero[i].SetTexture(null);
				m_VoteHero[i].SetLabelName(string.Empty);
				m_VoteHero[i].SetLabelPercent(string.Empty);
			}
		}

		// While banning is allowed, Auto is enabled, but Select stays disabled until three picks
		// exist.
		if (m_bBanPossible) // ban possible now
		{
			SetEnabled(m_pButtonSelect, false); // select button disable
			SetEnabled(m_pButtonAuto, true);
			m_iBanCount = 0; // Setting ban count

		}
		else
		{
			SetEnabled(m_pButtonSelect, false);
			SetEnabled(m_pButtonAuto, false); // Can't do ban

			m_iBanCount = 3; // Max vote
		}

		SetBanCount();
		
	}

	/// <summary>
	/// Remaining picks are 3 minus m_iBanCount, e.g. 2 picks shows 1. Select and the confirm effect
	/// turn on only at 3 picks and only while banning is allowed.
	/// </summary>
	public void SetBanCount()
	{
		int iMaxCount = 3;
		int iBanCount = iMaxCount - m_iBanCount;

		if( m_pLabelCount != null)
			m_pLabelCount.text = string.Format("{0}", iBanCount);

		if (!m_bBanPossible)
		{
			SetEnabled(m_pButtonSelect, false);
			SetActive(m_pEffectConfirm, false);
		}
		else
		{
			SetEnabled(m_pButtonSelect, (m_iBanCount >= iMaxCount));
			SetActive(m_pEffectConfirm, (m_iBanCount >= iMaxCount));
		}
	}

	enum eBanResult
	{
		Push = 0,
		Release,
		None
	}

	//Function that returns whether it was pushed or released
	public int PushBanHero(int iHeroTID)
	{
		int MAX_BAN_COUNT = 3;
		eBanResult iResult = eBanResult.None;

		// Release and push check
		for( int i = 0; i < MAX_BAN_COUNT; ++i)
		{
			// release
			if(JCNetworkManager.Instance.m_pWorldArenaInfo.m_BanNowSelect[i] == iHeroTID)
			{
				JCNetworkManager.Instance.m_pWorldArenaInfo.m_BanNowSelect[i] = 0;
				--m_iBanCount; // hero count - 1
				iResult = eBanResult.Release;
				break;
			}
		}

		if(iResult == eBanResult.None)
		{
			// push
			for (int i = 0; i < MAX_BAN_COUNT; ++i)
			{
				// The first free entry is reused, so releasing the middle pick leaves a gap that
				// the next push fills.
				if (JCNetworkManager.Instance.m_pWorldArenaInfo.m_BanNowSelect[i] <= 0)
				{
					JCNetworkManager.Instance.m_pWorldArenaInfo.m_BanNowSelect[i] = iHeroTID;
					++m_iBanCount; // hero count + 1
					iResult = eBanResult.Push;
					break;
				}
			}

		}

		SetBanCount();

		return (int)iResult;
	}

	public override void Release()
	{
		base.Release();
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("VotePopupUI");
		AllBGUI pBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (pBG != null)
		{
			pBG.SetActiveTopMenu(true);
			pBG.SetEnableMail(true);
		}

		// The shared pick array is cleared so the next opening starts with no picks.
		JCNetworkManager.Instance.m_pWorldArenaInfo.ResetNowBanSelect();

		return base.CloseUI();
	}

	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);
	}

	/// <summary>
	/// Sort tab names map to class filter values. An unrecognized name maps to -1, the same as
	/// SortAll.
	/// </summary>
	public override void OnActivate(GameObject gs)
	{
		int iTempSortID = -1;

		if (gs.name == "SortSorcerer")
		{
			iTempSortID = 4;
		}
		else if (gs.name == "SortCrusader")
		{
			iTempSortID = 2;
		}
		else if (gs.name == "SortWarrior")
		{
			iTempSortID = 1;
		}
		else if (gs.name == "SortAssassin")
		{
			iTempSortID = 3;
		}
		else if (gs.name == "SortPriest")
		{
			iTempSortID = 5;
		}
		else if (gs.name == "SortAll")
		{
			iTempSortID = -1;
		}

		// While the filter is -1, every activation refreshes, even a repeat click on SortAll;
		// otherwise only a change of filter refreshes.
		if (m_iRefreshSubJob == -1 || m_iRefreshSubJob != iTempSortID)
		{
			m_iRefreshSubJob = iTempSortID;

			// refresh
			Refresh(true, true);

			base.OnActivate(gs);
		}
	}

	public override void OnClick(GameObject gs)
	{
		if (gs.name == "CloseButton")
		{
			CloseUI();
		}
		else if (gs.name == "AutoSelectButton")
		{
			if (m_bBanPossible == false)
				return;

			AutoSelectButton();
		}
		else if (gs.name == "SelectButton")
		{
			if (m_bBanPossible == false)
				return;

			SelectButton();
		}
		else if(gs.name == "RuleButton")
		{
			UIManager.Instance().AddUI("RuleUI", Callback_RuleUI);
		}
		else
		{
			if (m_bBanPossible == false)
				return;

			UnitSortInfo pSelectUnit = m_pUnitPanel.OnClick(gs);
			if(pSelectUnit!=null)
			{
				// Heroes that are already banned cannot be picked.
				if(JCNetworkManager.Instance.m_pWorldArenaInfo.IsBanCharacter(pSelectUnit.iTID) == true)
					return;

				eBanResult iResult = (eBanResult)PushBanHero(pSelectUnit.iTID);
				// Clicking a fourth hero once three are picked changes nothing and returns before
				// the list refresh and before base.OnClick.
				if(iResult==eBanResult.None && m_iBanCount >= 3)
					return;

				Refresh(false, false);
			}
		}

		base.OnClick(gs);
	}
	
	public override bool Update()
	{
		m_pUnitPanel.Update();

		return base.Update();
	}

	public void Refresh(bool bReposition = true, bool bSort = false)
	{
		m_pUnitPanel.Refresh(bReposition, m_iRefreshSubJob, bSort);
	}

	public void ResetBan()
	{
		JCNetworkManager.Instance.m_pWorldArenaInfo.ResetNowBanSelect();

		m_iBanCount = 0;
		SetEnabled(m_pButtonSelect, false);

		SetBanCount();

		Refresh(false, false);
	}

	public void AutoSelectButton()
	{
		ResetBan();

		// Counts heroes that are not banned and have a UI object; the target is min(3, that
		// count), so 2 eligible heroes give a target of 2.
		int iNowCount = m_pUnitPanel.GetNowSortUnitCount();
		int iSelectable = 0;
		for (int i = 0; i < iNowCount; ++i)
		{
			UnitSortInfo pUnit = m_pUnitPanel.GetUnitSortInfo(i);
			if (pUnit != null && !JCNetworkManager.Instance.m_pWorldArenaInfo.IsBanCharacter(pUnit.iTID) && m_pUnitPanel.GetUnitUI(i) != null)
				++iSelectable;
		}
		int iTargetCount = Mathf.Min(3, iSelectable);

		// With no eligible hero the loop is skipped and the picks stay empty.
		bool bAllSelect = (iTargetCount <= 0);
		while (bAllSelect == false)
		{
			// Retries until 3 picks are made, skipping heroes already banned and heroes already
			// picked. If fewer than 3 heroes qualify, it stops once all of them are picked; it
			// also stops when GetUnitSortInfo returns null.
			int iRandomCount = UnityEngine.Random.Range(0, iNowCount);

			UnitSortInfo pRandomUnit = m_pUnitPanel.GetUnitSortInfo(iRandomCount);
			if (pRandomUnit == null)
				break;

			if (JCNetworkManager.Instance.m_pWorldArenaInfo.IsBanCharacter(pRandomUnit.iTID))
				continue;

			if (JCNetworkManager.Instance.m_pWorldArenaInfo.EqualsNowSelectBan(pRandomUnit.iTID))
				continue;

			GameObject pUnitUI = m_pUnitPanel.GetUnitUI(iRandomCount);
			if (pUnitUI == null)
				continue;
			
			// Writing at index m_iBanCount works because ResetBan emptied the array, so auto picks
			// fill entries 0, 1 and 2 in order.
			JCNetworkManager.Instance.m_pWorldArenaInfo.m_BanNowSelect[m_iBanCount] = pRandomUnit.iTID;
			++m_iBanCount;

			if (iTargetCount <= m_iBanCount)
				bAllSelect = true;
		}

		Refresh(false, false);
		SetBanCount();
	}

	public void SelectButton()
	{
		// Nothing is sent unless at least one hero is picked.
		if (m_iBanCount <= 0)
			return;

		string sText = DataManager.Instance().GetGameText("Warofhonor_banvoteconfirm");
		UIManager.Instance().OpenPopup(SelectConfirm, null, sText, ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel);
	}

	public void SelectConfirm(bool bYes)
	{
		if (bYes == true)
			JCNetworkManager.Instance.SendWorldArenaBanReq(JCNetworkManager.Instance.m_pWorldArenaInfo.m_BanNowSelect,ArenaBanResult);
	}

	public void ArenaBanResult(short Error)
	{
		if (Error != 0)
			return;

		WorldArenaInfo pInfo = JCNetworkManager.Instance.m_pWorldArenaInfo;
		// m_Ban is set locally so that InitializeVote below sees the ban as used and disables both
		// buttons.
		if (pInfo.m_MyData != null)
			pInfo.m_MyData.m_Ban = 1; // Already did ban

		JCNetworkManager.Instance.m_pWorldArenaInfo.ResetNowBanSelect();

		m_bBanPossible = false;
		SetEnabled(m_pButtonAuto,false);
		SetEnabled(m_pButtonSelect, false);
		SetActive(m_pEffectConfirm, false);

		Refresh(true, true);
		InitializeVote();

		// The arena lobby is refreshed so it reflects the new ban state.
		CombineArenaLobbyUI pCombineUI = UIManager.Instance().GetUI("CombineArenaLobbyUI") as CombineArenaLobbyUI;
		if (pCombineUI != null)
			pCombineUI.Refresh();
	}

	private void Callback_RuleUI(UIBase pUi, int nSel)
	{
		// The rule screen is handed this popup once it opens; a null UI is ignored.
		if (pUi == null)
			return;

		((RuleUI)pUi).SettingMainUI(this);
	}

	// emblem
	private class VoteHero
	{
		GameObject m_pParent;
		public UITexture m_pTexture;
		public UIButton m_pButton;
		public UILabel m_pLabelRank;
		public UILabel m_pLabelName;
		public UILabel m_pLabelPercent;
		private UISprite m_HighlightSprite;

		int m_Index;

		/// <summary>
		/// Finds the slot's widgets by child name. The rank label is filled immediately from the
		/// vote-grade text format and iIndex, if that format exists.
		/// </summary>
		public VoteHero(GameObject pParent, int iIndex)
		{
			m_Index = iIndex;
			m_pParent = pParent;

			UIButton[] aButton = m_pParent.GetComponentsInChildren<UIButton>(true);
			for (int i = 0; i < aButton.Length; ++i)
			{
				if (aButton[i].name == "HeroIcon")
					m_pButton = aButton[i];
			}

			UITexture[] aTex = m_pParent.GetComponentsInChildren<UITexture>(true);
			for (int i = 0; i < aTex.Length; ++i)
			{
				if (aTex[i].name == "ItemCard")
					m_pTexture = aTex[i];
			}

			UILabel[] aLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
			for (int i = 0; i < aLabel.Length; ++i)
			{
				if (aLabel[i].name == "HeroNameLabel")
				{
					m_pLabelName = aLabel[i];
				}
				else if (aLabel[i].name == "PercentLabel")
				{
					m_pLabelPercent = aLabel[i];
				}
				else if (aLabel[i].name == "NumLabel")
				{
					m_pLabelRank = aLabel[i];
					string cFormat = DataManager.Instance().GetGameText("Warofhonor_votegrade");
					if (string.IsNullOrEmpty(cFormat) == false)
						aLabel[i].text = string.Format(cFormat, iIndex);
				}
			}

			UISprite[] aSprite = m_pParent.GetComponentsInChildren<UISprite>(true);
			for(int i = 0; i < aSprite.Length; ++i)
			{
				if (aSprite[i].name == "HighlightSprite")
					m_HighlightSprite = aSprite[i];
			}
		}

		public void SetLabelRank(string text)
		{
			if (m_pLabelRank != null)
				m_pLabelRank.text = text;
		}

		public void SetLabelName(string text)
		{
			if (m_pLabelName != null)
				m_pLabelName.text = text;
		}

		public void SetLabelPercent(string text)
		{
			if (m_pLabelPercent != null)
				m_pLabelPercent.text = text;
		}

		public void SetTexture(UITextureInfo pTex)
		{
			if (m_pTexture == null)
				return;

			if (pTex != null)
			{
				m_pTexture.gameObject.SetActive(true);
				m_pTexture.SetCustomTexture(pTex);

				// The highlight appears only for slot 1 when it shows a hero; clearing the texture
				// hides the card but leaves the highlight as it was.
				if(m_HighlightSprite != null && m_Index == 1)
					m_HighlightSprite.gameObject.SetActive(true);
			}
			else
				m_pTexture.gameObject.SetActive(false);
		}

	}
}
