/*
 * Shows a tabbed, scrollable package shop and runs the purchase of one entry. Create finds the
 * named child widgets and calls Refresh for the first tab. Refresh rebuilds
 * m_lstSelPackageItemInfo for the chosen category, filtering by user level and collapsing open-box
 * groups, then sets m_bPanelReset. The per-frame Update calls ItemUpdate, which consumes that flag
 * to resize the drag panel and fills each row once it scrolls into view. A row click stores the
 * entry to buy in m_pSelectItem and opens BuyPopupUI; ItemBuy hands that entry to PayManager, and
 * m_bIsSending and m_bResultReward coordinate the pay callback with the result popup.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;


public class PackageShopUI : UIBase
{	

	// 소속 VIP레벨.	
	private int m_nVIPLV;
	
	private	DragPanel	m_pDragPanel						= new DragPanel();									// 드래그 패널.
	/// <summary>
	/// Entries of the current tab after Refresh's level filter and open-box de-duplication.
	/// ItemUpdate and OnClick index it with drag-panel row indices, so row i always shows entry i
	/// (or one of its sub-entries).
	/// </summary>
	private List<BillingInfo> m_lstSelPackageItemInfo;

	/// <summary>
	/// Set by Refresh. It is passed to BuyPopupUI and decides the tab-specific text in
	/// SettingSlotItem and SettingPackageItem.
	/// </summary>
	private EPackageProductType									m_eProductType						= EPackageProductType.EPackageProductType_Period;   // 상품의 카테고리 타입.
		
	/// <summary>
	/// Indexed by the category enum cast to int. Create fills the slots for the checkboxes named
	/// List1 to List4; a slot stays null if its checkbox is not found, and SetPanel checks for
	/// that.
	/// </summary>
	private UICheckbox[]										m_pListCheckBox						= new UICheckbox[5];								// 상품 선택 체크버튼.
	

	/// <summary>
	/// Scroll fraction from 0 to 1 that Refresh computes for a preselected entry. RefleshList
	/// applies it once and resets it, so 0 also means nothing is pending.
	/// </summary>
	public float												m_fAmount							= 0;
	
	
	/// <summary>
	/// Drag-panel row whose buy button was last clicked.
	/// </summary>
	private	PanelItemInfo			m_pSelectDragpItem;
	/// <summary>
	/// Entry actually being bought. For a sold-out open-box row, this is a sub-entry rather than
	/// the row's own entry. ItemBuy, the buy popup callback, the pay callback and
	/// SetPackageResultUI all read it.
	/// </summary>
	private	BillingInfo				m_pSelectItem;
	
	/// <summary>
	/// ItemBuy sets this and PayResultCallBack_PackageItemBuy clears it. While it is true,
	/// Callback_PackageResultUI hides the result UI instead of filling it.
	/// </summary>
	private bool m_bIsSending;					// 결제 진행중인가?
	/// <summary>
	/// One-shot flag. ItemBuy arms it and SetPackageResultUI clears it on its first call, so the
	/// reward list is filled at most once per purchase.
	/// </summary>
	private bool m_bResultReward;
	
	/// <summary>
	/// Set by Refresh so that the row widgets are rebuilt on the next ItemUpdate rather than inside
	/// the tab click handler.
	/// </summary>
	private bool							 m_bPanelReset							= false;
	// UI.
	private UILabel                  m_InfoText1Label;
	private UILabel                  m_InfoText2Label;
	
	/// <summary>
	/// Shown only on the Period tab; Refresh toggles it.
	/// </summary>
	private UILabel                  m_VatLabel = null;
	
	/// <summary>
	/// Shown on the Period and Limit tabs only.
	/// </summary>
	private UIButton m_TradingLawInfoButton;
	
	/// <summary>
	/// Entry that SetPanel asks to scroll to. The next Refresh turns it into m_fAmount and clears
	/// it.
	/// </summary>
	public BillingInfo m_pSelItem;
	
	private UIDraggablePanel m_pPanel;
	private UIGrid m_Grid;
	
	/// <summary>
	/// Frame countdown armed by FocusItem with 5. Update decrements it while it is positive, and a
	/// value of -1 or 0 means no focus scroll is pending.
	/// </summary>
	private int m_RepositionCount = -1;
	/// <summary>
	/// Scroll fraction that Update applies when the countdown reaches 3 and again at 0.
	/// </summary>
	private float m_RepositionIndex;
	public PackageShopUI() : base()
	{

	}

	/// <summary>
	/// Returns the first entry in the category whose contained items include iItemID, or null if
	/// the list is missing or nothing matches. For an entry with limit data, the info checked and
	/// returned is the limit data's billing info. It is used only when its level range is 0/0 (any
	/// level) or contains the user's level. For example, with min 10 and max 20, it counts at level
	/// 15 but is skipped at level 25.
	/// </summary>
	static public BillingInfo GetPackageShopData(int iItemID, EPackageProductType eInType)
	{
		List<BillingInfo> infoList = DataManager.Instance().m_PackageItemInfo[(int)eInType];
		
		if(infoList == null)
			return null;
		
		for(int i = 0; i < infoList.Count; i++)
		{
			BillingInfo pInfo = null;
			LimitItemInfo pLimitInfo = null;
			
			pLimitInfo = infoList[i].m_pLimitData;

			if(pLimitInfo != null)
			{
				if(	(pLimitInfo.m_pBillingInfo.m_iMinLevel == 0  && pLimitInfo.m_pBillingInfo.m_iMaxLevel == 0) 
					||
					(pLimitInfo.m_pBillingInfo.m_iMinLevel <= JCNetworkManager.Instance.m_UserLevel && pLimitInfo.m_pBillingInfo.m_iMaxLevel >= JCNetworkManager.Instance.m_UserLevel)
				)
				{
					pInfo = pLimitInfo.m_pBillingInfo;
				}
			}
			else 
			{
				pInfo = infoList[i];
			}

			if(pInfo != null && pInfo.m_ContainItem != null)
			{
				ITEM_BASE_DATA[]	pItemLists = pInfo.m_ContainItem;
				for(int k = 0; k < pItemLists.Length; k++ )
				{
					if(pItemLists[k].m_ItemTID == iItemID)
					{
						return pInfo;
					}
				}
			}
		}

		return null;
	}
	
	public override void Create()
	{
		// Without a parent or package data, no widgets are bound and no list is built.
		if(m_pParent == null)
			return;
		
		if(DataManager.Instance().m_PackageItemInfo == null)
			return;

		// The true argument includes inactive children, so widgets hidden in the prefab are still
		// bound.
		Transform[] pTransform = m_pParent.GetComponentsInChildren<Transform>(true);
		foreach(Transform trans in pTransform)
		{
			switch(trans.name)
			{
			case "ListPanel":
				m_pDragPanel = new DragPanel();
				m_pDragPanel.Create(trans.gameObject);
				// Each row gets six icon slots named ItemCard and four buttons. OnClick treats
				// only button indices above 0 as a purchase, so the "package" button at index 0
				// never buys.
				m_pDragPanel.SettingIconCnt(6, "ItemCard");
				m_pDragPanel.SettingButtonCnt(4);
				m_pDragPanel.SettingButtonInfo(0, "package");
				m_pDragPanel.SettingButtonInfo(1, "BuyButton");
				m_pDragPanel.SettingButtonInfo(2, "NoneBuyButton");
				m_pDragPanel.SettingButtonInfo(3, "CashBuyButton");
				m_pDragPanel.SetIconName("");
				// Starts with zero rows. The real row count is set on the first ItemUpdate after
				// Refresh.
				m_pDragPanel.ResetUICount(0, true);
				break;
			case "InfoText1Label":
				{
					UILabel pInfoText1Label = trans.GetComponent<UILabel>();
					if(pInfoText1Label != null)
						m_InfoText1Label = pInfoText1Label;
				}
				break;
			case "InfoText2Label":
				{
					UILabel pInfoText2Label = trans.GetComponent<UILabel>();
					if(pInfoText2Label != null)
						m_InfoText2Label = pInfoText2Label;
				}
				break;
			case "VatLabel":
				{
					UILabel pVatLabel = trans.GetComponent<UILabel>();
					if(pVatLabel != null)
						m_VatLabel = pVatLabel;
				}
				break;
			}
			
			// This check runs for every transform, whether or not its name matched the switch
			// above.
			UICheckbox pCheckBox = trans.GetComponent<UICheckbox>();
			if(pCheckBox != null)
			{
				switch(pCheckBox.name)
				{
				case "List1":
					m_pListCheckBox[(int)EPackageProductType.EPackageProductType_Period] = pCheckBox;
					break;
				case "List2":
					m_pListCheckBox[(int)EPackageProductType.EPackageProductType_Etc] = pCheckBox;
					break;
				case "List3":
					m_pListCheckBox[(int)EPackageProductType.EPackageProductType_Ticket] = pCheckBox;
					// The third tab's checkbox is hidden when the Ticket category has no entries.
					if(0 == DataManager.Instance().m_PackageItemInfo[(int)EPackageProductType.EPackageProductType_Ticket].Count)
					{
						SetActive(pCheckBox, false);
					}
					break;
				case "List4":
					m_pListCheckBox[(int)EPackageProductType.EPackageProductType_Limit] = pCheckBox;
					break;
				}
			}
		}

		
		// Unlike the transform and button searches, this search and the grid search omit inactive
		// objects.
		UIDraggablePanel[] pDraggablePanel = m_pParent.GetComponentsInChildren<UIDraggablePanel>();
		for(int i = 0; i < pDraggablePanel.Length; i++)
		{
			switch(pDraggablePanel[i].name)
			{
			case "Panel(Clipped View)":
				m_pPanel = pDraggablePanel[i];
				break;
			}
		}
		
		
		UIGrid[] pGrids = m_pParent.GetComponentsInChildren<UIGrid>();
		for(int i = 0 ; i < pGrids.Length; i++)
		{
			// If several grids share this name, the last one found is kept.
			if(pGrids[i].name == "UIGrid")
			{
				m_Grid = pGrids[i];
			}
		}

		UIButton[] buttons = m_pParent.GetComponentsInChildren<UIButton>(true);
		for(int i = 0 ; i < buttons.Length; i++)
		{
			if(buttons[i].name == "TradingLawInfoButton")
			{
				m_TradingLawInfoButton = buttons[i];
			}
		}
		
		// The list must exist before Refresh, which clears and refills it. Refresh also runs
		// before base.Create.
		m_lstSelPackageItemInfo = new List<BillingInfo>();

		Refresh(EPackageProductType.EPackageProductType_Period);
		base.Create();
	}

	public void Refresh(EPackageProductType eProductType)
	{
		m_eProductType = eProductType;

		// Clearing first means a tab switch never keeps rows from the previous category.
		m_lstSelPackageItemInfo.Clear();

		if(DataManager.Instance().m_PackageItemInfo[(int)m_eProductType] != null)
		{
			LimitItemInfo pLimitInfo = null;
			
			for(int i = 0; i < DataManager.Instance().m_PackageItemInfo[(int)m_eProductType].Count; i++)
			{
				pLimitInfo = DataManager.Instance().m_PackageItemInfo[(int)m_eProductType][i].m_pLimitData;

				if(pLimitInfo != null)
				{
					// 큰사각바는 중복으로.
					bool bDouble = false;
					// An entry is dropped when an open-box entry with the same m_pMainID is
					// already in the list, so one open-box row stands for its group. Entries of
					// that group that come before the open-box entry are still kept.
					for(int k = 0; k < m_lstSelPackageItemInfo.Count; k++)
					{
						if(	m_lstSelPackageItemInfo[k].m_pLimitData != null &&
							m_lstSelPackageItemInfo[k].m_pLimitData.m_pMainID == pLimitInfo.m_pMainID &&
							m_lstSelPackageItemInfo[k].m_byViewType == (byte)LIMITED_VIEW_TYPE.TYPE_OPENBOX)
						{
							bDouble = true;
							break;
						}
					}
					if(bDouble == true)
						continue;

					// This is the same level rule as in GetPackageShopData. Entries without limit
					// data are always added.
					if(	(pLimitInfo.m_pBillingInfo.m_iMinLevel == 0  && pLimitInfo.m_pBillingInfo.m_iMaxLevel == 0) 
						||
						(pLimitInfo.m_pBillingInfo.m_iMinLevel <= JCNetworkManager.Instance.m_UserLevel && pLimitInfo.m_pBillingInfo.m_iMaxLevel >= JCNetworkManager.Instance.m_UserLevel)
					)
					{
					m_lstSelPackageItemInfo.Add(DataManager.Instance().m_PackageItemInfo[(int)m_eProductType][i]);
					}
				}
				else
				{
					m_lstSelPackageItemInfo.Add(DataManager.Instance().m_PackageItemInfo[(int)m_eProductType][i]);
				}
			}
		}

		// Converts the requested entry's index into a scroll fraction. With 10 entries, index 7 is
		// past half (7 > 5), so it gives 7/9 ≈ 0.78, while index 3 gives 3/10 = 0.3. With one
		// entry, Count/2 is 0, so index 0 gives 0/1 = 0. If the entry is not in the filtered list
		// (matched by reference), the fraction is 0.
		if( m_pSelItem != null)
		{
			int index = 0;
			bool found = false;
			for(int i = 0; i< m_lstSelPackageItemInfo.Count; ++i) 
			{
				if( m_pSelItem == m_lstSelPackageItemInfo[i]) 
				{
					index = i;
					found = true;
					break;
				}
			}

			if( m_lstSelPackageItemInfo.Count != 0 && found) {
				if( index > m_lstSelPackageItemInfo.Count/2 && m_lstSelPackageItemInfo.Count/2 > 0)
					m_fAmount = (float)index/(float)(m_lstSelPackageItemInfo.Count-1);
				else
					m_fAmount = (float)index/(float)m_lstSelPackageItemInfo.Count;
			}
			else
				m_fAmount = 0;
			
			m_pSelItem = null;
		}

		// Each tab sets its own info texts and the visibility of the trading-law button.
		switch(m_eProductType)
		{
		case EPackageProductType.EPackageProductType_Period:
			m_InfoText2Label.text = DataManager.Instance().GetGameText("Totalshop_heroinfo01");
			m_InfoText1Label.text = DataManager.Instance().GetGameText("Totalshop_heroinfo02");
            SetActive(m_TradingLawInfoButton, true);
			break;
		case EPackageProductType.EPackageProductType_Etc:
			m_InfoText2Label.text = DataManager.Instance().GetGameText("Totalshop_etcinfo01");
			m_InfoText1Label.text = "";
            SetActive(m_TradingLawInfoButton, false);
			break;
		case EPackageProductType.EPackageProductType_Ticket:
			m_InfoText2Label.text = DataManager.Instance().GetGameText("Totalshop_dailylimitinfo01");
			m_InfoText1Label.text = DataManager.Instance().GetGameText("Totalshop_dailylimitinfo02");
            SetActive(m_TradingLawInfoButton, false);
			break;
		case EPackageProductType.EPackageProductType_Limit:
			m_InfoText2Label.text = DataManager.Instance().GetGameText("Totalshop_dailylimitinfo01");
			m_InfoText1Label.text = DataManager.Instance().GetGameText("Totalshop_dailylimitinfo02");
			SetActive(m_TradingLawInfoButton, true);
			break;
		}
		
		switch(m_eProductType)
		{
		case EPackageProductType.EPackageProductType_Period:
		{
				m_VatLabel.gameObject.SetActive(true);
				break;
		}
		
		case EPackageProductType.EPackageProductType_Etc:
		case EPackageProductType.EPackageProductType_Ticket:
		case EPackageProductType.EPackageProductType_Limit:
		{
			m_VatLabel.gameObject.SetActive(false);
			break;
		}
		}
		
		// The widget rebuild is deferred to ItemUpdate, which runs from Update.
		m_bPanelReset = true;
	}

	public override void SetActive(bool bActive)
	{
		// Opening the shop hides the lobby so the two do not show together.
		if(bActive == true)
		{
			LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
			if(pLobbyUI != null)
				pLobbyUI.SetActive(false);
		}		
		base.SetActive(bActive);
	}
	
	public override void Release()
	{
		// Only the first UI present in this order is reactivated, with the lobby last. When both
		// the character info UI and the map start UI exist, only the character info side is
		// restored.
		MapStartUI mapStartUI = (MapStartUI)UIManager.Instance().GetUI("MapStartUI");
		LobbyUI lobbyUI = (LobbyUI)UIManager.Instance().GetUI("LobbyUI");
		GotchaSelectUI gotchaSelectUI = (GotchaSelectUI)UIManager.Instance().GetUI("GotchaSelectUI");
		ShopUI shopUI = (ShopUI)UIManager.Instance().GetUI("ShopUI");
		ArenaUI arenaUI = (ArenaUI)UIManager.Instance().GetUI("ArenaUI");
		ArenaShopUI arenaShopUI = (ArenaShopUI)UIManager.Instance().GetUI("ArenaShopUI");
		RaidStartUI raidStartUI = (RaidStartUI)UIManager.Instance().GetUI("RaidStartUI");
		GuildUI guildUI = (GuildUI)UIManager.Instance().GetUI("GuildUI");
		EquipEnhanceMagicUI magicUI = (EquipEnhanceMagicUI)UIManager.Instance().GetUI("EquipEnhanceMagicUI");
		CombineArenaLobbyUI combineArenaLobbyUI = (CombineArenaLobbyUI)UIManager.Instance().GetUI("CombineArenaLobbyUI");
		ExploreUI pUI = (ExploreUI)UIManager.Instance().GetUI("ExploreUI");
		CharacterInfoUI pCharacterInfoUI = (CharacterInfoUI)UIManager.Instance().GetUI("CharacterInfoUI");
		RaidUI raidUI = (RaidUI)UIManager.Instance().GetUI("RaidUI");
		RaidShopUI raidShopUI = (RaidShopUI)UIManager.Instance().GetUI("RaidShopUI");
		MapSelUI mapSelUI = (MapSelUI)UIManager.Instance().GetUI("MapSelUI");
		ItemUI itemUI = (ItemUI)UIManager.Instance().GetUI("ItemUI");
		CombineArenaStartUI combStartUI = (CombineArenaStartUI)UIManager.Instance().GetUI("CombineArenaStartUI");

		if(pCharacterInfoUI != null)
		{
			pCharacterInfoUI.SetActive(true);	
			pCharacterInfoUI.SelectSkillTab();		// 디폴트 능력치 창
			if(itemUI != null)
			{
				itemUI.SetActive(true);
				itemUI.RefreshTexture();
			}
		}
		else if(mapStartUI != null)
		{
			mapStartUI.SetActive(true);
			
			// BoosterButton
			int iStage;
			mapStartUI.RefreshTimeNumber(out iStage);
			mapStartUI.BoosterItemCheakChange(MapStartUI.EBOOSTERITEM.E_EXP, true);
			mapStartUI.BoosterItemCheakChange(MapStartUI.EBOOSTERITEM.E_ITEM, true);
			
			StageInstanceCompleteUI stageInstanceCompleteUI = (StageInstanceCompleteUI)UIManager.Instance().GetUI("StageInstanceCompleteUI");
			if(stageInstanceCompleteUI != null)
				stageInstanceCompleteUI.SetActive(true);

			FriendSelUI friendSelUI = (FriendSelUI)UIManager.Instance().GetUI("FriendSelUI");
			if(friendSelUI != null)
				friendSelUI.SetActive(true);
		}
		else if(gotchaSelectUI != null)
		{
			gotchaSelectUI.SetActive(true);
			GotchaUI gotchaUI = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");
			if(gotchaUI != null)
			    gotchaUI.SetActive(true);
		}
		else if(shopUI != null)
		{
			shopUI.SetActive(true);
			shopUI.RefreshShop();	
		}
		else if(arenaUI != null)
		{
			arenaUI.SetActive(true);
		}
		else if(raidStartUI != null)
		{
			raidStartUI.SetActive(true);
		}
		else if(guildUI != null)
		{
			guildUI.SetActive(true);
			guildUI.m_pGuildCreateUI.RefreshBanner();
			
			GuildNameChangeUI kNameUI = (GuildNameChangeUI)UIManager.Instance().GetUI("GuildNameChangeUI");
			if(kNameUI != null)
			{
				kNameUI.SetActive(true);
			}
		}
		else if(magicUI != null)
		{
			magicUI.SetActive(true);
			magicUI.RefreshEnchantPanel();
			if(pCharacterInfoUI != null)
			{
				pCharacterInfoUI.SelectSkillTab();		// 디폴트 능력치 창
			}
		}
		else if(combineArenaLobbyUI != null)
		{
			combineArenaLobbyUI.SetActive(true);
			
			if(combStartUI != null)
			{
				combStartUI.SetActive(true);
			}
		}
		else if(pUI != null)
		{
			pUI.SetActive(true);	
		}		
		else if(raidUI != null)
		{
			raidUI.SetActive(true);
			if(raidShopUI != null)
			{
				raidShopUI.SetActive(true);
				raidShopUI.RefreshShop();
			}
		}
		else if(mapSelUI != null)
		{
			mapSelUI.SetActive(true);
			mapSelUI.ReloadMap();	
		}
		else if(lobbyUI != null)
		{
			lobbyUI.SetActive(true);
			lobbyUI.CheckNewIcon();
		}
		
		base.Release();
	}


	/// <summary>
	///  리스트 다시 그림.
	/// </summary>
	public void RefleshList()
	{
		PanelItemInfo pItem = null;
		for(int i = 0; i < m_pDragPanel.GetPanelCount(); i++)
		{
			pItem = m_pDragPanel.GetItem(i);
			
			pItem.bSettingUI = false;
		}
		m_pDragPanel.Refresh(true);

		// Applies a pending scroll from Refresh once, then resets it so later redraws keep the
		// user's scroll position.
		if(m_pDragPanel.m_pOwnerDraggable != null && m_fAmount != 0)
		{
			m_pDragPanel.m_pOwnerDraggable.SetDragAmount(m_fAmount,0,false);
			m_fAmount = 0;
		}
		
	}
	
	/// <summary>
	/// Called every frame from Update.
	/// </summary>
	public void ItemUpdate()
	{
		if(m_bPanelReset == true)
		{
			// The row count follows the filtered list, and the panel scrolls back to the top (0)
			// before rows are redrawn.
			m_pDragPanel.ResetUICount(m_lstSelPackageItemInfo.Count, true);
			m_pDragPanel.Reposition(true, true, 0f);
			RefleshList();
			m_bPanelReset = false;
		}
		
		PanelItemInfo pItem = null;
		BillingInfo pBillingItem = null;
		// Only rows clipped into view are filled, and each is filled once per reset through
		// bSettingUI.
		for(int i = 0; i < m_pDragPanel.GetPanelCount(); i++)
		{
			pItem = m_pDragPanel.GetItem(i);
			if(m_pDragPanel.IsClipIn(pItem.pPanelRootObj) == true)
			{
				// 제한 구매 항목.
				if(m_lstSelPackageItemInfo[i].m_pLimitData != null && m_lstSelPackageItemInfo[i].m_pLimitData.m_SubList.Count > 0)
				{
					pBillingItem = m_lstSelPackageItemInfo[i];
	
					if(this.SoldoutState(pBillingItem) == true)
					{
						// When the main entry is sold out, the first sub-entry that is not sold
						// out is shown instead. For example, if main and sub A are sold out but
						// sub B is not, B is shown. If every sub-entry is sold out, the last one
						// stays selected and shows as sold out.
						for(int k = 0; k < m_lstSelPackageItemInfo[i].m_pLimitData.m_SubList.Count; k++)
						{
							pBillingItem = m_lstSelPackageItemInfo[i].m_pLimitData.m_SubList[k];
							if(this.SoldoutState(pBillingItem) == false)
								break;
						}
					}
				}
				else
				{
					pBillingItem = m_lstSelPackageItemInfo[i];
				}

				if(pItem.bSettingUI == false)
				{
					SettingPackageItem(pItem, pBillingItem);
	
					pItem.bSettingUI = true;
				}
			}
		}	
	}


	public override bool Update()
	{
		ItemUpdate();
		m_pDragPanel.Update();
		
		// The grid is repositioned every frame.
		m_pDragPanel.m_pOwnerGrid.Reposition();
		if(m_RepositionCount > 0)
		{
			--m_RepositionCount;
			// The FocusItem countdown of 5 triggers repositions at counts 3 and 0, two and five
			// frames later. This gives the tab switch time to rebuild the rows first.
			if(m_RepositionCount == 0 || m_RepositionCount == 3)
				m_pDragPanel.Reposition(true, true, m_RepositionIndex);
		}
		
		return base.Update();
	}
	
	/// <summary>
	/// Ticks the tab's checkbox and stores the entry to scroll to. The next Refresh reads that
	/// entry.
	/// </summary>
	public void SetPanel(EPackageProductType eType, BillingInfo pSelItem = null)
	{
		if(m_pListCheckBox == null || m_pListCheckBox[(int)eType] == null)
			return;
		
		m_pListCheckBox[(int)eType].isChecked = true;
		
		m_pSelItem = pSelItem;
	}
	

	public override void OnActivate(GameObject gs)
	{
		// These names match the checkboxes bound in Create, and each one selects its category.
		switch(gs.name)
		{
		case "List1":
			Refresh(EPackageProductType.EPackageProductType_Period);
			break;
		case "List2":
			Refresh(EPackageProductType.EPackageProductType_Etc);
			break;
		case "List3":
			Refresh(EPackageProductType.EPackageProductType_Ticket);
			break;
		case "List4":
			Refresh(EPackageProductType.EPackageProductType_Limit);
			break;
		}
		
		base.OnActivate(gs);
	}

	#region 버튼 액션.
	void ShowLimitedUICallbackFunc_GiftAllButton(bool bShow)
	{
		// Called by LimitedItemManager with bShow false when there is nothing to show; in that
		// case a "no item" popup is opened.
		if(!bShow)
		{
			UIManager.Instance().OpenPopup(null,null,DataManager.Instance().GetGameText("Totalshop_popup_noitem"),ePopupType.ePopup_Basic, ePopupButtonType.eOK);
		}
	}
	
	public override void OnClick(GameObject gs)
	{
		if(gs.name == "GiftAllButton")
		{
			// The gift list opens only when no limited edition is currently set.
			if (LimitedItemManager.Instance().GetLimitedEdition() == null)
			{
				LimitedItemManager.Instance().AllItemShow();
				LimitedItemManager.Instance().ShowLimitedUI(new ShowLimitedUICallbackFunc(ShowLimitedUICallbackFunc_GiftAllButton));
			}
		}
		else if(gs.name == "CloseButton")
		{
			CloseUI();
		}
		else if(gs.name == "TradingLawInfoButton")
		{
			UIManager.Instance().AddUI("NoticeUI", delegate(UIBase pUI, int i)
			{
				((NoticeUI)pUI).ShowNotice("https://info.example/nolayout/other/asct.html");
			});
		}
		else
		{
			int iIndex = -1;
			int iButtonIndex = -1;
					
			// Resolves the clicked object to a row index and a button index. Objects outside the
			// rows give a row index below 0 and are ignored.
			m_pDragPanel.GetButtonByGO(gs, out iIndex, out iButtonIndex);
			if(iIndex >= 0)
			{
				if(iButtonIndex > 0)
				{
					bool bBuy = false;
					
					// For a sold-out open-box row, the first sub-entry that is not sold out is
					// bought. If none is left, no popup opens. Other rows buy their own entry.
					if(m_lstSelPackageItemInfo[iIndex].m_byViewType == (byte)LIMITED_VIEW_TYPE.TYPE_OPENBOX &&
						SoldoutState(m_lstSelPackageItemInfo[iIndex]) && m_lstSelPackageItemInfo[iIndex].m_pLimitData != null)
					{
						for (int k=0; k < m_lstSelPackageItemInfo[iIndex].m_pLimitData.m_SubList.Count; k++)
						{
							if(!SoldoutState(m_lstSelPackageItemInfo[iIndex].m_pLimitData.m_SubList[k]))
							{
								m_pSelectItem = m_lstSelPackageItemInfo[iIndex].m_pLimitData.m_SubList[k];
								bBuy = true;
								break;
							}
						}
					}
					else
					{
						m_pSelectItem = m_lstSelPackageItemInfo[iIndex];
						bBuy = true;
					}

					if(bBuy == true)
					{
						m_pSelectDragpItem = m_pDragPanel.GetItem(iIndex);
						// The popup is filled in UICallback_BuyPopupUI once it has been created.
						UIManager.Instance().AddUI("BuyPopupUI", UICallback_BuyPopupUI);
					}
				}
			}
		}
		
		base.OnClick(gs);
	}
	
	public void UICallback_BuyPopupUI(UIBase pUI, int iSel)
	{
		BuyPopupUI pBuyPopupUI = pUI as BuyPopupUI;
		if(pBuyPopupUI == null)
			return;
		
		// Gives the popup the current category and the entry chosen in OnClick.
		pBuyPopupUI.Setting(m_eProductType,m_pSelectItem);
	}
	
	public void	ItemBuy()
	{
		if(m_pSelectItem == null)		
			return;
				
		// For price ID 2281, the IsBuyCheck step is skipped. For other price IDs, IsBuyCheck must
		// pass with the entry's price before payment starts.
		if(m_pSelectItem.m_PriceItemID != 2281)
		{
			if(UIManager.Instance().IsBuyCheck(m_pSelectItem.m_PriceItemID, m_pSelectItem.m_PriceValue) == false)
				return;
		}
				
		// Both flags are set before Pay so that the result popup callback knows a payment is in
		// flight and that one reward fill is owed.
		m_bIsSending = true;
		m_bResultReward = true;
		
		PayManager.Intance().Pay(m_pSelectItem, PayResultCallBack_PackageItemBuy);
	}
	
	public void PayResultCallBack_PackageItemBuy(BillingInfo pBillingInfo)
	{
		PackageResultUI packResultUI = UIManager.Instance().GetUI("PackageResultUI") as PackageResultUI;
		// A payment is no longer in flight once this callback runs, whether it succeeded or
		// failed.
		m_bIsSending = false;
		
		if(pBillingInfo == null)	// 결제실패 - 에러 메시지 모두 PayManager에서 보여준다.
		{
			if(packResultUI != null)
				UIManager.Instance().RemoveUI("PackageResultUI");
			
			return;
		}
		else
		{
			// On success, rows are redrawn so that purchase counts and sold-out markers update.
			RefleshList();
		}
		
		// 메일로 보내졋으면 팝업창 출력.

		if(m_pSelectItem != null && m_pSelectItem.m_SendMail != 0)
		{
			if(packResultUI != null)
				UIManager.Instance().RemoveUI("PackageResultUI");

			UIManager.Instance().OpenPopup(null,null, DataManager.Instance().GetGameText("Totalshop_popup_Complete"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
		}
		else
		{
			if(packResultUI != null)
				UIManager.Instance().RemoveUI("PackageResultUI");
			
			UIManager.Instance().OpenPopup(null,null,DataManager.Instance().GetGameText("PurchaseUI_BuyComplete"),ePopupType.ePopup_Basic, ePopupButtonType.eOK);
		}

	}
	
	#endregion

	#region 기능.
	public override bool CloseUI()
	{
		// Removes this UI by name. Only the explore UI is reactivated here; the fuller restore
		// happens in Release.
		UIManager.Instance().RemoveUI("PackageShopUI");

		ExploreUI pUI = (ExploreUI)UIManager.Instance().GetUI("ExploreUI");
		if(pUI != null)
		{
			pUI.SetActive(true);	
		}

		return (true);
	}

	public void Callback_PackageResultUI(UIBase pUI, int nSel)
	{
		if(pUI == null)
			return;
		
		// While payment is pending, the result UI stays hidden. Once the pay callback clears the
		// flag, the UI is filled from the network reward list.
		if(m_bIsSending == true)
		{
			pUI.SetActive(false);
		}
		else
		{
			SetPackageResultUI(pUI);
		}
	}
	
	public void SetPackageResultUI(UIBase pUI)
	{
		if(m_bResultReward == false)
			return;
		
		m_bResultReward = false;
		
		PackageResultUI packResultUI = pUI as PackageResultUI;
		if(packResultUI == null)
			return;
		
		// With no rewards from the network or no selected entry, the result UI is removed instead
		// of being shown empty.
		if(JCNetworkManager.Instance.m_lstBillingItem == null || 
			JCNetworkManager.Instance.m_lstBillingItem.Count == 0 ||
			m_pSelectItem == null
		)
		{
			UIManager.Instance().RemoveUI("PackageResultUI");
			return;
		}
		
		packResultUI.SetActive(true);
		
		// The total count is set before the items are added, and the title is the game text for
		// the entry's name key.
		packResultUI.SetRewardAllCount(JCNetworkManager.Instance.m_lstBillingItem.Count,DataManager.Instance().GetGameText(m_pSelectItem.m_Name));
		
		for(int i = 0; i < JCNetworkManager.Instance.m_lstBillingItem.Count; i++)
		{
			RewardInfo rewardInfo = new RewardInfo();
			rewardInfo.m_TID = JCNetworkManager.Instance.m_lstBillingItem[i].m_ItemTID;
			rewardInfo.m_Count = JCNetworkManager.Instance.m_lstBillingItem[i].m_ItemCount;
			packResultUI.AddItem(rewardInfo, false);
		}	
		
	}
	
	public void SettingSlotItem(PanelItemInfo pItem, BillingInfo pPackageItem)
	{
		// Slot k holds the widget named Item{k+1}.
		Transform[] pSlotItem = new Transform[6];
		
		Transform[] pBuButton = pItem.pPanelRootObj.GetComponentsInChildren<Transform>(true);
		if(pPackageItem == null)
			return;
		
		
		// 아이템 겟수 계산.
		int iItemCount = 0;
		// Reads the first six contained items and counts those with a positive TID to choose the
		// layout. For example, three real items select "ShopItem3".
		for(int k = 0; k < 6; k++)
		{
			if(pPackageItem.m_ContainItem[k].m_ItemTID > 0)
			{
				iItemCount ++;
			}
		}

		string findName = string.Format("ShopItem{0}",iItemCount);

		Transform	pMainShopItem = null;
		
		// The matching layout is shown, and every other child whose name contains "ShopItem" is
		// hidden.
		for(int i = 0; i < pBuButton.Length; i++)
		{
			if(pBuButton[i].name == findName)
			{
				pMainShopItem = pBuButton[i];
				pBuButton[i].gameObject.SetActive(true);
			}
			else if(pBuButton[i].name.IndexOf("ShopItem") >= 0)
			{
				pBuButton[i].gameObject.SetActive(false);
			}
		}

		if(pMainShopItem == null)
		{
			pMainShopItem = null;
		}

		pBuButton = pMainShopItem.gameObject.GetComponentsInChildren<Transform>(true);
		Transform	child;
		for(int i = 0; i < pBuButton.Length; i++)
		{
			child = pBuButton[i];
			for(int k = 0; k < 6; k++)
			{
				if(child.parent != pItem.pPanelRootObj.transform.parent)
				{
					// If two children share an Item name, the later one found keeps the slot.
					if(child.name == string.Format("Item{0}", k+1))
					{
						pSlotItem[k] = child;
						break;
					}
				}
			}
		}
		
		for(int i = 0; i < 6; i++)
		{
			if(pSlotItem[i] == null)
				continue;
			
			// Slots beyond the contained list, and slots whose item is not in the item data, are
			// hidden.
			if(i >= pPackageItem.m_ContainItem.Length)
			{
				pSlotItem[i].gameObject.SetActive(false);
				continue;
			}
			
			ITEM_BASE_DATA itemData = pPackageItem.m_ContainItem[i];
			
			ItemBase pItemBase = DataManager.Instance().GetItemData(itemData.m_ItemTID);
			if(pItemBase == null)
			{
				pSlotItem[i].gameObject.SetActive(false);
				continue;
			}

			SetIconTip(itemData.m_ItemTID, pSlotItem[i].gameObject, itemData.m_ItemCount);

			pSlotItem[i].gameObject.SetActive(true);

			UISprite pChild;
			UILabel pLabel;
			
			pBuButton = pSlotItem[i].GetComponentsInChildren<Transform>(true);
			for(int k = 0; k < pBuButton.Length; k++)
			{
				if(pBuButton[k].name == "ItemIcon")
				{
					pBuButton[k].gameObject.SetActive(true);

					// For group 1 items with a count of 999 or more, the count is passed to the
					// icon. The icon file name is also requested without a count at that size.
					if(pItemBase.iItemGroup == 1 && itemData.m_ItemCount >= 999)
					{
						SetIconUI(pItemBase, pBuButton[k].gameObject, 0, 0, 0, itemData.m_ItemCount);
					}
					else
					{
						SetIconUI(pItemBase, pBuButton[k].gameObject);
					}
					
					UITexture[]	pIconChild = pBuButton[k].GetComponentsInChildren<UITexture>(true);
					for(int j = 0; j < pIconChild.Length; j++)
					{
						if(pIconChild[j].name == "ItemCard")
						{
							// The row keeps its ItemCard texture and icon file name per slot, so
							// the drag panel can manage the icon later.
							pItem.pIconTexture[i] = pIconChild[j];
							break;
						}
					}
					
					bool bCount = true;
					if(itemData.m_ItemCount >= 999)
						bCount = false;
					
					string iconFileName = pItemBase.GetIconFileName(false, bCount);
					
					pItem.strIconID[i] = iconFileName;					
				}
				else if(pBuButton[k].name == "ImgSprite")
				{
					pChild = pBuButton[k].GetComponent<UISprite>();
					if(pChild == null)
						continue;
					
					// The per-slot sprite name comes from the package entry, not the item. An
					// empty name hides the sprite.
					if(string.IsNullOrEmpty(pPackageItem.m_ItemSpriteName[i]) == false)
					{
						pChild.gameObject.SetActive(true);
						pChild.spriteName = pPackageItem.m_ItemSpriteName[i];
						
						pChild.bMakePixelPerfect = true;
						pChild.MakePixelPerfect();
					}
					else
					{
						pChild.gameObject.SetActive(false);
					}
					
				}
				else if(pBuButton[k].name == "ItemNameLabel")
				{
					pLabel = pBuButton[k].GetComponent<UILabel>();
					if(pLabel == null)
						continue;
					
					if(m_eProductType != EPackageProductType.EPackageProductType_Period)
					{
						pLabel.text = string.Format("{0} x {1}", pItemBase.pItemName, itemData.m_ItemCount);
					}
					else
					{
						pLabel.text = string.Format("{0} x {1}", pItemBase.pItemName, itemData.m_ItemCount);
					}
				}
				else if(pBuButton[k].name == "ItemInfoLabel")
				{
					pLabel = pBuButton[k].GetComponent<UILabel>();
					if(pLabel == null)
						continue;
					
					// Item descriptions are shown on every tab except Period.
					if(m_eProductType != EPackageProductType.EPackageProductType_Period)
					{
						pLabel.text = pItemBase.pItemDescription;
					}
					else
					{
						pLabel.text = "";
					}
				}
				else if(pBuButton[k].name == "NumberLabel")
				{
					pLabel = pBuButton[k].GetComponent<UILabel>();
					if(pLabel == null)
						continue;
					
					// For example, a count of 5 shows "x 5". Item ID 2004 shows the bare count
					// "5", and a group 1 item with 999 or more shows "x 1".
					if(pItemBase.iItemGroup == 1 && itemData.m_ItemCount >= 999)
					{
						pLabel.text = string.Format("x {0}", 1);
					}
					else if(pItemBase.iID == 2004)
					{
						pLabel.text = string.Format("{0}", itemData.m_ItemCount);
					}
					else
					{
						pLabel.text = string.Format("x {0}", itemData.m_ItemCount);
					}
				}
			}
		}

	}

	public void SettingVipButton(Transform pButtonTrs, BillingInfo pPackageItem)
	{
		if(pPackageItem == null)		
			return;
	}
	
	/// <summary>
	/// Fills the price widgets under one price node (Gem, Cash or Gold). Both the Price and
	/// DiscountInfo nodes are visible only when m_iPer is nonzero.
	/// </summary>
	public void SettingCashButton(Transform pButtonTrs, BillingInfo pPackageItem)
	{
		Transform[] pBuButton = pButtonTrs.GetComponentsInChildren<Transform>(true);
		UILabel pLabel;
		string pInfo = string.Empty, pInfoText = string.Empty;

		// Prices and discount are filled for every entry; the previous price needs limit data.
		
		for(int i = 0; i < pBuButton.Length; i++)
		{
			if(pBuButton[i].name == "Price")
			{
				if(pPackageItem.m_iPer == 0)
				{
					pBuButton[i].gameObject.SetActive(false);
				}
				else
				{
					pBuButton[i].gameObject.SetActive(true);
				}
			}
			else if(pBuButton[i].name == "DiscountInfo")
			{
				if(pPackageItem.m_iPer == 0)
				{
					pBuButton[i].gameObject.SetActive(false);
				}
				else
				{
					pBuButton[i].gameObject.SetActive(true);
				}
			}
			else
			{
				pLabel = pBuButton[i].GetComponent<UILabel>();
				if(pLabel != null)
				{
					if(pLabel.name == "DiscountLabel")
					{
						pLabel.text = pPackageItem.m_iPer.ToString();
					}
					else if(pLabel.name == "PriceLabel2")
					{
						// For price IDs 2005 and 2004, the price value is formatted with group
						// separators, for example 12000 becomes "12,000". With the "#,###" format,
						// a value of 0 gives an empty string. Other price IDs take their text from
						// PayManager by TID.
						if(pPackageItem.m_PriceItemID == 2005 || pPackageItem.m_PriceItemID == 2004)
						{
							pLabel.text = string.Format("{0:#,###}",pPackageItem.m_PriceValue);
						}
						else 
						{
							pLabel.text = PayManager.Intance().GetPriceVale(pPackageItem.m_TID);
						}
					}
					else if(pLabel.name == "PriceLabel1")
					{
						pLabel.text = pPackageItem.m_pLimitData != null ? LimitedItemPanel.GetPrvPrice(pPackageItem.m_pLimitData) : string.Empty;
					}
					else if(pLabel.name == "VipPointValueLabel")
					{
						pLabel.text = string.Format("+{0}",pPackageItem.m_VIPEXP);
					}
					else if(pLabel.name == "VipPointLabel")
					{
						pInfo = DataManager.Instance().GetGameText("Totalshop_VIP_plus");
						// A missing text key gives an empty label instead of a format call on a
						// null or empty string.
						if(string.IsNullOrEmpty(pInfo) == false)
						{
							pInfoText = string.Format(pInfo, pPackageItem.m_VIPEXP);
						}
						else
						{
							pInfoText = string.Empty;
						}
						pLabel.text = pInfoText;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// True only when the price ID is not 2281, limit data exists, the daily maximum is nonzero,
	/// and the day's count has reached it. For example, max 3 with 3 bought is sold out. A max of 0
	/// never sells out.
	/// </summary>
	private bool SoldoutState(BillingInfo pPackageItem)
	{
		if 	(	pPackageItem.m_PriceItemID != 2281 	&& 
				pPackageItem.m_pLimitData != null && 
				(pPackageItem.m_pLimitData.m_iDayBuyCount >= pPackageItem.m_pLimitData.m_iMaxBuyCount && pPackageItem.m_pLimitData.m_iMaxBuyCount != 0)
		)
		{
			return true;
		}

		return false;
	}
	

	/// <summary>
	/// Fills one row. SettingSlotItem lays out the contained items first, then named nodes are
	/// toggled, labels are filled, the sold-out sprite is set, and the buy button is set last.
	/// </summary>
	public void SettingPackageItem(PanelItemInfo pItem, BillingInfo pPackageItem)
	{
		if(pItem == null || pItem.pPanelRootObj == null || pPackageItem == null)
			return;

		SettingSlotItem(pItem, pPackageItem);
		
		Transform[]	pChild =  pItem.pPanelRootObj.GetComponentsInChildren<Transform>(true);
		Transform pTrans;

		for(int i = 0; i < pChild.Length; i++)
		{
			pTrans = pChild[i];
			switch(pTrans.name)
			{
			case "ListTitleOneDay":
				// Exactly one of the two titles is shown. The one-day title is used for entries
				// with limit data, a nonzero daily maximum and a view type other than open-box.
				if(pPackageItem.m_pLimitData != null && pPackageItem.m_pLimitData.m_iMaxBuyCount != 0 && pPackageItem.m_byViewType != (byte)LIMITED_VIEW_TYPE.TYPE_OPENBOX)
				{
					pTrans.gameObject.SetActive(true);
				}
				else
				{
					pTrans.gameObject.SetActive(false);
				}
				break;
			case "ListTitle":
				if(pPackageItem.m_pLimitData != null && pPackageItem.m_pLimitData.m_iMaxBuyCount != 0 && pPackageItem.m_byViewType != (byte)LIMITED_VIEW_TYPE.TYPE_OPENBOX)
				{
					pTrans.gameObject.SetActive(false);
				}
				else
				{
					pTrans.gameObject.SetActive(true);
				}
				break;
			case "Impossible":
				// This node is shown only for price ID 2281 entries whose limit data has m_bBuy
				// set. The Cash node below is hidden in that same case.
				if(	pPackageItem.m_PriceItemID == 2281 && 
					pPackageItem.m_pLimitData != null && pPackageItem.m_pLimitData.m_bBuy == true
				)
				{
					pTrans.gameObject.SetActive(true);
				}
				else
				{
					pTrans.gameObject.SetActive(false);
				}
				break;
			case "Soldout":
				if(SoldoutState(pPackageItem) == true)
				{					
					pTrans.gameObject.SetActive(true);
				}
				else
				{
					pTrans.gameObject.SetActive(false);
				}
				break;
			case "ListTitleNameLabel":
				{
					UILabel pLabel = pTrans.GetComponent<UILabel>();

					if(pLabel != null)
					{
						pLabel.text = pPackageItem.m_Name;
					}
				}
				break;
			case "GemSale":
				if(pPackageItem.m_pLimitData != null && 
						(pPackageItem.m_pLimitData.m_iDayBuyCount >= pPackageItem.m_pLimitData.m_iMaxBuyCount && pPackageItem.m_pLimitData.m_iMaxBuyCount != 0)
				)
				{
					pTrans.gameObject.SetActive(false);
				}
				else if(pPackageItem.m_PriceItemID == 2281)
				{
					pTrans.gameObject.SetActive(false);
				}
				else
				{
					pTrans.gameObject.SetActive(false);
				}
				break;
			case "Gem":
				{
					// Exactly one price node can be active for an entry: Gem for 2005, Cash for
					// 2281 and Gold for 2004. The active node is filled by SettingCashButton.
					if(pPackageItem.m_PriceItemID == 2005)
					{
						pTrans.gameObject.SetActive(true);
						this.SettingCashButton(pTrans, pPackageItem);
					}
					else
					{
						pTrans.gameObject.SetActive(false);
					}
				}
				break;
			case "Cash":
				{
					if(pPackageItem.m_PriceItemID == 2281)
					{
						if(pPackageItem.m_pLimitData.m_bBuy)
						{
							pTrans.gameObject.SetActive(false);
						}
						else
						{
							pTrans.gameObject.SetActive(true);
							this.SettingCashButton(pTrans, pPackageItem);
						}
					}
					else
					{
						pTrans.gameObject.SetActive(false);
					}
				}
				break;
			case "Gold":
				{
					if(pPackageItem.m_PriceItemID == 2004)
					{
						pTrans.gameObject.SetActive(true);
						this.SettingCashButton(pTrans, pPackageItem);
					}
					else
					{
						pTrans.gameObject.SetActive(false);
					}
				}
				break;
			case "DiscountInfo":
				// A zero discount hides the node. Otherwise its DiscountLabel shows the percentage
				// value.
				if(pPackageItem.m_iPer == 0)
				{
					pTrans.gameObject.SetActive(false);
				}
				else
				{
					UILabel[] pLabel = pTrans.GetComponentsInChildren<UILabel>(true);
					for(int k = 0; k < pLabel.Length; k++)
					{
						if(pLabel[k].name == "DiscountLabel")
						{
							pLabel[k].text = pPackageItem.m_iPer.ToString();
						}
					}
					pTrans.gameObject.SetActive(true);
				}
				break;
			case "VipPoint":
				if(pPackageItem.m_VIPEXP <= 0)
				{
					pTrans.gameObject.SetActive(false);
				}
				else
				{
					pTrans.gameObject.SetActive(true);
				}
				break;
			}
		}
		
		UILabel[] pLabelList = pItem.pPanelRootObj.GetComponentsInChildren<UILabel>(true);
		string pInfo;
		for(int i = 0; i < pLabelList.Length; i++)
		{
			if(pLabelList[i].name == "VipPointLabel")
			{
				pInfo = DataManager.Instance().GetGameText("Totalshop_VIP_plus");
				if(string.IsNullOrEmpty(pInfo) == false)
				{
					pLabelList[i].text = string.Format(pInfo, pPackageItem.m_VIPEXP);
				}
				else
				{
					pLabelList[i].text = string.Empty;
				}
			}
			else if(pLabelList[i].name == "OneDayCountLabel" || pLabelList[i].name == "NoneOneDayCountLabel")
			{
				string purchaseText;
				// The Period tab and the other tabs use different text keys. The format receives
				// the day count and the maximum, for example 1 and 3.
				if(m_eProductType == EPackageProductType.EPackageProductType_Period)
				{
					pInfo = DataManager.Instance().GetGameText("Totalshop_tap01_purchase_info");
				}
				else
				{
					pInfo = DataManager.Instance().GetGameText("Totalshop_tap04_purchase_info");
				}
				if(string.IsNullOrEmpty(pInfo) == false)
				{
					purchaseText = string.Format(pInfo, pPackageItem.m_pLimitData.m_iDayBuyCount,pPackageItem.m_pLimitData.m_iMaxBuyCount);
				}
				else
				{
					purchaseText = null;
				}
				
				pLabelList[i].text = purchaseText;
			}
		}

		UISprite[] pChildList =  pItem.pPanelRootObj.GetComponentsInChildren<UISprite>(true);
		foreach(UISprite pChildSprite in pChildList)
		{
			switch(pChildSprite.name)
			{
			// Same test as SoldoutState, but without excluding price ID 2281.
			case "SoldOUtSprite":
				if(pPackageItem.m_pLimitData.m_iDayBuyCount >= pPackageItem.m_pLimitData.m_iMaxBuyCount && pPackageItem.m_pLimitData.m_iMaxBuyCount != 0)
				{					
					pChildSprite.gameObject.SetActive(true);
				}
				else
				{
					pChildSprite.gameObject.SetActive(false);
				}
				break;
			}
		}
		
		for(int i = 0; i < pChild.Length; i++)
		{
			pTrans = pChild[i];
			switch(pTrans.name)
			{
			case "DiscountInfo":
			case "BuyButton":
				// The buy button is hidden once the daily limit is reached, for any price ID, and
				// shown otherwise. This is the last place the row's buy button is set.
				if(pPackageItem.m_pLimitData != null && (pPackageItem.m_pLimitData.m_iDayBuyCount >= pPackageItem.m_pLimitData.m_iMaxBuyCount && pPackageItem.m_pLimitData.m_iMaxBuyCount != 0))
				{
					if(pTrans.name == "BuyButton")
					{
						pTrans.gameObject.SetActive(false);
					}
				}
				else
				{
					if(pTrans.name == "BuyButton")
					{
						pTrans.gameObject.SetActive(true);
					}
				}
				break;
			}
		}
	}
	#endregion

	#region 포커스.
	public void FocusItem(int TID)
	{
		// Searches every category for an entry with this TID, ticks that tab and arms the Update
		// countdown. The break leaves only the inner loop, so later categories are still searched
		// and a later match replaces an earlier one.
		for(int i = 0; i < DataManager.Instance().m_PackageItemInfo.Length; i++)
		{
			for(int k = 0; k < DataManager.Instance().m_PackageItemInfo[i].Count; k++)
			{
				if(DataManager.Instance().m_PackageItemInfo[i][k].m_TID == TID)
				{
					m_pListCheckBox[i].isChecked = true;

					// Scroll position 0..1 for entry k in that tab's full list; with 5 entries,
					// k=2 gives 2/4 = 0.5. A tab with one entry uses 0,
					// and this uses the unfiltered list, so it can differ from what Refresh shows.
					m_RepositionIndex = DataManager.Instance().m_PackageItemInfo[i].Count > 1 ? (float)k /(float)(DataManager.Instance().m_PackageItemInfo[i].Count - 1) : 0f;
					m_RepositionCount = 5;
					break;
				}
			}
		}
	}
	#endregion
}
