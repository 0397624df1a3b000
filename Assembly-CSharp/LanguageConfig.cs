using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The languages the game offers, in the order the options list them. Read once from
/// Config/languageConfig.
/// </summary>
[XmlRoot("languageConfig")]
public class LanguageConfig
{
	/// <summary>
	/// One language: its name in the language itself, its short name, the id the server stores
	/// and the code of its string tables.
	/// </summary>
	public class LanguageAssetDef
	{
		[XmlAttribute("displayName")]
		public string displayName;

		[XmlAttribute("shortName")]
		public string shortName;

		[XmlAttribute("languageId")]
		public TORRIFEN.DAO.GameServer.LanguageId languageId;

		[XmlAttribute("languageCode")]
		public string languageCode;
	}

	[XmlElement("language")]
	public List<LanguageAssetDef> languages = new List<LanguageAssetDef>();

	private static LanguageConfig _instance;

	public static LanguageConfig instance
	{
		get
		{
			if (_instance == null)
			{
				TextAsset textAsset = (TextAsset)TORRIFENResources.Load("Config/languageConfig", typeof(TextAsset));
				_instance = XmlHelper.ParseXml<LanguageConfig>(textAsset.text);
			}
			return _instance;
		}
	}
}
