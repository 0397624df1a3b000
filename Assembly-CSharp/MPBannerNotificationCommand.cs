/// <summary>
/// The banner for a multiplayer invitation. It ends with None.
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
