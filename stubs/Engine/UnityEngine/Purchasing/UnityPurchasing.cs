// Billing stand-in (Unity IAP): starts the store; it answers on the next frame with the registered products.
namespace UnityEngine.Purchasing
{
	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StandInStore pStore = new StandInStore(listener);
			foreach (ProductDefinition d in builder.m_lstProducts)
				if (pStore.products.WithID(d.id) == null) pStore.products.m_lstProducts.Add(new Product(d));
			EngineHost.Later(() => listener.OnInitialized(pStore, pStore));
		}
	}
}
