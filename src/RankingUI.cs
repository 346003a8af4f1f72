/*
 * Shows a two-menu ranking screen, arena and power, where drop-down sub buttons, sort checkboxes
 * and scroll position decide which ranking list is requested from the server. Create finds the
 * list panel, menu buttons, side panels and checkboxes by name, clones sub buttons from a
 * template, then opens the real-time arena list. SetMenu, OnActivate and Update send rank requests
 * as a type code and a page, and OnRecv redraws the list from the records gathered by SetData.
 * m_bServerWait is set with each rank request and cleared in OnRecv; while it is set, clicks,
 * toggles and paging are ignored.
 */
using UnityEngine;

using System;
using System.Collections.Generic;



public class RankingUI : UIBase
{
	public const int MENU_NUMBER = 2;
	public const int SUB_NUMBER = 5;
	
	public const int MENU_ARENA = 0;
	public const int MENU_POWER = 1;
	/// <summary>
	/// A sub code is its menu's first code plus a slot index: arena starts at 10 and power at 20,
	/// so code % 10 gives the slot, e.g. SUB_ARENA_LOSE 12 is slot 2.
	/// </summary>
	public const int SUB_ARENA_REAL = 10;
	public const int SUB_ARENA_WIN = 11;		
	public const int SUB_ARENA_LOSE = 12;		
	public const int SUB_POWER_ALL = 20;		

	protected string[] m_sButtonMainName = {"MenuArena", "MenuPower"};
	protected string[] m_sButtonMainText = {"Arena", "Ranking_Chart_TotlaPower"};
	/// <summary>
	/// Rows follow the menu index and columns the sub slot. A null entry ends the row, because
	/// Create stops at the first null name and the other methods stop at the first null button.
	/// </summary>
	protected string[,] m_sButtonSubName = {
		{"ButtonArenaReal", "ButtonArenaWin", "ButtonArenaLose", null, null}, 
		{"ButtonPowerAll", null, null, null, null}
	};
	protected string[,] m_sButtonSubText = {
		{"Ranking_Chart_RealTime", "Ranking_Chart_Win", "Ranking_Chart_Lose", null, null}, 
		{"Ranking_Chart_TotlaPower", null, null, null, null},
	};

	private const int MENU_HEIGHT = 65;
	private const int SUB_HEIGHT = 60;
	
	private DragPanel m_pMenuPanel = new DragPanel();
	/// <summary>
	/// True while the selected menu shows its sub buttons; clicking the already selected main
	/// button flips it.
	/// </summary>
	private bool m_bDropMode = true;
	private int m_iMenu = -1;
	private int m_iSub = -1;
	/// <summary>
	/// Time.time when the current drop animation began, and the current gap between the selected
	/// main button and its first sub button, which UpdateMenu grows from 0 to MENU_HEIGHT.
	/// </summary>
	private float m_fDropTimer = 0.0f;
	private float m_fDropPosY = 0.0f;
	/// <summary>
	/// Local y of the list's draggable after Create, used by Update as the zero point for how far
	/// the list has been pulled.
	/// </summary>
	private float m_fListPanelY = 0.0f;

	private UIButton[] m_pButtonMain = new UIButton[MENU_NUMBER];
	private UIButton[,] m_pButtonSub = new UIButton[MENU_NUMBER, SUB_NUMBER];

	/// <summary>
	/// Records accumulated across pages by SetData, read by OnRecv to fill cells and by OnClick to
	/// find the nickname to visit.
	/// </summary>
	private List<RANKRECORD> m_pList = new List<RANKRECORD>();
	private int m_iType;
	private int m_iPage;
	private int m_iCount;
	
	private ListPanelRanking m_pListPanel = new ListPanelRanking();

	private GameObject m_pPanelRecord;
	private GameObject m_pPanelPower;
	private GameObject m_pPanelEmpty;
	
	private UICheckbox m_pCheckDaily;
	private UICheckbox m_pCheckWeekly;
	private UICheckbox m_pCheckMonthly;
	private UICheckbox m_pCheckAll;
	private UICheckbox m_pCheckWarrior;
	private UICheckbox m_pCheckCrusader;
	private UICheckbox m_pCheckSorcerer;
	private UICheckbox m_pCheckAssassin;
	private UICheckbox m_pCheckPriest;

