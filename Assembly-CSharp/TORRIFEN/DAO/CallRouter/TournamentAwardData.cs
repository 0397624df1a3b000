namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// An award earned in a tournament.
	/// </summary>
	public class TournamentAwardData : PlayerAwardData
	{
	}
}
