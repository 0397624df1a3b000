/// <summary>
/// The weekly coins leaderboard.
/// </summary>
public static class CoinsLeaderboardPanel
{
	/// <summary>
	/// Parts of a division's leaderboard: players who move down, stay, or move up at the week's end.
	/// </summary>
	public enum LBRegion
	{
		Demotion,
		Stay,
		Promotion
	}
}
