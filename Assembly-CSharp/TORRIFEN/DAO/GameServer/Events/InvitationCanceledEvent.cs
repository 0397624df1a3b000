namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// An invitation to a game ended before the player took it up; quitReason tells why.
	/// </summary>
	public class InvitationCanceledEvent : InvitationEvent
	{
	}
}
