// Stand-in for the Vungle video-ad SDK (Vungle, VungleAndroid): after init an ad is cached in
// the next frame (onCachedAdAvailableEvent); displayAdvert plays the cached ad to its end
// (onAdEndedEvent) and the next ad is cached in the frame after.
using System;
using UnityEngine;

public static class Vungle
{
	public static event Action onAdEndedEvent;
	public static event Action onCachedAdAvailableEvent;

	private static bool cached;

	public static bool isAdvertAvailable()
	{
		return cached;
	}

	/// <summary>Plays the cached ad to its end; with no ad cached nothing is shown.</summary>
	public static void displayAdvert(bool allowClose)
	{
		if (!cached)
			return;
		cached = false;
		onAdEndedEvent?.Invoke();
		CacheNextAd();
	}

	internal static void Init()
	{
		if (!cached)
			CacheNextAd();
	}

	private static void CacheNextAd()
	{
		PluginMessages.Post(() =>
		{
			cached = true;
			onCachedAdAvailableEvent?.Invoke();
		});
	}
}

public static class VungleAndroid
{
	public static void init(string appId)
	{
		Vungle.Init();
	}
}
