/// <summary>
/// Whether a player is online, and where.
/// </summary>
public enum PlayerStatus
{
	Offline,
	Online,
	InGame
}
