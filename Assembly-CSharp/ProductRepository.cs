using System.Collections.Generic;

/// <summary>
/// The in-app products the store offers: the game server names them (products), and the ones the
/// platform store also lists, with its price, make up productList.
/// </summary>
public class ProductRepository
{
	/// <summary>
	/// Badge a product shows in the credits list.
	/// </summary>
	public enum ProductFlag
	{
		None
	}

	public class ProductDef
	{
		public string Id;
		public string Category;
		public int Value;
		public int Credits;
		public string Description;
		public string Price;
		public string FormattedPrice;
		public string CurrencyCode;
	}

	public static ProductRepository instance { get; private set; }

	public Dictionary<string, ProductDef> products = new Dictionary<string, ProductDef>();

	public List<ProductDef> productList = new List<ProductDef>();

	public static void Init()
	{
		instance = new ProductRepository();
	}

	/// <summary>
	/// Adds a product the game server offers; it is not for sale until the store lists it.
	/// </summary>
	public static void AddProduct(GetAvailableProductsRequest.Product product)
	{
		ProductDef productDef = new ProductDef();
		productDef.Id = product.id;
		productDef.Category = product.category;
		productDef.Value = product.value;
		productDef.Credits = product.credits;
		instance.products[product.id] = productDef;
	}

	public static ProductDef GetProduct(string id)
	{
		ProductDef productDef;
		instance.products.TryGetValue(id, out productDef);
		return productDef;
	}

	/// <summary>
	/// The products of one category ("CREDITS", "BUNDLE"...): those the store lists, or every
	/// product the game server named when includeUnlisted is set.
	/// </summary>
	public static List<ProductDef> GetProductListByCategory(string category, bool includeUnlisted)
	{
		IEnumerable<ProductDef> source = includeUnlisted ? (IEnumerable<ProductDef>)instance.products.Values : instance.productList;
		List<ProductDef> list = new List<ProductDef>();
		foreach (ProductDef productDef in source)
		{
			if (productDef.Category == category)
				list.Add(productDef);
		}
		return list;
	}

	/// <summary>
	/// The store lists the product: its description and prices are kept and it goes on sale.
	/// </summary>
	public static void RegisterProduct(string id, string description, string price, string formattedPrice, string currencyCode)
	{
		ProductDef productDef = GetProduct(id);
		if (productDef == null)
		{
			productDef = new ProductDef();
			productDef.Id = id;
			instance.products[id] = productDef;
		}
		productDef.Description = description;
		productDef.Price = price;
		productDef.FormattedPrice = formattedPrice;
		productDef.CurrencyCode = currencyCode;
		if (!instance.productList.Contains(productDef))
			instance.productList.Add(productDef);
	}
}
