/// <summary>
/// An invitation from another player to a game: what happened to it (type), what kind of game it
/// is, and the game session the player would join.
/// </summary>
public class Invitation
{
	public enum Type
	{
		Invite_Client,
		Expired
	}

	public Type type;

	public InvitationType invitationType;

	public string actorSessionId;

	/// <summary>
	/// Why the invitation ended, sent back to the server when it expires.
	/// </summary>
	public TORRIFEN.DAO.GameServer.GameResultReason quitReason;

	public bool isRematch()
	{
		return invitationType == InvitationType.REMATCH;
	}

	public bool isJalleviaInvite()
	{
		return invitationType == InvitationType.JALLEVIA;
	}
}
