/*
 * One pin configuration choice: a code with its display label.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.CallRouter
{
	public class PinConfigOption
	{
		[XmlElement("Code")]
		public string code;

		[XmlElement("Label")]
		public string label;
	}
}
