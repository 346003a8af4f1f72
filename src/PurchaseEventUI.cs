/*
 * Shows a paged shop of event goods, four to a page, that are bought with one event currency.
 * Create copies DataManager's event list, takes the currency TID from its first entry, sizes the
 * drag panel, fills every button through Refresh and hides the confirm popup camera. Clicking an
 * item checks the coin balance and the per-item purchase limit, stores the selection and opens the
 * popup. OK sends the buy request and blocks input with m_bWaitServer until OnEventItemBuy or
 * OnAddItemInfo clears it. CloseUI closes the popup first and otherwise removes this UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class PurchaseEventUI : UIBase 
{
	/// <summary>
	/// Its buttons ItemButton1 to ItemButton4 form one page; GetButtonByGO maps a clicked button
	/// back to its page and slot.
	/// </summary>
	private DragPanel m_pEventPanel;
	/// <summary>
	/// Its order must match the panel, because an entry is addressed as page * 4 + slot.
	/// </summary>
	private List<EventData> m_pEventList = new List<EventData>();

	/// <summary>
	/// These three are set when an item is clicked and are read when OK is pressed and in the
	/// popup's price label.
	/// </summary>
	int m_iSelEventIndex;
	int m_iSelGoodsIndex;
	int m_iSelGoodsPrice;

	/// <summary>
	/// Stays 0 when the event list is empty, because Create only sets it for the first entry.
	/// </summary>
	public int m_iEventCoinTID = 0;
	public int m_iPrevEventCoin = 0;

	//경품 리스트
	public List<RewardInfo> m_pRewardReceived = new List<RewardInfo>();

	/// <summary>
	/// Whether this camera's object is active doubles as "confirm popup open", which CloseUI and
	/// the OK and Cancel handlers rely on.
	/// </summary>
	protected Camera m_pBuyCamera = null;

	public PurchaseEventUI()
	{

	}

	public override void Create()
	{
		base.Create();
		
		// When there is no parent nothing is built and m_pEventPanel stays unset, while Update and
		// Refresh use it.
		if(m_pParent == null)
			return ;

		m_pEventPanel = new DragPanel();
		m_pEventPanel.Create(m_pParent);
		m_pEventPanel.SettingButtonCnt(4);
		m_pEventPanel.SettingButtonInfo(0, "ItemButton1");
		m_pEventPanel.SettingButtonInfo(1, "ItemButton2");
		m_pEventPanel.SettingButtonInfo(2, "ItemButton3");
		m_pEventPanel.SettingButtonInfo(3, "ItemButton4");

		m_pEventList.Clear();
		for(int i = 0; i < DataManager.Instance().m_pEventList.Count; ++i)
		{
			m_pEventList.Add(DataManager.Instance().m_pEventList[i]);
			if(i == 0)
				m_iEventCoinTID = m_pEventList[0].m_iSellTID;
		}

		// Rounds up to whole pages: 9 entries give 9 / 4 = 2 and a remainder of 1, so 3 pages.
		int iPanget = m_pEventList.Count / 4;
		if(m_pEventList.Count % 4 > 0)
			++iPanget;

		m_pEventPanel.ResetUICount(iPanget, true);

		// Must follow ResetUICount, since Refresh fetches each page with GetPanel.
		Refresh();

		// Passing true also finds inactive cameras; if several are named PopupCamera, the last one
		// wins.
		Camera[] pCams = m_pParent.GetComponentsInChildren<Camera>(true);
		for(int i = 0; i < pCams.Length; ++i)
		{
			if(pCams[i].name == "PopupCamera")
			{
				m_pBuyCamera = pCams[i];
				m_pBuyCamera.gameObject.SetActive(false);
			}
		}
	}

	public override void SetActive(bool bActive)
	{
		m_pParent.SetActive(bActive);
	}

	public override bool Update()
	{
		m_pEventPanel.Update();
		return true;
	}

	public override void OnClick(GameObject gs)
	{
		if(m_bWaitServer)
			return;

		if(gs.name == "CloseButton")
		{
			CloseUI();
		}
		else if(gs.name == "PopupCancelButton")
		{
			CloseUI();
		}
		else if(gs.name == "PopupOKButton")
		{
			// The popup is open at this point, so CloseUI only hides it and returns, and this UI
			// stays.
			CloseUI();

			m_iPrevEventCoin = GetEventCoinCount();

			// Other clicks are ignored until the server answers. On success this flag is reset in
			// OnAddItemInfo when AcceptAllUI is newly added, or in OnEventItemBuy when it already
			// exists. On error it is reset in OnEventItemBuy.
			m_bWaitServer = true;
			JCNetworkManager.Instance.SendEventItemBuyReq(new JCCallbackFunc(OnEventItemBuy), m_iSelEventIndex, m_iSelGoodsIndex);
		}
		else
		{
			int i0, i1;
			if(m_pEventPanel.GetButtonByGO(gs, out i0, out i1))
			{
				// For example, page 1, slot 2 gives entry 6.
				int index = i0 * 4 + i1;

				int iHaveCoin = GetEventCoinCount();

				// The coin check runs before the limit check, so a player short of coins sees
				// Alert1 even when the limit is also reached.
				if(iHaveCoin < m_pEventList[index].m_iPrice)
				{
					UIManager.Instance().OpenPopup(null, null , DataManager.Instance().GetGameText("Songpyeon_Alert1"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0);
					return;
				}

				if(IsOverBuy(m_pEventList[index]))
				{
					//초과구매
					UIManager.Instance().OpenPopup(null, null , DataManager.Instance().GetGameText("Songpyeon_Alert2"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0);
					return;
				}

				m_iSelEventIndex		= m_pEventList[index].m_iEventIndex;
				m_iSelGoodsIndex		= m_pEventList[index].m_iGoodsIndex;
				m_iSelGoodsPrice		= m_pEventList[index].m_iPrice;

				// Cleared so the reward display after this purchase starts from an empty list.
				m_pRewardReceived.Clear ();

				string sPopupText = DataManager.Instance().GetGameText("PurchasePopup");
				string sMsg = string.Empty;
				// When the text is missing, the popup shows an empty message.
				if(sPopupText != null)
				{
					sMsg = string.Format(sPopupText, DataManager.Instance().GetGameText(m_pEventList[index].m_sNameID));
				}

				OpenBuyPopup(sMsg);

				return;
			}
		}

		base.OnClick(gs);
	}

	public void OpenBuyPopup(string sText)
	{
		// Without the camera no popup opens, so OK can never be pressed for this selection.
		if(m_pBuyCamera != null)
		{
			m_pBuyCamera.gameObject.SetActive(true);
		}
		else
			return ;

		UILabel[] pTexts = m_pBuyCamera.gameObject.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < pTexts.Length; ++i)
		{
			if(pTexts[i].name == "PriceLabel")
			{
				pTexts[i].text = m_iSelGoodsPrice.ToString();
			}
			else if(pTexts[i].name == "Text")
			{
				pTexts[i].text = sText;
			}
		}
	}

	public void OnPopupUIEventItemBuy(UIBase pUI, int iSel)
	{
	}

	public void OnEventItemBuy(short sError)
	{
		// Zero means success; any other code just unblocks input without a refresh.
		if(sError == 0)
		{
			Refresh();

			// When AcceptAllUI is not open yet, it is added asynchronously and OnAddItemInfo fills
			// it; otherwise it is filled right here.
			AcceptAllUI pUI = UIManager.Instance().GetUI("AcceptAllUI") as AcceptAllUI;
			if(pUI == null)
				UIManager.Instance().AddUI("AcceptAllUI", new UICallback(OnAddItemInfo));
			else
			{
				if(m_pRewardReceived != null || m_pRewardReceived.Count > 0)
					pUI.SetActive (true);
			
				bool bLast = false;
				for(int i = 0; i < m_pRewardReceived.Count; ++i)
				{
					bLast = false;
					// Only the final reward is flagged; with 3 rewards, index 2 gets true.
					if(i == m_pRewardReceived.Count - 1)
						bLast = true;
					
					pUI.AddItem(m_pRewardReceived[i], false, bLast);
				}
				
				m_pRewardReceived.Clear();
				m_bWaitServer = false;
			}

			LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
			if(pLobbyUI != null)
				pLobbyUI.CheckNewIcon();
		}
		else
		{
			m_bWaitServer = false;
		}
	}

	public void OnAddItemInfo(UIBase pUI, int iSel)
	{
		m_bWaitServer = false;

		if(pUI == null)
			return ;

		((AcceptAllUI)pUI).SetRewardAllCount(1, DataManager.Instance().GetGameText("Hangawi_Shop_Title"), DataManager.Instance().GetGameText("PurchaseUI_BuyComplete"));
		for(int i = 0; i < m_pRewardReceived.Count; ++i)
		{
			bool bLast = false;
			if(i == m_pRewardReceived.Count - 1)
				bLast = true;

			((AcceptAllUI)pUI).AddItem(m_pRewardReceived[i], false, bLast);
		}
	}

	public override bool CloseUI()
	{
		// A close request hides the popup first and leaves this UI open; only a second request
		// removes it.
		if(m_pBuyCamera != null && m_pBuyCamera.gameObject.activeSelf)
		{
			m_pBuyCamera.gameObject.SetActive(false);
			return true;
		}
	
		LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if(pLobbyUI != null)
			pLobbyUI.CheckNewIcon();
		
		UIManager.Instance().RemoveUI("PurchaseEventUI");
		return true;
	}

	public void Refresh()
	{
		m_pEventPanel.Refresh(false);

		// Passing true also updates labels on inactive objects.
		UILabel[] pLabels = m_pParent.GetComponentsInChildren<UILabel>(true);
		
		for(int i = 0; i < pLabels.Length; ++i)
		{
			if(pLabels[i].name == "LabelHaveNumber")
			{
				pLabels[i].text = GetEventCoinCount().ToString();
			}
		}

		// The same round-up as in Create, so it visits every page that ResetUICount built.
		int iPanget = m_pEventList.Count / 4;
		if(m_pEventList.Count % 4 != 0)
			++iPanget;

		for(int p = 0; p < iPanget; ++p)
		{
			PanelItemInfo pPanel = m_pEventPanel.GetPanel(p);

			for(int i = 0; i < 4; ++i)
			{
				// On the last page only real entries are set: with 9 entries, page 2 fills slot 0
				// and skips slots 1 to 3.
				if(p * 4 + i >= m_pEventList.Count)
					continue;
				
				SettingUIInfo(pPanel.pButtons[i].gameObject, m_pEventList[p * 4 + i]);
			}
		}
	}

	//eventData의 m_iSellTID 화폐를 가지고 있는 수량을 리턴하는 함수(화폐는 하나로 통일되어있으니 첫번째 이벤트 정보로 화폐를 결정하자)
	public int GetEventCoinCount()
	{
		// Returns 0 when the network manager has no material for this TID.
		JCItemMaterial pMaterial = JCNetworkManager.Instance.GetItemMaterialInfo(m_iEventCoinTID);
		if (pMaterial != null)
		{
			return pMaterial.m_Count;
		}
		
		return 0;
	}

		
	/// <summary>
	/// Returns true when the server-reported count for the same event id and goods index reaches
	/// the limit: with a limit of 3, a count of 3 is over. No record means false.
	/// </summary>
	bool IsOverBuy(EventData pData)
	{
		for(int i = 0; i < JCNetworkManager.Instance.m_pEventItemDataList.Count; ++i)
		{
			if(JCNetworkManager.Instance.m_pEventItemDataList[i].m_EventID == pData.m_iEventIndex)
			{
				for(int j = 0; j < JCNetworkManager.Instance.m_pEventItemDataList[i].m_Item.Length; ++j)
				{
					if(JCNetworkManager.Instance.m_pEventItemDataList[i].m_Item[j].m_ItemTID == pData.m_iGoodsIndex)
					{
						if(JCNetworkManager.Instance.m_pEventItemDataList[i].m_Item[j].m_ItemCount >= pData.m_iBuyCount)
						{
							return true;
						}
					}
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// Same lookup as IsOverBuy, but it returns the first matching count, or 0 when no record is
	/// found.
	/// </summary>
	int GetCurrBuyCount(EventData pData)
	{
		for(int i = 0; i < JCNetworkManager.Instance.m_pEventItemDataList.Count; ++i)
		{
			if(JCNetworkManager.Instance.m_pEventItemDataList[i].m_EventID == pData.m_iEventIndex)
			{
				for(int j = 0; j < JCNetworkManager.Instance.m_pEventItemDataList[i].m_Item.Length; ++j)
				{
					if(JCNetworkManager.Instance.m_pEventItemDataList[i].m_Item[j].m_ItemTID == pData.m_iGoodsIndex)
					{
						return JCNetworkManager.Instance.m_pEventItemDataList[i].m_Item[j].m_ItemCount;
					}
				}
			}
		}
		
		return 0;
	}

	public void SettingUIInfo(GameObject gs, EventData pInfo)
	{
		if(gs == null || pInfo == null)
			return ;

		UILabel[] pLabels = gs.GetComponentsInChildren<UILabel>(true);
		for(int j = 0; j < pLabels.Length; ++j)
		{
			if(pLabels[j].name == "NameLabel")
			{
				pLabels[j].text = DataManager.Instance().GetGameText(pInfo.m_sNameID);
			}
			else if(pLabels[j].name == "PriceLabel")
			{
				pLabels[j].text = pInfo.m_iPrice.ToString();
			}
			else if(pLabels[j].name == "LimitedLabel")
			{
				string sMsg = DataManager.Instance().GetGameText("Hangawi_Text");
				if (sMsg != null)
				{
					// The first argument is the current count and the second is the limit, as in
					// GetCurrBuyCount and m_iBuyCount.
					pLabels[j].text = string.Format(sMsg, GetCurrBuyCount(pInfo), pInfo.m_iBuyCount);
				}
			}
		}
		
		SetIconUI(pInfo.m_iItemTID, gs, 0, 0, 0, pInfo.m_iNumber);
		SetIconTip(pInfo.m_iItemTID, gs);

		UIButton pBtn = gs.GetComponent<UIButton>();

		// The button is only disabled once the limit is reached; nothing here enables it again.
		if(GetCurrBuyCount(pInfo) >= pInfo.m_iBuyCount && pBtn != null)
		{
			SetEnabled(pBtn, false);		
		}
	}
}
