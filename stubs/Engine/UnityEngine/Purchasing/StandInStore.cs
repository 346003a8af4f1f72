// Billing stand-in (Unity IAP): the store. Every purchase answers unpaid (PaymentDeclined) on the next frame.

namespace UnityEngine.Purchasing
{
	internal class StandInStore : IStoreController, IExtensionProvider
	{
		IStoreListener m_pListener;
		ProductCollection m_pProducts = new ProductCollection();

		internal StandInStore(IStoreListener listener) { m_pListener = listener; }

		public ProductCollection products { get { return m_pProducts; } }

		public void InitiatePurchase(Product product)
		{
			EngineHost.Later(() => m_pListener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
		}

		public void ConfirmPendingPurchase(Product product)
		{
			product.receipt = null;
		}
	}
}
