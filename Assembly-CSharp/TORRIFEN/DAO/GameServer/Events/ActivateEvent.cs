using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// A player in the game became active.
	/// </summary>
	public class ActivateEvent : BaseEvent
	{
		[XmlAttribute("SourceActorNum")]
		public int sourceActorNum;

		[XmlAttribute("IsInvited")]
		public bool isInvited;

		[XmlAttribute("ModeratorActorNum")]
		public int moderatorActorNum;
	}
}
