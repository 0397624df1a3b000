using System.Xml.Serialization;

/// <summary>
/// A player's profile, as the game server's profile reply gives it.
/// </summary>
[XmlRoot("response")]
public class Player
{
	[XmlAttribute("UserId")]
	public string UserId;

	[XmlAttribute("Username")]
	public string Username;
}
