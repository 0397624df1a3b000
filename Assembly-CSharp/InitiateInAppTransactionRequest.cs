using System.Xml.Serialization;
using TORRIFEN.DAO.GameServer;

/// <summary>
/// Opens a purchase of one store product with the game server before the store is asked. The
/// reply's Code goes to the store as the purchase's developer payload and comes back with the
/// receipt in ContinueInAppTransactionRequest.
/// </summary>
public class InitiateInAppTransactionRequest : NeutronRequest
{
	[XmlRoot("response")]
	public class Response : BaseResponse
	{
		[XmlAttribute("Code")]
		public string Code;
	}

	public PlatformId clientType;
	public string productCode;

	public Response response;

	public override Endpoint endpoint { get { return Endpoint.ProductRouter; } }

	public override string operationName { get { return "InitiateInAppTransaction"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("ClientType", ((int)clientType).ToString());
		p.Add("ProductCode", productCode);
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		if (state == State.Successful)
			response = ParseNeutronResponse<Response>(www);
	}
}
