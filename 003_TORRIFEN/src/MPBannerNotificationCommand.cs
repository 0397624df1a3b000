/// <summary>
/// The banner for a multiplayer invitation. Its banner is not in this tree, so it ends with None.
/// </summary>
public class MPBannerNotificationCommand : TypedBaseCommand<MPBannerNotificationCommand>
{
	public enum Result
	{
		None,
		OpenInvite
	}

	public Invitation invitation;

	public Result result = Result.None;

	public static MPBannerNotificationCommand Create(BaseCommand parent, Invitation invitation)
	{
		MPBannerNotificationCommand command = Create(parent);
		command.invitation = invitation;
		return command;
	}
}
