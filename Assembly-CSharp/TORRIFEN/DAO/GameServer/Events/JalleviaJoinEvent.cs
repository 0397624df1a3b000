using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// A player joined a Jallevia game.
	/// </summary>
	public class JalleviaJoinEvent : BaseEvent
	{
		[XmlAttribute("GsActorNr")]
		public int gsActorNr;

		[XmlAttribute("PlayerState")]
		public JalleviaActorState playerState;

		[XmlAttribute("UserId")]
		public string userId;

		[XmlAttribute("Username")]
		public string username;
	}
}
