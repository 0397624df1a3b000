/// <summary>
/// The tournament type choice of the event calendar. It ends with Back.
/// </summary>
public class TournamentTypeCommand : TypedBaseCommand<TournamentTypeCommand>
{
	public EventCalendarType eventType;

	public TournamentHomeCommand.Result result = TournamentHomeCommand.Result.Back;
}
