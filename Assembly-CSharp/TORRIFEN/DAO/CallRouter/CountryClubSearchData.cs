/*
 * Holds one club entry from a club search, read from child elements rather than attributes, plus
 * static comparison methods for sorting lists of these entries. Each comparer has the shape of a
 * Comparison delegate, so it can be passed to List.Sort. Each descending variant swaps its
 * arguments rather than negating the result. Two read-only properties interpret the numeric
 * looking-for-members code, and the serializer skips both.
 */
using System;
using System.Xml.Serialization;
using TORRIFEN.DAO.ProShop;

namespace TORRIFEN.DAO.CallRouter
{
	public class CountryClubSearchData
	{
		#region Public API

		/// <summary>
		/// Uses culture-sensitive string CompareTo, so a null name in x throws, while a null name
		/// only in y sorts x after it.
		/// </summary>
		public static int CompareByClubname( CountryClubSearchData x, CountryClubSearchData y )
		{
			return x.name.CompareTo( y.name );
		}


		public static int CompareByClubnameDescending( CountryClubSearchData x, CountryClubSearchData y )
		{
			return y.name.CompareTo( x.name );
		}


		public static int CompareByOwnerName( CountryClubSearchData x, CountryClubSearchData y )
		{
			return x.ownerName.CompareTo( y.ownerName );
		}


		public static int CompareByOwnerNameDescending( CountryClubSearchData x, CountryClubSearchData y )
		{
			return y.ownerName.CompareTo( x.ownerName );
		}


		/// <summary>
		/// Sorts by the field read from ExperienceLevel, not by clubLevel.
		/// </summary>
		public static int CompareByLevel( CountryClubSearchData x, CountryClubSearchData y )
		{
			return x.level.CompareTo( y.level );
		}


		public static int CompareByLevelDescending( CountryClubSearchData x, CountryClubSearchData y )
		{
			return y.level.CompareTo( x.level );
		}

		public static int CompareByMembers( CountryClubSearchData x, CountryClubSearchData y )
		{
			return x.currentMemberCount.CompareTo( y.currentMemberCount );
		}


		public static int CompareByMembersDescending( CountryClubSearchData x, CountryClubSearchData y )
		{
			return y.currentMemberCount.CompareTo( x.currentMemberCount );
		}


		public static int CompareByRoundsPlayed( CountryClubSearchData x, CountryClubSearchData y )
		{
			return x.totalRoundsPlayed.CompareTo( y.totalRoundsPlayed );
		}


		public static int CompareByRoundsPlayedDescending( CountryClubSearchData x, CountryClubSearchData y )
		{
			return y.totalRoundsPlayed.CompareTo( x.totalRoundsPlayed );
		}


		/// <summary>
		/// Float comparison: a NaN earning sorts before every number.
		/// </summary>
		public static int CompareByTotalEarnings( CountryClubSearchData x, CountryClubSearchData y )
		{
			return x.creditsEarned.CompareTo( y.creditsEarned );
		}


		public static int CompareByTotalEarningsDescending( CountryClubSearchData x, CountryClubSearchData y )
		{
			return y.creditsEarned.CompareTo( x.creditsEarned );
		}

		#endregion

		#region Fields / Properties

		[XmlElement( "ClubLevel", typeof( CountryClubUpgradeLevel ) )]
		public CountryClubUpgradeLevel clubLevel;

		[XmlElement( "CreditsEarned" )]
		public float creditsEarned;

		/// <summary>
		/// A nil-marked element reads as null, and a missing element also leaves it null.
		/// </summary>
		[XmlElement( "CsClubId", IsNullable = true )]
		public int? csClubId;

		[XmlElement( "CurrentMemberCount" )]
		public int currentMemberCount;

		[XmlElement( "ExperienceLevel" )]
		public int level;

		[XmlElement( "HeaderImageURL" )]
		public string headerImageUrl;

		[XmlElement( "IsCustomLogoImage" )]
		public bool isCustomLogoImage = false;

		[XmlElement( "IsLookingForMembers" )]
		public int lookingForMembers;

		[XmlElement( "Location" )]
		public string location;

		[XmlElement( "LogoImageURL" )]
		public string logoImageUrl;

		[XmlElement( "MaxMemberCount" )]
		public int maxMemberCount;

		[XmlElement( "Message" )]
		public string message;

		[XmlElement( "Name" )]
		public string name;

		[XmlElement( "OwnerCsUserId" )]
		public int ownerCsUserId;

		[XmlElement( "OwnerName" )]
		public string ownerName;

		[XmlElement( "TotalRoundsPlayed" )]
		public int totalRoundsPlayed;

		[XmlElement( "TransferOwnershipToCsUserId", IsNullable = true )]
		public int? transferOwnershipToCsUserId;

		[XmlElement( "TransferOwnershipToCsUserName" )]
		public string transferOwnershipToCsUserName;

		/// <summary>
		/// Any code of 1 or more counts as looking, so 1 and 2 give true, while 0 or a negative
		/// code gives false.
		/// </summary>
		[XmlIgnore]
		public bool isLookingForMembers { get { return this.lookingForMembers >= 1; } }
		
		/// <summary>
		/// Maps 1 to AutoJoinDisabled and 2 to AutoJoinEnabled. Every other code maps to None,
		/// including 3 or above, which isLookingForMembers still treats as looking.
		/// </summary>
		[XmlIgnore]
		public CountryClubLookingForMembers isLookingForMembersEnum {
			get {
				if(lookingForMembers == 1)
				{
					return CountryClubLookingForMembers.AutoJoinDisabled;
				}
				else if(lookingForMembers == 2)
				{
					return CountryClubLookingForMembers.AutoJoinEnabled;
				}

				return CountryClubLookingForMembers.None;
			}
		}

		[XmlElement( "UtcCreated", typeof( DateTime ) )]
		public DateTime utcCreated;

		#endregion
	}
}
