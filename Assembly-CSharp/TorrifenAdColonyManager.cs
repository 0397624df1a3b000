/*
 * Wraps the AdColony video-ad SDK behind a lazily created singleton that tracks, per zone name,
 * whether a video is absent, loading, ready or playing. The SDK starts either when
 * NotifyConfigLoaded finds the device meets the auto-init spec, or on the first PrepareVideo call.
 * StartSdk registers the configured zones by name and id, then configures AdColony. AdColony's
 * availability and finish events, subscribed in Awake, update that per-zone state. Callers use
 * PrepareVideo, WaitForVideoRequest, IsVideoReady and ShowVideo in that order; the two coroutines
 * poll the state. playingZone records which zone is showing and is cleared when its video ends or
 * fails.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TorrifenAdColonyManager : MonoBehaviour
{
    private enum State
    {
        NoSdk,
        SdkInitialized
    }

    /// <summary>
    /// LoadingVideo means waiting for AdColony, HasVideo means ready, WatchingVideo covers the span
    /// from ShowVideoAd to the finish event, and NoVideo covers everything else, including unseen
    /// zones.
    /// </summary>
    private enum VideoState
    {
        NoVideo,
        LoadingVideo,
        HasVideo,
        WatchingVideo
    }

    public class VideoZone
    {
        public enum VideoZoneType
        {
            None,
            Interstitial,
            V4VC,
        }

        public string name;
        public string id;
        public VideoZoneType type;

        public VideoZone(string name, string id, VideoZoneType type)
        {
            this.name = name;
            this.id = id;
            this.type = type;
        }
    }

    private static TorrifenAdColonyManager _instance;
    private VideoZone playingZone;
    private State state = State.NoSdk;
    /// <summary>
    /// Keyed by zone name; GetVideoState adds a NoVideo entry for names not yet seen.
    /// </summary>
    private Dictionary<string, VideoState> videoState = new Dictionary<string, VideoState>();
    private Dictionary<string, VideoZone> videoZonesByName = new Dictionary<string, VideoZone>();
    /// <summary>
    /// Holds the same VideoZone objects as videoZonesByName. Availability events arrive by zone id
    /// and are mapped back to names through this map.
    /// </summary>
    private Dictionary<string, VideoZone> videoZonesById = new Dictionary<string, VideoZone>();


    public static TorrifenAdColonyManager instance
    {
        get
        {
            // Created on first access; Create needs a GameObject named _Globals in the scene to
            // parent the new object under.
            if (_instance == null)
            {
                _instance = Create();
            }
            return _instance;
        }
    }

    private static MobileConfigVars.AdColony config
    {
        get
        {
            return MobileConfigRepository.instance.MobileConfigVars.adColony;
        }
    }

    public static bool isEnabled
    {
        get
        {
            // Enabled only when the config has an AdColony section and the device meets its
            // isEnabledOn spec. Both values are read afresh from the config on each access.
            return (config != null) && (TORRIFENUtilities.MeetsDeviceSpec(config.isEnabledOn));
        }
    }

    private static TorrifenAdColonyManager Create()
    {
        GameObject globals = GameObject.Find("_Globals");
        GameObject go = new GameObject("TorrifenAdColonyManager");
        go.transform.parent = globals.transform;
        return go.AddComponent<TorrifenAdColonyManager>();
    }

    private void Awake()
    {
        // Subscribing in Awake, which runs during AddComponent, means the handlers are in place
        // before any StartSdk call configures the SDK.
        AdColony.OnVideoStarted += OnVideoStarted;
        AdColony.OnVideoFinished += OnVideoFinished;
        AdColony.OnVideoFinishedWithInfo += OnVideoFinishedWithInfo;
        AdColony.OnAdAvailabilityChange += OnAdAvailabilityChange;
    }

    private void OnVideoStarted()
    {
    }

    private void OnVideoFinished(bool adWasShown)
    {
        // adWasShown picks whether the playing zone is recorded as ended or failed. Either path
        // clears playingZone if that zone was in WatchingVideo, which ends ShowVideo's wait loop.
        if (adWasShown)
        {
            RecordVideoEnd();
        }
        else
        {
            RecordVideoFail();
        }
        Log("On Video Finished, and Ad was shown: " + adWasShown);
    }

    private void OnVideoFinishedWithInfo(AdColonyAd ad)
    {
        Log("OnVideoFinishedWithInfo: ad Played: " + ad.toString());
        // A playingZone still set at this point is only logged; nothing is changed.
        if (playingZone != null)
        {
            Log("OnVideoFinishedWithInfo: playing zone " + playingZone.name + " but should be null.");
        }
    }

    private void OnAdAvailabilityChange(bool avail, string zoneId)
    {
        Log("Ad Availability Changed to available=" + avail + " In zone: " + zoneId);
        VideoZone zone = null;
        // Unknown zone ids are logged and ignored. A false availability sets LoadingVideo rather
        // than NoVideo, so WaitForVideoRequest keeps waiting for the zone's next video.
        if (videoZonesById.TryGetValue(zoneId, out zone))
        {
            if (avail)
            {
                SetVideoState(zone.name, VideoState.HasVideo);
            }
            else
            {
                SetVideoState(zone.name, VideoState.LoadingVideo);
            }
        }
        else
        {
            Log("Unable to find a VideoZone for zone id: " + zoneId);
        }
    }

    public void NotifyConfigLoaded()
    {
        if (isEnabled)
        {
            // Starts the SDK only when the device meets the auto-init spec and the SDK has not
            // started yet, so repeated config loads do not call StartSdk twice.
            if ((TORRIFENUtilities.MeetsDeviceSpec(config.autoInitSdkOn)) && (state == State.NoSdk))
            {
                StartSdk();
            }
        }
    }

    public void PrepareVideo(string zoneName)
    {
        Log("PrepareVideo: zone name = " + zoneName);
        if (!isEnabled)
        {
            Log("prepareVideo: AdColony not enabled");
            return;
        }
        // Starting the SDK here registers the zones, so the name lookup below can succeed even on
        // the first call.
        if (state == State.NoSdk)
        {
            Log("prepareVideo: Starting AdColony SDK");
            StartSdk();
        }
        VideoZone zone;
        if (!videoZonesByName.TryGetValue(zoneName, out zone))
        {
            Log("prepareVideo: No registered zone for zone name " + zoneName);
            return;
        }
        // AdColony will handle replacing the loaded ad (We don't need to request a new one like other plugins)
        if (AdColony.IsVideoAvailable(zone.id))
        {
            // When the SDK reports a video but the tracked state disagrees, the tracked state is
            // corrected to HasVideo.
            if (GetVideoState(zoneName) != VideoState.HasVideo)
            {
                Log("PrepareVideo: Internal tracking did not match IsVideoAvailable");
                SetVideoState(zoneName, VideoState.HasVideo);
            }
            else
            {
                Log("PrepareVideo: zone name = " + zoneName + " has a video ready.");
            }
        }
        else
        {
            // With no video yet, LoadingVideo makes WaitForVideoRequest wait until
            // OnAdAvailabilityChange reports one or the timeout passes.
            SetVideoState(zoneName, VideoState.LoadingVideo);
            Log("PrepareVideo: " + zoneName + " loading video.");
        }
    }

    public void SuspendVideo()
    {
        if (state != State.NoSdk)
        {
            StopSdk();
        }
    }

    public IEnumerator WaitForVideoRequest(string zoneName)
    {
        Log("WaitForVideoRequest: zone name = " + zoneName + " time to wait = " + config.videoRequestTimeoutSeconds);
        // The deadline is in real seconds since startup. With a 5-second timeout started at 100,
        // polling stops once realtimeSinceStartup reaches 105, checking every 0.25 s.
        float timeout = Time.realtimeSinceStartup + config.videoRequestTimeoutSeconds;
        while ((GetVideoState(zoneName) == VideoState.LoadingVideo) && (Time.realtimeSinceStartup < timeout))
        {
            yield return new WaitForSeconds(0.25f);
        }
        // Only a zone still in LoadingVideo after the loop counts as a timeout; any other state is
        // not reported.
        if (GetVideoState(zoneName) == VideoState.LoadingVideo)
        {
            EventLogic.VideoProviderTimedOut("AdColony", zoneName.ToString());
            Log("Video timed out");
        }
        else
        {
            Log("Video is ready.");
        }
    }

    public bool IsVideoReady(string zoneName)
    {
        // Returns false before the SDK has started, even if a HasVideo entry exists.
        return (state != State.NoSdk) && (GetVideoState(zoneName) == VideoState.HasVideo);
    }

    public IEnumerator ShowVideo(string zoneName)
    {
        if (state == State.NoSdk)
        {
            Log("ShowVideo: NoSDK");
            yield break;
        }
        else if (!videoZonesByName.ContainsKey(zoneName))
        {
            Log("ShowVideo: Unknown zone name");
            yield break;
        }
        VideoZone zone = videoZonesByName[zoneName];
        // A zone that is not an interstitial is only logged; its video is still shown.
        if (zone.type != VideoZone.VideoZoneType.Interstitial)
        {
            Log("ShowVideo: Zone is not an Interstitial");
        }
        // Plays only from HasVideo; in any other state the coroutine ends without showing
        // anything.
        if (GetVideoState(zoneName) == VideoState.HasVideo)
        {
            SetVideoState(zoneName, VideoState.WatchingVideo);

            playingZone = zone;
            Log("Invoking AdColony.ShowVideoAd for zone " + playingZone.id + "(" + playingZone.name + ")");
            AdColony.ShowVideoAd(playingZone.id);
            // Waits one frame at a time until RecordVideoEnd or RecordVideoFail clears playingZone
            // or moves the zone out of WatchingVideo. If the finish event fires inside ShowVideoAd
            // itself, the loop exits at once.
            while ((playingZone != null) && (GetVideoState(playingZone.name) == VideoState.WatchingVideo))
            {
                yield return null;
            }
        }
    }

    private void StartSdk()
    {
        foreach (MobileConfigVars.AdColonyZone z in config.zones)
        {
            // Every configured zone is registered as Interstitial; a repeated name or id replaces
            // the earlier entry in that map.
            VideoZone vz = new VideoZone(z.zoneName, z.zoneId, VideoZone.VideoZoneType.Interstitial);
            videoZonesByName[z.zoneName] = vz;
            videoZonesById[z.zoneId] = vz;
        }
        // configure AdColony for native deployment.
        AdColony.Configure(EnvironmentConfig.instance.GetVersionNumber(),
                            config.appId,
                            GetVideoZoneIdsAsStringArray());

        // The state changes only after Configure. Availability events raised during Configure
        // already find the zones registered, because the maps were filled first.
        state = State.SdkInitialized;
    }

    private void StopSdk()
    {
    }

    private string[] GetVideoZoneIdsAsStringArray()
    {
        int nextStringArrayElement = 0;
        // Array length is the config's zone count, and it is filled with one id per registered
        // name, in dictionary order.
        string[] videoZoneIds = new string[config.zones.Count];
        foreach (KeyValuePair<string, VideoZone> kp in videoZonesByName)
        {
            videoZoneIds[nextStringArrayElement++] = kp.Value.id;
        }
        return videoZoneIds;
    }

    private void RecordVideoEnd()
    {
        if (playingZone != null)
        {
            // Only a zone still in WatchingVideo is updated; otherwise playingZone stays set.
            if (GetVideoState(playingZone.name) == VideoState.WatchingVideo)
            {
                Log("RecordVideoEnd: playingZone is set to " + playingZone.name);
                // After a finished video, the zone returns to HasVideo if AdColony already has
                // another one. Otherwise it is NoVideo until a later PrepareVideo or availability
                // event.
                if (AdColony.IsVideoAvailable(playingZone.id))
                {
                    SetVideoState(playingZone.name, VideoState.HasVideo);
                }
                else
                {
                    SetVideoState(playingZone.name, VideoState.NoVideo);
                }

                playingZone = null;
            }
        }
        else
        {
            Log("RecordVideoEnd: playingZone is set to null when it shouldn't be");
        }
    }

    private void RecordVideoFail()
    {
        if (playingZone != null)
        {
            if (GetVideoState(playingZone.name) == VideoState.WatchingVideo)
            {
                Log("RecordVideoFail: playingZone is set to " + playingZone.name);
                if (AdColony.IsVideoAvailable(playingZone.id))
                {
                    SetVideoState(playingZone.name, VideoState.HasVideo);
                }
                else
                {
                    SetVideoState(playingZone.name, VideoState.NoVideo);
                }
                // Unlike a normal end, a failed show is also reported to EventLogic as a provider
                // failure.
                EventLogic.VideoProviderFailed("AdColony", playingZone.name, "Ad Not Shown");
                playingZone = null;
            }
        }
        else
        {
            Log("RecordVideoFail: playingZone is set to null when it shouldn't be");
        }
    }
    
    private void SetVideoState(string zoneName, VideoState state)
    {
        videoState[zoneName] = state;
        Log(string.Format("Zone {0} is now in state {1}", zoneName.ToString(), state));
    }

    private VideoState GetVideoState(string zoneName)
    {
        // Reading an unseen zone first creates a NoVideo entry, so the lookup below finds a key.
        if (!videoState.ContainsKey(zoneName.ToString()))
        {
            SetVideoState(zoneName, VideoState.NoVideo);
        }

        return videoState[zoneName];
    }

    /// <summary>
    /// Every diagnostic message in this class goes through here and is discarded.
    /// </summary>
    private void Log(string s)
    {
        // Do nothing
    }
}
