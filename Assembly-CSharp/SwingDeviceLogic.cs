/*
 * Static rules for choosing and running a swing device. The saved startup device, the linked user
 * id and the subscription status live in PlayerPrefs, while the current mode is read from
 * SwingDeviceManager. InitStartupDevice reads the saved device and downgrades it to None if the
 * support checks fail, then hands it to SwingDeviceManager.SelectDevice, so the remote config must
 * be loaded first. A user id arriving from a launch URL or intent can replace the stored id and
 * reset subscription state, and outside startup it restarts the app. The remaining members answer
 * display questions for play screens from the active game session and config tables.
 */
using UnityEngine;
using TORRIFEN.DAO;
using TORRIFEN.DAO.Evritix;
using TORRIFEN.DAO.SkyTrak;

public static class SwingDeviceLogic {

    #region *** Constants ***

    public const string SkyTrakDemoCourseId = "KIOC";
    public const string EvritixDemoCourseId = "WOL_18_FC";

    #endregion // *** Constants ***

    #region *** Properties ***

    /// <summary>
    /// The mode is read from SwingDeviceManager on every access, so the returned id follows any
    /// later mode change.
    /// </summary>
    public static string DemoCourseId {
        get {
             switch (SwingDeviceManager.swingDeviceMode) {
                case SwingDeviceType.Evritix: return EvritixDemoCourseId;
                case SwingDeviceType.SkyTrak: return SkyTrakDemoCourseId;
                // Any mode other than Evritix, including None, falls back to the SkyTrak demo
                // course.
                default: return SkyTrakDemoCourseId;
            }
        }
    }

    /// <summary>
    /// Inferred from PlayerPrefs
    /// </summary>
    public static SwingDeviceType startupSwingDevice {
        get {
            // Starts as None so a missing key yields None without reading the string.
            SwingDeviceType swingDeviceType = SwingDeviceType.None;

            if (PlayerPrefs.HasKey("SwingDevice")) {
                try {
                    // Enum.Parse here is case-sensitive and throws on text that names no member,
                    // and the catch turns those cases into None except for the spelling handled
                    // below.
                    swingDeviceType = (SwingDeviceType)System.Enum.Parse(typeof(SwingDeviceType), PlayerPrefs.GetString("SwingDevice"));
                }
                catch {

                    // "EvriTix" differs from the enum name only in case; it is mapped to Evritix
                    // and rewritten so later reads parse directly.
                    if (PlayerPrefs.GetString("SwingDevice") == "EvriTix") {
                        swingDeviceType = SwingDeviceType.Evritix;
                        PlayerPrefs.SetString("SwingDevice", swingDeviceType.ToString());
                    }
                    else {
                        swingDeviceType = SwingDeviceType.None;
                    }
                }
            }

            return swingDeviceType;
        }
        set {
            // Stores the enum name, which is the form the getter parses back.
            PlayerPrefs.SetString("SwingDevice", value.ToString());
        }
    }

    /// <summary>
    /// Returns null when no id was saved or it was cleared, and in this class only
    /// UpdateEvritixUserId writes it.
    /// </summary>
    public static string evritixUserId {
        get {
            if (PlayerPrefs.HasKey("evritix.userId"))
                return PlayerPrefs.GetString("evritix.userId");

            return null;
        }
        private set {
            // Null deletes the key rather than storing a value, so a cleared id and a never-set id
            // read back the same.
            if (value != null)
                PlayerPrefs.SetString("evritix.userId", value);
            else if (PlayerPrefs.HasKey("evritix.userId"))
                PlayerPrefs.DeleteKey("evritix.userId");
        }
    }

    public static SubscriptionStatus evritixSubscriptionStatus {
        get {
            // A missing key and any stored text that is not a SubscriptionStatus name both read
            // back as SubscriptionUnknown.
            if (PlayerPrefs.HasKey("evritix.subscriptionStatus")) {
                try {
                    string tmp = PlayerPrefs.GetString("evritix.subscriptionStatus");
                    SubscriptionStatus sub = (SubscriptionStatus)System.Enum.Parse(typeof(SubscriptionStatus), tmp);
                    return sub;
                }
                catch {

                    return SubscriptionStatus.SubscriptionUnknown;
                }
            }

            return SubscriptionStatus.SubscriptionUnknown;
        }
        set {
            PlayerPrefs.SetString("evritix.subscriptionStatus", value.ToString());
        }
    }

