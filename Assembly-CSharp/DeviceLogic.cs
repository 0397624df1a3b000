using UnityEngine;

/// <summary>
/// Facts about the kind of device the game runs on.
/// </summary>
public static class DeviceLogic
{
	/// <summary>
	/// True on phones and tablets (Android, iOS); false in desktop builds.
	/// </summary>
	public static bool IsMobileBuild
	{
		get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
	}
}
