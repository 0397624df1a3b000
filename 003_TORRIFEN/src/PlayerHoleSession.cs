/// <summary>
/// How one player played one hole: strokes, putts, fairway and green in regulation, and the score
/// awarded for it.
/// </summary>
public class PlayerHoleSession
{
	public bool IsComplete;

	public int Score;

	public int PuttCount;

	public bool HitFairway;

	public bool GreenInRegulation;

	public int awardedScore;
}
