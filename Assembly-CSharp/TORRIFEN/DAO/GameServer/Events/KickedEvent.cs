using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// A player was removed from the game.
	/// </summary>
	public class KickedEvent : BaseEvent
	{
		[XmlAttribute("SourceActorNum")]
		public int sourceActorNum;

		[XmlAttribute("ModeratorActorNum")]
		public int moderatorActorNum;
	}
}
