/// <summary>
/// The list of tournaments of one type. It ends with Back.
/// </summary>
public class TournamentSelectionCommand : TypedBaseCommand<TournamentSelectionCommand>
{
	public enum Result
	{
		Back,
		SignUp
	}

	public TORRIFEN.DAO.CallRouter.TournamentType type;
	public EventCalendarType eventType;

	public Result result = Result.Back;
}
