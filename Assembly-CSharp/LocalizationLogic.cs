using System;
using System.Collections.Generic;
using TORRIFEN.DAO.GameServer;

/// <summary>
/// The language the player chose, if any, and the languages the game offers (bundled
/// Config/languageConfig, each with its string-table code).
/// </summary>
public static class LocalizationLogic
{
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
		return Languages[index < 0 ? 0 : index].languageCode;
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
		get { return LanguageConfig.instance.languages; }
	}
}
