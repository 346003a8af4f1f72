// Billing stand-in (Unity IAP): the store. Every purchase answers unpaid (PaymentDeclined) on the next frame,
// unless a test has called TestStore.SetPaid(true); then the purchase is paid with a receipt of this store.
using System;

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
			if (!TestStore.s_bPaid)
			{
				EngineHost.Later(() => m_pListener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
				return;
			}
			product.receipt = "{\"Store\":\"TestStore\",\"TransactionID\":\"" + Guid.NewGuid().ToString("N") + "\",\"Payload\":\"" + product.definition.id + "\"}";
			EngineHost.Later(() => m_pListener.ProcessPurchase(new PurchaseEventArgs(product)));
		}

		public void ConfirmPendingPurchase(Product product)
		{
			product.receipt = null;
		}
	}
}
