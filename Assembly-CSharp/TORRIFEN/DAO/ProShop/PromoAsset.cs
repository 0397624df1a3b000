using System.Xml.Serialization;

namespace TORRIFEN.DAO.ProShop
{
	/// <summary>
	/// A promotion to show: its picture, what it leads to (type and target), and the kind of course
	/// it is for.
	/// </summary>
	[XmlRoot("PromoAsset")]
	public class PromoAsset
	{
		[XmlElement("AssetUrl")]
		public string assetUrl;

		[XmlElement("Type")]
		public PromoType type;

		[XmlElement("Target")]
		public string target { get; set; }

		[XmlElement("Mode")]
		public CourseType mode;
	}
}
