/*
 * Fills a seven-day attendance panel from the reward tables and claim state held on
 * JCNetworkManager. When a claim flag is set, it then opens an AcceptAllUI listing that day's
 * rewards. SetUI is the entry point: it stores the parent UI and cameras, draws the two final-day
 * bonus icons, and calls SetDayUI for each day cell. It also sets the title and background, then
 * clears the claim flag before building m_Rewards. OnRecvSpecialMissionReward, the callback handed
 * to AddUI, reads m_Rewards and m_iRewardNum, so SetUI must fill them first. OnClick sends close
 * buttons to the parent UI and day-icon taps to an AttendUI parent.
 */
using System;
using UnityEngine;

public class SevenDayAttendUI
{
	/// <summary>
	/// Number of reward columns in each day row of the JCNetworkManager reward tables; column 0 is
	/// the day's own icon, columns 1 and 2 hold extras.
	/// </summary>
	public const int DAY_REWARD = 3;
	/// <summary>
	/// Days in the cycle and the row count of the reward tables, so day d reads row d - 1 and the
	/// last day reads row 6.
	/// </summary>
	public const int DAYBYWEEK = 7;

	private UIBase m_pParentUI;
	private GameObject m_pParent;
	private UICamera m_pMain_Camera;
	private UICamera m_pAttend_Camera;
	/// <summary>
	/// Rewards for the day just claimed, packed without gaps; only the first m_iRewardNum entries
	/// are filled.
	/// </summary>
	RewardInfo[] m_Rewards;
	public int		m_iRewardNum;

	public SevenDayAttendUI()
	{

	}

	public void SetUI(UIBase pParentUI, GameObject pUI, UICamera pMain_Camera, UICamera pAttend_Camera)
	{
		// A null pUI returns before any field is stored, so a previous call's parent and cameras
		// stay in place.
		if (pUI == null)
		{
			return;
		}
		// Claimed-day count converted to a row index; 0 claimed gives -1, which skips the
		// reward popup.
		int iIndex = JCNetworkManager.Instance.m_iSevenDayGetReward - 1;

		m_pParentUI = pParentUI;
		m_pMain_Camera = pMain_Camera;
		m_pAttend_Camera = pAttend_Camera;
		m_pParent = pUI;
		m_pParent.SetActive(true);

		AttendUI attend_ui = UIManager.Instance().GetUI("AttendUI") as AttendUI;
		SevenDayAttendance seven_day = DataManager.Instance().GetSevenDayAttendance(1);

		// SET ICON
		Transform[] ts = pUI.GetComponentsInChildren<Transform>(true);
		// Scans every child transform, inactive ones included, and dispatches on its name. Both
		// bonus icons show their ComPlete child only when the claimed count equals 7, that is,
		// once the whole week is done.
		for (int i = 0; i < ts.Length; ++i)
		{
			// The DailyReward icons read the last day's row at columns 1 and 2, so they always
			// show the final-day extra prizes.
			if (ts[i].name == "ItemIcon1" && ts[i].parent.name == "DailyReward")
			{
				int iTID = JCNetworkManager.Instance.m_iSevenDayRewardID[DAYBYWEEK - 1,1];
				int iCount = JCNetworkManager.Instance.m_iSevenDayRewardCount[DAYBYWEEK - 1,1];
				ItemBase pItem = DataManager.Instance().GetItemData(iTID);
				if (pItem != null)
				{
					m_pParentUI.SetIconUI(iTID, ts[i].gameObject, 0, 0, 0, iCount, 1);
					m_pParentUI.SetTip(ts[i].gameObject, pItem.pItemName, pItem.pItemDescription);
				}

				GameObject pComPlete = ts[i].Find("ComPlete").gameObject;
				if (JCNetworkManager.Instance.m_iSevenDayGetReward == DAYBYWEEK)
				{
					pComPlete.SetActive(true);
				}
				else
				{
					pComPlete.SetActive(false);
				}
			}
			else if (ts[i].name == "ItemIcon2" && ts[i].parent.name == "DailyReward")
			{
				int iTID = JCNetworkManager.Instance.m_iSevenDayRewardID[DAYBYWEEK - 1,2];
				int iCount = JCNetworkManager.Instance.m_iSevenDayRewardCount[DAYBYWEEK - 1,2];
				ItemBase pItem = DataManager.Instance().GetItemData(iTID);
				if (pItem != null)
				{
					m_pParentUI.SetIconUI(iTID, ts[i].gameObject, 0, 0, 0, iCount, 1);
					m_pParentUI.SetTip(ts[i].gameObject, pItem.pItemName, pItem.pItemDescription);
				}

				GameObject pComPlete = ts[i].Find("ComPlete").gameObject;
				if (JCNetworkManager.Instance.m_iSevenDayGetReward == DAYBYWEEK)
				{
					pComPlete.SetActive(true);
				}
				else
				{
					pComPlete.SetActive(false);
				}
			}
			else
			{
				// Any other child named ItemIcon1 to ItemIcon7 is a day cell, and the number in
				// its name is the day passed to SetDayUI. An ItemIcon1 or ItemIcon2 under
				// DailyReward is caught by the branches above first, so it is never treated as a
				// day cell.
				for (int j = 1; j <= DAYBYWEEK; ++j)
				{
					if (ts[i].name == "ItemIcon" + j)
					{

						SetDayUI(ts[i].gameObject, j);
					}
				}			
			}
		}

		// LABEL
		UILabel[] lbls = pUI.gameObject.GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < lbls.Length; ++i)
		{
			if (lbls[i].name == "TitleLabel")
			{
				string str = null;
				// Attend type 1 picks the Eventattendance_mainnew text and any other value picks
				// the mainexisting text. A missing text hides the title label instead of leaving
				// stale text.
				if (JCNetworkManager.Instance.m_iSevenDayAttendType == 1)
				{
					str = DataManager.Instance().GetGameText("Eventattendance_mainnew");
				}
				else
				{
					str = DataManager.Instance().GetGameText("Eventattendance_mainexisting");
				}

				if (str == null)
				{
					lbls[i].gameObject.SetActive(false);
				}
				else
				{
					lbls[i].gameObject.SetActive(true);
					lbls[i].text = str;
				}
			}
		}

