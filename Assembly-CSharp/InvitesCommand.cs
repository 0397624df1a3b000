/// <summary>
/// The invitations screen. It ends with Back and no invitation chosen.
/// </summary>
public class InvitesCommand : TypedBaseCommand<InvitesCommand>
{
	public enum STATE
	{
		Back,
		JoinGame
	}

	public STATE Substate = STATE.Back;

	/// <summary>
	/// The invitation chosen to join; set with JoinGame.
	/// </summary>
	public Invitation invitation;
}
