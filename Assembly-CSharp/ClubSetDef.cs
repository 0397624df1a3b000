using System.Xml.Serialization;

/// <summary>
/// Catalogue entry of a set of irons, shown in the inventory as one item.
/// </summary>
public class ClubSetDef : EquipmentDef
{
	public class InventoryDisplay
	{
		[XmlAttribute("name")]
		public string name;

		[XmlAttribute("subsetIconUrl")]
		public string subsetIconUrl;
	}

	[XmlElement("inventoryDisplay")]
	public InventoryDisplay inventoryDisplay;
}
