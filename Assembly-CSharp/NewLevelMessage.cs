using System.Xml.Serialization;
using TORRIFEN.DAO.GameServer.Events;

/// <summary>
/// The player reached a new level: the experience they have and the bounds of that level, as the
/// game server's NewLevel event tells it.
/// </summary>
public class NewLevelMessage : BaseEvent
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
