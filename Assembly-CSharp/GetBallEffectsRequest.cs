using System.Xml.Serialization;

/// <summary>
/// Loads the ball effects the player owns.
/// </summary>
public class GetBallEffectsRequest : NeutronRequest
{
	/// <summary>
	/// One ball effect, as a game session keeps it.
	/// </summary>
	public class BallEffect
	{
	}

	[XmlRoot("response")]
	public class Response : BaseResponse
	{
		[XmlArray("BallEffects"), XmlArrayItem("e")]
		public BallEffect[] ballEffects;
	}

	public Response response;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "GetBallEffects"; } }

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		if (state == State.Successful)
			response = ParseNeutronResponse<Response>(www);
	}
}
