/// <summary>
/// Finds an opponent for a quick head-to-head game, for a Cashplay match when CreateCashplay was
/// called. Its screen is not in this tree, so it ends with Cancel and no versus panel.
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
}
