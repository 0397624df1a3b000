/*
 * Reads the server's join report from the event element's XML attributes: which actor joined, the
 * moderator actor, the state reported, the user's id and name, and whether invited.
 */
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// A player joined the game.
	/// </summary>
	public class JoinEvent : BaseEvent
	{
		[XmlAttribute("SourceActorNum")]
		public int sourceActorNum;

		[XmlAttribute("ModeratorActorNum")]
		public int moderatorActorNum;

		[XmlAttribute("Status")]
		public NeutronActorState status;

		[XmlAttribute("UserId")]
		public string userId;

		[XmlAttribute("Username")]
		public string username;

		[XmlAttribute("IsInvited")]
		public bool isInvited;
	}
}
