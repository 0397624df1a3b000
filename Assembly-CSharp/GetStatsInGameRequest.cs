using System.Xml.Serialization;

/// <summary>
/// Loads the awards the player reached in the current game, each with its level and the
/// experience it gives.
/// </summary>
public class GetStatsInGameRequest : NeutronRequest
{
	public class ExperiencePointAwardLevels
	{
		[XmlAttribute]
		public string AwardId;

		[XmlAttribute]
		public int AwardLevel;

		[XmlAttribute]
		public int Xp;
	}

	/// <summary>
	/// The swing meter figures of a round, kept with its stroke play stats.
	/// </summary>
	public class SwingMeterStats
	{
	}

	[XmlRoot("response")]
	public class Response : BaseResponse
	{
		[XmlArray("ExperiencePointAwardLevels"), XmlArrayItem("e")]
		public ExperiencePointAwardLevels[] experiencePointAwardLevels;
	}

	public Response response;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "GetStatsInGame"; } }

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		if (state == State.Successful)
			response = ParseNeutronResponse<Response>(www);
	}
}