	/// <summary>
	/// Set with every rank request and cleared only by OnRecv.
	/// </summary>
	private bool m_bServerWait;
	
	public RankingUI()
	{
	}

	/// <summary>
	/// Renames the button and sets its child label named MenuLabel to the game text looked up for
	/// sText; the same button is returned.
	/// </summary>
	public UIButton SetMainButton(UIButton pButton, string sName, string sText)
	{
		pButton.name = sName;
		UILabel[] m_pLabel = pButton.GetComponentsInChildren<UILabel>(true);
		for (int j = 0; j < m_pLabel.Length; j++)
		{
			if (m_pLabel[j].name == "MenuLabel")
			{
				m_pLabel[j].text = DataManager.Instance().GetGameText(sText);
			}
		}
		return pButton;
	}
	
	/// <summary>
	/// Clones the template into the template's parent, places it at x 145 and fPosY, sets its
	/// SubLabel text and returns it hidden; SetMenu shows it later.
	/// </summary>
	public UIButton SetSubButton(UIButton pButton, string sName, string sText, float fPosY)
	{
		UIButton pSubButton = CopyButton(pButton, pButton.gameObject.transform.parent.gameObject);
		pSubButton.name = sName;
		SetXY(pSubButton, 145.0f, fPosY);
		UILabel[] m_pLabel = pSubButton.GetComponentsInChildren<UILabel>(true);
		for (int j = 0; j < m_pLabel.Length; j++)
		{
			if (m_pLabel[j].name == "SubLabel")
			{
				m_pLabel[j].text = DataManager.Instance().GetGameText(sText);
			}
		}
		pSubButton.gameObject.SetActive(false);
		return pSubButton;
	}
	
	public override void Create()
	{
		base.Create();

		// Every descendant, inactive ones included, is matched by exact name, so each target
		// object must carry that name.
		Transform[] pTransform = m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < pTransform.Length; i++)
		{
			if (pTransform[i].name == "ListPanel")
			{
				m_pListPanel.Create(pTransform[i].gameObject);
				// Each list cell gets one icon and three buttons; the cell count starts at 0 until
				// OnRecv resets it to the record count.
				m_pListPanel.SettingIconCnt(1, "ItemCard");
				m_pListPanel.SettingButtonCnt(3);
				m_pListPanel.SettingButtonInfo(0, "ItemButton1");
				m_pListPanel.SettingButtonInfo(1, "VisitButton");
				m_pListPanel.SettingButtonInfo(2, "Visit1Button");
				m_pListPanel.SetIconName("unit/icon_");
				m_pListPanel.ResetUICount(0, true);
			}
			else if (pTransform[i].name == "MenuPanel")
			{
				m_pMenuPanel.Create(pTransform[i].gameObject);
				m_pMenuPanel.SettingButtonCnt(1);
				m_pMenuPanel.SettingButtonInfo(0, "ItemButton1");
				// One panel item per main menu: item j gets main button j and, from its SubButton1
				// template, the sub buttons of row j.
				m_pMenuPanel.ResetUICount(MENU_NUMBER, true);
				for (int j = 0; j < m_pMenuPanel.GetPanelCount(); j++)
				{
					PanelItemInfo pItem = m_pMenuPanel.GetItem(j);
					if (pItem == null) continue;

					UIButton[] p_pButton = pItem.pPanelRootObj.GetComponentsInChildren<UIButton>(true);
					for (int m = 0; m < p_pButton.Length; m++)
					{
						if (p_pButton[m].name == "ItemButton1")
						{
							m_pButtonMain[j] = SetMainButton(p_pButton[m], m_sButtonMainName[j], m_sButtonMainText[j]);
						}
						else if (p_pButton[m].name == "SubButton1")
						{
							// The template stays hidden, and the clones sit one SUB_HEIGHT apart
							// below it, e.g. slot 2 is placed 180 below the template. p_pButton
							// was gathered before cloning, so the clones are not revisited by this
							// loop.
							p_pButton[m].gameObject.SetActive(false);
							for (int k = 0; k < SUB_NUMBER; k++)
							{
								if (m_sButtonSubName[j, k] == null) break;
								m_pButtonSub[j, k] = SetSubButton(p_pButton[m], m_sButtonSubName[j, k], m_sButtonSubText[j, k], p_pButton[m].transform.localPosition.y - (k + 1) * SUB_HEIGHT);
							}
						}
					}
				}
				m_pMenuPanel.Refresh(true);
			}
			else if (pTransform[i].name == "RecordMenu")
			{
				m_pPanelRecord = pTransform[i].gameObject;
			}
			else if (pTransform[i].name == "PowerMenu")
			{
				m_pPanelPower = pTransform[i].gameObject;
			}
			else if (pTransform[i].name == "EmptyMenu")
			{
				m_pPanelEmpty = pTransform[i].gameObject;
			}
		}
		
