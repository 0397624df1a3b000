using System.Xml.Serialization;

/// <summary>
/// Catalogue entry of a bag. A bag that saves setups keeps the clubs and ball chosen for it.
/// </summary>
public class BagDef : EquipmentDef
{
	public class BagIconDisplay : IconDisplay
	{
		[XmlAttribute("name")]
		public string name;
	}

	[XmlElement("iconDisplay")]
	public BagIconDisplay iconDisplay;

	[XmlAttribute("isSaveSetup")]
	public bool isSaveSetup;
}
