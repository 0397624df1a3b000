using System.Xml.Serialization;

/// <summary>
/// An award a player can earn; its large icon's path has a {0} where the level goes.
/// </summary>
public class AwardDef
{
	[XmlAttribute("id")]
	public string id;

	[XmlAttribute("largeIconUrl")]
	public string largeIconUrl;

	/// <summary>
	/// Address of the large icon for the given level.
	/// </summary>
	public string GetLargeIconUrl(int level)
	{
		return MediaProvider.GetMediaUrl(string.Format(largeIconUrl, level));
	}
}
