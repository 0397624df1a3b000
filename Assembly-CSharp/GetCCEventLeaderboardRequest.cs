/*
 * Requests the club leaderboard for one event from the game server, sending eventId as EventId. A
 * successful reply is deserialized into response, whose clubs array has one entry per club with
 * its position, score, level, name and logo URL, each read from XML attributes.
 */
using UnityEngine;
using System.Xml.Serialization;

public class GetCCEventLeaderboardRequest : NeutronRequest
{
	public string eventId;
	public Response response;

	public override NeutronRequest.Endpoint endpoint { get { return NeutronRequest.Endpoint.GameServer; } }
	public override string operationName { get { return "GetCCEventLeaderboard"; } }
	
	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("EventId", eventId.ToString ());
	}

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		response = ParseNeutronResponse<Response>(www);
	}
	
	[XmlRoot("response")]
	public class Response : NeutronRequest.BaseResponse
	{
		/// <summary>
		/// This is null if the reply has no Clubs element.
		/// </summary>
		[XmlArray("Clubs"), XmlArrayItem("e")]
		public ClubDetails[] clubs;
	}

	public class ClubDetails
	{
		[XmlAttribute]
		public int Winning ;

		[XmlAttribute]
		public int Position ;

		[XmlAttribute]
		public string CountryClubLogoImageUrl ;

		[XmlAttribute]
		public int Level ;

		[XmlAttribute]
		public int Score ;

		[XmlAttribute] 
		public string CountryClubName;
	}
}
