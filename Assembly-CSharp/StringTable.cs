/*
 * Resolves text ids to localized strings and expands placeholders inside them. SetLanguageByCode
 * or RefreshStrings loads the dictionary for languageCode from StringTableConfig and raises
 * OnStringTableUpdated, while LoadExternal installs a second dictionary that is checked first.
 * Expand replaces ${id} with the looked-up string, and the context overloads then replace #{name}
 * from a caller dictionary. Lookups need the main dictionary loaded before the first call.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class StringTable
{
	public static string languageCode { get; private set; }
	
	/// <summary>
	/// Starts with an empty delegate, so raising it needs no null check when nobody has subscribed.
	/// </summary>
	public static event Action OnStringTableUpdated = delegate {};
	
	private static Dictionary<string, string> strings;
	private static Dictionary<string, string> stringsExternal = null;

	public StringTable()
	{
	}

	public static void SetLanguageByCode(string languageCode)
	{
		StringTable.languageCode = languageCode;
		strings = StringTableConfig.GetStringDictionary(languageCode);
		OnStringTableUpdated();
	}

	public static bool AreStringsLoaded()
	{
		return strings != null;
	}

	public static void RefreshStrings()
	{
		strings = StringTableConfig.GetStringDictionary(languageCode);
		OnStringTableUpdated();
	}

	public static void LoadExternal(StringTableConfig configData)
	{
		stringsExternal = StringTableConfig.GetExternalStringDictionary(configData);
	}

	public static string GetString(string id)
	{
		string result;
		
		// External strings override the language table, and an id missing from both comes back
		// unchanged.
		if ((stringsExternal != null) && stringsExternal.TryGetValue(id, out result))
		{
			return result;
		}
		
		return strings.TryGetValue(id, out result) ? result : id;
	}

	public static string GetExpandedString(string id)
	{
		return Expand(GetString(id));
	}

	public static string GetExpandedString(string id, Dictionary<string, string> context)
	{
		return Expand(GetString(id), context);
	}

	public static string Expand(string s)
	{
		// Matches ${...} non-greedily, so "${a}${b}" yields two ids and not one.
		return ReplaceAll(s, stringRegex, delegate(Match match)
		{
			return GetString(match.Groups[1].ToString());
		});
	}

	public static string Expand(string s, Dictionary<string, string> context)
	{
		// String ids are expanded before variables, so a looked-up string may itself contain
		// #{name} tokens.
		return ExpandVariables(Expand(s), context);
	}

	private static string ExpandVariables(string s, Dictionary<string, string> context)
	{
		return ReplaceAll(s, variableRegex, delegate(Match match)
		{
			return Lookup(match.Groups[1].ToString(), context);
		});
	}

	private static string Lookup(string key, Dictionary<string, string> d)
	{
		string value;
		return d.TryGetValue(key, out value) ? value : key;
	}

	/// <summary>
	/// Reruns the replacement until a pass changes nothing, so nested tokens resolve. For example,
	/// with a = "Hi ${b}" and b = "there", "${a}" becomes "Hi ${b}", then "Hi there", and the third
	/// pass returns it.
	/// </summary>
	private static string ReplaceAll(string s, Regex regex, MatchEvaluator matchEvaluator)
	{
		string prev = s;
		while (true)
		{
			string current = regex.Replace(prev, matchEvaluator);
			if (current == prev)
			{
				return prev;
			}
			prev = current;
		}
	}

	private static Regex stringRegex = new Regex(@"\$\{(.*?)\}");
	private static Regex variableRegex = new Regex(@"#\{(.*?)\}");
}
