/*
 * Drives the panel shown to a player with no guild. It has three tabbed drag lists (recommended,
 * ranking, invitations), a guild-name search box, and join, accept and reject actions. The active
 * tab in m_eActivateSel picks which DragPanel and which JCNetworkManager guild list every method
 * works on. Update is called each frame: it fills only the rows that have scrolled into view, and
 * asks for the next page once the last row is filled. Join, search and reject send network
 * requests whose callbacks refresh lists, open popups, or switch GuildUI to the member panel once
 * a guild is joined.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildNone
{
    private GameObject m_pParent;
    /// <summary>
    /// One drag list, checkbox, load flag and reposition flag per tab, indexed by EGuildNone.
    /// </summary>
    private DragPanel[] m_pDragPanel = new DragPanel[(int)(EGuildNone.eNoneMax)];
    private bool[] m_bDataLoad = new bool[(int)(EGuildNone.eNoneMax)];
    private UICheckbox[] m_pPanelCheckbox = new UICheckbox[(int)(EGuildNone.eNoneMax)];
    private EGuildNone m_eActivateSel = EGuildNone.E_SortRecommend;

    /// <summary>
    /// Page counter and "an entry was removed" flag per list, indexed by EGUILDSUMMARY rather than
    /// by tab.
    /// </summary>
    private int[] m_nPage = new int[(int)EGUILDSUMMARY.E_MAXCNT];
    private bool[] m_bDelSel = new bool[(int)EGUILDSUMMARY.E_MAXCNT];
    private bool[] m_bReposition = new bool[(int)(EGuildNone.eNoneMax)];
 
    /// <summary>
    /// Row index of the last clicked list button; JCRecvFunc_InviteGuildDelete uses it for a range
    /// check.
    /// </summary>
    private int m_nSelectSlot;
    private int m_nSelectGuildJoinType;

    private GuildData m_pGuildInfoUI_Info = null;

    // GuildSearchButton
    private UIInput m_pGuildSearchButton = null;
    private string m_pSerchGuildName = null;
    private string m_pJoinGuildName = null;
    private string m_pDeleteGuildName = null;

    /// <summary>
    /// Set once Update has applied the search box's default text, so that only happens one time.
    /// </summary>
    private bool m_bInputLabelSetting;

    public void Create(GameObject pParent)
    {
        m_pParent = pParent;
        if (m_pParent == null)
        {
            return;
        }

        // Finds the three list roots, the search input and the tab checkboxes by child name;
        // children with other names are ignored.
        Transform[] pTransformList = m_pParent.GetComponentsInChildren<Transform>(true);
        foreach (Transform pTransform in pTransformList)
        {
            switch (pTransform.name)
            {
                case "RecommendPanel":
                    {
                        m_pDragPanel[(int)EGuildNone.E_SortRecommend] = new DragPanel();
                        m_pDragPanel[(int)EGuildNone.E_SortRecommend].Create(pTransform.gameObject);
                        {
                            // 그룹에서 컨트롤할 기본 버튼은 있어야함.
                            m_pDragPanel[(int)EGuildNone.E_SortRecommend].SettingButtonCnt((int)EGuildNone.eNoneMax - 1);

                            m_pDragPanel[(int)EGuildNone.E_SortRecommend].SettingIconCnt(1, "GuildIcon");

                            m_pDragPanel[(int)EGuildNone.E_SortRecommend].SettingButtonInfo((int)EGuildNoneButtonIdx.E_INFO, "InfoButton");
                            m_pDragPanel[(int)EGuildNone.E_SortRecommend].SettingButtonInfo((int)EGuildNoneButtonIdx.E_JOIN, "JoinButton");

                            m_pDragPanel[(int)EGuildNone.E_SortRecommend].ResetUICount(0, true);
                            m_pDragPanel[(int)EGuildNone.E_SortRecommend].SetIconName("guildbanner/icon_");
                        }
                    }
                    break;
                case "RankingPanel":
                    {
                        m_pDragPanel[(int)EGuildNone.E_SortRanking] = new DragPanel();
                        m_pDragPanel[(int)EGuildNone.E_SortRanking].Create(pTransform.gameObject);
                        {
                            // 그룹에서 컨트롤할 기본 버튼은 있어야함.
                            m_pDragPanel[(int)EGuildNone.E_SortRanking].SettingButtonCnt((int)EGuildNone.eNoneMax - 1);

                            m_pDragPanel[(int)EGuildNone.E_SortRanking].SettingIconCnt(1, "GuildIcon");

                            m_pDragPanel[(int)EGuildNone.E_SortRanking].SettingButtonInfo((int)EGuildNoneButtonIdx.E_INFO, "InfoButton");
                            m_pDragPanel[(int)EGuildNone.E_SortRanking].SettingButtonInfo((int)EGuildNoneButtonIdx.E_JOIN, "JoinButton");
                            m_pDragPanel[(int)EGuildNone.E_SortRanking].ResetUICount(0, true);
                            m_pDragPanel[(int)EGuildNone.E_SortRanking].SetIconName("guildbanner/icon_");
                        }
                    }
                    break;
                case "AcceptPanel":
                    {
                        m_pDragPanel[(int)EGuildNone.E_SortAccept] = new DragPanel();
                        m_pDragPanel[(int)EGuildNone.E_SortAccept].Create(pTransform.gameObject);
                        {
                            // 그룹에서 컨트롤할 기본 버튼은 있어야함.
                            m_pDragPanel[(int)EGuildNone.E_SortAccept].SettingButtonCnt((int)EGuildNoneButtonIdx.E_JOIN_DELETE + 1);

                            m_pDragPanel[(int)EGuildNone.E_SortAccept].SettingIconCnt(1, "GuildIcon");

                            m_pDragPanel[(int)EGuildNone.E_SortAccept].SettingButtonInfo((int)EGuildNoneButtonIdx.E_INFO, "InfoButton");
                            m_pDragPanel[(int)EGuildNone.E_SortAccept].SettingButtonInfo((int)EGuildNoneButtonIdx.E_JOIN, "AcceptButton");
                            m_pDragPanel[(int)EGuildNone.E_SortAccept].SettingButtonInfo((int)EGuildNoneButtonIdx.E_JOIN_DELETE, "DeleteButton");

                            m_pDragPanel[(int)EGuildNone.E_SortAccept].ResetUICount(0, true);
                            m_pDragPanel[(int)EGuildNone.E_SortAccept].SetIconName("guildbanner/icon_");
                        }
                    }
                    break;
                case "GuildSearchButton":
                    m_pGuildSearchButton = pTransform.gameObject.GetComponent<UIInput>();
                    // Pressing enter in the search box runs GuildSearchButton_OnSubmit.
                    m_pGuildSearchButton.onSubmit = this.GuildSearchButton_OnSubmit;
                    break;
                case "SortRecommend":
                    m_pPanelCheckbox[(int)EGuildNone.E_SortRecommend] = pTransform.GetComponent<UICheckbox>();
                    break;
                case "SortRanking":
                    m_pPanelCheckbox[(int)EGuildNone.E_SortRanking] = pTransform.GetComponent<UICheckbox>();
                    break;
                case "SortAccept":
                    m_pPanelCheckbox[(int)EGuildNone.E_SortAccept] = pTransform.GetComponent<UICheckbox>();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Returns true and shows a popup when the name is longer than 14 characters: 14 passes and 15
    /// is rejected. The popup uses a built-in text when the game text lookup gives nothing.
    /// </summary>
    private bool PopUpGuilNameOver(string inputString)
    {
        if (inputString.Length > 14)
        {
            string str = DataManager.Instance().GetGameText("GuildUI_GuildNameLengthOver");
            if (string.IsNullOrEmpty(str))
            {
                str = "길드명은 {0}자를 넘을 수 없습니다.";
            }

            UIManager.Instance().OpenPopup( null, null, string.Format(str, 14), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Empty input sends nothing. Otherwise the active tab's rows are cleared and marked for
    /// reposition before the search request is sent.
    /// </summary>
    public void GuildSearchButton_OnSubmit(string inputString)
    {
        if (!PopUpGuilNameOver(inputString))
        {
            m_pSerchGuildName = inputString;

            if (m_pSerchGuildName != null && m_pSerchGuildName.Length > 0)
            {
                m_pDragPanel[(int)m_eActivateSel].ResetUICount(0);
                m_bReposition[(int)m_eActivateSel] = true;

                GuildUI.Instance().SeachGuildInfo(m_pSerchGuildName);
            }
        }
    }

    /// <summary>
    /// Only marks the tab for reposition; the next Refresh in Update_DragPanel applies it.
    /// </summary>
    public void Reset(EGuildNone eIdx)
    {
        m_bReposition[(int)eIdx] = true;
    }

    public void Init(EGuildNone eIdx)
    {
        // A fresh array clears every tab's loaded flag, so Menu_PanelChange requests data again
        // the first time each tab is shown.
        m_bDataLoad = new bool[(int)(EGuildNone.eNoneMax)];

        // An unchecked tab box is set to checked; when it is already checked, the panel change is
        // made here directly.
        if (m_pPanelCheckbox[(int)eIdx].isChecked == false)
        {
            m_pPanelCheckbox[(int)eIdx].Set(true);
        }
        else
        {
            Menu_PanelChange(eIdx);
        }
    }

    /// <summary>
    /// Fills the active tab's list from the matching JCNetworkManager list and max page. Returns
    /// true in every case.
    /// </summary>
    public bool Update_DragPanel()
    {
        int nGuildInfoIdx = 0;

        DragPanel Panel = m_pDragPanel[(int)m_eActivateSel];
        List<GuildData> lstGuildInfo = null;

        int nMaxPage = 0;

        switch (m_eActivateSel) 
        {
            case EGuildNone.E_SortRanking:
                lstGuildInfo = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_RANK];
                nMaxPage = JCNetworkManager.Instance.m_nGuildInfoMaxPage[(int)EGUILDSUMMARY.E_RANK];

                nGuildInfoIdx = (int)EGUILDSUMMARY.E_RANK;
                break;
            case EGuildNone.E_SortAccept:
                lstGuildInfo = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_INVITE];
                nMaxPage = JCNetworkManager.Instance.m_nGuildInfoMaxPage[(int)EGUILDSUMMARY.E_INVITE];

                nGuildInfoIdx = (int)EGUILDSUMMARY.E_INVITE;
                break;
            case EGuildNone.E_SortRecommend:
                lstGuildInfo = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_RECOMMEND];
                nMaxPage = JCNetworkManager.Instance.m_nGuildInfoMaxPage[(int)EGUILDSUMMARY.E_RECOMMEND];

                nGuildInfoIdx = (int)EGUILDSUMMARY.E_RECOMMEND;
                break;
            default:
                break;
        }

        if (lstGuildInfo == null)
        {
            return true;
        }

        // After a reject removed an entry, rows are resized to the shortened list and all are
        // marked unset, so every visible row is drawn again.
        if (m_bDelSel[nGuildInfoIdx])
        {
            Panel.ResetUICount(lstGuildInfo.Count, true);
            for (int i = 0; i < Panel.GetPanelCount(); i++)
            {
                if (Panel.GetItem(i) != null)
                    Panel.GetItem(i).bSettingUI = false;
            }
            m_bDelSel[nGuildInfoIdx] = false;
        }

        {
            // More entries than rows means a new page has arrived: the page number is copied, rows
            // are added, and the pending reposition is applied once.
            if (Panel.GetPanelCount() < lstGuildInfo.Count)
            {
                m_nPage[nGuildInfoIdx] = JCNetworkManager.Instance.m_nGuildInfoPage[nGuildInfoIdx];
                Panel.ResetUICount(lstGuildInfo.Count, true);
                Panel.Refresh(m_bReposition[(int)m_eActivateSel]);
                m_bReposition[(int)m_eActivateSel] = false;
            }
        }

        bool bRunAdd = false;
        PanelItemInfo pGuildInfoPanel = null;
        for (int i = 0; i < lstGuildInfo.Count; i++)
        {
            pGuildInfoPanel = Panel.GetItem(i);
            // A row is filled only when it is inside the clip area, its content object is active,
            // and it has not been filled yet. Off-screen rows wait until they are scrolled in.
            if (Panel.IsClipIn(pGuildInfoPanel.pPanelRootObj) && pGuildInfoPanel.pHideObj.gameObject.activeSelf
            && pGuildInfoPanel.bSettingUI == false)
            {
                GuildData Info = lstGuildInfo[i];

                // The rank passed is 1-based: entry 0 is shown as 1.
                GuildUI.Instance().SettingGuildInfo(pGuildInfoPanel, Info, i + 1);
            
                pGuildInfoPanel.bSettingUI = true;
                if(i == lstGuildInfo.Count -1)
                {
                    bRunAdd = true;
                }
            }
        }

        // The next page is asked for only after the last row has been filled, and never past the
        // server's max page or page 5. For example, page 1 of max 3 asks for page 2.
        if(m_nPage[nGuildInfoIdx] < nMaxPage && m_nPage[nGuildInfoIdx] < 5 && bRunAdd)
        {
            m_nPage[nGuildInfoIdx]++;
            
            switch (m_eActivateSel)
            {
                case EGuildNone.E_SortRanking:
                    GuildUI.Instance().AddDataGuildInfo(EGUILDSUMMARY.E_RANK, m_nPage[nGuildInfoIdx]);
                    break;
                case EGuildNone.E_SortAccept:
                    GuildUI.Instance().AddDataGuildInfo(EGUILDSUMMARY.E_INVITE, m_nPage[nGuildInfoIdx]);
                    break;
                case EGuildNone.E_SortRecommend:
                    // The recommend tab asks for no more pages and returns before Panel.Update
                    // runs.
                    return true;
                default:
                    break;
            }
        }
        Panel.Update();

        return true;
    }

    public bool Update()
    {
        // Waits until the input's label exists, then sets the placeholder from the game text, or a
        // built-in text when that is empty, and clears the input.
        if (!m_bInputLabelSetting
            && (m_pGuildSearchButton.label != null))
        {
            string str = DataManager.Instance().GetGameText("SearchGuild");
            if (string.IsNullOrEmpty(str))
            {
                str = "길드 검색";
            }

            m_pGuildSearchButton.defaultText = str;
            m_pGuildSearchButton.text = string.Empty;
            m_bInputLabelSetting = true;
        }

        Update_DragPanel();

        return true;
    }

    public void Update_Texture()
    {
        if(m_pDragPanel[(int)m_eActivateSel] != null)
        {
            m_pDragPanel[(int)m_eActivateSel].UpdateAll(true);
        }
    }

    public void SetActive(bool bActive)
    {
        m_pParent.SetActive(bActive);
    }

    /// <summary>
    /// Callback for opening GuildInfoUI. It shows the first search result, and hides the UI when
    /// there is no result or the join-info member list is empty.
    /// </summary>
    public void UICallback_GuildInfoUI(UIBase pUi, int nSel)
    {
        if (JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_SEARCH].Count > 0)
        {
            m_pGuildInfoUI_Info = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_SEARCH][0];
        }
        else
        {
            m_pGuildInfoUI_Info = null;
        }

        if(m_pGuildInfoUI_Info == null || JCNetworkManager.Instance.m_lstGuildUserData[(int)EGUILDMEMBERLIST.E_JOIN_INFO].Count <= 0)
        {
            pUi.SetActive(false);
            return;
        }

        GuildInfoUI ui = (GuildInfoUI)pUi;
        ui.Init(m_eActivateSel, m_pGuildInfoUI_Info, JCNetworkManager.Instance.m_lstGuildUserData[(int)EGUILDMEMBERLIST.E_JOIN_INFO]);
    }

    /// <summary>
    /// Search reply: on error the info UI is removed if open. On success, an open info UI is shown
    /// again and filled with the first result. Together with UICallback_GuildInfoUI, the UI is
    /// filled whichever finishes last.
    /// </summary>
    public void JCCallbackFunc_SendSearchGuildReq(short sError)
    {
        GuildInfoUI ui = (GuildInfoUI)UIManager.Instance().GetUI("GuildInfoUI");

        if (sError != 0)
        {
            if (ui != null)
            {
                UIManager.Instance().RemoveUI("GuildInfoUI");    
            }

            return;
        }

        if (JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_SEARCH].Count > 0)
        {
            m_pGuildInfoUI_Info = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_SEARCH][0];
        }
        else
        {
            m_pGuildInfoUI_Info = null;
        }

        if (ui != null && m_pGuildInfoUI_Info != null)
        {
            ui.SetActive(true);

            ui.Init(m_eActivateSel, m_pGuildInfoUI_Info, JCNetworkManager.Instance.m_lstGuildUserData[(int)EGUILDMEMBERLIST.E_JOIN_INFO]);
        }
    }

    /// <summary>
    /// The popup is shown only while GuildUI holds a popup type other than ENONE; nSel is cast to
    /// that type.
    /// </summary>
    public void UICallback_GuildPopupUI(UIBase pUi, int nSel)
    {
        if (GuildUI.Instance().m_eGuildPopupUI != EGuildPopupUI.ENONE)
        {
            pUi.SetActive(true);

            GuildPopupUI ui = (GuildPopupUI)pUi;
            ui.Init((EGuildPopupUI)nSel);
        }
        else
        {
            pUi.SetActive(false);
        }
    }

    public bool CloseUI()
    {
        return false;
    }

	public bool OnClick(GameObject gs)
    {
        if (gs.name == "GuildCreateButton")
        {
            GuildUI.Instance().SetPanel(EGuildUIPanel.E_GuildCreatePanel);
            return true;
        }
        else if(gs.name == "JoinListButton")
        {
            // The popup type is reset to ENONE before AddUI, so the popup stays hidden unless that
            // value changes before the callback runs.
            GuildUI.Instance().m_eGuildPopupUI = EGuildPopupUI.ENONE;
            UIManager.Instance().AddUI("GuildPopupUI", UICallback_GuildPopupUI);
            GuildUI.Instance().RefreshGuildInfo(EGUILDSUMMARY.E_JOIN);
            return true;
        }
        else if (gs.name == "RefreshButton")
        {
            if(m_eActivateSel == EGuildNone.E_SortRecommend)
            {
                m_pGuildSearchButton.text = string.Empty;
            }
            // Reflesh also clears the search text on the recommend tab.
            Reflesh();
            return true;
        }

        DragPanel Panel = m_pDragPanel[(int)m_eActivateSel];
        int nPanelIdx = -1;
        int nButtonIdx = -1;

        if (Panel != null)
        {
            // Finds which row and which button slot gs belongs to; a negative row means the click
            // was not on a list button.
            Panel.GetButtonByGO(gs, out nPanelIdx, out nButtonIdx);
            m_nSelectSlot = nPanelIdx;

            List<GuildData> lstGuildInfo;
            string sGuildName = string.Empty;

            if (m_nSelectSlot >= 0)
            {
                switch (m_eActivateSel)
                {
                    case EGuildNone.E_SortRecommend:
                        lstGuildInfo = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_RECOMMEND];
                        break;
                    case EGuildNone.E_SortRanking:
                        lstGuildInfo = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_RANK];
                        break;
                    case EGuildNone.E_SortAccept:
                        lstGuildInfo = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_INVITE];
                        break;
                    default:
                        return true;
                }

                // The row index is used directly as an index into the active tab's network list.
                sGuildName = lstGuildInfo[m_nSelectSlot].m_GuildName;

                switch (nButtonIdx)
                {
                    case (int)EGuildNoneButtonIdx.E_INFO:
                        // The search reply and the UI-open callback both fill GuildInfoUI; the tab
                        // index goes to the UI as nSel.
                        JCNetworkManager.Instance.SendSearchGuildReq(EGUILDSUMMARY.E_SEARCH, sGuildName, JCCallbackFunc_SendSearchGuildReq);
                        UIManager.Instance().AddUI("GuildInfoUI", UICallback_GuildInfoUI, (int)m_eActivateSel);
                        return true;
                    case (int)EGuildNoneButtonIdx.E_JOIN:
                        // Name and join type are kept because the confirm popup and the join reply
                        // arrive later.
                        m_pJoinGuildName = sGuildName;
                        m_nSelectGuildJoinType = lstGuildInfo[m_nSelectSlot].m_GuildJoinType;

                        string str;
                        string str1 = DataManager.Instance().GetGameText("GuildUI_PopupDoEnter");
                        str = string.Empty;

                        if (str1 != null)
                        {
                            str = string.Format(str1, sGuildName);
                        }

                        UIManager.Instance().OpenPopup( new PopupCallBack(PopupCallBack_JoinGuild), null, str, ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0);
                        return true;
                    case (int)EGuildNoneButtonIdx.E_JOIN_DELETE:
                        m_pDeleteGuildName = sGuildName;
                        // Sends a reject for the invitation; JCRecvFunc_InviteGuildDelete removes
                        // it locally on success.
                        JCNetworkManager.Instance.SendJoinGuildReq(sGuildName, (int)EGuildJoinReqType.EGuildJoinReqType_Reject, JCRecvFunc_InviteGuildDelete);
                        return true;
                    default:
                        break;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// On confirm, sends the same join request for each of the three tabs; the reply goes to
    /// JCRecvFunc_JoinGuild.
    /// </summary>
    public void PopupCallBack_JoinGuild(bool bOK)
    {
        if (bOK)
        {
            switch (m_eActivateSel)
            {
                case EGuildNone.E_SortRecommend:
                    JCNetworkManager.Instance.SendJoinGuildReq(m_pJoinGuildName, (int)EGuildJoinReqType.EGuildJoinReqType_JoinReq, JCRecvFunc_JoinGuild);
                    break;
                case EGuildNone.E_SortRanking:
                    JCNetworkManager.Instance.SendJoinGuildReq(m_pJoinGuildName, (int)EGuildJoinReqType.EGuildJoinReqType_JoinReq, JCRecvFunc_JoinGuild);
                    break;
                case EGuildNone.E_SortAccept:
                    JCNetworkManager.Instance.SendJoinGuildReq(m_pJoinGuildName, (int)EGuildJoinReqType.EGuildJoinReqType_JoinReq, JCRecvFunc_JoinGuild);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Last step of a join: once the player's guild is known, GuildUI switches to the member panel
    /// and a popup shows the guild name.
    /// </summary>
    public void JCCallbackFunc_SendGuildMemberAllREq(short sError)
    {
        if (sError != 0)
        {
            return;
        }

        if (JCNetworkManager.Instance.m_pMyGuild == null)
        {
            return;
        }

        GuildUI.Instance().SetGuild(EGuildUIPanel.E_GuildMemberPanel);

        string Name = JCNetworkManager.Instance.m_pMyGuild.m_GuildName;

        string sText = DataManager.Instance().GetGameText("GuildUI_PopupEnter");
        string str = string.Empty;
        if (sText != null)
        {
            str = string.Format(sText, Name);
        }

        UIManager.Instance().OpenPopup( null, null, str, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0);
    }

    /// <summary>
    /// A missing guild or a guild UID of 0 means the join did not take effect: the tab is reloaded
    /// and a popup names the guild. Otherwise the joined guild's members are requested.
    /// </summary>
    public void JCCallbackFunc_SendGetMyGuildReq(short sError)
    {
        if (sError != 0)
        {
            return;
        }

        if (JCNetworkManager.Instance.m_pMyGuild == null || JCNetworkManager.Instance.m_pMyGuild.m_GuildUID == 0)        
        {
            Reflesh();

            string str1 = DataManager.Instance().GetGameText("GuildUI_PopupNoneGuild");
            string str = string.Empty;

            if (str1 != null)
            {
                str = string.Format(str1, m_pJoinGuildName);
            }

            UIManager.Instance().OpenPopup( null, null, str, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0);
            return;
        }

        JCNetworkManager.Instance.SendGuildMemberAllReq(m_pJoinGuildName, JCCallbackFunc_SendGuildMemberAllREq);
    }

    /// <summary>
    /// After a successful reject, removes the first entry whose name matches the stored name. It
    /// then flags the list so Update_DragPanel rebuilds its rows.
    /// </summary>
    public void JCRecvFunc_InviteGuildDelete(short sError)
    {
        if(sError != 0)
        {
            return;
        }

        List<GuildData> lstGuildInfo = null;
        int nGuildInfoIdx = -1;

        switch (m_eActivateSel)
        {
            case EGuildNone.E_SortRanking:
                lstGuildInfo = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_RANK];
                nGuildInfoIdx = (int)EGUILDSUMMARY.E_RANK;
                break;
            case EGuildNone.E_SortAccept:
                lstGuildInfo = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_INVITE];
                nGuildInfoIdx = (int)EGUILDSUMMARY.E_INVITE;
                break;
            case EGuildNone.E_SortRecommend:
                lstGuildInfo = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_RECOMMEND];
                nGuildInfoIdx = (int)EGUILDSUMMARY.E_RECOMMEND;
                break;
            default:
                break;
        }

        if (nGuildInfoIdx < 0 || lstGuildInfo == null)
        {
            return;
        }

        // The stored row must still be inside the list, or nothing is removed.
        if (lstGuildInfo.Count <= m_nSelectSlot)
        {
            return;
        }

        int nSelectData = -1;
        for (int i = 0; i < lstGuildInfo.Count; i++)
        {
            if (lstGuildInfo[i].m_GuildName == m_pDeleteGuildName)
            {
                nSelectData = i;
                break;
            }
        }

        if (nSelectData >= 0)
            lstGuildInfo.RemoveAt(nSelectData);
    
        m_bDelSel[nGuildInfoIdx] = true;
    }

    /// <summary>
    /// Guild types Free and PrivateFree join at once, so the player's guild is fetched. Permit
    /// types only send a request, so the player is told it was sent.
    /// </summary>
    public void JCRecvFunc_JoinGuild(short sError)
    {
        if (sError != 0)
        {
            return;
        }

        string sText = string.Empty;
        string str = string.Empty;

        switch ((EGuildJoinType)m_nSelectGuildJoinType)
        {
            case EGuildJoinType.EGuildJoinType_Free:
            case EGuildJoinType.EGuildJoinType_PrivateFree:
                JCNetworkManager.Instance.SendGetMyGuildReq(JCCallbackFunc_SendGetMyGuildReq);
                return;
            case EGuildJoinType.EGuildJoinType_Permit:
            case EGuildJoinType.EGuildJoinType_PrivatePermit:
                str = DataManager.Instance().GetGameText("GuildUI_PopupRequest");
                break;
            default:
                break;
        }

        // On the invitation tab an accepted invite also leads to fetching the player's guild
        // instead of the request popup.
        if (m_eActivateSel == EGuildNone.E_SortAccept)
        {
            JCNetworkManager.Instance.SendGetMyGuildReq(JCCallbackFunc_SendGetMyGuildReq);
            return;
        }

        sText = string.Format(str, m_pJoinGuildName);
        UIManager.Instance().OpenPopup( null, null, sText, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0);
    }

    public void OnGetGuildInfo(short sError)
    {
        if (sError != 0)
        {
            return;
        }

        if (GuildUI.Instance() != null)
        {
            GuildUI.Instance().SetGuild(EGuildUIPanel.E_GuildMemberPanel);
        }
    }

	/// <summary>
	/// Tab checkbox activations switch the panel by the checkbox's object name.
	/// </summary>
	public void OnActivate(GameObject gs)
    {
        switch (gs.name)
        {
            case "SortRecommend":
                Menu_PanelChange(EGuildNone.E_SortRecommend);
                break;
            case "SortRanking":
                Menu_PanelChange(EGuildNone.E_SortRanking);
                break;
            case "SortAccept":
                Menu_PanelChange(EGuildNone.E_SortAccept);
                break;
        }
    }

    /// <summary>
    /// Clears the active tab's rows, marks it for reposition, and asks GuildUI to reload that tab's
    /// list. On the recommend tab it also empties the search text.
    /// </summary>
    private void Reflesh()
    {
        m_pDragPanel[(int)m_eActivateSel].ResetUICount(0, true);
        m_bReposition[(int)m_eActivateSel] = true;

        switch (m_eActivateSel)
        {
            case EGuildNone.E_SortRecommend:
                {
                    m_pGuildSearchButton.text = string.Empty;

                    if (GuildUI.Instance() != null)
                    {
                        GuildUI.Instance().RefreshGuildInfo(EGUILDSUMMARY.E_RECOMMEND);
                    }
                }
                break;
            case EGuildNone.E_SortRanking:
                if (GuildUI.Instance() != null)
                {
                    GuildUI.Instance().RefreshGuildInfo(EGUILDSUMMARY.E_RANK);
                }
                break;
            case EGuildNone.E_SortAccept:
                if (GuildUI.Instance() != null)
                {
                    GuildUI.Instance().RefreshGuildInfo(EGUILDSUMMARY.E_INVITE);
                }
                break;
            default:
                break;
        }
    }

    public void Menu_PanelChange(EGuildNone eSel)
    {
        // The new tab is stored first, because Reflesh works on m_eActivateSel.
        m_eActivateSel = eSel;

        // Shows the selected list and hides the others; tabs with no DragPanel are skipped. The
        // selected tab reloads its data only on its first showing after Init.
        for (int i = 0; i < (int)EGuildNone.eNoneMax; i++)
        {
            if (m_pDragPanel[i] == null)
            {
                continue;
            }

            if (i == (int)m_eActivateSel)
            {
                if(m_bDataLoad[i] == false)
                {
                    Reflesh();
                    m_bDataLoad[i] = true;
                }

                m_pDragPanel[i].GetParent().SetActive(true);
                m_pDragPanel[i].Refresh(true);
            }
            else
            {
                m_pDragPanel[i].GetParent().SetActive(false);
            }
        }
    }
}
