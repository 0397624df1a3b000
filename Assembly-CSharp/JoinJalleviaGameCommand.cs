/// <summary>
/// Joins the JalleVia game of an invitation. It ends with Cancel.
/// </summary>
public class JoinJalleviaGameCommand : TypedBaseCommand<JoinJalleviaGameCommand>
{
	public enum Result
	{
		Cancel,
		TG_Done
	}

	public string actorSessionId;
	public bool isInvited;
	public Result result = Result.Cancel;

	public static JoinJalleviaGameCommand Create(BaseCommand parent, string actorSessionId, bool isInvited)
	{
		JoinJalleviaGameCommand command = Create(parent);
		command.actorSessionId = actorSessionId;
		command.isInvited = isInvited;
		return command;
	}
}
