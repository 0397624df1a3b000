using System.Xml.Serialization;

namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// The ReadyGo tournaments open to the player.
	/// </summary>
	public class ReadyGoTournamentResult : Result
	{
		[XmlArray("ReadyGoTournamentDatas")]
		[XmlArrayItem("ReadyGoTournamentData")]
		public ReadyGoTournamentData[] readyGoTournamentData = new ReadyGoTournamentData[0];
	}
}
