using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TORRIFEN.DAO.GameServer;
using UnityEngine;

/// <summary>
/// The language the player chose, if any, and the languages the game offers (bundled
/// Config/languageConfig, each with its string-table code).
/// </summary>
public static class LocalizationLogic
{
	private static List<LanguageConfig.LanguageAssetDef> languages;
	private static List<string> languageCodes;

	public static bool hasSpecifiedLanguage
	{
		get { return !string.IsNullOrEmpty(StringTable.languageCode); }
	}

	public static string languageCode
	{
		get { return StringTable.languageCode; }
	}

	public static int numberOfLanguages
	{
		get { return Languages.Count; }
	}

	public static LanguageConfig.LanguageAssetDef GetLanguageDefByIndex(int index)
	{
		return Languages[index];
	}

	/// <summary>
	/// The position of the language; -1 when the game does not offer it.
	/// </summary>
	public static int GetLanguageIndex(LanguageId languageId)
	{
		return Languages.FindIndex(language => language.languageId == languageId);
	}

	/// <summary>
	/// The string-table code of the language ("en"); the first language's code when the game does
	/// not offer it.
	/// </summary>
	public static string GetLanguageCode(LanguageId languageId)
	{
		int index = GetLanguageIndex(languageId);
		return languageCodes[index < 0 ? 0 : index];
	}

	public static void TrackLanguageBeingSelected()
	{
		EventLogic.LogEvent("LanguageSelected", "Options", "Language", languageCode);
	}

	/// <summary>
	/// The display name of a membership tier, from the string table ("Tier.&lt;name&gt;").
	/// </summary>
	public static string TierItemToLocalizedString(Enum tier)
	{
		return StringTable.GetExpandedString("Tier." + tier);
	}

	private static List<LanguageConfig.LanguageAssetDef> Languages
	{
		get
		{
			if (languages == null)
			{
				TextAsset textAsset = (TextAsset)TORRIFENResources.Load("Config/languageConfig", typeof(TextAsset));
				languages = new List<LanguageConfig.LanguageAssetDef>();
				languageCodes = new List<string>();
				foreach (XElement element in XElement.Parse(textAsset.text).Elements("language"))
				{
					LanguageConfig.LanguageAssetDef language = new LanguageConfig.LanguageAssetDef();
					language.displayName = (string)element.Attribute("displayName");
					language.shortName = (string)element.Attribute("shortName");
					language.languageId = (LanguageId)Enum.Parse(typeof(LanguageId), (string)element.Attribute("languageId"));
					languages.Add(language);
					languageCodes.Add((string)element.Attribute("code"));
				}
			}
			return languages;
		}
	}
}
