// Stand-in for Unity's in-app purchasing service (not Unity's code).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// An unpaid store: each product has a price and no receipt, and every purchase fails unless a test calls SetPaying(true).
	/// </summary>
	public static class Store
	{
		static bool s_Paying;
		static readonly Dictionary<string, Product> s_Products = new Dictionary<string, Product>();

		public static void SetPaying(bool paying) { s_Paying = paying; }

		public static void Initialize(string[] productIds)
		{
			foreach (string id in productIds)
				s_Products[id] = new Product(new ProductDefinition(id), new ProductMetadata("$0.99"));
		}

		public static Product GetProduct(string id)
		{
			Product product;
			s_Products.TryGetValue(id, out product);
			return product;
		}

		public static bool Purchase(Product product)
		{
			if (s_Paying) product.receipt = "paid " + product.definition.id;
			return s_Paying;
		}
	}
}
