/*
 * Popup that sells the player's whole stock of three fixed material items at once. Create reads
 * the held count of each item and counts the non-zero ones into m_iSlotCount. It shows only the
 * Item1, Item2 or Item3 layout that matches that number, fills its buttons in item order, and sums
 * unit sell price times count into the total label. ConfirmButton packs the same non-zero items
 * into arrays and sends one sell request, closing on reply. CloseUI re-enables the refresh button
 * on the first open shop screen it finds.
 */
using UnityEngine;

public class ShopSelPopupUI : UIBase
{
	/// <summary>
	/// Number of the three items held with a count above zero, from 0 to 3. It picks the layout and
	/// sizes the confirm arrays.
	/// </summary>
	private int m_iSlotCount;

	/// <summary>
	/// Fixed item order. Button positions and request array entries follow this order, skipping
	/// empty entries.
	/// </summary>
	private ITEM_BASE_DATA[] m_pItemData = new ITEM_BASE_DATA[3];

	public override void Create()
	{
		base.Create();
		if (this.m_pParent == null)
		{
			return;
		}
		UILabel totalPriceLabel = null;
		this.m_pItemData[0].m_ItemTID = 20177;
		this.m_pItemData[1].m_ItemTID = 20176;
		this.m_pItemData[2].m_ItemTID = 20175;
		this.m_pItemData[0].m_ItemCount = JCNetworkManager.Instance.GetItemCount(20177);
		this.m_pItemData[1].m_ItemCount = JCNetworkManager.Instance.GetItemCount(20176);
		this.m_pItemData[2].m_ItemCount = JCNetworkManager.Instance.GetItemCount(20175);
		// E.g. counts 5, 0, 2 give m_iSlotCount 2, so only Item2 is shown, with the first and
		// third items.
		for (int i = 0; i < this.m_pItemData.Length; i++)
		{
			if (this.m_pItemData[i].m_ItemCount > 0)
			{
				this.m_iSlotCount++;
			}
		}
		int iTotalPrice = 0;
		// Includes inactive children, so layouts hidden in the prefab can still be found and
		// switched on.
		Transform[] children = this.m_pParent.GetComponentsInChildren<Transform>(true);
		for (int j = 0; j < children.Length; j++)
		{
			if (children[j].name == "TitleLabel")
			{
				children[j].GetComponent<UILabel>().text = DataManager.Instance().GetGameText("Sell");
			}
			else if (children[j].name == "AcceptInfoLabel")
			{
				children[j].GetComponent<UILabel>().text = DataManager.Instance().GetGameText("SelectSellItem");
			}
			else if (children[j].name == "Item1")
			{
				// The break stops at the first held item, which is the only one when the count is
				// 1.
				if (this.m_iSlotCount == 1)
				{
					children[j].gameObject.SetActive(true);
					for (int k = 0; k < this.m_pItemData.Length; k++)
					{
						if (this.m_pItemData[k].m_ItemCount > 0)
						{
							Transform itemButton = children[j].Find("ItemButton1");
							if (itemButton != null)
							{
								Transform priceLabel = itemButton.Find("PriceLabel");
								if (priceLabel != null)
								{
									int iSellGold = DataManager.Instance().GetItemEtcData(this.m_pItemData[k].m_ItemTID).iSellGold;
									priceLabel.GetComponent<UILabel>().text = iSellGold.ToString();
									// The total grows only when a PriceLabel exists. E.g. sell
									// gold 30 with 5 held adds 150.
									iTotalPrice += iSellGold * this.m_pItemData[k].m_ItemCount;
								}
								this.SetItemUI(itemButton.gameObject, this.m_pItemData[k].m_ItemTID, this.m_pItemData[k].m_ItemCount, true);
							}
							break;
						}
					}
				}
				else
				{
					children[j].gameObject.SetActive(false);
				}
			}
			else if (children[j].name == "Item2")
			{
				if (this.m_iSlotCount == 2)
				{
					children[j].gameObject.SetActive(true);
					// iDataIndex walks all three items while iSlot advances only on held ones, so
					// the nth held item goes to ItemButton n+1.
					int iDataIndex = 0;
					int iSlot = 0;
					while (iDataIndex < this.m_pItemData.Length)
					{
						if (this.m_pItemData[iDataIndex].m_ItemCount > 0)
						{
							Transform itemButton2 = null;
							if (iSlot == 0)
							{
								itemButton2 = children[j].Find("ItemButton1");
							}
							else if (iSlot == 1)
							{
								itemButton2 = children[j].Find("ItemButton2");
							}
							if (itemButton2 != null)
							{
								Transform priceLabel2 = itemButton2.Find("PriceLabel");
								if (priceLabel2 != null)
								{
									int iSellGold2 = DataManager.Instance().GetItemEtcData(this.m_pItemData[iDataIndex].m_ItemTID).iSellGold;
									priceLabel2.GetComponent<UILabel>().text = iSellGold2.ToString();
									iTotalPrice += iSellGold2 * this.m_pItemData[iDataIndex].m_ItemCount;
								}
								this.SetItemUI(itemButton2.gameObject, this.m_pItemData[iDataIndex].m_ItemTID, this.m_pItemData[iDataIndex].m_ItemCount, true);
							}
							iSlot++;
						}
						iDataIndex++;
					}
				}
				else
				{
					children[j].gameObject.SetActive(false);
				}
			}
			else if (children[j].name == "Item3")
			{
				// With all three held, the slot index and the data index stay equal.
				if (this.m_iSlotCount == 3)
				{
					children[j].gameObject.SetActive(true);
					int iDataIndex3 = 0;
					int iSlot3 = 0;
					while (iDataIndex3 < this.m_pItemData.Length)
					{
						if (this.m_pItemData[iDataIndex3].m_ItemCount > 0)
						{
							Transform itemButton3 = null;
							if (iSlot3 == 0)
							{
								itemButton3 = children[j].Find("ItemButton1");
							}
							else if (iSlot3 == 1)
							{
								itemButton3 = children[j].Find("ItemButton2");
							}
							else if (iSlot3 == 2)
							{
								itemButton3 = children[j].Find("ItemButton3");
							}
							if (itemButton3 != null)
							{
								Transform priceLabel3 = itemButton3.Find("PriceLabel");
								if (priceLabel3 != null)
								{
									int iSellGold3 = DataManager.Instance().GetItemEtcData(this.m_pItemData[iDataIndex3].m_ItemTID).iSellGold;
									priceLabel3.GetComponent<UILabel>().text = iSellGold3.ToString();
									iTotalPrice += iSellGold3 * this.m_pItemData[iDataIndex3].m_ItemCount;
								}
								this.SetItemUI(itemButton3.gameObject, this.m_pItemData[iDataIndex3].m_ItemTID, this.m_pItemData[iDataIndex3].m_ItemCount, true);
							}
							iSlot3++;
						}
						iDataIndex3++;
					}
				}
				else
				{
					children[j].gameObject.SetActive(false);
				}
			}
			else if (children[j].name == "PriceLabel" && children[j].parent.name == "PriceInfo")
			{
				totalPriceLabel = children[j].GetComponent<UILabel>();
			}
		}
		// With no held items, no layout is shown and the total reads 0.
		if (totalPriceLabel != null)
		{
			totalPriceLabel.text = iTotalPrice.ToString();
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
		UIManager.Instance().RemoveUI("ShopSelPopupUI");
		// Shop screens are tried in a fixed order, and only the first open one gets its refresh
		// button re-enabled. The cast expects each registered screen to be a ShopUI.
		ShopUI shopUI = (ShopUI)UIManager.Instance().GetUI("ArenaShopUI");
		if (shopUI == null)
		{
			shopUI = (ShopUI)UIManager.Instance().GetUI("ConquestShopUI");
		}
		if (shopUI == null)
		{
			shopUI = (ShopUI)UIManager.Instance().GetUI("GuildShopUI");
		}
		if (shopUI == null)
		{
			shopUI = (ShopUI)UIManager.Instance().GetUI("RaidShopUI");
		}
		if (shopUI == null)
		{
			shopUI = (ShopUI)UIManager.Instance().GetUI("ShopUI");
		}
		if (shopUI != null)
		{
			shopUI.SetRefreshButton(true);
		}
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
			this.CloseUI();
		}
		else if (gs.name == "CancelButton")
		{
			this.CloseUI();
		}
		else if (gs.name == "ConfirmButton")
		{
			// Reuses the counts captured in Create rather than reading them again. With no held
			// items, empty arrays are sent.
			int[] iItemTIDs = new int[this.m_iSlotCount];
			int[] iItemCounts = new int[this.m_iSlotCount];
			int iDataIndex = 0;
			int iSlot = 0;
			while (iDataIndex < this.m_pItemData.Length)
			{
				if (this.m_pItemData[iDataIndex].m_ItemCount > 0)
				{
					iItemTIDs[iSlot] = this.m_pItemData[iDataIndex].m_ItemTID;
					iItemCounts[iSlot] = this.m_pItemData[iDataIndex].m_ItemCount;
					iSlot++;
				}
				iDataIndex++;
			}
			// The callback closes the popup whatever error code comes back.
			JCNetworkManager.Instance.SendMaterialSellReq(delegate(short sError)
			{
				this.CloseUI();
			}, iItemTIDs, iItemCounts);
		}
	}
}
