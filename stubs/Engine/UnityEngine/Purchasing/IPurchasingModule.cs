// Billing stand-in (Unity IAP): a store module.
namespace UnityEngine.Purchasing
{
	public interface IPurchasingModule
	{
	}
}
