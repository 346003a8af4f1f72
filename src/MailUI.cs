/*
 * Runs a three-tab mailbox screen for gift mail, paid mail and friend point mail, and lets the
 * player claim one entry or every entry in the open tab. Create finds the widgets by name.
 * SettingMode swaps the visible panel and rebuilds the tab's list from the lists JCNetworkManager
 * holds. A claim goes from OnClick through a confirm popup to PopupCallback_ItemGet, then
 * Click_GetGiftItem or Click_GetFriendItem, which fill m_clSendItemInfo and open AcceptAllUI.
 * OnMailAcceptAll sends the first request; each reply reaches OnMailReceive, and in claim-all mode
 * Update sends the next one. While a claim runs, the flags m_bIsMakingAcceptAllUI, m_bIsAddItem
 * and m_eAllItemGetMode block clicks, tab switches and closing.
 */
using UnityEngine;
using System.Collections.Generic;


public class MailUI : UIBase
{
	/// <summary>
	/// The values double as indexes into m_pMailModeCheckBox, and E_MAXCNT sets that array's
	/// length; E_NONE's slot is never filled by Create.
	/// </summary>
	public enum EMAILMODE
	{
		E_NONE = 0,
		E_GIFT,
		E_BUY,
		E_FRIEND,
		E_MAXCNT
	}

	/// <summary>
	/// Starts at E_NONE so the first SettingMode call from Create counts as a change and loads the
	/// gift tab.
	/// </summary>
	EMAILMODE 					m_ePanelMode = EMAILMODE.E_NONE;
	/// <summary>
	/// E_ALLGET is set when claim-all starts; after the first reply it becomes E_NEXTGET, which
	/// lets Update send each further request; E_NONE means no claim-all is running.
	/// </summary>
	enum	EALLMAILGET
	{
		E_NONE = 0,
		E_ALLGET,
		E_NEXTGET,
	};
	/// <summary>
	/// Anything other than E_NONE makes OnClick, OnActivate and CloseUI ignore input until the
	/// batch ends or fails.
	/// </summary>
	EALLMAILGET					m_eAllItemGetMode = EALLMAILGET.E_NONE;
	/// <summary>
	/// Filled by Create from the tab checkboxes named SortNormal, SortPay and SortEvent.
	/// </summary>
	UICheckbox[]				m_pMailModeCheckBox	= new UICheckbox[(int)EMAILMODE.E_MAXCNT];
	protected	UIButton 			m_pButtonAll = null;
	UISprite					m_pSpriteMailNew = null;
	UISprite					m_pSpriteEventNew = null;
	UISprite					m_pSpritePayNew = null;
	/// <summary>
	/// Counts time since the last reply in claim-all mode; Update sends the next request only once
	/// this passes 0.1 seconds.
	/// </summary>
	protected	float				m_fAllAcceptTimer = 0f;

	List<MAIL_BOX_DATA>			m_lstGift = new List<MAIL_BOX_DATA>();
	List<MAIL_BOX_DATA>			m_lstBuyItem = new List<MAIL_BOX_DATA>();
	List<UIMailFriendPoint>		m_lstFrined = new List<UIMailFriendPoint>();

	/// <summary>
	/// Holds the claim in progress: list index, item slot snapshot and replies received against
	/// replies expected. OnMailReceiveFail swaps in a fresh one.
	/// </summary>
	SendItemInfo				m_clSendItemInfo = new SendItemInfo();

	/// <summary>
	/// Set by SettingServerList; Update carries out the reload later, once no claim or AcceptAllUI
	/// is active.
	/// </summary>
	bool						m_bGetServerMailList = false;
	bool						m_bIsMakingAcceptAllUI = false;				//보상 수령 연출의 Ui 생성중에 true.
	/// <summary>
	/// True from the sending of a request until the last expected reply arrives or a failure resets
	/// it.
	/// </summary>
	bool						m_bIsAddItem = false;
	/// <summary>
	/// Row index picked by OnClick and read by PopupCallback_ItemGet; -1 means nothing is selected.
	/// </summary>
	int							m_nSelectButtonIdx = -1;

	// 모이기 / 보내기의 전체 OR일부가 선택되었을 때.
	bool						m_bSendItemAll = false;

	// 다수의 결과 보여주기를 위해, 
	// 메일의 아이템 받기 기능 때문에 탭마다 따로 Panel을 갖고 있음.
	MailPanelList				m_pMailPanelList = new MailPanelList();
	/// <summary>
	/// Gift and paid mail share this panel; SettingMode changes only its remaining-time display.
	/// </summary>
	MailPanelList				m_pMailItemPanel = new MailPanelList();		// 선물/지급 메일 에서 사용.
	MailPanelList				m_pMailFriendPanel = new MailPanelList();	// 친구 관련 메일 에서 사용함.

