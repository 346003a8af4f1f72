// Billing stand-in (Unity IAP): what the store says of a product; this store knows no prices, so all is empty.
namespace UnityEngine.Purchasing
{
	public class ProductMetadata
	{
		public string localizedPriceString { get; } = "";
		public string isoCurrencyCode { get; } = "";
		public decimal localizedPrice { get; }
	}
}
