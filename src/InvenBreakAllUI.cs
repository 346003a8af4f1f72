/*
 * Shows the result of breaking many items at once as a short animation. SetData supplies the item
 * array and count, and Update then reveals one more item every 0.2 seconds, refilling the icon
 * panel and the progress gauge until all are shown. Create binds the icon panel and starts it
 * empty. CloseUI removes this UI and clears the equip slot selection in InvenPopupUI.
 */
using System;
using UnityEngine;

public class InvenBreakAllUI : UIBase
{
	private ITEM_BASE_DATA[] m_pItems;

	/// <summary>
	/// Number of items currently displayed, from 0 up to m_iItemCount.
	/// </summary>
	private int m_iCurrCount;

	private int m_iItemCount;

	private bool m_bCountMode;

	private float m_fTimer;

	private ListPanelItem m_pDragPanel = new ListPanelItem();

	/// <summary>
	/// Restarts the reveal from zero; the first item appears once more than 0.2 seconds have
	/// passed.
	/// </summary>
	public void SetData(ITEM_BASE_DATA[] pItems, int iItemCount)
	{
		this.m_pItems = pItems;
		this.m_iItemCount = iItemCount;
		this.m_iCurrCount = 0;
		this.m_fTimer = Time.time;
		this.m_bCountMode = true;
	}

	/// <summary>
	/// Resizes the panel to m_iCurrCount icons and fills them row by row, stopping at the first
	/// slot past the count. With 4 columns and 6 items, row 0 gets items 0 to 3 and row 1 gets
	/// items 4 and 5.
	/// </summary>
	public void RefreshList()
	{
		this.m_pDragPanel.ResetUICount(this.m_iCurrCount, true);
		int itemIndex = 0;
		for (int i = 0; i < this.m_pDragPanel.GetPanelCount(); i++)
		{
			for (int j = 0; j < this.m_pDragPanel.GetCol(); j++)
			{
				if (i * this.m_pDragPanel.GetCol() + j >= this.m_iCurrCount)
				{
					return;
				}
				this.m_pDragPanel.SetIcon(i, j, this.m_pItems[itemIndex].m_ItemTID, 0, 0, 0, this.m_pItems[itemIndex].m_ItemCount, true, true);
				this.m_pDragPanel.Refresh(true);
				itemIndex++;
			}
		}
	}

	public void RefreshGauge()
	{
		UISprite[] sprites = this.m_pParent.GetComponentsInChildren<UISprite>(true);
		for (int i = 0; i < sprites.Length; i++)
		{
			if (sprites[i].name == "GaugeBar")
			{
				sprites[i].type = UISprite.Type.Filled;
				sprites[i].fillDirection = UISprite.FillDirection.Horizontal;
				// With no items the bar stays empty and the label reads 0 / 0, so no division by
				// zero occurs.
				if (this.m_iItemCount == 0)
				{
					sprites[i].fillAmount = 0f;
				}
				else
				{
					sprites[i].fillAmount = (float)this.m_iCurrCount / (float)this.m_iItemCount;
				}
			}
		}
		UILabel[] labels = this.m_pParent.GetComponentsInChildren<UILabel>(true);
		for (int j = 0; j < labels.Length; j++)
		{
			if (labels[j].name == "GaugeLabel")
			{
				if (this.m_iItemCount == 0)
				{
					labels[j].text = 0 + " / " + 0;
				}
				else
				{
					labels[j].text = string.Concat(new object[]
					{
						this.m_iCurrCount,
						" / ",
						this.m_iItemCount
					});
				}
			}
		}
	}

	public override void Create()
	{
		base.Create();
		if (this.m_pParent == null)
		{
			return;
		}
		Transform[] transforms = this.m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < transforms.Length; i++)
		{
			if (transforms[i].name == "ItemPanel")
			{
				this.m_pDragPanel.Create(transforms[i].gameObject);
				// Configures four 'ItemCard' icons and four buttons named ItemButton1 to
				// ItemButton4.
				this.m_pDragPanel.SettingIconCnt(4, "ItemCard");
				this.m_pDragPanel.SettingButtonCnt(4);
				this.m_pDragPanel.SettingButtonInfo(0, "ItemButton1");
				this.m_pDragPanel.SettingButtonInfo(1, "ItemButton2");
				this.m_pDragPanel.SettingButtonInfo(2, "ItemButton3");
				this.m_pDragPanel.SettingButtonInfo(3, "ItemButton4");
				break;
			}
		}
		// The panel and gauge start empty until SetData and Update fill them.
		this.m_pDragPanel.ResetUICount(0, true);
		this.m_pDragPanel.Update(this, false);
		this.m_pDragPanel.Refresh(true);
		this.RefreshGauge();
		this.m_fTimer = Time.time;
	}

	public override bool Update()
	{
		if (this.m_bCountMode)
		{
			// One item is added per interval of more than 0.2 s, so 10 items take just over 2
			// seconds.
			if (Time.time - this.m_fTimer > 0.2f)
			{
				this.m_iCurrCount++;
				// Count mode ends once m_iCurrCount reaches the item count, which also covers an
				// item count of zero.
				if (this.m_iCurrCount >= this.m_iItemCount)
				{
					this.m_iCurrCount = this.m_iItemCount;
					this.m_bCountMode = false;
				}
				this.RefreshList();
				this.RefreshGauge();
				this.m_fTimer = Time.time;
			}
		}
		// The panel keeps updating every frame, also after counting has ended.
		this.m_pDragPanel.Update(this, false);
		return true;
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("InvenBreakAllUI");
		InvenPopupUI invenPopupUI = UIManager.Instance().GetUI("InvenPopupUI") as InvenPopupUI;
		if (invenPopupUI != null)
		{
			invenPopupUI.SelectEquipSlot(-1, true);
		}
		return true;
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
	}
}
