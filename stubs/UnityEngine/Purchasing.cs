// Stand-in for the Unity engine's in-app purchasing data types (Product and its parts; not Unity's code).
namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public ProductDefinition(string id) { this.id = id; }
		public string id { get; private set; }
	}

	public class ProductMetadata
	{
		public ProductMetadata(string priceString) { localizedPriceString = priceString; }
		public string localizedPriceString { get; internal set; }
	}

	public class Product
	{
		public Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; set; }
		public string receipt { get; set; }
		public bool hasReceipt => !string.IsNullOrEmpty(receipt);
	}
}
