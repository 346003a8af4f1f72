// Billing stand-in (Unity IAP): the kinds of product.
namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable,
		NonConsumable,
		Subscription,
	}
}
