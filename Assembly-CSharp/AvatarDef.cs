using System.Xml.Serialization;

/// <summary>
/// Catalogue entry of an avatar.
/// </summary>
public class AvatarDef : EquipmentDef
{
	[XmlAttribute("name")]
	public string name;
}
