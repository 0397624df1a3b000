/// <summary>
/// Holds options for opening country clubs: where to exit to and which initial display to use, or
/// only the club rental flag.
/// </summary>
public class CountryClubsDeepLink : DeepLink
{
    public enum ExitLink
    {
        Home,
        PlayMenu
    }

    public CountryClubCommand.InitDisplay initDisplay;
    public ExitLink exitLink;
    public bool clubRental;

    public CountryClubsDeepLink(ExitLink exit = ExitLink.Home, CountryClubCommand.InitDisplay display = CountryClubCommand.InitDisplay.Normal)
    {
        this.exitLink = exit;
        this.initDisplay = display;

    }
    
    /// <summary>
    /// This constructor leaves exitLink at its zero value (Home) and initDisplay at its enum's
    /// default value.
    /// </summary>
    public CountryClubsDeepLink(bool clubRental)
    {
        this.clubRental = clubRental;
    }

}
