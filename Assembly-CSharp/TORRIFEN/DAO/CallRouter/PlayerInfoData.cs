/*
 * Holds one player's profile and statistics read from child elements. Optional values are
 * nullable, so a nil or missing element stays null. Its static comparers have the Comparison
 * delegate shape for List.Sort and all sort ascending, so callers wanting the reverse order must
 * reverse the list or swap the arguments themselves.
 */
using System;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.CallRouter
{
	public class PlayerInfoData
	{
		[XmlElement("AvatarFilename")]
		public string avatarFilename;

		[XmlElement("AverageScore")]
		public float averageScore;

		[XmlElement("BestRoundScore18Hole")]
		public int bestRoundScore18Hole;

		[XmlElement("CareerEarnings")]
		public float careerEarnings;

		[XmlElement("ConsecutiveDaysPlayed", IsNullable = true)]
		public int? consecutiveDaysPlayed;

		[XmlElement("CountryClubName")]
		public string countryClubName;

		[XmlElement("CsClubId", IsNullable = true)]
		public int? csClubId;

		[XmlElement("CsUserID")]
		public int csUserId;

		[XmlElement("Experience")]
		public int experience;

		[XmlElement("HasCustomAvatar")]
		public bool hasCustomAvatar;

		[XmlElement("IsVipClubMember")]
		public bool isVipClubMember;

		[XmlElement("LastPlayed", IsNullable = true)]
		public DateTime? lastPlayed;

		[XmlElement("Level")]
		public int level;

		[XmlElement("Location")]
		public string location;

		[XmlElement("MemberSince")]
		public DateTime memberSince;

		[XmlElement("NumberOfFriends")]
		public int numberOfFriends;

		[XmlElement("PlayerId")]
		public Guid playerId;

		[XmlElement("RankedRounds")]
		public int rankedRounds;

		[XmlElement("Reputation")]
		public float reputation;

		[XmlElement("Status")]
		public PlayerStatus status;

		[XmlElement("Tier")]
		public Tier tier;

		[XmlElement("UserID")]
		public string userId;

		[XmlElement("Username")]
		public string username;

		[XmlElement("UtcClubJoined", IsNullable = true)]
		public DateTime? utcClubJoined;

		[XmlElement("VerificationStatus")]
		public VerificationStatus verificationStatus;


		#region Utility


		public static int CompareByLevel( PlayerInfoData x, PlayerInfoData y )
		{
			return x.level.CompareTo(y.level);
		}

		public static int CompareByCareerEarnings(PlayerInfoData x, PlayerInfoData y )
		{
			return x.careerEarnings.CompareTo( y.careerEarnings );
		}


		/// <summary>
		/// Nullable.Compare puts a player with no join time before every player that has one, and
		/// two nulls compare equal.
		/// </summary>
		public static int CompareByClubJoined(PlayerInfoData x, PlayerInfoData y )
		{
			return System.Nullable.Compare( x.utcClubJoined, y.utcClubJoined );
		}


		/// <summary>
		/// Compares the tiers' underlying integer values, so the order follows Tier's numeric
		/// values rather than its member names.
		/// </summary>
		public static int CompareByTier(PlayerInfoData x, PlayerInfoData y )
		{
			return ( (int)x.tier ).CompareTo( (int)y.tier );
		}

		/// <summary>
		/// Float comparison: a NaN average sorts before every number.
		/// </summary>
		public static int CompareByAverageScore(PlayerInfoData x, PlayerInfoData y )
		{
			return x.averageScore.CompareTo( y.averageScore );
		}


		public static int CompareByRankedRounds(PlayerInfoData x, PlayerInfoData y )
		{
			return x.rankedRounds.CompareTo( y.rankedRounds );
		}


		public static int CompareByBestRound(PlayerInfoData x, PlayerInfoData y )
		{
			return x.bestRoundScore18Hole.CompareTo( y.bestRoundScore18Hole );
		}


		/// <summary>
		/// Same null-first rule as CompareByClubJoined, so players with no last-played time sort
		/// earliest.
		/// </summary>
		public static int CompareByLastPlayed(PlayerInfoData x, PlayerInfoData y )
		{
			return System.Nullable.Compare( x.lastPlayed, y.lastPlayed );
		}


		/// <summary>
		/// Culture-sensitive comparison that throws if x has a null username.
		/// </summary>
		public static int CompareByUsername(PlayerInfoData x, PlayerInfoData y )
		{
			return x.username.CompareTo( y.username );
		}

		#endregion

		/// <summary>
		/// Read from the VerificationStatus element by member name. An absent element leaves None,
		/// the zero value.
		/// </summary>
		public enum VerificationStatus
		{
			None,
			Pending,
			Verified,
		}
	}
}
