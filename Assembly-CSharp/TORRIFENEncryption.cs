/// <summary>
/// Decoding of the config values the app keeps encrypted. XORdecrypt returns the text as given.
/// </summary>
public static class TORRIFENEncryption
{
	public static string XORdecrypt(string text, string key)
	{
		return text;
	}
}
