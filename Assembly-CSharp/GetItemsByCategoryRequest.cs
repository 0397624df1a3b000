using System.Xml.Serialization;
using TORRIFEN.DAO.ProShop;

/// <summary>
/// Loads the pro shop items of one category; topshop limits them to the items the top shop
/// shows, thumbnails asks for their thumbnail images.
/// </summary>
public class GetItemsByCategoryRequest : ProShopRequest
{
	public ItemCategory itemCategory;
	public bool topshop;
	public bool thumbnails;

	public ItemListResponse response;

	public override string GetUrlPath()
	{
		return "/items/category?category=" + itemCategory + "&topshop=" + (topshop ? "1" : "0") + "&thumbnails=" + (thumbnails ? "1" : "0");
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		response = ParseXmlResponse<ItemListResponse>(www);
	}
}
