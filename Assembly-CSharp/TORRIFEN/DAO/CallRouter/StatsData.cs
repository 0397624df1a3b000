namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// Base of the statistics a player has against others.
	/// </summary>
	public class StatsData
	{
	}
}