		// Set Head
		UITexture[] texs = pUI.GetComponentsInChildren<UITexture>(true);
		UITextureInfo pTexInfo = null;
		foreach (UITexture tex in texs)
		{
			// The texture path is built from the lowercased language code: language "EN" gives
			// "eventattend_en/attendancebook". If no texture is found, the background is hidden.
			if (tex.name == "Background" && tex.transform.parent.name == "PanelFront")
			{
				tex.gameObject.SetActive(true);
				pTexInfo = UIManager.Instance().GetUITex("eventattend_"+DataManager.Instance().m_Language.ToLower()+"/attendancebook");
				if (pTexInfo != null)
				{
					tex.SetCustomTexture(pTexInfo);
				}
				else
				{
					tex.gameObject.SetActive(false);
				}
			}
		}

		// REWARD ANNOUNCE
		if(iIndex<0 || iIndex>=SevenDayAttendUI.DAYBYWEEK)
			return;
		// An out-of-range index returns before this check, leaving the flag set. Otherwise the
		// flag is cleared before the rewards are gathered, so the popup appears once per claim and
		// a later SetUI with the same state skips it.
		if (!JCNetworkManager.Instance.m_bGetSevenDayReward)
		{
			return;
		}

		JCNetworkManager.Instance.m_bGetSevenDayReward = false;

		// The first pass only counts usable slots so m_Rewards can be sized exactly. A slot counts
		// only when both its ID and its count are positive. Example: counts {100, 0, 5} with all
		// IDs positive give itemCnt 2.
		int itemCnt = 0;
		for (int i = 0; i < DAY_REWARD; ++i)
		{
			if (JCNetworkManager.Instance.m_iSevenDayRewardCount[iIndex, i] <= 0 || 
				JCNetworkManager.Instance.m_iSevenDayRewardID[iIndex, i] <= 0)
			{
				continue;
			}
			++itemCnt;
		}
		
		// With nothing to show, no popup opens, but the claim flag has already been cleared above.
		if(itemCnt <= 0)
			return;

		m_Rewards = new RewardInfo[itemCnt];
		m_iRewardNum = 0;

		// REWARD
		for (int i = 0; i < DAY_REWARD; ++i)
		{
			if (JCNetworkManager.Instance.m_iSevenDayRewardCount[iIndex, i] <= 0 || 
				JCNetworkManager.Instance.m_iSevenDayRewardID[iIndex, i] <= 0)
			{
				continue;
			}
			
			// The second pass applies the same filter as the count pass, so m_iRewardNum ends
			// equal to itemCnt and never runs past the array.
			m_Rewards[m_iRewardNum] = new RewardInfo();
			m_Rewards[m_iRewardNum].m_TID = JCNetworkManager.Instance.m_iSevenDayRewardID[iIndex, i];
			m_Rewards[m_iRewardNum].m_Count = JCNetworkManager.Instance.m_iSevenDayRewardCount[iIndex, i];
			m_iRewardNum++;
		}

