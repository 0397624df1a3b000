using TORRIFEN.DAO.CallRouter;

/// <summary>
/// The brackets of a bracket tournament. It ends with BACK.
/// </summary>
public class BracketsCommand : TypedBaseCommand<BracketsCommand>
{
	public enum Result
	{
		PLAY,
		SIGNUP,
		BACK
	}

	public BaseTournamentData tournamentData;
	public NavbarPanel navbarPanel;

	public Result result = Result.BACK;
}
