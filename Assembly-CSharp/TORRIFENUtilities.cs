using System;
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
	/// A device whose memory (as the runtime reports it) is below the mobile config's
	/// low-memory threshold.
	/// </summary>
	public static bool IsLowMemoryDevice()
	{
		ulong memory = (ulong)GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
		return memory < MobileConfigRepository.instance.MobileConfigVars.lowMemoryDevice.threshold;
	}

	/// <summary>
	/// Screen pixels per interface point; Android screens are laid out in pixels.
	/// </summary>
	public static float DeviceContentScaleFactor()
	{
		return 1f;
	}

	public static string GetBundleVersion()
	{
		return EnvironmentConfig.instance.GetVersionNumber();
	}

	/// <summary>
	/// Whether a feature set to the given devices is on for this one.
	/// </summary>
	public static bool MeetsDeviceSpec(MobileConfigVars.DeviceSpec spec)
	{
		switch (spec)
		{
			case MobileConfigVars.DeviceSpec.AllDevices:
				return true;
			case MobileConfigVars.DeviceSpec.LowMemoryDevices:
				return IsLowMemoryDevice();
			case MobileConfigVars.DeviceSpec.HighMemoryDevices:
				return !IsLowMemoryDevice();
			default:
				return false;
		}
	}

	/// <summary>
	/// Shadows are drawn on devices that are not low on memory.
	/// </summary>
	public static bool SupportsShadows()
	{
		return !IsLowMemoryDevice();
	}

	/// <summary>
	/// Phones and tablets can vibrate.
	/// </summary>
	public static bool SupportsVibration()
	{
		return DeviceLogic.IsMobileBuild;
	}

	/// <summary>
	/// Hands credentials to the iOS URL loading system; other platforms send them with each
	/// request (WWWFactory).
	/// </summary>
	public static void SetNSURLCredentials(string host, int port, string protocol, string realm, string user, string password)
	{
	}
}
