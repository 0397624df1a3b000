using System.Xml.Serialization;

/// <summary>
/// A tee offered on the course, by id, colour and name.
/// </summary>
public class TeeNode
{
	[XmlAttribute("id")]
	public string id;

	[XmlAttribute("color")]
	public string color;

	[XmlAttribute("name")]
	public string name;
}
