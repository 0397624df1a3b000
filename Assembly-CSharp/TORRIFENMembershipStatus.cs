/// <summary>
/// Whether the player holds a TORRIFEN membership.
/// </summary>
public enum TORRIFENMembershipStatus
{
	None,
	Plus
}
