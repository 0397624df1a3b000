/*
 * Asks the game server for turf war status; only when the base parse marks the call successful are
 * the reply's TurfWarState items read into response.
 */
using System.Xml.Serialization;

/// <summary>
/// Loads the turf war state of the player's club.
/// </summary>
public class TurfWarStatusRequest : NeutronRequest
{
	[XmlRoot("response")]
	public class Response : BaseResponse
	{
		[XmlArray("TurfWarState"), XmlArrayItem("e")]
		public TurfWarData[] turfWarState;
	}

	public Response response;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "TurfWarStatus"; } }

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		// On failure response is not set and keeps its earlier value, null on a new request.
		if (state == State.Successful)
			response = ParseNeutronResponse<Response>(www);
	}
}
