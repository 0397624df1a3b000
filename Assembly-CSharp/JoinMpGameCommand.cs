/// <summary>
/// Joins the multiplayer game of an invitation. It ends with ExitToHome and no versus panel.
/// </summary>
public class JoinMpGameCommand : TypedBaseCommand<JoinMpGameCommand>
{
	public enum Result
	{
		ExitToHome
	}

	public string actorSessionId;
	public Result result = Result.ExitToHome;
	public MPVersusPanel versusPanel;

	public static JoinMpGameCommand Create(BaseCommand parent, string actorSessionId)
	{
		JoinMpGameCommand command = Create(parent);
		command.actorSessionId = actorSessionId;
		return command;
	}
}
