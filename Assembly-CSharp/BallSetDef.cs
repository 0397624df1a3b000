using System.Xml.Serialization;

/// <summary>
/// Catalogue entry of a set of balls, with the ratings the inventory shows; a Durability of -1
/// means the balls never wear out.
/// </summary>
public class BallSetDef : EquipmentDef
{
	public class InventoryDisplay
	{
		[XmlAttribute("name")]
		public string Name;

		[XmlAttribute("iconUrl")]
		public string iconUrl;

		[XmlAttribute("distance")]
		public float Distance;

		[XmlAttribute("spin")]
		public float Spin;

		[XmlAttribute("feel")]
		public float Feel;

		[XmlAttribute("durability")]
		public float Durability;
	}

	[XmlElement("inventoryDisplay")]
	public InventoryDisplay inventoryDisplay;
}
