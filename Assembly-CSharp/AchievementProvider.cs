/// <summary>
/// The platform's achievement service and the views it can show.
/// </summary>
public class AchievementProvider
{
	public enum VIEW
	{
		ACHIEVEMENTS,
		LEADERBOARD
	}
}
