/*
 * Confirmation popup for a shop refresh that costs currency. SetRefreshInfo stores the price and
 * payment type, then fills the price label and the payment icon. On OK, OnClick compares the
 * stored price with the matching GameMoney balance. If the balance is short it opens a
 * not-enough-money popup; otherwise it asks the open ShopUI to send the refresh.
 */
using UnityEngine;

public class ShopRefreshUI : UIBase
{
	public int m_iPayment;

	public int m_iPaymentType;

	public override void Create()
	{
		base.Create();
		if (m_pParent == null)
		{
			return;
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
		UIManager.Instance().RemoveUI("ShopRefreshUI");
		return base.CloseUI();
	}

	public override void OnClick(GameObject gs)
	{
		if (gs == null)
		{
			return;
		}
		if (gs.name == "PopupCloseButton" || gs.name == "PopupCancelButton")
		{
			UIManager.Instance().RemoveUI("ShopRefreshUI");
		}
		else if (gs.name == "PopupOKButton")
		{
			// Only types 2005 and 2004 are checked, against CashPoint and GamePoint. Any other
			// type goes straight to the refresh request. A balance equal to the price passes, e.g.
			// price 100 with 100 points.
			if (this.m_iPaymentType == 2005)
			{
				if (GameMoney.Instance().CashPoint < this.m_iPayment)
				{
					UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, 2005, 0, string.Empty);
					return;
				}
			}
			else if (this.m_iPaymentType == 2004 && GameMoney.Instance().GamePoint < this.m_iPayment)
			{
				UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, 2004, 0, string.Empty);
				return;
			}
			// If ShopUI is not open, the OK press does nothing and this popup stays up.
			ShopUI shopUI = UIManager.Instance().GetUI("ShopUI") as ShopUI;
			if (shopUI != null)
			{
				shopUI.SendRefresh();
			}
		}
	}

	public void SetRefreshInfo(int iPay, int iPayType)
	{
		this.m_iPayment = iPay;
		this.m_iPaymentType = iPayType;
		int iIndex = 0;
		// Relies on m_pParent being set by Create. Every child label named PriceLabel gets the
		// price.
		UILabel[] labels = this.m_pParent.GetComponentsInChildren<UILabel>();
		for (iIndex = 0; iIndex < labels.Length; iIndex++)
		{
			if (labels[iIndex].name == "PriceLabel")
			{
				labels[iIndex].text = iPay.ToString();
			}
		}
		UISprite[] sprites = this.m_pParent.GetComponentsInChildren<UISprite>();
		for (iIndex = 0; iIndex < sprites.Length; iIndex++)
		{
			if (sprites[iIndex].name == "PaymentImg")
			{
				if (iPayType == 2004)
				{
					sprites[iIndex].spriteName = "GoldIcon";
				}
				else if (iPayType == 2005)
				{
					sprites[iIndex].spriteName = "GemIcon";
				}
				else if (iPayType == 2009)
				{
					sprites[iIndex].spriteName = "ConquestIcon";
				}
				else if (iPayType == 2007)
				{
					sprites[iIndex].spriteName = "ArenaIcon";
				}
				else if (iPayType == 2008)
				{
					sprites[iIndex].spriteName = "RaidIcon";
				}
				// A type outside the five listed keeps the sprite's current name but is still
				// resized to its native pixel size.
				sprites[iIndex].bMakePixelPerfect = true;
				sprites[iIndex].MakePixelPerfect();
			}
		}
	}
}
