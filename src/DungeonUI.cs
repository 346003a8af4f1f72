/*
 * Shows up to five normal dungeon groups as tabs with detail panels, plus a scrolling list of the
 * selected group's levels. InitUI finds the tabs, panels and list by child name and calls
 * Refresh(true), which picks the first group whose state is 1. Tab clicks call SettingDungeonInfo,
 * which moves m_Sel and rebuilds the level list into m_pLstDungeonInfo. A level click is checked
 * against user level, state, play count and cooldown before DungeonStartUI opens, and its callback
 * passes the chosen DungeonInfo by list index. Update rewrites counts and timers each frame and
 * runs the close countdown that CloseUI starts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class DungeonUI : UIBase
{
    /// <summary>
    /// One past the highest group index from 0 to 4 that has group data, so gaps count: data for
    /// groups 0, 1 and 3 gives 4. It sizes the label arrays and bounds every per-group loop.
    /// </summary>
    private int					    m_iDungeonCount         = 0;
    private	GameObject[]		    m_pDungeonButtons       = new GameObject[5];
    private	UIButton[]			    m_pDungeonTapButtons	= new UIButton[5];
    /// <summary>
    /// Selected group index; it stays -1 until Refresh(true) finds an open group.
    /// </summary>
    private	int					    m_Sel                   = -1;
    private	UILabel[]			    m_pPlayCountLabel;
    private	UILabel[]			    m_pRemainTimeLabel;
    /// <summary>
    /// Latches true on the first expiry seen in Update and is never reset, so a timer-driven
    /// Refresh(false) runs at most once per instance.
    /// </summary>
    private bool                    m_bTimeOut              = false;
    /// <summary>
    /// Frames left before removal. While it is above zero, clicks are ignored and CloseUI does
    /// nothing more.
    /// </summary>
    protected int					m_iCloseCount			= 0;
    /// <summary>
    /// Stays null when no child is named MenuPanel; RefreshLevelList and Update then skip the level
    /// list.
    /// </summary>
    private	DragPanel			    m_pLevelDragPanel	    = null;
    public	GameObject			    m_pButtonOpenDungeon;
    /// <summary>
    /// Levels of the selected group in dictionary enumeration order. List position i matches panel
    /// i and the iSel passed to DungeonStartUI.
    /// </summary>
    private	List<DungeonInfo>	    m_pLstDungeonInfo	    = new List<DungeonInfo>();


    public DungeonUI() {}

	public override void InitUI()
	{
		base.InitUI();
        // Without a parent nothing is built, and the label arrays stay null.
        if (m_pParent == null)
            return;
        
        MakeDungeonListPanel();
	}
    public override void Create()
    {
        base.Create();

        // Adds MaterialDungeonselUI only when IsSetView asks for it and it is not already open.
        if (IsSetView("MaterialDungeonselUI"))
        {
            MaterialDungeonselUI pUi = UIManager.Instance().GetUI("MaterialDungeonselUI") as MaterialDungeonselUI;
            if (pUi == null)
                UIManager.Instance().AddUI("MaterialDungeonselUI", UICallback_MaterialDungeonselUI);
        }
    }

    /// <summary>
    /// Sets the new window up, then hides it at once and resets its parent's fade.
    /// </summary>
    private void UICallback_MaterialDungeonselUI(UIBase pUi, int iSel)
    {
        MaterialDungeonselUI pMaterialUi = pUi as MaterialDungeonselUI;
        if (pMaterialUi != null)
        {
            pMaterialUi.SettingWindow();
            pMaterialUi.SetActive(false);
            UIManager.Instance().ResetUIFade(pMaterialUi.GetParentUI());
        }
    }

	public void MakeDungeonListPanel()
	{	
		m_iDungeonCount = 0;
		// The count ends one past the last group found, not at the number of groups found.
		for (int i = 0; i < 5; ++i)
		{
			if (DataManager.Instance().GetDungeonGroupInfo(i) != null)
				m_iDungeonCount = i + 1;
		}
		// A single pass over every descendant, inactive ones included, matches each child against
		// all five slot names.
		Transform[] pChildTr = m_pParent.GetComponentsInChildren<Transform>(true);
		for ( int i = 0; i < pChildTr.Length; ++i )
		{ 
			for (int j = 0; j < 5; ++j)
			{
				if (m_pDungeonButtons[j] != null)
					continue;

			    // Names are 1-based: DungeonInfo1 fills slot 0 and DungeonTab3 fills slot 2.
			    if (pChildTr[i].name == "DungeonInfo" + (j + 1))
					m_pDungeonButtons[j] = pChildTr[i].gameObject;
				else if (pChildTr[i].name == "DungeonTab" + (j + 1))
					m_pDungeonTapButtons[j] = pChildTr[i].gameObject.GetComponent<UIButton>();
			}

            // The level list uses a single button template, ItemButton1.
            if( pChildTr[i].name == "MenuPanel" )
            {
                m_pLevelDragPanel = new DragPanel();
                m_pLevelDragPanel.Create(pChildTr[i].gameObject);
                m_pLevelDragPanel.SettingButtonCnt(1);
                m_pLevelDragPanel.SettingButtonInfo(0, "ItemButton1");
            }
		}

		m_pPlayCountLabel		= new UILabel[m_iDungeonCount];
        m_pRemainTimeLabel      = new UILabel[m_iDungeonCount];
		Refresh(true);
	}
	/// <summary>
	/// With bFirst false, only texts and tabs update; panel visibility and m_Sel stay as they are.
	/// </summary>
	public void Refresh(bool bFirst)
	{
		for (int i = 0; i < m_iDungeonCount; ++i)
		{
			if (m_pDungeonButtons[i] == null)
				continue;
			
			SetDungeonInfo(m_pDungeonButtons[i], i);

			if (bFirst)
			{
				// The first open group wins when nothing is selected, and a preset m_Sel stays
				// only if its group is open. Example: states 0, 1, 1 with m_Sel -1 select group 1
				// and hide group 2, because m_Sel is no longer below zero.
				if ( (m_Sel < 0 || m_Sel == i) && JCNetworkManager.Instance.m_DungeonData.m_DungeonState[i] == 1 )
				{
					m_Sel = i;
					m_pDungeonButtons[i].SetActive(true);
					m_pButtonOpenDungeon = m_pDungeonButtons[i];
				}
				else
				{
					m_pDungeonButtons[i].SetActive(false);
				}
			}
			SetDungeonTap(i);
		}
        RefreshLevelList(m_Sel);
	}

    /// <summary>
    /// iDungeonCount is used as the group index, and out-of-range or missing tabs are skipped. A
    /// tab is enabled when its state is 1 and shows DungeonInfoActive or DungeonInfoDeactive to
    /// match. LightSprite lights only for the selected group.
    /// </summary>
    public void SetDungeonTap(int iDungeonCount)
    {
        if (m_pDungeonTapButtons == null || m_pDungeonTapButtons.Length <= iDungeonCount)
            return;

        if (m_pDungeonTapButtons[iDungeonCount] == null)
            return;
        UIButton pTap = m_pDungeonTapButtons[iDungeonCount];
        
        Transform[] pChildTr = pTap.GetComponentsInChildren<Transform>(true);

		if (JCNetworkManager.Instance.m_DungeonData.m_DungeonState[iDungeonCount] == 1)
			pTap.EnableButton(true);
		else
			pTap.EnableButton(false);

		for (int i = 0; i < pChildTr.Length; ++i)
		{
            if( pChildTr[i].name == "DungeonInfoActive" )
			{   
				if (JCNetworkManager.Instance.m_DungeonData.m_DungeonState[iDungeonCount] == 1)
					pChildTr[i].gameObject.SetActive(true);
				else
					pChildTr[i].gameObject.SetActive(false);
			}
			else if (pChildTr[i].name == "DungeonInfoDeactive")
			{
				if (JCNetworkManager.Instance.m_DungeonData.m_DungeonState[iDungeonCount] != 1)
					pChildTr[i].gameObject.SetActive(true);
				else
					pChildTr[i].gameObject.SetActive(false);
			}
			else if (pChildTr[i].name == "LightSprite")
			{
				if ( iDungeonCount == m_Sel )
					pChildTr[i].gameObject.SetActive(true);
				else
					pChildTr[i].gameObject.SetActive(false);
			}
		}
    }

	/// <summary>
	/// m_Sel is set first so SetDungeonTap lights the new tab, and only panel iSel stays visible
	/// and rebuilds the level list. An iSel outside the group range hides every panel and leaves
	/// the list as it was.
	/// </summary>
	public void SettingDungeonInfo(int iSel)
	{
		m_Sel = iSel;
		for (int i = 0; i < m_iDungeonCount; ++i)
		{
			if (m_pDungeonButtons[i] == null)
				continue;
			
			SetDungeonInfo(m_pDungeonButtons[i], i);
			SetDungeonTap(i);
			if (i == iSel)
			{
				m_pDungeonButtons[i].SetActive(true);
				m_pButtonOpenDungeon = m_pDungeonButtons[i];
				RefreshLevelList(m_Sel);
			}
			else
			{
                m_pDungeonButtons[i].SetActive(false);
			}
		}
		RefreshUIPanels();
	}

    /// <summary>
    /// Filters every DungeonInfo by m_Group equal to iSel, resizes and repositions the drag panel
    /// for that count, then styles each panel from its entry.
    /// </summary>
    public void RefreshLevelList(int iSel)
    {
        if (m_pLevelDragPanel == null)
            return;

        Dictionary<int, DungeonInfo> pDDic = DataManager.Instance().GetDungeonDic();
        m_pLstDungeonInfo.Clear();

        foreach (DungeonInfo pInfo in pDDic.Values)
        {
            if (iSel == pInfo.m_Group)
            {
                m_pLstDungeonInfo.Add(pInfo);
            }
        }

        m_pLevelDragPanel.ResetUICount(m_pLstDungeonInfo.Count);
        m_pLevelDragPanel.Reposition(true);

        // RefreshUIPanel
        for (int i = 0; i < m_pLevelDragPanel.GetPanelCount(); ++i)
        {
            // Panel i reads list entry i, so GetPanelCount must not exceed the count set by
            // ResetUICount.
            DungeonInfo did = m_pLstDungeonInfo[i];
            PanelItemInfo pinfo = m_pLevelDragPanel.GetPanel(i);
            if (did == null || pinfo.pPanelRootObj == null)
                continue;

            Transform[] childTr = pinfo.pPanelRootObj.GetComponentsInChildren<Transform>(true);
            
            for (int j = 0; j < childTr.Length; ++j)
            {
                UILabel plbl = null;
                UISprite pSp = null;
                UIButton pUi = null;

                // Each child is handled by the first of UILabel, UISprite or UIButton it carries.
                if ((plbl = childTr[j].GetComponent<UILabel>()) != null)
                {
                    switch (plbl.name)
                    {
                        case "MenuLabel":
                            {
                                // Levels are numbered by list position, not m_Index. The third
                                // entry needing level 20 reads as the DungeonLevel text, 3, then
                                // the Word_LV text and 20 in brackets.
                                string ptname = string.Format("{0} {1} ({2}{3})", DataManager.Instance().GetGameText("DungeonLevel"), i + 1, DataManager.Instance().GetGameText("Word_LV"), did.m_UserLevel);
                                plbl.text = ptname;
                            }
                            break;
                    }
                }
                else if ((pSp = childTr[j].GetComponent<UISprite>()) != null)
                {
                    switch (pSp.name)
                    {
                        case "ActiveSprite":
                            // ActiveSprite needs group state 1 and a required level no higher than
                            // the user's. DeactiveSprite uses the exact negation, so exactly one
                            // of the two shows: at user level 15, a level needing 20 shows
                            // DeactiveSprite.
                            if (JCNetworkManager.Instance.m_DungeonData.m_DungeonState[iSel] == 1 && did.m_UserLevel <= JCNetworkManager.Instance.m_UserLevel)
                                pSp.gameObject.SetActive(true);
                            else
                                pSp.gameObject.SetActive(false);
                            break;
                        case "DeactiveSprite":
                            if (JCNetworkManager.Instance.m_DungeonData.m_DungeonState[iSel] != 1 || did.m_UserLevel > JCNetworkManager.Instance.m_UserLevel)
                                pSp.gameObject.SetActive(true);
                            else
                                pSp.gameObject.SetActive(false);
                            break;
                    }
                }
                else if ((pUi = childTr[j].GetComponent<UIButton>()) != null)
                {
                    switch (pUi.name)
                    {
                        case "ItemButton1":
                            // The button follows the same rule as ActiveSprite.
                            if (JCNetworkManager.Instance.m_DungeonData.m_DungeonState[iSel] == 1 && did.m_UserLevel <= JCNetworkManager.Instance.m_UserLevel)
                                pUi.EnableButton(true);
                            else
                                pUi.EnableButton(false);
                            break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Caches the group's labels into the arrays by group index, so iDungeonCount must be below
    /// m_iDungeonCount.
    /// </summary>
    public void SetDungeonInfo(GameObject pUI, int iDungeonCount)
    {
        if (pUI == null)
            return;

        DungeonGroupInfo pInfo = DataManager.Instance().GetDungeonGroupInfo(iDungeonCount);

        Transform[] childTr = pUI.GetComponentsInChildren<Transform>(true);
        UILabel[] initlbl = pUI.GetComponentsInChildren<UILabel>(true);

        // Transform
        for (int i = 0; i < childTr.Length; ++i)
        {
            if (childTr[i].name == "DungeonInfoActive")
            {
                if (JCNetworkManager.Instance.m_DungeonData.m_DungeonState[iDungeonCount] == 1)
                    childTr[i].gameObject.SetActive(true);
                else
                    childTr[i].gameObject.SetActive(false);
            }
            else if (childTr[i].name == "DungeonInfoDeactive")
            {
                if (JCNetworkManager.Instance.m_DungeonData.m_DungeonState[iDungeonCount] != 1)
                    childTr[i].gameObject.SetActive(true);
                else
                    childTr[i].gameObject.SetActive(false);
            }
        }

        // Label
        for (int i = 0; i < initlbl.Length; ++i)
        {
            if (initlbl[i].name == "PlayCountLabel")
            {
                m_pPlayCountLabel[iDungeonCount] = initlbl[i];
                if (JCNetworkManager.Instance.m_DungeonData.m_DungeonState[iDungeonCount] == 1)
                {
                    // Play count text is written only for open groups; the time label is filled
                    // each frame by SetRemainTime.
                    SetPlayCountLabel(iDungeonCount);
                }
            }
            else if (initlbl[i].name == "DungeonTimeLabel")
            {
                m_pRemainTimeLabel[iDungeonCount] = initlbl[i];
            }
            else if (initlbl[i].name == "DungeonNameLabel" && pInfo != null)
            {
                // pInfo is null for groups with no data below m_iDungeonCount; their texts are
                // left as they are.
                initlbl[i].text = pInfo.m_Name;
            }
            else if (initlbl[i].name == "DungeonEnemyLabel" && pInfo != null)
            {
                initlbl[i].text = pInfo.m_EnemyDesc;
            }
            else if (initlbl[i].name == "DungeonInfoLabel" && pInfo != null)
            {
                initlbl[i].text = pInfo.m_Desc;
            }
        }
    }

    /// <summary>
    /// Hands this screen to the RuleUI so it can refer back to it.
    /// </summary>
    public void Callback_RuleUI(UIBase pUi, int nSel)
    {
        if (pUi == null)
            return;

        RuleUI pRuleUI = (RuleUI)pUi;
        pRuleUI.SettingMainUI(this);
    }

	/// <summary>
	/// A tab click on an open group switches the selection and returns; a closed tab falls through
	/// to the level lookup. A level click below the required user level is ignored silently.
	/// Otherwise it goes through the same state, count and cooldown checks as
	/// DungeonStartUI.StartBattle, but every error popup here has no callback.
	/// </summary>
	public override	void OnClick(GameObject gs)
	{
		if (m_iCloseCount > 0)
			return;

		if (gs.name == "CloseButton")
		{
			CloseUI();
		}
        else if( gs.name == "RuleButton" )
        {
            UIManager.Instance().AddUI("RuleUI", Callback_RuleUI);
        }
		else
		{
			for (int i = 0; i < 5; ++i)
			{   
				if (m_pDungeonTapButtons[i] != null && gs == m_pDungeonTapButtons[i].gameObject)
				{
					if (JCNetworkManager.Instance.m_DungeonData.m_DungeonState[i] == 1)
					{
						SettingDungeonInfo(i);
						return;
					}
				}
			}
            
            int iSel                = -1;
            int iSubSel             = -1;
            string strErrorDesc     = string.Empty; 
            // iSel from GetButtonByGO is the list position. It indexes m_pLstDungeonInfo and is
            // also the param handed to DungeonStartUI_Callback.
            if (m_pLevelDragPanel.GetButtonByGO(gs, out iSel, out iSubSel) )
            {
                bool bSendCheck         = false;
                DungeonInfo pInfo       = m_pLstDungeonInfo[iSel];

                if(pInfo.m_UserLevel > JCNetworkManager.Instance.m_UserLevel) 
                    return;


                if (JCNetworkManager.Instance.m_DungeonData.m_DungeonState[m_Sel] == 1)
				{
					bSendCheck = true;
					if (JCNetworkManager.Instance.m_DungeonData.m_DungeonPlayCount[m_Sel] > 0)
					{
						if (DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_DungeonData.m_DungeonPlayTime[m_Sel]) > 0)
						{
							bSendCheck = false;
							strErrorDesc	= DataManager.Instance().GetGameText("EErrorType_DungeonPlayTime");
						}
					}
					else
					{
						bSendCheck = false;
						strErrorDesc	= DataManager.Instance().GetGameText("EErrorType_DungeonPlayCount");
					}
				}
				else
				{
					strErrorDesc	= DataManager.Instance().GetGameText("EErrorType_DungeonClose");
				}

                if (bSendCheck)
                {
                    // The stage is set before the start screen opens.
                    JCNetworkManager.Instance.SetSelStage(m_pLstDungeonInfo[iSel].m_Index);
                    UIManager.Instance().AddUI("DungeonStartUI", DungeonStartUI_Callback, iSel);
                }
                else
                {
                    UIManager.Instance().OpenPopup(null, null, strErrorDesc, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
                }
                return;
            }
        }
    }

	/// <summary>
	/// Passes the level at list position iSel with daily set false, then hides the DungeonUI
	/// registered under that name.
	/// </summary>
	public void		DungeonStartUI_Callback(UIBase	pUI,  int iSel)
	{
        ((DungeonStartUI)pUI).SetInfo(m_pLstDungeonInfo[iSel], false);
        DungeonUI pDungeonUi = UIManager.Instance().GetUI("DungeonUI") as DungeonUI;
        if (pDungeonUi != null)
            pDungeonUi.SetActive(false);
	}
	
	/// <summary>
	/// Starts a five-frame countdown and shows the lobby at once; Update removes this UI when the
	/// count runs out. Calls during the countdown return true without restarting it.
	/// </summary>
	public override bool		CloseUI()
	{
		if (m_iCloseCount > 0)
			return true;
		
		m_iCloseCount			= 5;
        LobbyUI pLobbyUi        = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        if( pLobbyUi != null )
            pLobbyUi.SetActive(true);
        return true;
	}
	
	public void	OnDungeonSelUI(UIBase	pUI, int iSel)
	{
        DungeonSelUI pSel = pUI as DungeonSelUI;
        if (pSel == null)
            return;
        
        pSel.SetDungeonList(iSel);
	}
	
	public override bool Update()
	{
		int i = 0;
		bool bTimeOut = false;
		for (i = 0; i < m_iDungeonCount; ++i)
		{
			// Groups without a cached play count label are skipped, their timer included.
			if (m_pPlayCountLabel[i] == null)
				continue;
			
			SetPlayCountLabel(i);
			if (SetRemainTime(i))
				bTimeOut = true;
		}
        
        // Only the first frame with any expired timer refreshes the groups.
        if (!m_bTimeOut && bTimeOut)
        {
            Refresh(false);
            m_bTimeOut = true;
        }

		// CloseUI sets 5, so RemoveUI runs on the fifth Update after it. That frame returns false
		// and skips the drag panel.
		if (m_iCloseCount > 0)
		{
			--m_iCloseCount;
			if (m_iCloseCount <= 0)
			{
				UIManager.Instance().RemoveUI("DungeonUI");
			    return false;
			}
		}

        if (m_pLevelDragPanel != null)
            m_pLevelDragPanel.Update();

		return true;
	}

	/// <summary>
	/// Only open groups are touched. With plays left, the text is EnterToday filled with the count
	/// and 5, and the RemainTime text is appended while cooldown remains; with none left it becomes
	/// DEnterFailed.
	/// </summary>
	public void SetPlayCountLabel(int iCount)
	{
		if (JCNetworkManager.Instance.m_DungeonData.m_DungeonState[iCount] == 1)
		{
			if (JCNetworkManager.Instance.m_DungeonData.m_DungeonPlayCount[iCount] > 0)
			{
				string strDesc = DataManager.Instance().GetGameText("EnterToday");
				if (strDesc != null)
                    m_pPlayCountLabel[iCount].text = string.Format(strDesc, JCNetworkManager.Instance.m_DungeonData.m_DungeonPlayCount[iCount], 5);
                
				if (DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_DungeonData.m_DungeonPlayTime[iCount]) > 0)
				{
					strDesc = DataManager.Instance().GetGameText("RemainTime");
					if (strDesc != null)
					{
						m_pPlayCountLabel[iCount].text += string.Format(strDesc, DataManager.Instance().GetRemainTimeString(JCNetworkManager.Instance.m_DungeonData.m_DungeonPlayTime[iCount]));
					}
				}
			}
			else
			{
				m_pPlayCountLabel[iCount].text	= DataManager.Instance().GetGameText("DEnterFailed");
			}
		}
	}

	/// <summary>
	/// Returns true once the group's change time has no time left, and false when there is no time
	/// label. Open groups show DungeonEndTime with the [ffffff] colour tag, others DungeonOpenTime
	/// with [808080].
	/// </summary>
	public bool SetRemainTime(int iCount)
	{
		bool bTimeOut				= false;
		if (m_pRemainTimeLabel[iCount] != null)
		{
			if (DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_DungeonData.m_DungeonChangeTime[iCount]) <= 0)
				bTimeOut = true;

			string strTime			= DataManager.Instance().GetRemainTimeString(JCNetworkManager.Instance.m_DungeonData.m_DungeonChangeTime[iCount]);
			string strDesc			= null;
			if (JCNetworkManager.Instance.m_DungeonData.m_DungeonState[iCount] == 1)
				strDesc				= DataManager.Instance().GetGameText("DungeonEndTime");
			else
				strDesc				= DataManager.Instance().GetGameText("DungeonOpenTime");
			if (strDesc != null)
			{
				strTime				= string.Format(strDesc, strTime);
			}
		
			if (JCNetworkManager.Instance.m_DungeonData.m_DungeonState[iCount] == 1)
				m_pRemainTimeLabel[iCount].text = "[ffffff]" + strTime;
			else
				m_pRemainTimeLabel[iCount].text = "[808080]" + strTime;
		}
	

		return bTimeOut;
	}
}
