// Billing stand-in (Unity IAP): the products the game registers.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public class ConfigurationBuilder
	{
		internal List<ProductDefinition> m_lstProducts = new List<ProductDefinition>();

		/// <summary>
		/// Ignores the modules, which Unity IAP builds its stores from.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			m_lstProducts.Add(new ProductDefinition(id, type));
			return this;
		}
	}
}
