namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// How a tournament's cut is made; the cut's value is a percentage, a count of players or a
	/// number of shots.
	/// </summary>
	public enum CutlineType
	{
		TopPercent,
		TopPercentAndTies,
		TopPlayers,
		TopPlayersAndTies,
		WithinShotsOfLeader
	}
}
