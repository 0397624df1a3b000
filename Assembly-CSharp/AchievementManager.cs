using UnityEngine;

/// <summary>
/// Opens the platform's achievement and leaderboard views, when platform sign-in is enabled.
/// </summary>
public class AchievementManager
{
	public static AchievementManager instance { get; } = new AchievementManager();

	public void ShowView(AchievementProvider.VIEW view)
	{
		if (!MobileConfigRepository.instance.MobileConfigVars.googlePlayDef.authenticationEnabled)
			return;
		Debug.Log("AchievementManager: show " + view);
	}
}
