using UnityEngine;

/// <summary>
/// One hole's row on a skill challenge scorecard: its number, the distance to the pin, the
/// penalty and the score, shown from hundredths with up to two decimals.
/// </summary>
public class SkillChallengeScoreEntry : MonoBehaviour
{
	public UILabel holeNumber;
	public UILabel distance;
	public UILabel penalty;
	public UILabel score;

	public void Init(int holeIndex, PlayerHoleSession playerHoleSession)
	{
		holeNumber.text = (holeIndex + 1).ToString();
		distance.text = SkillChallengeScorecardEntry.NumberToDecimalString(playerHoleSession.Distance);
		penalty.text = SkillChallengeScorecardEntry.NumberToDecimalString(playerHoleSession.Penalty);
		score.text = SkillChallengeScorecardEntry.NumberToDecimalString(playerHoleSession.Score);
	}
}
