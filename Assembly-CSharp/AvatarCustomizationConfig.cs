/*
 * XML shape of the avatar customisation config: each option element names a body part and lists
 * the values it offers, each with an id, name and sprite.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The avatar's customisable parts and the values each offers.
/// </summary>
[XmlRoot("avatarCustomizationConfig")]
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

	[XmlElement("option")]
	public List<ConfigOption> options;

	public class ConfigOption
	{
		[XmlAttribute("bodyPart")]
		public BodyPart bodyPart;

		[XmlElement("value")]
		public List<OptionValue> values;

		public class OptionValue
		{
			[XmlAttribute("id")]
			public string id;

			/// <summary>
			/// AvatarLogic matches stored choices and compares looks by this name, not by id.
			/// </summary>
			[XmlAttribute("name")]
			public string name;

			[XmlAttribute("spriteName")]
			public string spriteName;
		}
	}
}
