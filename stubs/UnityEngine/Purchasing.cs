// Stand-in for the Unity engine's in-app purchasing data types (Product and its parts; not Unity's code).
namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public class ProductDefinition
	{
		public ProductDefinition(string id, ProductType type) : this(id, id, type) { }
		public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }
	}

	public class ProductMetadata
	{
		public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
		{ localizedPriceString = priceString; localizedTitle = title; localizedDescription = description; isoCurrencyCode = currencyCode; this.localizedPrice = localizedPrice; }
		public string localizedPriceString { get; internal set; }
		public string localizedTitle { get; internal set; }
		public string localizedDescription { get; internal set; }
		public string isoCurrencyCode { get; internal set; }
		public decimal localizedPrice { get; internal set; }
	}

	public class Product
	{
		public Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; availableToPurchase = true; }
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; set; }
		public bool availableToPurchase { get; set; }
		public string transactionID { get; set; }
		public string receipt { get; set; }
		public bool hasReceipt => !string.IsNullOrEmpty(receipt);
	}
}
