using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// Another player changed their friendship with the player; type holds a BuddyOpRequest.Type value.
	/// </summary>
	public class BuddyEvent : BaseEvent
	{
		[XmlAttribute("Type")]
		public int type;

		[XmlAttribute("UserId")]
		public string userId;
	}
}
