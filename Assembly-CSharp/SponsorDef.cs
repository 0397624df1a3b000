using System.Xml.Serialization;

/// <summary>
/// A sponsor, by code, and the reputation a player needs before it will sponsor them.
/// </summary>
public class SponsorDef
{
	[XmlAttribute("code")]
	public string code;

	[XmlAttribute("reputationRequired")]
	public int reputationRequired;
}
