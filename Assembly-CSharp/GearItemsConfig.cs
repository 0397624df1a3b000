/*
 * XML response root listing gear pack definitions and gear item definitions as two arrays.
 */
using System.Xml.Serialization;

[XmlRoot("response")]
public class GearItemsConfig
{
    [XmlArray("gearPacks")]
    [XmlArrayItem("gearPackDef")]
    public GearPackDef[] gearPackDefs;
    [XmlArray("gearItems")]
    [XmlArrayItem("gearItemDef")]
    public GearItemDef[] gearItemDefs;
}
