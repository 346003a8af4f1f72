/*
 * Lets the player tick up to 50 materials or equipment pieces and sell or dismantle them in one
 * server request. SetSell or SetBreak picks the mode and tab; a Refresh method then rebuilds a
 * filtered item list from the network manager's dictionaries and hands it to a six-column drag
 * panel, and the Select…Slot methods show one item's details and toggle its check through
 * SetSelectIcon. Checked items live in m_iSelectIDList (UIDs for equipment, TIDs otherwise),
 * alongside their slot positions and a running gold or point total. Confirmation popups lead to
 * the network request and set m_bWaitServer, which blocks clicks until OnSell or OnBreak refreshes
 * the list. Closing refreshes the main inventory window and removes this popup two Update calls
 * later.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvenPopupUI : UIBase
{
	#region InvenUI Parts
	private GameObject			m_pPanelList;
	private GameObject			m_pPanelMaterial;
	private GameObject			m_pPanelSummon;
	private GameObject			m_pPanelEquip;
	private GameObject			m_pPanelEtc;
	/// <summary>
	/// Shown whenever no item is selected and hidden while a detail panel (material, summon,
	/// equipment or etc) is open.
	/// </summary>
	private GameObject			m_pPanelTipInfo;
	
	/// <summary>
	/// SetSell and SetBreak show exactly one of these two sort menus, matching the tab being
	/// listed.
	/// </summary>
	private UIPanel				m_pPanelSortSource;
	private UIPanel				m_pPanelSortEquip;
	private GameObject			m_pPanelInfo;
	
	/// <summary>
	/// Card texture of the detail panel; found once by SelectMaterialSlot, but reassigned by the
	/// summon and etc selections from their own panels.
	/// </summary>
	private UITexture			m_pTextureDesc;
	// 탭별로 선택된 오브젝트 변경
	private GameObject			m_pObjectSelect;
	private UITextureInfo		m_pTextureInfoDesc;

	/// <summary>
	/// Grid of rows with six buttons each; a flat slot index k sits at row k / 6, column k % 6.
	/// </summary>
	protected ListPanelInven	m_pDragPanel = new ListPanelInven();

	private UILabel				m_pLabelTotalPrice;
	private UILabel				m_pLabelTotalCaption;
	private UISprite			m_pSprite_Info_PriceBox;
	private UISprite			m_pSprite_Info_PaymentImg;
	private UILabel				m_pLabel_Info_PriceLabel;
	private UILabel				m_pLabel_Info_Label;
	private UILabel				m_pLabelTitle;
	private UILabel				m_pLabelCheckButton;
	private UILabel				m_pLabelSelectCount;

	private UIButton			m_pButtonSell;
	private UIButton			m_pButtonBreak;
	private UISprite			m_pSprite_HighSel;
	private UISprite			m_pSprite_LowSel;

	private UILabel				m_pLabelEquipSell;
	private UILabel				m_pLabelEquipBreak;

	/// <summary>
	/// Flipped by the sort button; RefreshMaterial passes its negation to SortMaterialItem and
	/// Update shows the LowSel sprite while it is true.
	/// </summary>
	private bool				m_OrderCheckState = true;
	
	/// <summary>
	/// Running total of the checked items: sell price in sell mode, dismantle point cost in break
	/// mode. SetSelectIcon adjusts it per toggle, and an out-of-range Select…Slot call resets it to
	/// 0.
	/// </summary>
	protected int				m_iSelectTotalGold;

	/// <summary>
	/// Extra labels built by SettingLabelLines for an accessory's skill text; destroyed before the
	/// next equipment selection fills them again and in Release.
	/// </summary>
	private List<UILabel>		m_plstLabelExpand0 = new List<UILabel>();
	#endregion
	
	/// <summary>
	/// True after SetSell, false after SetBreak; decides which action button gets enabled and which
	/// price feeds m_iSelectTotalGold.
	/// </summary>
	private bool				m_bSellMode;
	private int					m_iSortType;		// 0 : 레벨, 1 : 파츠, 2 : 등급
	/// <summary>
	/// OnSell, OnBreak, CloseUI and OnClick also branch on 1 (summon) and 3 (consumables).
	/// </summary>
	private int					m_iMenuIndex;		// 0 : 소스, 2 : 장비
	
	/// <summary>
	/// Details of the most recently displayed item, written at the end of each Select…Slot;
	/// m_iItemUID and m_iItemRare are only written by the equipment selection.
	/// </summary>
	private int					m_iItemTID;
	private int					m_iItemUID;
	private int					m_iItemIndex;
	private int					m_iItemRare;
	private int					m_iItemNumber;
	private int					m_iItemPrice;

	/// <summary>
	/// Shared by the material, summon and etc tabs; each Refresh clears and refills it for its own
	/// tab.
	/// </summary>
	protected List<JCItemMaterial>	m_pInfoMaterialList		= new List<JCItemMaterial>();
	protected List<JCItemEquip>		m_pInfoEquipList		= new List<JCItemEquip>();
	
	/// <summary>
	/// RefreshSummon and RefreshItem fill these in step with m_pInfoMaterialList, so index k in
	/// both refers to the same stack.
	/// </summary>
	protected List<CharacterData>	m_pDataSummonList		= new List<CharacterData>();
	protected List<ItemEquipData>	m_pDataEquipList		= new List<ItemEquipData>();
	protected List<ItemEtcData>		m_pDataEtcList			= new List<ItemEtcData>();
	
	/// <summary>
	/// Slot and ID of the item shown in detail; OnActivate uses m_iSelectID to find that item again
	/// after a re-sort moves it.
	/// </summary>
	private int					m_iSelectSlot;
	private int					m_iSelectID;
	private string              m_sItemName;

	/// <summary>
	/// IDs of the checked items, UID on the equipment tab and TID otherwise; SetSelectIcon refuses
	/// to add past 50, and OnPopupSell and OnPopupBreak send these.
	/// </summary>
	protected List<int>						m_iSelectIDList			= new List<int>();
	/// <summary>
	/// Slot positions added together with the IDs; RefreshSelectIndexList rewrites them after a
	/// sort, and the select-count label shows their count.
	/// </summary>
	protected List<int>						m_iSelectIndexList		= new List<int>();
	
	/// <summary>
	/// TID of the item last shown in detail, not of the checked set.
	/// </summary>
	public int GetSelectItemTID()
	{
		return m_iItemTID;
	}
	
	/// <summary>
	/// CloseUI calls this on the main InvenUI instance to reselect that window's slot.
	/// </summary>
	public int GetSelectItemSlot()
	{
		return m_iSelectSlot;
	}
	
	/// <summary>
	/// Linear search of the current tab's list. Equipment matches on m_UID and the other tabs on
	/// m_TID, the same ID kinds SetSelectIcon stores. Returns -1 when the ID is not listed, for
	/// example after a filter change hid the item.
	/// </summary>
	private int GetFindSlot(int iID)
	{
		// Equipment tab matches by UID.
		if(m_iMenuIndex == 2)						// 장비
		{
			for(int i = 0; i < m_pInfoEquipList.Count; i++)
			{
				if(m_pInfoEquipList[i].m_UID == iID)
				{
					return i;
				}
			}
		}
		else
		{
			for(int i = 0; i < m_pInfoMaterialList.Count; i++)
			{
				if(m_pInfoMaterialList[i].m_TID == iID)
				{
					return i;
				}
			}					
		}

		return -1;
	}

	// 축복 장비 있는지 확인
	public bool IsEquipBlessingItem()
	{
		for(int i = 0; i < m_iSelectIDList.Count; i++)
		{
			JCItemEquip pItem = JCNetworkManager.Instance.GetEquipItemInfo(m_iSelectIDList[i]);
			if(pItem != null)
			{
				ItemEquipData pData = DataManager.Instance().GetItemEquipData(pItem.m_TID);
				if(pData.EquipmentDivision == 1)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	// S 이상 장비 있는지
	public bool IsEquipGradeSItem()
	{
		for(int i = 0; i < m_iSelectIDList.Count; i++)
		{
			JCItemEquip pItem = JCNetworkManager.Instance.GetEquipItemInfo(m_iSelectIDList[i]);
			if(pItem != null)
			{
				ItemEquipData pData = DataManager.Instance().GetItemEquipData(pItem.m_TID);
				if(pData != null)
				{
					int iIndex = DataManager.Instance().GetGradeIconIndex(pData.iRare);
					if(iIndex >= 6)			// S 이상
					{
						return true;
					}
				}

				// 강화된 아이템 체크 추가
				if (pItem.m_EXP > 0)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	// 강화 아이템 있는지 확인
	public bool IsEquipEnhanceItem()
	{
		for(int i = 0; i < m_iSelectIDList.Count; i++)
		{
			JCItemEquip pItem = JCNetworkManager.Instance.GetEquipItemInfo(m_iSelectIDList[i]);
			if(pItem != null && pItem.m_Level > 0)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Puts the popup in sell mode for the material tab (0) or equipment tab (2). After rebuilding
	/// the list, SelectXSlot(-1) unchecks every slot, empties the selection and zeroes the total so
	/// nothing carries over from a previous mode. Other menu indexes leave the list untouched but
	/// still switch buttons and titles.
	/// </summary>
	public void SetSell(int iMenuIndex, int iSelectID, int iSort)
	{
		m_iSortType = iSort;
		m_bSellMode = true;
		m_iMenuIndex = iMenuIndex;
		m_iSelectID = iSelectID;
		if(m_iMenuIndex == 0)						// 소스
		{
			RefreshMaterial();
			m_pDragPanel.Update(this);
			SelectMaterialSlot(-1);
			SetActive(m_pPanelSortSource, true);
			SetActive(m_pPanelSortEquip, false);
		}
		else if(m_iMenuIndex == 2)					// 장비
		{
			RefreshEquip();
			m_pDragPanel.Update(this);
			SelectEquipSlot(-1);
			SetActive(m_pPanelSortSource, false);
			SetActive(m_pPanelSortEquip, true);
		}

		SetActive(m_pButtonSell.gameObject, true);
		SetActive(m_pButtonBreak.gameObject, false);
		
		m_pLabelTitle.text = DataManager.Instance().GetGameText("Equip_Items_Sell");
		m_pLabelTotalCaption.text = DataManager.Instance().GetGameText("Total_Sell_Money");
		
		m_pLabelEquipSell.gameObject.SetActive(true);
		m_pLabelEquipBreak.gameObject.SetActive(false);
	}

	/// <summary>
	/// Break mode always uses the equipment tab: m_iMenuIndex is forced to 2 whatever iMenuIndex is
	/// passed. The list rebuild and reset follow the same order as SetSell.
	/// </summary>
	public void SetBreak(int iMenuIndex, int iSelectID, int iSort)
	{
		m_iSortType = iSort;
		m_bSellMode = false;
		m_iMenuIndex = 2;
		m_iSelectID = iSelectID;
		
		RefreshEquip();
		m_pDragPanel.Update(this);
		SelectEquipSlot(-1);
		SetActive(m_pPanelSortSource, false);
		SetActive(m_pPanelSortEquip, true);

		SetActive(m_pButtonSell.gameObject, false);
		SetActive(m_pButtonBreak.gameObject, true);
		
		m_pLabelTotalCaption.text = DataManager.Instance().GetGameText("Total_Break_Money");
		m_pLabelTitle.text = DataManager.Instance().GetGameText("Equip_Items_Break");
		
		m_pLabelEquipSell.gameObject.SetActive(false);
		m_pLabelEquipBreak.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Rebuilds the material list from the network dictionary, keeping only items that have
	/// upgrade-requirement data and whose grade passes the rarity filter, then sorts and remaps the
	/// checked positions.
	/// </summary>
	public void RefreshMaterial(bool bReposition = true)				// 소스
	{
		SetActive(m_pPanelMaterial, true);
		SetActive(m_pPanelSummon, false);
		SetActive(m_pPanelEquip, false);
		SetActive(m_pPanelEtc, false);
		SetActive(m_pPanelTipInfo, true);
		
		{
			Dictionary<int, JCItemMaterial> pMaterialDic = JCNetworkManager.Instance.GetItemMaterialDic();
			
			m_pInfoMaterialList.Clear();
			foreach(JCItemMaterial element in pMaterialDic.Values)
			{
				ItemUpgradeRequirementData pMaterialData = DataManager.Instance().GetItemUpgradeRequirementData(element.m_TID);
				if(pMaterialData != null)
				{
					// Grade 0 bypasses the filter; otherwise the filter index is the grade icon
					// index minus one, so icon index 3 reads m_RareFilterS[2].
					if (pMaterialData.iGrade > 0) 
					{
						int iIndex = 0;
						iIndex = DataManager.Instance ().GetGradeIconIndex (pMaterialData.iGrade) - 1;
						if (!m_RareFilterS[iIndex])
							continue;
					}					
					m_pInfoMaterialList.Add(element);
				}
			}
		}
		
		// The sort reorders the list, so RefreshSelectIndexList must run afterwards or the stored
		// slot positions would point at the wrong items.
		m_pDragPanel.SortMaterialItem(ref m_pInfoMaterialList, m_iSelectIDList, m_iSortType, bReposition, !m_OrderCheckState);
		RefreshSelectIndexList();
		
		// With nothing listed the price widgets in the info panel are hidden and the price text is
		// reset to "0".
		if(m_pInfoMaterialList.Count == 0) 
		{
			SetActive(m_pSprite_Info_PriceBox, false);
			SetActive(m_pSprite_Info_PaymentImg, false);
			SetActive(m_pLabel_Info_PriceLabel, false);
			SetActive(m_pLabel_Info_Label, false);
			m_pLabel_Info_PriceLabel.text = "0";
		}
		else
		{
			SetActive(m_pSprite_Info_PriceBox, true);
			SetActive(m_pSprite_Info_PaymentImg, true);
			SetActive(m_pLabel_Info_PriceLabel, true);
			SetActive(m_pLabel_Info_Label, true);
		}
	}
	
	/// <summary>
	/// Lists materials that have character data and lays their icons out directly instead of going
	/// through a sort.
	/// </summary>
	public void RefreshSummon(bool bReposition = true)					// 소환
	{
		SetActive(m_pPanelMaterial, false);
		SetActive(m_pPanelSummon, true);
		SetActive(m_pPanelEquip, false);
		SetActive(m_pPanelEtc, false);
		SetActive(m_pPanelTipInfo, true);
		
		Dictionary<int, JCItemMaterial> pMaterialDic = JCNetworkManager.Instance.GetItemMaterialDic();
		
		m_pInfoMaterialList.Clear();
		m_pDataSummonList.Clear();
		foreach(JCItemMaterial element in pMaterialDic.Values)
		{
			CharacterData pData = DataManager.Instance().GetCharacterData(element.m_TID);
			if(pData != null)
			{
				m_pInfoMaterialList.Add(element);
				m_pDataSummonList.Add(pData);
			}
		}
		
		// 여기서 파츠 설정 호출
		m_pDragPanel.ResetUICount(m_pInfoMaterialList.Count, false);
		// ResetUICount sizes the grid for the item count; item k lands in row k / 6, column k % 6.
		// With 14 items rows 0 and 1 are full, row 2 uses columns 0 and 1, and the bounds check
		// skips the remaining cells.
		for(int i = 0; i < m_pDragPanel.GetPanelCount(); i++)
		{
			for(int j = 0; j < 6; j++)
			{
				int iIndex = i * 6 + j;
				if(iIndex < m_pInfoMaterialList.Count) 
				{
					JCItemMaterial pData = m_pInfoMaterialList[iIndex];
					CharacterData pMaterialData = m_pDataSummonList[iIndex];
					if(pData != null && pMaterialData != null)
					{
						m_pDragPanel.SetIcon(i, j, pMaterialData.iID, 0, 0, 0, pData.m_Count);
						m_pDragPanel.SetInfo(i, j, pData.m_TID);
					}
				}
			}
		}
		
		// 리포지션 설정
		m_pDragPanel.Refresh(bReposition);
		
		if(m_pInfoMaterialList.Count == 0) 
		{
			SetActive(m_pSprite_Info_PriceBox, false);
			SetActive(m_pSprite_Info_PaymentImg, false);
			SetActive(m_pLabel_Info_PriceLabel, false);
			SetActive(m_pLabel_Info_Label, false);
			m_pLabel_Info_PriceLabel.text = "0";
		}
		else
		{
			SetActive(m_pSprite_Info_PriceBox, true);
			SetActive(m_pSprite_Info_PaymentImg, true);
			SetActive(m_pLabel_Info_PriceLabel, true);
			SetActive(m_pLabel_Info_Label, true);
		}
		
		// Starts the tab with no selection, which also clears every check and the total.
		SelectSummonSlot(-1);
	}
	
	/// <summary>
	/// Rebuilds the equipment list from the network dictionary, keeping items that pass the part,
	/// rarity and blessing filters, then sorts and remaps the checked positions.
	/// </summary>
	public void RefreshEquip(bool bReposition = true)					// 장비
	{
		SetActive(m_pPanelMaterial, false);
		SetActive(m_pPanelSummon, false);
		SetActive(m_pPanelEquip, true);
		SetActive(m_pPanelEtc, false);
		SetActive(m_pPanelTipInfo, true);
		
		Dictionary<int, JCItemEquip> pMaterialDic = JCNetworkManager.Instance.GetEquipItemMaterialDic();
		m_pInfoEquipList.Clear();
		
		m_pDataEquipList.Clear();
		foreach(JCItemEquip element in pMaterialDic.Values)
		{
			if(element != null)
			{
				ItemEquipData pData = DataManager.Instance().GetItemEquipData(element.m_TID);
				
				// Only item types 1 to 4 are checked against m_PartFilterS, indexed by the type
				// itself; other types are always listed.
				if(pData.iItemType < 5 && pData.iItemType > 0)
				{
					if(!m_PartFilterS[pData.iItemType]){
						continue;
					}
				}
				// Same rarity rule as materials: icon index minus one picks the filter entry, and
				// rarity 0 bypasses it.
				if (pData.iRare > 0) 
				{
					int iIndex = 0;
					iIndex = DataManager.Instance().GetGradeIconIndex (pData.iRare) - 1;
					if (!m_RareFilterS[iIndex])
						continue;
				}

				// Blessing filter index is EquipmentDivision itself; divisions outside 0 and 1 are
				// always listed.
				if (pData.EquipmentDivision >= 0 && pData.EquipmentDivision < 2) 
				{
					if (!m_BlessingFilterS [pData.EquipmentDivision]) 
						continue;
				}
				
				m_pInfoEquipList.Add(element);
				m_pDataEquipList.Add (pData);
			}
		}
		
		// The ordering flag is passed as false here, so m_OrderCheckState does not affect the
		// equipment order.
		m_pDragPanel.SortEquipItem(m_pInfoEquipList, m_iSelectIDList, m_iSortType, bReposition, false);
		RefreshSelectIndexList();

		if(m_pInfoEquipList.Count == 0)
		{
			SetActive(m_pSprite_Info_PriceBox, false);
			SetActive(m_pSprite_Info_PaymentImg, false);
			SetActive(m_pLabel_Info_PriceLabel, false);
			SetActive(m_pLabel_Info_Label, false);
		}
		else
		{
			SetActive(m_pSprite_Info_PriceBox, true);
			SetActive(m_pSprite_Info_PaymentImg, true);
			SetActive(m_pLabel_Info_PriceLabel, true);
			SetActive(m_pLabel_Info_Label, true);
		}
	}

	/// <summary>
	/// Rebuilds the consumable/etc list from materials that have etc data, laying icons out the
	/// same six-per-row way as RefreshSummon.
	/// </summary>
	public void RefreshItem(bool bReposition = true)					// 창고
	{
		SetActive(m_pPanelMaterial, false);
		SetActive(m_pPanelSummon, false);
		SetActive(m_pPanelEquip, false);
		SetActive(m_pPanelEtc, true);
		SetActive(m_pPanelTipInfo, true);
		
		
		Dictionary<int, JCItemMaterial> pMaterialDic = JCNetworkManager.Instance.GetItemMaterialDic();
		
		m_pInfoMaterialList.Clear();
		m_pDataEtcList.Clear();
		foreach(JCItemMaterial element in pMaterialDic.Values)
		{
			ItemEtcData pData = DataManager.Instance().GetItemEtcData(element.m_TID);
			if(pData != null)
			{
				m_pInfoMaterialList.Add(element);
				m_pDataEtcList.Add(pData);
			}
		}
		
		// 여기서 파츠 설정 호출
		m_pDragPanel.ResetUICount(m_pInfoMaterialList.Count, false);
		
		for(int i = 0; i < m_pDragPanel.GetPanelCount(); i++)
		{
			for(int j = 0; j < 6; j++)
			{
				int iIndex = i * 6 + j;
				if(iIndex < m_pInfoMaterialList.Count) 
				{
					JCItemMaterial pData = m_pInfoMaterialList[iIndex];
					ItemEtcData	   pItemData = m_pDataEtcList[iIndex];
					if(pData != null && pItemData != null)
					{
						m_pDragPanel.SetIcon(i, j, pItemData.iID, 0, 0, 0, pData.m_Count);
						m_pDragPanel.SetInfo(i, j, pData.m_TID);
					}
				}
			}
		}
		
		// 리포지션 설정
		m_pDragPanel.Refresh(bReposition);
		
		if(m_pInfoMaterialList.Count == 0)
		{
			SetActive(m_pSprite_Info_PriceBox, false);
			SetActive(m_pSprite_Info_PaymentImg, false);
			SetActive(m_pLabel_Info_PriceLabel, false);
			SetActive(m_pLabel_Info_Label, false);
		}
		else
		{
			SetActive(m_pSprite_Info_PriceBox, true);
			SetActive(m_pSprite_Info_PaymentImg, true);
			SetActive(m_pLabel_Info_PriceLabel, true);
			SetActive(m_pLabel_Info_Label, true);
		}
		
		SelectEtcSlot(-1);
	}
	
	/// <summary>
	/// Rewrites each stored position in place after a re-sort; an ID that is no longer listed
	/// becomes -1. The loop stops at the shorter of the two lists.
	/// </summary>
	private void RefreshSelectIndexList()
	{
		for(int i = 0; i < m_iSelectIDList.Count && i < m_iSelectIndexList.Count; i++)
		{
			m_iSelectIndexList[i] = GetFindSlot(m_iSelectIDList[i]);
		}
	}
	
	/// <summary>
	/// Toggles the check on one flat slot index and keeps the ID list, index list, running total
	/// and action button in step. A negative index does nothing. Index 13 maps to row 2, column 1.
	/// </summary>
	private void SetSelectIcon(int iItemIndex)
	{
		if(iItemIndex < 0)
		{
			return;
		}
		
		if(!m_pDragPanel.IsCheck(iItemIndex / 6, iItemIndex % 6))
		{
			// At 50 checked items a popup reports the limit and the slot stays unchecked.
			if(m_iSelectIDList.Count >= 50)
			{
				string stringContent = string.Format(DataManager.Instance().GetGameText("ItemCountMax"), 50);
				UIManager.Instance().OpenPopup(null, null, stringContent, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0);
				return;
			}
			
			m_pDragPanel.SetCheck(iItemIndex / 6, iItemIndex % 6, true);
			// Stores the same ID kind GetFindSlot searches for: UID for equipment, TID for other
			// tabs.
			if(m_iMenuIndex == 2)
			{
				m_iSelectIDList.Add(m_pInfoEquipList[iItemIndex].m_UID);
			}
			else
			{
				m_iSelectIDList.Add(m_pInfoMaterialList[iItemIndex].m_TID);
			}
			m_iSelectIndexList.Add(iItemIndex);
			
			if(m_iSelectIDList.Count > 0)
			{
				// In sell mode equipment adds its iMoney, while a material adds iMoney times its
				// stack count because the whole stack is sold. A material worth 20 with count 5
				// adds 100.
				if(m_bSellMode)
				{
					SetEnabled(m_pButtonSell, true);
					
					if(m_iMenuIndex == 2)				// 장비
					{
						ItemEquipData pData = DataManager.Instance().GetItemEquipData(m_pInfoEquipList[iItemIndex].m_TID);
						if(pData != null)
						{
							m_iSelectTotalGold += pData.iMoney;
						}
					}
					else if(m_iMenuIndex == 0)			// 소스
					{
						ItemUpgradeRequirementData pData = DataManager.Instance().GetItemUpgradeRequirementData(m_pInfoMaterialList[iItemIndex].m_TID);
						if(pData != null)
						{
							m_iSelectTotalGold += pData.iMoney * m_pInfoMaterialList[iItemIndex].m_Count;
						}
					}
						
					m_pLabelTotalPrice.text = "" + m_iSelectTotalGold;
				}
				else
				{
					// In break mode the dismantle cost is looked up by rarity and required level
					// and its m_GamePoint added; OnClick later compares this total with the
					// player's GamePoint.
					SetEnabled(m_pButtonBreak, true);
					
					if(m_iMenuIndex == 2)				// 장비
					{
						ItemEquipData pData = DataManager.Instance().GetItemEquipData(m_pInfoEquipList[iItemIndex].m_TID);
						if(pData != null)
						{
							EquipmentDismantleInfo pDismanleData = DataManager.Instance().GetEquipmentDismantleInfo(pData.iRare, pData.iReqLevel);
							if(pDismanleData != null)
							{
								m_iSelectTotalGold += pDismanleData.m_GamePoint;
							}
						}
						m_pLabelTotalPrice.text = "" + m_iSelectTotalGold;
					}
				}
			}
			
			if(m_bSellMode)
			{
				SetEnabled(m_pButtonSell, true);
			}
			else
			{
				SetEnabled(m_pButtonBreak, true);
			}
		}
		else
		{
			// Unchecking removes the ID and the index by value and subtracts the same amount the
			// check added, so the total returns to its earlier value as long as the item's count
			// and table values are unchanged.
			m_pDragPanel.SetCheck(iItemIndex / 6, iItemIndex % 6, false);
			if(m_iMenuIndex == 2)
			{
				m_iSelectIDList.Remove(m_pInfoEquipList[iItemIndex].m_UID);
			}
			else
			{
				m_iSelectIDList.Remove(m_pInfoMaterialList[iItemIndex].m_TID);
			}
			m_iSelectIndexList.Remove(iItemIndex);
			
			if(m_bSellMode)
			{
				if(m_iMenuIndex == 2)					// 장비
				{
					ItemEquipData pData = DataManager.Instance().GetItemEquipData(m_pInfoEquipList[iItemIndex].m_TID);
					if(pData != null)
					{
						m_iSelectTotalGold -= pData.iMoney;
					}
				}
				else if(m_iMenuIndex == 0)				// 소스
				{
					ItemUpgradeRequirementData pData = DataManager.Instance().GetItemUpgradeRequirementData(m_pInfoMaterialList[iItemIndex].m_TID);
					if(pData != null)
					{
						m_iSelectTotalGold -= pData.iMoney * m_pInfoMaterialList[iItemIndex].m_Count;
					}
				}
					
				m_pLabelTotalPrice.text = "" + m_iSelectTotalGold;
			}
			else if(m_iMenuIndex == 2)
			{
				ItemEquipData pData = DataManager.Instance().GetItemEquipData(m_pInfoEquipList[iItemIndex].m_TID);
				if(pData != null)
				{
					EquipmentDismantleInfo pDismanleData = DataManager.Instance().GetEquipmentDismantleInfo(pData.iRare, pData.iReqLevel);
					if(pDismanleData != null)
					{
						m_iSelectTotalGold -= pDismanleData.m_GamePoint;
					}
				}
				m_pLabelTotalPrice.text = "" + m_iSelectTotalGold;
			}
			
			// The action button is disabled again once no item remains checked.
			if(m_iSelectIDList.Count == 0)
			{
				if(m_bSellMode)
				{
					SetEnabled(m_pButtonSell, false);
				}
				else
				{
					SetEnabled(m_pButtonBreak, false);
				}
			}
		}
	}
	
	/// <summary>
	/// Unchecks everything when any item is checked, otherwise checks every listed item.
	/// </summary>
	private void SelectAllSlot()
	{
		if(m_iSelectIDList.Count > 0)
		{
			// There is no increment: each SetSelectIcon call on a checked slot removes that ID
			// from m_iSelectIDList, so index 0 always names the next remaining item until the list
			// is empty.
			for(int i = 0; i < m_iSelectIDList.Count; )
			{
				int iID	= m_iSelectIDList[i];
				int iIndex = GetFindSlot(iID);
				SetSelectIcon(iIndex);
			}
			m_iSelectIDList.Clear();
			m_iSelectIndexList.Clear();
		}
		else
		{
			// Nothing is checked yet: slot 0 is selected (which shows it and checks it), then each
			// further slot is highlighted and checked. SetSelectIcon refuses checks past 50.
			if(m_iMenuIndex == 0)
			{
				SelectMaterialSlot(0);
				
				for(int i = 1; i < m_pInfoMaterialList.Count; i++)
				{
					m_pDragPanel.SetSelectSlot(i);
					SetSelectIcon(i);
				}
			}
			else if(m_iMenuIndex == 2)
			{
				SelectEquipSlot(0);
				
				for(int i = 1; i < m_pInfoEquipList.Count; i++)
				{
					m_pDragPanel.SetSelectSlot(i);
					SetSelectIcon(i);
				}
			}
		}
	}
	
	/// <summary>
	/// Shows one material in the detail panel and, when bCheck is true, toggles its check. An
	/// out-of-range slot, such as -1, is the reset path: it hides the panels, unchecks all cells
	/// and zeroes the selection and total.
	/// </summary>
	private void SelectMaterialSlot(int pSlot, bool bCheck = true)
	{
		if(pSlot < 0 || pSlot >= m_pInfoMaterialList.Count) 
		{
			SetActive(m_pPanelMaterial, false);
			SetActive(m_pPanelInfo, false);
			SetActive(m_pPanelTipInfo, true);
			
			for(int i = 0; i < m_pDragPanel.GetPanelCount(); i++)
			{
				for(int j = 0; j < 6; j++)
				{
					m_pDragPanel.SetCheck(i, j, false);
				}
			}
			
			m_iSelectIDList.Clear();
			m_iSelectIndexList.Clear();
			
			m_iSelectTotalGold = 0;
			m_pLabelTotalPrice.text = "0";

			return;
		}
		
		SetActive(m_pPanelMaterial, true);
		SetActive(m_pPanelInfo, true);
		SetActive(m_pPanelTipInfo, false);
		
		JCItemMaterial pData = m_pInfoMaterialList[pSlot];
		ItemUpgradeRequirementData pMaterialData = DataManager.Instance().GetItemUpgradeRequirementData(pData.m_TID);
		
		if(pData == null || pMaterialData == null)
			return;
		
		m_iSelectSlot 	= pSlot ;
		m_iSelectID		= pData.m_TID;
		
		// Labels are found by name; all SLabel/StatLabel entries are hidden first so values from
		// the previously shown item do not linger.
		UILabel[] pLabels = m_pPanelMaterial.gameObject.GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < pLabels.Length; i++)
		{
			if (pLabels [i].name == "ItemNameLabel")
			{
				pLabels [i].text = pMaterialData.GetItemColorName ();
			} 
			else if (pLabels [i].name == "ItemQuantityLabel")
			{
				pLabels [i].text = DataManager.Instance ().GetGameText ("ItemNumber") + " : " + pData.m_Count;
			} 
			else if (pLabels [i].name == "ItemDescriptionLabel")
			{
				pLabels [i].text = pMaterialData.pItemDescription;
			}
			else if (pLabels [i].name == "SLabel1" || pLabels [i].name == "SLabel2" || pLabels [i].name == "SLabel3" ||
				pLabels [i].name == "SLabel4" || pLabels [i].name == "SLabel5" ||
				pLabels [i].name == "SLabel6" || pLabels [i].name == "StatLabel1" ||
				pLabels [i].name == "StatLabel2" || pLabels [i].name == "StatLabel3" ||
				pLabels [i].name == "StatLabel4" || pLabels [i].name == "StatLabel5" ||
				pLabels [i].name == "StatLabel6") 
			{
				SetActive (pLabels [i], false);
			}
		}
		
		// Only the first four stat pairs are used, since j of 4 is skipped. A pair is shown only
		// when both type and base value are nonzero. With iStatType[1] of 3 and iStatBaseValue[1]
		// of 15, SLabel2 gets the stat name and StatLabel2 gets that name plus " +15".
		for(int i = 0; i < pLabels.Length; i++)
		{
			for (int j = 0; j < 5; j++) 
			{
				if (j >= 4)
					continue;

				if (pLabels [i].name == "SLabel" + (j + 1)) 
				{
					if (pMaterialData.iStatType [j] == 0 || pMaterialData.iStatBaseValue [j] == 0)
						continue;
					
					pLabels [i].text = DataManager.Instance ().GetStatString (pMaterialData.iStatType [j]);
					SetActive (pLabels [i], true);
				}
				else if(pLabels[i].name == "StatLabel" + (j + 1)) 
				{
					if (pMaterialData.iStatType [j] == 0 || pMaterialData.iStatBaseValue [j] == 0)
						continue;
					
					pLabels [i].text = DataManager.Instance ().GetStatString (pMaterialData.iStatType [j]) + " +" + pMaterialData.iStatBaseValue [j];
					SetActive (pLabels [i], true);
				}
			}
		}
		
		// The card texture and icon object are looked up once and cached in fields for later
		// selections.
		if(m_pTextureDesc == null) 
		{
			UITexture[] pTextures = m_pPanelMaterial.gameObject.GetComponentsInChildren<UITexture>(true);
			for(int i = 0; i < pTextures.Length; i++)
			{
				if(pTextures[i].name == "ItemCard") 
				{
					m_pTextureDesc = pTextures[i];
				}
			}
		}
		
		if(m_pObjectSelect == null)
		{
			Transform[] pTransforms = m_pPanelMaterial.gameObject.GetComponentsInChildren<Transform>(true);
			for(int i = 0; i < pTransforms.Length; i++)
			{
				if(pTransforms[i].name == "ItemIcon")
				{
					m_pObjectSelect = pTransforms[i].gameObject;
				}
			}
		}

		// The info panel shows the per-unit price, while the running total in SetSelectIcon
		// multiplies it by the stack count.
		pLabels = m_pPanelInfo.gameObject.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < pLabels.Length; i++)
		{
			if(pLabels[i].name == "PriceLabel")
			{
				pLabels[i].text = "" + pMaterialData.iMoney;
			}
		}

		// The grade icon index chooses the icon frame for the item's grade.
		SetIconUI(pData.m_TID, m_pObjectSelect, 0, DataManager.Instance().GetGradeIconIndex(pMaterialData.iGrade), 0, 0, 1);
		SetIconTip(pData.m_TID, m_pObjectSelect, 0, 0.5f);
		
		m_iItemTID			= pData.m_TID;
		m_iItemIndex		= pSlot;
		m_sItemName			= pMaterialData.GetItemColorName();
		m_iItemNumber		= pData.m_Count;		
		m_iItemPrice		= pMaterialData.iMoney;

		pLabels = m_pPanelMaterial.gameObject.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < pLabels.Length; i++)
		{
			if(pLabels[i].name == "ItemDescriptionLabel")
			{
				pLabels[i].lineWidth = 400;
			}
		}
		
		// Highlights the slot; the check toggles only when bCheck is true, so OnActivate can
		// reshow an item without changing its check.
		m_pDragPanel.SetSelectSlot(m_iItemIndex);
		
		if(bCheck)
		{
			SetSelectIcon(m_iItemIndex);
		}
	}
	
	/// <summary>
	/// Same show/reset pattern as SelectMaterialSlot for summon items, but it hides the panel's
	/// sell button and the price widgets because no price is shown for them.
	/// </summary>
	private void SelectSummonSlot(int pSlot, bool bCheck = true)
	{
		if(pSlot < 0 || pSlot >= m_pInfoMaterialList.Count) 
		{
			SetActive(m_pPanelSummon, false);
			SetActive(m_pPanelInfo, false);
			SetActive(m_pPanelTipInfo, true);
			
			for(int i = 0; i < m_pDragPanel.GetPanelCount(); i++)
			{
				for(int j = 0; j < 6; j++)
				{
					m_pDragPanel.SetCheck(i, j, false);
				}
			}
			
			m_iSelectIDList.Clear();
			m_iSelectIndexList.Clear();
			
			m_iSelectTotalGold = 0;
			m_pLabelTotalPrice.text = "0";

			return;
		}
		
		SetActive(m_pPanelSummon, true);
		SetActive(m_pPanelInfo, true);
		SetActive(m_pPanelTipInfo, false);
		
		JCItemMaterial pData = m_pInfoMaterialList[pSlot];
		CharacterData pMaterialData = m_pDataSummonList[pSlot];
		
		if(pData == null || pMaterialData == null)
			return;
			
		m_iSelectSlot 	= pSlot ;
		m_iSelectID		= pData.m_TID;
		
		UILabel[] pLabels = m_pPanelSummon.gameObject.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < pLabels.Length; i++)
		{
			if(pLabels[i].name == "ItemNameLabel")
			{
				pLabels[i].text = pMaterialData.GetItemColorName();
			}
			else if(pLabels[i].name == "ItemQuantityLabel")
			{
				pLabels[i].text = DataManager.Instance().GetGameText("ItemNumber") + " : " + pData.m_Count;
			}
			else if(pLabels[i].name == "ItemDescriptionLabel")
			{
				pLabels[i].text = pMaterialData.pItemDescription;
			}
		}
		
		UIButton[] pButtons = m_pPanelSummon.gameObject.GetComponentsInChildren<UIButton>(true);
		for(int i = 0; i < pButtons.Length; i++)
		{
			if(pButtons[i].name == "SellButton")
			{
				SetActive(pButtons[i].gameObject, false);
			}							
		}		
		
		UITexture[] pTextures = m_pPanelSummon.gameObject.GetComponentsInChildren<UITexture>(true);
		for(int i = 0; i < pTextures.Length; i++)
		{
			if(pTextures[i].name == "ItemCard")
			{
				m_pTextureDesc = pTextures[i];
			}
		}
		
		Transform[] pTransforms = m_pPanelInfo.gameObject.GetComponentsInChildren<Transform>(true);
		for(int i = 0; i < pTransforms.Length; i++)
		{
			if(pTransforms[i].name == "PriceBoxSprite")
			{
				SetActive(pTransforms[i].gameObject, false);
			}
			else if(pTransforms[i].name == "PaymentImg")
			{
				SetActive(pTransforms[i].gameObject, false);
			}
			else if(pTransforms[i].name == "PriceLabel")
			{
				SetActive(pTransforms[i].gameObject, false);
			}
			else if(pTransforms[i].name == "Label")
			{
				SetActive(pTransforms[i].gameObject, false);
			}
		}

		// The texture path is built from the icon ID padded to four digits, so icon 37 loads
		// "charitem/icon_0037".
		m_pTextureInfoDesc = UIManager.Instance().GetUITex("charitem/icon_" + string.Format("{0:0000}", pMaterialData.iIconID));
		if(m_pTextureInfoDesc != null && m_pTextureDesc != null)
		{
			m_pTextureDesc.SetCustomTexture(m_pTextureInfoDesc);
		}
		
		m_iItemTID			= pData.m_TID;
		m_iItemIndex		= pSlot;
		m_sItemName			= pMaterialData.GetItemColorName();
		m_iItemNumber		= pData.m_Count;
		
		pLabels = m_pPanelSummon.gameObject.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < pLabels.Length; i++)
		{
			if(pLabels[i].name == "ItemDescriptionLabel")
			{
				pLabels[i].lineWidth = 400;
			}
		}
		
		m_pDragPanel.SetSelectSlot(m_iItemIndex);
		
		if(bCheck)
		{
			SetSelectIcon(m_iItemIndex);
		}
	}
	
	/// <summary>
	/// Shows one equipment item with stats, enchant options or accessory skill text and, when
	/// bCheck is true, toggles its check. An out-of-range slot clears every check using the panel's
	/// column count and zeroes the selection and total.
	/// </summary>
	public void SelectEquipSlot(int pSlot, bool bCheck = true)
	{
		if(pSlot < 0 || pSlot >= m_pInfoEquipList.Count) 
		{
			SetActive(m_pPanelEquip, false);
			SetActive(m_pPanelInfo, false);
			SetActive(m_pPanelTipInfo, true);
			
			for(int i = 0; i < m_pDragPanel.GetPanelCount(); i++)
			{
				for(int j = 0; j < m_pDragPanel.GetCol(); j++)
				{
					m_pDragPanel.SetCheck(i, j, false);
				}
			}
			
			m_iSelectIDList.Clear();
			m_iSelectIndexList.Clear();

			m_iSelectTotalGold = 0;
			m_pLabelTotalPrice.text = "0";

			return;
		}
		
		JCItemEquip pData = m_pInfoEquipList[pSlot];
		ItemEquipData pEquipData = DataManager.Instance().GetItemEquipData(pData.m_TID);
		
		if(pData == null || pEquipData == null)
			return;
		
		m_iSelectSlot 	= pSlot ;
		// Equipment is tracked by UID, unlike the TID used by the other tabs.
		m_iSelectID		= pData.m_UID;
		
		SetActive(m_pPanelEquip, true);
		SetActive(m_pPanelInfo, true);
		SetActive(m_pPanelTipInfo, false);
		
		// 경우에 따라 라벨 위치가 바뀔수 있음
		Transform[] pTransforms = m_pPanelEquip.gameObject.GetComponentsInChildren<Transform>(true);
		UILabel pLabel;
		UISprite pSprite;
		UILabel[] pLabelExpandOption = new UILabel[3];
		UISprite[] pSpriteSlot		= new UISprite[3];
		UILabel[] pAdditiveSkill	= new UILabel[2];
		bool bSecondAddtiveSkill	= false;				// 추가 옵션, 두번째 어드티브 스킬

		// One pass over every descendant: labels are filled or hidden by name, and the enchant
		// labels, enchant slot sprites and skill labels are collected for the steps below. A
		// transform with neither a label nor a sprite that is named ItemIcon receives the item
		// icon.
		for(int i = 0; i < pTransforms.Length; i++)
		{
			pLabel = pTransforms[i].GetComponent<UILabel>();
			pSprite = pTransforms[i].GetComponent<UISprite>();
			
			if(pLabel != null)
			{
				if(pLabel.name == "ItemNameLabel")
				{
					// An enhanced item gets its level appended in a colour tag, so level 3 yields
					// the name followed by "[1FFFFC]+3".
					if(pData.m_Level > 0)
						pLabel.text = pEquipData.GetItemColorName() + " [1FFFFC]+" + pData.m_Level;
					else
						pLabel.text = pEquipData.GetItemColorName();
				}
				else if(pLabel.name == "RequiredLevelLabel")
				{
					if(pEquipData.iReqLevel > 0)
						pLabel.text = DataManager.Instance().GetGameText("EquipLevel") + " : " + pEquipData.iReqLevel;
					else
						pLabel.text = string.Empty;
				}	
				else if(pLabel.name == "RequiredClassLabel")
				{
					pLabel.text = DataManager.Instance().GetEquipSubJobString(pEquipData.iReqSubJob);
				}
				else if(pLabel.name == "ItemDescriptionLabel")
				{
					pLabel.text = pEquipData.pItemDescription;
				}
				else if(pLabel.name == "EquipPartsLabel")
				{
					// Part label mapping: 1 weapon, 2 sub-weapon, 3 armor, 4 accessory; other
					// types leave the label unchanged.
					if(pEquipData.iItemType == 1)
					{
						pLabel.text = DataManager.Instance().GetGameText("Weapon");
					}
					else if(pEquipData.iItemType == 3)
					{
						pLabel.text = DataManager.Instance().GetGameText("Armor");
					}
					else if(pEquipData.iItemType == 2)
					{
						pLabel.text = DataManager.Instance().GetGameText("SubWeapon");
					}
					else if(pEquipData.iItemType == 4)
					{
						pLabel.text = DataManager.Instance().GetGameText("Accessory");
					}
				}
				else if(pLabel.name == "StatLabel1")
				{
					// Each StatLabel is hidden here and, in the same iteration, the loop below may
					// show it again, so every item starts from a hidden state.
					SetActive(pLabel, false);
				}
				else if(pLabel.name == "StatLabel2")
				{
					SetActive(pLabel, false);
				}
				else if(pLabel.name == "StatLabel3")
				{
					SetActive(pLabel, false);
				}
				else if(pLabel.name == "EnchantStatLabel1")
				{
					SetActive(pLabel, false);
					pLabelExpandOption[0] = pLabel;
				}
				else if(pLabel.name == "EnchantStatLabel2")
				{
					SetActive(pLabel, false);
					pLabelExpandOption[1] = pLabel;
				}
				else if(pLabel.name == "EnchantStatLabel3")
				{
					SetActive(pLabel, false);
					pLabelExpandOption[2] = pLabel;
				}
				else if(pLabel.name == "SkillLabel1")
				{
					pAdditiveSkill[0] = pLabel;
					SetActive(pAdditiveSkill[0].gameObject, false);
				}
				else if(pLabel.name == "SkillLabel2")
				{
					pAdditiveSkill[1] = pLabel;
					SetActive(pAdditiveSkill[1].gameObject, false);
				}
				
				if(pLabel.name == "ItemDescriptionLabel")
				{
					pLabel.lineWidth = 400;
				}
				else
				{
					// A default option of type 0 leaves its label hidden. The cyan bonus m_Expand
					// times m_Level is added only when both are nonzero: base 120, expand 4, level
					// 5 shows "... : 120 +20".
					for(int j = 0; j < 3; j++)
					{
						if(pLabel.name == "StatLabel" + (j + 1))
						{
							if(pData.m_DefaultOption[j].m_Type == 0)
								continue;
							
							if(pData.m_DefaultOption[j].m_Expand == 0 || pData.m_Level == 0)
							{
								pLabel.text = "[FFFFFF]" + DataManager.Instance().GetStatString(pData.m_DefaultOption[j].m_Type) + " : " + pData.m_DefaultOption[j].m_Base;
							}
							else
							{
								pLabel.text = string.Format("[FFFFFF]{0} : {1}[1FFFFC] +{2}",
									DataManager.Instance().GetStatString(pData.m_DefaultOption[j].m_Type),
									pData.m_DefaultOption[j].m_Base,
									(pData.m_DefaultOption[j].m_Expand * pData.m_Level));
							}
							SetActive(pLabel, true);
						}
					}
				}
			}
			else if(pSprite != null)
			{
				if(pSprite.name == "EnchantSlot1")
				{
					SetActive(pSprite.gameObject, false);
					pSpriteSlot[0] = pSprite;
				}
				else if(pSprite.name == "EnchantSlot2")
				{
					SetActive(pSprite.gameObject, false);
					pSpriteSlot[1] = pSprite;
				}
				else if(pSprite.name == "EnchantSlot3")
				{
					SetActive(pSprite.gameObject, false);
					pSpriteSlot[2] = pSprite;
				}
			}
			else if(pTransforms[i].name == "ItemIcon")
			{
				SetIconUI(pData.m_TID, pTransforms[i].gameObject, 0, 0, 0, 0, 1);
			}
		}

		// The info panel price is the item's iMoney.
		pTransforms = m_pPanelInfo.GetComponentsInChildren<Transform>(true);
		for(int i = 0; i < pTransforms.Length; i++)
		{
			UILabel		pLabels = pTransforms[i].GetComponent<UILabel>();
			pLabel			= pLabels;
			if(pLabel != null)
			{
				if(pLabel.name == "PriceLabel")
				{
					pLabel.text = "" + pEquipData.iMoney;
				}
			}
		}
		
		// 기존 라벨 삭제
		if(m_plstLabelExpand0 != null && m_plstLabelExpand0.Count > 0)
		{
			for (int i = 0; i < m_plstLabelExpand0.Count; ++i) 
			{
				Destroy(m_plstLabelExpand0[i].gameObject);
				m_plstLabelExpand0[i] = null;
			}
			m_plstLabelExpand0.Clear();
		}
		
		// 장신구
		if(pEquipData.iItemType == 4)
		{
			// 스탯 정보 감춤
			for(int i = 0; i < pLabelExpandOption.Length; i++)
			{
				SetActive(pLabelExpandOption[i], false);
			}
			
			UILabel pSkillDesc = pAdditiveSkill[0];
			if(bSecondAddtiveSkill)
			{
				pSkillDesc = pAdditiveSkill[1];
			}
			
			SkillData pSkillData = DataManager.Instance().GetSkillData(pEquipData.iAddtiveSkill);
			if(pSkillData != null && pSkillDesc != null)
			{
				SetActive(pSkillDesc, true);
				
				// 여러줄의 텍스트 처리
				List<string> svLines = new List<string>();
				TooTip_SkillInfo.AddSkillAbilityText(svLines, pSkillData, pData.m_Level + 1, false, true);
				if(!string.IsNullOrEmpty(pSkillData.pSkillDesc))
					svLines.Add(pSkillData.pSkillDesc);
								
				SettingLabelLines(pSkillDesc, m_plstLabelExpand0, svLines);
			}
		}
		// 일반 장비
		else
		{
			// i walks the three enchant options and j the labels, capped at iExpandOptionCount;
			// both branches advance j, so it equals i. An empty option (type 0) shows
			// "EnchantSlot" plus its number at half alpha (128); a filled one shows stat and base
			// at full alpha. With count 2 and options [type 5 base 30, type 0], label 1 shows that
			// stat with 30, label 2 shows the faded slot 2 caption, and label 3 stays hidden.
			for(int i = 0, j = 0; i < 3; i++)
			{
				if(j >= pEquipData.iExpandOptionCount)
				{
					break;
				}
				
				SetActive(pLabelExpandOption[j], true);
				
				if(pData.m_ExpandOption[i].m_Type == 0)
				{
					pLabelExpandOption[j].text = DataManager.Instance().GetGameText("EnchantSlot") + (j + 1);
					SetColor(pLabelExpandOption[j], new Color32(31, 255, 252, 128));
					j++;
				}
				else
				{
					pLabelExpandOption[j].text = DataManager.Instance().GetStatString(pData.m_ExpandOption[i].m_Type) + " : " + pData.m_ExpandOption[i].m_Base;
					SetColor(pLabelExpandOption[j], new Color32(31, 255, 252, 255));
					SetActive(pLabelExpandOption[j], true);
					j++;
				}
			}
			
			// One slot sprite is shown per available enchant slot, using the same
			// iExpandOptionCount cap.
			for(int i = 0, j = 0; i < 3; i++)
			{
				if(j >= pEquipData.iExpandOptionCount)
				{
					break;
				}
				
				SetActive(pSpriteSlot[j], true);
				j++;
			}
		}
		
		
		ItemEquipData pEquip = DataManager.Instance().GetItemEquipData(pData.m_TID);
		
		m_iItemUID			= pData.m_UID;
		m_iItemTID			= pData.m_TID;
		m_iItemIndex		= pSlot;
		
		m_sItemName			= pEquipData.GetItemColorName();
		m_iItemRare			= pEquip.iRare;
		// Each equipment entry is a single UID, so its number is fixed at 1.
		m_iItemNumber		= 1;		
		m_iItemPrice		= pEquip.iMoney;
		
		m_pDragPanel.SetSelectSlot(m_iItemIndex);
		
		if(bCheck)
		{
			SetSelectIcon(m_iItemIndex);
		}
	}
	
	/// <summary>
	/// Shows one etc/consumable item with the same show/reset pattern as the material selection,
	/// and enables its use and sell buttons by item data.
	/// </summary>
	private void SelectEtcSlot(int pSlot, bool bCheck = true)
	{
		if(pSlot < 0 || pSlot >= m_pInfoMaterialList.Count) 
		{
			SetActive(m_pPanelEtc, false);
			SetActive(m_pPanelInfo, false);
			SetActive(m_pPanelTipInfo, true);
			
			for(int i = 0; i < m_pDragPanel.GetPanelCount(); i++)
			{
				for(int j = 0; j < 6; j++)
				{
					m_pDragPanel.SetCheck(i, j, false);
				}
			}
			
			m_iSelectIDList.Clear();
			m_iSelectIndexList.Clear();
			
			m_iSelectTotalGold = 0;
			m_pLabelTotalPrice.text = "0";

			return;
		}
		
		SetActive(m_pPanelEtc, true);
		SetActive(m_pPanelInfo, true);
		SetActive(m_pPanelTipInfo, false);
		
		JCItemMaterial pData		= m_pInfoMaterialList[pSlot];
		ItemEtcData pMaterialData	= m_pDataEtcList[pSlot];
		
		if(pData == null || pMaterialData == null)
			return;
		
		m_iSelectSlot 	= pSlot ;
		m_iSelectID		= pData.m_TID;
		
		UILabel[] pLabels = m_pPanelEtc.gameObject.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < pLabels.Length; i++)
		{
			if(pLabels[i].name == "ItemNameLabel")
			{
				pLabels[i].text = pMaterialData.GetItemColorName();
			}
			else if(pLabels[i].name == "ItemQuantityLabel")
			{
				pLabels[i].text = DataManager.Instance().GetGameText("ItemNumber") + " : " + pData.m_Count;
			}
			else if(pLabels[i].name == "ItemDescriptionLabel")
			{
				pLabels[i].text = pMaterialData.pItemDescription;
			}
			else if(pLabels[i].name == "SLabel1" || pLabels[i].name == "SLabel2" || pLabels[i].name == "SLabel3" ||
					pLabels[i].name == "SLabel4" || pLabels[i].name == "SLabel5" ||
					pLabels[i].name == "SLabel6" || pLabels[i].name == "StatLabel1" ||
					pLabels[i].name == "StatLabel2" || pLabels[i].name == "StatLabel3" ||
					pLabels[i].name == "StatLabel4" || pLabels[i].name == "StatLabel5" ||
					pLabels[i].name == "StatLabel6")
			{
				SetActive(pLabels[i], false);
			}
		}
		
		UISprite[] pSprites = m_pPanelEtc.gameObject.GetComponentsInChildren<UISprite>(true);
		for(int i = 0; i < pSprites.Length; i++)
		{
			if(pSprites[i].name == "BoxSprite")
			{
				// The box sprite name is "SourceIcon" followed by the grade icon index.
				pSprites[i].spriteName = "SourceIcon" + DataManager.Instance().GetGradeIconIndex(pMaterialData.iRare);
			}
		}		
		
		UIButton[] pButtons = m_pPanelEtc.gameObject.GetComponentsInChildren<UIButton>(true);
		for(int i = 0; i < pButtons.Length; i++)
		{
			if(pButtons[i].name == "UseButton")
			{
				// Existing comment marks type 2 as usable; every other type has the use button
				// disabled.
				if(pMaterialData.iItemType == 2)					// 사용아이템
				{
					SetEnabled(pButtons[i], true);
				}
				else
				{
					SetEnabled(pButtons[i], false);
				}
			}
			else if(pButtons[i].name == "SellButton")
			{
				// The sell button is enabled only for a positive iSellGold.
				if(pMaterialData.iSellGold <= 0)
				{
					SetEnabled(pButtons[i], false);
				}
				else
				{
					SetEnabled(pButtons[i], true);					
				}
			}
		}		

		UITexture[] pTextures = m_pPanelEtc.gameObject.GetComponentsInChildren<UITexture>(true);
		for(int i = 0; i < pTextures.Length; i++)
		{
			if(pTextures[i].name == "ItemCard")
			{
				m_pTextureDesc = pTextures[i];
			}
		}
		
		pLabels = m_pPanelInfo.gameObject.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < pLabels.Length; i++)
		{
			if(pLabels[i].name == "PriceLabel")
			{
				pLabels[i].text = "" + pMaterialData.iSellGold;
			}
		}		
		
		m_pTextureInfoDesc = UIManager.Instance().GetUITex("itemetc/icon_" + string.Format("{0:0000}", pMaterialData.iIconID));
		if(m_pTextureInfoDesc != null && m_pTextureDesc != null)
		{
			m_pTextureDesc.SetCustomTexture(m_pTextureInfoDesc);
		}
		m_iItemTID			= pData.m_TID;
		m_iItemIndex		= pSlot;
		
		m_sItemName			= pMaterialData.GetItemColorName();
		m_iItemNumber		= pData.m_Count;
		m_iItemPrice		= pMaterialData.iSellGold;
		
		pLabels = m_pPanelEtc.gameObject.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < pLabels.Length; i++)
		{
			if(pLabels[i].name == "ItemDescriptionLabel")
			{
				pLabels[i].lineWidth = 400;
			}
		}
		
		m_pDragPanel.SetSelectSlot(m_iItemIndex);
		
		if(bCheck)
		{
			SetSelectIcon(m_iItemIndex);
		}
	}
	
	/// <summary>
	/// Server reply for a sell request. The wait flag is cleared first so the popup accepts clicks
	/// even after an error; on error it only logs and keeps the current selection.
	/// </summary>
	public void OnSell(short sError)
	{
		m_bWaitServer = false;
		
		if(sError != 0)
		{
			DataManager.LogError("InvenUI.OnSell() Error : " + sError);

			return;
		}
		
		// On success the current tab is rebuilt and its selection cleared, so sold items disappear
		// and the total returns to 0.
		if(m_iMenuIndex == 0)							// 소스
		{
			RefreshMaterial(true);
			SelectMaterialSlot(-1);
		}
		else if(m_iMenuIndex == 1)						// 소환
		{
			RefreshSummon(true);
			SelectSummonSlot(-1);
		}
		else if(m_iMenuIndex == 2)						// 장비
		{
			RefreshEquip(true);
			SelectEquipSlot(-1);
		}
		else if(m_iMenuIndex == 3)						// 소모품
		{
			RefreshItem(true);
			SelectEtcSlot(-1);
		}
			
		SetEnabled(m_pButtonSell, false);
		SetEnabled(m_pButtonBreak, false);
		
		SoundManager.Instance().PlayEffect ("PURCHASE", false);

		CheckAllButtonState();
	}
	
	/// <summary>
	/// Confirmation callback of the sell popup; on OK it sends the checked IDs in a fixed 50-entry
	/// array, where unused entries stay 0.
	/// </summary>
	public void OnPopupSell(bool bOk)
	{
		if(bOk)
		{
			// 판매 가능 갯수 초과
			if(m_iSelectIDList.Count > 50)
			{
				string stringContent = string.Format(DataManager.Instance().GetGameText("ItemCountMax"), 50);
				UIManager.Instance().OpenPopup(null, null, stringContent, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0);

				return;
			}
			
			int[] pSelectedItems = new int[50];
			for(int i = 0; i < m_iSelectIDList.Count; i++)
			{
				pSelectedItems[i] = m_iSelectIDList[i];
			}
			
			m_bWaitServer = true;
			if(m_iMenuIndex == 2)				// 장비
			{
				JCNetworkManager.Instance.SendEquipmentSellReq(OnSell, pSelectedItems);
			}
			else								// 소스
			{
				// Each material is sold as a whole stack: for every sent TID the matching stack's
				// m_Count is looked up. The loop stops at the first 0 entry, which marks the end
				// of the copied IDs; with 3 items, indexes 0 to 2 are filled and index 3 stops it.
				Dictionary<int, JCItemMaterial> pMaterialDic = JCNetworkManager.Instance.GetItemMaterialDic();
				int[] iCntList = new int[50];
				for(int i = 0; i < pSelectedItems.Length; i++)
				{
					if(pSelectedItems[i] == 0)
					{
						break;
					}
					
					foreach(JCItemMaterial element in pMaterialDic.Values)
					{
						if(element.m_TID == pSelectedItems[i])
						{
							iCntList[i] = element.m_Count;
							break;
						}
					}
				}
				JCNetworkManager.Instance.SendMaterialSellReq(OnSell, pSelectedItems, iCntList);
			}
		}
	}
	
	/// <summary>
	/// Server reply for a dismantle request; the InvenBreakAllUI hidden while the request was in
	/// flight is shown again, and on error it is removed instead.
	/// </summary>
	public void OnBreak(short sError)
	{
		m_bWaitServer = false;
		// 분해 유저 중복 방지 코드 추가 후 
		UIBase pUiBase = UIManager.Instance().GetUI("InvenBreakAllUI");
		if(pUiBase != null)
			pUiBase.SetActive(true);
		
		if(sError != 0)
		{
			// 분해 유저 중복 방지 코드 추가 후 
			if(pUiBase != null)
				UIManager.Instance().RemoveUI("InvenBreakAllUI");

			DataManager.LogError("InvenUI.OnBreak() Error : " + sError);
			
			return;
		}
		
		// On success the current tab is rebuilt and its selection cleared.
		if(m_iMenuIndex == 0)							// 소스
		{
			RefreshMaterial(true);
			SelectMaterialSlot(-1);
		}
		else if(m_iMenuIndex == 1)						// 소환
		{
			RefreshSummon(true);
			SelectSummonSlot(-1);
		}
		else if(m_iMenuIndex == 2)						// 장비
		{
			RefreshEquip(true);
			SelectEquipSlot(-1);
		}
		else if(m_iMenuIndex == 3)						// 소모품
		{
			RefreshItem(true);
			SelectEtcSlot(-1);
		}
			
		SoundManager.Instance ().PlayEffect ("ITEM_RESOLVE", false);
		
		SetEnabled(m_pButtonSell, false);
		SetEnabled(m_pButtonBreak, false);

		CheckAllButtonState();
	}
	
	/// <summary>
	/// Callback of InvenBreakAllUI: copies the checked UIDs into a 50-entry array, hides that UI
	/// and sends the dismantle request, whose reply arrives in OnBreak.
	/// </summary>
	public void OnInvenBreakAllUI(UIBase pUI, int iSel) 
	{
		int[] pSelectedItems = new int[50];
		for(int i = 0; i < m_iSelectIDList.Count; i++)
		{
			pSelectedItems[i] = m_iSelectIDList[i];
		}
		
		InvenBreakAllUI pInvenBreakAll = pUI as InvenBreakAllUI;
		
		if(pInvenBreakAll != null)
		{
			pInvenBreakAll.SetActive(false);
			JCNetworkManager.Instance.SendEquipmentDismantleReq(OnBreak, pSelectedItems);
		}
	}
	
	/// <summary>
	/// Confirmation callback of the break popup; the wait flag is raised before InvenBreakAllUI
	/// opens so clicks here are ignored until OnBreak.
	/// </summary>
	public void OnPopupBreak(bool bOk)
	{
		if(bOk)
		{
			// 판매 가능 갯수 초과
			if(m_iSelectIDList.Count > 50)
			{
				string stringContent = string.Format(DataManager.Instance().GetGameText("ItemCountMax"), 50);
				UIManager.Instance().OpenPopup(null, null, stringContent, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0);
				return;
			}
			
			m_bWaitServer = true;
			UIManager.Instance().AddUI("InvenBreakAllUI", OnInvenBreakAllUI);
		}
	}
	
	/// <summary>
	/// Binds every widget field by object name under the parent; it must run before SetSell,
	/// SetBreak or any Refresh, which use these fields. With no parent it returns without binding
	/// anything.
	/// </summary>
	public override void Create()
	{
		base.Create();
		
		if(m_pParent == null)
			return;
		
		UILabel[] pLabels;
		Transform[] pTransforms = m_pParent.GetComponentsInChildren<Transform>(true);
		for(int i = 0; i < pTransforms.Length; i++)
		{
			if(pTransforms[i].name == "ListPanel")
			{
				m_pPanelList = pTransforms[i].gameObject;
			}
			else if(pTransforms[i].name == "SorucePanel")
			{
				m_pPanelMaterial = pTransforms[i].gameObject;
			}
			else if(pTransforms[i].name == "SummonPanel")
			{
				m_pPanelSummon = pTransforms[i].gameObject;
			}
			else if(pTransforms[i].name == "EquipPanel")
			{
				m_pPanelEquip = pTransforms[i].gameObject;
			}
			else if(pTransforms[i].name == "ItemPanel")
			{
				m_pPanelEtc = pTransforms[i].gameObject;
			}
			else if(pTransforms[i].name == "InfoPanel")
			{
				m_pPanelInfo = pTransforms[i].gameObject;
			}
			else if(pTransforms[i].name == "TotalPriceBox")
			{
				pLabels = pTransforms[i].gameObject.GetComponentsInChildren<UILabel>(true);
				for(int j = 0; j < pLabels.Length; j++)
				{
					if(pLabels[j].name == "PriceLabel")
					{
						m_pLabelTotalPrice = pLabels[j];
						m_pLabelTotalPrice.text = "0";
					}
					else if(pLabels[j].name == "Label")
					{
						m_pLabelTotalCaption = pLabels[j];
					}
				}
			}
			else if(pTransforms[i].name == "TipInfoPanel")
			{
				m_pPanelTipInfo = pTransforms[i].gameObject;
				m_pPanelTipInfo.SetActive(true);
				
				pLabels = m_pPanelTipInfo.GetComponentsInChildren<UILabel>(true);
				for(int j = 0; j < pLabels.Length; j++)
				{
					if(pLabels[j].name == "EquipSellLabel")
					{
						m_pLabelEquipSell = pLabels[j];
					}
					else if(pLabels[j].name == "EquipBreakLabel")
					{
						m_pLabelEquipBreak = pLabels[j];
					}
				}
			}
		}
		
		UIPanel[] pPanels = m_pParent.GetComponentsInChildren<UIPanel>(true);
		for(int i = 0; i < pPanels.Length; i++)
		{
			if(pPanels[i].name == "SoruceMenu")
			{
				m_pPanelSortSource = pPanels[i];
				UICheckbox[] pCheckBoxes = m_pPanelSortSource.GetComponentsInChildren<UICheckbox>(true);
				for (int j = 0; j < pCheckBoxes.Length; j++) 
				{
				}
			}
			else if(pPanels[i].name == "EquipMenu")
			{
				m_pPanelSortEquip = pPanels[i];
				UICheckbox[] pCheckBoxes = m_pPanelSortEquip.GetComponentsInChildren<UICheckbox>(true);
				for (int j = 0; j < pCheckBoxes.Length; j++) 
				{
				}
			}
		}
		
		UIButton[] pButtons = m_pParent.GetComponentsInChildren<UIButton>(true);
		for(int i = 0; i < pButtons.Length; i++)
		{
			if(pButtons[i].name == "SellButton")
			{
				m_pButtonSell = pButtons[i];
				SetEnabled(m_pButtonSell, false);
			}
			else if(pButtons[i].name == "BreakButton")
			{
				m_pButtonBreak = pButtons[i];
				SetEnabled(m_pButtonBreak, false);
			}
		}

		pLabels = m_pParent.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < pLabels.Length; i++)
		{
			if(pLabels[i].name == "TitleLabel")
			{
				m_pLabelTitle = pLabels[i];
			}
			
			if(pLabels[i].name == "CheckLabel")
			{
				m_pLabelCheckButton = pLabels[i];
			}
			
			if(pLabels[i].name == "Label" && pLabels[i].transform.parent.name == "SelectCount")
			{
				m_pLabelSelectCount = pLabels[i];
				m_pLabelSelectCount.text = "0/50";
			}
		}

		UISprite[] pSprites = m_pPanelInfo.gameObject.GetComponentsInChildren<UISprite>(true);
		for(int i = 0; i < pSprites.Length; i++)
		{
			if(pSprites[i].name == "PriceBoxSprite")
			{
				m_pSprite_Info_PriceBox = pSprites[i];
			}
			else if(pSprites[i].name == "PaymentImg")
			{
				m_pSprite_Info_PaymentImg = pSprites[i];
			}
		}
		
		pLabels = m_pPanelInfo.gameObject.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < pLabels.Length; i++)
		{
			if(pLabels[i].name == "PriceLabel")
			{
				m_pLabel_Info_PriceLabel = pLabels[i];
				m_pLabel_Info_PriceLabel.text = "0";
			}
			else if(pLabels[i].name == "Label")
			{
				m_pLabel_Info_Label = pLabels[i];
			}
		}
		
		// The drag panel gets six icons and six buttons per row named ItemButton1 to ItemButton6;
		// OnClick relies on these names to map a click back to a column.
		m_pDragPanel.Create(m_pPanelList.gameObject);
		m_pDragPanel.SettingIconCnt(6, "ItemCard");
		m_pDragPanel.SettingButtonCnt(6);
		m_pDragPanel.SettingButtonInfo(0, "ItemButton1");
		m_pDragPanel.SettingButtonInfo(1, "ItemButton2");
		m_pDragPanel.SettingButtonInfo(2, "ItemButton3");
		m_pDragPanel.SettingButtonInfo(3, "ItemButton4");
		m_pDragPanel.SettingButtonInfo(4, "ItemButton5");
		m_pDragPanel.SettingButtonInfo(5, "ItemButton6");
		

		// All filters start enabled, so nothing is hidden until ItemConfigUI changes them.
		for(int i = 0; i < (int)SIZE.RareSize; i++)
			m_RareFilterS[i] = true;

		for(int i = 0; i < (int)SIZE.PartSize; i++)
			m_PartFilterS[i] = true;
		
		for(int i = 0; i < (int)SIZE.BlessingSize; i++)
			m_BlessingFilterS[i] = true;


		// Initial state of the sort-order sprites; Update overwrites it from m_OrderCheckState.
		UIButton []pSortButtons = m_pParent.GetComponentsInChildren<UIButton>(true);
		for(int j = 0; j < pSortButtons.Length; j++)
		{
			if(pSortButtons[j].name == "SortButton")
			{
				UISprite []pSprite = pSortButtons[j].gameObject.GetComponentsInChildren<UISprite>(true);
				for(int l = 0; l < pSprite.Length; l++)
				{
					if(pSprite[l].name == "HighSelSprite")
					{
						m_pSprite_HighSel = pSprite[l];
						m_pSprite_HighSel.gameObject.SetActive(true);
					}
					else if(pSprite[l].name == "LowSelSprite")
					{
						m_pSprite_LowSel = pSprite[l];
						m_pSprite_LowSel.gameObject.SetActive(false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Filter array sizes: the rarity index is the grade icon index minus one, the part index is
	/// iItemType, and the blessing index is EquipmentDivision.
	/// </summary>
	public enum SIZE{
		
		RareSize = 8,
		PartSize =5,
		BlessingSize = 2,
	};
	
	private bool[]				m_RareFilterS = new bool[(int)SIZE.RareSize];
	private bool[]				m_PartFilterS = new bool[(int)SIZE.PartSize];
	private bool[] m_BlessingFilterS = new bool[(int)SIZE.BlessingSize];
	
	protected bool m_bDragPanelScrollMode = false;
	
	protected float m_bSaveDragPanelPosY;
	protected float m_bSaveDragClipPosY;
	
	/// <summary>
	/// Zero while open; CloseUI sets it to 2 and Update counts it down, so the popup is removed on
	/// the second Update after closing. While it is above zero OnClick ignores input and CloseUI
	/// returns at once.
	/// </summary>
	protected int				m_iCloseCount		= 0;

	/// <summary>
	/// Starts the delayed close and brings the main InvenUI window back with the tab matching this
	/// popup's menu index refreshed.
	/// </summary>
	public override bool CloseUI()						// 닫기
	{
		if(m_iCloseCount > 0)
			return true;
		
		m_iCloseCount = 2;
		
		// The InvenUI list is rebuilt because items may have been sold or dismantled, then its own
		// previously selected slot is reselected and its new-item markers rechecked.
		InvenUI pInvenUI = UIManager.Instance().GetUI("InvenUI") as InvenUI;
		if(pInvenUI != null)
		{
			if(m_iMenuIndex == 0)
			{
				pInvenUI.RefreshMaterial();
				pInvenUI.SelectMaterialSlot(pInvenUI.GetSelectItemSlot());

				pInvenUI.CheckUpgradeNew();
			}
			else if(m_iMenuIndex == 1)
			{
				pInvenUI.RefreshSummon();
				pInvenUI.SelectSummonSlot(pInvenUI.GetSelectItemSlot());

				pInvenUI.CheckSummonNew();
			}
			else if(m_iMenuIndex == 2)
			{
				pInvenUI.RefreshEquip();
				pInvenUI.SelectEquipSlot(pInvenUI.GetSelectItemSlot());

				pInvenUI.CheckEquipNew();
				pInvenUI.CheckEtcNew();
				pInvenUI.CheckUpgradeNew();
			}
			else if(m_iMenuIndex == 3)
			{
				pInvenUI.RefreshItem();
				pInvenUI.SelectEtcSlot(pInvenUI.GetSelectItemSlot());
				pInvenUI.CheckEtcNew();
			}
			
			pInvenUI.SetActive(true);
		}
		
		return true;
	}
	
	/// <summary>
	/// Dispatches by object name; input is ignored while waiting for the server, while closing or
	/// while a tip is shown.
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		if(gs == null)
			return;

		// 서버 대기중
		if(m_bWaitServer)
			return;
		
		if(m_iCloseCount > 0)
			return;
		
		if(IsTip())
			return;
		
		// 닫기 버튼
		if(gs.name == "CloseButton")
		{
			CloseUI();
		}
		
		if(gs.name == "AllSellButton")
		{
			SelectAllSlot();
		}
		
		// Equipment sale picks the first matching warning: blessed, then high grade and enhanced,
		// then high grade, then enhanced, otherwise the plain confirmation.
		if(gs.name == "SellButton") 
		{
			if(m_iMenuIndex == 2)					// 장비
			{
				if(IsEquipBlessingItem()) 
				{
					UIManager.Instance().OpenPopup(OnPopupSell, null, DataManager.Instance().GetGameText("SellBlessItem"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0);
				} 
				else if(IsEquipGradeSItem() && IsEquipEnhanceItem()) 
				{
					UIManager.Instance().OpenPopup(OnPopupSell, null, DataManager.Instance().GetGameText("SellEnhanceGradeSItem"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0);
				}
				else if(IsEquipGradeSItem()) 
				{
					UIManager.Instance().OpenPopup(OnPopupSell, null, DataManager.Instance().GetGameText("SellGradeSItem"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0);
				}
				else if(IsEquipEnhanceItem()) 
				{
					UIManager.Instance().OpenPopup(OnPopupSell, null, DataManager.Instance().GetGameText("SellEnhanceItem"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0);
				}
				else
				{
					UIManager.Instance().OpenPopup(OnPopupSell, null, DataManager.Instance().GetGameText("SelectSellItem"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0);
				}
			} 
			else 
			{
				UIManager.Instance().OpenPopup(OnPopupSell, null, DataManager.Instance().GetGameText("SelectSellItem"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0);
			}
		}
		
		if(gs.name == "BreakButton") 
		{
			// Dismantling costs points, so the checked total is compared with the player's
			// GamePoint before any warning; the same warning order as selling follows.
			if(m_iSelectTotalGold > GameMoney.Instance().GamePoint)
			{
				// 재화 메시지
				UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, 2004);
			}
			else if(IsEquipBlessingItem()) 
			{
				UIManager.Instance().OpenPopup(OnPopupBreak, null, DataManager.Instance().GetGameText("BreakBlessSItem"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0);
			} 
			else if(IsEquipGradeSItem() && IsEquipEnhanceItem()) 
			{
				UIManager.Instance().OpenPopup(OnPopupBreak, null, DataManager.Instance().GetGameText("BreakEnhanceGradeSItem"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0);
			}
			else if(IsEquipGradeSItem()) 
			{
				UIManager.Instance().OpenPopup(OnPopupBreak, null, DataManager.Instance().GetGameText("BreakGradeSItem"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0);
			}
			else if(IsEquipEnhanceItem()) 
			{
				UIManager.Instance().OpenPopup(OnPopupBreak, null, DataManager.Instance().GetGameText("BreakEnhanceItem"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0);
			}
			else
			{
				UIManager.Instance().OpenPopup(OnPopupBreak, null, DataManager.Instance().GetGameText("SelectBreakItem"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0);
			}
		}
		
		int iButtonMessage = -1;
		int iItemMessage  = -1;

		// Reports which drag-panel row and column the clicked object belongs to, or -1 when it is
		// not a grid button.
		m_pDragPanel.GetButtonByGO(gs, out iItemMessage, out iButtonMessage);
		if(iButtonMessage != -1 && iItemMessage != -1)
		{
			PanelItemInfo pPanel = null;
			
			pPanel = m_pDragPanel.GetItem(iItemMessage);
			UIButton pButton = null;
			if(pPanel != null)
			{
				// Finds the button named for the reported column and requires its name to match
				// the clicked object. The flat slot is row times column count plus column: row 3,
				// column 2 with six columns gives slot 20.
				for(int i = 0; i < pPanel.pButtons.Length; i++)
				{
					switch(iButtonMessage)
					{
					case 0: 
						if(pPanel.pButtons[i].name == "ItemButton1")
						{
							pButton = pPanel.pButtons[i];
						}
						break;
					case 1: 
						if(pPanel.pButtons[i].name == "ItemButton2")
						{
							pButton = pPanel.pButtons[i];
						}
						break;
					case 2: 
						if(pPanel.pButtons[i].name == "ItemButton3")
						{
							pButton = pPanel.pButtons[i];
						}
						break;
					case 3: 
						if(pPanel.pButtons[i].name == "ItemButton4")
						{
							pButton = pPanel.pButtons[i];
						}
						break;
					case 4: 
						if(pPanel.pButtons[i].name == "ItemButton5")
						{
							pButton = pPanel.pButtons[i];
						}
						break;
					case 5: 
						if(pPanel.pButtons[i].name == "ItemButton6")
						{
							pButton = pPanel.pButtons[i];
						}
						break;
					}
				}
				
				if(pButton != null && pButton.name == gs.name)
				{
					if(m_iMenuIndex == 0)							// 소스
					{
						SelectMaterialSlot(iItemMessage * m_pDragPanel.GetCol() + iButtonMessage);
					}
					else if(m_iMenuIndex == 1)						// 소환
					{
						SelectSummonSlot(iItemMessage * m_pDragPanel.GetCol() + iButtonMessage);
					}
					else if(m_iMenuIndex == 2)						// 장비
					{
						SelectEquipSlot(iItemMessage * m_pDragPanel.GetCol() + iButtonMessage);
					}
					else if(m_iMenuIndex == 3)						// 기타
					{
						SelectEtcSlot(iItemMessage * m_pDragPanel.GetCol() + iButtonMessage);
					}
				}
			}
			
			CheckAllButtonState();
		}

		if(gs.name == "FilterButton") 
		{
			UIManager.Instance().AddUI("ItemConfigUI",OnItemConfigUI);
		}
		
		// Flips the wanted state, then toggles each slot whose checked state differs from it; only
		// the material and equipment tabs react.
		if(gs.name == "CheckButton")
		{
			m_bAllSelectState = !m_bAllSelectState;
			for(int i = 0; i < m_pDragPanel.GetNumber(); i++)
			{
				if(IsSelectSlotState(i) != m_bAllSelectState)
				{
					switch(m_iMenuIndex)
					{
					case 0:
						SelectMaterialSlot(i);
						break;
					case 2:
						SelectEquipSlot(i);
						break;
					}
				}
			}
			CheckAllButtonState();
		}
		
		// Flips the order and rebuilds the material list, then hides the detail panels.
		if(gs.name == "SortButton")
		{
			m_OrderCheckState = !m_OrderCheckState;
			RefreshMaterial(true);
			SetActive(m_pPanelEtc, false);
			SetActive(m_pPanelInfo, false);
			SetActive(m_pPanelMaterial, false);
		}
	}

	/// <summary>
	/// Passes the tab and the current filter arrays to the filter window; its settings come back
	/// through SetRareFilter, SetPartFilter and SetBlessingFilter.
	/// </summary>
	public void OnItemConfigUI(UIBase pBase, int iSel)
	{
		ItemConfigUI pItemConfigUi = pBase as ItemConfigUI;
		if(pItemConfigUi != null)
		{
			pItemConfigUi.SetOption(m_iMenuIndex);
			pItemConfigUi.SetRareFilter (m_RareFilterS);
			pItemConfigUi.SetPartFilter (m_PartFilterS);
			pItemConfigUi.SetBlessingFilter (m_BlessingFilterS);
		}
	}
	
	// 선택한 옵션 확인
	public override void OnActivate(GameObject gs)
	{
		if(gs.name == "SortLevel")
		{
			m_iSortType = 0;
			RefreshEquip(true);
			m_iSelectSlot = GetFindSlot(m_iSelectID);
			// m_bFirst is passed as bCheck, so only the first activation toggles a check; later
			// activations just reshow the item.
			SelectEquipSlot(m_iSelectSlot, m_bFirst);
		}
		else if(gs.name == "SortPart")
		{
			m_iSortType = 1;
			RefreshEquip(true);
			m_iSelectSlot = GetFindSlot(m_iSelectID);
			SelectEquipSlot(m_iSelectSlot, m_bFirst);
		}
		else if(gs.name == "SortGrade")
		{
			// Grade sorting applies to materials only in sell mode outside the equipment tab;
			// otherwise the equipment list is sorted.
			if(m_bSellMode)
			{
				if(m_iMenuIndex == 2)
				{
					m_iSortType = 2;
					RefreshEquip(true);
					m_iSelectSlot = GetFindSlot(m_iSelectID);
					SelectEquipSlot(m_iSelectSlot, m_bFirst);
				}
				else
				{
					m_iSortType = 2;
					RefreshMaterial(true);
					m_iSelectSlot = GetFindSlot(m_iSelectID);
					SelectMaterialSlot(m_iSelectSlot, m_bFirst);
				}
			}
			else
			{
				m_iSortType = 2;
				RefreshEquip(true);
				m_iSelectSlot = GetFindSlot(m_iSelectID);
				SelectEquipSlot(m_iSelectSlot, m_bFirst);
			}
		}
		else if(gs.name == "SorQuantity")
		{
			m_iSortType = 3;
			RefreshMaterial(true);
			m_iSelectSlot = GetFindSlot(m_iSelectID);
			SelectMaterialSlot(m_iSelectSlot, m_bFirst);
		}
		
		m_bFirst = false;

		base.OnActivate(gs);
	}

	/// <summary>
	/// Cleared after the first OnActivate so later sort changes do not toggle checks.
	/// </summary>
	protected bool	m_bFirst		= true;

	/// <summary>
	/// Runs the delayed removal started by CloseUI: on reaching zero it removes this UI, clears
	/// piece textures, unloads unused assets and returns false. Otherwise it updates the drag panel
	/// and the order sprites.
	/// </summary>
	public override bool Update()
	{
		if(m_iCloseCount > 0)
		{
			m_iCloseCount--;
			
			if(m_iCloseCount == 0)
			{
				UIManager.Instance().RemoveUI("InvenPopupUI");
				UIManager.Instance().ClearPieceTexture();
				Resources.UnloadUnusedAssets();
				return false;
			}
		}

		m_pDragPanel.Update(this);
		if(m_OrderCheckState) 
		{
			m_pSprite_HighSel.gameObject.SetActive(false);
			m_pSprite_LowSel.gameObject.SetActive(true);
		} 
		else 
		{
			m_pSprite_HighSel.gameObject.SetActive(true);
			m_pSprite_LowSel.gameObject.SetActive(false);
		}
		
		return true;
	}
	
	/// <summary>
	/// Destroys the created skill-text labels before unloading unused assets and releasing the base
	/// UI.
	/// </summary>
	public override void Release()
	{
		if(m_plstLabelExpand0 != null && m_plstLabelExpand0.Count > 0)
		{
			for(int i = 0; i < m_plstLabelExpand0.Count; ++i)
			{
				Destroy(m_plstLabelExpand0[i].gameObject);
				m_plstLabelExpand0[i] = null;
			}
			m_plstLabelExpand0.Clear();
		}
		Resources.UnloadUnusedAssets();
		base.Release();
	}
	
	#region Filter
	/// <summary>
	/// Copies the first RareSize entries, so the source array needs at least that many elements;
	/// the next RefreshMaterial or RefreshEquip applies the change.
	/// </summary>
	public void SetRareFilter(bool[] Rares)
	{
		for (int i = 0; i < (int)SIZE.RareSize; i++) 
		{
			m_RareFilterS [i] = Rares [i];
		}
	}

	/// <summary>
	/// Copies PartSize entries, indexed by item type.
	/// </summary>
	public void SetPartFilter(bool[] parts)
	{
		for (int i = 0; i < (int)SIZE.PartSize; i++) 
		{
			m_PartFilterS [i] = parts [i];
		}
	}
	/// <summary>
	/// Copies BlessingSize entries, indexed by EquipmentDivision.
	/// </summary>
	public void SetBlessingFilter(bool[] parts)
	{
		for (int i = 0; i < (int)SIZE.BlessingSize; i++) 
		{
			m_BlessingFilterS [i] = parts [i];
		}
	}
	#endregion
	#region Sort
	/// <summary>
	/// Re-sorts the current tab while keeping the checks: the IDs are copied first because
	/// SelectXSlot(-1) empties the list, then each ID's new slot is selected again, which re-checks
	/// it and re-adds its price.
	/// </summary>
	public void Sort()
	{
		
		List<int> iIds = new List<int>();
		iIds.AddRange(m_iSelectIDList);
		switch(m_iMenuIndex)
		{
		case 0:
		{
			RefreshMaterial(true);
			SelectMaterialSlot(-1);

			for(int i = 0; i < iIds.Count; i++)
			{
				for(int j = 0; j < m_pInfoMaterialList.Count; j++)
				{
					if(iIds[i] == m_pInfoMaterialList[j].m_TID) 
					{
						SelectMaterialSlot(j);
						break;
					}
				}
			}
			
		}
			break;
		
		case 2:
		{
			RefreshEquip(true);
			SelectEquipSlot(-1);

			for(int i = 0; i < iIds.Count; i++)
			{
				for(int j = 0; j < m_pInfoEquipList.Count; j++)
				{
					if(iIds[i] == m_pInfoEquipList[j].m_UID) 
					{
						SelectEquipSlot(j);
						break;
					}
				}
			}
		}
			break;
		}
		
		SetActive(m_pPanelEtc, false);
		SetActive(m_pPanelInfo, false);
		SetActive(m_pPanelMaterial, false);

		CheckAllButtonState();
	}
	#endregion
	/// <summary>
	/// Linear scan comparing each checked ID with the slot's TID (materials) or UID (equipment);
	/// other tabs always report false.
	/// </summary>
	public bool IsSelectSlotState(int Slot)
	{
		for(int i = 0; i < m_iSelectIDList.Count; i++)
		{
			switch(m_iMenuIndex)
			{
			case 0:
			{
				if(m_iSelectIDList[i] == m_pInfoMaterialList[Slot].m_TID) 
				{
					return true;
				}
				break;
			}
			case 2:
			{
				if(m_iSelectIDList[i] == m_pInfoEquipList[Slot].m_UID) 
				{
					return true;
				}
				break;
			}
			}
		}
		return false;
	}
	
	protected bool m_bAllSelectState = false;
	/// <summary>
	/// Sets the check-all button label and the select-count text. All-selected means every listed
	/// item is checked or the 50 cap is reached. An empty list first matches 0 == 0, but the
	/// zero-count branch turns it back to false and disables the break button.
	/// </summary>
	private void CheckAllButtonState()
	{
		m_bAllSelectState = false;
		switch(m_iMenuIndex)
		{
		case 0:							//소스
		{
			if(m_iSelectIDList.Count == m_pInfoMaterialList.Count)
				m_bAllSelectState = true;
		}
			break;
		
		case 2:							//장비
		{
			if(m_iSelectIDList.Count == m_pInfoEquipList.Count)
				m_bAllSelectState = true;
		}
			break;
		}
		
		if(m_iSelectIDList.Count == 50)
		{
			m_bAllSelectState = true;
		}
		else if(m_iSelectIDList.Count == 0)
		{
			m_bAllSelectState = false;
			SetEnabled(m_pButtonBreak, false);
		}
		
		if(m_bAllSelectState)
		{
			m_pLabelCheckButton.text = DataManager.Instance().GetGameText("Inven_Uncheck");
		}
		else
		{
			m_pLabelCheckButton.text = DataManager.Instance().GetGameText("Inven_CheckAll");
		}	
		if(m_pLabelSelectCount != null){
			m_pLabelSelectCount.text = m_iSelectIndexList.Count.ToString()+ "/50" ;
		}		
	}	
}
