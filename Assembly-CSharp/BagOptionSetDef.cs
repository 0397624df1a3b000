using System.Xml.Serialization;

/// <summary>
/// Catalogue entry of a set of bag options.
/// </summary>
public class BagOptionSetDef : EquipmentDef
{
	[XmlAttribute("name")]
	public string name;
}
