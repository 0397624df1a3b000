using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// The server's verdict on a Google Play purchase, by its order id.
	/// </summary>
	public class GooglePlayPurchaseEvent : BaseEvent
	{
		[XmlAttribute("OrderId")]
		public string orderId;

		[XmlAttribute("ProductCode")]
		public string productCode;

		[XmlAttribute("Status")]
		public GooglePurchaseStatus status;
	}
}
