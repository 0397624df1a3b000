using System.Xml.Serialization;
using TORRIFEN.DAO.GameServer;

/// <summary>
/// Opens a multiplayer game in the lobby; the reply describes the game and its actors.
/// </summary>
public class OpenGameRequest : NeutronRequest
{
	[XmlRoot("response")]
	public class Response : BaseResponse
	{
		[XmlAttribute("MinAS")]
		public int minAS;

		[XmlAttribute("MaxAS")]
		public int maxAS;

		[XmlAttribute("Moderator")]
		public int moderator;

		[XmlAttribute("Name")]
		public string name;

		[XmlAttribute("Pool")]
		public NeutronGamePool pool;

		[XmlAttribute("ReservedSlots")]
		public int reservedSlots;

		[XmlArray("Actors"), XmlArrayItem("e")]
		public NeutronActorData[] actors;
	}

	public Response response;

	/// <summary>
	/// The game's lobby name, as MpGameIdentifier.EncodeNameString makes it.
	/// </summary>
	public string name;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "OpenGame"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("Name", name);
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		if (state == State.Successful)
			ParseGame(www);
	}

	protected virtual void ParseGame(WWWWrapper www)
	{
		response = ParseNeutronResponse<Response>(www);
	}
}
