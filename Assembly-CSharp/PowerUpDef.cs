using System.Xml.Serialization;

/// <summary>
/// Catalogue entry of a power-up, such as the slow meter boost.
/// </summary>
public class PowerUpDef : EquipmentDef
{
	[XmlAttribute("name")]
	public string name;
}
