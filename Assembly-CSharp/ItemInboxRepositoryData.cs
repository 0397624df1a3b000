using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using TORRIFEN.DAO.GameServer;
using TORRIFEN.Scripts.Utility;

/// <summary>
/// The player's inbox as the server lists it.
/// </summary>
public class ItemInboxRepositoryData
{
	/// <summary>
	/// One inbox entry: the entity it holds, when it arrived and its short message. It is read
	/// from the server's entity element with the entity family's definition.
	/// </summary>
	public class Item : IXmlSerializable
	{
		public Guid GameEntityId;

		public DateTime Created;

		public string ShortMsg;

		/// <summary>
		/// Takes the id from the entity and the date and message from its main component, leaving
		/// the reader past the element.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			ServerGameEntity entity = ServerGameEntityHelper.ParseServerGameEntity(reader);
			reader.Read();
			ItemInboxMainComponentData main = (ItemInboxMainComponentData)entity.mainComponentData;
			GameEntityId = entity.id;
			Created = main.Created;
			ShortMsg = main.Subject;
		}

		public void WriteXml(XmlWriter writer)
		{
			throw new NotSupportedException();
		}

		public XmlSchema GetSchema()
		{
			return null;
		}
	}
}
