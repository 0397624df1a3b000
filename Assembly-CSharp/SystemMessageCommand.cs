/// <summary>
/// Shows the system messages, or only the urgent ones. It ends at once.
/// </summary>
public class SystemMessageCommand : TypedBaseCommand<SystemMessageCommand>
{
	public bool urgentMessagesOnly;
}