    public static void HandleLaunchUrlOrIntent(bool init) {
        // With no id from EvritixBinding nothing changes, and init is passed through to decide
        // between startup and in-game handling.
        string userId = EvritixBinding.GetUserId();
        if (userId != null) {
            UpdateEvritixUserId(userId, init);
        }
    }

    public static void UpdateEvritixUserId(string userId, bool init) {
        if (userId != null) {
            if (init) {
                // During startup an incoming id also makes Evritix the device for the next launch.
                startupSwingDevice = SwingDeviceType.Evritix;
            }

            // When the id matches the stored one, nothing beyond the startup device above changes,
            // so no reset or restart happens.
            if (userId != evritixUserId) {
                evritixUserId = userId;
                // The subscription status and last check time belong to the previous user, so both
                // are cleared together with the id change.
                evritixSubscriptionStatus = SubscriptionStatus.SubscriptionUnknown;
                lastEvritixSubscriptionCheck = null;
                // When init is false, a changed user triggers RestartApplicationCommand, but
                // during startup no restart is issued.
                if (!init) {
                    TypedBaseCommand<RestartApplicationCommand>.Create(null).Run();
                }
            }
        }
    }

    /// <summary>
    /// Held only in memory, unlike the PlayerPrefs-backed values above, so it is null on each
    /// launch until set and is nulled again when the user id changes.
    /// </summary>
    public static System.DateTime? lastEvritixSubscriptionCheck { get; set; }

    #endregion // *** Properties ***

    #region *** SkyTrak Specific ***

    public static bool ShouldEnableSkyTrak() {
        return false;
    }

    /// <summary>
    /// Should the user see the Evritix opt-in dialog on startup?
    /// </summary>
    public static bool ShouldEnableEvritix() {
        // Users already set to Evritix are not offered the opt-in again.
        if (startupSwingDevice == SwingDeviceType.Evritix) {
            return false;
        }
        // Otherwise the opt-in depends on no device being saved and Evritix passing the support
        // and install checks.
        return DisplayEvritixStartUpOptIn;
            
    }

    public static bool IsValidSwingDeviceSession {
        get {
            // Both parts must hold: the session needs a non-empty Id and must have been created
            // for the device mode now selected.
            return (ClientSession.instance.swingDeviceSession.Id != System.Guid.Empty) &&
                (ClientSession.instance.swingDeviceSession.SwingDeviceType == SwingDeviceManager.swingDeviceMode);
        }
    }

    /// <summary>
    /// These return fixed values, so DisplaySkyTrakStartUpOptIn is false in every case and the
    /// Evritix opt-in depends only on the saved device and the support checks.
    /// </summary>
    public static bool IsSkyTrakAppInstalled {
        get { return false; }
    }
    public static bool IsEvritixAppInstalled {
        get { return true; }
    }


    public static bool DisplaySkyTrakStartUpOptIn {
        get {
            if (startupSwingDevice == SwingDeviceType.None && isSkyTrakSupported && IsSkyTrakAppInstalled) {
                return true;
            }
            return false;
        }
    }

    public static bool DisplayEvritixStartUpOptIn {
        get {
            if (startupSwingDevice == SwingDeviceType.None && isEvritixSupported && IsEvritixAppInstalled) {
                return true;
            }
            return false;
        }
    }

    public static void SetStartPos(Vector3 pos) {
        // Stored only in this static field, and GetStartPos returns the last value set, or
        // Vector3.zero if it was never set.
        startPos = pos;
    }

    public static Vector3 GetStartPos() {
        return startPos;
    }

    private static Vector3 startPos;

    public static bool AllCoursesEnabled {
        get {
            // A stored int of exactly 1 forces the unlock, while any other value or a missing key
            // (default 0) defers to SwingDeviceManager.
            bool debugSet = PlayerPrefs.GetInt("SkyTrakAllCourses", 0) == 1;

            if (debugSet) {
                Debug.Log("Debug all courses is set");
                return true;
            }
            return SwingDeviceManager.canPlayAllCourses();
        }
    }


