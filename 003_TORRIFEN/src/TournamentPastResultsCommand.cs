using TORRIFEN.DAO.CallRouter;

/// <summary>
/// The past results of a kind of tournament. Its screen is not in this tree, so it ends at once.
/// </summary>
public class TournamentPastResultsCommand : TypedBaseCommand<TournamentPastResultsCommand>
{
	public enum PastResultsType
	{
		CountryClub,
		ReadyGo,
		Bracket,
		EventCalendar
	}

	public PastResultsType type;
	public CountryClubData clubData;
	public CC_NavbarPanel cc_navbarPanel;
	public NavbarPanel navbarPanel;
}
