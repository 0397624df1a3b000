using System.Xml.Serialization;
using TORRIFEN.DAO.GameServer;

/// <summary>
/// Lists the store products the game server sells on the client's platform.
/// </summary>
public class GetAvailableProductsRequest : NeutronRequest
{
	/// <summary>
	/// One product: its store id, what it is worth and the credits it gives.
	/// </summary>
	public class Product
	{
		[XmlAttribute("Id")]
		public string id;

		[XmlAttribute("Value")]
		public int value;

		[XmlAttribute("Credits")]
		public int credits;

		[XmlAttribute("Description")]
		public string description;

		[XmlAttribute("Category")]
		public string category;
	}

	[XmlRoot("response")]
	public class Response : BaseResponse
	{
		[XmlArray("Products"), XmlArrayItem("e")]
		public Product[] products;
	}

	public PlatformId clientType;

	public Response response;

	public override Endpoint endpoint { get { return Endpoint.ProductRouter; } }

	public override string operationName { get { return "GetAvailableProducts"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("ClientType", ((int)clientType).ToString());
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		if (state == State.Successful)
			response = ParseNeutronResponse<Response>(www);
	}
}
