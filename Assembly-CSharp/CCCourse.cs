using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// A course a country club tournament can be played on: the club's own (virtual) courses and the
/// game's, with the game type played on it and the pin setups it offers.
/// </summary>
public class CCCourse
{
	/// <summary>
	/// One pin setup, by code and label.
	/// </summary>
	public class PinConfigOption
	{
		[XmlElement("Code")]
		public string code;

		[XmlElement("Label")]
		public string label;
	}

	[XmlElement("Code")]
	public string code;

	[XmlElement("Name")]
	public string name;

	/// <summary>
	/// True for a course the club built.
	/// </summary>
	[XmlElement("IsVirtual")]
	public bool isVirtual;

	[XmlElement("GameType")]
	public GameType gameType;

	[XmlArray("PinConfigOptions"), XmlArrayItem("PinConfigOption")]
	public List<PinConfigOption> pinConfigOptions = new List<PinConfigOption>();
}
