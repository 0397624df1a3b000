/*
 * Pairs a cutline type with an integer value, both read as child elements.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.CallRouter
{
	public class Cutline
	{
		[XmlElement("Type")]
		public CutlineType type;

		[XmlElement("Value")]
		public int val;
	}
}
