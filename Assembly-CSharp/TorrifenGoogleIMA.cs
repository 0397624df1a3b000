/*
 * A lazily created singleton component that requests and plays video ads through GoogleIMA, gated
 * by remote config and by the device's memory class. StartSdk builds the ad tag URL from config
 * and targeting data and requests an ad. The loaded callback moves state from NoVideo to HasVideo.
 * ShowVideo sets WatchingVideo and yields until the completed callback, or an error through
 * StopSdk, returns the state to NoVideo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TorrifenGoogleIMA : MonoBehaviour
{
	private enum State
	{
		NoVideo,
		HasVideo,
		WatchingVideo
	}

	private static TorrifenGoogleIMA _instance;
	/// <summary>
	/// The first access creates the component under the scene object named "_Globals", which must
	/// exist at that point.
	/// </summary>
	public static TorrifenGoogleIMA instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = TorrifenGoogleIMA.Create();
			}
			return _instance;
		}
	}

	private static MobileConfigVars.GoogleIMA config
	{

		get
		{
			return MobileConfigRepository.instance.MobileConfigVars.googleIMA;
		}
	}

	private static bool isEnabled
	{
		get
		{
			return config != null && MeetsDeviceSpec(config.isEnabledOn);
		}
	}

	private State state;

	/// <summary>
	/// Maps the config's device spec to a yes/no answer using the low-memory check; an unknown
	/// value logs an error and counts as false.
	/// </summary>
	private static bool MeetsDeviceSpec(MobileConfigVars.DeviceSpec deviceSpec)
	{
		switch (deviceSpec)
		{
			case MobileConfigVars.DeviceSpec.NoDevices:
				return false;
			case MobileConfigVars.DeviceSpec.LowMemoryDevices:
				return TORRIFENUtilities.IsLowMemoryDevice();
			case MobileConfigVars.DeviceSpec.HighMemoryDevices:
				return !TORRIFENUtilities.IsLowMemoryDevice();
			case MobileConfigVars.DeviceSpec.AllDevices:
				return true;
			default:
				DebugUtils.LogError("Unknown device spec: " + deviceSpec);
				return false;
		}
	}

	private static TorrifenGoogleIMA Create()
	{
		GameObject globals = GameObject.Find("_Globals");
		GameObject imaObj = new GameObject();

		imaObj.transform.parent = globals.transform;
		imaObj.AddComponent<GoogleIMAManager>();
		TorrifenGoogleIMA googleIMA = imaObj.AddComponent<TorrifenGoogleIMA>();
		return googleIMA;
	}

	private void Awake()
	{
		GoogleIMAManager.OnAdLoaded += HandleGoogleLoadedEvent;
		GoogleIMAManager.OnAdCompleted += HandleGoogleCompletedEvent;
		GoogleIMAManager.OnAdLoadedError += HandleGoogleLoadErrorEvent;
		GoogleIMAManager.OnAdPlayError += HandleGooglePlayErrorEvent;
	}

	public void NotifyConfigLoaded()
	{
		if (isEnabled)
		{
 			StartSdk();
		}
	}

	public void PrepareVideo()
	{
		if (!isEnabled)
		{
			return;
		}
		
		StartSdk();
	}

	public void SuspendVideo()
	{
		StopSdk();
	}

	public IEnumerator WaitForVideoRequest()
	{
		// Ends when state leaves NoVideo or the timeout passes; for example, a 5-second timeout
		// gives at most about 20 checks, 0.25 seconds apart.
		float timeout = Time.realtimeSinceStartup + config.videoRequestTimeoutSeconds;

		while (state == State.NoVideo && Time.realtimeSinceStartup < timeout)
		{
			yield return new WaitForSeconds(0.25f);
		}
	}

	public bool IsVideoReady()
	{
		return GoogleIMA.IsAdReady();
	}

	/// <summary>
	/// Returns at once if no ad is ready; otherwise it yields every frame until a completed or
	/// play-error callback clears WatchingVideo.
	/// </summary>
	public IEnumerator ShowVideo(bool allowClose = false)
	{
		if (GoogleIMA.IsAdReady())
		{

			state = State.WatchingVideo;
			GoogleIMA.StartAds();
			while (state == State.WatchingVideo)
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// Returns an empty string when AdConfig has no instance, which makes StartSdk skip the
	/// request. Otherwise it fills [adunit] with a placement's ad tag and [targetparam] with the
	/// encoded targeting pairs.
	/// </summary>
	private string BuildURL(string baseURL)
	{
		if (AdConfig.instance == null)
		{
			return string.Empty;
		}

		string url = baseURL;

		//get targeting data, and build string
		string targettingString = "";
		Dictionary<string, string> targetting = AdLogic.GetTargetingData();
		foreach (KeyValuePair<string, string> item in targetting)
		{
			targettingString += item.Key.ToString() + "=" + (item.Value) + "&";
		}

		//re-encode targeting string for passing through as actual URL
		targettingString = targettingString.Replace("=", "%3D");
		targettingString = targettingString.Replace("&", "%26");
		targettingString = targettingString.Replace(",", "%2C");

		// choose url
		url = url.Replace("[adunit]", (AdLogic.ShouldShowBackNineInterstitial() ? AdConfig.instance.FindAdById("9_Hole_Turn_Interstitial") : AdConfig.instance.FindAdById("GameLoader_Interstitial")).adTag);
		url = url.Replace("[targetparam]", targettingString);

		return url;
	}

	private void StartSdk()
	{
		// State is reset before the request so that the loaded callback can move it to HasVideo.
		state = State.NoVideo;
		
		string adUrl = BuildURL(config.tagURL);
		
		if (!string.IsNullOrEmpty(adUrl))
		{
			GoogleIMA.RequestAd(adUrl);
		}
	}

	private void StopSdk()
	{
		GoogleIMA.UnloadAds();
		state = State.NoVideo;
	}

	private void HandleGoogleLoadedEvent()
	{
		if (state == State.NoVideo)
		{
			state = State.HasVideo;
		}
	}

	private void HandleGoogleCompletedEvent()
	{
		if (state == State.WatchingVideo)
		{
			state = State.NoVideo;
		}
	}

	private void HandleGoogleLoadErrorEvent(string error)
	{
		StopSdk();
	}

	private void HandleGooglePlayErrorEvent(string error)
	{
		StopSdk();
	}
}
