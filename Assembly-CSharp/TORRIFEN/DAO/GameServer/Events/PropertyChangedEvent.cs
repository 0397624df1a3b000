using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORRIFEN.DAO.GameServer.Events
{
	/// <summary>
	/// A player's properties changed on a channel: every property (isDiff false) or only the ones
	/// given, at the given revision.
	/// </summary>
	public class PropertyChangedEvent : BaseEvent
	{
		public class Property
		{
			[XmlAttribute("Key")]
			public string key;

			[XmlAttribute("Value")]
			public string value;
		}

		[XmlAttribute("ChannelType")]
		public NeutronChannelType channelType;

		[XmlAttribute("SourceActorNum")]
		public int sourceActorNum;

		[XmlAttribute("Revision")]
		public int revision;

		[XmlAttribute("IsDiff")]
		public bool isDiff;

		[XmlArray("Data"), XmlArrayItem("e")]
		public List<Property> properties = new List<Property>();

		public IEnumerable<KeyValuePair<string, string>> data
		{
			get
			{
				foreach (Property property in properties)
					yield return new KeyValuePair<string, string>(property.key, property.value);
			}
		}
	}
}
