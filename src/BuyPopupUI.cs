using UnityEngine;

/// <summary>
/// Confirms buying a shop product (a package from PackageShopUI, gems or gold from PurchaseGemUI):
/// name and price; OK hands the buy back to the shop that opened it.
/// </summary>
public class BuyPopupUI : UIBase
{
	EPackageProductType m_eProductType = EPackageProductType.EPackageProductType_None;
	BillingInfo m_pBillingInfo = null;

	public void Setting(EPackageProductType eProductType, BillingInfo pInfo)
	{
		m_eProductType = eProductType;
		m_pBillingInfo = pInfo;
		if (pInfo == null) return;

		UILabel pName = FindChild<UILabel>("NameLabel");
		if (pName != null) pName.text = pInfo.m_Name;

		UILabel pText = FindChild<UILabel>("TextLabel");
		if (pText != null) pText.text = DataManager.Instance().GetGameText("Totalshop_popup_title01");

		// Real money shows the store's price text, anything else the price and its currency.
		UILabel pPrice = FindChild<UILabel>("PriceLabel");
		if (pPrice != null) pPrice.text = pInfo.m_PriceItemID == 2281 ? pInfo.m_PriceString : pInfo.m_PriceValue.ToString();

		UISprite pPay = FindChild<UISprite>("PaymentImg");
		if (pPay != null)
		{
			SetActive(pPay, pInfo.m_PriceItemID != 2281);
			SetPaySprite(pPay, pInfo.m_PriceItemID);
		}
	}

	public override void OnClick(GameObject gs)
	{
		switch (gs.name)
		{
		case "PopupOKButton":
			CloseUI();
			if (m_eProductType == EPackageProductType.EPackageProductType_None)
			{
				PurchaseGemUI pGemUI = UIManager.Instance().GetUI("PurchaseGemUI") as PurchaseGemUI;
				if (pGemUI != null) pGemUI.ItemBuy(m_pBillingInfo);
			}
			else
			{
				PackageShopUI pShopUI = UIManager.Instance().GetUI("PackageShopUI") as PackageShopUI;
				if (pShopUI != null) pShopUI.ItemBuy();
			}
			break;
		case "PopupCancelButton":
		case "CloseButton":
			CloseUI();
			break;
		}
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("BuyPopupUI");
		return true;
	}
}
