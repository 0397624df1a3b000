/// <summary>
/// Shows the system messages, or only the urgent ones. Its screen is not in this tree, so it
/// ends at once.
/// </summary>
public class SystemMessageCommand : TypedBaseCommand<SystemMessageCommand>
{
	public bool urgentMessagesOnly;
}
