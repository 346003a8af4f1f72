/*
 * Drives a popup that sells a chosen number of one inventory entry and shows the running total.
 * SetData fills the popup and creates the two PressUpdate helpers, so it has to run before OnPress
 * or Update use them. Create caches the quantity and price labels that UpdateData rewrites. Plus,
 * minus and max keep m_iCount within 1..m_iNumber. m_bSendServer blocks input from the sell
 * request until OnSell handles the reply and refreshes whichever window is open.
 */
using System;
using UnityEngine;

public class InvenSellUI : UIBase
{
	int m_iMenuIndex;
	int m_iID;
	int m_iRare;
	int m_iCount;
	int m_iNumber;
	int m_iSellPrice;

	string m_sName;
	UITexture m_pTexture;
	bool m_bSendServer = false;
	bool m_bPress = false;
	float m_fPushLastTime = 0;

	UILabel pSellQuantityLabel;
	UILabel pPriceLabel;

	PressUpdate pPressPlus;
	PressUpdate pPressMinus;

	public InvenSellUI()
	{
	}

	/// <summary>
	/// Menu index 2 shows the Equip panel and gets its icon from the equipment record for this ID.
	/// Any other index shows the Source panel with the name, the owned quantity and a count of 1.
	/// </summary>
	public void SetData(int iMenuIndex, int iID, string sName, int iRare, int iNumber, int iSellPrice, UITexture pTexture)
	{
		pPressPlus = new PressUpdate(PlusInput, null);
		pPressMinus = new PressUpdate(MinusInput, null);

		m_iMenuIndex = iMenuIndex;
		m_iID = iID;
		m_sName = sName;
		m_iRare = iRare;
		m_iCount = 1;
		m_iNumber = iNumber;
		m_iSellPrice = iSellPrice;
		m_pTexture = pTexture;

		GameObject obj_Source = null;
		GameObject obj_Equip = null;
		GameObject pItemObj = null;
		Transform[] allChildren = null;
		UILabel[] pLabel = null;

		// Inactive children are included. The loop stops once both panels are found, and a missing
		// panel stays null, which the later null checks skip.
		allChildren = m_pParent.GetComponentsInChildren<Transform>(true);
		for( int i = 0; i < allChildren.Length; ++i )
		{
			if( obj_Source != null && obj_Equip != null )
				break;

			if( allChildren[i].name == "Source" )
				obj_Source = allChildren[i].gameObject;
			else if( allChildren[i].name == "Equip" )
				obj_Equip = allChildren[i].gameObject;
		}

		if(iMenuIndex == 2)
		{
			// Equip
			SetActive(obj_Source, false);
			SetActive(obj_Equip, true);

			if(obj_Equip != null)
			{
				// item
				UIButton[] button = obj_Equip.GetComponentsInChildren<UIButton>(true);
				for(int i = 0; i < button.Length; ++i)
				{
					if(button[i].name == "Item")
					{
						pItemObj = button[i].gameObject;
						SetActive(pItemObj, true);
						break;
					}
				}

				// label
				pLabel = obj_Equip.GetComponentsInChildren<UILabel>(true);
				for(int i = 0; i < pLabel.Length; ++i)
				{
					if(pLabel[i].name == "ItemNameLabel")
					{
						pLabel[i].text = sName;
						break;
					}
				}

				JCItemEquip item = JCNetworkManager.Instance.GetEquipItemInfo(iID);
				if(item != null)
				{
					// texture
					SetIconUI(item.m_TID, pItemObj, (int)item.m_Level, (int)item.m_Grade, (int)item.m_Rare, 0, 1);
					SetIconTip(item.m_TID, pItemObj, 0, 0.5f);
				}
			}
		}
		else
		{
			// Material
			SetActive(obj_Source, true);
			SetActive(obj_Equip, false);

			if(obj_Source != null)
			{
				// item
				UIButton[] button = obj_Source.GetComponentsInChildren<UIButton>(true);
				for(int i = 0; i < button.Length; ++i)
				{
					if(button[i].name == "Item")
					{
						pItemObj = button[i].gameObject;
						SetActive(pItemObj, true);

						break;
					}
				}

				// label
				pLabel = obj_Source.GetComponentsInChildren<UILabel>(true);
				for(int i = 0; i < pLabel.Length; ++i)
				{
					if(pLabel[i].name == "ItemNameLabel")
					{
						pLabel[i].text = "" + m_sName;
					}
					else if(pLabel[i].name == "ItemQuantityLabel")
					{
						string sGameText = DataManager.Instance().GetGameText("Piece");
						if(sGameText != null)
						{
							// The "Piece" text is used as a format string with the owned quantity
							// as its only argument. If that text is missing, the label is left
							// unchanged.
							pLabel[i].text = string.Format(sGameText, m_iNumber);
						}
					}
					else if(pLabel[i].name == "SellQuantityLabel")
					{
						pLabel[i].text = "" + m_iCount;
					}
				}

				// texture
				SetIconUI(iID, obj_Source, 0, 0, iRare, 0, 1);
				SetIconTip(iID, obj_Source, 0, 0.5f);
			}
		}


		
		// pPriceLabel is set only by Create, so the unit price appears here only after Create has
		// run.
		if(pPriceLabel != null)
		{
			pPriceLabel.text = "" + m_iSellPrice;
		}
	}

