using TORRIFEN.DAO.GameServer.Events;

/// <summary>
/// The notification for a turf war state change or a club clash event. Its screen is not in this
/// tree, so it ends with None.
/// </summary>
public class ClashNotificationCommand : TypedBaseCommand<ClashNotificationCommand>
{
	public enum Result
	{
		None,
		PlayClashGame,
		EnterCoinGameScreen
	}

	public TurfWarData data;
	public ClubClashEvent clashEvent;

	public Result result = Result.None;

	public static ClashNotificationCommand Create(BaseCommand parent, TurfWarData data)
	{
		ClashNotificationCommand command = Create(parent);
		command.data = data;
		return command;
	}

	public static ClashNotificationCommand Create(BaseCommand parent, ClubClashEvent clashEvent)
	{
		ClashNotificationCommand command = Create(parent);
		command.clashEvent = clashEvent;
		return command;
	}
}
