using System;
using System.Globalization;
using System.Security;

/// <summary>
/// Text formatting shared by panels and requests.
/// </summary>
public static class StringHelper
{
	/// <summary>
	/// A stat change with its sign: 2 gives "+2", -1.5 gives "-1.5", 0 gives "0".
	/// </summary>
	public static string FloatToMathSignString(float value)
	{
		return value > 0f ? "+" + value.ToString(CultureInfo.InvariantCulture) : value.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Escapes the five XML special characters so the text can sit inside an XML body.
	/// </summary>
	public static string EncodeXmlCharacterEntities(string s)
	{
		return SecurityElement.Escape(s);
	}

	/// <summary>
	/// "english (uk)" gives "English (Uk)".
	/// </summary>
	public static string CapitalizeFirstLetters(string s)
	{
		char[] chars = s.ToCharArray();
		bool startOfWord = true;
		for (int i = 0; i < chars.Length; i++)
		{
			if (char.IsLetter(chars[i]))
			{
				if (startOfWord)
					chars[i] = char.ToUpper(chars[i]);
				startOfWord = false;
			}
			else
			{
				startOfWord = char.IsWhiteSpace(chars[i]) || chars[i] == '(' || chars[i] == '-';
			}
		}
		return new string(chars);
	}

	/// <summary>
	/// 1234567 gives "1,234,567".
	/// </summary>
	public static string GetCommaDelimitedNumber(int value)
	{
		return value.ToString("#,0", CultureInfo.InvariantCulture);
	}

	public static string DecodeUrl(string s)
	{
		return Uri.UnescapeDataString(s.Replace('+', ' '));
	}
}
