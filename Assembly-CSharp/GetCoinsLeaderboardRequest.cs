using System.Xml.Serialization;

/// <summary>
/// Loads the weekly coins leaderboard of the player's division group: the division, the group
/// and every player in it with the coins earned that week. weekToCheck names the week; empty is
/// the current one. A player with no weekly tournament that week gets NoWeeklyTournamentForUser.
/// </summary>
public class GetCoinsLeaderboardRequest : NeutronRequest
{
	public enum ErrorCode
	{
		NoWeeklyTournamentForUser = 3130
	}

	public class LeaderboardEntry
	{
		[XmlAttribute]
		public string UserId;

		[XmlAttribute]
		public string Username;

		[XmlAttribute]
		public int Position;

		[XmlAttribute]
		public int Level;

		[XmlAttribute]
		public int Coins;
	}

	[XmlRoot("response")]
	public class Response : BaseResponse
	{
		[XmlAttribute]
		public int Division;

		[XmlAttribute]
		public int Group;

		[XmlArray("LeaderboardEntries"), XmlArrayItem("e")]
		public LeaderboardEntry[] leaderboardEntries;
	}

	public string weekToCheck;

	public Response response;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "GetCoinsLeaderboard"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("Week", weekToCheck ?? string.Empty);
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		if (state == State.Successful)
			response = ParseNeutronResponse<Response>(www);
	}
}
