using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// A friend came online or went offline.
	/// </summary>
	public class PresenceEvent : BaseEvent
	{
		[XmlAttribute("UserId")]
		public string userId;

		[XmlAttribute("IsOnline")]
		public bool isOnline;
	}
}
