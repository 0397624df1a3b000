using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using TORRIFEN.DAO.GameServer;
using TORRIFEN.DAO.GameServer.Events;

/// <summary>
/// Fetches the events the game server holds for the player. Each event of the reply's Events list
/// is read as the event class named after its code (GooglePlayPurchase as GooglePlayPurchaseEvent),
/// or as a BaseEvent when there is no such class.
/// </summary>
public class GetEventsRequest : NeutronRequest
{
	public List<BaseEvent> events = new List<BaseEvent>();

	/// <summary>
	/// The events are polled all session long, so one serializer is built per event class.
	/// </summary>
	private static Dictionary<Type, XmlSerializer> serializerCache = new Dictionary<Type, XmlSerializer>();

	public override Endpoint endpoint { get { return Endpoint.GameServer; } }

	public override string operationName { get { return "GetEvents"; } }

	public override void ParseSuccessResponse(WWWWrapper www)
	{
		base.ParseSuccessResponse(www);
		if (state != State.Successful)
			return;
		try
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(www.text);
			foreach (XmlElement element in document.SelectNodes("/response/Events/e"))
			{
				EventCode code = (EventCode)Enum.Parse(typeof(EventCode), element.GetAttribute("Code"));
				Type type = typeof(BaseEvent).Assembly.GetType(typeof(BaseEvent).Namespace + "." + code + "Event") ?? typeof(BaseEvent);
				XmlSerializer serializer;
				if (!serializerCache.TryGetValue(type, out serializer))
				{
					serializer = new XmlSerializer(type, new XmlRootAttribute("e"));
					serializerCache[type] = serializer;
				}
				events.Add((BaseEvent)serializer.Deserialize(new XmlNodeReader(element)));
			}
		}
		catch (Exception e)
		{
			OnParseXmlError(e);
		}
	}
}
