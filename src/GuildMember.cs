/*
 * Shows the player's own guild and its member list: Create finds labels and a scrolling DragPanel
 * under a parent object by child name, SettingGuildInfo fills the labels from JCNetworkManager's
 * guild data, and Update, polled repeatedly, grows the panel to the member list and fills each
 * visible row once. A refresh goes through Reflesh, which empties the panel and sets
 * m_bReposition; the next Update then sorts, rebuilds and scrolls back to the start. Button clicks
 * open the ranking popup, toggle delegation or visit a member. Leaving a guild runs as a chain:
 * confirm popup, leave request, recommended-guild request, then a message and a switch to the
 * no-guild panel. Create has to run first, because the other methods use the fields it fills.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class GuildMember
{
    private GameObject      m_pParent;

    private UILabel         m_pMyGuildLevelLabel;
    private UILabel         m_pMyGuildMemberLabel;
    private UILabel         m_pMyGuildNameLabel;
    private UILabel         m_pMyGuildNoticeLabel;
    private UILabel         m_pGuildMemberCheckLabel;

    private GameObject      m_pGuildMemberviewer;
    
    /// <summary>
    /// Create replaces this instance when it finds a child named "MemberPanel"; if there is none,
    /// this unconfigured panel stays in use.
    /// </summary>
    private DragPanel       m_pDragPanel = new DragPanel();
    private UILabel         m_pGuildWarRemainTimeLabel;

    private GameObject      m_pCommittedAgreementCheck;

    /// <summary>
    /// Set by Reflesh and cleared by the next Update that rebuilds the panel, so the list jumps
    /// back to its first position only once per refresh.
    /// </summary>
    private bool            m_bReposition;
    /// <summary>
    /// Chosen by OnActivate and passed to both MemberSort and SettingMemberInfo; until a sort
    /// button is held it keeps the enum's default value.
    /// </summary>
    private EGUILDMEMBER_ARRAYAL m_eSortType;
    /// <summary>
    /// Cached by SettingGuildInfo for the leave-success message; it stays null if no guild data was
    /// ever present, and the message text is then empty.
    /// </summary>
    private string          m_pGuildName;

    /// <summary>
    /// Stores the parent and returns with every field unset when it is null. Otherwise it matches
    /// every descendant by exact name, so if two objects share a name, the one visited later
    /// overwrites the earlier one.
    /// </summary>
    public void Create(GameObject pParent)
    {
        m_pParent = pParent;
        if(m_pParent == null)
        {
            return;
        }

        // The true argument includes inactive objects, so parts hidden when the UI opens are still
        // found.
        Transform[] pTransform = m_pParent.GetComponentsInChildren<Transform>(true);
        foreach(Transform tr in pTransform)
        {
            switch(tr.name)
            {
                case "TimmerLabel":
                {
                    m_pGuildWarRemainTimeLabel = tr.GetComponent<UILabel>();
                }
                break;

                case "MemberPanel":
                {
                    // Each row gets one button, "VisitButton" at index 0, which OnClick checks as
                    // nButtonIndex 0. It also gets one "HeroIcon" icon with the prefix
                    // "unit/icon_". The count starts at zero so that Update builds the rows.
                    m_pDragPanel = new DragPanel();
                    m_pDragPanel.Create(tr.gameObject);
                    m_pDragPanel.SettingButtonCnt(1);
                    m_pDragPanel.SettingIconCnt(1, "HeroIcon");
                    m_pDragPanel.SetIconName("unit/icon_");
                    m_pDragPanel.SettingButtonInfo(0, "VisitButton");
                    m_pDragPanel.ResetUICount(0);
                }
                break;
                case "MyGuildNameLabel":
                {
                    m_pMyGuildNameLabel = tr.gameObject.GetComponent<UILabel>();
                }
                break;
                case "MyGuildLevelLabel":
                {
                    m_pMyGuildLevelLabel = tr.gameObject.GetComponent<UILabel>();
                    
                }
                break;
                case "MyGuildMemberLabel":
                {
                    m_pMyGuildMemberLabel = tr.gameObject.GetComponent<UILabel>();
                    
                }
                break;
                case "MyGuildNoticeLabel":
                {
                    m_pMyGuildNoticeLabel = tr.gameObject.GetComponent<UILabel>();
                    
                }
                break;
                case "GuildMemberCheckLabel":
                {
                    m_pGuildMemberCheckLabel = tr.gameObject.GetComponent<UILabel>();
                }
                break;
                case "GuildMemberviewer":
                {
                    m_pGuildMemberviewer = tr.gameObject;
                }
                break;
                case "SelSprite":
                {
                    // Only the SelSprite whose parent is named "CommittedAgreement " (with the
                    // trailing space, the same name OnClick matches) becomes the delegation
                    // checkmark.
                    if(tr.parent != null && tr.parent.name == "CommittedAgreement ")
                    {
                        m_pCommittedAgreementCheck = tr.gameObject;
                    }
                }
                break;
            }
        }

    }

    /// <summary>
    /// With bInit false, only the labels and checkmark are refreshed and the member rows already
    /// built are kept.
    /// </summary>
    public void Init(bool bInit = true)
    {
        SettingGuildInfo();
        if(bInit)
        {
            Reflesh();
        }
    }

    public void SettingGuildInfo()
    {
        GuildData myGuild = JCNetworkManager.Instance.m_pMyGuild;
        // Without guild data the labels keep whatever text they had; with data, all five labels
        // must have been found by Create.
        if(myGuild == null)
        {
            return;
        }

        //member
        m_pGuildName                = myGuild.m_GuildName;
        m_pMyGuildNameLabel.text    = myGuild.m_GuildName;
        m_pMyGuildNoticeLabel.text  = DataManager.Instance().FilteringChattingMessage(myGuild.m_GuildNotice);
        // For level 5 this is the "Guild_level01" text followed directly by "5", with no separator
        // added here.
        m_pMyGuildLevelLabel.text   = DataManager.Instance().GetGameText("Guild_level01") + myGuild.m_GuildLevel.ToString();
        // For 12 members out of 30 this gives "12/30".
        m_pMyGuildMemberLabel.text  = myGuild.m_CurrentMemberCount + "/" + myGuild.m_MaxMemberCount;
        m_pGuildMemberCheckLabel.text = myGuild.m_AttendanceCount.ToString();

        Reflesh_DelegationState();
    }

    /// <summary>
    /// Always returns true. A null member list returns before even the war timer label is updated.
    /// </summary>
    public bool Update()
    {
        DragPanel pDragPanel = m_pDragPanel;
        List<GuildMemberData> lstUserInfo = JCNetworkManager.Instance.m_lstGuildUserData[(int)EGUILDMEMBER.E_MYGUILDMEMBER];
        if(lstUserInfo == null)
        {
            return true;
        }

        if(m_pGuildWarRemainTimeLabel != null)
        {
            m_pGuildWarRemainTimeLabel.text = DataManager.Instance().GetRemainTimeString(JCNetworkManager.Instance.m_RemainGuildWarTime);
        }

        // 정렬을 위해 리패쉬 기존 리스트 보다 많을때
        if(pDragPanel.GetPanelCount() < lstUserInfo.Count)
        {
            // Sorting happens only when the panel is empty, which is the first build after Reflesh
            // reset the count to 0. For example, 0 rows and 20 members sorts and then builds 20.
            // With 20 rows and 22 members, the 2 new rows are added without sorting. The panel is
            // never shrunk here.
            if(pDragPanel.GetPanelCount() <= 0 && GuildUI.Instance() != null)
            {
                GuildUI.Instance().MemberSort(m_eSortType, lstUserInfo, pDragPanel);
            }

            pDragPanel.ResetUICount(lstUserInfo.Count);
            // 수량이 만큼 아이템 프리팹 생성, 화면상 보이는 UI를 화면에 출력
            pDragPanel.Refresh(m_bReposition);
            // 패널 처음 자리에 세팅
            m_bReposition = false;
        }

        PanelItemInfo pPanelItem = null;
        GuildMemberData guildUserData = null;
        // The loop assumes GetItem has a row for every member index, which the ResetUICount above
        // provides once the list has grown.
        for(int i = 0; i < lstUserInfo.Count; ++i)
        {
            pPanelItem = pDragPanel.GetItem(i);
            if(m_pDragPanel.IsClipIn(pPanelItem.pPanelRootObj) == true)
            {
                guildUserData = lstUserInfo[i];
                // bSettingUI marks a row as filled. Each visible row is filled only once until the
                // panel is reset, and rows outside the clip area wait until they scroll in.
                if(pPanelItem.pHideObj.gameObject.activeSelf == true && pPanelItem.bSettingUI == false)
                {
                    if(GuildUI.Instance() != null)
                    {
                        GuildUI.Instance().SettingMemberInfo(pPanelItem, guildUserData, m_eSortType);
                    }
                    pPanelItem.bSettingUI = true;

                    // The row's children are searched by name for the two rank badges and the
                    // visit button.
                    Transform[] pTransform = pPanelItem.pPanelRootObj.GetComponentsInChildren<Transform>(true);
                    foreach(Transform tr in pTransform)
                    {
                        if(tr.name == "GuildMaster")
                        {
                            // The "GuildMaster" badge shows for m_MemberType 3 and the
                            // "GuildManager" badge for 4, each only while own-guild data exists.
                            if(JCNetworkManager.Instance.m_pMyGuild != null && guildUserData.m_MemberType == 3)
                            {
                                tr.gameObject.SetActive(true);
                            }
                            else
                            {
                                tr.gameObject.SetActive(false);
                            }
                        }
                        else if(tr.name == "GuildManager")
                        {
                            if(JCNetworkManager.Instance.m_pMyGuild != null && guildUserData.m_MemberType == 4)
                            {
                                tr.gameObject.SetActive(true);
                            }
                            else
                            {
                                tr.gameObject.SetActive(false);
                            }
                        }
                        else if(tr.name == "VisitButton")
                        {
                            // The player's own row hides its visit button, found by comparing
                            // nicknames.
                            if(guildUserData.m_NickName == JCNetworkManager.Instance.GetNickName())
                            {
                                tr.gameObject.SetActive(false);
                            }
                            else
                            {
                                tr.gameObject.SetActive(true);
                            }
                        }
                    }
                }
            }
        }

        // The panel update runs after the rows are filled, even when none changed.
        pDragPanel.Update();
        return true;
    }

    public void Update_Texture()
    {
        // Redraws every row of the panel, not only the visible ones.
        if(m_pDragPanel != null)
        {
            m_pDragPanel.UpdateAll();
        }
    }

    public void SetActive(bool bActive)
    {
        m_pParent.SetActive(bActive);
    }

    public void ShowMemberPanel(bool bActive)
    {
        // Does nothing if "GuildMemberviewer" was not found. Showing the viewer also refreshes the
        // panel.
        if(m_pGuildMemberviewer != null)
        {
            m_pGuildMemberviewer.SetActive(bActive);    
            if(bActive == true)
            {
                m_pDragPanel.Refresh();
            }
        }
    }

    /// <summary>
    /// The leave request is sent only for OK and only while guild data exists.
    /// </summary>
    public void PopupCallBack_WithdrawButton(bool bOK)
    {
        if(bOK)
        {
            if(JCNetworkManager.Instance.m_pMyGuild != null)
            {
                JCNetworkManager.Instance.SendLeaveGuildReq(JCNetworkManager.Instance.m_pMyGuild.m_GuildName, JCCallbackFunc_SendLeaveGuildReq);
            }
        }

    }

    /// <summary>
    /// This is the last step of the leave chain, reached when the recommended-guild reply arrives.
    /// On success it shows the leave message, formatted with the cached name, and switches GuildUI
    /// to the no-guild panel.
    /// </summary>
    public void JCRecvFunc_RefreshRecommendGuild(System.Int16 sError)
    {
        if(sError == 0)
        {
            // 길드 메세지!!! 로컬라이징으로 처리
            string text = DataManager.Instance().GetGameText("GuildUI_PopupLeaveGuild");
            string text2 = string.Empty;
            if(text != null && m_pGuildName != null)
            {
                 text2 = string.Format(text, m_pGuildName);
            }
            UIManager.Instance().OpenPopup(null, null, text2, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);

            if(GuildUI.Instance() != null)
            {
                GuildUI.Instance().SetGuild(EGuildUIPanel.E_GuildNonePanel);
            }
        }
    }

    /// <summary>
    /// This is the first reply of the leave chain. On success it asks for the recommended guilds,
    /// and any error stops the chain without a message.
    /// </summary>
    public void JCCallbackFunc_SendLeaveGuildReq(System.Int16 sError)
    {
        if(sError == 0)
        {
            JCNetworkManager.Instance.SendRecommendGuildReq(JCRecvFunc_RefreshRecommendGuild);
        }
    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    public bool CloseUI()
    {
        return false;
    }

    /// <summary>
    /// Returns true when a click was handled. "RankingButton" must sit under this tab's parent,
    /// while the other names match anywhere. The "WithdrawButton" branch opens its popup and then
    /// reaches the final return false.
    /// </summary>
    public bool OnClick(GameObject gs)
    {
        if(GuildUI.Instance().IsParentGameObject(gs, m_pParent) && gs.name == "RankingButton")
        {
            // Reset before AddUI, so UICallback_GuildPopupUI hides the popup unless the value has
            // changed by the time it runs.
            GuildUI.Instance().m_eGuildPopupUI = EGuildPopupUI.ENONE;
            // 길드 랭킹 팝업창은 이전 UI를 막지 않는다
            UIManager.Instance().AddUI("GuildPopupUI", UICallback_GuildPopupUI, 2);
            if(GuildUI.Instance() != null)
            {
                GuildUI.Instance().RefreshGuildInfo(EGUILDSUMMARY.E_RANK);
            }
            return true;
        }
        else if(gs.name == "WithdrawButton")
        {
            string text = DataManager.Instance().GetGameText("GuildUI_PopupDoLeaveGuild");
            if(text != null)
            {
                if(JCNetworkManager.Instance.m_pMyGuild != null)
                {
                    string        text2 = string.Format(text, JCNetworkManager.Instance.m_pMyGuild.m_GuildName);
                    UIManager.Instance().OpenPopup(PopupCallBack_WithdrawButton, null, text2, ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
                }
            }
        }
        else if(gs.name == "RefreshButton")
        {
            if(GuildUI.Instance() != null)
            {
                GuildUI.Instance().ResetMyGuildinfo();
            }
            Reflesh();
            return true;
        }
        else if(gs.name == "CommittedAgreement ")
        {
            // Turning delegation on needs a confirmation popup, while turning it off sends the
            // request at once. Either way the request carries the negated current flag, and
            // m_pMyGuild must be set.
            if(JCNetworkManager.Instance.m_pMyGuild.m_bDelegationState == false)
            {
                UIManager.Instance().OpenPopup(PopupCallBack_CommittedAgreement, null, DataManager.Instance().GetGameText("GuildEntrust_Help_Text"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
            }
            else
            {
                JCNetworkManager.Instance.SendGuildDelegationStateReq(!JCNetworkManager.Instance.m_pMyGuild.m_bDelegationState, JCRecvFunc_SendGuildDelegationStateReq);
            }
            return true;
        }
        else
        {
            // Both indices stay -1 unless GetButtonByGO finds the clicked object in a row. nIndex
            // is the row, which matches the member list order.
            int nIndex = -1;
            int nButtonIndex = -1;

            string playerName = string.Empty;
            if(m_pDragPanel != null)
            {
                m_pDragPanel.GetButtonByGO(gs, out nIndex, out nButtonIndex);
                if(nButtonIndex == 0)
                {
                    List<GuildMemberData> lstUserInfo = JCNetworkManager.Instance.m_lstGuildUserData[(int)EGUILDMEMBER.E_MYGUILDMEMBER];
                    if(GuildUI.Instance() != null)
                    {
                        GuildUI.Instance().m_pSelectMember = lstUserInfo[nIndex];
                        playerName = GuildUI.Instance().m_pSelectMember.m_NickName;
                    }
                    // If GuildUI is missing, the visit request is sent with an empty name.
                    JCNetworkManager.Instance.SendUserVisiteReq(playerName, JCRecvFunc_SendUserVisiteReq);
                    return true;
                }
            }
        }
        return false;
    }

    // 이벤트 OnHold UIButton 등에서 Down,Up 이벤트말고 Hold 이벤트 받을때 처리하는 방식
    public void OnActivate(GameObject gs)
    {
        {
            // Hold events: the two sort buttons store the sort type and re-sort the current list
            // at once; any other name does nothing.
            List<GuildMemberData> pMemberInfo = JCNetworkManager.Instance.m_lstGuildUserData[(int)EGUILDMEMBER.E_MYGUILDMEMBER];
            DragPanel pDragPanel = m_pDragPanel;
            switch(gs.name)
            {
                case "SortGame":
                {
                    m_eSortType = EGUILDMEMBER_ARRAYAL.ELEVEL;
                    if(GuildUI.Instance() != null)
                    {
                        GuildUI.Instance().MemberSort(m_eSortType, pMemberInfo, pDragPanel);
                    }
                    return;
                }
                case "SortNotify":
                {
                    m_eSortType = EGUILDMEMBER_ARRAYAL.EGUILDPOINT;
                    if(GuildUI.Instance() != null)
                    {
                        GuildUI.Instance().MemberSort(m_eSortType, pMemberInfo, pDragPanel);
                    }
                    return;
                }

            }
        }

    }

    public void JCRecvFunc_SendUserVisiteReq(System.Int16 sError)
    {
        if(sError == 0)
        {
            // A successful visit reply opens VisitUI.
            UIManager.Instance().AddUI("VisitUI", null, 0);
        }
    }

    public void JCRecvFunc_SendGuildDelegationStateReq(System.Int16 sError)
    {
        if(sError == 0)
        {
            // On success the checkmark is re-read from the guild data.
            Reflesh_DelegationState();
        }
    }

    public void PopupCallBack_CommittedAgreement(bool bOk)
    {
        if(bOk)
        {
            // Sends the negated flag only after the player confirms.
            JCNetworkManager.Instance.SendGuildDelegationStateReq(!JCNetworkManager.Instance.m_pMyGuild.m_bDelegationState, JCRecvFunc_SendGuildDelegationStateReq);
        }
    }

    public void UICallback_GuildPopupUI(UIBase pUi, int nSel)
    {
        // A non-ENONE popup type shows the popup and initialises it with nSel; otherwise it is
        // hidden.
        if(GuildUI.Instance().m_eGuildPopupUI != EGuildPopupUI.ENONE)
        {
            pUi.SetActive(true);
            ((GuildPopupUI)pUi).Init((EGuildPopupUI)nSel);
        }
        else
        {
            pUi.SetActive(false);
        }
    }

    /// <summary>
    /// Empties the panel and asks GuildUI to reload the member list. The next Update then sees
    /// fewer rows than members, so it sorts, rebuilds and repositions.
    /// </summary>
    private void Reflesh()
    {
        m_pDragPanel.ResetUICount(0);
        m_bReposition = true;

        if(GuildUI.Instance() != null)
        {
            GuildUI.Instance().RefreshUserInfo(EGUILDMEMBER.E_MYGUILDMEMBER);
        }

        Reflesh_DelegationState();
    }

    /// <summary>
    /// Like the RefreshButton click, this resets the guild info before reloading the members.
    /// </summary>
    public void Reflesh_MemberInfo()
    {
        if(GuildUI.Instance() != null)
        {
            GuildUI.Instance().ResetMyGuildinfo();
        }
        Reflesh();
    }

    public void Reflesh_DelegationState()
    {
        // The checkmark mirrors m_bDelegationState and is left alone when either it or the guild
        // data is missing.
        if(m_pCommittedAgreementCheck != null && JCNetworkManager.Instance.m_pMyGuild != null)
        {
            m_pCommittedAgreementCheck.SetActive(JCNetworkManager.Instance.m_pMyGuild.m_bDelegationState);
        }
    }
}
