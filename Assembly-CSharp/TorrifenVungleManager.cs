/*
 * A lazily created singleton component that wraps Vungle video ads, gated by remote config and by
 * the device's memory class. State starts at NoSdk, and StartSdk initializes the Android SDK and
 * moves it to NoVideo. The cached-ad callback sets HasVideo and records that an ad is cached.
 * ShowVideo sets WatchingVideo and yields until the ad-ended callback, through RecordVideoEnd,
 * returns the state to HasVideo or NoVideo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TorrifenVungleManager : MonoBehaviour
{
	private enum State
	{
		NoSdk,
		NoVideo,
		HasVideo,
		WatchingVideo
	}

	private static TorrifenVungleManager _instance;
	public static TorrifenVungleManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = TorrifenVungleManager.Create();
			}
			return _instance;
		}
	}

	private static MobileConfigVars.Vungle config
	{
		
		get
		{
			return MobileConfigRepository.instance.MobileConfigVars.vungle;
		}
	}

	private static bool isEnabled
	{
		get
		{
			return config != null && MeetsDeviceSpec(config.isEnabledOn);
		}
	}

	/// <summary>
	/// Starts as NoSdk, the enum's first value, until StartSdk runs.
	/// </summary>
	private State state;
	/// <summary>
	/// Cleared when playback starts and set by the cached-ad callback, so RecordVideoEnd can tell
	/// whether a new ad arrived during playback.
	/// </summary>
	private bool hasCachedVideo;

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

	private static TorrifenVungleManager Create()
	{
		GameObject globals = GameObject.Find("_Globals");
		GameObject TorrifenVungleManagerGO = new GameObject("TorrifenVungleManager");
		TorrifenVungleManagerGO.transform.parent = globals.transform;
		TorrifenVungleManager manager = TorrifenVungleManagerGO.AddComponent<TorrifenVungleManager>();
		return manager;
	}

	private void Awake()
	{
		Vungle.onAdEndedEvent += HandlevungleSDKwillCloseProductSheetEvent;
		Vungle.onCachedAdAvailableEvent += HandlevungleSDKhasCachedAdAvailableEvent;
	}

	// willCloseAd event from Vungle
	private void HandlevungleSDKwillCloseAdEvent(Dictionary<string, object> obj)
	{
		Log("VungleWillCloseAdEvent");
		// Missing keys, or values that are not bool, leave this null, which GetValueOrDefault
		// treats as false.
		bool? willPresentProductSheet = null;
		object value;
		if (obj != null && obj.TryGetValue("willPresentProductSheet", out value))
		{
			willPresentProductSheet = value as bool?;
		}

		if (!willPresentProductSheet.GetValueOrDefault())
		{
			// if it goes straight to the product sheet, willPresentProductSheet is true
			// wait for product sheet to send, otherwise handle it here.
			RecordVideoEnd();
		}
	}

	public void NotifyConfigLoaded()
	{
		// if we should auto init, do so now after config has been loaded.
		if (isEnabled && MeetsDeviceSpec(config.autoInitSdkOn) && state == State.NoSdk)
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

		if (state == State.NoSdk)
		{
			StartSdk();
		}
	}

	public void SuspendVideo()
	{
		if (state != State.NoSdk)
		{
			StopSdk();
		}
	}

	public IEnumerator WaitForVideoRequest()
	{
		// Ends when state leaves NoVideo or the timeout passes; while still NoSdk it returns
		// immediately, because the loop only waits in NoVideo.
		float timeout = Time.realtimeSinceStartup + config.videoRequestTimeoutSeconds;

		while (state == State.NoVideo && Time.realtimeSinceStartup < timeout)
		{
			yield return new WaitForSeconds(0.25f) ;
		}
	}

	public bool IsVideoReady()
	{
		// Before StartSdk has run, this reports no video without asking the SDK.
		return state != State.NoSdk && Vungle.isAdvertAvailable();
	}

	public IEnumerator ShowVideo(bool allowClose = false)
	{
		if (state == State.NoSdk)
		{
			yield break;
		}

		if (Vungle.isAdvertAvailable())
		{
			state = State.WatchingVideo;
			hasCachedVideo = false;

			// allowClose is passed to the SDK; the loop below waits each frame until
			// RecordVideoEnd moves state out of WatchingVideo.
			Vungle.displayAdvert(allowClose);
			while (state == State.WatchingVideo)
			{
				yield return null;
			}
		}
	}

	private void StartSdk()
	{
		VungleAndroid.init(config.appId);
		state = State.NoVideo;
	}

	private void StopSdk()
	{

	}

	private void HandlevungleSDKhasCachedAdAvailableEvent()
	{
		Log("VungleSDKhasCachedAdAvailable");
		if (state == State.NoVideo)
		{
			state = State.HasVideo;
		}
		hasCachedVideo = true;
	}

	private void HandlevungleSDKwillCloseProductSheetEvent()
	{
		Log("VungleSDKwillCloseProductSheet");
		RecordVideoEnd();
	}

	private void RecordVideoEnd()
	{
		if (state == State.WatchingVideo)
		{
			// For example, if an ad was cached while this one played, hasCachedVideo is true and
			// the state returns to HasVideo; otherwise it drops to NoVideo.
			state = hasCachedVideo ? State.HasVideo : State.NoVideo;
		}
	}

	private void Log(string s)
	{
	}
}
