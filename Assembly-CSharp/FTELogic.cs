/// <summary>
/// What the first-time experience has left to show or give.
/// </summary>
public static class FTELogic
{
	/// <summary>
	/// The menu tip follows a just-finished first-time round, until the tip has been seen.
	/// </summary>
	public static bool DisplayMenuFTETip
	{
		get { return FTEStatusManager.HasJustCompletedFTE && !PlayerProgression.GetCompleted(PlayerPrefsKey.MenuFTETip); }
	}

	public static bool HasBeenAwardedCoins
	{
		get { return PlayerProgression.GetCompleted(PlayerPrefsKey.FTECoinAwarded); }
	}
}