	public void SettingItem()
	{
	}

	// 생성될 때 초기화를 한다.
	public override void Create()
	{
		base.Create();

		if(m_pParent == null)
		{
			return;
		}

		UILabel[] pLabelList = m_pParent.GetComponentsInChildren<UILabel>(true);
		if( pLabelList != null )
		{
			for( int i = 0; i < pLabelList.Length; ++i )
			{
				if(pLabelList[i].name == "SellQuantityLabel")
				{
					pSellQuantityLabel = pLabelList[i];
				}
				else if(pLabelList[i].name == "PriceLabel")
				{
					pPriceLabel = pLabelList[i];
				}
			}
		}

		// Max
		UIButton[] pButtonList = m_pParent.GetComponentsInChildren<UIButton>(true);
		if(pButtonList != null)
		{
			for(int i = 0; i < pButtonList.Length; ++i)
			{
				if(pButtonList[i].name == "MaxButton")
				{
					UISprite[] pAllSprite = pButtonList[i].GetComponentsInChildren<UISprite>(true);
					for(int j = 0; j < pAllSprite.Length; ++j)
					{
						if(pAllSprite[j].name == "Background")
						{
							// Only Thai swaps the Max button background sprite.
							if(DataManager.Instance().m_eLanguageType == ELanguageType.ELanguageType_Thailand)
							{
								pAllSprite[j].spriteName = "Max_tha";
							}
							break;
						}
					}
				}
			}
		}
	}

	// 삭제될 때 사용하던 데이터들을 삭제해준다.
	public override void Release()
	{
		base.Release();
	}

