using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.ProShop
{
	/// <summary>
	/// A shop billboard: the category it opens, narrowed to some brands.
	/// </summary>
	public class Billboard
	{
		[XmlElement("Category")]
		public ItemCategory category;

		[XmlArray("BrandCodes"), XmlArrayItem("string")]
		public List<string> brandCodes = new List<string>();
	}
}
