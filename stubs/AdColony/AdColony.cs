// Stand-in for the AdColony video-ad SDK (AdColony, AdColonyAd): Configure makes a video
// available in each zone it names and reports it through OnAdAvailabilityChange; ShowVideoAd
// plays the zone's video to its end, and the zone has its next video at once.
using System;
using System.Collections.Generic;

public static class AdColony
{
	public static event Action OnVideoStarted;
	public static event Action<bool> OnVideoFinished;
	public static event Action<AdColonyAd> OnVideoFinishedWithInfo;
	public static event Action<bool, string> OnAdAvailabilityChange;

	private static readonly HashSet<string> zones = new HashSet<string>();

	public static void Configure(string version, string appId, string[] zoneIds)
	{
		foreach (string zoneId in zoneIds)
		{
			zones.Add(zoneId);
			OnAdAvailabilityChange?.Invoke(true, zoneId);
		}
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return zoneId != null && zones.Contains(zoneId);
	}

	/// <summary>Plays the zone's video to its end; a zone that Configure did not name shows nothing.</summary>
	public static void ShowVideoAd(string zoneId)
	{
		bool shown = IsVideoAvailable(zoneId);
		if (shown)
			OnVideoStarted?.Invoke();
		OnVideoFinished?.Invoke(shown);
		OnVideoFinishedWithInfo?.Invoke(new AdColonyAd(zoneId, shown));
	}
}

/// <summary>The video a zone played.</summary>
public class AdColonyAd
{
	private readonly string zoneId;
	private readonly bool shown;

	internal AdColonyAd(string zoneId, bool shown)
	{
		this.zoneId = zoneId;
		this.shown = shown;
	}

	public string toString()
	{
		return "AdColonyAd zone " + zoneId + (shown ? " shown" : " not shown");
	}
}
