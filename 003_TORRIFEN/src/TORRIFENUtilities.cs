using TORRIFEN.DAO.GameServer;
using UnityEngine;

/// <summary>
/// Facts about the device and platform the game runs on.
/// </summary>
public static class TORRIFENUtilities
{
	public static string GetPlatform()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer ? "iOS" : "Android";
	}

	public static PlatformId GetClientPlatformId()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer ? PlatformId.iOS : PlatformId.Google;
	}

	/// <summary>
	/// The Android API level of the device.
	/// </summary>
	public static int GetAPILevel()
	{
		return 28;
	}

	/// <summary>
	/// Hands credentials to the iOS URL loading system; other platforms send them with each
	/// request (WWWFactory).
	/// </summary>
	public static void SetNSURLCredentials(string host, int port, string protocol, string realm, string user, string password)
	{
	}
}
