using System.Xml.Serialization;

namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// A ReadyGo tournament: played at once on one course, for a cash entry fee when offered through
	/// Cashplay. Each round's tournament belongs to a root tournament.
	/// </summary>
	[System.Serializable()]
	public class ReadyGoTournamentData : BaseTournamentData
	{
		[XmlElement("Course")]
		public Course course;

		[XmlElement("CashplayEntryFee")]
		public int cashplayEntryFee;

		[XmlElement("ReadyGoRootTourneyId")]
		public string readyGoRootTourneyId;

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
