namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// A scheduled tournament, as the tournament lists give it.
	/// </summary>
	public class TournamentData : BaseTournamentData
	{
	}
}
