using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Catalogue entry of a club: its class (Driver, Wood, Hybrid, P, PW, SW...), how far it hits
/// with each kind of swing, and how the club selector and inventory show it.
/// </summary>
public class ClubDef : EquipmentDef
{
	public class ClubDistances
	{
		public class Distance
		{
			[XmlAttribute("swingType")]
			public string swingType;

			[XmlAttribute("max")]
			public float max;
		}

		[XmlElement("distance")]
		public List<Distance> distances = new List<Distance>();

		/// <summary>
		/// The longest the club hits with the named kind of swing; 0 when it has none listed.
		/// </summary>
		public float getMaxDistance(string swingType)
		{
			Distance distance = distances.Find(d => d.swingType == swingType);
			return distance != null ? distance.max : 0f;
		}
	}

	public class ClubSelectorDisplay
	{
		[XmlAttribute("buttonLabel")]
		public string buttonLabel;
	}

	public class InventoryDisplay
	{
		[XmlAttribute("name")]
		public string name;

		[XmlAttribute("iconUrl")]
		public string iconUrl;

		[XmlAttribute("label")]
		public string label;
	}

	[XmlAttribute("clubClass")]
	public string clubClass;

	[XmlElement("clubDistances")]
	public ClubDistances clubDistances;

	[XmlElement("clubSelectorDisplay")]
	public ClubSelectorDisplay clubSelectorDisplay;

	[XmlElement("inventoryDisplay")]
	public InventoryDisplay inventoryDisplay;
}
