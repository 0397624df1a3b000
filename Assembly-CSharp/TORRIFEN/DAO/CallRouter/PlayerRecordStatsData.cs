/*
 * Extends the shared stats fields with the player's info and that player's win, loss and tie
 * counts.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.CallRouter
{
	public class PlayerRecordStatsData : StatsData
	{
		[XmlElement("PlayerInfo")]
		public PlayerInfoData playerInfo;

		[XmlElement("WinValue")]
		public int winValue;

		[XmlElement("LossValue")]
		public int lossValue;

		[XmlElement("TieValue")]
		public int tieValue;

	}
}
