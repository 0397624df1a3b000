using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// A player in the game became inactive.
	/// </summary>
	public class DeactivateEvent : BaseEvent
	{
		[XmlAttribute("SourceActorNum")]
		public int sourceActorNum;

		[XmlAttribute("ModeratorActorNum")]
		public int moderatorActorNum;
	}
}
