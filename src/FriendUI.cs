/*
 * Drives the friend screen with three tabs (current friends, incoming requests and recommended
 * users), each backed by its own ListPanelFriend scroll list. Every Refresh method copies the
 * matching dictionary of JCNetworkManager.Instance.m_FriendManager into the shared m_Friends list,
 * fills the rows by index and makes that list m_pSelectDrag, so a button in row i acts on
 * m_Friends[i]. Button clicks send network requests whose callbacks refresh the visible tab.
 * Update runs every frame: it re-enables the recommend refresh after 60 seconds, sends "gift all"
 * requests one at a time and counts down the close delay before the UI removes itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class FriendUI : UIBase
{
    // 갱신 가능한지 불가능인지 ...1분 주기
	public static float m_fRefreshRrecommendTimer = 0;
	public static bool m_bRefleshRecommendFriend = true;
	/// <summary>
	/// Whether FriendUpdateButton may be pressed. Create applies it to the button, and Update sets
	/// it back to true once the cooldown has run out.
	/// </summary>
	public static bool m_bRefreshRecommendMode = true;
	
	/// <summary>
	/// One list per tab. Only the list matching m_eNowType gets per-frame Update calls.
	/// </summary>
	protected ListPanelFriend m_pDragFriend = new ListPanelFriend();
    protected ListPanelFriend m_pDragRequest = new ListPanelFriend();
    protected ListPanelFriend m_pDragAdd = new ListPanelFriend();

    protected int m_iFriendCount = 1;
    /// <summary>
    /// Rows of whichever tab was refreshed last, in the dictionary's enumeration order. The row
    /// index of a clicked button is used directly as the index into this list.
    /// </summary>
    protected List<JCFriend> m_Friends = new List<JCFriend>();
    protected List<UIDragPanelContents> m_PanelFriends = new List<UIDragPanelContents>();

    protected GameObject m_pPanelList = null;
    protected GameObject m_pPanelInvite = null;
    protected GameObject m_pPanelRequest = null;
    protected GameObject m_pPanelAdd = null;
    protected GameObject m_pPanelLine = null;
    protected GameObject m_pPanelLineGame = null;
   
    /// <summary>
    /// Chooses which tab's list Update drives and which set of row buttons OnClick handles.
    /// </summary>
    public EFriendState m_eNowType = EFriendState.EFriendState_Complete;
    
    UISprite m_pSpriteNew = null;
    UISprite m_pSpriteListNew = null;
    UILabel m_pLabelListFriendCount = null;
    UILabel m_pLabelRequestFriendCount = null;
    UIInput m_pInputSearch = null;
    UIButton m_pGiftAllButton = null;
    UIButton m_pRequestButton = null;
    
    /// <summary>
    /// The list whose rows OnClick searches for the pressed button.
    /// </summary>
    protected ListPanelFriend m_pSelectDrag = null;
    /// <summary>
    /// Friend targeted by the last row visit or invite. OnFriendInvite uses it to remove that entry
    /// from the recommendations. It is null after a search-box invite or a tab change.
    /// </summary>
    protected JCFriend m_pSelectFriend = null;
    bool m_bFriendNew = false;
    /// <summary>
    /// Frames left before the UI removes itself. While this is above zero, clicks are ignored.
    /// </summary>
    int m_nRemoveCount = 0;
    /// <summary>
    /// Row index of the last handled row button. The delete confirmation callback reads it later.
    /// </summary>
    int m_nSelectIdx = 0;

    /// <summary>
    /// Gift-all state: this flag is true while a batch runs, the Next flag lets Update send one
    /// more request, the index marks where the next search in m_Friends starts, and the count
    /// tracks successful sends shown in FriendGiftAllUi.
    /// </summary>
    private bool m_bAllFriendGiftSend = false;
    private bool m_bAllFriendGiftSendNext = false;
    private int m_nAllFriendGiftSendIdx = 0;
    private int m_nSendGiftCount = 0;
    /// <summary>
    /// True while VisitUI is open on top of this UI. CloseUI refuses to close during that time.
    /// </summary>
    protected bool m_bWaitFriendUI = false;


    /// <summary>
    /// Shows the RequestNew sprite whenever the accept dictionary holds at least one incoming
    /// request, and hides it otherwise.
    /// </summary>
    public void CheckRequest()     // 요청받은 친구가 있는지.
    {
        Dictionary<string, JCFriend> dic = null;

        dic = JCNetworkManager.Instance.m_FriendManager.m_FriendAccepts;
        if (dic.Count > 0)
            m_pSpriteNew.gameObject.SetActive(true);        // 네모 박스
        else m_pSpriteNew.gameObject.SetActive(false);
    }

    public bool IsLineList()
    {
        return false;
    }
    /// <summary>
    /// Reports whether the LineListPanel object is shown. Every Refresh method hides that panel.
    /// </summary>
    public bool IsLineInviteMode()
    {
        return m_pPanelLine.gameObject.activeSelf;
    }

    public bool IsLineGiftMode()
    {
        return m_pPanelLineGame.gameObject.activeSelf;
    }

    /// <summary>
    /// Switches to the friend tab: hides every other panel, rebuilds m_Friends from m_MyFriends,
    /// sizes the list to that count and fills the rows. Tab switches pass true for bRepostion; the
    /// gift and delete callbacks pass false.
    /// </summary>
    public void RefreshFriend( bool bRepostion )    // 친구보기
    {
        SetActive(m_pPanelList, true);
        SetActive(m_pPanelInvite, false);
        SetActive(m_pPanelRequest, false);
        SetActive(m_pPanelAdd, false);
        SetActive(m_pPanelLine, false);
        SetActive(m_pPanelLineGame, false);

        m_eNowType = EFriendState.EFriendState_Complete;
       
        m_Friends.Clear();
        Dictionary<string, JCFriend> dic = null;

        dic = JCNetworkManager.Instance.m_FriendManager.m_MyFriends;

        if (dic != null)
        {
            foreach (JCFriend key in dic.Values)
            {
                m_Friends.Add( key );
            }
        }

        // ResetUICount sizes the list first. The loop then stops at whichever is smaller, the
        // panel count or the friend count, so it never indexes past m_Friends.
        m_pDragFriend.ResetUICount( m_Friends.Count, false );

        for (int i = 0; i < m_pDragFriend.GetPanelCount(); i++)
        {
            if (i >= m_Friends.Count) break;

            m_pDragFriend.SetInfo( i, EFriendState.EFriendState_Complete, m_Friends[i] );
        }

        m_pDragFriend.Refresh( bRepostion );
        m_pDragFriend.Update( this, false );

        // The count is shown against a fixed cap of 50 in the text. For example, 12 friends shows
        // "12/50".
        m_pLabelListFriendCount.text = m_Friends.Count + "/50";
        m_pSelectDrag = m_pDragFriend;
        
        RefreshUIPanels();
    }

    /// <summary>
    /// Same rebuild as RefreshFriend, but from m_FriendAccepts. It also sets m_bFriendNew and the
    /// RequestNew sprite from the resulting count, so handling the last request hides the sprite.
    /// </summary>
    public void RefreshRequest() // 친구 요청
    {
        SetActive(m_pPanelRequest, true);
        SetActive(m_pPanelList, false);
        SetActive(m_pPanelInvite, false);
        SetActive(m_pPanelAdd, false);
        SetActive(m_pPanelLine, false);
        SetActive(m_pPanelLineGame, false);
     
        m_eNowType = EFriendState.EFriendState_Accept;

        m_Friends.Clear();
        Dictionary<string, JCFriend> dic = null;

        dic = JCNetworkManager.Instance.m_FriendManager.m_FriendAccepts;

        if (dic != null)
        {
            foreach (JCFriend key in dic.Values)
            {
                m_Friends.Add(key);
            }
        }

        m_pDragRequest.ResetUICount(m_Friends.Count, false);

        for (int i = 0; i < m_pDragRequest.GetPanelCount(); i++)
        {
            if (i >= m_Friends.Count) break;

            m_pDragRequest.SetInfo(i, EFriendState.EFriendState_Accept, m_Friends[i]);
        }

        m_pDragRequest.Refresh(true);
        m_pDragRequest.Update(this, false);

        string str = DataManager.Instance().GetGameText("FriendUI_FriendCount");
        m_pSelectDrag = m_pDragRequest;

        if (m_Friends.Count > 0)
            m_bFriendNew = true;
        else m_bFriendNew = false;
        
        SetActive( m_pSpriteNew, m_bFriendNew );

        RefreshUIPanels();
    }

    /// <summary>
    /// Rebuilds the recommend tab from m_RecommendFriends and sets the static
    /// m_bRefleshRecommendFriend flag.
    /// </summary>
    public void RefreshAdd()
    {
		m_bRefleshRecommendFriend = true;
		
        SetActive(m_pPanelAdd, true);
        SetActive(m_pPanelList, false);
        SetActive(m_pPanelInvite, false);
        SetActive(m_pPanelRequest, false);
        SetActive(m_pPanelLine, false);
        SetActive(m_pPanelLineGame, false);
       
        m_eNowType = EFriendState.EFriendState_Recommend;

        m_Friends.Clear();
        Dictionary<string, JCFriend> dic = null;

        dic = JCNetworkManager.Instance.m_FriendManager.m_RecommendFriends;

        if (dic != null)
        {
            foreach (JCFriend key in dic.Values)
            {
                m_Friends.Add(key);
            }
        }

        m_pDragAdd.ResetUICount(m_Friends.Count, false);

        for (int i = 0; i < m_pDragAdd.GetPanelCount(); i++)
        {
            if (i >= m_Friends.Count) break;

            m_pDragAdd.SetInfo(i, EFriendState.EFriendState_Recommend, m_Friends[i]);
        }

        m_pDragAdd.Refresh(true);
        m_pDragAdd.Update(this, false);
        
        m_pSelectDrag = m_pDragAdd;
        RefreshUIPanels();
    }

   /// <summary>
   /// Finds the named child objects once, builds the three lists (each with one button, one
   /// ItemCard icon and the same icon prefix) and opens on the friend tab. The panels are searched
   /// first because each list's Create takes its panel object.
   /// </summary>
   public override void Create()
   {
       base.Create();
       if (m_pParent == null)
           return;
       // Passing true includes inactive children, so the hidden tab panels are found as well.
       Transform[] t = m_pParent.GetComponentsInChildren<Transform>(true);

       for (int i = 0; i < t.Length; i++)
       {
           if (t[i].name == "ListPanel")
           {
               m_pPanelList = t[i].gameObject;
           }
           else if (t[i].name == "InvitePanel")
           {
               m_pPanelInvite = t[i].gameObject;
           }
           else if (t[i].name == "RequestPanel")
           {
               m_pPanelRequest = t[i].gameObject;
           }
           else if (t[i].name == "AddPanel")
           {
               m_pPanelAdd = t[i].gameObject;
           }
           else if (t[i].name == "LineListPanel")
           {
               m_pPanelLine = t[i].gameObject;
           }
           else if (t[i].name == "LineGameListPanel")
           {
               m_pPanelLineGame = t[i].gameObject;
           }
       }

       UISprite[] sprites = m_pParent.GetComponentsInChildren<UISprite>(true);

       for (int i = 0; i < sprites.Length; i++)
       {
           if (sprites[i].name == "RequestNew")
           {
               m_pSpriteNew = sprites[i];
           }
           else if (sprites[i].name == "ListNew")
           {
               m_pSpriteListNew = sprites[i];
           }
       }

       UILabel[] labels = m_pParent.GetComponentsInChildren<UILabel>(true);

       for (int i = 0; i < labels.Length; i++)
       {
           if (labels[i].name == "ListFriendCountLabel")
           {
               m_pLabelListFriendCount = labels[i];
           }
           else if (labels[i].name == "RequestFriendCountLabel")
           {
               m_pLabelRequestFriendCount = labels[i];
           }
         
       }

       UIInput[] inputs = m_pParent.GetComponentsInChildren<UIInput>(true);

       for (int i = 0; i < inputs.Length; i++)
       {
           if (inputs[i].name == "IDButton")
           {
               m_pInputSearch = inputs[i];
               m_pInputSearch.onSubmit = OnSubmit;
               // The search input accepts at most 12 characters and submits through OnSubmit.
               m_pInputSearch.maxChars = 12;
           }
       }

       UIButton[] buttons = m_pParent.GetComponentsInChildren<UIButton>(true);

       for (int i = 0; i < buttons.Length; i++)
       {
           if (buttons[i].name == "GiftAllButton")
           {
               m_pGiftAllButton = buttons[i];
           }
           else if (buttons[i].name == "FriendUpdateButton")
           {
               m_pRequestButton = buttons[i];
               // The button starts in the state held by the static flag, so a cooldown still
               // running from an earlier instance keeps it disabled.
               SetEnabled(buttons[i], m_bRefreshRecommendMode, true);
           }
       }

       SetActive(m_pPanelList, true);
       SetActive(m_pPanelInvite, false);
       SetActive(m_pPanelRequest, false);
       SetActive(m_pPanelAdd, false);
       SetActive(m_pPanelLine, false);
       SetActive(m_pPanelLineGame, false);
   
       m_pDragFriend.Create( m_pPanelList.gameObject );
       m_pDragFriend.SettingButtonCnt( 1 );
       m_pDragFriend.SettingIconCnt( 1, "ItemCard" );
       m_pDragFriend.SettingButtonInfo( 0, "ItemButton1" );
       m_pDragFriend.SetIconName( "unit/icon_" );
       m_pDragFriend.ResetUICount( 0, false );
       m_pDragFriend.Update( this, false );

       m_pDragRequest.Create( m_pPanelRequest.gameObject );
       m_pDragRequest.SettingButtonCnt( 1 );
       m_pDragRequest.SettingIconCnt( 1, "ItemCard" );
       m_pDragRequest.SettingButtonInfo( 0, "ItemButton1" );
       m_pDragRequest.SetIconName( "unit/icon_" );
       m_pDragRequest.ResetUICount( 0, false );
       m_pDragRequest.Update( this, false );

       m_pDragAdd.Create( m_pPanelAdd.gameObject );
       m_pDragAdd.SettingButtonCnt( 1 );
       m_pDragAdd.SettingIconCnt( 1, "ItemCard" );
       m_pDragAdd.SettingButtonInfo( 0, "ItemButton1" );
       m_pDragAdd.SetIconName( "unit/icon_" );
       m_pDragAdd.ResetUICount( 0, false );
       m_pDragAdd.Update( this, false );

       SetActive(m_pSpriteNew, m_bFriendNew);

       // RefreshFriend needs m_pDragFriend created and the count label found, both of which happen
       // above.
       RefreshFriend(true);
       
       m_bAllFriendGiftSend = false;
       CheckRequest();
       m_pSpriteListNew.gameObject.SetActive(false);
       
       // Gift-all starts disabled. Update enables it once any friend has m_GiveFlag set.
       SetEnabled(m_pGiftAllButton, false, true);
   }
   /// <summary>
   /// Shows LobbyUI again before the base release.
   /// </summary>
   public override void Release()
   {
       LobbyUI pLobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
       if (pLobby != null)
       {
           pLobby.SetActive( true );
       }

       base.Release();
   }

   /// <summary>
   /// Called every frame. It returns false only right after RemoveUI, once the UI is gone.
   /// </summary>
   public override bool Update()
   {
       // Example: if the button was pressed at Time.time 100, it is enabled again on the first
       // frame after 160.
       if(Time.time - m_fRefreshRrecommendTimer > 60.0f)	// 60초 단위로 갱신
		{
			m_bRefreshRecommendMode = true;
			SetEnabled(m_pRequestButton, true, true);
		}
     
       // On the friend tab only. The gift-all button and the ListNew sprite follow whether any
       // friend has m_GiveFlag set, and the panels are refreshed only when that state changes.
       if (EFriendState.EFriendState_Complete == m_eNowType)
       {
           bool bGift = false;
           for (int i = 0; i < m_Friends.Count; ++i)
           {
               if (m_Friends[i].m_GiveFlag != 0)
               {
                   m_pSpriteListNew.gameObject.SetActive(true);
                   bGift = true;
                   break;
               }
           }
           if (m_pGiftAllButton.isEnabled != bGift)
           {
               m_pSpriteListNew.gameObject.SetActive(bGift);
               SetEnabled(m_pGiftAllButton, bGift, true);
               RefreshUIPanels();
           }

           // Sends one gift per round trip: a request goes out only after the previous callback
           // set the Next flag. The search resumes at the stored index. With flags at rows 1 and
           // 4, the first pass sends row 1 and stores 2; after the callback, the next scan starts
           // at 2 and sends row 4. When no flagged row remains, all three fields are reset.
           if (m_bAllFriendGiftSend)
           {
               if (m_bAllFriendGiftSendNext)
               {
                   int i = m_nAllFriendGiftSendIdx;
                   m_bAllFriendGiftSend = false;
                   for (; i < m_Friends.Count; ++i)
                   {
                       if (m_Friends[i].m_GiveFlag != 0)
                       {
                           JCNetworkManager.Instance.SendFriendGiveReq(m_Friends[i].m_FriendAccountUID, OnSendAllFriendGift);
                           m_nAllFriendGiftSendIdx = i + 1;
                           m_bAllFriendGiftSendNext = false;
                           m_bAllFriendGiftSend = true;
                           break;
                       }
                   }
                   if(false==m_bAllFriendGiftSend)
                   {
                       m_nAllFriendGiftSendIdx = 0;
                       m_bAllFriendGiftSendNext = false;
                       m_bAllFriendGiftSend = false;
                   }
               }
               // While a batch runs, this return skips the list update and the close countdown.
               return true;
           }
       }

       switch( m_eNowType )
       {
           case EFriendState.EFriendState_Complete:
               m_pDragFriend.Update( this, false );
               break;
           case EFriendState.EFriendState_Accept:
               m_pDragRequest.Update( this, false );
               break;
           case EFriendState.EFriendState_Recommend:
               m_pDragAdd.Update( this, false );
               break;
       }

       // Close countdown: CloseButton or CloseUI sets it to 5, so removal happens on the fifth
       // Update after that.
       if (m_nRemoveCount > 0)
       {
           --m_nRemoveCount;
           if (m_nRemoveCount <= 0)
           {
               UIManager.Instance().RemoveUI("FriendUI");
               return false;
           }
       }

       return true;
   }

   /// <summary>
   /// Invites a user by typed nickname. The comparison with the player's own name ignores case, so
   /// "Bob" typed by "bob" gets the own-name popup. The request itself sends the text exactly as
   /// typed.
   /// </summary>
   public override void OnSubmit(string inputString)
   {
       string inputName = inputString.ToLower();
       string myName = JCNetworkManager.Instance.GetNickName().ToLower();
       if (string.IsNullOrEmpty(inputString) || inputName == myName)
       {
           if (inputName == myName)
           {
               UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("FriendUI_PopupMyName"),
                   ePopupType.ePopup_Basic, ePopupButtonType.eOK);
               return;
           }
           else
           {
               UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("FriendUI_PopupInputYourFriend"),
                   ePopupType.ePopup_Basic, ePopupButtonType.eOK);
               return;
           }
       }
       JCNetworkManager.Instance.SendFriendInviteReq(inputString, OnFriendInvite);
   }

   /// <summary>
   /// Tab buttons. They are ignored while a server reply is pending or a gift-all batch runs, and
   /// each switch clears m_pSelectFriend.
   /// </summary>
   public override void OnActivate(GameObject gs)  // 텝 버튼
   {
       if(true==m_bWaitServer)
       {
           return;
       }
       if(true==m_bAllFriendGiftSend)
       {
           return;
       }
       m_pSelectFriend = null;
       if (gs.name == "SortList")
       {
           RefreshFriend(true);
       }
       else if (gs.name == "SortRequest")
       {
           RefreshRequest();
       }
       else if (gs.name == "SortAdd")
       {
           RefreshAdd();
       }
   }

   /// <summary>
   /// Result of the confirmation popup for deleting a friend. The row comes from m_nSelectIdx,
   /// stored when the delete button was pressed, so m_Friends must still hold the same order when
   /// this runs.
   /// </summary>
   public void PopupCallBack_Complete_DeleteButton(bool bOk)
   {
       if (bOk)
       {
           JCNetworkManager.Instance.SendFriendRemoveReq(m_Friends[m_nSelectIdx].m_FriendAccountUID,
                   OnFriendDelete);
       }
   }

   /// <summary>
   /// Callback for each gift-all request. Any error ends the batch and sends -1 to FriendGiftAllUi.
   /// Success raises the count, rebuilds the friend list and lets Update send the next gift.
   /// </summary>
   public void OnSendAllFriendGift(short sError)
   {
       FriendGiftAllUi pUi = UIManager.Instance().GetUI("FriendGiftAllUi") as FriendGiftAllUi;
       if (sError != 0)
       {
           m_bAllFriendGiftSendNext = false;
           m_bAllFriendGiftSend = false;
           m_nAllFriendGiftSendIdx = 0;
           if (pUi != null)
               pUi.SetCount(-1);
           DataManager.Log("FriendUI.OnFriendGift " + sError);
           return;
       }

       m_nSendGiftCount++;
      
       if (pUi != null)
       {
           pUi.SetCount(m_nSendGiftCount);
       }

       // m_Friends is rebuilt here, so Update continues from the stored index in the new list.
       RefreshFriend(false);
       m_bAllFriendGiftSendNext = true;
   }

   /// <summary>
   /// Callback given to AddUI for FriendGiftAllUi. It counts the friends with m_GiveFlag set as the
   /// maximum (for example, 3 of 10 friends gives a target of 3), resets the sent count and arms
   /// the batch so the next Update sends the first gift.
   /// </summary>
   public void CallBack_FriendGiftAllUi(UIBase pUi, int nSel)
   {
       if (pUi == null) return;
       FriendGiftAllUi pGiftAllUi = (FriendGiftAllUi)pUi;
       int nLimitToday = 0;

       for (int i = 0; i < m_Friends.Count; ++i)
       {
           if (m_Friends[i].m_GiveFlag != 0)
           {
               nLimitToday++;
           }
       }

       m_nSendGiftCount = 0;
       pGiftAllUi.SetMaxCount(nLimitToday);
       pGiftAllUi.SetCount(m_nSendGiftCount);
       m_bAllFriendGiftSendNext = true;
       m_bAllFriendGiftSend = true;
       m_nAllFriendGiftSendIdx = 0;
   }

   /// <summary>
   /// Routes clicks. Fixed buttons are matched by name first; otherwise the pressed object is
   /// searched among the row buttons of the current list, and its row index picks the friend in
   /// m_Friends. Clicks are dropped while closing, while waiting on the server or while sending
   /// gifts.
   /// </summary>
   public override void OnClick( GameObject gs )   // 버튼 클릭시 반응
   {
       if( gs == null )
       {
           return;
       }
       if(m_nRemoveCount > 0)
       {
           return;
       }
       if(true==m_bWaitServer)
       {
           return;
       }
       if(true==m_bAllFriendGiftSend)
       {
           return;
       }

       if (gs.name == "CloseButton")
       {
           DataManager.Instance().SaveHaveList(SaveHaveListType.FRIEND);
           // Starts the countdown instead of removing the UI now; Update removes it after five
           // frames.
           m_nRemoveCount = 5;
           return;
       }
       else if (gs.name == "GiftAllButton")
       {
           UIManager.Instance().AddUI("FriendGiftAllUi", CallBack_FriendGiftAllUi);
           return;
       }
       else if (gs.name == "FriendUpdateButton")
       {
		   // Starts the 60-second cooldown and asks for a new user list; OnRecommendFriend then
		   // redraws the recommend tab.
		   m_bRefreshRecommendMode = false;
		   m_fRefreshRrecommendTimer = Time.time;
           SetEnabled(m_pRequestButton, false, true);
           JCNetworkManager.Instance.SendUserListReq(new JCCallbackFunc(OnRecommendFriend));
           return;
       }
       string str;
       PanelItemInfo pInfo;
       UIButton[] buttons;
       for (int i = 0; i < m_pSelectDrag.GetPanelCount(); i++)
       {
           pInfo = m_pSelectDrag.GetPanel(i);
           if (pInfo != null && pInfo.pPanelRootObj == null)
               continue;

           buttons = pInfo.pPanelRootObj.GetComponentsInChildren<UIButton>(true);

           for (int j = 0; j < buttons.Length; j++)
           {
               // Both the name and the object are compared because every row has buttons with the
               // same names.
               if (buttons[j].name == gs.name && buttons[j].gameObject == gs)
               {
                   m_nSelectIdx = i;
                   switch (m_eNowType)
                   {
                       case EFriendState.EFriendState_Accept:
                           {
                               if (buttons[j].name == "DeleteButton")
                               {
                                   // On the request tab, DeleteButton rejects the request at once,
                                   // without the confirmation popup the friend tab uses.
                                   JCNetworkManager.Instance.SendFriendRemoveReq(m_Friends[i].m_FriendAccountUID,
                                       OnRequestDelete);
                               }
                               else if (buttons[j].name == "AcceptButton")
                               {
                                   JCNetworkManager.Instance.SendFriendAcceptReq(m_Friends[i].m_FriendAccountUID,
                                       OnRequestAccept);
                               }
                               else if (buttons[j].name == "VisitButton")
                               {
                                   m_pSelectFriend = m_Friends[i];
                                   JCNetworkManager.Instance.SendUserVisiteReq(m_Friends[i].m_FriendNickName,
                                       OnFriendVisit);
                               }
                           }
                           break;
                       case EFriendState.EFriendState_Complete:
                           {
                               if (buttons[j].name == "DeleteButton")
                               {
                                   str = DataManager.Instance().GetGameText("FriendUI_ReqDelete");
                                   if (string.IsNullOrEmpty(str))
                                       str = "친구를 삭제 하시겠습니까?";
                                   UIManager.Instance().OpenPopup(PopupCallBack_Complete_DeleteButton, null,
                                       str,
                                       ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel);
                               }
                               else if (buttons[j].name == "GiftButton")
                               {
                                   // A gift is sent only when the friend's m_GiveFlag is nonzero;
                                   // otherwise the click does nothing.
                                   if (m_Friends[i].m_GiveFlag != 0)
                                   {
                                       JCNetworkManager.Instance.SendFriendGiveReq(m_Friends[i].m_FriendAccountUID,
                                           OnFriendGift);
                                   }
                               }
                               else if (buttons[j].name == "VisitButton")
                               {
                                   m_pSelectFriend = m_Friends[i];
                                   JCNetworkManager.Instance.SendUserVisiteReq(m_Friends[i].m_FriendNickName,
                                       OnFriendVisit);
                               }
                           }
                           break;
                       case EFriendState.EFriendState_Recommend:
                           {
                               if (buttons[j].name == "RequestButton")
                               {
                                   m_pSelectFriend = m_Friends[i];
                                   JCNetworkManager.Instance.SendFriendInviteReq(m_Friends[i].m_FriendNickName,
                                       OnFriendInvite);
                               }
                               else if (buttons[j].name == "VisitButton")
                               {
                                   m_pSelectFriend = m_Friends[i];
                                   JCNetworkManager.Instance.SendUserVisiteReq(m_Friends[i].m_FriendNickName,
                                       OnFriendVisit);
                               }
                           }
                           break;
                   }
               }
           }
       }
       
   }

   /// <summary>
   /// Clears the search box on any result. On success, when the invite came from a row, it removes
   /// that user from the recommendations by nickname key and redraws; the confirmation popup is
   /// shown either way. Errors show nothing.
   /// </summary>
   public void OnFriendInvite(short sError)    // 친구신청 결과 
   {
       m_pInputSearch.text = "";

       if (sError == 0)     // 결과 정상적인
       {
           Dictionary<string, JCFriend> dic = JCNetworkManager.Instance.m_FriendManager.m_RecommendFriends;

           if (dic != null && m_pSelectFriend != null)
           {
               dic.Remove(m_pSelectFriend.m_FriendNickName);
               RefreshAdd();
               CheckRequest();
               m_pSelectFriend = null;
           }

           UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("FriendUI_PopupMsg_VisitFriend"),
               ePopupType.ePopup_Basic, ePopupButtonType.eOK );
       }
   }

    /// <summary>
    /// Refreshes only if the friend tab is still the current one.
    /// </summary>
    public void OnFriendGift(short sError)      // 그 친구 선물
    {
        if (sError != 0)
            return;
        switch (m_eNowType)
        {
            case EFriendState.EFriendState_Complete:
                {
                    RefreshFriend(false);
                } break;
        }
    }

    public void OnFriendDelete(short sError)        // 그 친구 삭제
    {
        if (sError != 0)
            return;

        RefreshFriend(false);
    }

    public void OnRequestDelete(short sError)       // 요청 삭제 ( 요청중인 목록 )
    {
        if (sError != 0)
            return;

        // Rebuilding the request tab also hides the RequestNew sprite when no requests remain.
        RefreshRequest();
    }

    public void OnRequestAccept(short sError)       // 요청 수락
    {
        if (sError != 0)
            return;

        // CheckRequest then syncs the sprite with the accept dictionary directly.
        RefreshRequest();
        CheckRequest();
    }

    /// <summary>
    /// Opens VisitUI and blocks CloseUI until OnFriendUI reports that it has finished.
    /// </summary>
    public void OnFriendVisit(short sError)         // 그 친구 방문
    {
        if (sError != 0)
        {
            return;
        }

        m_bWaitFriendUI = true;
        UIManager.Instance().AddUI("VisitUI", OnFriendUI);
    }

	/// <summary>
	/// On success, fills the recommend list from the current m_Friends. RefreshAdd then rebuilds
	/// m_Friends from m_RecommendFriends and fills the list again.
	/// </summary>
	public void OnRecommendFriend(short sError)
	{
        if (sError != 0)
        {
            DataManager.Log("FriendUI.OnRecommendFriend " + sError);
            return;
        }

        m_pDragAdd.ResetUICount(m_Friends.Count, false);

        for (int i = 0; i < m_pDragAdd.GetPanelCount(); i++)
        {
            if (i >= m_Friends.Count) break;

            m_pDragAdd.SetInfo(i, EFriendState.EFriendState_Recommend, m_Friends[i]);
        }

        RefreshAdd();
    }

    public void OnFriendUI(UIBase pUI, int iSel)
    {
        m_bWaitFriendUI = false;
    }

    /// <summary>
    /// Returns false while VisitUI is open. A second close during the countdown returns true
    /// without restarting it. Otherwise it starts the five-frame countdown and defers to the base.
    /// </summary>
    public override bool CloseUI()
    {
        if (m_bWaitFriendUI)
            return false;

        if (m_nRemoveCount > 0)
            return true;
        m_nRemoveCount = 5;

        return base.CloseUI();
    }

    /// <summary>
    /// Drops a user from the recommendations by nickname and redraws, but only when the recommend
    /// tab is the current list.
    /// </summary>
    public void RemoveRecommendFriend( string sNickName )
    {
        if (m_pSelectDrag == m_pDragAdd)
        {
            Dictionary<string, JCFriend> dic = JCNetworkManager.Instance.m_FriendManager.m_RecommendFriends;

            if (dic != null)
            {
                dic.Remove(sNickName);
                RefreshAdd();
                CheckRequest();
            }
        }
    }    
}
