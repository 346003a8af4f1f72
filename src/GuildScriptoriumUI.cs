/*
 * Shows guild member records in three tabbed lists: the general record, the current maze floor and
 * the maze challenge record. Create binds each tab's tab, filter and sort checkboxes by child name
 * and makes one DragPanel per tab. Data comes from JCNetworkManager's guild member list:
 * RefreshSelView filters it into m_lstRecord and RefreshSort orders it. Both clear each row's
 * bSettingUI flag so that Update refills the rows that are in view. Init must run after Create; it
 * hides the guild screens, and Release shows them again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GuildScriptoriumUI : UIBase
{
	#region [---Value---]
	
	public enum PANEL
	{
		E_RecordPanel,
		E_MazeNowFloorPanel,
		E_MazeChallengeRecordPanel,
		E_MAXCNT,
	};
	
	public enum ELISTSORT
	{
		//CommonList			
		E_Level,
		E_Attend,		
		E_WarPoint,
		E_TodayGuildPoint,
		E_AllGuildPoint,
		E_DamgeRank,
		E_Level2,
		E_ChallengeCount,
		E_AccumulateDamage,
		E_LastAttack,
		E_TotalAccumulateDamage,
		E_Level3,
		E_AverageDamage,
		E_DailyChallengeCount,
		E_WeekChallengeCount,
		E_MAXCNT,
	};
	
	public enum ESELVIEW
	{
		E_All,
		E_NotAttend,
		E_NotGuildWar,		
		E_All2,		
		E_SoldierRegister,
		E_UnReistred,
		E_All3,		
		E_MAXCNT,
	};
	
	/// <summary>
	/// One DragPanel per PANEL entry. m_ListPanelIndex picks the tab that Update, the refresh
	/// methods and SettingSlot work on.
	/// </summary>
	protected DragPanel[] m_pListPanel = new DragPanel[(int)PANEL.E_MAXCNT];
	protected int m_ListPanelIndex;
	
	protected ESELVIEW m_eSelView;
	protected ELISTSORT m_eSort;
	protected bool m_bSortUp;
	
	/// <summary>
	/// Filtered and sorted copy of the member list; row i of the current DragPanel shows element i.
	/// </summary>
	private List<GuildRecordData> m_lstRecord = new List<GuildRecordData>();
	
	/// <summary>
	/// Checkboxes are stored at their enum index. A slot whose child name was not found stays null,
	/// and OnActivate skips it.
	/// </summary>
	protected UICheckbox[] m_pViewSortGroup = new UICheckbox[(int)ESELVIEW.E_MAXCNT];
	protected UICheckbox[] m_pArraysSortGroup = new UICheckbox[(int)ELISTSORT.E_MAXCNT];
	
	protected UICheckbox[] m_pPanelGroup = new UICheckbox[(int)PANEL.E_MAXCNT];
	protected Transform[] m_pPanelList = new Transform[(int)PANEL.E_MAXCNT];
	
	protected UILabel m_pGuildMemberCountLabel;
	private int m_iMemberCount;
	
	/// <summary>
	/// Set by a tab switch or a "List1" click and cleared at the end of the next Update, which
	/// forces every visible row to be refilled once.
	/// </summary>
	private bool m_Refresh;

	#endregion
	
	#region [---Function---]
	
	public override void Create()
	{
		// Each holds the full subtree of one tab; it is collected in the first pass and read in
		// the later passes.
		Transform[] pRecodeTransformArray = null;
		Transform[] pNowFloorTransformArray = null;
		Transform[] pChallengeRecodeTransformArray = null;
		
		Transform[] child = m_pParent.GetComponentsInChildren<Transform>(true); // 모든 하위 자식들의 정보를 가져오기
		for(int i =0; i<child.Length; ++i)
		{
			switch(child[i].name)
			{
			case "RecordPanel":
				pRecodeTransformArray = child[i].GetComponentsInChildren<Transform>(true);
				m_pPanelList[(int)PANEL.E_RecordPanel] = child[i];
				break;
			case "MazeNowFloorPanel":
				pNowFloorTransformArray = child[i].GetComponentsInChildren<Transform>(true);
				m_pPanelList[(int)PANEL.E_MazeNowFloorPanel] = child[i];
				break;
			case "MazeChallengeRecordPanel":
				pChallengeRecodeTransformArray = child[i].GetComponentsInChildren<Transform>(true);
				m_pPanelList[(int)PANEL.E_MazeChallengeRecordPanel] = child[i];
				break;
			case "List":
				UICheckbox[] pCheckBox = child[i].GetComponentsInChildren<UICheckbox>(true);
				for(int j=0; j<pCheckBox.Length; ++j)
				{
					if(pCheckBox[j].name == "List1")
					{
						m_pPanelGroup[(int)PANEL.E_RecordPanel] = pCheckBox[j];
					}
					else if(pCheckBox[j].name == "List2")
					{
						m_pPanelGroup[(int)PANEL.E_MazeNowFloorPanel] = pCheckBox[j];
					}
					else if(pCheckBox[j].name == "List3")
					{
						m_pPanelGroup[(int)PANEL.E_MazeChallengeRecordPanel] = pCheckBox[j];
					}
				}
				break;
			}
			
			// Checked on every child, whether or not the name switch above matched.
			UILabel pLabelTest = child[i].GetComponent<UILabel>();
			if(pLabelTest != null)
			{
				switch (pLabelTest.name)
				{
				case "GuildMemberCountLabel":
					m_pGuildMemberCountLabel = pLabelTest;
					break;
				}
			}
		}
		
		Transform pChild = null;
		// The same checkbox name, such as "SortLevel", maps to a different enum slot in each tab.
		// That is why each subtree is scanned on its own instead of in the first pass.
		for(int i =0; i<pRecodeTransformArray.Length; ++i)
		{
			pChild = pRecodeTransformArray[i];
			switch(pChild.name)
			{
			case "ListPanel":
				{
					m_pListPanel[(int)PANEL.E_RecordPanel] = new DragPanel();
					m_pListPanel[(int)PANEL.E_RecordPanel].Create(pChild.gameObject);
					// Lists start with zero rows; RefreshSelView later sets the real count.
					m_pListPanel[(int)PANEL.E_RecordPanel].ResetUICount(0, true);
				}
				break;
			}
			
			UICheckbox pCheckBox = pChild.GetComponent<UICheckbox>();
			if(pCheckBox != null)
			{
				switch (pCheckBox.name)
				{
				case "AllView":
					m_pViewSortGroup[(int)ESELVIEW.E_All] = pCheckBox;
					break;
				case "NoAttend":
					m_pViewSortGroup[(int)ESELVIEW.E_NotAttend] = pCheckBox;
					break;
				case "NoGuildWar":
					m_pViewSortGroup[(int)ESELVIEW.E_NotGuildWar] = pCheckBox;
					break;
				case "SortLevel":
					m_pArraysSortGroup[(int)ELISTSORT.E_Level] = pCheckBox;
					break;
				case "SortAttend":
					m_pArraysSortGroup[(int)ELISTSORT.E_Attend] = pCheckBox;
					break;
				case "SortGuildWar":
					m_pArraysSortGroup[(int)ELISTSORT.E_WarPoint] = pCheckBox;
					break;
				case "SortTodayPoint":
					m_pArraysSortGroup[(int)ELISTSORT.E_TodayGuildPoint] = pCheckBox;
					break;
				case "SortAllGetPoint":
					m_pArraysSortGroup[(int)ELISTSORT.E_AllGuildPoint] = pCheckBox;
					break;
				}
			}
		}
		
		for(int i =0; i<pNowFloorTransformArray.Length; ++i)
		{
			pChild = pNowFloorTransformArray[i];
			switch(pChild.name)
			{
			case "ListPanel":
				{
					m_pListPanel[(int)PANEL.E_MazeNowFloorPanel] = new DragPanel();
					m_pListPanel[(int)PANEL.E_MazeNowFloorPanel].Create(pChild.gameObject);
					m_pListPanel[(int)PANEL.E_MazeNowFloorPanel].ResetUICount(0, true);
				}
				break;
			}
			
			UICheckbox pCheckBox = pChild.GetComponent<UICheckbox>();
			if(pCheckBox != null)
			{
				switch (pCheckBox.name)
				{
				case "AllAlllist":
					m_pViewSortGroup[(int)ESELVIEW.E_All2] = pCheckBox;
					break;
				case "SoldierRegister":
					m_pViewSortGroup[(int)ESELVIEW.E_SoldierRegister] = pCheckBox;
					break;
				case "UnReistred":
					m_pViewSortGroup[(int)ESELVIEW.E_UnReistred] = pCheckBox;
					break;
				case "SortDamgeRank":
					m_pArraysSortGroup[(int)ELISTSORT.E_DamgeRank] = pCheckBox;
					break;
				case "SortLevel":
					m_pArraysSortGroup[(int)ELISTSORT.E_Level2] = pCheckBox;
					break;
				case "SortChallengeCount":
					m_pArraysSortGroup[(int)ELISTSORT.E_ChallengeCount] = pCheckBox;
					break;
				case "SortAccumulateDamage":
					m_pArraysSortGroup[(int)ELISTSORT.E_AccumulateDamage] = pCheckBox;
					break;
				case "SortLastAttack":
					m_pArraysSortGroup[(int)ELISTSORT.E_LastAttack] = pCheckBox;
					break;
				}
			}
		}
		
		for(int i =0; i<pChallengeRecodeTransformArray.Length; ++i)
		{
			pChild = pChallengeRecodeTransformArray[i];
			switch(pChild.name)
			{
			case "ListPanel":
				{
					m_pListPanel[(int)PANEL.E_MazeChallengeRecordPanel] = new DragPanel();
					m_pListPanel[(int)PANEL.E_MazeChallengeRecordPanel].Create(pChild.gameObject);
					m_pListPanel[(int)PANEL.E_MazeChallengeRecordPanel].ResetUICount(0, true);
				}
				break;
			}
			
			UICheckbox pCheckBox = pChild.GetComponent<UICheckbox>();
			if(pCheckBox != null)
			{
				switch (pCheckBox.name)
				{
				case "AllView":
					m_pViewSortGroup[(int)ESELVIEW.E_All3] = pCheckBox;
					break;
				case "SortAccumulateDamage":
					m_pArraysSortGroup[(int)ELISTSORT.E_TotalAccumulateDamage] = pCheckBox;
					break;
				case "SortLevel":
					m_pArraysSortGroup[(int)ELISTSORT.E_Level3] = pCheckBox;
					break;
				case "SortAverageDamage":
					m_pArraysSortGroup[(int)ELISTSORT.E_AverageDamage] = pCheckBox;
					break;
				case "SortDailyChallengeCount":
					m_pArraysSortGroup[(int)ELISTSORT.E_DailyChallengeCount] = pCheckBox;
					break;
				case "SortWeekChallengeCount":
					m_pArraysSortGroup[(int)ELISTSORT.E_WeekChallengeCount] = pCheckBox;
					break;				
				}
			}
		}
		
		// base.Create runs only after all bindings are made.
		base.Create();
	}
	
	public void Init()
	{
		// Reads the member list and guild data from JCNetworkManager, so those must be loaded
		// before Init. The label format takes the current count as {0} and the maximum as {1}.
		m_iMemberCount = JCNetworkManager.Instance.m_lstGuildMemberRecord.Count;
		m_pGuildMemberCountLabel.text = string.Format(DataManager.Instance().GetGameText("GuildUI_GuildMemberCount"), m_iMemberCount, JCNetworkManager.Instance.m_pMyGuild.m_MaxMemberCount);
		
		// Checks the record tab's default filter and sort boxes.
		m_pViewSortGroup[(int)ESELVIEW.E_All].isChecked = true;
		m_pArraysSortGroup[(int)ELISTSORT.E_Level].isChecked = true;
		
		// The background, guild and maze lobby screens are hidden while this screen is open;
		// Release shows them again.
		AllBGUI pAllBg = UIManager.Instance().GetUI("ALLBG") as AllBGUI;		
		if(pAllBg != null)
		{
			pAllBg.SetActive(false);
		}
		
		GuildUI pUI = UIManager.Instance().GetUI("GuildUI") as GuildUI;
		if(pUI != null)
		{
			pUI.SetActive(false);
		}
		
		GuildMazeLobbyUI pMazeUI = UIManager.Instance().GetUI("GuildMazeLobbyUI") as GuildMazeLobbyUI;		
		if(pMazeUI != null)
		{
			pMazeUI.SetActive(false);
		}
	}
	
	public override void Release()
	{
		AllBGUI pAllBg = UIManager.Instance().GetUI("ALLBG") as AllBGUI;		
		if(pAllBg != null)
		{
			pAllBg.SetActive(true);
		}
		
		// The maze lobby is reshown if it exists. The guild screen is reshown only when there is
		// no maze lobby.
		GuildMazeLobbyUI pMazeUI = UIManager.Instance().GetUI("GuildMazeLobbyUI") as GuildMazeLobbyUI;		
		if(pMazeUI != null)
		{
			pMazeUI.SetActive(true);
		}
		else
		{
			GuildUI pUI = UIManager.Instance().GetUI("GuildUI") as GuildUI;
			if(pUI != null)
			{
				pUI.SetActive(true);
			}
		}
		
		base.Release();
	}
	
	public override bool Update()	
	{
		PanelItemInfo pPanel = null;
		GuildRecordData pItem;
		// Fills rows lazily. A row gets SettingSlot only if it is within the record count, is
		// clipped into view, and is either shown but not yet filled or forced by m_Refresh. The
		// loop stops at the first row beyond m_lstRecord.
		for(int i=0; i<m_pListPanel[m_ListPanelIndex].GetPanelCount(); ++i)
		{
			pPanel = m_pListPanel[m_ListPanelIndex].GetItem(i);
			
			if(i >= m_lstRecord.Count)
			{
				break;
			}
			
			pItem = m_lstRecord[i];
			
			if(m_pListPanel[m_ListPanelIndex].IsClipIn(pPanel.pPanelRootObj) == true)
			{
				if( (pPanel.pHideObj.gameObject.activeSelf == true && pPanel.bSettingUI == false) || m_Refresh)
				{	
					SettingSlot(pPanel, pItem);
				}
			}
		}
		// Cleared after one pass, so a forced refresh repaints the visible rows only once.
		m_Refresh = false;
		return base.Update();
	}
	
	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("GuildScriptoriumUI");
		return base.CloseUI();
	}
			
	public override void OnClick(GameObject gs)
	{
		if(gs.name == "CloseButton")
		{
			CloseUI();
		}
		
		if(gs.name == "RefreshButton")
		{
			// Asks the server for fresh records; the callback redoes the filter and sort.
			Refresh();
		}
		
		if(gs.name == "List1")
		{
			m_Refresh = true;
		}
		
		base.OnClick(gs);
	}
	
	/// <summary>
	/// Finds which checkbox gs belongs to. A filter box reapplies its view, a sort box sorts with
	/// the direction flag true, and a tab box switches m_ListPanelIndex and forces a refill.
	/// Afterwards only the current tab's panel stays active.
	/// </summary>
	public override void OnActivate (GameObject gs)
	{
		for(int i=0; i<(int)ESELVIEW.E_MAXCNT; ++i)
		{
			if(m_pViewSortGroup[i] == null)
			{
				continue;
			}
			
			if(m_pViewSortGroup[i].gameObject == gs)
			{
				RefreshSelView((ESELVIEW)i);
				break;
			}
		}
		
		for(int i=0; i<(int)ELISTSORT.E_MAXCNT; ++i)
		{
			if(m_pArraysSortGroup[i] == null)
			{
				continue;
			}
			
			if(m_pArraysSortGroup[i].gameObject == gs)
			{
				RefreshSort((ELISTSORT)i, true);
				break;
			}
		}
		
		for(int i=0; i<(int)PANEL.E_MAXCNT; ++i)
		{
			if(m_pPanelGroup[i] == null)
			{
				continue;
			}
			
			if(m_pPanelGroup[i].gameObject == gs)
			{
				m_ListPanelIndex = i;
				m_Refresh = true;
			}
		}
		
		for(int i=0; i<(int)PANEL.E_MAXCNT; ++i)
		{
			if(m_pPanelList[i] == null)
			{
				continue;
			}
			
			if( m_ListPanelIndex == i )
			{
				m_pPanelList[i].gameObject.SetActive(true);
			}
			else
			{
				m_pPanelList[i].gameObject.SetActive(false);
			}
		}
		
		base.OnActivate(gs);
	}
	#endregion
	
	#region [---SettingSlot---]
	/// <summary>
	/// Writes one record into a row by child label name. Level, name and member grade are common to
	/// all tabs; then the current tab's label set is filled, so the same label names show different
	/// values per tab. Finally the row is marked filled, so Update skips it until a refresh clears
	/// the flag.
	/// </summary>
	public void SettingSlot(PanelItemInfo pItem, GuildRecordData pRecord)
	{
		if(pItem == null || pItem.pPanelRootObj == null )
		{
			return;
		}
		
		UILabel[] pLabelList = pItem.pPanelRootObj.GetComponentsInChildren<UILabel>(true);
		UILabel pLabel = null;
		
		string strText = string.Empty;
		for(int i=0; i<pLabelList.Length; ++i)
		{
			pLabel = pLabelList[i];
			switch(pLabel.name)
			{
			case "LevelLabel":				
				strText = string.Format("LV {0}", pRecord.m_Level);
				pLabel.text = strText;
				break;
			case "UserNameLabel":				
				pLabel.text = pRecord.m_NickName;
				break;
			case "GuildgradeLabel":
				// Member types 3 and 4 each get their own text with a highlight color tag. Every
				// other type shows the member text with a plain tag.
				if(pRecord.m_MemberType == 3)
				{
					strText = "[ffbd29]" + DataManager.Instance().GetGameText("GuildUI_guildmaster");
				}
				else if(pRecord.m_MemberType == 4)
				{
					strText = "[ffbd29]" + DataManager.Instance().GetGameText("Guild_Manager_Text");
				}
				else
				{
					strText = "[ffffff]" + DataManager.Instance().GetGameText("GuildUI_guildmember");
				}
				
				pLabel.text = strText;
				break;			
			}
		}
		
		if(m_ListPanelIndex == (int)PANEL.E_RecordPanel)
		{
			for(int i=0; i<pLabelList.Length; ++i)
			{
				pLabel = pLabelList[i];
				switch(pLabel.name)
				{
				case "GuildWarCountLabel":
					pLabel.text = GetCountText(pRecord.m_AttackCount, 2);
					break;
				case "TodayPointLabel":
					strText = string.Format(DataManager.Instance().GetGameText("GuildUI_listpoint"), pRecord.m_TodayDonatePoint);
					
					// Zero or negative points today get one color tag, and positive points get
					// another.
					if(pRecord.m_TodayDonatePoint <= 0)
					{
						pLabel.text = "[f54e13]" + strText;
					}
					else
					{
						pLabel.text = "[88f513]" + strText;
					}
					break;
				case "TotalPointLabel":					
					pLabel.text = string.Format(DataManager.Instance().GetGameText("GuildUI_listpoint"), pRecord.m_DonatePoint);
					break;
				case "LastAccessLabel":
					pLabel.text = DataManager.Instance().GetLastLoingTime(pRecord.m_LastLoginTime);					
					break;
				}
			}
		}
		else if(m_ListPanelIndex == (int)PANEL.E_MazeNowFloorPanel)
		{
			for(int i=0; i<pLabelList.Length; ++i)
			{
				pLabel = pLabelList[i];
				switch(pLabel.name)
				{
				case "GuildSoliderCountLabel":					
					pLabel.text = GetCountText(pRecord.m_HelperCount, 2);
					break;
				case "GuildWarCountLabel":
					pLabel.text = string.Empty + pRecord.m_ChallengeToday;
					break;
				case "TodayPointLabel":
					float Rate = 0.0f;
					// Share of the boss HP dealt today, as a percent with two decimals: 250 damage
					// against 1000 HP shows 25.00%. If either value is zero, the rate stays 0.
					if(pRecord.m_MazeBossTotalHP != 0 && pRecord.m_DamageToday != 0)
					{
						Rate = ((float)pRecord.m_DamageToday/(float)pRecord.m_MazeBossTotalHP)*100.0f;
					}
					pLabel.text = string.Empty + pRecord.m_DamageToday + string.Format("\n({0:0.00}%)", Rate);
					break;
				case "TotalPointLabel":
					pLabel.text = string.Format(DataManager.Instance().GetGameText("GuildUI_RecordRanking"), pRecord.m_DamageRank);
					break;
				case "LastAccessLabel":
					// A last attack time of zero shows a dash instead of a formatted time.
					if(pRecord.m_LastAttackTime == 0)
					{	
						pLabel.text = "-";
					}
					else
					{
						pLabel.text = DataManager.Instance().GetLastLoingTime(pRecord.m_LastAttackTime);					
					}
					break;
				}
			}
		}
		else if(m_ListPanelIndex == (int)PANEL.E_MazeChallengeRecordPanel)
		{
			for(int i=0; i<pLabelList.Length; ++i)
			{
				pLabel = pLabelList[i];
				switch(pLabel.name)
				{
				case "TodayPointLabel":
					pLabel.text = string.Empty + pRecord.m_DamageWeek;
					break;
				case "LastAccessLabel":
					pLabel.text = string.Empty + pRecord.m_ChallengeWeek;
					break;
				case "TotalPointLabel":					
					pLabel.text = string.Empty + pRecord.m_ChallengeDaily;
					break;
				case "CommonDamageLabel":
					// Weekly average damage using integer division: 1000 damage over 3 challenges
					// shows 333. With no challenges or no damage it shows 0.
					if(pRecord.m_DamageWeek != 0 && pRecord.m_ChallengeWeek != 0)
					{
						pLabel.text = string.Empty + (pRecord.m_DamageWeek / pRecord.m_ChallengeWeek);
					}
					else
					{
						pLabel.text = "0";
					}
					break;
				}
			}
		}
		
		UISprite[] pSpriteList = pItem.pPanelRootObj.GetComponentsInChildren<UISprite>(true);
		UISprite pSprite = null;
		
		for(int i = 0; i < pSpriteList.Length; ++i)
		{
			pSprite = pSpriteList[i];
			switch (pSprite.name)
			{
			// The attendance mark is shown only in the record tab, and only for members with
			// nonzero attendance.
			case "AttendCheck":
				if(m_ListPanelIndex == (int)PANEL.E_RecordPanel)
				{
					if(pRecord.m_Attendance == 0)
					{
						pSprite.gameObject.SetActive(false);
					}
					else
					{
						pSprite.gameObject.SetActive(true);
					}
				}
				else
				{
					pSprite.gameObject.SetActive(false);
				}
				break;
			}
		}
		
		pItem.bSettingUI = true;
	}
	#endregion
	
	#region [---Refresh---]
	/// <summary>
	/// Formats "Count / Max" with a color tag chosen by count: one tag for 0, one for 1, and one
	/// for any other value, including counts above Max.
	/// </summary>
	private string GetCountText(int Count, int Max)
	{
		string strText = string.Format("{0} / {1}", Count, Max);
		
		switch (Count)
		{
		case 0:
			return "[f54e13]" + strText;
			
		case 1:
			return "[ffbd29]" + strText;
			
		default:
			return "[88f513]" + strText;
		}	
	}
	
	public void Refresh()
	{
		JCNetworkManager.Instance.SendGetMyGuildRecordReq(new JCCallbackFunc(JCCallbackFunc_SendGetMyGuildRecordReq));
	}
	
	/// <summary>
	/// Any nonzero error code leaves the screen unchanged.
	/// </summary>
	public void JCCallbackFunc_SendGetMyGuildRecordReq(short sError)
	{
		if(sError != 0)
		{
			return;
		}
		
		m_pGuildMemberCountLabel.text = string.Format(DataManager.Instance().GetGameText("GuildUI_GuildMemberCount"), JCNetworkManager.Instance.m_lstGuildMemberRecord.Count, JCNetworkManager.Instance.m_pMyGuild.m_MaxMemberCount);
		
		// Rechecks the default boxes, then reapplies the stored filter and sort to the new member
		// list.
		m_pViewSortGroup[(int)ESELVIEW.E_All].isChecked = true;
		m_pArraysSortGroup[(int)ELISTSORT.E_Level].isChecked = true;
		
		RefreshSelView(m_eSelView);
		RefreshSort(m_eSort, m_bSortUp);
	}
	
	/// <summary>
	/// Rebuilds m_lstRecord from the network member list. E_All, and the view values that have no
	/// case below, keep every member; E_NotGuildWar drops members with 2 or more attacks; the
	/// helper filters split on whether m_HelperCount is zero. The panel row count is then reset to
	/// the filtered count, and the list is resorted with the direction flag true.
	/// </summary>
	public void RefreshSelView(ESELVIEW eSelView)
	{
		m_eSelView = eSelView;
		
		List<GuildRecordData> lstMember = JCNetworkManager.Instance.m_lstGuildMemberRecord;
		
		m_lstRecord.Clear();
		
		for(int i=0; i<lstMember.Count; ++i)
		{
			switch(m_eSelView)
			{
			case ESELVIEW.E_All:
				break;
			case ESELVIEW.E_NotAttend:
				if(lstMember[i].m_Attendance != 0)
				{
					continue;
				}
				break;
			case ESELVIEW.E_NotGuildWar:
				if(lstMember[i].m_AttackCount >= 2)
				{
					continue;
				}
				break;
			case ESELVIEW.E_SoldierRegister:
				if(lstMember[i].m_HelperCount == 0)
				{
					continue;
				}
				break;
			case ESELVIEW.E_UnReistred:
				if(lstMember[i].m_HelperCount != 0)
				{
					continue;
				}
				break;
			}
			
			m_lstRecord.Add(lstMember[i]);
		}
		
		PanelItemInfo pPanel = null;
		for(int i=0; i<m_pListPanel[m_ListPanelIndex].GetPanelCount(); ++i)
		{
			pPanel = m_pListPanel[m_ListPanelIndex].GetItem(i);
			if(pPanel == null)
			{
				continue;
			}
			
			pPanel.bSettingUI = false;
		}
		
		m_pListPanel[m_ListPanelIndex].ResetUICount(m_lstRecord.Count, true);
		m_pListPanel[m_ListPanelIndex].Refresh(true);
		
		RefreshSort(m_eSort, true);
	}
	
	/// <summary>
	/// Clears each row's filled flag so Update repaints the rows in their new order. It then stores
	/// the key and direction for later refreshes and sorts m_lstRecord in place.
	/// </summary>
	public void RefreshSort(ELISTSORT eSort, bool bUp)
	{
		PanelItemInfo pPanel = null;		
		for(int i=0; i<m_pListPanel[m_ListPanelIndex].GetPanelCount(); ++i)
		{
			pPanel = m_pListPanel[m_ListPanelIndex].GetItem(i);
			if(pPanel == null)
			{
				continue;
			}
			
			pPanel.bSettingUI = false;
		}
		
		m_eSort = eSort;
		m_bSortUp = bUp;
		
		m_lstRecord.Sort(RecordListSort);
	}
	
	/// <summary>
	/// Members with an empty nickname always sort after named ones, because those early returns
	/// skip the direction flip at the end. Most keys compare member0 to member1 in ascending order,
	/// with level as the tie-breaker.
	/// </summary>
	public int RecordListSort(GuildRecordData pMeber0, GuildRecordData pMeber1)
	{
		if(string.IsNullOrEmpty(pMeber0.m_NickName) && string.IsNullOrEmpty(pMeber1.m_NickName))
		{
			return 0;
		}
		
		if(string.IsNullOrEmpty(pMeber0.m_NickName)) 
		{
			return 1;
		}
		
		if(string.IsNullOrEmpty(pMeber1.m_NickName))
		{
			return -1;
		}
		
		int iValue = 0;		
		switch(m_eSort)
		{
		case ELISTSORT.E_Level: //// 레벨
		case ELISTSORT.E_Level2: 
		case ELISTSORT.E_Level3: 
			{
				iValue = pMeber0.m_Level.CompareTo(pMeber1.m_Level);
				break;
			}
			
		case ELISTSORT.E_Attend: //// 출선 여부
			{
				iValue = pMeber0.m_Attendance.CompareTo(pMeber1.m_Attendance);
				
				if(iValue == 0)
				{				
					iValue = pMeber0.m_Level.CompareTo(pMeber1.m_Level);
				}
				break;
			}	
			
		case ELISTSORT.E_WarPoint: //// 공성전 횟수
			{
				iValue = pMeber0.m_AttackCount.CompareTo(pMeber1.m_AttackCount);
				
				if(iValue == 0)
				{				
					iValue = pMeber0.m_Level.CompareTo(pMeber1.m_Level);
				}
				break;
			}		
		
		case ELISTSORT.E_TodayGuildPoint: //// 오늘의 공헌포인트
			{
				iValue = pMeber0.m_TodayDonatePoint.CompareTo(pMeber1.m_TodayDonatePoint);
				
				if(iValue == 0)
				{				
					iValue = pMeber0.m_Level.CompareTo(pMeber1.m_Level);
				}
				break;
			}	
		
		case ELISTSORT.E_AllGuildPoint: //// 누적 공헌포인트
			{
				iValue = pMeber0.m_DonatePoint.CompareTo(pMeber1.m_DonatePoint);
				
				if(iValue == 0)
				{				
					iValue = pMeber0.m_Level.CompareTo(pMeber1.m_Level);
				}
				break;
			}		
		
		case ELISTSORT.E_DamgeRank: //// 금일 딜순위
			{		
				int iRank0 = pMeber0.m_DamageRank;
				int iRank1 = pMeber1.m_DamageRank;
				
				// Rank 0 is treated as 99, and ranks are compared in reverse. With the direction
				// flag true the result flips again, so ranks 1, 3 and 0 sort as 1, 3, then 0.
				if(iRank0 == 0)
				{
					iRank0 = 99;
				}
				if(iRank1 == 0)
				{
					iRank1 = 99;
				}
				
				iValue = iRank1.CompareTo(iRank0);
				
				if(iValue == 0)
				{				
					iValue = pMeber0.m_Level.CompareTo(pMeber1.m_Level);
				}
				break;
			}	
			
		case ELISTSORT.E_ChallengeCount: //// 금일 시도들ㅇ횟수
			{
				iValue = pMeber0.m_ChallengeToday.CompareTo(pMeber1.m_ChallengeToday);
				
				if(iValue == 0)
				{				
					iValue = pMeber0.m_Level.CompareTo(pMeber1.m_Level);
				}
				break;
			}		
		case ELISTSORT.E_AccumulateDamage: //// 금일 누적 데미지
			{
				iValue = pMeber0.m_DamageToday.CompareTo(pMeber1.m_DamageToday);
				
				if(iValue == 0)
				{				
					iValue = pMeber0.m_Level.CompareTo(pMeber1.m_Level);
				}
				break;
			}		
		
		case ELISTSORT.E_LastAttack: //// 마지막 시도
			{
				// Compares GetRemainTime of member1 to that of member0. On a tie, level decides;
				// when either member has no attack time, the comparison is redone in the opposite
				// order.
				iValue = DataManager.Instance().GetRemainTime(pMeber1.m_LastAttackTime).CompareTo(DataManager.Instance().GetRemainTime(pMeber0.m_LastAttackTime));			
				
				if(iValue == 0)
				{
					iValue = pMeber0.m_Level.CompareTo(pMeber1.m_Level);
				}
				else if(pMeber0.m_LastAttackTime==0 || pMeber1.m_LastAttackTime==0)
				{
					iValue = DataManager.Instance().GetRemainTime(pMeber0.m_LastAttackTime).CompareTo(DataManager.Instance().GetRemainTime(pMeber1.m_LastAttackTime));
				}
				break;
			}
			
		case ELISTSORT.E_TotalAccumulateDamage: //// 지난주 초월의 미궁 누적 데미지
			{
				iValue = pMeber0.m_DamageWeek.CompareTo(pMeber1.m_DamageWeek);
				
				if(iValue == 0)
				{				
					iValue = pMeber0.m_Level.CompareTo(pMeber1.m_Level);
				}
				break;
			}		
		
		case ELISTSORT.E_AverageDamage: //// 지난주 초월의 미궁 평균 데미지
			{
				// A member with no weekly challenges averages 0 here, which avoids dividing by
				// zero.
				long lAverage0 = (pMeber0.m_ChallengeWeek != 0) ? pMeber0.m_DamageWeek / pMeber0.m_ChallengeWeek : 0;
				long lAverage1 = (pMeber1.m_ChallengeWeek != 0) ? pMeber1.m_DamageWeek / pMeber1.m_ChallengeWeek : 0;
				iValue = lAverage0.CompareTo(lAverage1);
				
				if(iValue == 0)
				{				
					iValue = pMeber0.m_Level.CompareTo(pMeber1.m_Level);
				}
				break;
			}		
		
		case ELISTSORT.E_DailyChallengeCount: //// 지난주 일일 도전횟수
			{
				iValue = pMeber0.m_ChallengeDaily.CompareTo(pMeber1.m_ChallengeDaily);
				
				if(iValue == 0)
				{				
					iValue = pMeber0.m_Level.CompareTo(pMeber1.m_Level);
				}
				break;
			}		

		case ELISTSORT.E_WeekChallengeCount: //// 지난주 초월의 미궁 도전횟수
			{				
				iValue = pMeber0.m_ChallengeWeek.CompareTo(pMeber1.m_ChallengeWeek);
				
				if(iValue == 0)
				{				
					iValue = pMeber0.m_Level.CompareTo(pMeber1.m_Level);
				}
				break;
			}		
		}
		
		// With m_bSortUp true, every nonzero result is negated, so levels 10 and 20 come out as 20
		// then 10.
		if(m_bSortUp && iValue != 0)
		{
			iValue = iValue * -1;
		}
		
		return iValue;
	}
	#endregion	
	
	/// <summary>
	/// Ignores indexes outside the tab range. Otherwise it unchecks the old tab box and checks the
	/// new one.
	/// </summary>
	public void SetListPanelIndex(int Index)
	{
		if(Index < 0 || Index >= m_pPanelGroup.Length)
		{
			return;
		}
		
		m_pPanelGroup[m_ListPanelIndex].isChecked = false;
		m_ListPanelIndex = Index;
		m_pPanelGroup[m_ListPanelIndex].isChecked = true;
	}
}
