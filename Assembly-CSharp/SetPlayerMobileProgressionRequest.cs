using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// Stores the player's mobile progression keys (tips seen, steps done) on the server; the reply
/// lists the keys the server now holds from this request.
/// </summary>
public class SetPlayerMobileProgressionRequest : NeutronRequest
{
	[XmlRoot("response")]
	public class Response : BaseResponse
	{
		[XmlArray("MobileProgression"), XmlArrayItem("e")]
		public string[] MobileProgression;
	}

	public IEnumerable<string> progression;

	public Response response;

	public SetPlayerMobileProgressionRequest(IEnumerable<string> progression)
	{
		this.progression = progression;
	}

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "SetPlayerMobileProgression"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("MobileProgression", string.Join(",", progression.ToArray()));
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		if (state == State.Successful)
			response = ParseNeutronResponse<Response>(www);
	}
}
