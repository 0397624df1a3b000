using TORRIFEN.DAO.CallRouter;

/// <summary>
/// The past results of a kind of tournament. It ends at once.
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
