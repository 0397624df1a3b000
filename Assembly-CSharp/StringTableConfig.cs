/*
 * Loads localized string tables from XML text assets under Resources and merges them into one
 * id-to-text dictionary. GetStringDictionary reads the language's main "strings" table, then each
 * file named in its additionalFiles list. If baseLanguageCode is set, it then reads the base
 * language's main table and the same additional file names, loaded from the base language's
 * folder. An id keeps the first text found, so the requested language wins over its base, and
 * every text passes through ExpandBackslashes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("stringTableConfig")]
public class StringTableConfig
{
	[XmlAttribute("baseLanguageCode")]
	public string baseLanguageCode;

	[XmlArray("files")]
	[XmlArrayItem("file")]
	public StringItem[] additionalFiles;

	[XmlArray("strings")]
	[XmlArrayItem("string")]
	public StringItem[] strings;

	#region Serialization Helpers

	public class StringItem
	{
		[XmlAttribute("id")]
		public string id;

		[XmlText]
		public string text;
	}

	#endregion
	
	private const string mainStringTableFileName = "strings";

	public static StringTableConfig Load(string languageCode, string filename)
	{
		// Construct the path to the string table XML.
		string resourcePath = "Config/StringTables/" + languageCode + "/" + filename;

		// Load the config XML directly from Resources
		TextAsset textAsset = (TextAsset)TORRIFENResources.Load(resourcePath, typeof(TextAsset));
		
		if (textAsset == null) {
			// Thrown for any missing table, including an additional or base-language file reached
			// from GetStringDictionary; the message names only the language code, not the file.
			throw new System.NullReferenceException("No string table text asset for language code: " + languageCode);
		}
		
		// Parse text into XML object.
		return XmlHelper.ParseXml<StringTableConfig>( textAsset.text );
	}
	
	public static Dictionary<string, string> GetExternalStringDictionary(StringTableConfig configData)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		
		foreach (StringItem stringItem in configData.strings)
		{
			// Indexer assignment, so a repeated id keeps its last text here, unlike
			// GetStringDictionary, which keeps the first.
			dictionary[stringItem.id] = ExpandBackslashes(stringItem.text);
		}

		return dictionary;
	}

	public static Dictionary<string, string> GetStringDictionary(string languageCode)
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		
		StringTableConfig main = Load(languageCode, mainStringTableFileName);
		
		foreach (StringItem stringItem in main.strings)
		{
			// First occurrence wins; an id listed twice in the main table keeps its earlier text.
			if (!dictionary.ContainsKey(stringItem.id))
				dictionary.Add(stringItem.id, ExpandBackslashes(stringItem.text));
		}
		
		if (main.additionalFiles != null) {
			foreach (StringItem stringItem in main.additionalFiles)
			{
				// The item's text is a file name inside the language folder, e.g. "menus" loads
				// Config/StringTables/<languageCode>/menus.
				string filepath = stringItem.text;
				
				StringTableConfig additionalStrings = Load(languageCode, filepath);

				foreach (StringItem additionalItem in additionalStrings.strings)
				{
					if (!dictionary.ContainsKey(additionalItem.id))
						dictionary.Add(additionalItem.id, ExpandBackslashes(additionalItem.text));
				}
			}
		}
		
		// Fallback pass: ids already filled by the requested language are skipped, so
		// base-language text only fills gaps.
		if(!string.IsNullOrEmpty(main.baseLanguageCode))
		{
			StringTableConfig baselanguage = Load(main.baseLanguageCode, mainStringTableFileName);

			foreach (StringItem baseItem in baselanguage.strings)
			{
				if (!dictionary.ContainsKey(baseItem.id))
					dictionary.Add(baseItem.id, ExpandBackslashes(baseItem.text));
			}

			if (main.additionalFiles != null)
			{
				foreach (StringItem additionalBaseItem in main.additionalFiles)
				{
					string filepath = additionalBaseItem.text;
					
					StringTableConfig additionalStrings = Load(main.baseLanguageCode, filepath);

					foreach (StringItem additionalItem in additionalStrings.strings)
					{
						if (!dictionary.ContainsKey(additionalItem.id))
							dictionary.Add(additionalItem.id, ExpandBackslashes(additionalItem.text));
					}
				}
			}
		}

		return dictionary;
	}

	private static string ExpandBackslashes(string s)
	{
		if (s == null)
		{
			return null;
		}

		// Turns the two-character sequences backslash-n and backslash-t written in the XML into a
		// real newline and tab; other escapes are left as written.
		return s.Replace(@"\n", "\n")
				.Replace(@"\t", "\t");
	}
}
