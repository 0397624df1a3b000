using System.Xml.Serialization;
using TORRIFEN.DAO.ProShop;

/// <summary>
/// A pro shop reply listing items.
/// </summary>
[XmlRoot("ItemListResponse")]
public class ItemListResponse
{
	public class ItemList
	{
		[XmlArray("Items"), XmlArrayItem("Item")]
		public Item[] items;
	}

	[XmlElement("ItemList")]
	public ItemList itemList;
}
