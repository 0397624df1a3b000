using System;
using System.Linq;
using System.Xml.Serialization;
using TORRIFEN.DAO.ProShop;

/// <summary>
/// Loads the named promotion as the pro shop shows it to the given player segments; response
/// stays null when the promotion is off or has no asset for them.
/// </summary>
public class GetPromoRequest : ProShopRequest
{
	[XmlRoot("PromoResponse")]
	public class Response
	{
		[XmlElement("PromoAsset")]
		public PromoAsset promoAsset;
	}

	public string promoName;
	public PlayerSegment[] playerSegments;

	public PromoAsset response;

	public GetPromoRequest(string promoName, PlayerSegment[] playerSegments)
	{
		this.promoName = promoName;
		this.playerSegments = playerSegments;
	}

	public override string GetUrlPath()
	{
		string segments = string.Join(",", playerSegments.Select(s => s.ToString()).ToArray());
		return "/promo?name=" + Uri.EscapeDataString(promoName) + "&segments=" + Uri.EscapeDataString(segments);
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		Response parsed = ParseXmlResponse<Response>(www);
		if (parsed != null)
			response = parsed.promoAsset;
	}
}
