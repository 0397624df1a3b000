/*
 * Lazily creates one Tapjoy offerwall controller that, once the mobile config enables it, connects
 * the SDK, creates a placement and requests its content. NotifyConfigLoaded subscribes the SDK
 * callbacks, forwards the GDPR state and connects. CreateSession may run before or after that, so
 * the static deferSession flag replays it once InitTapjoy runs. The static isRequestingContent
 * flag blocks overlapping requests until a success or failure callback clears it. Showing content
 * stops the music, and dismissing it restarts the music and requests new content.
 */
using UnityEngine;
using TapjoyUnity;

public class TapjoyManager : MonoBehaviour
{
	private static TapjoyManager instance = null;
	private MobileConfigVars.Advertisement.Tapjoy config;

	public static TapjoyManager Instance
	{
		get
		{
			if (instance == null)
			{
				// The first access builds a new GameObject and parents it under the object named
				// "_Globals".
				var gameObject = new GameObject("TapjoyManager");
				instance = gameObject.AddComponent<TapjoyManager>();
				instance.transform.parent = GameObject.Find("_Globals").transform;
			}

			return instance;
		}
	}

	/// <summary>
	/// These flags are static, so they outlive any one instance; registered and initialized are
	/// only ever set to true, never reset.
	/// </summary>
	private static bool registered;
	private static bool initialized;
	private static bool deferSession;
	private static bool isRequestingContent;

	private TJPlacement tjPlacement;

	public static bool Initialized
	{
		get { return initialized; }
	}

	public bool IsAllowedOnOsVersion
	{
		get
		{
			return true;
		}
	}

	public void NotifyConfigLoaded()
	{
		// An inactive config or the Editor returns before registered is set, so a later call
		// retries the whole setup.
		if (!registered)
		{
			config = MobileConfigRepository.instance.MobileConfigVars.advertisement.tapjoy;

			if (config == null || !config.isActive)
			{
				return;
			}

			if (Application.isEditor || !IsAllowedOnOsVersion)
			{
				// TapJoy doesn't support Editor
				return;
			}

			RegisterTapjoyCallbacks();

			GDPRManager.Register(OnGDPRStateChanged);
			// Applies the current GDPR state right away, so the SDK has it before InitTapjoy calls
			// Connect.
			OnGDPRStateChanged(GDPRManager.GetState());

			registered = true;

			InitTapjoy();
		}
	}

	/// <summary>
	/// Before initialization this only records the request, and InitTapjoy calls back into it.
	/// After initialization each call sets the user ID and creates a new placement.
	/// </summary>
	public void CreateSession()
	{
		if (initialized)
		{
			var userID = ClientSession.instance.activePlayer.CsUserId;

			Tapjoy.SetUserID(userID.ToString());

			CreatePlacement();
			deferSession = false;
		}
		else
		{
			deferSession = true;
		}
	}

	public void OpenTapjoyOfferwall()
	{
		if (!initialized)
		{
			return;
		}

		// Stays null until CreateSession has run after initialization.
		if (tjPlacement == null)
		{
			return;
		}

		// Request content instead if it is not available for the placement yet.
		if (!tjPlacement.IsContentAvailable())
		{
			RequestContent();
			return;
		}

		// The content for the placement is available, show the content view.
		// If contents are not set before calling ShowContent(), the content
		// with default settings will be shown.
		tjPlacement.ShowContent();
	}

	private void InitTapjoy()
	{
		if (!initialized)
		{
			Tapjoy.Connect(config.sdkKey);
			initialized = true;
		}

		// Replays a CreateSession that arrived before initialization; initialized is now true, so
		// it takes the real path and clears deferSession.
		if (deferSession)
		{
			CreateSession();
		}
	}

	private void CreatePlacement()
	{
		tjPlacement = TJPlacement.CreatePlacement(config.placementName);
		RequestContent();
	}

	private void RequestContent()
	{
		// If two calls arrive before any callback, the second returns here; only
		// HandlePlacementRequestSuccess or HandlePlacementRequestFailure clears the flag.
		if (isRequestingContent)
		{
			return;
		}

		isRequestingContent = true;
		tjPlacement.RequestContent();
	}

	#region Callback Registration and Handling

	private void RegisterTapjoyCallbacks()
	{
		Tapjoy.OnConnectSuccess += HandleConnectSuccess;

		TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
		TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
		TJPlacement.OnContentReady += HandlePlacementContentReady;
		TJPlacement.OnContentShow += HandlePlacementContentShow;
		TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
	}

	private void HandleConnectSuccess() { }

	private void HandlePlacementRequestSuccess(TJPlacement placement) { isRequestingContent = false; }
	private void HandlePlacementRequestFailure(TJPlacement placement, string error) { isRequestingContent = false; }
	private void HandlePlacementContentReady(TJPlacement placement) { }
	private void HandlePlacementContentShow(TJPlacement placement) 
	{
		MusicCommand.Instance.StopMusic();	
		CrittercismTORRIFEN.LeaveBreadcrumb("TapjoyManager HandlePlacementContentShow");
	}
	private void HandlePlacementContentDismiss(TJPlacement placement)
	{
		MusicCommand.Instance.PlayMusic(MusicCommand.MusicMode.UI);
		CrittercismTORRIFEN.LeaveBreadcrumb("TapjoyManager HandlePlacementContentDismiss");
		// Calls the placement directly, so this request skips the isRequestingContent guard and
		// does not set the flag.
		tjPlacement.RequestContent();  // iOS: Tapjoy recommendation is that a new request be sent immediately after the dismiss, so we have a new request within 30 minutes to satisfy our GDPR obligations
	}

	private void OnGDPRStateChanged(GDPRManager.State currentState)
	{
		// UNINITIALIZED and UNKNOWN leave the SDK untouched; granted consent is passed as "1" and
		// denied consent as "0".
		switch (currentState)
		{
			case GDPRManager.State.UNINITIALIZED:
			case GDPRManager.State.UNKNOWN:
				break;
			case GDPRManager.State.CONSENT_REQUIRED:
				Tapjoy.SubjectToGDPR(true);
				break;
			case GDPRManager.State.NO_CONSENT_REQUIRED:
				Tapjoy.SubjectToGDPR(false);
				break;
			case GDPRManager.State.CONSENT_DENIED:
				Tapjoy.SetUserConsent("0");
				break;
			case GDPRManager.State.CONSENT_GRANTED:
				Tapjoy.SetUserConsent("1");
				break;
		}
	}

	#endregion

	#region Functions: Cleanup

	private void OnDestroy()
	{
		// The handlers are only subscribed once registered is true, so they are only removed in
		// that case.
		if (registered)
		{
			Tapjoy.OnConnectSuccess -= HandleConnectSuccess;

			TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
			TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
			TJPlacement.OnContentReady -= HandlePlacementContentReady;
			TJPlacement.OnContentShow -= HandlePlacementContentShow;
			TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;
		}
	}

	#endregion  // Functions: Cleanup 
}
