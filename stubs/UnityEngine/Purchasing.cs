// Stand-in for Unity's in-app purchasing service (not Unity's code): a store that initializes at once with the
// configured products, each with a price, and answers unpaid unless a test calls Store.SetPaying(true).
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { NonConsumable }

	public enum InitializationFailureReason { }

	public enum PurchaseFailureReason { PaymentDeclined }

	public enum PurchaseProcessingResult { Complete }

	public class ProductDefinition
	{
		public ProductDefinition(string id) { this.id = id; }
		public string id { get; private set; }
	}

	public class ProductMetadata
	{
		public ProductMetadata(string priceString) { localizedPriceString = priceString; }
		public string localizedPriceString { get; private set; }
	}

	public class Product
	{
		/// <summary>
		/// Every product reports the fixed price string "$0.99" in this stub, whereas Unity's
		/// metadata carries the localized price the store returns.
		/// </summary>
		public Product(string id) { definition = new ProductDefinition(id); metadata = new ProductMetadata("$0.99"); }
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool hasReceipt { get; internal set; }
	}

	public class ProductCollection
	{
		internal readonly Dictionary<string, Product> m_Products = new Dictionary<string, Product>();

		public Product WithID(string id)
		{
			Product product;
			m_Products.TryGetValue(id, out product);
			return product;
		}
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
		public Product purchasedProduct { get; private set; }
	}

	public interface IExtensionProvider { }

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<string> m_ProductIds = new List<string>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		/// <summary>
		/// The product type is ignored here, while Unity records it in the product's definition.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			m_ProductIds.Add(id);
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var store = new Store(listener);
			foreach (string id in builder.m_ProductIds)
				store.products.m_Products[id] = new Product(id);
			listener.OnInitialized(store, store);
		}
	}

	/// <summary>
	/// The store's controller: every purchase is declined unless a test calls SetPaying(true).
	/// </summary>
	public class Store : IStoreController, IExtensionProvider
	{
		static bool s_Paying;
		readonly IStoreListener m_Listener;

		internal Store(IStoreListener listener) { m_Listener = listener; products = new ProductCollection(); }

		public static void SetPaying(bool paying) { s_Paying = paying; }

		public ProductCollection products { get; private set; }

		public void InitiatePurchase(Product product)
		{
			if (!s_Paying)
			{
				System.Console.WriteLine("purchase " + product.definition.id + " PaymentDeclined");
				m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			product.hasReceipt = true;
			// The returned PurchaseProcessingResult is dropped here. In Unity a Pending result
			// leaves the transaction open until it is confirmed.
			m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
		}
	}
}
