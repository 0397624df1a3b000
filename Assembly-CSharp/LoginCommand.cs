/// <summary>
/// The log-in screen used to bind or switch an account from the settings. It ends with CANCELLED
/// and the player stays logged in as before.
/// </summary>
public class LoginCommand : TypedBaseCommand<LoginCommand>
{
	public enum LogUserResult
	{
		LOGOFF,
		CANCELLED
	}

	public bool allowCancel;
	public bool logoff;

	public LogUserResult logoffResult = LogUserResult.CANCELLED;

	public static LoginCommand Create(BaseCommand parent, bool allowCancel, bool logoff)
	{
		LoginCommand command = Create(parent);
		command.allowCancel = allowCancel;
		command.logoff = logoff;
		return command;
	}
}
