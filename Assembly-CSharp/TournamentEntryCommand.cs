using TORRIFEN.DAO.CallRouter;

/// <summary>
/// The entry screen of the selected tournament. It ends with BACK and the tournament unchanged.
/// </summary>
public class TournamentEntryCommand : TypedBaseCommand<TournamentEntryCommand>
{
	public enum Result
	{
		PLAY,
		SIGNUP,
		BACK
	}

	public BaseTournamentData selectedTournament { get; set; }

	public Result result = Result.BACK;
}
