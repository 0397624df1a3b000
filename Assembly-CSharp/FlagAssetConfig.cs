/*
 * Maps a list of flag assets from XML, each with an id plus flag and pole asset definitions. The
 * static instance is settable, and lookups go through FindById.
 */
using System.Xml.Serialization;

[XmlRoot("flagAssetConfig")]
public class FlagAssetConfig {
    [XmlArray("simpleFlagAssets")]
    [XmlArrayItem("simpleFlagAsset")]
    public SimpleFlagAssetDef[] simpleFlagAssetDefs;

    public static FlagAssetConfig instance {get; set;}

    /// <summary>
    /// Linear scan that returns the first entry with an equal id, or null when none matches. The
    /// array must not be null.
    /// </summary>
    public SimpleFlagAssetDef FindById(string id) {
        foreach(var simpleAsset in simpleFlagAssetDefs) {
            if (simpleAsset.id == id) {
                return simpleAsset;
            }
        }
        return null;
    }

    public class SimpleFlagAssetDef {
        [XmlAttribute("id")]
        public string id;

        [XmlElement("flag")]
        public SimpleAssetDef flag;

        [XmlElement("pole")]
        public SimpleAssetDef pole;
    }
}
