namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// One prize of a tournament.
	/// </summary>
	public class TournamentPrizeData
	{
	}
}
