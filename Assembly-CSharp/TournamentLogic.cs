using System.Collections.Generic;
using TORRIFEN.DAO.CallRouter;

/// <summary>
/// Tournament data fetched this session, by tournament id, so screens opened again show it
/// without asking the server.
/// </summary>
public static class TournamentLogic
{
	public static Dictionary<string, GetTournamentLeaderboardExtRequest.TournamentLeaderboardData> tournamentLeaderboardDataMap = new Dictionary<string, GetTournamentLeaderboardExtRequest.TournamentLeaderboardData>();

	public static Dictionary<string, TournamentDataExpanded> tournamentLeaderboardDetailsMap = new Dictionary<string, TournamentDataExpanded>();

	public static Dictionary<string, TournamentDataExpanded> tournamentDetailsDataMap = new Dictionary<string, TournamentDataExpanded>();

	public static Dictionary<string, ReadyGoTournamentData> activeReadyGoDetailsDataMap = new Dictionary<string, ReadyGoTournamentData>();

	public static Dictionary<string, BracketTournamentData> activeBracketDetailsDataMap = new Dictionary<string, BracketTournamentData>();

	/// <summary>
	/// The tournament a deep link asked to open, until its details screen has shown it.
	/// </summary>
	public static BaseTournamentData deepLinkTournament { get; set; }

	/// <summary>
	/// The tournament's details, or null before they are fetched.
	/// </summary>
	public static TournamentDataExpanded GetTournamentDetails(string tournamentId)
	{
		TournamentDataExpanded details;
		tournamentDetailsDataMap.TryGetValue(tournamentId, out details);
		return details;
	}
}
