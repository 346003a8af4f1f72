// Billing stand-in (Unity IAP): a paid purchase (the stand-in store makes none: every purchase answers unpaid).
namespace UnityEngine.Purchasing
{
	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }
	}
}
