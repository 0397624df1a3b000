/*
 * Holds one club member's row, read entirely from XML attributes, plus static comparers for
 * List.Sort in ascending and descending pairs, each descending one swapping its arguments. The two
 * timestamps live in DateTime fields that the serializer ignores. Long properties named after the
 * XML attributes convert to and from those fields through DateTimeHelper, so reading a member
 * fills the DateTime fields and writing one reads them back.
 */
using System;
using System.Xml.Serialization;
using TORRIFEN.DAO.ProShop;

namespace TORRIFEN.DAO.GameServer
{
	public class CountryClubMemberData
	{
		#region Public API

		/// <summary>
		/// Ordinal comparison orders by character code, so "Zed" sorts before "abe" because 'Z' is
		/// 90 and 'a' is 97. A null username sorts before any other.
		/// </summary>
		public static int CompareByUsername( CountryClubMemberData x, CountryClubMemberData y )
		{
			return string.CompareOrdinal( x.Username, y.Username );
		}


		public static int CompareByUsernameDescending( CountryClubMemberData x, CountryClubMemberData y )
		{
			return string.CompareOrdinal( y.Username, x.Username );
		}


		/// <summary>
		/// Orders by CountryClubTitle's underlying numeric values, not by its names.
		/// </summary>
		public static int CompareByOfficer( CountryClubMemberData x, CountryClubMemberData y )
		{
			return x.CountryClubTitle.CompareTo( y.CountryClubTitle );
		}


		public static int CompareByOfficerDescending( CountryClubMemberData x, CountryClubMemberData y )
		{
			return y.CountryClubTitle.CompareTo( x.CountryClubTitle );
		}


		/// <summary>
		/// Reads .Value on both sides, so if either member has no last-played time this throws
		/// InvalidOperationException.
		/// </summary>
		public static int CompareByLastPlayed( CountryClubMemberData x, CountryClubMemberData y )
		{
			return x.LastPlayedUnixEpochTime.Value.CompareTo( y.LastPlayedUnixEpochTime.Value );
		}


		public static int CompareByLastPlayedDescending( CountryClubMemberData x, CountryClubMemberData y )
		{
			return y.LastPlayedUnixEpochTime.Value.CompareTo( x.LastPlayedUnixEpochTime.Value );
		}


		public static int CompareByRankedRounds( CountryClubMemberData x, CountryClubMemberData y )
		{
			return x.RankedRounds.CompareTo( y.RankedRounds );
		}


		public static int CompareByRankedRoundsDescending( CountryClubMemberData x, CountryClubMemberData y )
		{
			return y.RankedRounds.CompareTo( x.RankedRounds );
		}


		public static int CompareByXPContribution( CountryClubMemberData x, CountryClubMemberData y )
		{
			return x.XPContribution.CompareTo( y.XPContribution );
		}


		public static int CompareByXPContributionDescending( CountryClubMemberData x, CountryClubMemberData y )
		{
			return y.XPContribution.CompareTo( x.XPContribution );
		}


		public static int CompareByLevel( CountryClubMemberData x, CountryClubMemberData y )
		{
			return x.Level.CompareTo( y.Level );
		}


		public static int CompareByLevelDescending( CountryClubMemberData x, CountryClubMemberData y )
		{
			return y.Level.CompareTo( x.Level );
		}


		/// <summary>
		/// Compares Tier's underlying integer values.
		/// </summary>
		public static int CompareByTier( CountryClubMemberData x, CountryClubMemberData y )
		{
			return ( (int) x.Tier ).CompareTo( (int) y.Tier );
		}


		public static int CompareByTierDescending( CountryClubMemberData x, CountryClubMemberData y )
		{
			return ( (int) y.Tier ).CompareTo( (int) x.Tier );
		}


		/// <summary>
		/// Float comparison: a NaN average sorts before every number.
		/// </summary>
		public static int CompareByAvgScore( CountryClubMemberData x, CountryClubMemberData y )
		{
			return x.AvgScore.CompareTo( y.AvgScore );
		}


		public static int CompareByAvgScoreDescending( CountryClubMemberData x, CountryClubMemberData y )
		{
			return y.AvgScore.CompareTo( x.AvgScore );
		}


		public static int CompareByLowest18( CountryClubMemberData x, CountryClubMemberData y )
		{
			return x.BestRoundScore18Hole.CompareTo( y.BestRoundScore18Hole );
		}


		public static int CompareByLowest18Descending( CountryClubMemberData x, CountryClubMemberData y )
		{
			return y.BestRoundScore18Hole.CompareTo( x.BestRoundScore18Hole );
		}

		/// <summary>
		/// JoinedUnixEpochTime is not nullable, so a member whose attribute was absent keeps
		/// DateTime.MinValue and sorts first.
		/// </summary>
		public static int CompareByUserJoined( CountryClubMemberData x, CountryClubMemberData y )
		{
			return x.JoinedUnixEpochTime.CompareTo( y.JoinedUnixEpochTime );
		}

		public static int CompareByUserJoinedDescending( CountryClubMemberData x, CountryClubMemberData y )
		{
			return y.JoinedUnixEpochTime.CompareTo( x.JoinedUnixEpochTime );
		}

		#endregion

		#region Fields / Properties

		[XmlAttributeAttribute] public string AvatarImageUrl;

		[XmlAttributeAttribute] public float AvgScore;

		[XmlAttributeAttribute] public float BestRoundScore18Hole;

		[XmlAttributeAttribute] public float CareerEarnings;

		/// <summary>
		/// Null until the LastPlayedUnixEpochTime attribute is read, and stays null if that
		/// attribute is absent.
		/// </summary>
		[ XmlIgnoreAttribute ]
		public DateTime? LastPlayedUnixEpochTime;

		[ XmlIgnoreAttribute ]
		public DateTime JoinedUnixEpochTime;

		/// <summary>
		/// The getter reads .Value, so serializing a member whose LastPlayedUnixEpochTime is null
		/// throws. The setter always stores a value.
		/// </summary>
		[XmlAttributeAttribute( "LastPlayedUnixEpochTime" )]
		public long LastPlayedUnixEpochTimeMs {
			get
			{
				return DateTimeHelper.EncodeUnixMillisecondsUtc( this.LastPlayedUnixEpochTime.Value );
			}
			set
			{
				this.LastPlayedUnixEpochTime = DateTimeHelper.DecodeUnixMillisecondsUtc( value );
			}
		}

		/// <summary>
		/// Unlike the last-played pair, this one never throws on a missing value: an unset member
		/// encodes DateTime.MinValue.
		/// </summary>
		[XmlAttributeAttribute( "JoinedUnixEpochTime" )]
		public long JoinedUnixEpochTimeMs {
			get
			{
				return DateTimeHelper.EncodeUnixMillisecondsUtc( this.JoinedUnixEpochTime );
			}
			set
			{
				this.JoinedUnixEpochTime = DateTimeHelper.DecodeUnixMillisecondsUtc( value );
			}
		}

		[XmlAttributeAttribute] public int CsUserId;

		[XmlAttributeAttribute] public string Country;

		[XmlAttributeAttribute] public int Level;

		[XmlAttributeAttribute] public int RankedRounds;

		[XmlAttributeAttribute] public string Username;

		[XmlAttributeAttribute] public float XPContribution;

		[XmlAttributeAttribute] public CountryClubTitle CountryClubTitle;

		[XmlAttributeAttribute] public Tier Tier;

		#endregion
	}
}
