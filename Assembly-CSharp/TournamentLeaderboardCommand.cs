using TORRIFEN.DAO.CallRouter;

/// <summary>
/// The full leaderboard of the selected tournament for the player's tier. It ends at once.
/// </summary>
public class TournamentLeaderboardCommand : TypedBaseCommand<TournamentLeaderboardCommand>
{
	public BaseTournamentData selectedTournament;
	public CC_NavbarPanel cc_navbarPanel;
	public TournamentType type;
	public string tier;
}
