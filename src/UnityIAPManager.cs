using UnityEngine.Purchasing;

/// <summary>
/// The store side of a real-money purchase (Unity IAP): registers the billing table's products,
/// starts a purchase, and hands a bought one to the server for verification. PayManager drives it.
/// </summary>
public class UnityIAPManager : IStoreListener
{
	protected IStoreController m_pController = null;
	protected IAPTempData m_pNowBuyItem = null;
	protected Product m_pPendingProduct = null;

	public UnityIAPManager()
	{
		ConfigurationBuilder pBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (BillingInfo pInfo in DataManager.Instance().GetBillingInfoDic().Values)
		{
			if (pInfo.m_PriceItemID == 2281 && string.IsNullOrEmpty(pInfo.m_ProductID) == false)
				pBuilder.AddProduct(pInfo.m_ProductID, ProductType.Consumable);
		}
		UnityPurchasing.Initialize(this, pBuilder);
	}

	public void OnInitialized(IStoreController pController, IExtensionProvider pExtensions)
	{
		m_pController = pController;
	}

	public void OnInitializeFailed(InitializationFailureReason eError)
	{
		DataManager.LogError("UnityIAPManager.OnInitializeFailed() " + eError);
	}

	/// <summary>
	/// The store's product of a billing TID; null while the store is not ready or lacks it.
	/// </summary>
	public Product GetItem(int iTID)
	{
		BillingInfo pInfo = DataManager.Instance().GetBillingInfo(iTID);
		if (m_pController == null || pInfo == null)
			return null;
		return m_pController.products.WithID(pInfo.m_ProductID);
	}

	public IAPTempData GetNowBuyIAPItem()
	{
		return m_pNowBuyItem;
	}

	/// <summary>
	/// Starts the store purchase; null when the product is not in the store.
	/// </summary>
	public IAPTempData BuyInAppItem(int iTID)
	{
		Product pProduct = GetItem(iTID);
		if (pProduct == null)
			return null;

		m_pNowBuyItem = new IAPTempData();
		m_pNowBuyItem.TID = iTID;
		m_pNowBuyItem.productID = pProduct.definition.id;
		m_pController.InitiatePurchase(pProduct);
		return m_pNowBuyItem;
	}

	/// <summary>
	/// The store took the payment: the receipt goes to the server, and the purchase stays pending
	/// until its answer (PayManager.OnBuyItem calls ConfirmPendingPurchase).
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		m_pPendingProduct = e.purchasedProduct;
		JCNetworkManager.Instance.SendBillingVerifyReq(new JCCallbackFunc(PayManager.Intance().OnBuyItem), e.purchasedProduct.receipt);
		return PurchaseProcessingResult.Pending;
	}

	/// <summary>
	/// Unpaid: the purchase ends as failed.
	/// </summary>
	public void OnPurchaseFailed(Product pProduct, PurchaseFailureReason eReason)
	{
		DataManager.Log("UnityIAPManager.OnPurchaseFailed() " + pProduct.definition.id + " " + eReason);
		m_pNowBuyItem = null;
		PayManager.Intance().OnBuyItem(-1);
	}

	public void ConfirmPendingPurchase()
	{
		if (m_pController != null && m_pPendingProduct != null)
			m_pController.ConfirmPendingPurchase(m_pPendingProduct);

		m_pPendingProduct = null;
		m_pNowBuyItem = null;
	}
}
