/// <summary>
/// The language the player chose, if any.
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
}
