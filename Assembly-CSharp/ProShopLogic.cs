using TORRIFEN.DAO.ProShop;

/// <summary>
/// State shared by the pro-shop screens: the item being bought, the country-club pass item
/// (fetched once, by ticketItemId) and where the next shop visit opens.
/// </summary>
public static class ProShopLogic
{
	public enum DeepLink
	{
		None,
		LinkedPromoAsset
	}

	/// <summary>
	/// The shop item id of the country-club pass.
	/// </summary>
	public const string ticketItemId = "CountryClubPass";

	public static ItemWrapper purchaseItem { get; set; }

	public static ItemWrapper cachedPassItem { get; set; }

	public static DeepLinkPromoAsset deepLinkedPromoAsset { get; set; }

	public static DeepLink deepLink { get; set; }

	/// <summary>
	/// The shop's price for a pass once the pass item is fetched, else the config's single-pass
	/// price.
	/// </summary>
	public static int GetPassPrice()
	{
		if (cachedPassItem != null)
			return cachedPassItem.item.price;
		return MobileConfigRepository.instance.MobileConfigVars.settings.singlePassPrice;
	}
}
