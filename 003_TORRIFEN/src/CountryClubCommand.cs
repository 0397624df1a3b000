/// <summary>
/// The country club screen, opened as its deep link says. Its screen is not in this tree, so it
/// ends with no onward link (deepLink None) and the caller leaves through exitLink.
/// </summary>
public class CountryClubCommand : TypedBaseCommand<CountryClubCommand>
{
	/// <summary>
	/// The tab the club screen opens on.
	/// </summary>
	public enum InitDisplay
	{
		Normal,
		Turfwar
	}

	/// <summary>
	/// Where the player goes on from the club screen.
	/// </summary>
	public enum DeepLink
	{
		None,
		Tournaments,
		PlayClashEvent,
		TurfWarGame,
		CountryClub
	}

	public DeepLink deepLink = DeepLink.None;
	public InitDisplay initDisplay;
	public CountryClubsDeepLink.ExitLink exitLink;
	public bool clubRental;

	public static CountryClubCommand Create(BaseCommand parent, CountryClubsDeepLink link)
	{
		CountryClubCommand command = Create(parent);
		command.initDisplay = link.initDisplay;
		command.exitLink = link.exitLink;
		command.clubRental = link.clubRental;
		return command;
	}
}
