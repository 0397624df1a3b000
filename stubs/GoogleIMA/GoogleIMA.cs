// Stand-in for the Google Interactive Media Ads plug-in (GoogleIMA, GoogleIMAManager): a request
// loads its ad at once (OnAdLoaded); StartAds plays the loaded ad to its end (OnAdCompleted).
using System;
using UnityEngine;

public static class GoogleIMA
{
	private static bool adReady;

	/// <summary>The ad tag URL of the last request.</summary>
	public static string requestedUrl;

	public static void RequestAd(string url)
	{
		requestedUrl = url;
		if (string.IsNullOrEmpty(url))
		{
			GoogleIMAManager.RaiseAdLoadedError("No ad tag URL");
			return;
		}
		adReady = true;
		GoogleIMAManager.RaiseAdLoaded();
	}

	public static bool IsAdReady()
	{
		return adReady;
	}

	/// <summary>Plays the loaded ad to its end; with none loaded the play fails.</summary>
	public static void StartAds()
	{
		if (!adReady)
		{
			GoogleIMAManager.RaiseAdPlayError("No ad loaded");
			return;
		}
		adReady = false;
		GoogleIMAManager.RaiseAdCompleted();
	}

	public static void UnloadAds()
	{
		adReady = false;
	}
}

/// <summary>The plug-in's event object; the game adds it to an object and listens to its static events.</summary>
public class GoogleIMAManager : MonoBehaviour
{
	public static event Action OnAdLoaded;
	public static event Action OnAdCompleted;
	public static event Action<string> OnAdLoadedError;
	public static event Action<string> OnAdPlayError;

	internal static void RaiseAdLoaded()
	{
		OnAdLoaded?.Invoke();
	}

	internal static void RaiseAdCompleted()
	{
		OnAdCompleted?.Invoke();
	}

	internal static void RaiseAdLoadedError(string error)
	{
		OnAdLoadedError?.Invoke(error);
	}

	internal static void RaiseAdPlayError(string error)
	{
		OnAdPlayError?.Invoke(error);
	}
}
