/*
 * Requests the results of one event's battles from the game server and deserializes them into
 * response. Each battle has an id, a current-battle flag, and the challengee and challenger clubs
 * with their scores and bonuses. GetCurrentBattle picks out the battle flagged as current, so
 * callers need not scan the array themselves.
 */
using UnityEngine;
using System.Xml.Serialization;

public class GetCCEventResultsRequest : NeutronRequest
{
	public string eventId;
	public Response response;

	public override NeutronRequest.Endpoint endpoint { get { return NeutronRequest.Endpoint.GameServer; } }
	public override string operationName { get { return "GetCCEventResults"; } }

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
		[XmlArray("Battles"), XmlArrayItem("e")]
		public Battles[] battles;

		/// <summary>
		/// Returns the first battle whose IsCurrentBattle is exactly 1, so any other value, 2
		/// included, counts as not current. Returns null when no battle qualifies, which includes
		/// an empty array.
		/// </summary>
		public Battles GetCurrentBattle()
		{
			foreach (Battles battle in battles)
			{
					if(battle.IsCurrentBattle == 1)
					return battle;
			}

			return null;
		}

	}

	public class Battles
	{
		[XmlAttribute]
		public string BattleId;

		[XmlAttribute]
		public int IsCurrentBattle ;

		[XmlElement("Challengee")]
		public ClubDetails challengee ;
		
		[XmlElement("Challenger")]
		public ClubDetails challenger ;
	}

	public class ClubDetails 
	{
		[XmlAttribute]
		public int Winning ;

		[XmlAttribute]
		public int Losses ;

		[XmlAttribute]
		public int ParticipationBonus ;

        [XmlAttribute]
		public float ParticipationPercent;

		[XmlAttribute]
		public int Bonus ;

		[XmlAttribute]
		public string ClubLogo ;

		[XmlAttribute]
		public int Wins ;

		[XmlAttribute]
		public string ClubName ;

		[XmlAttribute]
		public int Score ;

		[XmlAttribute]
		public int DisplayScore ;

		[XmlAttribute]
		public int AwardAndTop10ExtraScore;
	}
}
