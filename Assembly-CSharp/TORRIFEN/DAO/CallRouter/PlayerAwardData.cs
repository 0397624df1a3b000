/*
 * One award entry: its key, reached level, numeric value and the kind of that value.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.CallRouter
{
	public class PlayerAwardData
	{
		[XmlElement("AwardKey")]
		public string awardKey;

		[XmlElement("Level")]
		public AwardLevel level;

		[XmlElement("Value")]
		public float value;

		[XmlElement("ValueType")]
		public StatsValueType valueType;
	}
}
