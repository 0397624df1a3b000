using System.Collections;

/// <summary>
/// Finds an opponent for a quick head-to-head game, for a Cashplay match when CreateCashplay was
/// called. It ends at once with no versus panel: with PlayGame for a Cashplay match, whose opponent
/// Cashplay found, else with Cancel.
/// </summary>
public class CreateQuickMpGameCommand : TypedBaseCommand<CreateQuickMpGameCommand>
{
	public enum Result
	{
		Cancel,
		PlayGame
	}

	public MpGameIdentifier.HoleGroup holeGroup;
	public bool showVideoAds = true;
	public string cashplayMatchId;
	public Result result = Result.Cancel;
	public MPVersusPanel versusPanel;

	/// <summary>
	/// Makes the game the one of the given Cashplay match.
	/// </summary>
	public void CreateCashplay(string matchId)
	{
		cashplayMatchId = matchId;
	}

	protected override IEnumerator RunInternal()
	{
		if (cashplayMatchId != null)
			result = Result.PlayGame;
		yield break;
	}
}
