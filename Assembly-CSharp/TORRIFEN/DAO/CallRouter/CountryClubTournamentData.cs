/*
 * Extends the shared tournament fields with club-specific ones: creator, allowed tier codes, style
 * and customized course settings, all read as child elements.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.CallRouter
{
	public class CountryClubTournamentData : TournamentData
	{
		[XmlElement("CreatorCsUserId")]
		public int creatorCsUserId;

		[XmlElement("CreatorUsername")]
		public string creatorUsername;

		[XmlArray("PlayerTierCodes")]
		[XmlArrayItem("string")]
		public string[] playerTierCodes;

		[XmlElement("ReminderMailSent")]
		public bool reminderMailSent;

		[XmlElement("Style")]
		public string style;

		// Customized course settings
		[XmlArray("GreenSpeeds")]
		[XmlArrayItem("string")]
		public string[] greenSpeeds;

		[XmlArray("HoleLocations")]
		[XmlArrayItem("string")]
		public string[] holeLocations;

		[XmlArray("WindSpeeds")]
		[XmlArrayItem("string")]
		public string[] windSpeeds;

		/// <summary>
		/// Each item element is named string but is read as an XML boolean, so its text must be
		/// true, false, 1 or 0.
		/// </summary>
		[XmlArray("UseRealisticTerrains")]
		[XmlArrayItem("string")]
		public bool[] userRealisticTerrains;
	}
}
