using System.Xml.Serialization;

/// <summary>
/// The player reached a new level: the experience they have and the bounds of that level.
/// </summary>
public class NewLevelMessage
{
	[XmlAttribute("Experience")]
	public int Experience;

	[XmlAttribute("ExperienceRequiredThisLevel")]
	public int ExperienceRequiredThisLevel;

	[XmlAttribute("ExperienceRequiredNextLevel")]
	public int ExperienceRequiredNextLevel;

	[XmlAttribute("Level")]
	public int Level;
}
