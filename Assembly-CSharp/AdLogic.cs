using System.Collections.Generic;

/// <summary>
/// What the ad requests are told about the player, and when the between-nines advert plays.
/// </summary>
public static class AdLogic
{
	private const int kBackNineFirstHoleIndex = 9;

	/// <summary>
	/// The player's level and membership tier, and the platform.
	/// </summary>
	public static Dictionary<string, string> GetTargetingData()
	{
		Dictionary<string, string> data = new Dictionary<string, string>();
		Player player = PlayerLogic.CurrentPlayer;
		if (player != null)
		{
			data["level"] = player.Level.ToString();
			data["tier"] = player.Tier.ToString();
		}
		data["platform"] = TORRIFENUtilities.GetPlatform();
		return data;
	}

	/// <summary>
	/// True at the turn of an 18-hole round: the round is on its tenth hole.
	/// </summary>
	public static bool ShouldShowBackNineInterstitial()
	{
		GameSession gameSession = ClientSession.instance.activeGameSession;
		return gameSession != null && gameSession.courseMode == CourseMode.Full && gameSession.currentHoleIndex == kBackNineFirstHoleIndex;
	}
}
