/*
 * Defines the object graph that System.Xml.Serialization fills from an appMobileConfig XML
 * document. The root class holds one field per top-level element, and the nested classes map child
 * elements, attributes and repeated items. Fields without an initializer stay null when their
 * element is missing. Fields created inline keep their default object and default values, so
 * callers can read them without a null check. Dates and time spans are read through string proxy
 * properties, which parse the attribute text into typed fields that the serializer itself ignores.
 * A few members add lookups over the loaded data: level-up bundle selection, promo image lookup by
 * id, and subscription, prompt and sponsor activity checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// The document's root element must be named appMobileConfig; XmlSerializer throws
/// InvalidOperationException when the root has any other name.
/// </summary>
[XmlRoot("appMobileConfig")]
public class MobileConfigVars
{
    /// <summary>
    /// Read from attribute text by member name, so isEnabledOn="AllDevices" selects AllDevices. An
    /// absent attribute leaves the zero value, NoDevices, and a name that is not a member makes
    /// deserialization throw.
    /// </summary>
    public enum DeviceSpec
    {
        NoDevices,
        LowMemoryDevices,
        HighMemoryDevices,
        AllDevices
    }

    /// <summary>
    /// Used here only by ProgressSetting.labelSetup, where it is parsed by member name and defaults
    /// to LeftRight when the attribute is absent.
    /// </summary>
    public enum LabelSetup
    {
        LeftRight,
        SlidingRight,
        RightOnly,
        SlidingOnly
    }

    /// <summary>
    /// None of the fields from here down to featuredTournamentGroup has an initializer. Each object
    /// or list is therefore null, and each bool false, when its element is missing from the XML.
    /// </summary>
    [XmlElement("thirdPartyAddons")] public ThirdPartyAddons thirdPartyAddons;
    [XmlElement("advertisement")] public Advertisement advertisement;
    [XmlElement("applifier")] public Applifier applifier;
    [XmlElement("appLovin")] public AppLovin appLovin;
    [XmlElement("confirmPurchases")] public ConfirmPurchases confirmPurchases;
    [XmlElement("courseUnlockDate")] public CourseUnlockDate courseUnlockDate;
    [XmlElement("flurry")] public Flurry flurry;
    [XmlElement("unityAds")] public UnityAds unityAds;
    [XmlElement("vungle")] public Vungle vungle;
    [XmlElement("adColony")] public AdColony adColony;
    [XmlElement("chartboost")] public Chartboost chartboost;
    [XmlElement("googleIMA")] public GoogleIMA googleIMA;
    [XmlElement("equipmentSearchOptions")] public EquipmentSearchOptions equipmentSearchOptions;
    [XmlElement("autoTapVars")] public AutoTapVars autoTapVars;
    [XmlElement("cameraSelectionVars")] public CameraSelectionVars cameraSelectionVars;
    [XmlElement("restrictCCMatching")] public bool restrictCCMatching;
    [XmlElement("restrictRecentPlayerMatching")] public bool restrictRecentPlayerMatching;
    [XmlElement("useShortenedMatchmakingStrings")] public bool useShortenedMatchmakingStrings;
    [XmlElement("enableHeadToHeadStats")] public bool enableHeadToHeadStats;
    /// <summary>
    /// XmlArray adds a wrapper element, as in &lt;homeCanvas&gt;&lt;canvas
    /// .../&gt;&lt;/homeCanvas&gt;. The list is null when the wrapper is missing and empty when the
    /// wrapper has no items.
    /// </summary>
    [XmlArray("homeCanvas"), XmlArrayItem("canvas")] public List<Canvas> homeMenuCanvases;
    [XmlArray("homeCalloutTabs"), XmlArrayItem("calloutTab")] public List<CalloutTab> homeCalloutTabs;
    [XmlArray("notifications"), XmlArrayItem("notification")] public List<Notification> notifications;
    [XmlElement("tiersNotAllowed")] public TiersNotAllowed tiersNotAllowed;
    [XmlElement("promoBundles")] public PromoBundles promoBundles;
    [XmlElement("staticBundles")] public StaticBundles staticBundles;
    [XmlElement("subscriptions")] public Subscriptions subscriptions;
    [XmlElement("levelUpBundles")] public LevelUpBundles levelUpBundles;
    [XmlArray("activeInAppProducts"), XmlArrayItem("product")] public List<Product> activeInAppProducts;
    [XmlElement("versusFlags")] public VersusFlags versusFlags;
    [XmlElement("deviceBindCreditGiveAway")] public DeviceBindCreditGiveaway bindCreditGiveAway;
    [XmlElement("saveAccountPrompt")] public SaveAccountPrompt saveAccountPrompt;
    [XmlElement("deviceTokenSettings")] public DeviceTokenSettings deviceTokenSettings;
    [XmlArray("trackingInteractions"), XmlArrayItem("tracking")] public List<Tracking> tracking;
    /// <summary>
    /// Unlike the lists around it, this is an array, which the serializer builds to the exact count
    /// of LightingDef items it reads.
    /// </summary>
    [XmlArray("LightingDefs"), XmlArrayItem("LightingDef")] public LightingDef[] lightingDefs;
    [XmlArray("countryClubPassDefs"), XmlArrayItem("countryClubPassDef")] public List<CountryClubPassDef> ccPassDef;
    [XmlElement("featuredTournamentGroup")] public FeaturedTournamentGroup featuredTournamentGroup;
    /// <summary>
    /// Every field from here to the end of the root has an initializer. A missing element therefore
    /// keeps the value or default object set here instead of null, and that object's own defaults
    /// apply.
    /// </summary>
    [XmlElement("enableFriendSearching")] public bool enableFriendSearching = true;
    [XmlElement("enableCountryClubForums")] public bool enableCountryClubForums = true;
    [XmlElement("countryClubMaxBenefitLevel")] public int countryClubMaxBenefitLevel = -1;
    [XmlElement("cacheManager")] public CacheManagerSettings cacheManagerSettings = new CacheManagerSettings();
    [XmlElement("clashLogoUrl")] public string clashLogoUrl = "MobileClashLogoLarge.png";
    [XmlElement("clashSmallLogoUrl")] public string clashSmallLogoUrl = "MobileClashLogoSmall.png";
    [XmlElement("multiplayer")] public Multiplayer multiplayer = new Multiplayer();
    [XmlElement("lowMemoryDevice")] public LowMemoryDevice lowMemoryDevice = new LowMemoryDevice();
    /// <summary>
    /// The XML element is named signature, although the field and type are named for a key. Its key
    /// attribute goes through GoogleIABKey's decrypting setter.
    /// </summary>
    [XmlElement("signature")] public GoogleIABKey googleIABKey = new GoogleIABKey();
    [XmlElement("creditsPage")] public CreditsPage creditsPage = new CreditsPage();
    [XmlElement("facebookSDK")] public FacebookSDK facebook = new FacebookSDK();
    [XmlElement("slowMeterBoost")] public SlowMeterBoost slowMeterBoost = new SlowMeterBoost();
    [XmlElement("equipmentWeights")] public EquipmentWeights equipmentWeights = new EquipmentWeights();
    [XmlElement("skyTrak")] public SkyTrak skyTrak = new SkyTrak();
    [XmlElement("evritix")] public EvritixConfig evritix = new EvritixConfig();
    [XmlElement("gamecenter")] public GameCenter gameCenter = new GameCenter();
    [XmlElement("softcurrency")] public SoftCurrency softCurrency = new SoftCurrency();
    [XmlElement("crashReporting")] public CrashReporting crashReporting = new CrashReporting();
    [XmlElement("locationService")] public LocationService locationService = new LocationService();
    /// <summary>
    /// The XML element is tgdr; the field and type names differ from it, so the element name is
    /// what the document must use.
    /// </summary>
    [XmlElement("tgdr")] public TGDR jalleViaDriveRange = new TGDR();
    [XmlElement("flagAssets")] public FlagAssets flagAssets = new FlagAssets();
    [XmlElement("googlePlayDef")] public GooglePlayDef googlePlayDef = new GooglePlayDef();
    [XmlElement("settings")] public GeneralSettings settings = new GeneralSettings();
    [XmlElement("graphics")] public GraphicSettings graphics = new GraphicSettings();
    [XmlElement("dynamicPermissionDef")] public DynamicPermissionDef dynamicPermissionDef = new DynamicPermissionDef();
    [XmlElement("weeklyBonusSponsor")] public WeeklyBonusSponsor weeklyBonusSponsor = new WeeklyBonusSponsor();
    [XmlElement("DateEventsDefs")] public DateEventsDef dateEventsDef = new DateEventsDef();
    [XmlElement("urlDefs")] public URLDef urlDefs = new URLDef();

    /// <summary>
    /// Groups ad view limits, per-provider offer settings, interstitial placements and sponsor
    /// slots read from the advertisement element. Every member is null when its child element is
    /// absent.
    /// </summary>
    [Serializable]
    public class Advertisement
    {
        /// <summary>
        /// One named limit. Placements refer to it by string id through Source.adViewLimitId and
        /// PlacementToLimitMapping.limitId. The two TimeSpan fields are skipped by the serializer
        /// and filled through the string properties below.
        /// </summary>
        [Serializable]
        public class AdViewLimit
        {
            [XmlAttribute] public string id;
            [XmlIgnore] public TimeSpan installPeriod;
            [XmlAttribute] public int installSkip;
            [XmlAttribute] public int count;
            [XmlIgnore] public TimeSpan period;
            [XmlAttribute] public int skip;
            [XmlAttribute] public bool showToNationsMember;

            /// <summary>
            /// TimeSpan.Parse reads the [d.]hh:mm[:ss] form, so "1.00:00:00" becomes one day and
            /// "00:30:00" thirty minutes. An absent attribute leaves TimeSpan.Zero, because the
            /// setter is never called. An empty or malformed value throws and aborts the whole
            /// load.
            /// </summary>
            [XmlAttribute("installPeriod")]
            public string installPeriodString
            {
                get { return installPeriod.ToString(); }
                set { installPeriod = TimeSpan.Parse(value); }
            }

            /// <summary>
            /// Uses the same proxy pattern as installPeriodString. TimeSpan.ToString gives the
            /// invariant constant format, which TimeSpan.Parse reads back, so a write and re-read
            /// round-trips.
            /// </summary>
            [XmlAttribute("period")]
            public string periodString
            {
                get { return period.ToString(); }
                set { period = TimeSpan.Parse(value); }
            }
        }

        /// <summary>
        /// Nested as placements → placement → sources → source. Each source names a provider, the
        /// ad view limit it draws on, a context string and optional target filters.
        /// </summary>
        [Serializable]
        public class InterstitialVideo
        {
            [Serializable]
            public class Placement
            {
                [Serializable]
                public class Source
                {
                    /// <summary>
                    /// VideoAdProvider is parsed from the attribute by enum member name; an absent
                    /// attribute gives the enum's zero value.
                    /// </summary>
                    [XmlAttribute] public VideoAdProvider provider;
                    [XmlAttribute] public string adViewLimitId;
                    [XmlAttribute] public string context;
                    /// <summary>
                    /// Each target element is read by Target.ReadXml into a name-to-value
                    /// dictionary, so a target can carry any set of attributes without new fields.
                    /// </summary>
                    [XmlArray("targets"), XmlArrayItem("target")] public Target[] targets;
                    [XmlAttribute] public bool useFallback;
                }

                /// <summary>
                /// The placement id is an InterstitialAdVideoPlacement member name, not free text,
                /// so an unknown name fails the load.
                /// </summary>
                [XmlAttribute] public InterstitialAdVideoPlacement id;
                [XmlArray("sources"), XmlArrayItem("source")] public Source[] sources;
            }

            [XmlArray("placements"), XmlArrayItem("placement")] public Placement[] placements;
        }

        [Serializable]
        public class TrialPay
        {
            [XmlAttribute("appKey")] public string appKey;
            [XmlAttribute("isActive")] public bool isActive;
            [XmlAttribute("description")] public string description;
            [XmlAttribute("frequency")] public int frequency; // at least, this number of minutes between showing offerwalls
            /// <summary>
            /// This default is kept unless the XML supplies an eventTag attribute.
            /// </summary>
            [XmlAttribute("eventTag")] public string eventTag = "event_offerwall";
        }

        [Serializable]
        public class Tapjoy
        {
            [XmlAttribute("sdkKey")] public string sdkKey;
            [XmlAttribute("isActive")] public bool isActive;
            [XmlAttribute("placementName")] public string placementName = "placement_offerwall";
        }

        [Serializable]
        public class PeanutLabs
        {
            [XmlAttribute("appKey")] public string appKey;
            [XmlAttribute("appId")] public int appId;
            [XmlAttribute("isActive")] public bool isActive;
            [XmlAttribute("androidMaxSdkVersion")] public int androidMaxSdkVersion;
        }

        /// <summary>
        /// A custom IXmlSerializable reader. Instead of fixed fields, it collects every attribute
        /// on a target element into values, keyed by attribute name.
        /// </summary>
        public class Target : IXmlSerializable
        {
            /// <summary>
            /// Keys are attribute names as the reader reports them, prefix included. Namespace
            /// declarations on the element are attributes too, so they also land in this
            /// dictionary.
            /// </summary>
            public Dictionary<string, string> values = new Dictionary<string, string>();

            /// <summary>
            /// Writing is not supported. Serializing any object graph that holds a Target instance
            /// throws NotSupportedException, so these settings can only be read through this type.
            /// </summary>
            public void WriteXml(System.Xml.XmlWriter writer)
            {
                throw new NotSupportedException();
            }

            public void ReadXml(System.Xml.XmlReader reader)
            {
                // MoveToNextAttribute walks each attribute of the element in turn and returns
                // false after the last one. With no attributes it returns false at once, and
                // values stays empty.
                while (reader.MoveToNextAttribute())
                    this.values[reader.Name] = reader.Value;
                // Skip steps past the whole target element, children included, so the serializer
                // resumes at the next sibling. Without it, the reader would still be inside this
                // element when control returns to the serializer.
                reader.Skip();
            }

            /// <summary>
            /// Null is the customary return for IXmlSerializable.GetSchema.
            /// </summary>
            public System.Xml.Schema.XmlSchema GetSchema()
            {
                return null;
            }
        }

        /// <summary>
        /// Ties a placement id string to an AdViewLimit id, optionally narrowed by targets that are
        /// read the same way as Source.targets.
        /// </summary>
        [Serializable]
        public class PlacementToLimitMapping
        {
            [XmlAttribute] public string placementId;
            [XmlAttribute] public string limitId;
            [XmlArray("targets"), XmlArrayItem("target")] public Target[] targets;
        }

        /// <summary>
        /// Shared by the putt preview and putter pal sponsorship slots. Dates go through
        /// DateTime.Parse with no empty check, so an empty startDate or endDate attribute throws,
        /// while a missing one leaves DateTime.MinValue.
        /// </summary>
        [Serializable]
        public class SponsorAd
        {
            [XmlAttribute] public bool enabled;
            [XmlAttribute] public string imageUrl;
            [XmlIgnore] public DateTime startDate;
            [XmlIgnore] public DateTime endDate;

            /// <summary>
            /// DateTime.Parse and ToString both follow the current thread culture, so the attribute
            /// text must be in a form that culture accepts.
            /// </summary>
            [XmlAttribute("startDate")]
            public string startDateString
            {
                get { return startDate.ToString(); }
                set { startDate = DateTime.Parse(value); }
            }

            [XmlAttribute("endDate")]
            public string endDateString
            {
                get { return endDate.ToString(); }
                set { endDate = DateTime.Parse(value); }
            }
        }

        /// <summary>
        /// Unlike SponsorAd, the dates here are nullable, and an empty attribute is ignored, so a
        /// missing or blank date stays null instead of throwing.
        /// </summary>
        [Serializable]
        public class TwitterTournamentSponsor
        {
            [XmlAttribute] public bool enabled;
            [XmlAttribute] public string tournamentId;
            [XmlAttribute] public string twitterMessage;
            [XmlAttribute] public string inGameMessage;
            [XmlIgnore] public Nullable<DateTime> startDate;
            [XmlIgnore] public Nullable<DateTime> endDate;

            [XmlAttribute("startDate")]
            public string startDateString
            {
                // A null Nullable<DateTime> formats as an empty string, which the setter then
                // ignores, so a null date survives a write and re-read.
                get { return startDate.ToString(); }
                set
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        startDate = DateTime.Parse(value);
                    }
                }
            }

            [XmlAttribute("endDate")]
            public string endDateString
            {
                get { return endDate.ToString(); }
                set
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        endDate = DateTime.Parse(value);
                    }
                }
            }
        }

        /// <summary>
        /// The title, body and button fields hold string ids, not display text. maxViews and
        /// hideOptionMinViews are stored as given, with no range checks here.
        /// </summary>
        [Serializable]
        public class CoinRoomPostGamePrompt
        {
            [XmlAttribute] public bool enabled;
            [XmlIgnore] public Nullable<DateTime> startDate;
            [XmlIgnore] public Nullable<DateTime> endDate;
            [XmlAttribute] public string coinRoomName;
            [XmlAttribute] public string titleTextStringId;
            [XmlAttribute] public string bodyTextStringId;
            [XmlAttribute] public string buttonTextStringId;
            [XmlAttribute] public string imageUrl;
            [XmlAttribute] public string linkUrl;
            [XmlAttribute] public string promptId;
            [XmlAttribute] public int maxViews;
            [XmlAttribute] public int hideOptionMinViews;

            [XmlAttribute("startDate")]
            public string startDateString
            {
                get { return startDate.ToString(); }
                set
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        startDate = DateTime.Parse(value);
                    }
                }
            }

            [XmlAttribute("endDate")]
            public string endDateString
            {
                get { return endDate.ToString(); }
                set
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        endDate = DateTime.Parse(value);
                    }
                }
            }

            /// <summary>
            /// Requires enabled plus both dates, with the current UTC time strictly between them,
            /// so a missing date keeps the prompt inactive even when enabled. Dates parsed without
            /// a zone suffix are compared tick for tick with UtcNow, so the XML times act as UTC.
            /// For example, a window that opened an hour ago and closes tomorrow is active, but at
            /// the exact start instant it is not.
            /// </summary>
            public bool IsActive
            {
                get
                {
                    return enabled
                           && startDate.HasValue
                           && DateTime.UtcNow > startDate.Value
                           && endDate.HasValue
                           && DateTime.UtcNow < endDate.Value;
                }
            }
        }

        /// <summary>
        /// An array of AdViewLimit under an adViewLimits wrapper. Sources and mappings look limits
        /// up here by their id string.
        /// </summary>
        [XmlArray("adViewLimits"), XmlArrayItem("adViewLimit")] public AdViewLimit[] adViewLimits;
        [XmlElement("trialpay")] public TrialPay trialPay;
        [XmlElement("tapjoy")] public Tapjoy tapjoy;
        [XmlElement("peanutLabs")] public PeanutLabs peanutLabs;
        /// <summary>
        /// An XmlElement with no name maps to an element named interstitialVideo, the field name.
        /// </summary>
        [XmlElement] public InterstitialVideo interstitialVideo;
        /// <summary>
        /// The XML element names on these two slots must match their attribute spelling exactly, or
        /// the field stays null.
        /// </summary>
        [XmlElement("puttpreviewsponsorship")] public SponsorAd puttPreviewAd;
        [XmlElement("putterpalponsorship")] public SponsorAd putterPalAd;
        [XmlElement("twitterSponsorship")] public TwitterTournamentSponsor twitterSponsor;
        [XmlElement("coinRoomPostGamePrompt")] public CoinRoomPostGamePrompt coinRoomPostGamePrompt;
    }

    /// <summary>
    /// Switched by a plain isEnabled flag. The float timeouts, expiration and reward amount are
    /// read as raw numbers and are 0 when their attribute is absent.
    /// </summary>
    [Serializable]
    public class UnityAds
    {
        [XmlAttribute] public bool isEnabled;
        [XmlAttribute] public bool includeLowMemoryDevices;
        [XmlAttribute] public string appId;
        [XmlAttribute] public string currencyName;
        [XmlAttribute] public bool showRewardedVideoRewardNotification;
        [XmlAttribute] public float rewardedVideoOfferRequestTimeoutSeconds;
        [XmlAttribute] public float rewardedVideoOfferExpirationTimeSeconds;
        [XmlAttribute] public float interstitialOfferRequestTimeoutSeconds;
        [XmlAttribute] public float serverControlledRewardAmount;
        [XmlAttribute] public bool rewatchRewardVideo;
        [XmlAttribute] public bool isLoggingEnabled;
    }

    /// <summary>
    /// This class and the two after it switch on with an isEnabled flag plus a separate
    /// includeLowMemoryDevices flag, whereas the provider classes further down express both as a
    /// single DeviceSpec.
    /// </summary>
    [Serializable]
    public class Applifier
    {
        [XmlAttribute] public bool isEnabled;
        [XmlAttribute] public bool includeLowMemoryDevices;
        [XmlAttribute] public string gameId;
    }

    [Serializable]
    public class AppLovin
    {
        [XmlAttribute] public bool isEnabled;
        [XmlAttribute] public bool includeLowMemoryDevices;
        [XmlAttribute] public string sdkKey;
    }

    [Serializable]
    public class Flurry
    {
        [XmlAttribute] public bool isEnabled;
        [XmlAttribute] public bool includeLowMemoryDevices;
        [XmlAttribute] public string apiKey;
        [XmlAttribute] public string adSpaceVideo;
    }

    /// <summary>
    /// isEnabledOn and autoInitSdkOn each take one DeviceSpec name, and both are NoDevices when
    /// their attribute is absent.
    /// </summary>
    [Serializable]
    public class Vungle
    {
        [XmlAttribute] public DeviceSpec isEnabledOn;
        [XmlAttribute] public DeviceSpec autoInitSdkOn;
        [XmlAttribute] public string appId;
        [XmlAttribute] public float videoRequestTimeoutSeconds;
    }

    [Serializable]
    public class AdColony
    {
        [XmlAttribute] public DeviceSpec isEnabledOn;
        [XmlAttribute] public DeviceSpec autoInitSdkOn;
        [XmlAttribute] public string appId;
        [XmlAttribute] public float videoRequestTimeoutSeconds;
        /// <summary>
        /// Zones are name and id pairs under a zones wrapper; the list is null when the wrapper is
        /// missing.
        /// </summary>
        [XmlArray("zones"), XmlArrayItem("zone")] public List<AdColonyZone> zones;
    }

    [Serializable]
    public class AdColonyZone
    {
        [XmlAttribute] public string zoneName;
        [XmlAttribute] public string zoneId;
    }

    [Serializable]
    public class Chartboost
    {
        [XmlAttribute] public DeviceSpec isEnabledOn;
        [XmlAttribute] public DeviceSpec autoInitSdkOn;
        [XmlAttribute] public float videoRequestTimeoutSeconds;
        [XmlAttribute] public float videoPlaybackTimeoutSeconds;
    }

    [Serializable]
    public class GoogleIMA
    {
        [XmlAttribute] public DeviceSpec isEnabledOn;
        [XmlAttribute] public float videoRequestTimeoutSeconds;
        [XmlAttribute] public string tagURL;
        /// <summary>
        /// An absent fallbackProvider attribute leaves the VideoAdProvider zero value.
        /// </summary>
        [XmlAttribute] public VideoAdProvider fallbackProvider;
        [XmlAttribute] public string publisherID;
    }

    /// <summary>
    /// Mixes child elements (rateApp, customRateApp) with attributes (launchCount,
    /// hoursBetweenPrompt) on the same thirdPartyAddons element.
    /// </summary>
    [Serializable]
    public class ThirdPartyAddons
    {
        [XmlElement("rateApp")] public bool rateApp;
        [XmlElement("customRateApp")] public bool customRateApp;
        [XmlAttribute] public int launchCount;
        [XmlAttribute] public int hoursBetweenPrompt;
    }

    /// <summary>
    /// True when at least one loaded Subscription has active set. Each null link in the chain
    /// returns false before Count runs, so a config without a subscriptions element reports none.
    /// For example, three entries with one active give Count 1 and true.
    /// </summary>
    public bool ActiveSubscriptions
    {
        get
        {
            return subscriptions != null
                   && subscriptions.subscriptions != null
                   && subscriptions.subscriptions.Count(s => s.active) > 0;
        }
    }

    [Serializable]
    public class EquipmentSearchOptions
    {
        [XmlAttribute] public bool includeRentals;
        [XmlAttribute] public bool equippedOnly;
    }

    // Auto Tap Config Vars
    [Serializable]
    public class AutoTapVars
    {
        // How close to the target an auto tap will goto max meter
        [XmlAttribute("autoTapModeMaxDistance")] public float autoTapModeMaxDistance;
        [XmlAttribute("autoTapModeAllowTournaments")] public bool autoTapModeAllowTournaments;
        [XmlAttribute("autoTapModeAllowPracticeGames")] public bool autoTapModeAllowPracticeGames;
        // Should we show a UI message when entering or exiting auto tap mode
        [XmlAttribute("autoTapShowMessage")] public bool autoTapShowMessage;
    }

    /// <summary>
    /// All thresholds are read as raw floats with no range checks, and each is 0 when its attribute
    /// is absent.
    /// </summary>
    [Serializable]
    public class CameraSelectionVars
    {
        [XmlAttribute("reversePuttMaxAerialDistance")] public float reversePuttMaxAerialDistance;
        [XmlAttribute("reversePuttMinAerialHeightDifference")] public float reversePuttMinAerialHeightDifference;

        [XmlAttribute("forwardPuttStartToPinThreshold")]
        public float forwardPuttStartToPinThreshold;

        [XmlAttribute("forwardPuttHalfwayCoverageHoldTime")]
        public float forwardPuttHalfwayCoverageHoldTime;

        [XmlAttribute("forwardPuttShortDistancePassPinToCut")]
        public float forwardPuttShortDistancePassPinToCut;

        [XmlAttribute("forwardPuttMaxAerialDistance")] public float forwardPuttMaxAerialDistance;
        [XmlAttribute("forwardPuttMinAerialHeightDifference")] public float forwardPuttMinAerialHeightDifference;
    }

    /// <summary>
    /// Created inline on the root, so these defaults apply whenever the multiplayer element or any
    /// single attribute is absent: enabled, stroke play, practice mode, shotTimeout 30,
    /// pollingPeriod 2 and dialogTimeout 20.
    /// </summary>
    public class Multiplayer
    {
        /// <summary>
        /// maxPlayers 4 and rematchTimeout 120 hold unless the quickPlay element overrides them;
        /// courseId stays null and sameTierMatchupTimeout 0 when not given.
        /// </summary>
        public class QuickPlay
        {
            [XmlAttribute] public string courseId;
            [XmlAttribute] public int sameTierMatchupTimeout;
            [XmlAttribute] public int maxPlayers = 4;
            [XmlAttribute] public int rematchTimeout = 120;
        }

        public class CoinGames
        {
            /// <summary>
            /// Each range and level bound stays -1 unless the XML gives it, and timeOut stays 10;
            /// nothing here checks that a min is below its max.
            /// </summary>
            public class MatchingCriteria
            {
                [XmlAttribute] public bool searchAll;
                [XmlAttribute] public int timeOut = 10;
                [XmlAttribute] public int minRangeA = -1;
                [XmlAttribute] public int maxRangeA = -1;
                [XmlAttribute] public int minLevelA = -1;
                [XmlAttribute] public int minRangeB = -1;
                [XmlAttribute] public int maxRangeB = -1;
                [XmlAttribute] public int minLevelB = -1;
            }

            [XmlAttribute] public bool advancedMatchMakingEnabled;
            [XmlAttribute] public float coinTierScorePivot = 90;
            /// <summary>
            /// Deserialized match items are added to this list, which starts empty, so their order
            /// follows the XML.
            /// </summary>
            [XmlArray("matching"), XmlArrayItem("match")] public List<MatchingCriteria> matchingCriteria = new List<MatchingCriteria>();
        }

        public class InvitedPlay
        {
            [XmlAttribute] public int inviteBannerTimeout;
            [XmlAttribute] public int inviteResponseTimeout = 120;
        }

        [XmlAttribute] public bool isEnabled = true;
        /// <summary>
        /// An absent minTier attribute leaves the Tier enum's zero value.
        /// </summary>
        [XmlAttribute] public Tier minTier;
        [XmlAttribute] public GameType gameType = GameType.StrokePlay;
        [XmlAttribute] public GameMode gameMode = GameMode.Practice;
        [XmlAttribute] public int shotTimeout = 30;
        [XmlAttribute] public float pollingPeriod = 2f;
        [XmlAttribute] public bool nextShotPotentialDisplayEnabled;
        [XmlAttribute] public int dialogTimeout = 20;
        [XmlElement] public QuickPlay quickPlay = new QuickPlay();
        [XmlElement] public InvitedPlay invitedPlay = new InvitedPlay();
        [XmlElement] public CoinGames coinGames = new CoinGames();
    }

    public class Canvas
    {
        [XmlAttribute] public int id;
        [XmlAttribute] public int level;
        [XmlAttribute] public int version;
    }

    public class CalloutTab
    {
        [XmlAttribute] public int level;
        [XmlAttribute] public string description;
    }

    [Serializable]
    public class Notification
    {
        /// <summary>
        /// The member names are lower case, and the attribute text must match that case exactly;
        /// absolute is the default when delayType is absent.
        /// </summary>
        public enum DelayType
        {
            absolute,
            relative
        }

        [XmlAttribute] public string id;
        [XmlAttribute] public string action;
        [XmlAttribute] public string body;
        [XmlAttribute] public bool enabled;
        [XmlAttribute] public DelayType delayType;
        /// <summary>
        /// Null means no delay was given. The string proxy below sets it to null on an empty
        /// attribute.
        /// </summary>
        [XmlIgnore] public TimeSpan? delay;

        /// <summary>
        /// Unlike the other TimeSpan proxies, an empty value clears delay to null instead of
        /// throwing. A null delay formats as an empty string, so it round-trips. "00:05:00" gives
        /// five minutes.
        /// </summary>
        [XmlAttribute("delay")]
        public string delayString
        {
            get { return delay.ToString(); }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    delay = TimeSpan.Parse(value);
                }
                else
                {
                    delay = null;
                }
            }
        }
    }

    /// <summary>
    /// The tiers value stays one raw string; no splitting or parsing happens here.
    /// </summary>
    [Serializable]
    public class TiersNotAllowed
    {
        [XmlAttribute("tiers")] public string tiers;
    }

    [Serializable]
    public class BundleId
    {
        [XmlAttribute("id")] public string id;
    }

    [Serializable]
    public class PromoBundles
    {
        /// <summary>
        /// One promo window, given as an offset and a duration, each parsed as a TimeSpan.
        /// </summary>
        public class TimeSlot
        {
            [XmlIgnore] public TimeSpan timeOffset;
            [XmlIgnore] public TimeSpan availableFor;
            [XmlAttribute("enabled")] public bool isEnabled;

            /// <summary>
            /// An empty timeOffset becomes zero, but an empty availableFor throws in
            /// TimeSpan.Parse. Both stay zero when their attribute is absent.
            /// </summary>
            [XmlAttribute("timeOffset")]
            public string timeOffsetString
            {
                get { return this.timeOffset.ToString(); }
                set
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        this.timeOffset = new TimeSpan(0);
                    }
                    else
                    {
                        this.timeOffset = TimeSpan.Parse(value);
                    }
                }
            }

            [XmlAttribute("availableFor")]
            public string availableForString
            {
                get { return this.availableFor.ToString(); }
                set { this.availableFor = TimeSpan.Parse(value); }
            }
        }

        public class ExtraImage
        {
            [XmlAttribute] public string id;
            [XmlAttribute] public string tallUrl;
        }

        [XmlAttribute("enabled")] public bool isEnabled;
        [XmlArray("bundleIds"), XmlArrayItem("bundleId")] public List<BundleId> bundleIds = new List<BundleId>();
        [XmlArray("timeslots"), XmlArrayItem("timeslot")] public List<TimeSlot> timeSlots = new List<TimeSlot>();
        /// <summary>
        /// Has no initializer, so it is null when the extraImages wrapper is missing, which matters
        /// to TryGetExtraImageById.
        /// </summary>
        [XmlArray("extraImages"), XmlArrayItem("extraImage")] public List<ExtraImage> extraImages;
        /// <summary>
        /// A lazily built index over extraImages, kept out of the XML. Because it is built once,
        /// later edits to extraImages are not reflected in it.
        /// </summary>
        [XmlIgnore] private Dictionary<string, ExtraImage> extraImagesMapping;

        /// <summary>
        /// Builds the id index on the first call and then looks ids up in the dictionary. If
        /// extraImages is null, the first call throws ArgumentNullException from ToDictionary. Two
        /// images sharing an id throw ArgumentException, and a null id throws from TryGetValue. For
        /// example, with images "a" and "b" loaded, "b" returns true with that image, while "c"
        /// returns false and null.
        /// </summary>
        public bool TryGetExtraImageById(string id, out ExtraImage extraImage)
        {
            if (this.extraImagesMapping == null)
            {
                this.extraImagesMapping = this.extraImages.ToDictionary(x => x.id, x => x);
            }

            return this.extraImagesMapping.TryGetValue(id, out extraImage);
        }
    }

    /// <summary>
    /// Non-holiday bundles are matched by the exact values in levels, and holiday bundles by the
    /// inclusive levelRangeMin to levelRangeMax range.
    /// </summary>
    [Serializable]
    public class LevelUpBundle
    {
        public class Level
        {
            [XmlAttribute("value")] public int value;
        }

        /// <summary>
        /// Parsed by member name; None is the value when bundleClass is absent.
        /// </summary>
        public enum BundleClass
        {
            None,
            Bronze,
            Silver,
            Gold,
            Holiday
        }

        [XmlAttribute] public string bundleId;
        [XmlAttribute] public BundleClass bundleClass;
        [XmlAttribute] public int discountPercentage;

        [XmlArray("levels"), XmlArrayItem("level")]
        public List<Level> levels = new List<Level>();

        [XmlAttribute] public int levelRangeMin;
        [XmlAttribute] public int levelRangeMax;
    }

    [Serializable]
    public class LevelUpBundles
    {
        /// <summary>
        /// Both dates are filled by the string proxies below and stay DateTime.MinValue when their
        /// attribute is missing.
        /// </summary>
        [XmlIgnore] public DateTime holidayPromoStartDate;
        [XmlIgnore] public DateTime holidayPromoEndDate;
        [XmlAttribute] public string bronzeBundleTexture;
        [XmlAttribute] public string silverBundleTexture;
        [XmlAttribute] public string goldBundleTexture;
        [XmlAttribute] public string fallbackBundleTexture;
        [XmlAttribute] public string holidayBundleTexture;
        [XmlAttribute] public string bronzeHeaderTexture;
        [XmlAttribute] public string silverHeaderTexture;
        [XmlAttribute] public string goldHeaderTexture;
        [XmlAttribute] public string fallbackHeaderTexture;
        [XmlAttribute] public string holidayHeaderTexture;
        [XmlAttribute] public string creditsTexture;
        [XmlAttribute] public string coinsTexture;
        [XmlAttribute] public string spinsTexture;
        [XmlAttribute] public string scratchersTexture;
        [XmlAttribute] public int timeLimitHours = 24;
        /// <summary>
        /// Defaults to true, so GetBundleForLevel falls back unless the XML sets this false.
        /// </summary>
        [XmlAttribute] public bool useFallbackBundle = true;
        [XmlAttribute] public string fallbackBundleId;

        [XmlArray("bundles"), XmlArrayItem("levelUpBundle")]
        public List<LevelUpBundle> bundles = new List<LevelUpBundle>();

        /// <summary>
        /// There is no empty check here, unlike the nullable date proxies, so an empty attribute
        /// throws FormatException during the load.
        /// </summary>
        [XmlAttribute("holidayPromoStartDate")]
        public string holidayPromoStartDateString
        {
            get { return this.holidayPromoStartDate.ToString(); }
            set { this.holidayPromoStartDate = DateTime.Parse(value); }
        }

        [XmlAttribute("holidayPromoEndDate")]
        public string holidayPromoEndDateString
        {
            get { return this.holidayPromoEndDate.ToString(); }
            set { this.holidayPromoEndDate = DateTime.Parse(value); }
        }

        /// <summary>
        /// Scans bundles in XML order and returns the first non-holiday bundle whose levels list
        /// holds the exact level. For example, with Bronze {5,10} listed before Silver {10,20},
        /// level 10 returns Bronze. Level 7 matches neither and goes to the fallback step.
        /// </summary>
        public LevelUpBundle GetBundleForLevel(int level)
        {
            foreach (LevelUpBundle bundle in this.bundles)
            {
                // Holiday bundles are skipped, so their levels list never matches here; they are
                // found only by range in GetHolidayBundleForLevel.
                if (bundle.bundleClass == LevelUpBundle.BundleClass.Holiday)
                {
                    continue;
                }

                if (bundle.levels.Exists(l => l.value == level))
                {
                    return bundle;
                }
            }

            // Even when falling back, the result can still be null if no bundle carries
            // fallbackBundleId.
            if (this.useFallbackBundle)
            {
                return this.GetFallbackBundle();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the first Holiday bundle in list order whose inclusive range contains level.
        /// With ranges 1-10 and 5-20, level 7 returns the 1-10 bundle and level 21 returns null. A
        /// holiday bundle without range attributes has 0..0 and matches only level 0. No fallback
        /// is applied here.
        /// </summary>
        public LevelUpBundle GetHolidayBundleForLevel(int level)
        {
            foreach (LevelUpBundle bundle in this.bundles)
            {
                if (bundle.bundleClass != LevelUpBundle.BundleClass.Holiday)
                {
                    continue;
                }

                if (level >= bundle.levelRangeMin && level <= bundle.levelRangeMax)
                {
                    return bundle;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches on string equality of bundleId and does not check bundleClass, so the fallback
        /// can be any class, Holiday included. When fallbackBundleId is null, it returns the first
        /// bundle whose bundleId is also null.
        /// </summary>
        public LevelUpBundle GetFallbackBundle()
        {
            foreach (LevelUpBundle bundle in this.bundles)
            {
                if (bundle.bundleId == this.fallbackBundleId)
                {
                    return bundle;
                }
            }

            return null;
        }
    }

    //implicitly enabled
    [Serializable]
    public class StaticBundles
    {
        /// <summary>
        /// There is no enabled switch on this group; each StaticBundle carries its own active flag.
        /// </summary>
        [XmlArray("bundles"), XmlArrayItem("bundle")]
        public List<StaticBundle> bundles = new List<StaticBundle>();
    }

    //implicitly enabled
    [Serializable]
    public class Subscriptions
    {
        /// <summary>
        /// The root's ActiveSubscriptions property scans this list. In the XML, the wrapper is
        /// subscriptionDefs and each item is subscription.
        /// </summary>
        [XmlArray("subscriptionDefs"), XmlArrayItem("subscription")]
        public List<Subscription> subscriptions = new List<Subscription>();
    }

    [Serializable]
    public class StaticBundle
    {
        [XmlAttribute] public string id;
        [XmlAttribute] public string image;
        [XmlAttribute] public bool active;
    }

    /// <summary>
    /// Holds a monthly and an annual product id plus an image, with active gating whether it counts
    /// toward ActiveSubscriptions.
    /// </summary>
    [Serializable]
    public class Subscription
    {
        [XmlAttribute] public string monthly_id;
        [XmlAttribute] public string annual_id;
        [XmlAttribute] public string image;
        [XmlAttribute] public bool active;
    }

    /// <summary>
    /// The attribute names IsDiscounted, NonDiscountedValue and DiscountAmount are capitalised and
    /// must match that case. Note that the discountedAmount field reads DiscountAmount.
    /// </summary>
    [Serializable]
    public class Product
    {
        [XmlAttribute("id")] public string id;
        /// <summary>
        /// Parsed by ProductRepository.ProductFlag member name; an absent attribute gives that
        /// enum's zero value.
        /// </summary>
        [XmlAttribute] public ProductRepository.ProductFlag flag;
        [XmlAttribute] public int priority;
        [XmlAttribute("IsDiscounted")] public bool isDiscounted = false;
        [XmlAttribute("NonDiscountedValue")] public int nonDiscountedValue = 0;
        [XmlAttribute("DiscountAmount")] public int discountedAmount = 0;
    }

    [Serializable]
    public class VersusFlags
    {
        public class Flag
        {
            [XmlAttribute("region")] public string region;
        }

        public class BatchType
        {
            [XmlAttribute("type")] public string type;
            /// <summary>
            /// XmlElement on a list flattens it: flag elements sit directly inside batchType, with
            /// no wrapper element.
            /// </summary>
            [XmlElement("flag")] public List<Flag> flags;
        }

        [XmlArray("batchTypes"), XmlArrayItem("batchType")]
        public List<BatchType> batchTypes;
    }

    [Serializable]
    public class ConfirmPurchases
    {
        [XmlAttribute]
        public bool enabled;
        [XmlAttribute]
        public bool advancedParse;
        /// <summary>
        /// Filled by dateString through DateTime.Parse with no empty check, so an empty date
        /// attribute throws, while a missing one leaves DateTime.MinValue.
        /// </summary>
        [XmlIgnore]
        public DateTime date;

        [XmlAttribute("date")]
        public string dateString
        {
            get { return this.date.ToString(); }
            set { this.date = DateTime.Parse(value); }
        }
    }

    /// <summary>
    /// The date is kept as raw text and is not parsed here, unlike the proxied dates elsewhere in
    /// this file.
    /// </summary>
    [Serializable]
    public class CourseUnlockDate
    {
        [XmlAttribute]
        public string date;
    }

    /// <summary>
    /// The root reads this from the deviceBindCreditGiveAway element; amount is 0 when its
    /// attribute is absent.
    /// </summary>
    [Serializable]
    public class DeviceBindCreditGiveaway
    {
        [XmlAttribute]
        public int amount;
    }

    [Serializable]
    public class SaveAccountPrompt
    {
        [XmlAttribute]
        public bool displayAfterScorecard;
        [XmlAttribute]
        public bool displayAfterLoad;
        [XmlAttribute]
        public bool displayAfterCreditPurchase;

    }

    /// <summary>
    /// Pairs an id with a link string; the root reads a list of these from trackingInteractions.
    /// </summary>
    [Serializable]
    public class Tracking
    {
        [XmlAttribute("id")]
        public string id;

        [XmlAttribute("link")]
        public string link;
    }

    [Serializable]
    public class DeviceTokenSettings
    {
        [XmlAttribute]
        public int timeOutSeconds;
    }

    /// <summary>
    /// The default threshold applies when the lowMemoryDevice element or its attribute is missing.
    /// As a ulong, the field cannot hold a negative value, and negative text fails the load.
    /// </summary>
    [Serializable]
    public class LowMemoryDevice
    {
        [XmlAttribute]
        public ulong threshold = 1000000000;
    }

    /// <summary>
    /// Created inline on the root, so these sizes and purge switches apply unless the cacheManager
    /// element overrides them attribute by attribute.
    /// </summary>
    [Serializable]
    public class CacheManagerSettings
    {
        [XmlAttribute]
        public bool isEnabled = true;
        [XmlAttribute]
        public ulong cacheSize = 20000000;
        [XmlAttribute]
        public ulong rotateFolderSize = 25000000;
        [XmlAttribute]
        public bool purgeEnabled = true;
        [XmlAttribute]
        public bool purgeLegacyCache = true;
        [XmlAttribute]
        public bool purgeDefaultUrlCache = true;
        [XmlAttribute]
        public bool purgeTORRIFENUrlCache = true;
    }

    /// <summary>
    /// Only the decrypted form is kept. The setter runs the attribute text through
    /// TORRIFENEncryption.XORdecrypt, and the getter returns that result, so writing this object
    /// back out emits the decrypted text under key.
    /// </summary>
    [Serializable]
    public class GoogleIABKey
    {
        /// <summary>
        /// Private, so the serializer ignores it and sees only the key property.
        /// </summary>
        string decryptedKey;

        [XmlAttribute]
        public string key
        {
            get
            {
                return this.decryptedKey;
            }
            set
            {
                this.decryptedKey = TORRIFENEncryption.XORdecrypt(value, "");
            }
        }
    }

    [Serializable]
    public class CreditsPage
    {
        [XmlAttribute]
        public bool enabled = true;
    }

    [Serializable]
    public class FacebookSDK
    {
        /// <summary>
        /// The XmlType name keeps this nested Level apart from LevelUpBundle.Level in the same
        /// serialized graph. XmlSerializer throws when two types in one namespace share an XML type
        /// name.
        /// </summary>
        [XmlType("FacebookSDKLevel")]
        public class Level
        {
            [XmlAttribute("value")]
            public int value;
        }

        [XmlAttribute]
        public bool likeButtonEnabled;
        [XmlAttribute]
        public string facebookLikePage;
        [XmlAttribute]
        public bool facebookLogin;
        /// <summary>
        /// Both lists use level items under their own wrapper and are null when the wrapper is
        /// missing.
        /// </summary>
        [XmlArray("loginLevelDisplay"), XmlArrayItem("level")]
        public List<Level> loginLevelDisplay;
        [XmlArray("scoreCardLevelDisplay"), XmlArrayItem("level")]
        public List<Level> scoreCardLevelDisplay;
    }

    [Serializable]
    public class SlowMeterBoost
    {
        [XmlAttribute]
        public bool practiceGamesOnly;
        [XmlAttribute]
        public bool tournamentEnabled;
        /// <summary>
        /// The PowerUpDef child element is null when absent, even though the SlowMeterBoost object
        /// itself always exists on the root.
        /// </summary>
        [XmlElement]
        public PowerUpDef slowMeterBoostDef;
    }

    /// <summary>
    /// Each slot (driver, woods, irons, wedges, putting, ball) is null when its element is missing.
    /// Inside a present slot, every stat absent from the XML stays 1.0.
    /// </summary>
    [Serializable]
    public class EquipmentWeights
    {
        public class WeightStats
        {
            [XmlAttribute]
            public float distance = 1.0f;
            [XmlAttribute]
            public float precision = 1.0f;
            [XmlAttribute]
            public float forgiveness = 1.0f;
            [XmlAttribute]
            public float shotShaping = 1.0f;
            [XmlAttribute]
            public float spin = 1.0f;
            [XmlAttribute]
            public float meterSpeed = 1.0f;
            [XmlAttribute]
            public float balance = 1.0f;
            [XmlAttribute]
            public float durability = 1.0f;
        }

        [XmlElement]
        public WeightStats driver;
        [XmlElement]
        public WeightStats woods;
        [XmlElement]
        public WeightStats irons;
        [XmlElement]
        public WeightStats wedges;
        [XmlElement]
        public WeightStats putting;
        [XmlElement]
        public WeightStats ball;
    }

    [Serializable]
    public class SkyTrak
    {
        [XmlAttribute]
        public DeviceSpec isEnabledOn;
        /// <summary>
        /// The attribute names keep the Threshhold spelling, and the XML must use it exactly.
        /// </summary>
        [XmlAttribute]
        public float totalSpeedConfidenceThreshhold;
        [XmlAttribute]
        public float measurementConfidenceThreshhold;
        [XmlAttribute]
        public float defaultPuttDistance;
        [XmlAttribute]
        public float toggleSwingDistance;
        /// <summary>
        /// Stays -1 unless the XML gives timeOut. disablePromoBundle below defaults to true.
        /// </summary>
        [XmlAttribute]
        public float timeOut = -1;
        // skytrak device specific LE Promotion setting
        [XmlAttribute]
        public bool disablePromoBundle = true;
    }

    public class EvritixConfig
    {
        [XmlAttribute]
        public DeviceSpec isEnabledOn;
        [XmlIgnore]
        public TimeSpan installPeriod;
        [XmlAttribute]
        public bool disablePromoBundle = true;

        /// <summary>
        /// Reads the subscriptionCheckPeriod attribute into installPeriod. The XML must use
        /// subscriptionCheckPeriod, because the serializer takes the attribute name, not the
        /// property name, and the same TimeSpan.Parse rules apply.
        /// </summary>
        [XmlAttribute("subscriptionCheckPeriod")]
        public string installPeriodString
        {
            get { return installPeriod.ToString(); }
            set { installPeriod = TimeSpan.Parse(value); }
        }
    }

    [Serializable]
    public class GameCenter
    {
        [XmlAttribute]
        public bool isEnabled;
        /// <summary>
        /// Kept at 10 unless the gamecenter element gives authenticationTimeOut.
        /// </summary>
        [XmlAttribute]
        public float authenticationTimeOut = 10.0f; // in seconds
    }

    public class SpinnerPrize
    {
        public enum PrizeItem
        {
            /// <summary>
            /// Parsed by member name from prizeItem; Coins is the value when the attribute is
            /// absent.
            /// </summary>
            Coins,
            Scratchers,
            Spins,
            ClubRental // leased via TORRIFEN payments system.
        }

        [XmlAttribute]
        public PrizeItem prizeItem;
        [XmlAttribute]
        public int quantity;

        /// <summary>
        /// Having no Xml attribute, this public field is read and written as a child element named
        /// tagName; it stays an empty string when absent.
        /// </summary>
        public string tagName = string.Empty;
    }

    public class PoolDetail
    {
        [XmlAttribute]
        public string serverSideName;
        [XmlAttribute]
        public string prettyName;
        [XmlAttribute]
        public string backgroundPicUrl;
        [XmlAttribute]
        public bool enabled;
        [XmlAttribute]
        public GimmeCode gimmeCode;
        [XmlAttribute]
        public int minStake;
        [XmlAttribute]
        public string sponsorPicUrl;
        [XmlAttribute]
        public string sponsorLogoLightUrl;
        [XmlAttribute]
        public string sponsorLogoDarkUrl;
        [XmlAttribute]
        public string sponsorName;
        [XmlAttribute]
        public bool hideTitleLabelWithSponsor;
        /// <summary>
        /// tierMin and tierMax default to Tier.None instead of the enum's zero value.
        /// </summary>
        [XmlAttribute]
        public Tier tierMin = Tier.None;
        [XmlAttribute]
        public Tier tierMax = Tier.None;
        /// <summary>
        /// MinValue and MaxValue leave the sponsor window open-ended until the startDate and
        /// endDate attributes narrow it.
        /// </summary>
        [XmlIgnore]
        public DateTime sponsorStartDate = DateTime.MinValue;
        [XmlIgnore]
        public DateTime sponsorEndDate = DateTime.MaxValue;
        [XmlAttribute]
        public string entryFee = string.Empty;

        /// <summary>
        /// DateTime.Parse has no empty check here, so an empty attribute throws, while a missing
        /// one keeps the open-ended default.
        /// </summary>
        [XmlAttribute("startDate")]
        public string startDateString
        {
            get { return sponsorStartDate.ToString(); }
            set { sponsorStartDate = DateTime.Parse(value); }
        }

        [XmlAttribute("endDate")]
        public string endDateString
        {
            get { return sponsorEndDate.ToString(); }
            set { sponsorEndDate = DateTime.Parse(value); }
        }

        /// <summary>
        /// Requires all three sponsor image URLs to be set and the current UTC time inside the
        /// window, inclusive at the start and exclusive at the end. With both dates absent, only
        /// the image checks matter. This differs from CoinRoomPostGamePrompt.IsActive, which needs
        /// both dates and excludes the start instant.
        /// </summary>
        public bool IsSponsorActive
        {
            get
            {
                return !string.IsNullOrEmpty(sponsorPicUrl)
                && !string.IsNullOrEmpty(sponsorLogoLightUrl)
                && !string.IsNullOrEmpty(sponsorLogoDarkUrl)
                && DateTime.UtcNow >= sponsorStartDate
                && DateTime.UtcNow < sponsorEndDate;
            }
        }
    }

    [Serializable]
    public class DivisionRewards
    {
        [XmlAttribute]
        public int coinsFirstPlace;
        [XmlAttribute]
        public int coinsSecondPlace;
        [XmlAttribute]
        public int coinsThirdPlace;
        [XmlAttribute]
        public int coinsRestOfTopTen;
    }

    [Serializable]
    public class ProgressSetting
    {
        [XmlAttribute]
        public int division;
        [XmlAttribute]
        public float divisionSlider;
        [XmlAttribute]
        public int notch;
        [XmlAttribute]
        public float labelSlider;
        /// <summary>
        /// divisionName stays "TRIAL" unless given, and divisionRewards is created inline, so each
        /// coin amount is 0 when the element is missing.
        /// </summary>
        [XmlAttribute]
        public string divisionName = "TRIAL";
        [XmlAttribute]
        public LabelSetup labelSetup;

        [XmlElement]
        public DivisionRewards divisionRewards = new DivisionRewards();
    }

    [Serializable]
    public class LeaderboardSetting
    {
        [XmlAttribute]
        public int playersChangingDivision = 30;
        [XmlAttribute]
        public int maxPromotableDivision = 14;
        [XmlAttribute]
        public int minDemotableDivision = 2;
        /// <summary>
        /// Parsed by DayOfWeek member name, such as "Monday", the default; resetHourOfDayUTC
        /// defaults to 6.
        /// </summary>
        [XmlAttribute]
        public DayOfWeek resetDayOfWeekUTC = DayOfWeek.Monday;
        [XmlAttribute]
        public int resetHourOfDayUTC = 6;
    }

    [Serializable]
    public class SoftCurrency
    {
        [XmlAttribute]
        public int firstTimeFTEAward = 0;
        [XmlAttribute]
        public int firstTimeFTEPool = 0;
        /// <summary>
        /// The three arrays are null when their wrappers are missing; leaderboardSetting is always
        /// present because it is created inline.
        /// </summary>
        [XmlArray("SpinnerPrizes"), XmlArrayItem("SpinnerPrize")]
        public SpinnerPrize[] spinnerPrizes;
        [XmlArray("PoolDetails"), XmlArrayItem("PoolDetail")]
        public PoolDetail[] poolDetails;
        [XmlArray("ProgressSettings"), XmlArrayItem("ProgressSetting")]
        public ProgressSetting[] progressSettings;

        [XmlElement]
        public LeaderboardSetting leaderboardSetting = new LeaderboardSetting();
    }

    [Serializable]
    public class CrashReporting
    {
        [XmlAttribute]
        public bool commandsLeaveBreadcrumbs = true;
    }

    [Serializable]
    public class LocationService
    {
        [XmlAttribute]
        public bool enabled = true;
        [XmlAttribute]
        public float locationTimeOut = 30.0f; // in seconds
    }

    /// <summary>
    /// Holds nested definitions: default game parameters, positions given as Point elements with x,
    /// y and z attributes, per-target effect sections, per-player colours and per-bay ball
    /// positions. The room timeouts stay -1 unless given.
    /// </summary>
    [Serializable]
    public class TGDR
    {
        public class JalleViaGameParameters
        {
            [XmlAttribute]
            public GameMode gameMode;
            [XmlAttribute]
            public string courseId;
            [XmlAttribute]
            public string holes;
            [XmlAttribute]
            public string teeId;
        }

        public class Point
        {
            [XmlAttribute]
            public float x;
            [XmlAttribute]
            public float y;
            [XmlAttribute]
            public float z;
        }

        public class TargetEffectsDef
        {
            public class SectionDef
            {
                [XmlAttribute]
                public string particleFX;
                [XmlAttribute]
                public float particleWidth;
                [XmlAttribute]
                public float particleRadius;
                [XmlAttribute]
                public string soundFX;
            }

            [XmlAttribute]
            public string targetId;
            [XmlAttribute]
            public string displayName;
            [XmlAttribute]
            public string targetColor;

            /// <summary>
            /// Each target carries its own ordered list of sections, each with a particle effect,
            /// sizes and a sound.
            /// </summary>
            [XmlArray("SectionDefs"), XmlArrayItem("SectionDef")]
            public SectionDef[] sectionDefs;
        }

        public class JalleViaColorDef
        {
            [XmlAttribute]
            public int playerIndex;
            [XmlAttribute]
            public string ballTrailColor;
            [XmlAttribute]
            public string chatMessageColor;
            [XmlAttribute]
            public string textLabelColor;
        }

        public class BayDef
        {
            /// <summary>
            /// Parsed by Bay member name; leftSideBallPos and rightSideBallPos are null when their
            /// elements are missing.
            /// </summary>
            [XmlAttribute]
            public Bay bay;
            [XmlAttribute]
            public string teeId;
            [XmlAttribute]
            public bool enabled;
            [XmlElement]
            public Point leftSideBallPos;
            [XmlElement]
            public Point rightSideBallPos;
        }

        [XmlAttribute]
        public bool enabled = true;
        [XmlAttribute]
        public int entryFee;
        [XmlAttribute]
        public float pollingPeriod = 2.0f;
        [XmlAttribute]
        public int lobbyTimeoutSeconds = 3;
        [XmlAttribute]
        public float trailFadeOutTime = 4f;
        [XmlAttribute]
        public float trailLength = 0.4f;
        [XmlAttribute]
        public string systemMessageColor = "2CABDB";
        [XmlAttribute]
        public int roomTimeOut = -1;
        [XmlAttribute]
        public int privateRoomTimeOut = -1;
        [XmlAttribute]
        public int privateRoomInviteTimeOut = -1;
        [XmlAttribute]
        public bool privateRoomEnabled = true;

        [XmlElement]
        public JalleViaGameParameters defaultGameParameters;
        [XmlElement]
        public Point defaultAimPosition;
        [XmlElement]
        public Point defLeftSideBallPos;
        [XmlElement]
        public Point defRightSideBallPos;
        [XmlArray("TargetEffectsDefs"), XmlArrayItem("TargetEffectsDef")]
        public TargetEffectsDef[] targetEffectsDefs;
        [XmlArray("ColorDefs"), XmlArrayItem("ColorDef")]
        public JalleViaColorDef[] colorDefs;
        [XmlArray("BayDefs"), XmlArrayItem("BayDef")]
        public BayDef[] bayDefs;
    }

    /// <summary>
    /// Maps a course id to a colour string; the root holds these in an array under LightingDefs.
    /// </summary>
    [Serializable]
    public class LightingDef
    {
        [XmlAttribute]
        public string courseId;
        [XmlAttribute]
        public string hexColor;
    }

    [Serializable]
    public class FlagWindAsset
    {
        [XmlAttribute]
        public string assetName;
        [XmlAttribute]
        public string animState;
        /// <summary>
        /// minSpeed and maxSpeed are stored as given; nothing here checks that min does not exceed
        /// max.
        /// </summary>
        [XmlAttribute]
        public float minSpeed;
        [XmlAttribute]
        public float maxSpeed;
    }

    [Serializable]
    public class FlagAssets
    {
        /// <summary>
        /// XmlElement flattens this list, so flagWindAsset elements sit directly inside flagAssets,
        /// with no wrapper.
        /// </summary>
        [XmlElement("flagWindAsset")]
        public List<FlagWindAsset> flagWindAssets = new List<FlagWindAsset>();
    }

    [Serializable]
    public class GooglePlayDef
    {
        [XmlAttribute]
        public bool authenticationEnabled;
        [XmlAttribute]
        public float authenticationTimeOut = 120; // in seconds
    }

    [Serializable]
    public class GeneralSettings
    {
        [XmlAttribute]
        public bool puttPreviewEnabled;
        [XmlAttribute]
        public bool shotDisplayEnabled;
        [XmlAttribute]
        public bool advancedPuttingEnabled;
        [XmlAttribute]
        public bool turfWarEnabled;
        [XmlAttribute]
        public bool languageOptionEnabled;
        [XmlAttribute]
        public bool referFriendEnabled;
        [XmlAttribute]
        public string earnCreditsFeatureMessage;
        [XmlAttribute]
        public bool replaceAvatarTexturesForEditor;
        /// <summary>
        /// Parsed by TopShopCommand.DefaultTab member name; an absent attribute gives that enum's
        /// zero value.
        /// </summary>
        [XmlAttribute]
        public TopShopCommand.DefaultTab defaultProShopTab;
        [XmlAttribute]
        public int hoursBetweenClubRequest = -1;
        [XmlAttribute]
        public float clubMessagePolling = 3;
        [XmlAttribute]
        public int clubMessageCharacterLimit = 140; //twitter length
        [XmlAttribute]
        public int clubMessageMaxMessages = 100;
        [XmlAttribute]
        public int groupPassPrice = 175;
        [XmlAttribute]
        public int singlePassPrice = 37;
        /// <summary>
        /// Defaults to Tier.Amateur unless the settings element gives clubCreationTier.
        /// </summary>
        [XmlAttribute]
        public Tier clubCreationTier = Tier.Amateur;
        [XmlAttribute]
        public string customCoursesImage = "courses/TORRIFENCustomCourses_FC_01/CourseSelect";
        [XmlAttribute]
        public float gearPurchasePolling = 2;
        [XmlAttribute]
        public float gearPurchaseTimeout = 15;
        [XmlAttribute]
        public bool customBallFXEnabled = true;

        [XmlAttribute]
        public bool displayFlashSalesIfTheyExist = true;
    }

    /// <summary>
    /// This class and HighQualityGraphicSettings have the same shape but are separate types, each
    /// read from its own lowQuality or highQuality element.
    /// </summary>
    public class LowQualityGraphicSettings
    {
        [XmlAttribute]
        public bool worldRenderTextureEnabled;
        [XmlAttribute]
        public int vsyncCount = 0;
    }

    public class HighQualityGraphicSettings
    {
        [XmlAttribute]
        public bool worldRenderTextureEnabled;
        [XmlAttribute]
        public int vsyncCount = 0;
    }

    [Serializable]
    public class GraphicSettings
    {
        [XmlAttribute]
        public bool reflectionProbesEnabled;

        [XmlElement]
        public LowQualityGraphicSettings lowQuality = new LowQualityGraphicSettings();

        [XmlElement]
        public HighQualityGraphicSettings highQuality = new HighQualityGraphicSettings();
    }

    [Serializable]
    public class DynamicPermissionDef
    {
        [XmlAttribute]
        public bool enabled = true;
    }

    [Serializable]
    public class CountryClubPassDef
    {
        /// <summary>
        /// Player ranges and price are stored as given; nothing here checks that ranges are ordered
        /// or do not overlap.
        /// </summary>
        [XmlAttribute]
        public int minActivePlayers;
        [XmlAttribute]
        public int maxActivePlayers;
        [XmlAttribute]
        public int price;
    }

    [Serializable]
    public class WeeklyBonusSponsor
    {
        /// <summary>
        /// Each win entry defaults to position 1 and packType "SILVER" when its attributes are
        /// absent.
        /// </summary>
        public class Wins
        {
            [XmlAttribute]
            public int position = 1;
            [XmlAttribute]
            public string packType = "SILVER";
        }

        [XmlAttribute]
        public int showReminderTweens = 1;
        [XmlAttribute]
        public int reminderFrequency = 20;
        [XmlAttribute]
        public int refreshesEvery = 7;

        [XmlArray("wins"), XmlArrayItem("win")]
        public List<Wins> wins = new List<Wins>();
    }

    [Serializable]
    public class FeaturedTournamentGroup
    {
         [XmlAttribute]
        public string groupName;
        /// <summary>
        /// Unlike the string-proxied dates elsewhere, these DateTime fields are serialized
        /// directly. The serializer expects the xs:dateTime (ISO 8601) form and throws on other
        /// text.
        /// </summary>
        [XmlAttribute]
        public DateTime startTime;
        [XmlAttribute]
        public DateTime endTime;
        [XmlAttribute]
        public string clientDisplayName;
    }

    [Serializable]
    public class DateEventsDef
    {
        /// <summary>
        /// The event dates default to an open-ended window. The string proxies fill them through
        /// DateTime.Parse, which throws on an empty attribute.
        /// </summary>
        public class DateEvent
        {
            [XmlAttribute]
            public string id;
            [XmlAttribute]
            public string ballHexColor;
            [XmlAttribute]
            public string ballTrailHexColor;
            [XmlAttribute]
            public string ballEffectHexColor;

            [XmlIgnore]
            public DateTime eventStartDate = DateTime.MinValue;
            [XmlIgnore]
            public DateTime eventEndDate = DateTime.MaxValue;

            [XmlAttribute("startDate")]
            public string startDateString
            {
                get { return eventStartDate.ToString(); }
                set { eventStartDate = DateTime.Parse(value); }
            }

            [XmlAttribute("endDate")]
            public string endDateString
            {
                get { return eventEndDate.ToString(); }
                set { eventEndDate = DateTime.Parse(value); }
            }
        }

        /// <summary>
        /// Each item element is named DateEventsDef, inside a DateEvents wrapper, even though its
        /// type is DateEvent.
        /// </summary>
        [XmlArray("DateEvents"), XmlArrayItem("DateEventsDef")]
        public List<DateEvent> dateEvents = new List<DateEvent>();
    }

    [Serializable]
    public class URLDef
    {
        /// <summary>
        /// Both URLs stay null when the urlDefs element or its attributes are missing, since the
        /// URLDef object itself is created inline.
        /// </summary>
        [XmlAttribute("privacyUrl")]
        public string privacyUrl;
        [XmlAttribute("termsUrl")]
        public string termsUrl;
    }

}
