using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Prompts the main menu raises by itself.
/// </summary>
public static class MainMenuLogic
{
	private const string kLastJoinClubPromptKey = "mainmenu.lastJoinClubPrompt";

	/// <summary>
	/// A player outside any club is asked to join one at most once per the config's
	/// hoursBetweenClubRequest (a negative value turns the prompt off). Answering true counts as
	/// showing the prompt.
	/// </summary>
	public static bool ShouldDisplayJoinClubDialogInMainScreen()
	{
		int hoursBetween = MobileConfigRepository.instance.MobileConfigVars.settings.hoursBetweenClubRequest;
		if (hoursBetween < 0 || CCLogic.IsInClub())
			return false;

		string last = PlayerPrefs.GetString(kLastJoinClubPromptKey, string.Empty);
		DateTime now = DateTime.UtcNow;
		if (last.Length > 0 && now - DateTime.Parse(last, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) < TimeSpan.FromHours(hoursBetween))
			return false;

		PlayerPrefs.SetString(kLastJoinClubPromptKey, now.ToString("o", CultureInfo.InvariantCulture));
		return true;
	}
}
