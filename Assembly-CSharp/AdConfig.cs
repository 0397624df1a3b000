/*
 * An XML-deserialized ad configuration. The root holds one set of ad placements per environment,
 * plus ad timing values. Init copies the set whose environment matches into the static currentAds,
 * and FindAdById searches only that selected set. So instance must be assigned before Init, and
 * Init must run before any FindAdById call.
 */
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("adConfigs")]
public class AdConfig
{
    public enum AdType
    {
        DoubleClick_Banner,
        DoubleClick_Interstitial,
        DoubleClick_Custom,
    }

    public enum AdPosition
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }

    public class AdPlacementDef
    {
        [XmlAttribute]
        public string id;

        [XmlAttribute]
        public string adTag;

        [XmlAttribute]
        public AdType type;

        [XmlAttribute]
        public string platforms;

        [XmlAttribute]
        public string targeting;

        [XmlAttribute]
        public string size;

        [XmlAttribute]
        public int width;

        [XmlAttribute]
        public int height;

        [XmlAttribute]
        public AdPosition position = AdPosition.Center;

		[XmlAttribute]
		public string alternate;
    }

    public class AdPlacementDefs
    {
        [XmlAttribute]
        public string environment;

        [XmlElement("adPlacementDef")]
        public AdPlacementDef[] ads;
    }
	
	public class AdTimes
	{
		[XmlElement]
		public int gameLoad;
	}
    
    public static AdConfig instance
    {
        get;
        set;
    }

    public static AdPlacementDefs currentAds
    {
        get;
        set;
    }

    [XmlElement("adPlacementDefs")]
    public AdPlacementDefs[] adLinks;

	[XmlElement("adTimes")]
	public AdTimes adTimes;

    public static void Init(string environmentId)
    {
        // If no environment matches, currentAds becomes null, so FindAdById can only be used after
        // Init has found a match.
        currentAds = instance.FindAdLinksByEnvironmentId(environmentId);
    }

    private AdPlacementDefs FindAdLinksByEnvironmentId(string id)
    {
        // Returns the first set whose environment equals id exactly, or null if none does.
        foreach (AdPlacementDefs def in this.adLinks)
        {
            if (def.environment == id)
            {
                return def;
            }
        }

        return null;
    }

    public AdPlacementDef FindAdById(string id)
    {
        // Searches the static currentAds chosen by Init, not this object's own adLinks, and
        // returns the first placement with a matching id or null.
        foreach (AdPlacementDef def in currentAds.ads)
        {
            if (def.id == id)
            {
                return def;
            }
        }

        return null;
    }
}
