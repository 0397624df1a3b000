namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// Where the player stands with a tournament.
	/// </summary>
	public enum PlayerTournamentStatus
	{
		NotEntered,
		Entered,
		Playing,
		Completed,
		Ineligible
	}
}
