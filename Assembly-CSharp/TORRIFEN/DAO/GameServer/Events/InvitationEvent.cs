using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// Another player invited the player to a game: the game's actor session and its kind.
	/// </summary>
	public class InvitationEvent : BaseEvent
	{
		[XmlAttribute("ActorSessionId")]
		public string actorSessionId;

		[XmlAttribute("InvitationType")]
		public InvitationType invitationType;

		[XmlAttribute("QuitReason")]
		public GameResultReason quitReason;
	}
}