	// UI창을 닫는다.
	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("InvenSellUI");
		return true;
	}

	// UI가 눌러졌을 때 처리를 해준다.
	public override void OnPress(GameObject gs)
	{
		base.OnPress(gs);

		// While a sale is pending, presses are ignored. Releases still pass through, so a running
		// hold can stop.
		if(m_bSendServer == true)
		{
			// 인벤토리 데이터 갱신 중
			return;
		}

		// touch
		if(gs.name == "PlusButton")
		{
			pPressPlus.OnPress();
		}
		else if(gs.name == "MinusButton")
		{
			pPressMinus.OnPress();
		}
	}

	// UI가 손에서 떼어졌을 때 처리를 해준다.
	public override void OnRelease(GameObject gs)
	{
		base.OnRelease(gs);

		// touch
		if(gs.name == "PlusButton")
		{
			pPressPlus.OnRelease();
		}
		else if(gs.name == "MinusButton")
		{
			pPressMinus.OnRelease();
		}
	}

	// UI가 선택되었을 때 처리를 해준다.
	public override void OnClick( GameObject gs )
	{
		if(m_bSendServer == true)
		{
			// 인벤토리 데이터 갱신 중
			return;
		}

		UILabel[] pLabel = m_pParent.GetComponentsInChildren<UILabel>(true);

		switch(gs.name)
		{
		case "MinusButton":
			{
				// If holding the button already fired repeats, PressUpdate has set bUpdate. The
				// click that follows the release is then swallowed once instead of adding another
				// step.
				if(pPressMinus.bUpdate == true)
				{
					pPressMinus.bUpdate = false;
					return;
				}

				MinusInput();
			}
			break;

		case "PlusButton":
			{
				if(pPressPlus.bUpdate == true)
				{
					pPressPlus.bUpdate = false;
					return;
				}

				PlusInput();
			}
			break;

		case "MaxButton":
			{
				// With 7 owned, Max sets the count to 7 and the price to 7 times the unit price.
				m_iCount = m_iNumber;
				UpdateData();
			}
			break;
			
		case "SellButton":
			{
				if(m_iMenuIndex == 0)
				{
					// Only slot 0 of the 50-entry arrays is filled, so one ID is sold with the
					// chosen count. Indices 0, 1 and any index other than 2 all use the material
					// request.
					int[] iMataterialID = new int[50];
					int[] iMataterialCount = new int[50];
					
					iMataterialID[0] = m_iID;
					iMataterialCount[0] = m_iCount;
					
					JCNetworkManager.Instance.SendMaterialSellReq(OnSell, iMataterialID, iMataterialCount);
				}
				else if(m_iMenuIndex == 1)
				{
					int[] iMataterialID = new int[50];
					int[] iMataterialCount = new int[50];
					
					iMataterialID[0] = m_iID;
					iMataterialCount[0] = m_iCount;
					
					JCNetworkManager.Instance.SendMaterialSellReq(OnSell, iMataterialID, iMataterialCount);
				}
				else if(m_iMenuIndex == 2)
				{
					int[] iEquipID = new int[50];
					iEquipID[0] = m_iID;
					
					JCNetworkManager.Instance.SendEquipmentSellReq(OnSell, iEquipID);
				}
				else
				{
					int[] iMataterialID = new int[50];
					int[] iMataterialCount = new int[50];
					
					iMataterialID[0] = m_iID;
					iMataterialCount[0] = m_iCount;
					
					JCNetworkManager.Instance.SendMaterialSellReq(OnSell, iMataterialID, iMataterialCount);
				}

				// This stays true until OnSell clears it, which blocks clicks and presses
				// meanwhile.
				m_bSendServer = true;
			}
			break;

		case "CancelButton":
		case "CloseButton":
			{
				CloseUI();
			}
			break;
		}
	}

	public void MinusInput()
	{
		// From a count of 1, minus gives 0, which is clamped back to 1.
		m_iCount--;
		if(m_iCount < 1)
		{
			m_iCount = 1;
		}

		UpdateData();
	}

	public void PlusInput()
	{
		m_iCount++;
		// With 5 owned, a count of 5 becomes 6 and is clamped back to 5.
		if(m_iCount > m_iNumber)
		{
			m_iCount = m_iNumber;
		}

		UpdateData();
	}

	public void UpdateData()
	{
		// sell count
		if(pSellQuantityLabel != null)
		{
			pSellQuantityLabel.text = "" + m_iCount;
		}

		// The total is count times unit price, so 3 × 120 shows 360.
		if(pPriceLabel != null)
		{
			// price
			pPriceLabel.text = "" + (m_iCount * m_iSellPrice);
		}
	}

	public void OnSell(Int16 Error)
	{
		// The flag is cleared before the error check, so a failed sale only logs and leaves the
		// popup open and usable.
		m_bSendServer = false;

		if(Error != 0)
		{
			DataManager.LogError("InvenSellUI.OnSell() " + Error);
			return;
		}
		
		SoundManager.Instance().PlayEffect("PURCHASE", false);

		InvenUI pUI = (InvenUI)UIManager.Instance().GetUI("InvenUI");
		if(pUI != null)
		{
			SoundManager.Instance().PlayEffect("SELL_ITEM", false);

			// The index picks the tab to refresh and reselect: 0 material, 1 summon, 2 equip, 3
			// etc. Any other index refreshes nothing but still closes the popup.
			if(m_iMenuIndex == 0)
			{
				pUI.RefreshMaterial(false);
				pUI.SelectMaterialSlot(pUI.GetSelectItemSlot());
			}
			else if(m_iMenuIndex == 1)
			{
				pUI.RefreshSummon(false);
				pUI.SelectSummonSlot(pUI.GetSelectItemSlot());
			}
			else if(m_iMenuIndex == 2)
			{
				pUI.RefreshEquip(false);
				pUI.SelectEquipSlot(pUI.GetSelectItemSlot());
			}
			else if(m_iMenuIndex == 3)
			{
				pUI.RefreshItem(false);
				pUI.SelectEtcSlot(pUI.GetSelectItemSlot());
			}

			// pop close
			CloseUI();
			
			// check new
			pUI.CheckUpgradeNew();
			pUI.CheckSummonNew();
			pUI.CheckEquipNew();
			pUI.CheckEtcNew();
		}
		else
		{
			// Without the inventory window, the item window closes. The popup closes only if the
			// character info window is open to refresh its list.
			ItemUI pItemUI = (ItemUI)UIManager.Instance().GetUI("ItemUI");
			if(pItemUI != null)
			{
				pItemUI.CloseUI();
			}

			CharacterInfoUI pCharacterInfoUI = (CharacterInfoUI)UIManager.Instance().GetUI("CharacterInfoUI");
			if(pCharacterInfoUI != null)
			{
				pCharacterInfoUI.RefreshItemList(pCharacterInfoUI.m_iEquipSortType);
				CloseUI();
			}
		}
	}

	public override bool Update()
	{
		// Advancing both hold timers every frame is what produces the repeated plus or minus
		// steps.
		pPressPlus.Update();
		pPressMinus.Update();

		return true;
	}
}
