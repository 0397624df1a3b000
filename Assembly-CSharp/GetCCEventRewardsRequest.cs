/*
 * Requests the reward details for one event from the game server, sending eventId as EventId. The
 * reply carries the club's own standing in ClubScore, a single Reward element and a RewardList
 * array of Reward entries. ParseSuccessResponse deserializes all of them into response.
 */
using UnityEngine;
using System.Xml.Serialization;

public class GetCCEventRewardsRequest : NeutronRequest
{
	public string eventId;
	public Response response;
	
	public override NeutronRequest.Endpoint endpoint { get { return NeutronRequest.Endpoint.GameServer; } }
	public override string operationName { get { return "GetCCEventRewards"; } }
	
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
		[XmlElement("ClubScore")]
		public ClubScore clubScore;

		[XmlElement("Reward")]
		public Reward reward;

		[XmlArray("RewardList"), XmlArrayItem("e")]
		public Reward[] rewardList;
	}

	/// <summary>
	/// Both the single reward and every RewardList entry use this type, so they carry the same
	/// attribute set. Attributes missing from an entry stay 0 or null.
	/// </summary>
	public class Reward 
	{
		[XmlAttribute]
		public int PassesCount ;

		[XmlAttribute]
		public int StandingEnd ;

		[XmlAttribute]
		public int StandingStart ;

		[XmlAttribute]
		public string TopPrize ;

		[XmlAttribute]
		public int TopPrizeCount ;

		[XmlAttribute]
		public string EventFlags ;

		[XmlAttribute]
		public int EventFlagsCount ;

		[XmlAttribute]
		public int CourseBuilderCount ;

		[XmlAttribute]
		public string EventTees ;

		[XmlAttribute]
		public int EventTeesCount ;
	}

	public class ClubScore 
	{
		[XmlAttribute]
		public int Level ;

		[XmlAttribute]
		public int Score ;

		[XmlAttribute]
		public string CountryClubName ;
		
		[XmlAttribute]
		public string CountryClubLogoImageUrl ;

		[XmlAttribute]
		public int Position ;
	}
}
