/*
 * Builds and drives a scrolling mail list. Each Refresh call turns server mail records or
 * friend-point entries into display nodes, and Update fills the reused panel rows lazily as they
 * scroll into view. All nodes sit in a full list. A second list holds the part that has rows, and
 * it grows ten at a time whenever the last shown row is filled. Create must run first to set up
 * the drag panel. After that, the Refresh methods, RemoveAt and Update coordinate through
 * m_bFirstSetting and each row's bSettingUI flag, with Update expected once per frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MailPanelList
{
    const int ADD_COUNT = 10;   // 한번에 추가하는 개수

    /// <summary>
    /// Display-ready copy of one mail row: item IDs and counts in matching arrays of length iCount,
    /// resolved sender name and message text, and a preformatted remaining-time string.
    /// </summary>
    public class MailNode
    {
        public int[] iItemID;
        public int[] iNumber;
        public int iCount;
        public string sNickNameID;
        public string sNickName;
        public string sText;
        public string sRemainTime;
        public bool bNew;

        public MailNode(MAIL_BOX_DATA pData)
        {
            int[] iTemp1 = new int[9];
            int[] iTemp2 = new int[9];

            iCount = 0;
            // Keeps only the attachment slots among the nine whose TID and count are both
            // positive, packed in their original order; for example, filled slots 2 and 5 become
            // indices 0 and 1 with iCount 2.
            for (int i = 0; i < 9; ++i)
            {
                if (pData.m_ItemCount[i] > 0 && pData.m_ItemTID[i] > 0)
                {
                    iTemp1[iCount] = pData.m_ItemTID[i];
                    iTemp2[iCount] = pData.m_ItemCount[i];
                    iCount++;
                }
            }

            iItemID = new int[iCount];
            iNumber = new int[iCount];

            for (int i = 0; i < iCount; ++i)
            {
                iItemID[i] = iTemp1[i];
                iNumber[i] = iTemp2[i];
            }

            sNickNameID = pData.m_Sender;
            // The sender is tried as a game-text key; when the lookup is empty the raw sender
            // string is shown. sNickNameID keeps the raw value for the portrait lookup in SetInfo.
            string sNickNameText = DataManager.Instance().GetGameText(sNickNameID);
            if (string.IsNullOrEmpty(sNickNameText))
            {
                sNickName = pData.m_Sender;
            }
            else
            {
                sNickName = sNickNameText;
            }

            string sMsgText = DataManager.Instance().GetGameText(pData.m_Message);
            // Mail type 1 wraps the looked-up message in the cash_reward_text format. When the
            // message key has no text, the raw message is used unformatted; when the format is
            // missing, the looked-up message is used as is.
            if (pData.m_MailType == 1)
            {
                string fmt = DataManager.Instance().GetGameText("cash_reward_text");

                if (string.IsNullOrEmpty(sMsgText))
                {
                    sText = pData.m_Message;
                }
                else
                {
                    if (!string.IsNullOrEmpty(fmt))
                    {
                        sText = string.Format(fmt, sMsgText);
                    }
                    else
                    {
                        sText = sMsgText;
                    }
                }
            }
            else
            {
                if (string.IsNullOrEmpty(sMsgText))
                {
                    sText = pData.m_Message;
                }
                else
                {
                    sText = sMsgText;
                }
            }

            // The time is formatted once here, so the row text does not count down while the list
            // is shown.
            sRemainTime = GetRemainTimeString(pData.m_RemoveTime);
            bNew = false;
        }

        /// <summary>
        /// Friend-point rows carry one reward, a fixed item ID with m_sLoveNumber as the amount.
        /// Love type 0 uses the give-point text and any other value the help-point text, and these
        /// rows never expire.
        /// </summary>
        public MailNode(UIMailFriendPoint pData)
        {
            iCount = 1;
            iItemID = new int[iCount];
            iItemID[0] = 2006;
            iNumber = new int[iCount];
            iNumber[0] = pData.m_sLoveNumber;
            sNickNameID = pData.m_Name;
            sNickName = pData.m_Name;

            if (pData.m_sLoveType == 0)
            {
                sText = DataManager.Instance().GetGameText("MailUI_GivePoint");
            }
            else
            {
                sText = DataManager.Instance().GetGameText("MailUI_HelpPoint");
            }
            sRemainTime = DataManager.Instance().GetGameText("MailUI_InfiniteDay");
            bNew = false;
        }

        /// <summary>
        /// Shows only the largest unit: whole days if at least one day remains, otherwise whole
        /// hours, otherwise minutes. A non-positive ToTime returns the infinite-day text whatever
        /// the arithmetic gave.
        /// </summary>
        public string GetRemainTimeString(long ToTime)
        {
            long RemainTime = DataManager.Instance().GetRemainTime(ToTime);
            // Expired mail is clamped to zero, so it shows zero minutes rather than a negative
            // count.
            if(RemainTime <= 0)
            {
                RemainTime = 0;
            }

            string str = "00:00";

            long lDay = RemainTime / 86400;
            // lHour counts total hours, not hours within the day; it is read only when lDay is
            // zero, so there it is below 24. Example: 90000 seconds gives 1 day, and 7300 seconds
            // gives 0 days and 2 hours.
            long lHour = RemainTime / 3600;
            long lMin = (RemainTime % 3600) / 60;
            long lSec = (RemainTime % 60);

            if (ToTime <= 0)
            {
                str = DataManager.Instance().GetGameText("MailUI_InfiniteDay");
            }
            else
            {
                if (lDay > 0)
                {
                    string tFormat = DataManager.Instance().GetGameText("MailUI_RemainDay");
                    if (string.IsNullOrEmpty(tFormat))
                    {
                        // Literal fallback formats are used whenever the game text table has no
                        // entry.
                        tFormat = "{0}일 남음";
                    }
                    
                    str = string.Format(tFormat, lDay);
                }
                else
                {
                    if(lHour > 0)
                    {
                        string tFormat = DataManager.Instance().GetGameText("MailUI_RemainHour");
                        if (string.IsNullOrEmpty(tFormat))
                        {
                            tFormat = "{0}시간 남음";
                        }
                        str = string.Format(tFormat, lHour);
                    }
                    else
                    {                        
                        // Rounds up a last partial minute: 45 seconds gives lMin 0 and lSec 45 and
                        // shows 1 minute, while 125 seconds still shows 2 and exactly 0 stays 0.
                        if (lMin == 0 && lSec > 0)
                        {
                            lMin++;
                        }
                        string tFormat = DataManager.Instance().GetGameText("MailUI_RemainMin");
                        if (string.IsNullOrEmpty(tFormat))
                        {
                            tFormat = "{0}분 남음";
                        }
                        str = string.Format(tFormat, lMin);
                    }
                }
            }
            return str;
        }
    }

    /// <summary>
    /// Set by the Refresh methods, and by RemoveAt when nothing is left to show. The next Update
    /// treats the list as fresh: it requests a repositioned refresh, appends another batch and then
    /// clears this flag.
    /// </summary>
    public bool m_bFirstSetting = false;
    /// <summary>
    /// Carries the first-setting request to the frame where the row count is resynced, so only that
    /// refresh repositions; later count changes refresh without it.
    /// </summary>
    bool m_bReposition = false; // 포지션 조정해라

    UIBase m_pMailUI = null;
    List<MailNode> m_pTotalMailList = new List<MailNode>();     // 반복시키는 리스트
    /// <summary>
    /// The view list is a prefix of the full list, and AddViewList relies on that to know where to
    /// continue.
    /// </summary>
    List<MailNode> m_pViewMailList = new List<MailNode>();      // 표시하는 리스트
    DragPanel m_pDragPanel = new DragPanel();   // 드레그 패널
    
    /// <summary>
    /// Read when SetInfo fills a row, so a change affects only rows filled after it.
    /// </summary>
    public bool m_bShowRemainTime = true;

    /// <summary>
    /// Must be called before Update or any Refresh. It sets up the row template with two buttons
    /// (index 0 ItemButton1, index 1 CompleteButton) and nine icon slots, and starts with zero
    /// rows.
    /// </summary>
    public void Create(UIBase pUi, GameObject pObject)
    {
        m_pDragPanel.Create(pObject);

        m_pDragPanel.SettingButtonCnt(2);
        m_pDragPanel.SettingIconCnt(9, "Item");
        m_pDragPanel.SettingButtonInfo(0, "ItemButton1");
        m_pDragPanel.SettingButtonInfo(1, "CompleteButton");
        m_pDragPanel.SetIconName(string.Empty);
        
        m_pDragPanel.ResetUICount(0);
        m_bFirstSetting = false;

        m_pMailUI = pUi;
    }

    public void SetActive(bool bActive)
    {
        if (m_pDragPanel == null || m_pDragPanel.GetParent() == null)
            return;

        m_pDragPanel.GetParent().gameObject.SetActive(bActive);
    }

    /// <summary>
    /// Resetting bSettingUI on every existing row makes the next Update rewrite it, since rows are
    /// reused for whichever node sits at their index.
    /// </summary>
    public void Clear()
    {
        m_pTotalMailList.Clear();
        m_pViewMailList.Clear();
        
        for (int iList = 0; iList < m_pDragPanel.GetPanelCount(); iList++)
        {
            if (m_pDragPanel.GetItem(iList) != null)
            {
                m_pDragPanel.GetItem(iList).bSettingUI = false;
            }
        }
    }

    /// <summary>
    /// Counts all loaded nodes, not just those that already have rows.
    /// </summary>
    public int GetListCount()
    {
        return m_pTotalMailList.Count;
    }

    /// <summary>
    /// Each Refresh variant rebuilds the list from scratch. With 25 mails the view holds 10 after
    /// the call and 20 after the next Update, and the last 5 are added once row 19 has been filled.
    /// </summary>
    public void RefreshMail(List<MAIL_BOX_DATA> lstGift)
    {
        Clear();
        for (int i = 0; i < lstGift.Count; i++)
        {
            AddMail(lstGift[i]);
        }
        AddViewList();
        m_bFirstSetting = true;
    }
    public void RefreshPayMail(List<MAIL_BOX_DATA> lstPayItem)
    {
        Clear();
        for (int i = 0; i < lstPayItem.Count; i++)
        {
            AddPayItem(lstPayItem[i]);
        }
        AddViewList();
        m_bFirstSetting = true;
    }
    public void RefreshFriend(List<UIMailFriendPoint> lstFrined)
    {
        Clear();
        for (int i = 0; i < lstFrined.Count; i++)
        {
            AddFriend(lstFrined[i]);
        }
        AddViewList();
        m_bFirstSetting = true;
    }

    /// <summary>
    /// Removes one node and cuts the view list back to the rows before it, so later nodes are
    /// re-appended from the shifted full list. Example: with 20 shown and iIdx 5, the view keeps
    /// nodes 0 to 4 and the next Update shrinks the panel to five rows.
    /// </summary>
    public void RemoveAt(int iIdx)
    {
        if (m_pTotalMailList.Count > 0 && m_pTotalMailList.Count > iIdx)
        {
            m_pTotalMailList.RemoveAt(iIdx);
        }

        if (m_pViewMailList.Count > 0 && m_pViewMailList.Count > iIdx)
        {
            m_pViewMailList.RemoveRange(iIdx, m_pViewMailList.Count - iIdx);
        }

        // If nothing remains shown, as with iIdx 0, the rows are dropped and first setting is
        // raised so the next Update appends a fresh batch.
        if (m_pViewMailList.Count <= 0)
        {
            m_pDragPanel.ResetUICount(0);
            m_bFirstSetting = true;
        }

        if (m_pDragPanel != null)
        {
            // Marks rows iIdx and iIdx-1 for redraw. Once row iIdx-1, now the last shown entry, is
            // filled again while visible, Update treats it as last and appends the next batch.
            for (int i = 0; i < 2; i++)
            {
                if (iIdx - i >= 0)
                {
                    PanelItemInfo pPanelItem = m_pDragPanel.GetItem(iIdx - i);
                    if (pPanelItem != null)
                    {
                        pPanelItem.bSettingUI = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A mail counts as new when DataManager has no record of its UID among the previous
    /// normal-mail IDs; AddPayItem does the same check against the pay-mail IDs.
    /// </summary>
    void AddMail(MAIL_BOX_DATA pData)
    {
        MailNode pNode = new MailNode(pData);
        if (!DataManager.Instance().FindPrvNormalMailID(pData.m_UID))
        {
            pNode.bNew = true;
        }
        m_pTotalMailList.Add(pNode);
    }

    void AddPayItem(MAIL_BOX_DATA pData)
    {
        MailNode pNode = new MailNode(pData);
        if (!DataManager.Instance().FindPrvPayMailID(pData.m_UID))
        {
            pNode.bNew = true;
        }
        m_pTotalMailList.Add(pNode);
    }

    /// <summary>
    /// Love types 0 and 1 are checked against separate recorded friend lists; any other type is
    /// never flagged new.
    /// </summary>
    void AddFriend(UIMailFriendPoint pData)
    {
        MailNode pNode = new MailNode(pData);
        if (pData.m_sLoveType == 0)
        {
            if (!DataManager.Instance().FindPrvSendGivePointFriendID(pData.m_lFriendIndex))
            {
                pNode.bNew = true;
            }
        }
        else if (pData.m_sLoveType == 1)
        {
            if (!DataManager.Instance().FindPrvSendHelpPointFriendID(pData.m_lFriendIndex))
            {
                pNode.bNew = true;
            }
        }
        m_pTotalMailList.Add(pNode);
    }

    /// <summary>
    /// Appends up to ADD_COUNT nodes after the current end of the view list. With 10 shown and 14
    /// loaded it adds nodes 10 to 13; with all shown it adds nothing.
    /// </summary>
    void AddViewList()
    {
        int iCnt = m_pViewMailList.Count;
        for (int i = iCnt; i < iCnt + ADD_COUNT; i++)
        {
            if (m_pTotalMailList.Count <= i)
                break;

            m_pViewMailList.Add(m_pTotalMailList[i]);
        }
    }

    /// <summary>
    /// Only the button kind is returned, following the indices set in Create; the row index the
    /// drag panel reports is not returned.
    /// </summary>
    public int OnClick(GameObject gs)
    {
        int tKind = -1;
        int tIdx = -1;
        m_pDragPanel.GetButtonByGO(gs, out tKind, out tIdx);
        
        return tKind;
    }

    /// <summary>
    /// First resyncs the row count to the view list. It then fills every visible, unfilled row from
    /// the node at the same index, and finally appends another batch when the last shown row was
    /// filled or a new list was just loaded.
    /// </summary>
    public void Update()
    {
        // On the frame after a refresh the resync is skipped and only the reposition request is
        // stored. The batch appended below changes the count, so the following frame resizes with
        // reposition.
        if (m_bFirstSetting)
        {
            m_bReposition = true;
        }
        else
        {
            if (m_pDragPanel.GetPanelCount() != m_pViewMailList.Count)
            {
                m_pDragPanel.ResetUICount(m_pViewMailList.Count);
                m_pDragPanel.Refresh(m_bReposition);
                m_bReposition = false;
            }
        }

        bool bAddViewList = false;
        PanelItemInfo pPanelItem = null;
        MailNode pNode = null;

        for (int i = 0; i < m_pDragPanel.GetPanelCount(); i++)
        {
            pPanelItem = m_pDragPanel.GetItem(i);
            if (pPanelItem == null)
                continue;

            if (m_pDragPanel.IsClipIn(pPanelItem.pPanelRootObj))
            {
                if (m_pViewMailList.Count > i)
                {
                    pNode = m_pViewMailList[i];
                    if (pNode != null)              // 해당 패널에 뿌려줄 리스트가 존재하고
                    {
                        // Rows whose hide object is inactive are skipped and stay unfilled until
                        // it becomes active.
                        if (pPanelItem.pHideObj.gameObject.activeSelf && !pPanelItem.bSettingUI)
                        {
                            SetInfo(m_pMailUI, pPanelItem, pNode);
                            pPanelItem.bSettingUI = true;

                            if (i == m_pViewMailList.Count - 1)     // 마지막 리스트라면
                            {
                                bAddViewList = true;
                            }
                        }
                    }
                }
            }
        }

        // Filling the last row as it scrolls into view loads the next batch, which gives
        // incremental loading. With m_bFirstSetting set, this runs even if no row was filled.
        if (bAddViewList || m_bFirstSetting)        // 리스트 그려주는게 끝나면
        {
            AddViewList();
            m_bFirstSetting = false;
        }

        m_pDragPanel.Update();
    }

    /// <summary>
    /// Draws one attachment into the button. It then records the ItemCard texture and its icon file
    /// name in slot iIdx of the row so the row can load it; a null item hides the card instead.
    /// </summary>
    public void SetIcon(PanelItemInfo pPanelItem, int iIdx, UIButton pBtn ,ItemBase pData, int iItemCount)
    {
        UIManager.Instance().SetIconUI(pData, pBtn.gameObject, 0, 0, 0, iItemCount);
        UITexture[] lstTexture = pBtn.gameObject.GetComponentsInChildren<UITexture>(true);

        for (int i = 0; i < lstTexture.Length; i++)
        {
            if (lstTexture[i].name == "ItemCard")
            {
                if (pData != null)
                {
                    pPanelItem.strIconID[iIdx] = pData.GetIconFileName(false, true, 1);
                    pPanelItem.bIconLoad[iIdx] = true;
                    pPanelItem.pIconTexture[iIdx] = lstTexture[i];
                    pPanelItem.pIconTexture[iIdx].m_OriginColor = Color.white;

                    // For item group 1 with a count of 999 or more, the row's first icon texture
                    // is raised by 4 units; otherwise it sits at the origin.
                    if (pData.iItemGroup == 1 && iItemCount >= 999)
                    {
                        pPanelItem.pIconTexture[0].gameObject.transform.localPosition = new Vector3(0f, 4f, 0f);
                    }
                    else
                    {
                        pPanelItem.pIconTexture[0].gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                    }
                }
                else
                {
                    lstTexture[i].gameObject.SetActive(false);
                }
            }
        }

        // An inactive texture that has been flagged for loading gets an explicit Update call.
        if (pPanelItem.pIconTexture[iIdx] != null && !pPanelItem.pIconTexture[iIdx].gameObject.activeSelf)
        {
            if(pPanelItem.bIconLoad[iIdx])
            {
                pPanelItem.pIconTexture[iIdx].Update();
            }
        }
    }

    /// <summary>
    /// Writes one node into a reused row by finding child widgets by name. Any child not named as
    /// expected is left as it was.
    /// </summary>
    public void SetInfo(UIBase pUi, PanelItemInfo pPanelItem, MailNode pNode)
    {
        UILabel[] lstLabel = pPanelItem.pPanelRootObj.GetComponentsInChildren<UILabel>(true);
        UISprite[] lstSprite = pPanelItem.pPanelRootObj.GetComponentsInChildren<UISprite>(true);
        UIButton[] lstBtn = pPanelItem.pPanelRootObj.GetComponentsInChildren<UIButton>(true);

        for (int i = 0; i < lstLabel.Length; i++)
        {
            if (lstLabel[i].name == "MailTitleLabel")
            {
                // Puts literal brackets around an NGUI colour tag that makes the nickname white.
                lstLabel[i].text = "[[ffffff]" + pNode.sNickName + "]";
            }
            else if (lstLabel[i].name == "MailContentLabel")
            {
                lstLabel[i].text = pNode.sText;
            }
            else if (lstLabel[i].name == "RemainLabel")
            {
                lstLabel[i].text = pNode.sRemainTime;
            }
        }

        for (int i = 0; i < lstSprite.Length; i++)
        {
            if (lstSprite[i].name == "NewImg")     // 안읽은 우편
            {
                lstSprite[i].gameObject.SetActive(pNode.bNew);
            }
            else if (lstSprite[i].name == "ChaSprite")
            {
                string sSprName = string.Empty;
                // The portrait is chosen from the raw sender ID; when no sprite is found, the row
                // keeps its current sprite.
                sSprName = DataManager.Instance().FindPostNicknameSpr(pNode.sNickNameID);
                if (!string.IsNullOrEmpty(sSprName))
                {
                    lstSprite[i].spriteName = sSprName;
                }
            }
        }

        ItemBase PostManItem = null;
        for (int i = 0; i < lstBtn.Length; i++)
        {
            // A button named ItemN matches j equal to N-1, and one named just Item matches at j 0.
            // Each match is hidden first and shown again only when the node has an item at that
            // index, the item data exists and pUi is not null.
            for (int j = 0; j < 9; j++)
            {
                if (lstBtn[i].name == "Item" + (j + 1) || lstBtn[i].name == "Item")
                {
                    lstBtn[i].gameObject.SetActive(false);          // 이 경우 아이템을 랜더하지 않음으로 배경을 애초에 꺼준다.
                    if (j < pNode.iCount)
                    {
                        PostManItem = DataManager.Instance().GetItemData(pNode.iItemID[j]);
                        if (PostManItem != null)
                        {
                            if (pUi != null)
                            {
                                lstBtn[i].gameObject.SetActive(true);
                                SetIcon(pPanelItem, j, lstBtn[i], PostManItem, pNode.iNumber[j]);
                                pUi.SetIconTip(PostManItem.iID, lstBtn[i].gameObject, pNode.iNumber[j]);
                            }
                        }
                    }
                    break;
                }
            }

            // A plain Item button ends the search, so it shows only the first attachment and
            // buttons after it are not visited.
            if (lstBtn[i].name == "Item")   // 아이템 출력 필드
            {
                break;
            }
        }

        Transform[] lstTransform = pPanelItem.pPanelRootObj.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < lstTransform.Length; i++)
        {
            // Only the first object named Remain is toggled.
            if (lstTransform[i].name == "Remain")
            {
                if (m_bShowRemainTime)
                {
                    if (!lstTransform[i].gameObject.activeSelf)
                    {
                        lstTransform[i].gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (lstTransform[i].gameObject.activeSelf)
                    {
                        lstTransform[i].gameObject.SetActive(false);
                    }
                }
                break;
            }
        }
    }
}
