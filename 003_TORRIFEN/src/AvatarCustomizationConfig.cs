using System.Xml.Serialization;

/// <summary>
/// The avatar's customisable parts and the values each offers.
/// </summary>
public class AvatarCustomizationConfig
{
	public enum BodyPart
	{
		Face,
		Hair,
		HairColor,
		Skin,
		Hand,
		Gender
	}

	public class ConfigOption
	{
		public class OptionValue
		{
			[XmlAttribute("id")]
			public string id;

			[XmlAttribute("name")]
			public string name;

			[XmlAttribute("spriteName")]
			public string spriteName;
		}
	}
}
