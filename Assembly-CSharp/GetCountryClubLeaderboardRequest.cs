/*
 * Asks the game server for the country club leaderboard and, once the call succeeds, reads the
 * reply's CountryClubs list into CountryClubLeaderboard entries. Each entry is an XML element
 * named e.
 */
using System.Xml.Serialization;

/// <summary>
/// Loads the country club leaderboard: each club's name, level, member count, experience and
/// logo.
/// </summary>
public class GetCountryClubLeaderboardRequest : NeutronRequest
{
	public class CountryClubLeaderboard
	{
		[XmlAttribute]
		public string Name;

		[XmlAttribute]
		public int Level;

		[XmlAttribute]
		public int MemberCount;

		[XmlAttribute]
		public int XP;

		[XmlAttribute]
		public string ImageUrl;
	}

	[XmlRoot("response")]
	public class Response : BaseResponse
	{
		[XmlArray("CountryClubs"), XmlArrayItem("e")]
		public CountryClubLeaderboard[] countryClubs;
	}

	public Response response;

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "GetCountryClubLeaderboard"; } }

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		// The response is filled only when the base parse leaves the state Successful; otherwise
		// it stays as it was, so callers check state before reading it.
		if (state == State.Successful)
			response = ParseNeutronResponse<Response>(www);
	}
}
