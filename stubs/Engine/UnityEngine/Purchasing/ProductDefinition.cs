// Billing stand-in (Unity IAP): a product's id and kind.
namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public string id { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
	}
}
