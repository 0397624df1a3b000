using System;
using System.Xml.Serialization;
using TORRIFEN.DAO.ProShop;

/// <summary>
/// Loads one pro shop item by its game item id.
/// </summary>
public class GetItemRequest : ProShopRequest
{
	[XmlRoot("ItemResponse")]
	public class Response
	{
		[XmlElement("ItemWrapper")]
		public ItemWrapper itemWrapper;
	}

	public string gameItemId;

	public Response response;

	public override string GetUrlPath()
	{
		return "/items/item?id=" + Uri.EscapeDataString(gameItemId ?? "");
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		response = ParseXmlResponse<Response>(www);
	}
}