    /// <summary>
    /// Same override pattern as AllCoursesEnabled with its own key, and it still falls back to
    /// canPlayAllCourses.
    /// </summary>
    public static bool AllCTTHEnabled {
        get {
            bool debugSet = PlayerPrefs.GetInt("SkyTrakAllCTTH", 0) == 1;

            if (debugSet) {
                Debug.Log("Debug all CTTH is set");
                return true;
            }
            return SwingDeviceManager.canPlayAllCourses();
        }
    }
    public static bool SingleCTTHEnabled {
        get {
            bool debugSet = PlayerPrefs.GetInt("SkyTrakSingleCTTH", 0) == 1;

            if (debugSet) {
                Debug.Log("Debug single CTTH is set");
                return true;
            }
            return SwingDeviceManager.canPlaySingleCTTHCourse();
        }
    }

    /// <summary>
    /// Same override pattern, falling back to canPlaySingleCourse.
    /// </summary>
    public static bool singleCourseEnabled {
        get {
            bool debugSet = PlayerPrefs.GetInt("SkyTrakSingleCourse", 0) == 1;

            if (debugSet) {
                Debug.Log("Debug single course is set.");
                return true;
            }
            return SwingDeviceManager.canPlaySingleCourse();
        }
    }

    public static string SkyTrakCookie {
        get {
            // Defaults to the empty string, so HasSkyTrakCookie treats a missing cookie and an
            // empty one alike.
            return PlayerPrefs.GetString("SkyTrakCookie", string.Empty);
        }
        set {
            PlayerPrefs.SetString("SkyTrakCookie", value);
        }
    }

    public static bool HasSkyTrakCookie() {
        return !string.IsNullOrEmpty(SkyTrakCookie);
    }

    public static void ClearSkyTrakInfo() {
        // The breadcrumb is left before anything is changed.
        CrittercismTORRIFEN.LeaveBreadcrumb("Clearing SkyTrak Info");

        // The startup device is reset only if it was SkyTrak, so a saved Evritix choice survives.
        if (startupSwingDevice == SwingDeviceType.SkyTrak) {
            startupSwingDevice = SwingDeviceType.None;
        }

        // These keys are removed whichever device was saved.
        PlayerPrefs.DeleteKey("SkyTrakCookie");
        PlayerPrefs.DeleteKey("SkyTrakDeviceSSID");
        PlayerPrefs.DeleteKey("SkyTrakPremium");
        PlayerPrefs.DeleteKey("SkyTrakUserStartUpOptIn");
    }

    public static SwingDeviceType GetActiveGameSessionSwingDeviceType() {
        // Returns None when no game session is active, otherwise the device type stored on that
        // session.
        return ClientSession.instance.activeGameSession != null ? ClientSession.instance.activeGameSession.swingDeviceType : SwingDeviceType.None;
    }
    #endregion // *** SkyTrak Specific ***

    #region *** Evritix Specific ***

    public const int EvritixAPILevel = 21;
    public const string EvritixAPIVersion = "5.0";

    #endregion // *** Evritix Specific ***

    #region *** Support Dependent On SwingDevice ***

    public static bool isSkyTrakSupported {
        get { return false; }
    }

    public static bool evritixMeetsDeviceSpec {
        // Unsupported when the remote config has no evritix section.
        get { return evritixConfig != null && TORRIFENUtilities.MeetsDeviceSpec(evritixConfig.isEnabledOn); }
    }

    public static bool evritixMeetsAPILevel {
        get {
            // The comparison is inclusive, so level 21 passes and 20 fails.
            return TORRIFENUtilities.GetAPILevel() >= SwingDeviceLogic.EvritixAPILevel;
        }
    }

    public static bool isEvritixSupported {
        // Both checks must pass, and InitStartupDevice and DisplayEvritixStartUpOptIn use this
        // combined result.
        get { return evritixMeetsDeviceSpec && evritixMeetsAPILevel; }
    }
    #endregion // *** Support Dependent On SwingDevice ***

    private static MobileConfigVars.SkyTrak skyTrakConfig {
        // Read from the repository on each access rather than cached in this class.
        get { return MobileConfigRepository.instance.MobileConfigVars.skyTrak; }
    }

    private static MobileConfigVars.EvritixConfig evritixConfig {
        get { return MobileConfigRepository.instance.MobileConfigVars.evritix; }
    }

    #region --- Initialize Startup Device  ---

