using System.Xml.Serialization;
using TORRIFEN.DAO.GameServer;

/// <summary>
/// Logs the player in to the game server; the reply carries the session cookie and the player's
/// ids. Error 101 means the name is not registered.
/// </summary>
public class LoginRequest : NeutronRequest
{
	[XmlRoot("response")]
	public class Response : BaseResponse
	{
		[XmlAttribute("TorrifenCookie")]
		public string torrifenCookie;

		[XmlAttribute("UserId")]
		public string userId;

		[XmlAttribute("Username")]
		public string username;
	}

	public string username;
	public string password;
	public PlatformId platformId;

	public Response response;

	public override Endpoint endpoint { get { return Endpoint.ProductRouter; } }

	public override string operationName { get { return "Login"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("Username", username);
		if (password != null)
			p.Add("Password", password);
		p.Add("PlatformId", ((int)platformId).ToString());
		p.Add("DeviceId", LoginLogic.GetDeviceID());
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		if (state == State.Successful)
			response = ParseNeutronResponse<Response>(www);
	}
}
