using UnityEngine;

/// <summary>
/// Payment confirm for a coin-priced action (stage sweep, gacha): the price, its currency and what
/// the player holds of it. OK and cancel go to the caller's callback as in every popup.
/// </summary>
public class AddCoinPopupUI : PopupUI
{
	public override void SetPaymentInfo(int iPayType, int iPayment)
	{
		base.SetPaymentInfo(iPayType, iPayment);

		UILabel pHave = FindChild<UILabel>("HaveLabel");
		if (pHave != null) pHave.text = DataManager.Instance().GetHaveNum(iPayType).ToString();

		UILabel pPrice = FindChild<UILabel>("CoinLabel");
		if (pPrice != null) pPrice.text = iPayment.ToString();

		UISprite pIcon = FindChild<UISprite>("CoinSprite");
		if (pIcon != null) SetPaySprite(pIcon, iPayType);
	}

	protected override string GetClassName() { return "AddCoinPopupUI"; }
}
