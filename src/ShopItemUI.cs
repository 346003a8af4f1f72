/*
 * Shows a shop item's detail popup: icon, name, description, owned count, price and currency icon,
 * plus one of three description panels chosen by item group. Create must run first, finding the
 * panels, the hero slot template and the labels by child name. SetShopItemInfo then fills them
 * from a DB_SHOP_ITEM_DATA and the owning ShopUI. It also sorts that shop's unit list and scans it
 * for heroes that need an upgrade item. The Buy button checks the gem or gold balance and, if it
 * is enough, asks the stored ShopUI to buy the stored shop index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopItemUI : UIBase
{
	/// <summary>
	/// Indexes m_pPanel. E_PanelMaxCnt is the count of panels, 3, and sizes the array rather than
	/// naming a panel.
	/// </summary>
	public enum E_DESCRIP_PANEL
	{
		E_SourcePanel = 0,
		E_SummonPanel,
		E_EquipPanel,
		E_PanelMaxCnt
    }

	/// <summary>
	/// Index handed back to ShopUI.SendBuy; it is taken from SetShopItemInfo's iCount argument.
	/// </summary>
	private int m_iShopIndex;
	private int m_iPaymentType;					//결제 타입
	private int m_iPayment;							//결제 금액
	/// <summary>
	/// ID of the displayed item; Cancel opens it as character info when the summon panel is shown.
	/// </summary>
	private int m_iItemTID;
	private ShopUI m_pTargetShop = null;
	private GameObject[] m_pPanel = new GameObject[(int)E_DESCRIP_PANEL.E_PanelMaxCnt];
	private GameObject m_pHeroSlotPanel = null;
	/// <summary>
	/// Template hero slot. The first matching hero reuses it, and later heroes get copies under the
	/// same parent.
	/// </summary>
	private GameObject m_pHeroSlot = null;
	/// <summary>
	/// The Label found under CancelButton; it is set to the HeroInfo text when the summon panel is
	/// shown.
	/// </summary>
	private UILabel m_pLabelHeroInfo = null;
	private UILabel m_pLabelHeroCount = null;
	private E_DESCRIP_PANEL m_ePanel = E_DESCRIP_PANEL.E_SourcePanel;


	public override void Create()
	{
		base.Create();
		
		if (m_pParent == null)
		{
			return;
		}

		// Walks every child, inactive ones included. If names repeat, the last match overwrites
		// earlier ones. A plain "Label" is kept only when its parent is CancelButton.
		Transform[] cs = m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < cs.Length; ++i)
		{
			switch (cs[i].name)
			{
			case "SourcePanel":		m_pPanel[(int)E_DESCRIP_PANEL.E_SourcePanel] = cs[i].gameObject;	break;
			case "SummonPanel":		
				{
					m_pPanel[(int)E_DESCRIP_PANEL.E_SummonPanel] = cs[i].gameObject;
					break;
				}
			case "EquipPanel":		m_pPanel[(int)E_DESCRIP_PANEL.E_EquipPanel] = cs[i].gameObject;	break;
			case "HeroItemPanel":	
				{
					m_pHeroSlotPanel = cs[i].gameObject; 
					// The hero slot panel starts hidden, and SetShopItemInfo switches it on only
					// once a matching hero is found.
					m_pHeroSlotPanel.SetActive(false);
					break;
				}
			case "Item1":			m_pHeroSlot = cs[i].gameObject; break;
			case "HeroCountLabel":
				{
					m_pLabelHeroCount = cs[i].GetComponent<UILabel>();
					break;
				}

			case "Label":
				{
					if (cs[i].transform.parent.name == "CancelButton")
						m_pLabelHeroInfo = cs[i].GetComponent<UILabel>();
					break;
				}
			};
		}
	}

	public override bool Update()
	{
		return base.Update();
	}
	
	public override void Release()
	{
		base.Release();
	}
	
	public override bool CloseUI()
	{
        UIManager.Instance().RemoveUI("ShopItemUI");
		return base.CloseUI();
	}
	
	public override void OnClick(GameObject gs)
	{
		if (gs == null)
		{
			return;
		}
	
		if (gs.name == "CloseButton")
		{
			UIManager.Instance().RemoveUI("ShopItemUI");
		}
		else if (gs.name == "CancelButton")
		{
			// On the summon panel, Cancel doubles as a hero-info button; on any other panel it
			// closes the popup.
			if (m_ePanel == E_DESCRIP_PANEL.E_SummonPanel)
			{
				UIManager.Instance().OpenCharInfo(m_iItemTID);
			}
			else
			{
				UIManager.Instance().RemoveUI("ShopItemUI");
			}
		}
		else if (gs.name == "BuyButton")
		{
			// Only gem (PAY_AZPOINT) and gold payments are checked against the balance here; every
			// other payment type goes straight to SendBuy.
			if (m_iPaymentType == (int)JcTableManager.E_ExcelShowType.PAY_AZPOINT)
			{ 
				if (GameMoney.Instance().CashPoint < m_iPayment)
				{
					// On a shortfall, opens a not-enough-money popup tagged with the payment type
					// and returns without buying.
					UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, (int)JcTableManager.E_ExcelShowType.PAY_AZPOINT);
					return;
				}
			}
			else if (m_iPaymentType == (int)JcTableManager.E_ExcelShowType.PAY_GOLD)
			{ 
				if (GameMoney.Instance().GamePoint < m_iPayment)
				{
					UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, (int)JcTableManager.E_ExcelShowType.PAY_GOLD);
					return;
				}
			}

			// Nothing is bought until SetShopItemInfo has stored the target shop.
			if (m_pTargetShop != null)
			{
				m_pTargetShop.SendBuy(m_iShopIndex);
			}
		}
	}
					
	/// <summary>
	/// Comparison for List.Sort that orders units by level, then grade, then rarity, all
	/// descending, because it compares source against dest. Example: levels 30 and 25 put the
	/// level-30 unit first, and equal levels fall through to grade. A unit with no character item
	/// data compares equal to anything.
	/// </summary>
	private int SortCharItem(UnitSortInfo pDest, UnitSortInfo pSrc)
	{
		JCItemCharacter charItemDest = JCNetworkManager.Instance.GetCharacterItemTID(pDest.iTID);
		JCItemCharacter charItemSrc = JCNetworkManager.Instance.GetCharacterItemTID(pSrc.iTID);

		if (charItemDest == null || charItemSrc == null)
		{
			return 0;
		}
		
		int iRes = charItemSrc.m_Level.CompareTo(charItemDest.m_Level);
		if (iRes == 0)
		{
			iRes = charItemSrc.m_Grade.CompareTo(charItemDest.m_Grade);
		}
		if (iRes == 0)
		{
			iRes = charItemSrc.m_Rare.CompareTo(charItemDest.m_Rare);
		}

		return iRes; 
	}

	/// <summary>
	/// Fills the popup for one shop entry; iCount is the entry's index in the shop and is what Buy
	/// later sends back. It needs Create to have found all three panels, the hero slot objects and
	/// the labels. It sorts pUI.m_pListUnitInfo in place, so the shop's own list order changes as
	/// well.
	/// </summary>
	public void SetShopItemInfo(int iCount, DB_SHOP_ITEM_DATA shopItem, ShopUI pUI)
	{
		pUI.m_pListUnitInfo.Sort(SortCharItem);


		m_pTargetShop = pUI;

		m_iShopIndex = iCount;
		m_iPaymentType = shopItem.m_PaymentTID;		
		m_iPayment = shopItem.m_PaymentAmount;		

		UITextureInfo pTexInfo = null;
		// An unknown item ID leaves pBase null. Then m_iItemTID keeps its previous value, the
		// source panel is shown, and the title and description labels are left as they were.
		ItemBase pBase = DataManager.Instance().GetItemData(shopItem.m_ItemTID);
		if (pBase != null)
		{
			pTexInfo = UIManager.Instance().GetUITex(pBase.GetIconFileName());
			m_iItemTID = pBase.iID;
		}
		
		ItemEquipData pEquipData = null;
		ItemUpgradeRequirementData pUpgradeItem = null;

		m_ePanel = E_DESCRIP_PANEL.E_SourcePanel;
		// All panels are hidden first and then exactly one is shown: the summon group gets
		// SummonPanel, equipment gets EquipPanel, and everything else, grade-requirement items
		// included, gets SourcePanel.
		for (int i = 0; i < (int)E_DESCRIP_PANEL.E_PanelMaxCnt; ++i)
		{
			m_pPanel[i].gameObject.SetActive(false);
		}
		if (pBase != null)
		{
			if (pBase.iItemGroup == (int)JcTableManager.E_ItemGroupType.ITEM_SUMMONCHARACTER)
			{
				m_ePanel = E_DESCRIP_PANEL.E_SummonPanel;
				m_pLabelHeroInfo.text = DataManager.Instance().GetGameText("HeroInfo");
			}
			else if (pBase.iItemGroup == (int)JcTableManager.E_ItemGroupType.ITEM_CHARGRADEREQ)
			{
				pUpgradeItem = pBase as ItemUpgradeRequirementData;
			}
			else if (pBase.iItemGroup == (int)JcTableManager.E_ItemGroupType.ITEM_EQUIP)
			{		
				pEquipData = pBase as ItemEquipData;
				m_ePanel = E_DESCRIP_PANEL.E_EquipPanel;
			}	
		}
		m_pPanel[(int)m_ePanel].gameObject.SetActive(true);

		SetIconUI(pBase, m_pParent, 0, 0, 0, shopItem.m_ItemCount, 1);

		if (pUI != null)
		{
			int iSlotCnt = 0;
			// Lists heroes that need this item. For each unit with server data, it checks the six
			// requirement items for the unit's current grade (row m_Grade - 1). A slot is added
			// when one of them is the shown item or lists it among its four sub-requirements.
			// Matches can only occur for grade-requirement items, since pUpgradeItem is null
			// otherwise.
			for (int i = 0; i < pUI.m_pListUnitInfo.Count; ++i)
			{
				if (pUI.m_pListUnitInfo[i].pServerData == null)
					continue;
					
				UpgradeCharacterRequirement data = DataManager.Instance().GetCharacterGradeRequirement(pUI.m_pListUnitInfo[i].pClientData.iSubJobType);
				for (int j = 0; j < 6; ++j)
				{
					ItemUpgradeRequirementData item = null; 
					item = DataManager.Instance().GetItemUpgradeRequirementData(data.m_iItems[pUI.m_pListUnitInfo[i].pServerData.m_Grade-1, j]);
					
					if(item != null && pUpgradeItem != null)
					{
						if (pUpgradeItem.iID == item.iID)
						{
							if(!m_pHeroSlotPanel.activeSelf)
								m_pHeroSlotPanel.SetActive(true);
							
							GameObject slotObj =null;
							if (iSlotCnt == 0)
							{
								slotObj = m_pHeroSlot;
							}
							else
							{
								slotObj = CopyObject(m_pHeroSlot, m_pHeroSlot.transform.parent.gameObject);
							}
							// Slots stack downward 112 units apart: slot 0 sits at y 0 and slot 2
							// at y -224.
							SetXY(slotObj, 0, (-112 * iSlotCnt));
							SetIconUI(pUI.m_pListUnitInfo[i].pClientData, slotObj, pUI.m_pListUnitInfo[i].pServerData.m_Level,
							          pUI.m_pListUnitInfo[i].pServerData.m_Grade, pUI.m_pListUnitInfo[i].pServerData.m_Rare, 999, 1);
							
							++iSlotCnt;
						}
						else
						{
							for (int iterCnt=0; iterCnt<4; ++iterCnt)
							{
								if (item.iReqItemID[iterCnt] != 0 && pUpgradeItem.iID == item.iReqItemID[iterCnt])
								{
									if(!m_pHeroSlotPanel.activeSelf)
									{
										m_pHeroSlotPanel.SetActive(true);
									}
										
									GameObject slotObj =null;
									if (iSlotCnt == 0)
									{
										slotObj = m_pHeroSlot;
									}
									else
									{
										slotObj = CopyObject(m_pHeroSlot, m_pHeroSlot.transform.parent.gameObject); 
									}
									SetXY(slotObj, 0, (-112 * iSlotCnt));
									SetIconUI(pUI.m_pListUnitInfo[i].pClientData, slotObj, pUI.m_pListUnitInfo[i].pServerData.m_Level,
									          pUI.m_pListUnitInfo[i].pServerData.m_Grade, pUI.m_pListUnitInfo[i].pServerData.m_Rare, 999, 1);
									
									++iSlotCnt;
								}
							}
						}
					}
				}
			}
			// The need-hero text is formatted with the number of slots added; if the text is
			// missing, the label is left unchanged.
			string pLabel = DataManager.Instance().GetGameText("ShopItem_NeedHeroText");
			if (!string.IsNullOrEmpty(pLabel))
			{
				m_pLabelHeroCount.text = string.Format(pLabel, iSlotCnt);
				m_pLabelHeroCount.gameObject.SetActive(true);
			}
		}

		// Called without the include-inactive flag, so only labels that are currently active are
		// filled.
		UILabel[] labels = m_pParent.GetComponentsInChildren<UILabel>();
		for (int i = 0; i < labels.Length; ++i)
		{
			if (labels[i].name == "SlotTitleLabel")
			{
				if (pBase != null)
				{
					labels[i].text = pBase.GetItemColorName();
				}
			}
			else if (labels[i].name == "SlotDescriptionLabel")
			{
				if (pBase != null)
				{
					labels[i].text = pBase.pItemDescription;
				}
			}
			else if (labels[i].name == "ItemCountLabel")
			{
				string pTemp = DataManager.Instance().GetGameText("OwnItem");
				// Material, grade-requirement and summon items count from the material inventory,
				// showing 0 when none is held. Equipment counts each owned piece with the same ID,
				// so two copies show 2. Other groups get a blank label.
				if (pBase != null && (pBase.iItemGroup == (int)JcTableManager.E_ItemGroupType.ITEM_MATERIAL ||
					pBase.iItemGroup == (int)JcTableManager.E_ItemGroupType.ITEM_CHARGRADEREQ ||
				    pBase.iItemGroup == (int)JcTableManager.E_ItemGroupType.ITEM_SUMMONCHARACTER))
				{
					JCItemMaterial pItem = JCNetworkManager.Instance.GetItemMaterialInfo(shopItem.m_ItemTID);
					if (pItem == null)
					{
						if (pTemp != null)
						{
							labels[i].text = string.Format(pTemp, 0);
						}
						else
						{
							labels[i].text = "0";
						}
					}
					else
					{
						if (pTemp != null)
						{
							labels[i].text = string.Format(pTemp, pItem.m_Count);
						}
						else
						{
							labels[i].text = pItem.m_Count.ToString();
						}
					}
				}
				else if (pBase != null && pBase.iItemGroup == (int)JcTableManager.E_ItemGroupType.ITEM_EQUIP)
				{
					Dictionary<int, JCItemEquip> dic = JCNetworkManager.Instance.GetEquipItemMaterialDic();
					int iEquipCount = 0;
					foreach (JCItemEquip eq in dic.Values)
					{
						if (eq.m_TID == shopItem.m_ItemTID)
						{
							++iEquipCount;
						}
					}

					if (pTemp != null)
					{
						labels[i].text = string.Format(pTemp, iEquipCount);
					}
					else
					{
						labels[i].text = "0";
					}
				}
				else
				{
					labels[i].text = string.Empty;
				}
			}
			else if (labels[i].name == "PriceLabel")
			{
				labels[i].text = m_iPayment.ToString();
			}
		}
		
		// Reads only the labels of the panel chosen above, inactive ones included.
		UILabel[] lbs = m_pPanel[(int)m_ePanel].GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < lbs.Length; ++i)
		{
			if (lbs[i].name == "EquipPartsLabel")
			{
				if (pEquipData != null)
				{	
					if (pEquipData.iItemType == (int)JcTableManager.E_EquipType.EQUIP_MAIN_WEAPON)
					{
						lbs[i].text = DataManager.Instance().GetGameText("Weapon");
					}
					else if (pEquipData.iItemType == (int)JcTableManager.E_EquipType.EQUIP_MAINARMOR)
					{
						lbs[i].text = DataManager.Instance().GetGameText("Armor");
					}
					else if (pEquipData.iItemType == (int)JcTableManager.E_EquipType.EQUIP_SUB)
					{
						lbs[i].text = DataManager.Instance().GetGameText("SubWeapon");
					}
					else if (pEquipData.iItemType == (int)JcTableManager.E_EquipType.EQUIP_ACCESSORY)
					{
						lbs[i].text = DataManager.Instance().GetGameText("Accessory");
					}
				}
			}
			else if (lbs[i].name == "RequiredLevelLabel")
			{
				if (pEquipData != null)
				{	
					if (pEquipData.iReqLevel > 0)
					{
						lbs[i].text = DataManager.Instance().GetGameText("EquipLevel") + " : " + pEquipData.iReqLevel;
					}
					else
					{
						lbs[i].text = string.Empty;
					}
				}
			}
			else if (lbs[i].name == "RequiredClassLabel")
			{
				if (pEquipData != null)
				{					
					lbs[i].text = DataManager.Instance().GetEquipSubJobString(pEquipData.iReqSubJob);
				}
			}
			else
			{
				// Every StatLabel1 to StatLabel5 is hidden first, so only slots filled below are
				// shown again. Equipment uses the entry's first three default options and upgrade
				// items use up to five stat bonuses; a type of 0 leaves the slot hidden.
				for (int j = 0; j < 5; ++j)
				{
					if(lbs[i].name == "StatLabel"+(j+1))
						lbs[i].gameObject.SetActive(false);
				}
				
				for (int j = 0; j < 3; ++j)
				{
					if(lbs[i].name == "StatLabel"+(j+1) && pEquipData != null && shopItem.m_DefaultOption[j].m_Type > 0)
					{
						// [FFFFFF] and [ffbd29] are NGUI color tags that set the text color inside
						// the label.
						lbs[i].text = "[FFFFFF]" + DataManager.Instance().GetStatString(shopItem.m_DefaultOption[j].m_Type) + " : " + shopItem.m_DefaultOption[j].m_Base;
						lbs[i].gameObject.SetActive(true);
					}
				}
				if (pUpgradeItem != null)
				{
					for (int j = 0; j < 5; ++j)
					{
						if(lbs[i].name == "StatLabel"+(j+1) && pUpgradeItem !=null && pUpgradeItem.iStatType[j] > 0)
						{
							lbs[i].text = "[FFFFFF]" + DataManager.Instance().GetStatString(pUpgradeItem.iStatType[j]) + " [ffbd29]+"+pUpgradeItem.iStatBaseValue[j];
							lbs[i].gameObject.SetActive(true);
						}
					}
				}
			}
		}
		

		UISprite[] sps = m_pParent.GetComponentsInChildren<UISprite>(true);
		for (int i = 0; i < sps.Length; ++i)
		{
			// Each known payment type maps to a currency sprite; an unlisted type keeps the
			// sprite's current name. The sprite is then resized to pixel-perfect.
			if (sps[i].name == "PaymentImg")
			{
				if (shopItem.m_PaymentTID == (int)JcTableManager.E_ExcelShowType.PAY_GOLD)
				{
					sps[i].spriteName = "GoldIcon";
				}
				else if (shopItem.m_PaymentTID == (int)JcTableManager.E_ExcelShowType.PAY_AZPOINT)
				{
					sps[i].spriteName = "GemIcon";
				}
				else if (shopItem.m_PaymentTID == (int)JcTableManager.E_ExcelShowType.PAY_CONQUESTPOINT)
				{
					sps[i].spriteName = "ConquestIcon";
				}
				else if (shopItem.m_PaymentTID == (int)JcTableManager.E_ExcelShowType.PAY_ARENAPOINT)
				{
					sps[i].spriteName = "ArenaIcon";
				}
				else if (shopItem.m_PaymentTID == (int)JcTableManager.E_ExcelShowType.PAY_RAIDPOINT)
				{
					sps[i].spriteName = "RaidIcon";
				}
				else if (shopItem.m_PaymentTID == (int)JcTableManager.E_ExcelShowType.PAY_GUILDPOINT)
				{
					sps[i].spriteName = "GuildPointIcon";
				}
				sps[i].bMakePixelPerfect = true;
				sps[i].MakePixelPerfect();
			}
		}
	}
}