		UICheckbox[] pCheckBox = m_pParent.GetComponentsInChildren<UICheckbox>(true);
		for (int i = 0; i < pCheckBox.Length; i++)
		{
			if (pCheckBox[i].name == "SortDaily")
			{
				m_pCheckDaily = pCheckBox[i];
			}
			else if (pCheckBox[i].name == "SortWeekly")
			{
				m_pCheckWeekly = pCheckBox[i];
			}
			else if (pCheckBox[i].name == "SortMonthly")
			{
				m_pCheckMonthly = pCheckBox[i];
			}
			else if (pCheckBox[i].name == "SortAll")
			{
				m_pCheckAll = pCheckBox[i];
			}
			else if (pCheckBox[i].name == "SortWarrior")
			{
				m_pCheckWarrior = pCheckBox[i];
			}
			else if (pCheckBox[i].name == "SortCrusader")
			{
				m_pCheckCrusader = pCheckBox[i];
			}
			else if (pCheckBox[i].name == "SortSorcerer")
			{
				m_pCheckSorcerer = pCheckBox[i];
			}
			else if (pCheckBox[i].name == "SortAssassin")
			{
				m_pCheckAssassin = pCheckBox[i];
			}
			else if (pCheckBox[i].name == "SortPriest")
			{
				m_pCheckPriest = pCheckBox[i];
			}
		}

		m_fListPanelY = m_pListPanel.m_pOwnerDraggable.transform.localPosition.y;
		
