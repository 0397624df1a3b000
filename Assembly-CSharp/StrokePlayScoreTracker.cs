using UnityEngine;

/// <summary>
/// Adds up a stroke play scorecard hole by hole, for the whole round and for each half (front
/// and back nine). Holes are scored in order; on the back course the first hole is the first of
/// the back half. Par and distance count for every hole, the rest only once the hole has a score.
/// </summary>
public class StrokePlayScoreTracker : MonoBehaviour
{
	public int kHalfCourseCount
	{
		get { return 9; }
	}

	public int TotalScore { get { return frontTotalScore + backTotalScore; } }
	public int TotalPutts { get { return frontTotalPutts + backTotalPutts; } }
	public int TotalPars { get { return frontTotalPar + backTotalPar; } }
	public int TotalDistance { get { return frontTotalDistance + backTotalDistance; } }
	public int TotalFairways { get { return frontTotalFairWays + backTotalFairWays; } }
	public int TotalGreens { get { return frontTotalGreens + backTotalGreens; } }
	public int TotalAwarded { get { return frontTotalAwarded + backTotalAwarded; } }

	public int frontTotalScore { get; private set; }
	public int frontTotalPutts { get; private set; }
	public int frontTotalPar { get; private set; }
	public int frontTotalDistance { get; private set; }
	public int frontTotalFairWays { get; private set; }
	public int frontTotalGreens { get; private set; }
	public int frontTotalAwarded { get; private set; }

	public int backTotalScore { get; private set; }
	public int backTotalPutts { get; private set; }
	public int backTotalPar { get; private set; }
	public int backTotalDistance { get; private set; }
	public int backTotalFairWays { get; private set; }
	public int backTotalGreens { get; private set; }
	public int backTotalAwarded { get; private set; }

	private int holesScored;

	public void ScorePlayerHoleSession(PlayerHoleSession playerHoleSession, int par, int distance)
	{
		bool front = holesScored + (GameLogic.IsBackCourse ? kHalfCourseCount : 0) < kHalfCourseCount;
		holesScored++;
		if (front)
		{
			frontTotalPar += par;
			frontTotalDistance += distance;
		}
		else
		{
			backTotalPar += par;
			backTotalDistance += distance;
		}

		if (playerHoleSession.Score <= 0)
		{
			return;
		}
		int fairway = playerHoleSession.HitFairway ? 1 : 0;
		int green = playerHoleSession.GreenInRegulation ? 1 : 0;
		if (front)
		{
			frontTotalScore += playerHoleSession.Score;
			frontTotalPutts += playerHoleSession.PuttCount;
			frontTotalFairWays += fairway;
			frontTotalGreens += green;
			frontTotalAwarded += playerHoleSession.awardedScore;
		}
		else
		{
			backTotalScore += playerHoleSession.Score;
			backTotalPutts += playerHoleSession.PuttCount;
			backTotalFairWays += fairway;
			backTotalGreens += green;
			backTotalAwarded += playerHoleSession.awardedScore;
		}
	}
}
