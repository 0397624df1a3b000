using UnityEngine;

/// <summary>
/// Real-money matches through the Cashplay SDK.
/// </summary>
public static class CashplayLogic
{
	/// <summary>
	/// The Cashplay SDK ships for Android only.
	/// </summary>
	public static bool CashplayEnabled()
	{
		return Application.platform == RuntimePlatform.Android;
	}
}
