using System.Xml.Serialization;

namespace TORRIFEN.DAO.ProShop
{
	/// <summary>
	/// An item the pro shop sells, as its replies give it (child elements): name, pictures, texts,
	/// kind, price, and the stock left of a limited apparel item.
	/// </summary>
	public class Item
	{
		[XmlElement("Name")]
		public string name;

		[XmlElement("ItemType")]
		public ItemType itemType;

		/// <summary>
		/// Id of the catalogue entry the item is.
		/// </summary>
		[XmlElement("GameObjectID")]
		public string gameObjectID;

		/// <summary>
		/// Path of the item in the shop; for apparel, the gear code.
		/// </summary>
		[XmlElement("PathName")]
		public string pathName;

		[XmlElement("Price")]
		public int price;

		[XmlElement("IsCoinItem")]
		public bool isCoinItem;

		[XmlElement("ImageLarge")]
		public string imageLarge;

		[XmlElement("DescriptionLong")]
		public string descriptionLong;

		[XmlElement("Color")]
		public string color;

		[XmlElement("IsLimitedApparelItem")]
		public bool isLimitedApparelItem;

		[XmlElement("ItemsRemaining")]
		public int itemsRemaining;
	}
}