	public MailUI()
	{ }

	/// <summary>
	/// Matches child objects by name. The two group panels are checked first and skip the component
	/// lookups. The other children are bound by their first matching component: button, then
	/// sprite, then checkbox.
	/// </summary>
	public override void Create()
	{
		base.Create();

		if (m_pParent == null) return;

		Transform[] pChildUI = m_pParent.GetComponentsInChildren<Transform>(true);
		UIButton	pButton = null;
		UISprite	pSprite = null;
		UICheckbox	pCheckBox = null;
		if(pChildUI != null)
		{
			for (int i = 0; i < pChildUI.Length; i++ )
			{
				if (pChildUI[i].name == "NomalGroup")
				{
					m_pMailItemPanel.Create(this, pChildUI[i].gameObject);
					m_pMailItemPanel.SetActive(false);
					continue;
				}
				else if (pChildUI[i].name == "FriendGroup")
				{
					m_pMailFriendPanel.Create(this, pChildUI[i].gameObject);
					m_pMailFriendPanel.SetActive(false);
					continue;
				}
				
				pButton = pChildUI[i].GetComponent<UIButton>();
				if (pButton != null)
				{
					switch (pButton.name)
					{						
						case "AllSend":		{ m_pButtonAll = pButton; }break;
						default:break;
					}
					continue;
				}
				pSprite = pChildUI[i].GetComponent<UISprite>();
				if (pSprite != null)
				{
					switch (pSprite.name)
					{
						case "NormalNew":	{ m_pSpriteMailNew = pSprite; }break;
						// Two sprites share this name; the parent's name decides whether it marks
						// the paid tab or the friend tab.
						case "EventlNew":
							{
								if( pSprite.transform.parent != null && pSprite.transform.parent.name == "SortPay")
								{
									m_pSpritePayNew = pSprite;
								}
								if( pSprite.transform.parent != null && pSprite.transform.parent.name == "SortEvent" )
								{
									m_pSpriteEventNew = pSprite;
								}
							}break;

						default: break;
					}
					continue;
				}
				pCheckBox = pChildUI[i].GetComponent<UICheckbox>();
				if (pCheckBox != null)
				{
					switch (pCheckBox.name)
					{
						case "SortNormal":	{ m_pMailModeCheckBox[(int)(EMAILMODE.E_GIFT)]		= pCheckBox;}break;
						case "SortPay":		{ m_pMailModeCheckBox[(int)(EMAILMODE.E_BUY)]		= pCheckBox;}break;
						case "SortEvent":	{ m_pMailModeCheckBox[(int)(EMAILMODE.E_FRIEND)]	= pCheckBox;}break;
						default: break;
					}
					continue;
				}
			}
		}

		// 메일 리스트 초기화
		SettingMode(EMAILMODE.E_GIFT);
		// Clears the flag on whichever panel SettingMode just made current, which is the gift
		// panel.
		m_pMailPanelList.m_bFirstSetting = false;
	}

	/// <summary>
	/// Returns true without closing while a claim is in progress or AcceptAllUI is open, so a
	/// pending reply never reaches a removed screen.
	/// </summary>
	public override bool CloseUI()
	{
		if (m_bIsMakingAcceptAllUI)		return true;
		if (m_bIsAddItem)				return true;
		if ((UIManager.Instance().GetUI("AcceptAllUI") as AcceptAllUI) != null)	return true;
		if (m_eAllItemGetMode != EALLMAILGET.E_NONE)		return true;

		DataManager.Instance().SaveMailUID();
		UIManager.Instance().RemoveUI("MailUI");
		return base.CloseUI();
	}

	/// <summary>
	/// On teardown the lobby's new-mail icons are rechecked, a hidden gem purchase screen is shown
	/// again and item info is refreshed.
	/// </summary>
	public override void Release()
	{

		LobbyUI pLobby = (LobbyUI)UIManager.Instance().GetUI("LobbyUI");
		if (pLobby != null && pLobby.GetActive())
		{
			pLobby.CheckNewIcon();
		}

		PurchaseGemUI pGemUI = UIManager.Instance().GetUI("PurchaseGemUI") as PurchaseGemUI;
		if (pGemUI != null && !pGemUI.GetActive())
		{
			pGemUI.SetActive(true);
		}

		UIManager.Instance().RefreshItemInfo();
		base.Release();
	}

