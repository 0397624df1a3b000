/// <summary>
/// The head-to-head game setup, opened as its deep link says. It ends with None, no versus panel,
/// and the caller leaves through exitLink.
/// </summary>
public class CreateMPGameCommand : TypedBaseCommand<CreateMPGameCommand>
{
	public enum Result
	{
		None,
		PlayGame,
		JoinInvitedGame,
		Proshop,
		CountryClub
	}

	public Result result = Result.None;
	public MPVersusPanel versusPanel;
	public CreateMPGameDeepLink.ExitLink exitLink;
	public bool playFriends;
	public bool isFTE;

	public static CreateMPGameCommand Create(BaseCommand parent, CreateMPGameDeepLink link)
	{
		CreateMPGameCommand command = Create(parent);
		command.exitLink = link.exitLink;
		command.playFriends = link.playFriends;
		command.isFTE = link.isFTE;
		return command;
	}
}
