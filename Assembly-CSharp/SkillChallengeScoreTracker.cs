using UnityEngine;

/// <summary>
/// Adds up a skill challenge scorecard over the holes it is given: distance to the pin, surface
/// penalty and score, all in hundredths as the holes carry them.
/// </summary>
public class SkillChallengeScoreTracker : MonoBehaviour
{
	public float TotalDistance { get; private set; }
	public float TotalPenalty { get; private set; }
	public float TotalScore { get; private set; }

	public void ScorePlayerHoleSession(PlayerHoleSession playerHoleSession)
	{
		TotalDistance += playerHoleSession.Distance;
		TotalPenalty += playerHoleSession.Penalty;
		TotalScore += playerHoleSession.Score;
	}
}
