/*
 * Deserializes the reply describing one country club from a response root. Most values are read as
 * XML attributes, plus two wrapped lists, top contributors and club events, whose items are named
 * e. A custom-logo flag and a nullable club id are reached through string properties, so the class
 * converts their text itself instead of the serializer. HasActiveClubEvent is the only logic: it
 * checks the deserialized event list against the current clock.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using static NeutronRequest;

namespace TORRIFEN.DAO.CallRouter
{
	[XmlRootAttribute( ElementName = "response" )]
	public class CountryClubData : BaseResponse
	{
		
		#region Properties
		
		/// <summary>
		/// Only "true" or "True" sets the flag. Any other text leaves isCustomLogoImage unchanged,
		/// false by default, so an absent or "false" attribute reads as false.
		/// </summary>
		[XmlAttribute("IsCustomLogoImage")]
		public string customLogoString { get { return isCustomLogoImage.ToString(); }
				set { if (value == "true" || value == "True") {isCustomLogoImage = true; } }
		}

		/// <summary>
		/// Nullable so a reply without this attribute leaves it null rather than 0; the serializer
		/// reads it through csClubIdString.
		/// </summary>
		[XmlIgnore]
		public int? csClubId;

		/// <summary>
		/// The setter uses int.Parse, so a non-numeric attribute value throws during
		/// deserialization. The getter returns an empty string while csClubId is null.
		/// </summary>
		[XmlAttribute( "CsClubIdRequested" )]
		public string csClubIdString { get { return csClubId.ToString(); } set { csClubId = int.Parse(value); } }
		
		[XmlAttribute( "CountryClubName" )]
		public string name;
		
		[XmlAttribute( "LogoImage" )]
		public string logoImageUrl;

		[XmlIgnore]
		public bool isCustomLogoImage = false;

		[XmlAttribute( "HeaderImage" )]
		public string headerImageUrl;

		[XmlAttribute("OwnerCountry")]
		public string location;

		[XmlAttribute("OwnerUsername")]
		public string ownerName;
		
		[XmlAttribute( "MemberCount" )]
		public int currentMemberCount;
		
		[XmlAttribute( "CountryClubMemberLimit" )]
		public int maxMemberCount;
		
		[XmlAttribute( "Message" )]
		public string message;
		
		[XmlAttribute( "Message2" )]
		public string message2;

		[XmlAttribute( "Message3" )]
		public string message3;
		
		[XmlAttribute( "MemberEarnings" )]
		public float creditsEarned;
		
		[XmlAttribute( "CountryClubTotalRoundsPlayed" )]
		public int totalRoundsPlayed;
		
		[XmlAttribute( "MemberRoundsPlayed" )]
		public int memberRoundsPlayed;
		
		[XmlAttribute( "CountryClubExperience" )]
		public long experience;
		
		[XmlAttribute( "CountryClubLevel" )]
		public int experienceLevel;
		
		[XmlAttribute( "CurrentLevelMinXP" )]
		public long currentLevelMinXP;
		
		[XmlAttribute( "NextLevelMinXP" )]
		public long nextLevelMinXP;

		[XmlAttribute( "CountryClubMaxLevel" )]
		public int maxLevel;

		[XmlAttribute( "CountryClubOfficerLimit" )]
		public int officerMax;
		
		[XmlAttribute( "CountryClubOfficerCount" )]
		public int officerCount;

		[XmlAttribute("CountryClubActiveTourneyCount")]
		public int activeTourneyCount;

		[XmlAttribute("CountryClubActivePassesCount")]
		public int passesCount;

		[XmlArray("CountryClubTopContributors"), XmlArrayItem("e")]
		public List<CountryClubContributer> contributers;

		[XmlArray("CountryClubEvent"), XmlArrayItem("e")]
		public List<CountryClubEvent> clubEvents;

		[XmlAttribute( "IsChallengePending" )]
		public int isChallengePending;


		[XmlAttribute("CourseBuilderCount")]
		public int courseBuilderCount;

		#endregion


		#region Public API

		/// <summary>
		/// Returns true as soon as any event's end lies after the local current time. A null or
		/// empty event list, or a list whose events have all ended, gives false. Example: an end
		/// ten minutes ahead leaves 600 seconds remaining, so true; an end exactly now leaves 0,
		/// which does not count.
		/// </summary>
		public bool HasActiveClubEvent()
		{
			if (clubEvents == null)
			{
				return false;
			}

			foreach (CountryClubEvent e in clubEvents)
			{
				TimeSpan timeRemaining = e.endDate - DateTime.Now;
				if(timeRemaining.TotalSeconds > 0)
				{
					return true;
				}
			}

			return false;
		}

		#endregion
	}
}
