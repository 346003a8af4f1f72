// Billing stand-in (Unity IAP): store-specific extensions (none here).
namespace UnityEngine.Purchasing
{
	public interface IExtensionProvider
	{
	}
}
