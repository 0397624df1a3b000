using System.Collections;

/// <summary>
/// Fetches the media server's string table in the current language, which overrides the bundled
/// strings by id, and refreshes the strings. A table that cannot be fetched leaves the strings as
/// they are.
/// </summary>
public class RefreshExternalStringsCommand : TypedBaseCommand<RefreshExternalStringsCommand>
{
	protected override IEnumerator RunInternal()
	{
		LoadServerAssetsCommand load = LoadServerAssetsCommand.Create(this);
		load.AddParsedXml<StringTableConfig>(MediaProvider.GetMediaUrl("Config/StringTables/" + StringTable.languageCode + "/strings.xml"), StringTable.LoadExternal);
		yield return StartCoroutine(load.RunAndWait());
		load.Destroy();
		StringTable.RefreshStrings();
	}
}
