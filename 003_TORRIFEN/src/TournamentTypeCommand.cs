/// <summary>
/// The tournament type choice of the event calendar. Its screen is not in this tree, so it ends
/// with Back.
/// </summary>
public class TournamentTypeCommand : TypedBaseCommand<TournamentTypeCommand>
{
	public EventCalendarType eventType;

	public TournamentHomeCommand.Result result = TournamentHomeCommand.Result.Back;
}
