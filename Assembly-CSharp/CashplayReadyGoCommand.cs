using System.Collections;
using TORRIFEN.DAO.CallRouter;

/// <summary>
/// Starts the ready-go tournament game of a Cashplay match. It ends at once: with PlayGame for a
/// joined tournament's match, else with Cancel.
/// </summary>
public class CashplayReadyGoCommand : TypedBaseCommand<CashplayReadyGoCommand>
{
	public enum Result
	{
		Cancel,
		PlayGame
	}

	public ReadyGoTournamentData tournament;
	public string matchId;
	public Result result = Result.Cancel;

	public static CashplayReadyGoCommand Create(BaseCommand parent, ReadyGoTournamentData tournament, string matchId)
	{
		CashplayReadyGoCommand command = Create(parent);
		command.tournament = tournament;
		command.matchId = matchId;
		return command;
	}

	protected override IEnumerator RunInternal()
	{
		if (tournament != null && matchId != null)
			result = Result.PlayGame;
		yield break;
	}
}
