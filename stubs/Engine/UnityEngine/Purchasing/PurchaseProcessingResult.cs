// Billing stand-in (Unity IAP): whether the game has finished with a purchase.
namespace UnityEngine.Purchasing
{
	public enum PurchaseProcessingResult
	{
		Complete,
		Pending,
	}
}
