/// <summary>
/// The custom club set of the week with the given id. It ends at once.
/// </summary>
public class SetOfTheWeekCommand : TypedBaseCommand<SetOfTheWeekCommand>
{
	public string setId;

	public static SetOfTheWeekCommand Create(BaseCommand parent, string setId)
	{
		SetOfTheWeekCommand command = Create(parent);
		command.setId = setId;
		return command;
	}
}
