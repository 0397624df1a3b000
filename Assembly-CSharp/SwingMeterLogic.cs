using UnityEngine;

/// <summary>
/// How far the avatar draws the club back for the power on the swing meter. The debug panel's
/// override only ever asks for no override, so the backswing always follows the power.
/// </summary>
public static class SwingMeterLogic
{
	public enum DebugMode
	{
		None
	}

	/// <summary>
	/// The shot's power (0 to 100) as a backswing from 0 to 1.
	/// </summary>
	public static float GetBackswingPosition(ShotParameters shotParameters)
	{
		return Mathf.Clamp01(shotParameters.Power / 100f);
	}

	public static void DebugOverride(DebugMode mode)
	{
	}
}
