/*
 * Holds the settings for one runtime environment, read from XML: each nested class maps one XML
 * section's attributes, and Init builds the single static instance from a text resource named
 * after the environment. Init must run before anything reads instance, because
 * Media.tabletMediaBaseUrl and the UserInteraction URL builders call back into instance for the
 * version number. The version number comes from a separate resource, loaded on first use and
 * cached. Several media URLs are built by joining a configured base to fixed relative paths.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("environment")]
public class EnvironmentConfig
{
	public class CommunitySite
	{
		[XmlAttribute]
		public string hostname;
	}
	
    public class APIKeys {
        [XmlAttribute]
        public string facebookApiKey;

        [XmlAttribute]
        public string crittercismApiKey;

        [XmlAttribute]
        public string appStoreId;

        [XmlAttribute]
        public string adConfigId;
    }
    
    public class AppStore
	{
        [XmlIgnore]
        public string[] productPrefixes;

        /// <summary>
        /// Links the productPrefixCSV attribute to the array. Reading "a,b" from XML sets
        /// productPrefixes to {"a","b"}, and the getter joins the array back with commas, or
        /// returns null when no array is set.
        /// </summary>
        [XmlAttribute("productPrefixCSV")] // XML map to string
        public string productPrefixesCSV {
        	private get { return productPrefixes != null ? String.Join(",", productPrefixes) : null; }
        	set { productPrefixes = value.Split(','); }
        }

		[XmlAttribute]
		public string policyURL;
	}

    public class GameCenter {
        [XmlAttribute]
        public string prefix;
    }
	
	/// <summary>
	/// The field initializers act as defaults. The serializer creates the object first and then
	/// overwrites only the attributes present in the XML, so a section that leaves out a path
	/// attribute keeps the path given here.
	/// </summary>
	public class GameServer
	{
		[XmlAttribute]
		public string genericRouterPath = "/router/5_0f/default.ashx";

		[XmlAttribute]
		public string productRouterPath = "/router/5_0f/TORRIFEN/default.ashx";

        [XmlAttribute]
        public string gameServerPath = "/gameserver/2_0f/default.ashx";

		[XmlAttribute]
		public string domainName;
		
		[XmlAttribute]
		public string hostname;
	}
    
	public class GolfApi
	{
		[XmlAttribute]
		public string hostname;
		
		[XmlAttribute]
		public string callrouterPath = "/callspackler";
	}
	
	public class AdjustEvent
	{
		[XmlAttribute]
		public string id;
		
		[XmlAttribute]
		public string token;
	}

    public class AdjustApi {
        [XmlAttribute]
        public bool enabled;
        [XmlAttribute]
        public bool useSandbox;
        [XmlAttribute]
        public string appToken;
        [XmlArray("events")]
        [XmlArrayItem("event", typeof(AdjustEvent))]
        public AdjustEvent[] events;

        /// <summary>
        /// Scans events in order and returns the token of the first entry whose id equals the
        /// argument, or null when none matches. events must not be null, because foreach over a
        /// null array throws.
        /// </summary>
        public string GetToken(string id) {
            foreach(AdjustEvent e in events) {
                if(e.id == id) {
                    return e.token;
                }
            }
            return null;
        }
    }

    public class AmplitudeAPI {
        [XmlAttribute]
        public string apiKey;
        [XmlAttribute]
        public string environment;
    }
    
    public class Kontagent
	{
        [XmlAttribute]
        public string apiKey;
    }
	
	public class ComScore
	{
		[XmlAttribute]
		public string publisherSecret;
		
		[XmlAttribute]
		public string customerC2;
	}

	public class GoogleCloudMessaging
	{
		[XmlAttribute]
		public string senderId;
	}
	
	/// <summary>
	/// Each media base has a remote value and an optional local value. The local value applies only
	/// inside the editor.
	/// </summary>
	public class Media
	{
		[XmlAttribute("mediaBaseUrl")]
		public string _mediaBaseUrl;
		
		[XmlAttribute]
		public string mediaBaseUrlLocal;

		[XmlAttribute("tabletMediaBaseUrl")]
		public string _rawTabletMediaBaseUrl;

		/// <summary>
		/// Cache for the resolved tablet base; it is not read from XML. Once it is filled it is
		/// returned unchanged, so later edits to the raw or local fields are not seen.
		/// </summary>
		[XmlIgnore]
		public string _tabletMediaBaseUrl;

		[XmlAttribute]
		public string tabletMediaBaseUrlLocal;
		
		[XmlAttribute]
		public string tabletMediaBundlePath;
		[XmlAttribute]
		public string dmsBaseUrl;
		
		[XmlAttribute]
		public bool useBinaryXml;

		[XmlIgnore]
		public string mediaBaseUrl {
			// This is resolved again on every access and, unlike the tablet base, gets no version
			// expansion.
			get { return GetLocalOrRemoteUrl(mediaBaseUrlLocal, _mediaBaseUrl); }
		}

		[XmlIgnore]
		public string tabletMediaBaseUrl
		{
			get {
				// On first access this picks the local or remote value and replaces ${version}
				// with GetVersionNumber(). With version text V, "media/${version}/" becomes
				// "media/V/". This needs EnvironmentConfig.instance, so it must not run before
				// Init.
				if (_tabletMediaBaseUrl == null) {
					_tabletMediaBaseUrl = ExpandUrlVersion(GetLocalOrRemoteUrl(tabletMediaBaseUrlLocal, _rawTabletMediaBaseUrl));
				}
				return _tabletMediaBaseUrl;
			}
		}

		[XmlAttribute]
		public string promoBaseUrl {
			get { return dmsBaseUrl + "promos/"; }
		}

		[XmlAttribute]
		public string clashBaseUrl {
			get { return mediaBaseUrl + "assets/tournament/wgtclash/"; }
		}

		/// <summary>
		/// These prefixes are relative paths with no base URL, unlike clashBaseUrl and
		/// powerUpsPrefx, which already include mediaBaseUrl.
		/// </summary>
		[XmlIgnore]
		public string prizeUrlPrefix {
			get { return "assets/prizes/"; }
		}
		
		[XmlIgnore]
		public string communityUrlPrefix {
			get { return "assets/community/"; }
		}

		[XmlIgnore]
		public string avatarImageUrlPrefix {
			get { return communityUrlPrefix + "images/torrifen/"; }
		}
		
		[XmlIgnore]
		public string proShopUrlPrefix {
			get { return communityUrlPrefix + "images/torrifen/proshop/assets/"; }
		}
		
		[XmlIgnore]
		public string countryClubImageUrlPrefix {
			get { return communityUrlPrefix + "images/torrifen/clubs/customize/"; }
		}
		
		[XmlIgnore]
		public string customImageUrlPrefix {
			get { return dmsBaseUrl + "upload/"; }
		}

        [XmlIgnore]
        public string flagUrlPrefix {
            get { return communityUrlPrefix + "images/torrifen/flags/png/"; }
        }

		[XmlIgnore]
		public string gameLoaderUrlPrefix {
			get { return "ads/gameloader/"; }
		}
		[XmlIgnore]
		public string inGameAdUrlPrefix {
			get { return "ads/ingame/"; }
		}

		[XmlIgnore]
		public string powerUpsPrefx {
			get { return mediaBaseUrl + "/assets/sprites/powerups/"; }
		}

		[XmlIgnore]
		public string equipmentPrefx {
			get { return "assets/sprites/equipment/"; }
		}

		private string GetLocalOrRemoteUrl(string localUrl, string remoteUrl) {
			// The local URL wins only inside the Unity editor and only when one was configured. In
			// a player build the remote value is used even when a local one is set.
			return Application.isEditor && localUrl != null ? localUrl : remoteUrl;
		}

		private string ExpandUrlVersion(string url) {
			return url.Replace("${version}", EnvironmentConfig.instance.GetVersionNumber());
		}
	}

	public class UserInteraction
	{
		[XmlAttribute]
		public string faq;
		
		[XmlAttribute]
		public string feedback;
		
		public string GetFAQUrl(string username, string deviceID) {
			// The user block is the text "username#deviceID" encoded as UTF-8 and then Base64.
			string userInfo = ProShopRequestHandler.Base64Encode(String.Format("{0}#{1}", username, deviceID), Encoding.UTF8);
			// format is {0} is the platform, {1} is client version and {2} is the encoded data.
			return string.Format(faq, EnumConverter.PlatformToFeedback(), EnvironmentConfig.instance.GetVersionNumber(), userInfo);
		}

        public string GetFeedbackUrl(string a_ref, string username, string deviceID) {
            string userInfo = ProShopRequestHandler.Base64Encode(String.Format("{0}#{1}", username, deviceID), Encoding.UTF8);
            
            // The feedback template fills four slots: {0} platform, {1} client version, {2} a_ref,
            // {3} the encoded user block. string.Format throws FormatException if the template
            // names a slot beyond {3}.
            return string.Format(feedback, EnumConverter.PlatformToFeedback(), EnvironmentConfig.instance.GetVersionNumber(), a_ref, userInfo);
        }
	}

    public class SkyTrak
    {
        [XmlAttribute]
        public string hostname;

        [XmlAttribute]
        public string apiPath;

        [XmlAttribute]
        public string devKey;
    }

	public static EnvironmentConfig instance {get; private set;}

    [XmlElement]
	public APIKeys apiKeys;
	
	[XmlElement]
	public AppStore appStore;
	
	[XmlElement]
	public GameCenter gameCenter;
	
	[XmlElement]
	public CommunitySite communitySite;
	
	[XmlElement]
	public GameServer gameServer;
	
	[XmlElement]
	public GolfApi golfApi;
	
	[XmlElement("adjust")]
	public AdjustApi adjustApi;

    [XmlElement]
    public Kontagent kontagent;
    
    [XmlElement("amplitude")]
    public AmplitudeAPI amplitude;

	[XmlElement]
	public ComScore comScore;
	
	[XmlElement]
	public GoogleCloudMessaging googleCloudMessaging;
	
	[XmlElement]
	public Media media;
	
	[XmlElement]
	public WWWFactoryConfig wwwFactory;

	[XmlElement]
	public UserInteraction userInteraction;

	[XmlIgnore]
	public string versionNumber;

	[XmlIgnore]
	public string environmentName;

    [XmlElement]
    public SkyTrak skyTrak;

	public static void Init(string environment) {
		// The resource path is the static folder plus the environment name: Init("prod") loads
		// "StaticEnvironmentConfig/Android/prod".
		TextAsset environmentConfig = (TextAsset)TORRIFENResources.Load (GetStaticEnvironmentPath() + environment, typeof(TextAsset));

        // instance is replaced before environmentName is set. Any earlier instance, together with
        // its cached version and tablet URL, is dropped.
        instance = XmlHelper.ParseXml<EnvironmentConfig>(environmentConfig.text, null);

		instance.environmentName = environment;
    }

	public string GetVersionNumber() {
		// Loads and trims the VersionNumber resource once; later calls return the cached string.
		if(versionNumber == null) {
			var textAsset = TORRIFENResources.Load ("VersionNumber") as TextAsset;
			versionNumber = textAsset.text.Trim();
		}
		return versionNumber;
	}

	public static string GetStaticEnvironmentPath() {
		return "StaticEnvironmentConfig/Android/";
	}

	public static string GetDynamicEnvironmentPath() {
		return "DynamicEnvironmentConfig/Android/";
	}
}
