using TORRIFEN.DAO.GameServer.Events;

/// <summary>
/// Opens the clash notification for a turf war state change (data) or for a club clash event
/// (clashEvent); the other field stays null.
/// </summary>
public class ClashNotificationEndDeepLink : DeepLink
{
	public TurfWarData data;
	public ClubClashEvent clashEvent;

	public ClashNotificationEndDeepLink(TurfWarData data)
	{
		this.data = data;
	}

	public ClashNotificationEndDeepLink(ClubClashEvent clashEvent)
	{
		this.clashEvent = clashEvent;
	}
}