		// Opens AcceptAllUI with OnRecvSpecialMissionReward as its callback; that callback fills
		// the popup from m_Rewards.
		UIManager.Instance().AddUI("AcceptAllUI", new UICallback(this.OnRecvSpecialMissionReward));
	}
	
	
	/// <summary>
	/// Fills the AcceptAllUI from m_Rewards and does nothing if the UI passed in is of another
	/// type.
	/// </summary>
	public void OnRecvSpecialMissionReward(UIBase pUI, int iSel)
	{
		AcceptAllUI pAcceptAllUI = pUI as AcceptAllUI;
		if(pAcceptAllUI == null)
			return;
		
		// Flags which rewards draw as heroes. Every entry starts false and is set only when its
		// count is at least 999 and the data lookup returns a CharacterData.
		bool[] isChar = new bool[m_iRewardNum];
		for(int i=0; i<m_iRewardNum; ++i)
		{
			if( m_Rewards[i].m_Count >= 999)
			{	// Hero
				CharacterData pChar = DataManager.Instance().GetItemData(  m_Rewards[i].m_Count ) as CharacterData;
				if(pChar != null)
				{
					isChar[i] = true;			
				}
			}
		}
		
		string pTitle = null, pDesc = null;
		pTitle = DataManager.Instance().GetGameText("ClaimReward");
		pDesc = DataManager.Instance().GetGameText("AcceptRewardInfo");
		
		pAcceptAllUI.SetRewardAllCount(1,pTitle,pDesc,null);
		pAcceptAllUI.AddItem(m_Rewards, isChar);
	}

	/// <summary>
	/// Sets up one day cell from column 0 of row iDay - 1, so iDay must be 1 to 7. A reward ID with
	/// no item data leaves the cell untouched. The claimed count c drives each marker. For example,
	/// with c = 3: days 1 to 3 show ComPlete; day 3 shows AttendLabel, its box and RabbitSprite;
	/// days 1 and 2 show CompleteBack; days 4 to 6 show StageActive; and day 7 shows
	/// BossStageActive.
	/// </summary>
	public void SetDayUI(GameObject pRoot, int iDay)
	{
		int iTID = JCNetworkManager.Instance.m_iSevenDayRewardID[iDay - 1, 0];
		int iCount = JCNetworkManager.Instance.m_iSevenDayRewardCount[iDay - 1, 0];

		ItemBase pItem = DataManager.Instance().GetItemData(iTID);

		if (pItem == null)
		{
			return;
		}

		Transform[] ts = pRoot.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < ts.Length; ++i)
		{
			#region OPTIMIZED_BOSSSTAGEACTIVE



			// Day 7 uses the Boss markers and days 1 to 6 use the Stage markers. Active means not
			// yet claimed (day greater than the claimed count) and Deactive means claimed; the
			// other pair is always hidden.
			if (ts[i].name == "BossStageActive")
			{
				if (iDay == DAYBYWEEK)
				{
					if(iDay > JCNetworkManager.Instance.m_iSevenDayGetReward)
						ts[i].gameObject.SetActive(true);
					else
						ts[i].gameObject.SetActive(false);
				}
				else
					ts[i].gameObject.SetActive(false);
			}

			#endregion OPTIMIZED_BOSSSTAGEACTIVE

			#region OPTIMIZED_BOSSSTAGEDEACTIVE

			else if (ts[i].name == "BossStageDeactive")
			{
				if (iDay == DAYBYWEEK)
				{
					if(iDay <= JCNetworkManager.Instance.m_iSevenDayGetReward)
						ts[i].gameObject.SetActive(true);
					else
						ts[i].gameObject.SetActive(false);
				}
				else
					ts[i].gameObject.SetActive(false);
			}
			#endregion OPTIMIZED_BOSSSTAGEDEACTIVE
			#region OPTIMIZED_STAGEACTIVE

			else if (ts[i].name == "StageActive")
			{
				if (iDay != DAYBYWEEK)
				{
					if (iDay > JCNetworkManager.Instance.m_iSevenDayGetReward)
					{
						ts[i].gameObject.SetActive(true);
					}
					else
					{
						ts[i].gameObject.SetActive(false);
					}
				}
				else
				{
					ts[i].gameObject.SetActive(false);
				}
			}

			#endregion OPTIMIZED_STAGEACTIVE

			#region OPTIMIZED_STAGEDEACTIVE

			else if (ts[i].name == "StageDeactive")
			{
				if (iDay != DAYBYWEEK)
				{
					if (iDay <= JCNetworkManager.Instance.m_iSevenDayGetReward)
					{
						ts[i].gameObject.SetActive(true);
					}
					else 
					{
						ts[i].gameObject.SetActive(false);
					}
				}
				else
				{
					ts[i].gameObject.SetActive(false);
				}
			}

			#endregion OPTIMIZED_STAGEDEACTIVE

			#region CompleteStage
			else if (ts[i].name == "CompleteBack")
			{
				// CompleteBack is only ever switched on here, for days before the most recent
				// claim; otherwise its current state is left as it is.
				if (iDay <= JCNetworkManager.Instance.m_iSevenDayGetReward-1)
				{
					ts[i].gameObject.SetActive(true);
				}
			}
			#endregion //CompleteStage

			#region ItemIcon

			else if (ts[i].name == "ItemIcon")
			{
				// The icon and tip go onto pRoot, the whole day cell, rather than onto the
				// ItemIcon child that matched.
				m_pParentUI.SetIconUI(iTID, pRoot, 0, 0, 0, iCount, 1);
				m_pParentUI.SetTip(pRoot, pItem.pItemName, pItem.pItemDescription);
			}

			#endregion ItemIcon
			#region AttendDescription
			else if (ts[i].name == "AttendLabel")
			{
				// The AttendCheck text is formatted with the day number, but the label is shown
				// only on the day equal to the claimed count.
				string pLabel = DataManager.Instance().GetGameText("AttendCheck");
				if (!string.IsNullOrEmpty(pLabel))
				{
                                    ts[i].GetComponent<UILabel>().text = string.Format(pLabel, iDay);
				}
				if (iDay == JCNetworkManager.Instance.m_iSevenDayGetReward)
				{
					ts[i].gameObject.SetActive(true);
				}
				else
				{
					ts[i].gameObject.SetActive(false);
				}
			}
			else if (ts[i].name == "AttendLabelBoxSprite")
			{
				if (iDay == JCNetworkManager.Instance.m_iSevenDayGetReward)
				{
					ts[i].gameObject.SetActive(true);
				}
				else
				{
					ts[i].gameObject.SetActive(false);
				}
			}
			#endregion AttendDescription
			#region ComPletePrefabSprite
			else if(ts[i].name == "ComPlete")
			{
				if (iDay <= JCNetworkManager.Instance.m_iSevenDayGetReward)
				{
					ts[i].gameObject.SetActive(true);
				}
				else
				{
					ts[i].gameObject.SetActive(false);
				}
			}
			#endregion //ComPletePrefabSprite
			#region RabbitSprite
			else if(ts[i].name == "RabbitSprite")
			{
				if (iDay == JCNetworkManager.Instance.m_iSevenDayGetReward)
				{
					ts[i].gameObject.SetActive(true);
				}
				else
				{
					ts[i].gameObject.SetActive(false);
				}
			}
			#endregion
		}
	}

	/// <summary>
	/// Hides the panel and switches on the game objects of both stored cameras, skipping any that
	/// are null; it always returns true.
	/// </summary>
	public bool CloseUI()
	{
		if (m_pParent != null)
		{
			m_pParent.SetActive(false);
		}

		if( m_pMain_Camera!=null)
			m_pMain_Camera.gameObject.SetActive(true);		

		if( m_pAttend_Camera!=null)
			m_pAttend_Camera.gameObject.SetActive(true);

		return true;
	}

	/// <summary>
	/// Returns false after a Close or Confirm click has closed the parent UI, and true for every
	/// other click.
	/// </summary>
	public bool OnClick(GameObject gs)
	{
        #region when click close button
		if (gs.name == "CloseButton" ||
			gs.name == "ConfirmButton")
		{
			m_pParentUI.CloseUI();
			return false;
			
		}
        #endregion when click close button
        #region when click itemIcon
		else if (gs.name.IndexOf("ItemIcon") >= 0 && gs.transform.parent != null && gs.transform.parent.name == "EventList1")
		{
			// The day comes from the name minus "ItemIcon": "ItemIcon4" gives day 4, which reads
			// row 3, column 0. A name without a numeric suffix fails TryParse and does nothing.
			// Only icons directly under EventList1 reach this branch.
			int iDay = 0;
			string str = gs.name.Replace("ItemIcon", string.Empty);
			if (int.TryParse(str, out iDay))
			{
				AttendUI pAttendUI = m_pParentUI as AttendUI;
				if (pAttendUI != null)
				{
					int iTID = JCNetworkManager.Instance.m_iSevenDayRewardID[iDay - 1, 0];
					int iCount = JCNetworkManager.Instance.m_iSevenDayRewardCount[iDay - 1, 0];
					pAttendUI.SetRewardBox(iTID, iCount, iDay);
				}
			}
		}
        #endregion when click itemIcon
		return true;
	}

	/// <summary>
	/// Has no per-frame work and always returns true.
	/// </summary>
	public bool Update()
	{
		return true;
	}
}
