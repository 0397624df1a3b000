using System;
using System.Xml.Serialization;

/// <summary>
/// Holes out the player's ball on a swing device by taking strokes instead of putting; the reply
/// gives the strokes taken and any awards the hole earned.
/// </summary>
public class AutoPuttRequest : InSwingDeviceSessionRequest
{
	/// <summary>
	/// The hole the strokes finished.
	/// </summary>
	public class Data : TORRIFEN.DAO.GameServer.LocalHitBallData
	{
		[XmlAttribute("HoleNumber")]
		public int holeNumber;

		[XmlAttribute("Strokes")]
		public int strokes;

		[XmlArray("Awards"), XmlArrayItem("e")]
		public Award[] awards;
	}

	[XmlRoot("response")]
	public class Response : BaseResponse
	{
		[XmlElement("Data")]
		public Data data;
	}

	public string gameId;

	/// <summary>
	/// One-based.
	/// </summary>
	public int holeNumber;

	public Response response;

	public AutoPuttRequest(string gameId, int holeNumber, Guid swingDeviceSessionId, TORRIFEN.DAO.GameServer.SwingDeviceType swingDeviceType) : base(swingDeviceSessionId, swingDeviceType)
	{
		this.gameId = gameId;
		this.holeNumber = holeNumber;
	}

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "AutoPutt"; } }

	protected override void AddOtherRequestParameters(RequestParameters p)
	{
		p.Add("GameId", gameId);
		p.Add("HoleNumber", holeNumber.ToString());
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		if (state == State.Successful)
			response = ParseNeutronResponse<Response>(www);
	}
}
