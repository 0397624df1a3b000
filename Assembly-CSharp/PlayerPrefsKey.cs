/// <summary>
/// Names of the PlayerPrefs and progression keys shared between classes.
/// </summary>
public static class PlayerPrefsKey
{
	public const string AppearanceUnlockTip = "tip.blip.appearanceUnlockTip";
	public const string SawBonusBlip = "tip.blip.bonus";
	public const string FTECoinAwarded = "tip.fte.coinAwarded";
	public const string MenuFTETip = "tip.fte.menuTip";

	/// <summary>
	/// The progression keys that were kept only on the device before progression moved to the
	/// server.
	/// </summary>
	public static readonly string[] PlayerProgressionMigrate_V1 = { AppearanceUnlockTip, SawBonusBlip, FTECoinAwarded, MenuFTETip };

	public static string GetCoinRoomEndGamePromptHidden(string promptId)
	{
		return "coingame.endGamePrompt.hidden." + promptId;
	}

	public static string GetCoinRoomEndGamePromptViews(string promptId)
	{
		return "coingame.endGamePrompt.views." + promptId;
	}
}
