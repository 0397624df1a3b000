using System.Collections.Generic;

/// <summary>
/// One player's part of a round: the player, their tee, one hole session per hole of the round,
/// the shot being set up and the round's stats.
/// </summary>
public class PlayerGameSession
{
	public Player Player;

	public string TeeId;

	/// <summary>
	/// Indexed in step with the game's HoleSessions.
	/// </summary>
	public List<PlayerHoleSession> HoleSessions = new List<PlayerHoleSession>();

	public ShotParameters ShotParameters = new ShotParameters();

	public SwingMeterParameters SwingMeterParameters = new SwingMeterParameters();

	public StrokePlayStats StrokePlayStats = new StrokePlayStats();

	public ExperiencePointStats ExperiencePointStats = new ExperiencePointStats();

	public bool usedCountryClubPass;

	/// <summary>
	/// Strokes over the completed holes.
	/// </summary>
	public int TotalScore
	{
		get
		{
			int total = 0;
			foreach (PlayerHoleSession holeSession in HoleSessions)
				if (holeSession.IsComplete)
					total += holeSession.Score;
			return total;
		}
	}
}
