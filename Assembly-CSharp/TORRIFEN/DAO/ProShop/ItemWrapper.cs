using System.Xml.Serialization;

namespace TORRIFEN.DAO.ProShop
{
	/// <summary>
	/// A pro shop item as the shop offers it; a set (a club set, a bundle) lists the items it
	/// holds in itemSetItems.
	/// </summary>
	public class ItemWrapper
	{
		[XmlElement("Item")]
		public Item item;

		[XmlArray("ItemSetItems"), XmlArrayItem("ItemWrapper")]
		public ItemWrapper[] itemSetItems;
	}
}
