using System.Xml.Serialization;

namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// A tournament with its details: the prize tables by tier, where the player stands, and the
	/// club set played with when the tournament has one.
	/// </summary>
	public class TournamentDataExpanded : TournamentData
	{
		public class PlayerPosition
		{
			[XmlElement("Position")]
			public int position;
		}

		[XmlElement("PlayerPosition")]
		public PlayerPosition playerPosition;

		[XmlArray("Prizes")]
		[XmlArrayItem("PrizeWrapper")]
		public PrizeWrapper[] prizes;

		[XmlElement("SetOfTheWeekId")]
		public string setOfTheWeekId;

		/// <summary>
		/// The club set the tournament is played with, or empty.
		/// </summary>
		public string GetSetOfTheWeekId()
		{
			return setOfTheWeekId ?? string.Empty;
		}
	}
}
