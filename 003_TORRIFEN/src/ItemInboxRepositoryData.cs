using System;
using System.Xml.Serialization;

/// <summary>
/// The player's inbox as the server lists it.
/// </summary>
public class ItemInboxRepositoryData
{
	/// <summary>
	/// One inbox entry: the entity it holds, when it arrived and its short message.
	/// </summary>
	public class Item
	{
		[XmlAttribute("GameEntityId")]
		public Guid GameEntityId;

		[XmlAttribute("Created")]
		public DateTime Created;

		[XmlAttribute("ShortMsg")]
		public string ShortMsg;
	}
}