		// m_iMenu starts at -1, so this first call always takes the change branch and requests
		// page 1 of the real-time arena list.
		SetMenu(MENU_ARENA, SUB_ARENA_REAL);
	}
	
	public override void Release()
	{
		base.Release();
	}

	/// <summary>
	/// Handles sort checkbox toggles. The checkbox name, together with the current menu and sub,
	/// picks a rank type code, and page 1 of that type is requested. Arena win uses 2, 4 and 6, and
	/// arena lose uses 3, 5 and 7, for daily, weekly and monthly. Power uses 40 to 45 for all and
	/// the five classes. A toggle that matches no case, such as any sort in real-time arena, sends
	/// nothing.
	/// </summary>
	public override void OnActivate(GameObject gs)
	{
		if (m_bServerWait) return;

		if (gs == null) return;
		if (gs.name == "SortDaily")
		{
			switch (m_iMenu)
			{
			case MENU_ARENA:
				switch (m_iSub)
				{
				case SUB_ARENA_WIN:	
					m_bServerWait = true;
					JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 2, 1);
					break;
				case SUB_ARENA_LOSE:	
					m_bServerWait = true;
					JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 3, 1);
					break;
				}
				break;
			}
		}
		else if (gs.name == "SortWeekly")
		{
			switch (m_iMenu)
			{
			case MENU_ARENA:
				switch (m_iSub)
				{
				case SUB_ARENA_WIN:	
					m_bServerWait = true;
					JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 4, 1);
					break;
				case SUB_ARENA_LOSE:	
					m_bServerWait = true;
					JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 5, 1);
					break;
				}
				break;
			}
		}
		else if (gs.name == "SortMonthly")
		{
			switch (m_iMenu)
			{
			case MENU_ARENA:
				switch (m_iSub)
				{
				case SUB_ARENA_WIN:	
					m_bServerWait = true;
					JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 6, 1);
					break;
				case SUB_ARENA_LOSE:	
					m_bServerWait = true;
					JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 7, 1);
					break;
				}
				break;
			}
		}
		else if (gs.name == "SortAll")
		{
			// The power sorts check only the menu, not m_iSub, unlike the arena cases.
			switch (m_iMenu)
			{
			case MENU_POWER:
				m_bServerWait = true;
				JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 40, 1);
				break;
			}
		}
		else if (gs.name == "SortWarrior")
		{
			switch (m_iMenu)
			{
			case MENU_POWER:
				m_bServerWait = true;
				JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 41, 1);
				break;
			}
		}
		else if (gs.name == "SortCrusader")
		{
			switch (m_iMenu)
			{
			case MENU_POWER:
				m_bServerWait = true;
				JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 42, 1);
				break;
			}
		}
		else if (gs.name == "SortSorcerer")
		{
			switch (m_iMenu)
			{
			case MENU_POWER:
				m_bServerWait = true;
				JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 43, 1);
				break;
			}
		}	
		else if (gs.name == "SortAssassin")
		{
			switch (m_iMenu)
			{
			case MENU_POWER:
				m_bServerWait = true;
				JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 44, 1);
				break;
			}
		}	
		else if (gs.name == "SortPriest")
		{
			switch (m_iMenu)
			{
			case MENU_POWER:
				m_bServerWait = true;
				JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 45, 1);
				break;
			}
		}		
	}
	
	public override void OnClick(GameObject gs)
	{
		if (m_bServerWait) return;

		if (gs == null) return;
		if (gs.name == "CloseButton")
		{
			CloseUI();
		}
		else
		{
			// A main button that is already selected flips the drop mode and keeps the sub. Any
			// other main button opens its first sub, 10 for arena and 20 for power. Sub button j
			// of menu i selects code 10 + 10 * i + j, e.g. arena Lose is 12.
			for (int i = 0; i < MENU_NUMBER; i++)
			{
				if (gs == m_pButtonMain[i].gameObject)
				{
					if (m_iMenu == i)
					{
						m_bDropMode = !m_bDropMode;
						SetMenu(i, m_iSub);
					}
					else
					{
						m_bDropMode = true;
						SetMenu(i, SUB_ARENA_REAL + i * SUB_ARENA_REAL);
					}
				}
				for (int j = 0; j < SUB_NUMBER; j++)
				{
					if (m_pButtonSub[i, j] == null) break;
					if (gs == m_pButtonSub[i, j].gameObject)
					{
						SetMenu(i, SUB_ARENA_REAL + i * SUB_ARENA_REAL + j);
					}
				}
			}
			
			// Friend
			int iBtn, iCell;
			// When gs is a button in a list cell, a visit is requested for the nickname at m_pList
			// index iBtn, and OnFriendVisit handles the reply.
			if (m_pListPanel.GetButtonByGO(gs, out iBtn, out iCell))
			{
				JCNetworkManager.Instance.SendUserVisiteReq(m_pList[iBtn].m_NickName, new JCCallbackFunc(OnFriendVisit));
			}
		}
		base.OnClick(gs);
	}
	
	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("RankingUI");
		return true;
	} 
	
	public override bool Update()
	{
		// fListHeight is how far the content can scroll, e.g. 50 cells of height 100 in a 400 clip
		// give 4600. Pulling the list past that point asks for the next page.
		float fListHeight = m_pListPanel.GetPanelCount() * m_pListPanel.GetCellHeight() - m_pListPanel.GetClipHeight();
		float fPosY = m_pListPanel.m_pOwnerDraggable.transform.localPosition.y - m_fListPanelY;
		if (fPosY > fListHeight && !m_bServerWait)
		{
			// With integer division, GetRow() of 10 gives page (10 - 1) / 5 + 1 = 2. Only pages up
			// to 10 that are newer than the last received page are requested.
			int iPage = (m_pListPanel.GetRow() - 1) / 5 + 1;
			if (iPage <= 10 && iPage > m_iPage)
			{
				// The type code follows whichever sort checkbox is ticked, using the same codes as
				// OnActivate; real-time arena always uses type 1.
				switch (m_iMenu)
				{
				case MENU_ARENA:
					switch (m_iSub)
					{
					case SUB_ARENA_REAL:	
						m_bServerWait = true;
						JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 1, iPage);
						break;
					case SUB_ARENA_WIN:	
						m_bServerWait = true;
						if (m_pCheckDaily.isChecked) JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 2, iPage);
						else if (m_pCheckWeekly.isChecked) JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 4, iPage);
						else if (m_pCheckMonthly.isChecked) JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 6, iPage);
						break;
					case SUB_ARENA_LOSE:	
						m_bServerWait = true;
						if (m_pCheckDaily.isChecked) JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 3, iPage);
						else if (m_pCheckWeekly.isChecked) JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 5, iPage);
						else if (m_pCheckMonthly.isChecked) JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 7, iPage);
						break;
					}
					break;
				case MENU_POWER:
					switch (m_iSub)
					{
					case SUB_POWER_ALL:	
						m_bServerWait = true;
						if (m_pCheckAll.isChecked) JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 40, iPage);
						else if (m_pCheckWarrior.isChecked) JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 41, iPage);
						else if (m_pCheckCrusader.isChecked) JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 42, iPage);
						else if (m_pCheckSorcerer.isChecked) JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 43, iPage);
						else if (m_pCheckAssassin.isChecked) JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 44, iPage);
						else if (m_pCheckPriest.isChecked) JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 45, iPage);
						break;
					}
					break;
				}
			}
		}

		// Runs every frame, whether or not a page was requested, so the drop animation and both
		// panels keep updating.
		UpdateMenu();
		m_pMenuPanel.UpdateAll(false);
		m_pListPanel.Update(this, false);
		
		return true;
    } 

	/// <summary>
	/// Network callback for every rank request. It clears the wait flag and, when sError is 0,
	/// rebuilds all list cells from m_pList, passing true only for the first cell. Page 1 refreshes
	/// with true and later pages with false. On an error the list is left as it was.
	/// </summary>
	public void OnRecv(short sError)
	{
		m_bServerWait = false;
		if (sError == 0)
		{
			m_pListPanel.ResetUICount(m_pList.Count, true);
			for (int i = 0; i < m_pList.Count; i++)
			{
				if (i == 0)	m_pListPanel.SetInfo(m_iSub, i, m_pList[i], true);
				else m_pListPanel.SetInfo(m_iSub, i, m_pList[i], false);
			}
			if (m_iPage == 1)
			{
				m_pListPanel.Refresh(true);
			}
			else
			{
				m_pListPanel.Refresh(false);
			}
		}
	}

	public void UpdateMenu()
	{
		// Once the gap has reached MENU_HEIGHT nothing is redone, until SetMenu resets the gap for
		// a new menu.
		if (m_fDropPosY == MENU_HEIGHT) return;
		m_pMenuPanel.Refresh(false);

		float posY = -38.0f;
		for (int i = 0; i < MENU_NUMBER; i++)
		{
			if (i == m_iMenu)
			{
				// The gap grows linearly over 0.1 seconds: 0.05 s after SetMenu it is 0.5 * 65 =
				// 32.5, and from 0.1 s on it is held at 65.
				float fTime = (Time.time - m_fDropTimer) / 0.1f;
				if (fTime < 1.0f)
				{
					m_fDropPosY = MENU_HEIGHT * fTime;
				}
				else
				{
					m_fDropPosY = MENU_HEIGHT;
				}

				SetXY(m_pButtonMain[i], 145.0f, posY);
				posY -= m_fDropPosY;

				// Sub buttons follow the gap, each SUB_HEIGHT lower. No step is taken after the
				// last sub, so posY ends at that sub's y.
				for (int j = 0; j < SUB_NUMBER; j++)
				{
					if (m_pButtonSub[i, j] == null) break;
					SetXY(m_pButtonSub[i, j], 145.0f, posY);
					if (j < SUB_NUMBER - 1)
					{
						if(m_pButtonSub[i, j + 1] != null) posY -= SUB_HEIGHT;
					}
				}
			}
			else
			{
				SetXY(m_pButtonMain[i], 145.0f, posY);
			}
		}
	}
	
	/// <summary>
	/// Selects a menu and sub code. When either has changed, it switches the side panels and sends
	/// page 1 of the matching rank type. It then lays out the buttons and sets their active or
	/// inactive sprites.
	/// </summary>
	public void SetMenu(int iMenu, int iSub)
	{
		if (m_iMenu != iMenu || m_iSub != iSub)
		{
			switch (iMenu)
			{
			case MENU_ARENA:
				m_pPanelPower.gameObject.SetActive(false);
				switch (iSub)
				{
				case SUB_ARENA_REAL:
					m_pPanelRecord.gameObject.SetActive(false);
					m_pPanelEmpty.gameObject.SetActive(true);
					
					// For win and lose, if Daily is already ticked the request is sent here; if
					// not, ticking it fires OnActivate, which sends the request instead. Real-time
					// arena always sends here, and ticks Daily while waiting so that toggle is ignored.
					m_bServerWait = true;
					JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 1, 1);
					if (!m_pCheckDaily.isChecked)
					{
						m_pCheckDaily.isChecked = true;
					}
					break;
				case SUB_ARENA_WIN:	
					m_pPanelRecord.gameObject.SetActive(true);
					m_pPanelEmpty.gameObject.SetActive(false);
					
					// If Daily is already ticked, the request is sent here with the same codes
					// OnActivate uses for Daily.
					if (m_pCheckDaily.isChecked)
					{
						m_bServerWait = true;
						JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 2, 1);
					}
					else
					{
						m_pCheckDaily.isChecked = true;
					}
					break;
				case SUB_ARENA_LOSE:	
					m_pPanelRecord.gameObject.SetActive(true);
					m_pPanelEmpty.gameObject.SetActive(false);
					
					if (m_pCheckDaily.isChecked)
					{
						m_bServerWait = true;
						JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 3, 1);
					}
					else
					{
						m_pCheckDaily.isChecked = true;
					}
					break;
				}
				break;
			case MENU_POWER:
				// Power shows its own panel and hides the other two, then requests type 40
				// whichever power sort box is ticked.
				m_pPanelPower.gameObject.SetActive(true);
				switch (iSub)
				{
				case SUB_POWER_ALL:	
					m_pPanelRecord.gameObject.SetActive(false);
					m_pPanelEmpty.gameObject.SetActive(false);
					
					m_bServerWait = true;
					JCNetworkManager.Instance.SendRankRecordReq(new JCCallbackFunc(OnRecv), 40, 1);
					break;
				}
				break;
			}
		}

		// A new menu in drop mode restarts the animation from a zero gap, so its first sub button
		// starts at the main button's y and UpdateMenu slides the subs down.
		if (m_iMenu != iMenu && m_bDropMode)
		{
			m_fDropTimer = Time.time;
			m_fDropPosY = 0.0f;
		}

		m_iMenu = iMenu;
		m_iSub = iSub;
		
		float posY = -38.0f;
		for (int i = 0; i < MENU_NUMBER; i++)
		{
			// Only the selected menu in drop mode is expanded, with a gold label, the active
			// sprite and visible sub buttons. Otherwise the main button shows its inactive sprite
			// and its subs are hidden, which is how a second click on the selected menu collapses
			// it.
			if (iMenu == i && m_bDropMode)
			{
				SetXY(m_pButtonMain[i], 145.0f, posY);
				posY -= m_fDropPosY;

				UISprite[] pSprite = m_pButtonMain[i].GetComponentsInChildren<UISprite>(true);
				for (int j = 0; j < pSprite.Length; j++)
				{
					if (pSprite[j].name == "ActiveSprite")
					{
						pSprite[j].gameObject.SetActive(true);
					}
					else if (pSprite[j].name == "DeactiveSprite")
					{
						pSprite[j].gameObject.SetActive(false);
					}
				}
				UILabel[] pLabel = m_pButtonMain[i].GetComponentsInChildren<UILabel>(true);
				for (int j = 0; j < pLabel.Length; j++)
				{
					if (pLabel[j].name == "MenuLabel")
					{
						pLabel[j].color = new Color32(255, 189, 41, 255);
					}
				}
				for (int j = 0; j < SUB_NUMBER; j++)
				{
					if (m_pButtonSub[i, j] == null) break;
					SetXY(m_pButtonSub[i, j], 145.0f, posY);
					if (j < SUB_NUMBER - 1)
					{
						if(m_pButtonSub[i, j + 1] != null) posY -= SUB_HEIGHT;
					}
					
					// The slot of the selected sub, e.g. 11 % 10 = 1, decides which sub button
					// shows ActiveSprite.
					int iSubMenu = m_iSub % 10;
					pSprite = m_pButtonSub[i, j].GetComponentsInChildren<UISprite>(true);
					for (int k = 0; k < pSprite.Length; k++)
					{
						if (pSprite[k].name == "ActiveSprite")
						{
							if (iSubMenu == j)
							{
								pSprite[k].gameObject.SetActive(true);
							}
							else
							{
								pSprite[k].gameObject.SetActive(false);
							}
						}
						else if (pSprite[k].name == "DeactiveSprite")
						{
							if (iSubMenu == j)
							{
								pSprite[k].gameObject.SetActive(false);
							}
							else
							{
								pSprite[k].gameObject.SetActive(true);
							}
						}
					}
					m_pButtonSub[i, j].gameObject.SetActive(true);
				}
			}
			else
			{
				SetXY(m_pButtonMain[i], 145.0f, posY);

				UISprite[] pSprite = m_pButtonMain[i].GetComponentsInChildren<UISprite>(true);
				for (int j = 0; j < pSprite.Length; j++)
				{
					if (pSprite[j].name == "ActiveSprite")
					{
						pSprite[j].gameObject.SetActive(false);
					}
					else if (pSprite[j].name == "DeactiveSprite")
					{
						pSprite[j].gameObject.SetActive(true);
					}
				}
				for (int j = 0; j < SUB_NUMBER; j++)
				{
					if (m_pButtonSub[i, j] == null) break;
					m_pButtonSub[i, j].gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Stores one received page. Page 1 replaces the list with all iCount records, while later
	/// pages skip pRecord[0] and append the rest. For example, 50 records on page 1 and then 51 on
	/// page 2 leave 100 in m_pList. pRecord must hold at least iCount entries, and m_iCount is
	/// added to on each call without being reset here.
	/// </summary>
	public void SetData(int iRankType, int iPage, RANKRECORD[] pRecord, int iCount)
	{
		m_iType = iRankType;
		m_iPage = iPage;

		if (iPage == 1)
		{
			m_pList.Clear();
			m_iCount += iCount;
			for (int i = 0; i < iCount; i++)
			{
				m_pList.Add(pRecord[i]);
			}
		}
		else
		{
			m_iCount += iCount - 1;
			for (int i = 1; i < iCount; i++)
			{
				m_pList.Add(pRecord[i]);
			}
		}
    }
	
	/// <summary>
	/// Reply to the visit request: a non-zero error is logged and nothing else happens, while on
	/// success the lobby UI is hidden and VisitUI is opened.
	/// </summary>
	public void OnFriendVisit (short sError)
    {
        if (sError != 0)
        {
            DataManager.Log("FriendUI.OnFriendVisit " + sError);
            return;
        }
        
        LobbyUI pLobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        pLobby.SetActive(false);
        
        UIManager.Instance().AddUI("VisitUI", new UICallback(OnFriendUI), 0);
    }
    
    /// <summary>
    /// Callback given to VisitUI; it does nothing with the result.
    /// </summary>
    public void OnFriendUI(UIBase pUI, int iSel)
    {

    }
}
