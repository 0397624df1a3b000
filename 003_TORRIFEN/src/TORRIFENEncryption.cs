/// <summary>
/// Decoding of the config values the app keeps encrypted. The key is not part of this tree, so
/// XORdecrypt decodes nothing: it returns the text as given.
/// </summary>
public static class TORRIFENEncryption
{
	public static string XORdecrypt(string text, string key)
	{
		return text;
	}
}
