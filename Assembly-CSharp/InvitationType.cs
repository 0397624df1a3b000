/// <summary>
/// Kinds of game a player can be invited to.
/// </summary>
public enum InvitationType
{
	FRIENDLY,
	REMATCH,
	JALLEVIA
}