	/// <summary>
	/// Checks only the checkbox for eMode and unchecks the rest, and returns early if that tab's
	/// checkbox was not found. Claim-all is disabled on the paid tab.
	/// </summary>
	public void SettingPanel(EMAILMODE eMode)
	{
		if (m_pMailModeCheckBox[(int)eMode] == null)
		{
			return;
		}

		for (int i = 0; i < (int)EMAILMODE.E_MAXCNT; i++)
		{
			if (m_pMailModeCheckBox[i] == null)
			{
				continue;
			}
			if (i == (int)eMode)
			{
				m_pMailModeCheckBox[i].isChecked = true;
			}
			else
			{
				m_pMailModeCheckBox[i].isChecked = false;
			}
		}

		if (eMode == EMAILMODE.E_BUY)
		{
			SetEnabled(m_pButtonAll, false);
		}
		else
		{
			SetEnabled(m_pButtonAll);
		}
	}

	/// <summary>
	/// Tab checkboxes arrive here; the same busy checks as OnClick stop tab switches during a
	/// claim.
	/// </summary>
	public override void OnActivate(GameObject gs)
	{
		if (m_bIsMakingAcceptAllUI)							return;
		if (m_bIsAddItem)									return;
		if (m_eAllItemGetMode != EALLMAILGET.E_NONE)		return;
		if (gs == null)	return;

		switch (gs.name)
		{
			case "SortNormal":	{ SettingMode(EMAILMODE.E_GIFT);		}break;
			case "SortPay":		{ SettingMode(EMAILMODE.E_BUY);			}break;
			case "SortEvent":	{ SettingMode(EMAILMODE.E_FRIEND);		}break;
			default:			break;
		}

		base.OnActivate(gs);
	}

	public EMAILMODE GetPanelMode()
	{
		return m_ePanelMode;
	}

	/// <summary>
	/// selection and the all flag are reset first, so a click that matches no row leaves nothing
	/// for the popup callback to act on.
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		if (m_bIsMakingAcceptAllUI)							return;
		if (m_bIsAddItem)									return;
		if (m_eAllItemGetMode != EALLMAILGET.E_NONE)		return;
		if (gs == null)
		{
			return;
		}

		if (gs.name == "CloseButton")
		{
			CloseUI();
			return;
		}

		m_nSelectButtonIdx = -1;
		m_bSendItemAll = false;

