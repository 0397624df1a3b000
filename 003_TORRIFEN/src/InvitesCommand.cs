/// <summary>
/// The invitations screen. Its screen is not in this tree, so it ends with Back and no
/// invitation is chosen.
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
