/*
 * Describes one award as the server sends it, with its type, progress and per-level values.
 */
using System;
using System.Xml.Serialization;
using TORRIFEN.DAO;

namespace TORRIFEN.DAO.CallRouter
{
	[System.Serializable()]
	public class AwardWrapper
	{
		[XmlElement("Award")] 
		public PlayerAwardData award;

		[XmlElement("AwardType")] 
		public AwardType awardType;

		[XmlElement("Progress")]
		public int progress;

		/// <summary>
		/// The LevelValues element wraps one AwardLevelValue element per array entry.
		/// </summary>
		[XmlArray("LevelValues")]
		[XmlArrayItem("AwardLevelValue")]
		public AwardLevelValue[] levelValues;
	}
}
