/// <summary>
/// The round statistics the scorecards show: the local player's, and in a two-player match the
/// other player's.
/// </summary>
public static class StatsLogic
{
	public static GameSession GameSession
	{
		get { return ClientSession.instance.activeGameSession; }
	}

	public static PlayerGameSession LocalPlayerStats
	{
		get { return GameLogic.LocalMultiplayerSession(); }
	}

	public static PlayerGameSession RemotePlayerStats
	{
		get { return GameLogic.RemoteMultiplayerSessionFor2GameMatch(); }
	}

	public static StrokePlayStats StrokePlayStats
	{
		get { return LocalPlayerStats.StrokePlayStats; }
	}

	public static int TotalScore
	{
		get { return LocalPlayerStats.TotalScore; }
	}
}
