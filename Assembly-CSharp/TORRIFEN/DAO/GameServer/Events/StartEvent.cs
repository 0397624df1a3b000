using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// The game started, with its properties.
	/// </summary>
	public class StartEvent : BaseEvent
	{
		[XmlElement("Data")]
		public PropertyData data;
	}
}
