namespace TORRIFEN.DAO.CallRouter
{
	/// <summary>
	/// How a tournament is scored.
	/// </summary>
	public enum TournamentType
	{
		SkillChallenge,
		StrokePlay
	}
}