    /// <summary>
    /// Initializes startup SwingDevice.  Validates that the device is supported through MobileConfig, otherwise it sets <see cref="startupSwingDevice"/> as <see cref="SwingDeviceType.None"/>.
    /// </summary>
    public static void InitStartupDevice() {

        // Each read of startupSwingDevice re-parses PlayerPrefs, and an unsupported saved device
        // is written back as None, so it is also gone on the next launch.
        switch (startupSwingDevice) {
            case SwingDeviceType.SkyTrak:
                if (!isSkyTrakSupported) {
                    startupSwingDevice = SwingDeviceType.None;
                }
                break;
            case SwingDeviceType.Evritix:
                if (!isEvritixSupported) {
                    startupSwingDevice = SwingDeviceType.None;
                }
                break;
            default:
                break;
        }

        // Reached on every path, including None, so the manager is always given the validated
        // choice.
        SwingDeviceManager.SelectDevice(startupSwingDevice);
    }

    #endregion // --- Initialize Startup Device  ---

    #region *** Ball Flight Center Display Logic ***

    public static bool ShouldDisplaySwingModeToggle() {
        if (!SwingDeviceManager.IsSkyTrakMode) {
            return false;
        }
        // On the green, or at or within skyTrakConfig.toggleSwingDistance of the pin, the toggle
        // shows; with a limit of 30 it shows at 30 but not at 30.5. Off the green the active
        // session is read directly, so one must exist.
        if (GameLogic.IsOnGreen() ||
        ClientSession.instance.activeGameSession.ActivePlayerGameSession.ShotParameters.distanceToPin <= skyTrakConfig.toggleSwingDistance) {
            return true;
        }
        return false;
    }

    public static bool ShouldDisplayAutoPutt() {
        // Each failed check returns false in turn: device mode, the Evritix auto-putt option,
        // stroke play only, on the green, no putts yet this hole, and a matching auto-putt row.
        if (!SwingDeviceManager.IsDeviceMode) {
            return false;
        }
        if (SwingDeviceManager.IsEvritixMode && !OptionsLogic.EvritixAutoPutt) {
            return false;
        }
        if (ClientSession.instance.activeGameSession.gameType != GameType.StrokePlay) {
            return false;
        }
        if (!GameLogic.IsOnGreen()) {
            return false;
        }
        if (ClientSession.instance.activeGameSession.ActivePlayerHoleSession.PuttCount > 0) {
            return false;
        }
        // Null means no row in the auto-putt table covers this distance.
        if (SwingDeviceLogic.GetAutoPuttDef(ClientSession.instance.activeGameSession.ActivePlayerGameSession.ShotParameters.distanceToPin) == null) {
            return false;
        }

        return true;
    }

    public static bool ShouldDisplayAvatar() {
        switch (SwingDeviceManager.swingDeviceMode) {
            case SwingDeviceType.None:
                return true;
            case SwingDeviceType.SkyTrak:
                return false;
            case SwingDeviceType.Evritix:
                // Evritix follows the user's avatar option, and any mode not listed hides the
                // avatar.
                return OptionsLogic.evritixAvatarEnabled.Get();
            default:
                return false;

        }
    }

    public static GamePlayVars.SkyTrakAutoPuttDef GetAutoPuttDef(float distanceToPin) {
        GamePlayVars vars = GamePlayVarRepository.instance.GamePlayVars;
        // Rows are scanned in table order and the first match wins, with a distance of -1 matching
        // anything. With rows 5, 10 and -1, a distance of 7 matches 10 and 12 matches -1, and
        // without the -1 row, 12 returns null.
        foreach (var entry in vars.skyTrakAutoPuttDef) {
            if (distanceToPin <= entry.distance || entry.distance == -1f) {
                return entry;
            }
        }

        return null;
    }

    public static bool ShouldDefaultToPuttChip() {
        // Same inclusive test as ShouldDisplaySwingModeToggle, but against defaultPuttDistance.
        if (GameLogic.IsOnGreen() ||
        ClientSession.instance.activeGameSession.ActivePlayerGameSession.ShotParameters.distanceToPin <= skyTrakConfig.defaultPuttDistance) {
            return true;
        }
        return false;
    }

    #endregion *** Ball Flight Center Display Logic **

    #region *** Demo Mode ***
    public static string targetDeviceSSID = null;

    #endregion // *** Demo Mode ***
}
