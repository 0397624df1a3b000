/// <summary>
/// The kind of tournament round a game is played as; None for a game outside tournaments.
/// </summary>
public enum TournamentRoundType
{
	None,
	Tournament,
	CountryClubTournament,
	ReadyGo,
	Bracket
}
