/// <summary>
/// Kind of round: a skill challenge or stroke play.
/// </summary>
public enum GameType
{
	SkillChallenge,
	StrokePlay
}
