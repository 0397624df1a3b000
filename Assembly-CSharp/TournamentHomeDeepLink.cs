/// <summary>
/// Holds options for the tournament home: a link type, an event calendar type, a panel to return
/// to, and whether to return to main on exit.
/// </summary>
public class TournamentHomeDeepLink : DeepLink
{
    public TournamentHomeCommand.DeepLink type;
    /// <summary>
    /// The constructor never assigns this, so it stays CountryClubs unless an object initializer
    /// sets it.
    /// </summary>
    public EventCalendarType eventType = EventCalendarType.CountryClubs;
    public TournamentHomeCommand.ReturnPanel returnPanel;
    public bool returnToMainOnExit;

    public TournamentHomeDeepLink(TournamentHomeCommand.ReturnPanel returnPanel = TournamentHomeCommand.ReturnPanel.Home, TournamentHomeCommand.DeepLink t = TournamentHomeCommand.DeepLink.None, bool returnToMainOnExit = false)
    {
        this.type = t;
        this.returnPanel = returnPanel;
        this.returnToMainOnExit = returnToMainOnExit;
    }

    /// <summary>
    /// Builds a link with the default return settings, Home and no return to main, then sets type
    /// to CountryClub in the initializer; the eventType assignment repeats the field's default.
    /// </summary>
    public static TournamentHomeDeepLink CountryClubTournaments()
    {
        return new TournamentHomeDeepLink(TournamentHomeCommand.ReturnPanel.Home, TournamentHomeCommand.DeepLink.None, false)
        {
            type = TournamentHomeCommand.DeepLink.CountryClub,
            eventType = EventCalendarType.CountryClubs
        };
    }
}
