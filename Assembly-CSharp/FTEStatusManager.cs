using System.Collections;

/// <summary>
/// Where the player is in the first-time experience (the guided training round). The training
/// command sets these as the player moves through it.
/// </summary>
public static class FTEStatusManager
{
	public enum FTEMode
	{
		Swing,
		Putting
	}

	public static bool isFTE { get; set; }

	public static FTEMode CurrentMode { get; set; }

	public static bool HasJustCompletedFTE { get; set; }

	/// <summary>
	/// Records that the first-time coins were awarded, on the device and then on the server.
	/// </summary>
	public static IEnumerator SetFTECoinCompleted(BaseCommand parent)
	{
		PlayerProgression.SetCompleted(PlayerPrefsKey.FTECoinAwarded);
		SetPlayerMobileProgressionCommand command = SetPlayerMobileProgressionCommand.Create(parent, new[] { PlayerPrefsKey.FTECoinAwarded });
		yield return command.RunAndWait();
		command.Destroy();
	}
}
