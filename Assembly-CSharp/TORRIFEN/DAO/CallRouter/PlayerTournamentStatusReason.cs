namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// Why the player has the tournament status they have.
	/// </summary>
	public enum PlayerTournamentStatusReason
	{
		None,
		TierTooLow,
		LevelTooLow,
		NotClubMember,
		TournamentFull,
		TournamentClosed
	}
}
