using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// A player left the game.
	/// </summary>
	public class QuitEvent : BaseEvent
	{
		[XmlAttribute("SourceActorNum")]
		public int sourceActorNum;

		[XmlAttribute("ModeratorActorNum")]
		public int moderatorActorNum;
	}
}
