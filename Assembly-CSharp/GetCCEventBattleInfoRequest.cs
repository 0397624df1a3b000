/*
 * Fetches battle information for one event from the game server and deserializes it into Response.
 * The reply says whether a challenge is pending and gives per-battle data on both clubs with a
 * top-ten list, plus event results and clash results. Two fields in BattleInfoData and TopTenData
 * are not plain XML values. BattleInfoData turns the server's seconds-to-end into a local end
 * time. TopTenData reads string attributes through wrapper properties and stores them in bool
 * fields marked XmlIgnore.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class GetCCEventBattleInfoRequest : NeutronRequest
{
	public string eventId;
	public Response response;

	public override NeutronRequest.Endpoint endpoint { get { return NeutronRequest.Endpoint.GameServer; } }
	public override string operationName { get { return "GetCCEventBattleInfo"; } }
	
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
		[XmlAttribute]
		public int IsChallengePending;

		/// <summary>
		/// Each array is a wrapper element with one e child per entry, and if the wrapper is
		/// missing XmlSerializer leaves the field null.
		/// </summary>
		[XmlArray("BattleInfo"), XmlArrayItem("e")]
		public BattleInfoData[] battleInfo;

		[XmlArray("EventResults"), XmlArrayItem("e")]
		public Scores[] eventResults;

		[XmlArray("ClashResults"), XmlArrayItem("e")]
		public ClashResult[] clashResults;
	}

	public class ClubDetails
	{
		[XmlAttribute]
		public int Winning ;

		[XmlAttribute]
		public int Losses ;

		[XmlAttribute]
		public int MembersPlayed ;

		[XmlAttribute]
		public string ClubLogo ;

		[XmlAttribute]
		public int Wins ;

		[XmlAttribute]
		public string ClubName ;

		[XmlAttribute]
		public int Score ;

		[XmlAttribute]
		public int ExtraScore ;

		[XmlAttribute]
		public int DisplayScore ;

		[XmlAttribute]
		public int Members ;

		[XmlElement("AwardsInfo")]
		public ClubAwardsInfo awardsInfo ;
	}

	public class Scores
	{
		[XmlAttribute]
		public string HighScores;

		[XmlAttribute]
		public string Country;

		[XmlAttribute]
		public string PlayerName;

		[XmlAttribute]
		public int Score;

		[XmlAttribute]
		public int Rank;
	}

	public class ClashResult
	{
		[XmlAttribute]
		public string ClubLogo;
		
		[XmlAttribute]
		public string Country;
		
		[XmlAttribute]
		public string ClubName;
		
		[XmlAttribute]
		public int Score;
		
		[XmlAttribute]
		public string PlayerName;

		[XmlAttribute]
		public int Rank;
	}

	public class BattleInfoData
	{
		[XmlElement("OpponentClub")]
		public ClubDetails opponentClub ;

		[XmlElement("MyClub")]
		public ClubDetails myClub ;

		[XmlArray("Top10"), XmlArrayItem("e")]
		public TopTenData[] topTen;

		/// <summary>
		/// This is not read from XML and is only set as a side effect of the timeToEnd setter.
		/// </summary>
		[XmlIgnore]
		public DateTime endDate ;

		[XmlIgnore]
		public int timeToEndValue ;

		/// <summary>
		/// When deserialization sets this, the seconds are stored and endDate is computed from the
		/// local clock at that moment, so 3600 gives an end one hour after parsing. If the
		/// attribute is missing, the setter is never called and endDate stays DateTime.MinValue.
		/// </summary>
		[XmlAttribute]
		public int timeToEnd
		{
			get
			{
				return timeToEndValue ;
			}
			set
			{
				timeToEndValue = value ;
				endDate = DateTime.Now.AddSeconds((double) value) ;
			}
		}
	}

	public class ClubAwardsInfo
	{
		[XmlAttribute]
		public int TotalSandSaveMissed ;

		[XmlAttribute]
		public int TotalDistanceOfPuttsMade ;

		[XmlAttribute]
		public int NumOfHoles ;

		[XmlAttribute]
		public int TotalBirdieOrBetter ;

		[XmlAttribute]
		public int TotalSandSave ;

		[XmlAttribute]
		public int TotalGir ;

		[XmlAttribute]
		public string LongestPuttPlayerName ;

		[XmlAttribute]
		public int LongestPutt ;

		[XmlAttribute]
		public string LongestHoledShotPlayerName ;

		[XmlAttribute]
		public int LongestHoledShot ;
	}

	public class TopTenData
	{
		[XmlAttribute]
		public float Multiplier ;

		[XmlAttribute]
		public int Position ;

		[XmlAttribute]
		public int Score ;

		[XmlAttribute]
		public int DisplayScore ;

		[XmlAttribute]
		public string UserName ;

		[XmlAttribute]
		public int AwardPoints ;

		[XmlAttribute]
		public string CountryClubName ;
		
		[XmlIgnore]
		public bool Tie ;

		[XmlIgnore]
		public bool IsChallengee ;

		/// <summary>
		/// Only the exact string "True" sets IsChallengee, so "true", "1" or a missing attribute
		/// leave it false. The getter writes bool.ToString(), which gives "True" or "False", so a
		/// round trip keeps the value.
		/// </summary>
		[XmlAttribute]
		public string IsChallengeeString
		{
			get
			{
				return IsChallengee.ToString () ;
			}
			set
			{
				IsChallengee = value == "True";
			}
		}
		
		/// <summary>
		/// Tie uses the same exact, case-sensitive "True" match as IsChallengeeString.
		/// </summary>
		[XmlAttribute]
		public string TieString
		{
			get
			{
				return Tie.ToString () ;
			}
			set
			{
				Tie = value == "True";
			}
		}
	}
}
