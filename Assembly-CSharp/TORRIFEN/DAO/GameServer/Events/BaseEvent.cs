using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// An event the game server pushes to the player, told apart by its code.
	/// </summary>
	public class BaseEvent
	{
		[XmlAttribute("Code")]
		public EventCode code;
	}
}
