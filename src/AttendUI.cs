/*
 * Drives the attendance screen: it fills a grid of daily rewards and marks each day as claimed,
 * today's, or still to come, and it shows a popup with the reward's details. InitUI does all the
 * setup. It finds cameras, buttons and labels by GameObject name, fills the ListPanelAttend grid
 * from DataManager's reward list, and uses JCNetworkManager's day count to mark progress. For
 * layouts with a nonzero attendance type, it also runs a four-week summary with a selectable week
 * row. A SevenDayAttendUI sub-screen can sit on top, and it gets this screen's clicks and updates
 * while it is open. CloseUI closes one layer per call and only removes the whole UI once no layer
 * is left.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttendUI : UIBase
{
	/// <summary>
	/// Filled in InitUI by matching camera names. The event camera starts hidden and is shown only
	/// for the seven-day sub-screen.
	/// </summary>
	UICamera m_pCameraMain = null;
	UICamera m_pCameraReward = null;
	UICamera m_pEventCamera = null;
	UICamera m_pCamera = null;

	UISprite m_pSpriteChar = null;

	/// <summary>
	/// Non-null only while the seven-day sub-screen is open. OnClick and CloseUI clear it to return
	/// to the main view.
	/// </summary>
	SevenDayAttendUI m_pSevenDayAttendUI = null;

	UIButton m_pButtonInfo = null;
	UIButton m_pButtonVip = null;

	List<AttendanceReward> m_pAttendRewardList;
	/// <summary>
	/// The reward for the latest claimed day, found in InitUI. It stays null when no day matches,
	/// and then ShowTodayAttendReward does nothing.
	/// </summary>
	AttendanceReward m_pCurrReward = null;

	ListPanelAttend m_pDragPanel = new ListPanelAttend();

	/// <summary>
	/// Holds the four week highlight objects, indexed by week row, and is filled while InitUI walks
	/// the "ActiveHigtlight" nodes.
	/// </summary>
	GameObject[] m_pObjectHighlight = new GameObject[4];

	/// <summary>
	/// These static flags carry state from other screens into InitUI and CloseUI. InitAttendValue
	/// clears them, except for the banner and first-view flags.
	/// </summary>
	public static bool m_bGetAttend = false;
	public static bool m_bGetSevenDay = false;
	public static bool m_bShowAttend = false;
	public static bool m_bFenvirioSDKFullBanner = false;
	public static bool m_bShowPopup = false;
	public static bool m_bFirstViewEvent = false;
	
	/// <summary>
	/// The zero-based week (0 to 3) picked in the four-week summary. It starts at the week holding
	/// today's attendance day.
	/// </summary>
	public int m_iWeekRow = 0;

	public AttendUI()
	{
	}

	/// <summary>
	/// Clears the per-session flags. m_bFenvirioSDKFullBanner and m_bFirstViewEvent are left alone,
	/// so the notice page opens at most once per process.
	/// </summary>
	public static void InitAttendValue()
	{
		m_bGetAttend = false;
		m_bGetSevenDay = false;
		m_bShowAttend = false;
		m_bShowPopup = false;
	}

	public override void Create()
	{
		base.Create();
	}
	
	public override void InitUI()
	{
		base.InitUI();

		if (m_pParent == null)	
		{
			return;
		}

		// GetCurrWeek depends only on the network day count, so the week row can be set before any
		// lookup.
		m_iWeekRow = GetCurrWeek();

		UICamera[] vecCams = m_pParent.GetComponentsInChildren<UICamera>(true);

		for(int i = 0; i < vecCams.Length; ++i)
		{
			if (vecCams[i].name == "Camera")
			{
				m_pCamera = vecCams[i];
			}
			else if (vecCams[i].name == "AttendCamera")
			{
				m_pCameraMain = vecCams[i];
			}
			else if (vecCams[i].name == "RewardCamera")
			{
				m_pCameraReward= vecCams[i];
			}
			else if (vecCams[i].name == "EventCamera")
			{
				m_pEventCamera= vecCams[i];
				m_pEventCamera.gameObject.SetActive(false);
			}
		}

		// This needs m_pCameraReward, so the camera loop above must first find a child named
		// "RewardCamera".
		UILabel[] vecLabel = m_pCameraReward.gameObject.GetComponentsInChildren<UILabel>(true);

		for(int i = 0; i < vecLabel.Length; ++i)
		{
			if (vecLabel[i].name == "TitleLabel")
			{
				string sTextFormat = DataManager.Instance ().GetGameText ("AttendRewardDay");
				if (sTextFormat != null) {
					vecLabel [i].text = string.Format (sTextFormat, JCNetworkManager.Instance.m_iAttendanceDayCount);
				}
			}
		}

		UIButton[] vecBtns = m_pParent.GetComponentsInChildren<UIButton>(true);
		for(int i = 0; i < vecBtns.Length; ++i)
		{
 			if (vecBtns[i].name == "InfoButton")
			{
				m_pButtonInfo = vecBtns[i];
			}
			else if (vecBtns[i].name == "VipInfoButton")
			{
				m_pButtonVip = vecBtns[i];
			}
			else if (vecBtns[i].name == "EventButton")
			{
				// A seven-day type of 0 means there is no seven-day event, so its entry button is
				// hidden.
				if(JCNetworkManager.Instance.m_iSevenDayAttendType == 0)
				{
					vecBtns[i].gameObject.SetActive(false);
				}
			}
		}

		// The reward popup and its buttons start hidden. ShowTodayAttendReward below turns the
		// info button back on without showing the popup camera.
		SetActive(m_pCameraReward.gameObject, false);
		SetActive(m_pButtonInfo, false);
		SetActive(m_pButtonVip, false);

		Transform[] vecTFs = m_pCameraMain.transform.GetComponentsInChildren<Transform>(true);
		Transform pPanel = null;

		for(int i=0; i<vecTFs.Length; ++i)
		{
			// The parent-name check picks the "AttendPanel" under "Panel" when other nodes share
			// that name.
			if(vecTFs[i].name == "AttendPanel" &&
			   vecTFs[i].parent != null &&
			   vecTFs[i].parent.name == "Panel")
			{
				pPanel = vecTFs[i];
				break;
			}
		}

		if(pPanel != null)
		{
			m_pDragPanel.Create(pPanel.gameObject);

			m_pDragPanel.SettingIconCnt(7, "ItemCard");
			m_pDragPanel.SettingButtonCnt(7);
			
			m_pDragPanel.SettingButtonInfo(0, "ItemButton1");
			m_pDragPanel.SettingButtonInfo(1, "ItemButton2");
			m_pDragPanel.SettingButtonInfo(2, "ItemButton3");
			m_pDragPanel.SettingButtonInfo(3, "ItemButton4");
			m_pDragPanel.SettingButtonInfo(4, "ItemButton5");
			m_pDragPanel.SettingButtonInfo(5, "ItemButton6");
			m_pDragPanel.SettingButtonInfo(6, "ItemButton7");
		}

		// The reward list must be set before the loop below, because GetRewardInfo and
		// GetRewardVIPInfo scan it.
		m_pAttendRewardList = DataManager.Instance().m_AttendRewardNormalList;
		m_pDragPanel.ResetUICount(JCNetworkManager.Instance.m_iAttendanceLastDay, false);
		
		for(int i = 0; i < m_pDragPanel.GetPanelCount(); ++i)
		{
			for (int j = 0; j < m_pDragPanel.GetCol(); j++)
			{
				// idx is zero-based and the reward day is idx+1. If GetCol returns 7, cell (row 1,
				// col 2) has idx 9 and shows day 10.
				int idx = i * m_pDragPanel.GetCol() + j;

				AttendanceReward reward = GetRewardInfo(JCNetworkManager.Instance.m_iAttendanceMonth, idx+1);
				AttendanceReward rewardVIP = GetRewardVIPInfo(JCNetworkManager.Instance.m_iAttendanceMonth, idx+1);

				if (reward != null)
				{
					m_pDragPanel.SetIcon(i, j, reward.m_pItems[0].m_ItemTID, 0, 0, 0, reward.m_pItems[0].m_ItemCount);
					
					// The state is 1 for a claimed day, 2 for the latest claimed day and 0 for a
					// later day. With a day count of 5, days 1–4 get 1, day 5 gets 2, and day 6
					// onward gets 0.
					if (idx < JCNetworkManager.Instance.m_iAttendanceDayCount)
					{
						m_pDragPanel.SetInfo(i, j, 1, idx+1, reward, rewardVIP);

						if (idx == JCNetworkManager.Instance.m_iAttendanceDayCount-1)	
						{
							m_pCurrReward = reward;
							m_pDragPanel.SetInfo(i, j, 2, idx+1, reward, rewardVIP);
							ShowTodayAttendReward(false);
						}
					}
					else
					{
						m_pDragPanel.SetInfo(i, j, 0, idx+1, reward, rewardVIP);
					}
				}
			}
		}

		m_pDragPanel.Refresh(true);

		// A nonzero attendance type turns on the four-week summary. Each node there is told apart
		// by its name and its parent "ItemButtonN" button.
		if(JCNetworkManager.Instance.m_iAttendanceType > 0) 
		{
			Transform[] vecTF = m_pParent.GetComponentsInChildren<Transform>(true);

			for(int i = 0; i < vecTF.Length; ++i)
			{
				if (vecTF[i].name == "DayCountLabel")	
				{
					// This shows progress with two-digit padding: 9 of 28 days shows as "09/28".
					vecTF[i].GetComponent<UILabel>().text = string.Format("{0:00}/{1:00}", JCNetworkManager.Instance.m_iAttendanceDayCount, JCNetworkManager.Instance.m_iAttendanceLastDay);
				}	
				else if (vecTF[i].name == "DayLabel")
				{
					for(int j = 0; j < 4; ++j)
					{ 
						if (vecTF[i].transform.parent.name == ("ItemButton" + (j+1)))
						{							
							string sTextFormat0 = DataManager.Instance().GetGameText("Eventattendance_daily");

							if (!string.IsNullOrEmpty(sTextFormat0))
							{
								vecTF[i].GetComponent<UILabel>().text = string.Format(sTextFormat0, (j+1) * 7);

							}
						}
					}
				}
				else if (vecTF[i].name == "NameLabel")
				{
					for(int j = 0; j < 4; ++j)
					{ 
						if (vecTF[i].transform.parent.name == ("ItemButton" + (j+1)))
						{							

							// Column 6 is the last day of week row j, so each week button is
							// labelled with that week's final reward.
							ItemBase itemBase = m_pDragPanel.GetItemBase(j, 6);

							if (itemBase != null)
							{
								vecTF[i].GetComponent<UILabel>().text = itemBase.pItemName;
							}
						}
					}
				}
				else if (vecTF[i].name == "Active")
				{
					for(int j = 0; j < 4; ++j)
					{ 
						if (vecTF[i].transform.parent.name == ("ItemButton" + (j+1)))
						{							
							// "Active" marks the week that holds the latest claimed day. A day
							// count of 15 gives (15-1)/7 = 2, so it goes on the third button.
							if(j == (JCNetworkManager.Instance.m_iAttendanceDayCount-1)/7) {
								vecTF[i].gameObject.SetActive(true);
							} else {
								vecTF[i].gameObject.SetActive(false);
							}
						}
					}
				}
				else if (vecTF[i].name == "ActiveHigtlight")
				{
					for(int j = 0; j < 4; ++j)
					{ 
						if (vecTF[i].transform.parent.name == ("ItemButton" + (j+1)))
						{							
							m_pObjectHighlight[j] = vecTF[i].gameObject;
							if(j == m_iWeekRow) {
								vecTF[i].gameObject.SetActive(true);
							} else {
								vecTF[i].gameObject.SetActive(false);
							}
						}
					}
				}
				else if (vecTF[i].name == "NpcImg")
				{							
					m_pSpriteChar = vecTF[i].GetComponent<UISprite>();
					SetCharacter();
				}
				else if (vecTF[i].name == "ComPlete")
				{
					for(int j = 0; j < 4; ++j)
					{
						if (vecTF[i].transform.parent.name == ("ItemButton" + (j + 1))) {							
							// "ComPlete" marks only full weeks. A day count of 15 gives 15/7 = 2,
							// so only the first two week buttons count as complete.
							if((j+1) <= JCNetworkManager.Instance.m_iAttendanceDayCount/7) {
								vecTF[i].gameObject.SetActive(true);
							} else {

								vecTF[i].gameObject.SetActive(false);
							}
						}
					}
				}
			}

			// When attendance was just granted, the screen opens straight onto the seven-day
			// screen or the reward popup. m_bGetSevenDay is cleared so this happens only once.
			if(m_bGetAttend) {
				if(m_bGetSevenDay) {
					SetActive(m_pEventCamera.gameObject, true);
					  SetActive(m_pCamera.gameObject, false);
					m_bGetSevenDay = false;
				}
				else {
					SetActive(m_pCameraReward.gameObject, true);
					UIManager.SetLetterBox();
				}
			}
			else {
				if(m_bGetSevenDay == false && m_bFirstViewEvent) {
					SetActive(m_pCameraMain.gameObject, false);
				}
			}

		} else {
			// Without the four-week summary, the seven-day screen is opened at once below.
			m_bFirstViewEvent = true;
		}

		if(m_bFirstViewEvent) {
			
			UIManager.Instance ().ResetUIFade (m_pParent);

			MakeSevenDayAttendUI();
		}
		else
		{
			// Otherwise a per-language background texture is loaded. The background is hidden if
			// the texture lookup returns null.
			UITexture[] vecTexs = m_pParent.GetComponentsInChildren<UITexture>(true);
			
			for(int i = 0; i < vecTexs.Length; ++i)
			{ 
				UITexture pInfoTex = vecTexs[i];
				
				if (pInfoTex.name == "Background" && pInfoTex.transform.parent.name == "PanelFront") {

					pInfoTex.gameObject.SetActive(true);

					UITextureInfo tex = UIManager.Instance ().GetUITex ("attend_" + DataManager.Instance ().m_Language.ToLower () + "/28day_attendance");
					
					if (tex != null) {
						pInfoTex.SetCustomTexture (tex);
					} else {
						pInfoTex.gameObject.SetActive(false);
					}
				}

			}
		}

		// The just-granted flag is cleared so that a later InitUI opens on the normal view.
		m_bGetAttend = false;
	}

	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);

		// Each show or hide resets the grid's icon-loaded flags.
		DragPanelTextureReLoad();
	}

	protected void DragPanelTextureReLoad()
	{
		for(int i = 0; i < m_pDragPanel.GetPanelCount(); ++i)
		{	
			PanelItemInfo pItemInfo = m_pDragPanel.GetItem(i);
			
			// Panel entries with no item info or no flag array are skipped.
			if (pItemInfo == null || pItemInfo.bIconLoad == null)
			continue;
			
			for (int j = 0, jCount = pItemInfo.bIconLoad.Length; j < jCount; j++)
			{
				pItemInfo.bIconLoad[j] = false;
			}
		}
	}

	/// <summary>
	/// Each call closes only the top layer. The reward popup goes first, then the seven-day screen.
	/// The whole UI is removed only when neither is open, or when there is no summary view to go
	/// back to. It always returns true.
	/// </summary>
	public override bool CloseUI()
	{
		if (m_pCameraReward != null) {
			if (m_pCameraReward.gameObject.activeSelf) {
				SetActive (m_pCameraReward.gameObject, false);
				return true;
			}
		}
		
		if (m_pSevenDayAttendUI != null)
		{
			m_pSevenDayAttendUI.CloseUI();
			m_pSevenDayAttendUI = null;

			// Attendance type 0 means there is no summary view under the seven-day screen, so
			// closing it closes everything.
			if(JCNetworkManager.Instance.m_iAttendanceType == 0) {
				LobbyUI.m_bFristLimitedItemManagerShow = true;
				UIManager.Instance().RemoveUI("AttendUI");
				return true;
			}

			Transform[] vecTFs = m_pParent.GetComponentsInChildren<Transform>(true);
			
			for(var i = 0; i < vecTFs.Length; ++i)
			{
				if (vecTFs[i].name == "CenterPosition")
				{   
					// Tips are anchored back to the main view's "CenterPosition" after
					// MakeSevenDayAttendUI moved them to the event camera.
					SetTipParentAnchor(vecTFs[i].gameObject);
					break;
				}
			}
			
			SetActive (m_pCameraReward.gameObject, false);
			
			if(m_bFirstViewEvent == false){
				DragPanelTextureReLoad();
				return true;	
			}
		}
		
		LobbyUI.m_bFristLimitedItemManagerShow = true;
		
		UIManager.Instance().RemoveUI("AttendUI");
		
		// m_bFenvirioSDKFullBanner is never cleared in this class, so the notice page opens at
		// most once per process and only on Android or iOS.
		if(m_bShowAttend) {
			LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI("LobbyUI");
			if(pLobbyUI != null) {
				pLobbyUI.m_bShowLimitedUICall = true;
			}

			if(!m_bFenvirioSDKFullBanner) {
				if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				{
					UIManager.Instance().AddUI("NoticeUI", delegate( UIBase pUI, int iSel )
					                           {
						((NoticeUI)pUI).ShowNotice(Define.NOTICE_URL);
					},	0);
					
					m_bFenvirioSDKFullBanner = true;
				}
			}
			
			m_bShowAttend = false;
		}

		return true;
	}

	public override void Release()
	{
		LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		AttendSelUI pAttendInfoUI = UIManager.Instance().GetUI("AttendSelUI") as AttendSelUI;
		
		// When this screen goes away, the attendance selection UI is shown again, but only if the
		// lobby is active.
		if (pAttendInfoUI != null && pLobbyUI != null && pLobbyUI.GetActive())
			pAttendInfoUI.SetActive(true);
		
		base.Release();
	}

	void ShowLimitedUICallbackFunc(bool bShow)
	{
		LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI("LobbyUI");
		
		if(pLobbyUI != null) {
			pLobbyUI.m_bShowLimitedUICall = false;
		}
	}

	/// <summary>
	/// Fills the info button with the first item of m_pCurrReward. The popup camera is shown only
	/// when bCameraOn is true, so InitUI can get the details ready while the popup stays hidden.
	/// </summary>
	public void ShowTodayAttendReward(bool bCameraOn)
	{
		if (m_pCurrReward == null)
		{
			return;
		}

		if (bCameraOn)
		{		
			m_pCameraReward.gameObject.SetActive(true);
			UIManager.SetLetterBox();
		}
		m_pButtonInfo.gameObject.SetActive(true);
		m_pButtonVip.gameObject.SetActive(false);
		SetIconUI(m_pCurrReward.m_pItems[0].m_ItemTID, m_pButtonInfo.gameObject, 0, 0, 0, m_pCurrReward.m_pItems[0].m_ItemCount);

		ItemBase pItem = DataManager.Instance().GetItemData(m_pCurrReward.m_pItems[0].m_ItemTID);
		if (pItem != null)
		{
			UILabel[] LablesInChilds = m_pButtonInfo.gameObject.GetComponentsInChildren<UILabel>(true);
			for(int i = 0; i < LablesInChilds.Length; i++)
			{
				if (LablesInChilds[i].name == "NameLabel")
				{   
					LablesInChilds[i].text = pItem.GetItemColorName();
				}
				
				else if (LablesInChilds[i].name == "DescriptionLabel")
				{
					LablesInChilds[i].text = pItem.pItemDescription;
				}
			}
		}
	}

	/// <summary>
	/// Returns the zero-based week of the latest claimed day: days 1–7 give 0 and day 8 gives 1. C#
	/// integer division truncates toward zero, so a count of 0 also gives 0.
	/// </summary>
	public int GetCurrWeek()
	{
		return (JCNetworkManager.Instance.m_iAttendanceDayCount-1) / 7;
	}

	/// <summary>
	/// Returns the first entry whose m_iOrder equals JCNetworkManager's attendance month and whose
	/// m_iDay equals iDay, or null if none match. The month comes from the network manager, not
	/// from iOrder.
	/// </summary>
	public AttendanceReward GetRewardInfo(int iOrder, int iDay)
	{
		for(int i = 0; i < m_pAttendRewardList.Count; ++i)
		{
			if (JCNetworkManager.Instance.m_iAttendanceMonth == m_pAttendRewardList[i].m_iOrder &&
				iDay == m_pAttendRewardList[i].m_iDay)
			{
				return m_pAttendRewardList[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Works like GetRewardInfo but looks only at entries with a VIP level above 0. It also reads
	/// the month from the network manager and returns the first match, or null.
	/// </summary>
	public AttendanceReward GetRewardVIPInfo(int iMonth, int iDay)
	{

		for(int i = 0; i < m_pAttendRewardList.Count; ++i)
		{
			if(m_pAttendRewardList[i].m_iLevelVIP > 0) {
				if (JCNetworkManager.Instance.m_iAttendanceMonth == m_pAttendRewardList[i].m_iOrder &&
				    iDay == m_pAttendRewardList[i].m_iDay)
				{
					return m_pAttendRewardList[i];
				}
			}
		}
		
		return null;
	}

	public override void OnClick(GameObject gs)
	{
		// Clicks are ignored while a tip is open.
		if (IsTip())
		{
			return;
		}
		if (gs.name == "InfoButton" && gs.transform.parent != null && gs.transform.parent.name == "Panel")
		{
			SetActive(m_pCameraReward.gameObject, false);
		}
		else if (m_pSevenDayAttendUI != null)
		{
			// The open seven-day screen gets every click except the popup's info button. When its
			// OnClick returns false, it is dropped and today's reward popup is shown.
			if (!m_pSevenDayAttendUI.OnClick(gs))
			{
				m_pSevenDayAttendUI = null;
				ShowTodayAttendReward(true);
			}
			return;
		}

		if(gs.name == "CloseButton") 
		{
			CloseUI();
		}
		else if(gs.name == "VipInfoButton")
		{
			SetActive(m_pCameraReward.gameObject, false);
		}
		else if(gs.name == "EventButton")
		{
			MakeSevenDayAttendUI();
		}
		else if(gs.name == "ItemButton1" && gs.transform.parent.name == "WeekItem")
		{
			// Each week button under "WeekItem" sets the selected row and then refreshes the
			// highlight and the character art for that week.
			m_iWeekRow = 0;
			SetActiveHighlight();
			SetCharacter();
		}
		else if(gs.name == "ItemButton2" && gs.transform.parent.name == "WeekItem")
		{
			m_iWeekRow = 1;
			SetActiveHighlight();
			SetCharacter();
		}
		else if(gs.name == "ItemButton3" && gs.transform.parent.name == "WeekItem")
		{
			m_iWeekRow = 2;
			SetActiveHighlight();
			SetCharacter();
		}
		else if(gs.name == "ItemButton4" && gs.transform.parent.name == "WeekItem")
		{
			m_iWeekRow = 3;
			SetActiveHighlight();
			SetCharacter();
		}
		else
		{
			int iRow = 0;
			int iCol = 0;

			// Any other click is mapped to a grid cell. The cell's day (idx+1) is looked up and
			// opened in the reward popup.
			if(m_pDragPanel.GetButtonByGO(gs, out iRow, out iCol))
			{
					int idx = iRow * m_pDragPanel.GetCol() + iCol;

					AttendanceReward reward = GetRewardInfo(JCNetworkManager.Instance.m_iAttendanceMonth, idx+1);
					AttendanceReward rewardVIP = GetRewardVIPInfo(JCNetworkManager.Instance.m_iAttendanceMonth, idx+1);

					if (reward != null)
					{
						SetRewardBox (reward.m_pItems[0].m_ItemTID, reward.m_pItems[0].m_ItemCount, reward.m_iDay);
					}
			}
		}
	}

	/// <summary>
	/// Shows the reward popup for one item and day. It does nothing when the count is 0 or the
	/// item's data is missing.
	/// </summary>
	public void SetRewardBox(int iItemTID, int iCount, int iDay)
	{
		if (iCount == 0) {
			return;
		}
		
		ItemBase pItem = DataManager.Instance().GetItemData(iItemTID);
		if (pItem == null) {
			return;
		}
		
		this.m_pCameraReward.gameObject.SetActive (true);
		this.m_pButtonInfo.gameObject.SetActive (true);
		this.m_pButtonVip.gameObject.SetActive (false);
		SetIconUI (iItemTID, this.m_pButtonInfo.gameObject, 0, 0, 0, iCount);

		if (pItem != null)
		{
			UILabel[] LablesInChilds = this.m_pButtonInfo.gameObject.GetComponentsInChildren<UILabel>(true);
			for(int i = 0; i < LablesInChilds.Length; i++)
			{
				if (LablesInChilds[i].name == "NameLabel")
				{   
					LablesInChilds[i].text = pItem.GetItemColorName();
				}
				
				else if (LablesInChilds[i].name == "DescriptionLabel")
				{
					LablesInChilds[i].text = pItem.pItemDescription;
				}
				else if (LablesInChilds[i].name == "TitleLabel")
				{
					string sTextFormat = DataManager.Instance().GetGameText("AttendRewardDay");
					if (sTextFormat != null) {
						LablesInChilds[i].text = string.Format (sTextFormat, iDay);
					}
				}
			}
		}
		
		UIManager.SetLetterBox();
	}

	/// <summary>
	/// Walks the whole hierarchy again on each call. It shows only the highlight under "ItemButton"
	/// plus (m_iWeekRow+1) and hides the other three.
	/// </summary>
	void SetActiveHighlight()
	{
		Transform[] vecTFs = m_pParent.GetComponentsInChildren<Transform>(true);

		for(int i = 0; i < vecTFs.Length; ++i)
		{
			if (vecTFs[i].name == "ActiveHigtlight")
			{
				for(int j = 0; j < 4; ++j)
				{ 
					if (vecTFs[i].transform.parent.name == ("ItemButton" + (j+1)))
					{							
						if(j == m_iWeekRow) {
							vecTFs[i].gameObject.SetActive(true);
						} else {
							vecTFs[i].gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}

	void SetCharacter()
	{
		// The picture comes from the first day of the selected week: row 2 uses day 15. The sprite
		// is changed only when that reward names an image.
		AttendanceReward reward = GetRewardInfo(JCNetworkManager.Instance.m_iAttendanceMonth, (m_iWeekRow * 7) + 1);
		
		if(reward != null && !string.IsNullOrEmpty(reward.m_sImage)) {
			m_pSpriteChar.spriteName = reward.m_sImage;
		}
	}
	
	/// <summary>
	/// Needs the event camera. Each call builds a new SevenDayAttendUI and replaces the reference,
	/// then moves tip anchoring to the event camera's "CenterPosition".
	/// </summary>
	public void MakeSevenDayAttendUI()
	{
		if (m_pEventCamera == null)
		{
			return;
		}
		
		m_pSevenDayAttendUI = new SevenDayAttendUI();
		
		m_pSevenDayAttendUI.SetUI (this, m_pEventCamera.gameObject, m_pCameraMain, m_pCamera);
		
		Transform[] vecTFs = m_pEventCamera.GetComponentsInChildren<Transform>(true);
		
		for(var i = 0; i < vecTFs.Length; ++i)
		{
			if (vecTFs[i].name == "CenterPosition")
			{   
				SetTipParentAnchor(vecTFs[i].gameObject);
				break;
			}
		}

		// If attendance was just granted, the main attendance camera is hidden so that only the
		// seven-day screen shows.
		if(m_bGetAttend) {
			m_pCameraMain.gameObject.SetActive(false);
		}
	}
	
	public override bool Update()
	{
		// Opens the seven-day screen on its own once the network flags a seven-day reward. This
		// happens only if no such screen is open, the event exists, and the reward popup is
		// closed.
		if (m_pSevenDayAttendUI == null && JCNetworkManager.Instance.m_iSevenDayAttendType != 0 && m_pCameraReward != null && m_pCameraReward.gameObject.activeSelf == false && JCNetworkManager.Instance.m_bGetSevenDayReward)
		{
			MakeSevenDayAttendUI();
		}
		
		if (m_pSevenDayAttendUI != null)
		{
			m_pSevenDayAttendUI.Update();
		}

		// Runs every frame. Each cell with a VIP reward has its "Vip" marker turned on and
		// labelled with the level, so level 5 shows "VIP05+".
		for (int i = 0; i < m_pDragPanel.GetPanelCount(); i++)
		{
			for (int j = 0; j < m_pDragPanel.GetCol(); j++)
			{
				int idx = i * m_pDragPanel.GetCol() + j + 1;
				AttendanceReward vipReward = GetRewardVIPInfo(JCNetworkManager.Instance.m_iAttendanceMonth, idx);
				GameObject itemObject = m_pDragPanel.GetItemObject(i, j);
				
				if (itemObject != null && vipReward != null)
				{
					Transform[] TFsInChilds = itemObject.GetComponentsInChildren<Transform>(true);

					for(int k = 0; k < TFsInChilds.Length; k++)
					{
						if (TFsInChilds[k].name == "Vip")
						{
							TFsInChilds[k].gameObject.SetActive(true);

							UILabel[] LablesInChilds = itemObject.GetComponentsInChildren<UILabel>(true);
							
							for(int l = 0; l < LablesInChilds.Length; l++)
							{
								if (LablesInChilds[l].name == "VipLabel")
								{   
									LablesInChilds[l].text = string.Format("VIP{0:00}+", vipReward.m_iLevelVIP);
								}
							}
						}
					}
				}
			}
		}
		
		// The selected week row is passed to the grid's own update.
		m_pDragPanel.Update(this, m_iWeekRow, false);
		
		base.Update();
		
		return true;
	}
}