		string sText = string.Empty;
		// Claim-all always starts at index 0, because each reply removes the claimed entry and
		// shifts the rest forward.
		if (gs == m_pButtonAll.gameObject)
		{
			m_eAllItemGetMode = EALLMAILGET.E_ALLGET;
			m_nSelectButtonIdx = 0;
			m_bSendItemAll = true;
			// Friend points are claimed without a confirm popup, and gift mail uses one only for
			// claim-all.
			if (m_ePanelMode == EMAILMODE.E_FRIEND)		PopupCallback_ItemGet(true);
			else{
				sText = DataManager.Instance().GetGameText("Mail_popup_Acceptall");
				UIManager.Instance().OpenPopup(PopupCallback_ItemGet, null, sText, ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel);
			}
		}
		else
		{
			// The panel maps the clicked object to a row index, or to a negative value when no row
			// matches.
			m_nSelectButtonIdx = m_pMailPanelList.OnClick(gs);
			m_bSendItemAll = false;
			if (m_nSelectButtonIdx >= 0)
			{
				if (m_ePanelMode != EMAILMODE.E_BUY)	PopupCallback_ItemGet(true);
				else 
				{
					sText = DataManager.Instance().GetGameText("Mail_popup_Acceptconfirm");
					// The paid mail's message key is turned into game text and placed into the
					// confirm text's format slot.
					sText = string.Format(sText, DataManager.Instance().GetGameText(m_lstBuyItem[m_nSelectButtonIdx].m_Message));
					UIManager.Instance().OpenPopup(PopupCallback_ItemGet, null, sText, ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel);
				}
			}
		}
	}

	/// <summary>
	/// On OK the selected entry is prepared and AcceptAllUI is requested. On cancel only the
	/// claim-all mode is reset. Either way the selection is cleared afterwards, since its values
	/// have already been copied into m_clSendItemInfo.
	/// </summary>
	void PopupCallback_ItemGet(bool bOk)
	{
		if (bOk)
		{
			if (m_nSelectButtonIdx >= 0)
			{
				switch (m_ePanelMode)
				{
					case EMAILMODE.E_GIFT:
						{
							Click_GetGiftItem(m_lstGift, m_nSelectButtonIdx);
							if (m_bSendItemAll == true)
							{
								// Set after Click_GetGiftItem, which writes 1, so claim-all
								// expects one reply per entry: three gifts give a total of 3.
								m_clSendItemInfo.m_iMaxItemCnt = m_lstGift.Count;
							}
						}break;
					case EMAILMODE.E_BUY:
						{
							Click_GetGiftItem(m_lstBuyItem, m_nSelectButtonIdx);
							if (m_bSendItemAll == true)
							{
								m_clSendItemInfo.m_iMaxItemCnt = m_lstBuyItem.Count;
							}
						}break;
					case EMAILMODE.E_FRIEND:
						{
							Click_GetFriendItem(m_nSelectButtonIdx);
							if (m_bSendItemAll == true)
							{
								m_clSendItemInfo.m_iMaxItemCnt = m_lstFrined.Count;
							}
						}break;
					default: break;
				}
			}
		}
		else
		{
			m_eAllItemGetMode = EALLMAILGET.E_NONE;
		}
		m_bSendItemAll = false;
		m_nSelectButtonIdx = -1;
	}

	/// <summary>
	/// Returns without doing anything if the index is past the list's end. Copies the mail's nine
	/// item slots and flags each slot whose count is at least 999 and whose item data is a
	/// CharacterData; OnMailReceive later uses these flags to decide which rewards get a spawn.
	/// </summary>
	void Click_GetGiftItem(List<MAIL_BOX_DATA> lstPost, int iIdx)
	{
		if (lstPost == null || lstPost.Count <= iIdx)	return;

		m_clSendItemInfo.m_iIdx = iIdx;
		m_clSendItemInfo.m_iNowItemCnt = 0;
	    m_clSendItemInfo.m_iMaxItemCnt = 1;
        
		MAIL_BOX_DATA Post = lstPost[iIdx];
		m_clSendItemInfo.m_bSummonCharater = new bool[9];
		m_clSendItemInfo.m_ItemID = new int[9];
		for (int i = 0; i < 9; i++)
		{
			m_clSendItemInfo.m_ItemID[i] = Post.m_ItemTID[i];
			m_clSendItemInfo.m_bSummonCharater[i] = false;
			if (Post.m_ItemCount[i] >= 999)
			{
				CharacterData chardata = DataManager.Instance().GetItemData(Post.m_ItemTID[i]) as CharacterData;
				if (chardata != null)
				{
					m_clSendItemInfo.m_bSummonCharater[i] = true;
				}
			}
		}
		// Blocks input until OnMailAcceptAll, the callback passed to AddUI, runs.
		m_bIsMakingAcceptAllUI = true;
		UIManager.Instance().AddUI("AcceptAllUI", OnMailAcceptAll);
	}

	/// <summary>
	/// A friend entry has a single empty slot with no spawn flag, so none of its rewards match a
	/// slot.
	/// </summary>
	void Click_GetFriendItem(int iIdx)
	{
		if (m_lstFrined == null || m_lstFrined.Count <= iIdx)	return;

		m_clSendItemInfo.m_iIdx = iIdx;
		m_clSendItemInfo.m_iNowItemCnt = 0;
		m_clSendItemInfo.m_iMaxItemCnt = 1;
		m_clSendItemInfo.m_bSummonCharater = new bool[1];
		m_clSendItemInfo.m_bSummonCharater[0] = false;
		m_clSendItemInfo.m_ItemID = new int[1];
		m_clSendItemInfo.m_ItemID[0] = 0;


		UIMailFriendPoint Post = m_lstFrined[iIdx];

		m_bIsMakingAcceptAllUI = true;
		UIManager.Instance().AddUI("AcceptAllUI", OnMailAcceptAll);
	}

	/// <summary>
	/// Runs when AcceptAllUI has been created. If the UI is not an AcceptAllUI, all claim state is
	/// reset. Otherwise the title is chosen from the expected reply count (1 gives the single
	/// title, more gives the claim-all one). The UI is hidden until the reply arrives, and the
	/// request for the entry at m_iIdx is sent.
	/// </summary>
	public void OnMailAcceptAll(UIBase pUi, int iSel)
	{
		AcceptAllUI pUiAcceptAll = pUi as AcceptAllUI;
		if (pUiAcceptAll == null)
		{
			m_eAllItemGetMode = EALLMAILGET.E_NONE;
			m_bIsMakingAcceptAllUI = false;
			return;
		}

		string sTitle = null;
		if (m_clSendItemInfo.m_iMaxItemCnt <= 1)
		{		
			sTitle = DataManager.Instance().GetGameText("AcceptReward");
		}
		else
		{
			sTitle = DataManager.Instance().GetGameText("AcceptRewardAll");
		}
		var sText = DataManager.Instance().GetGameText("AcceptRewardInfo");
		pUiAcceptAll.SetRewardAllCount(m_clSendItemInfo.m_iMaxItemCnt, sTitle, sText);
		pUiAcceptAll.SetActive(false);
		m_bIsAddItem = true;

		// 메일 보내기 패킷.
		m_bWaitServer = true;
		int iIdx = m_clSendItemInfo.m_iIdx;
		switch (m_ePanelMode)
		{
			case EMAILMODE.E_GIFT:
				{
					JCNetworkManager.Instance.SendMailBoxReceiveReq(OnMailReceive, m_lstGift[iIdx].m_UID);
				}break;
			case EMAILMODE.E_BUY:
				{
					JCNetworkManager.Instance.SendMailBoxReceiveReq(OnMailReceive, m_lstBuyItem[iIdx].m_UID);
				}break;
			case EMAILMODE.E_FRIEND:
				{
					JCNetworkManager.Instance.SendFriendReceiveReq(OnMailReceive, m_lstFrined[iIdx].m_lFriendIndex, (byte)m_lstFrined[iIdx].m_sLoveType);
				}break;
			default: break;
		}

		// Cleared only after the request is sent, so input stays blocked the whole time;
		// m_bIsAddItem takes over from here.
		m_bIsMakingAcceptAllUI = false;
	}

	/// <summary>
	/// Ends the claim: clears the mode and progress, rebuilds the lists from the server on the next
	/// idle Update, and shows AcceptAllUI's cancel button if the UI is open.
	/// </summary>
	public void OnMailReceiveFail()
	{
		AcceptAllUI pUiAcceptAll = UIManager.Instance().GetUI("AcceptAllUI") as AcceptAllUI;

		m_eAllItemGetMode = EALLMAILGET.E_NONE;
		m_clSendItemInfo = new SendItemInfo();
		m_bIsAddItem = false;

		SettingServerList();

		if (pUiAcceptAll != null)
		{
			pUiAcceptAll.ViewCancleBotton();
		}
	}

	/// <summary>
	/// Handles each reply. Code 2507 fails a friend claim but on mail only marks the post as failed
	/// and goes on. Other nonzero codes fail the claim. On success the claimed entry is removed,
	/// and its rewards are added to AcceptAllUI with the last one marked.
	/// </summary>
	public void OnMailReceive(short sError)
	{
		m_bWaitServer = false;
		AcceptAllUI pUiAcceptAll = UIManager.Instance().GetUI("AcceptAllUI") as AcceptAllUI;
		if (pUiAcceptAll != null)
		{	
			pUiAcceptAll.SetActive(true);
		}

		// Counted before the error checks, so a failed reply still counts toward m_iMaxItemCnt.
		m_clSendItemInfo.m_iNowItemCnt++;

		if (m_ePanelMode == EMAILMODE.E_FRIEND && sError == 2507)
		{
			OnMailReceiveFail();
			return;
		}

		if (sError != 0 && sError != 2507)
		{
			OnMailReceiveFail();
			return;
		}

		if (sError == 2507)
		{
			pUiAcceptAll.SetPostReceiveFailed();
		}

		List<RewardInfo> lstPostReward = new List<RewardInfo>();
		RewardInfo clPostReward;
		int iIdx = m_clSendItemInfo.m_iIdx;

		switch(m_ePanelMode)
		{
			case EMAILMODE.E_GIFT:
				{
					// If the local list is already empty, one blank reward is added so AcceptAllUI
					// still gets an item.
					if (m_lstGift.Count <= 0)
					{
						clPostReward = new RewardInfo();
						lstPostReward.Add(clPostReward);
					}
					else
					{
						// Mail rewards come from JCNetworkManager.m_MailGiftList, the items in the
						// server's reply, not from the local mail's slots.
						for (int i = 0; i < JCNetworkManager.Instance.m_MailGiftList.Count; i++)
						{
							clPostReward = new RewardInfo();
							clPostReward.m_TID = JCNetworkManager.Instance.m_MailGiftList[i].m_ItemTID;
							clPostReward.m_Count = JCNetworkManager.Instance.m_MailGiftList[i].m_ItemCount;
							lstPostReward.Add(clPostReward);
						}
						m_lstGift.RemoveAt(iIdx);
					}
				}break;

			case EMAILMODE.E_BUY:
				{
					if (m_lstBuyItem.Count <= 0)
					{
						clPostReward = new RewardInfo();
						lstPostReward.Add(clPostReward);
					}
					else
					{
						for (int i = 0; i < JCNetworkManager.Instance.m_MailGiftList.Count; i++)
						{
							clPostReward = new RewardInfo();
							clPostReward.m_TID = JCNetworkManager.Instance.m_MailGiftList[i].m_ItemTID;
							clPostReward.m_Count = JCNetworkManager.Instance.m_MailGiftList[i].m_ItemCount;
							lstPostReward.Add(clPostReward);
						}

						m_lstBuyItem.RemoveAt(iIdx);
					}
				}break;

			case EMAILMODE.E_FRIEND:
				{
					if (m_lstFrined.Count <= 0)
					{
						//신청한 친구가 없는 경우.
					}
					else
					{
						clPostReward = new RewardInfo();
						clPostReward.m_TID = 2006;
						// The amount is the friend entry's love number; the reward id is fixed.
						clPostReward.m_Count = m_lstFrined[m_clSendItemInfo.m_iIdx].m_sLoveNumber;
						
						// 보상 아이템을 받았을 때만 클라에서 메일 리스트에서 삭제한다.
						lstPostReward.Add(clPostReward);
						m_lstFrined.RemoveAt(iIdx);
					}
				}break;

			default: break;
		}

		// Single claims remove the row at once; claim-all leaves the panel as it is until the
		// lists are rebuilt.
		if (m_eAllItemGetMode == EALLMAILGET.E_NONE)
		{
			m_pMailPanelList.RemoveAt(iIdx);
		}

		bool bLastItem	= false;
		bool bSpawn		= false;

		if (lstPostReward.Count > 0)
		{
			for (int i = 0; i < lstPostReward.Count; i++)
			{
				bLastItem = false;
				bSpawn = false;

				// 마지막 아이템인가?
				if (i == lstPostReward.Count - 1) bLastItem = true;

				//영웅모으기 확인
				if (m_clSendItemInfo.m_ItemID != null && m_clSendItemInfo.m_bSummonCharater != null)
				{
					// The first slot with the reward's item id sets bSpawn; rewards matching no
					// slot get false.
					for (int j = 0; j < m_clSendItemInfo.m_ItemID.Length; j++)
					{
						if (m_clSendItemInfo.m_ItemID[j] == lstPostReward[i].m_TID)
						{
							if (j < m_clSendItemInfo.m_bSummonCharater.Length)
							{
								bSpawn = m_clSendItemInfo.m_bSummonCharater[j];
							}
							break;
						}
					}
				}

				pUiAcceptAll.AddItem(lstPostReward[i], bSpawn, bLastItem);
			}
		}
		else
		{
			// No reward was added for this reply (a friend claim with an empty list), so the count
			// AcceptAllUI expects drops by one.
			pUiAcceptAll.RemoveItemCount(1);		
		}

		// After the first reply, claim-all passes to Update, which sends the remaining requests
		// one at a time.
		if(m_eAllItemGetMode == EALLMAILGET.E_ALLGET)
		{
			m_eAllItemGetMode = EALLMAILGET.E_NEXTGET;
		}

		// With three entries the third reply makes the count 3 >= 3, which ends the batch and
		// frees input.
		if (m_clSendItemInfo.m_iNowItemCnt >= m_clSendItemInfo.m_iMaxItemCnt)
		{
			m_bIsAddItem = false;
			m_eAllItemGetMode = EALLMAILGET.E_NONE;
		}

		m_fAllAcceptTimer = 0f;
	}

	/// <summary>
	/// Does three things each frame. When idle, it runs any pending list reload and shows the
	/// level-up screen outside tutorials. It enables claim-all only for non-empty gift or friend
	/// tabs and never for the paid tab. During claim-all it sends the next request once the last
	/// reply is in and more than 0.1 seconds have passed.
	/// </summary>
	public override bool Update()
	{
		if (!m_bIsMakingAcceptAllUI	&& !m_bIsAddItem)
		{
			AcceptAllUI pUiAcceptAll = UIManager.Instance().GetUI("AcceptAllUI") as AcceptAllUI;
			if (pUiAcceptAll == null)
			{			
				if ( m_bGetServerMailList)
				{
					// The panel is redrawn only when the tab whose list changed is the one on
					// screen.
					EMAILMODE eServerMode = ReciveServerList();
					if (eServerMode == m_ePanelMode)
					{
						Refresh();
					}
					m_bGetServerMailList = false;
				}

				if (!TutorialManager.IsVisible())
				{
					// The level-up screen opens when the player's level exceeds
					// UserLevelUpUI.m_nDefaultLevel, exp data exists for that level, and the
					// screen is not already open.
					if (UserLevelUpUI.m_nDefaultLevel < JCNetworkManager.Instance.GetLV() && DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV()) != null)
					{
						UserLevelUpUI pLevelUp = (UserLevelUpUI)UIManager.Instance().GetUI("UserLevelUpUI");
						if (pLevelUp == null)
						{
							UIManager.Instance().AddUI("UserLevelUpUI", null);
						}
					}
				}
			}
		}

		switch (m_ePanelMode)
		{
			case EMAILMODE.E_GIFT:
				{
					if (m_lstGift.Count <= 0)   SetEnabled(m_pButtonAll, false);
					else                        SetEnabled(m_pButtonAll);
				}
				break;
			case EMAILMODE.E_BUY:
				{
					SetEnabled(m_pButtonAll, false);
				}
				break;
			case EMAILMODE.E_FRIEND:
				{
					if (m_lstFrined.Count <= 0) SetEnabled(m_pButtonAll, false);
					else                        SetEnabled(m_pButtonAll);
				}break;
		}
	
		if (m_eAllItemGetMode == EALLMAILGET.E_NEXTGET && m_bWaitServer == false)
		{
			m_fAllAcceptTimer += Time.deltaTime;

			if (m_fAllAcceptTimer > 0.1f)
			{			
				m_fAllAcceptTimer = 0f;
				int nIdx = 0;
				// Always index 0, because the previous reply removed the entry before it.
				m_clSendItemInfo.m_iIdx = nIdx;

				m_bWaitServer = true;

				switch (m_ePanelMode)
				{
					case EMAILMODE.E_GIFT:
					case EMAILMODE.E_BUY:
						{
							MAIL_BOX_DATA Post = new MAIL_BOX_DATA();
							switch (m_ePanelMode)
							{
								case EMAILMODE.E_GIFT:	Post = m_lstGift[nIdx];		break;
								case EMAILMODE.E_BUY:	Post = m_lstBuyItem[nIdx];	break;
								default: break;
							}
							// A zero UID counts as no mail, so no request is sent and the claim
							// ends as a failed one.
							if (Post.m_UID == 0)
							{
								m_bWaitServer = false;
								OnMailReceiveFail();
								break;
							}

							// The summon flags are rebuilt for the entry now at the front, using
							// the same 999-count and CharacterData test as Click_GetGiftItem.
							m_clSendItemInfo.m_bSummonCharater = new bool[9];

							for (int i = 0; i < 9; i++)
							{
								m_clSendItemInfo.m_bSummonCharater[i] = false;
								if (Post.m_ItemCount[i] >= 999)
								{
									CharacterData chardata = DataManager.Instance().GetItemData(Post.m_ItemTID[i]) as CharacterData;
									if (chardata != null)
									{
										m_clSendItemInfo.m_bSummonCharater[i] = true;
									}
								}
							}
							JCNetworkManager.Instance.SendMailBoxReceiveReq(OnMailReceive, Post.m_UID);
						}break;
					case EMAILMODE.E_FRIEND:
						{
							JCNetworkManager.Instance.SendFriendReceiveReq(OnMailReceive, m_lstFrined[nIdx].m_lFriendIndex, (byte)m_lstFrined[nIdx].m_sLoveType);
						}break;

					default:
						{
						}break;

				}			
			}
		}
		m_pMailPanelList.Update();

		return base.Update();
	}

	/// <summary>
	/// Does something only when the mode changes. It hides the old panel, picks the friend panel or
	/// the shared mail panel, and shows remaining time only for gifts. It then rebuilds the lists
	/// and redraws the new panel.
	/// </summary>
	void SettingMode(EMAILMODE ePanelMode)
	{
		if (m_ePanelMode != ePanelMode)
		{
			m_ePanelMode = ePanelMode;
			m_pMailPanelList.SetActive(false);
			if (ePanelMode == EMAILMODE.E_FRIEND)
			{
				m_pMailPanelList = m_pMailFriendPanel;
			}
			else
			{
				m_pMailPanelList = m_pMailItemPanel;
				if (ePanelMode == EMAILMODE.E_BUY)
				{
					m_pMailPanelList.m_bShowRemainTime = false;
				}
				else
				{
					m_pMailPanelList.m_bShowRemainTime = true;
				}
			}
			m_pMailPanelList.SetActive(true);
			ReciveServerList();
			Refresh();
		}
		m_ePanelMode = ePanelMode;
	}

	/// <summary>
	/// Each tab's new marker is shown exactly when its local list has at least one entry; the
	/// friend list drives the marker found under SortEvent.
	/// </summary>
	public void CheckNew()
	{
		if (m_lstGift.Count > 0)
		{
			m_pSpriteMailNew.gameObject.SetActive(true);
		}
		else
		{
			m_pSpriteMailNew.gameObject.SetActive(false);
		}

		if (m_lstBuyItem.Count > 0)
		{
			m_pSpritePayNew.gameObject.SetActive(true);
		}
		else
		{
			m_pSpritePayNew.gameObject.SetActive(false);
		}

		if (m_lstFrined.Count > 0)
		{
			m_pSpriteEventNew.gameObject.SetActive(true);
		}
		else
		{
			m_pSpriteEventNew.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Only sets the flag; the reload runs in Update once no claim or AcceptAllUI is active.
	/// </summary>
	public void SettingServerList()
	{
		m_bGetServerMailList = true;
	}

	/// <summary>
	/// Copies the server's lists into the local ones. It returns the current tab's mode if that
	/// tab's list was rebuilt, and E_NONE otherwise. A mail list is rebuilt when its count differs
	/// from the server's or from the visible panel's row count.
	/// </summary>
	EMAILMODE ReciveServerList()
	{
		EMAILMODE eHaveRefresh = EMAILMODE.E_NONE;
		// 클라이언트 리스트를 서버 리스트로.
		if (m_lstGift.Count != JCNetworkManager.Instance.m_NormalMailList.Count || m_pMailPanelList.GetListCount() != m_lstGift.Count)
		{
			m_lstGift.Clear();
			for (int i = 0; i < JCNetworkManager.Instance.m_NormalMailList.Count; i++)
			{
				MAIL_BOX_DATA Post = new MAIL_BOX_DATA();
				Post.Set(JCNetworkManager.Instance.m_NormalMailList[i]);
				m_lstGift.Add(Post);
			}
			if (m_ePanelMode == EMAILMODE.E_GIFT)
			{
				eHaveRefresh = EMAILMODE.E_GIFT;
			}
		}

		if (m_lstBuyItem.Count != JCNetworkManager.Instance.m_PayMailList.Count || m_pMailPanelList.GetListCount() != m_lstBuyItem.Count)
		{
			m_lstBuyItem.Clear();
			for (int i = 0; i < JCNetworkManager.Instance.m_PayMailList.Count; i++)
			{
				MAIL_BOX_DATA Post = new MAIL_BOX_DATA();
				Post.Set(JCNetworkManager.Instance.m_PayMailList[i]);
				m_lstBuyItem.Add(Post);
			}
			if (m_ePanelMode == EMAILMODE.E_BUY)
			{
				eHaveRefresh = EMAILMODE.E_BUY;
			}
		}

		UIMailFriendPoint pPost = null;
		List<UIMailFriendPoint> lstPost = new List<UIMailFriendPoint>();

		m_lstFrined.Clear();

		// Each friend yields up to two entries: type 0 for received give points and type 1 for
		// received help points. A friend with 5 give points and 3 help points gives two rows.
		foreach (JCFriend clFriend in JCNetworkManager.Instance.m_FriendManager.m_MyFriends.Values)
		{

			if (clFriend.m_RecvGivePoint > 0)
			{
				pPost = new UIMailFriendPoint(clFriend.m_FriendNickName, clFriend.m_FriendAccountUID, 0 , clFriend.m_RecvGivePoint);
				if (pPost != null)
				{
					lstPost.Add(pPost);
				}
			}

			if (clFriend.m_RecvHelpPoint > 0)
			{
				pPost = new UIMailFriendPoint(clFriend.m_FriendNickName, clFriend.m_FriendAccountUID, 1, clFriend.m_RecvHelpPoint);
				if (pPost != null)
				{
					lstPost.Add(pPost);
				}
			}
		}

		// m_lstFrined was just cleared, so any friend entry causes a replacement, as does a panel
		// that still shows rows.
		if (lstPost.Count != m_lstFrined.Count || m_pMailPanelList.GetListCount() != m_lstFrined.Count)
		{
			m_lstFrined = lstPost;
			if (m_ePanelMode == EMAILMODE.E_FRIEND)
			{
				eHaveRefresh = EMAILMODE.E_FRIEND;
			}
		}
		CheckNew();
		return eHaveRefresh;
	}

	/// <summary>
	/// Redraws the current panel from the list for its tab; E_NONE draws nothing.
	/// </summary>
	public void Refresh()
	{
		switch (m_ePanelMode)
		{		
			case EMAILMODE.E_GIFT:
				{
					m_pMailPanelList.RefreshMail(m_lstGift);
				} break;
			case EMAILMODE.E_BUY:
				{
					m_pMailPanelList.RefreshPayMail(m_lstBuyItem);
				} break;
			case EMAILMODE.E_FRIEND:
				{
					m_pMailPanelList.RefreshFriend(m_lstFrined);
				} break;
			default:
				{
				} break;

		}

	}

	/// <summary>
	/// Tracks one claim or claim-all batch. m_iIdx is the list index to send. m_ItemID and
	/// m_bSummonCharater are parallel slot arrays used to find spawn rewards. m_iNowItemCnt counts
	/// replies and m_iMaxItemCnt is the number of replies that ends the batch.
	/// </summary>
	public class SendItemInfo
	{
		public int		m_iIdx;
		public int[]	m_ItemID;
		public bool[]	m_bSummonCharater;
		public int		m_iNowItemCnt;
		public int		m_iMaxItemCnt;
		public SendItemInfo()
		{
		}
	}
}
