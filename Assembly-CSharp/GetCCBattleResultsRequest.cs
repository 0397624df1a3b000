/*
 * Asks the game server for the results of one club battle, sending CountryClubBattleId, and keeps
 * the reply in response. The reply holds a Members list with each player's rank, score, club and
 * country, and an Awards list. The overrides supply the endpoint, the operation name and the
 * single parameter, and ParseSuccessResponse fills response from a successful reply.
 */
using UnityEngine;
using System.Xml.Serialization;

public class GetCCBattleResultsRequest : NeutronRequest
{
	public string CountryClubBattleId;
	public Response response;

	public override NeutronRequest.Endpoint endpoint { get { return NeutronRequest.Endpoint.GameServer; } }
	public override string operationName { get { return "GetCCBattleResults"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("CountryClubBattleId", CountryClubBattleId);
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		// This runs after the base parsing, and response stays null until a successful reply has
		// been parsed.
		response = ParseNeutronResponse<Response>(www);
	}

	[XmlRoot("response")]
	public class Response : NeutronRequest.BaseResponse
	{
		[XmlArray("Members"), XmlArrayItem("e")]
		public MemberDetails[] members;

		[XmlArray("Awards"), XmlArrayItem("e")]
		public AwardDetails[] awards;
	}

	public class MemberDetails
	{
		[XmlAttribute]
		public string CountryClubLogoImageUrl;

		[XmlAttribute]
		public int Rank;

		[XmlAttribute]
		public int Score ;

		[XmlAttribute]
		public string Country;

		[XmlAttribute]
		public string ClubName;

		[XmlAttribute]
		public string PlayerName;
	}

	public class AwardDetails
	{
		[XmlAttribute]
		public string Award;

		[XmlAttribute]
		public float Points;

		[XmlAttribute]
		public int Tie;
		
		[XmlAttribute]
		public string CountryClub ;
		
		[XmlAttribute]
		public string Player ;


	}
}
