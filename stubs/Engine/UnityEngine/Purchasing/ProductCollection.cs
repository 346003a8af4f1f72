// Billing stand-in (Unity IAP): the store's products by id.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ProductCollection
	{
		internal List<Product> m_lstProducts = new List<Product>();

		public Product WithID(string id) { return m_lstProducts.Find(p => p.definition.id == id); }
	}
}
