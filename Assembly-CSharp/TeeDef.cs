using System.Xml.Serialization;

/// <summary>
/// One tee of a hole: its colour, the cameras that show it and the avatar's scale there.
/// </summary>
public class TeeDef
{
	[XmlAttribute("id")]
	public string id;

	[XmlAttribute("color")]
	public string color;

	[XmlAttribute("coverageId")]
	public string coverageId;

	[XmlAttribute("zoomCoverageId")]
	public string zoomCoverageId;

	[XmlAttribute("avatarScale")]
	public float avatarScale = 1f;
}
