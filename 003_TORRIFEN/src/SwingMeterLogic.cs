using UnityEngine;

/// <summary>
/// How far the avatar draws the club back for the power on the swing meter, with a debug
/// override that fixes the backswing.
/// </summary>
public static class SwingMeterLogic
{
	public enum DebugMode
	{
		None,
		FullBackswing
	}

	private static DebugMode debugMode = DebugMode.None;

	/// <summary>
	/// The shot's power (0 to 100) as a backswing from 0 to 1.
	/// </summary>
	public static float GetBackswingPosition(ShotParameters shotParameters)
	{
		switch (debugMode)
		{
			case DebugMode.FullBackswing:
				return 1f;
			default:
				return Mathf.Clamp01(shotParameters.Power / 100f);
		}
	}

	public static void DebugOverride(DebugMode mode)
	{
		debugMode = mode;
	}
}
