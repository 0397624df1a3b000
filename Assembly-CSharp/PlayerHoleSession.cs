/// <summary>
/// How one player played one hole: strokes, putts, fairway and green in regulation, the score
/// awarded for it, and for a skill challenge the distance and penalty (in hundredths).
/// </summary>
public class PlayerHoleSession
{
	public bool IsComplete;

	public int Score;

	public int PuttCount;

	public bool HitFairway;

	public bool GreenInRegulation;

	public int awardedScore;

	public int Distance;

	public int Penalty;
}
