/*
 * Adds the player status, read as an attribute rather than an element.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.CallRouter
{
	public class PlayerSearchData : PlayerBaseData
	{
		[XmlAttribute("Status")]
		public PlayerStatus playerStatus;
	}
}
