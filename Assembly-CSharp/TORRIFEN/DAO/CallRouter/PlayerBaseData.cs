/*
 * Shared player fields read from child elements, extended by PlayerSearchData.
 */
using System;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.CallRouter
{
	public class PlayerBaseData
	{
		[XmlElement("AverageScore")]
		public decimal averageScore;

		/// <summary>
		/// Two item types are accepted, each matched by its own type-named element. Items of both
		/// kinds deserialize into this one PlayerAwardData array, so TournamentAwardData items must
		/// fit a PlayerAwardData slot.
		/// </summary>
		[XmlArray("Awards")]
		[XmlArrayItem(typeof(PlayerAwardData))]
		[XmlArrayItem(typeof(TournamentAwardData))]
		public  PlayerAwardData[] awards;

		[XmlElement("Country")]
		public string country;

		[XmlElement("CountryClubId", IsNullable = true)]
		public Guid? countryClubId;

		[XmlElement("CountryClubName")]
		public string countryClubName;

		[XmlElement("CsUserID")]
		public int csUserId;

		[XmlElement("Level")]
		public int level;

		[XmlElement("Reputation")]
		public decimal reputation;

		[XmlElement("Tier")]
		public Tier tier;

		[XmlElement("UserID")]
		public string userId;

		[XmlElement("Username")]
		public string username;
	}
}
