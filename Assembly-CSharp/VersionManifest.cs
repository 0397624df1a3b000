using System.Xml.Serialization;

/// <summary>
/// A class for containing and applying version manifest rules. Urls can be
/// moved to versioned equivalents.
/// </summary>
[XmlRoot("manifest")]
public class VersionManifest
{
	/// <summary>
	/// Defines the format in which version numbers will be resolved.
	/// </summary>
	public enum Mode
	{
		[XmlEnum("query")]
		Query,
		[XmlEnum("path")]
		Path
	}

	[XmlAttribute]
	public Mode mode;
	[XmlAttribute]
	public string pathPrefix;
	[XmlElement("file")]
	public File[] files = new File[0];

	public class File
	{
		[XmlAttribute]
		public string url;
		[XmlAttribute]
		public string version;
	}

	/// <summary>
	/// Updates a url with their most current versions.
	/// </summary>
	/// <param name="url">Url</param>
	/// <returns></returns>
	public string GetVersionUrl(string url)
	{
		var version = GetVersion(url);
		return version == null ? url : GetVersionUrl(url, version);
	}

	public string GetVersionUrl(string url, string version)
	{
		switch (mode)
		{
			case Mode.Query: return GetQueryVersionUrl(url, version);
			case Mode.Path: default: return GetPathVersionUrl(url, version);
		}
	}
	
	/// <summary>
	/// Picks the longest matching prefix; on equal lengths the later entry wins. Only the url is
	/// lowercased, so manifest urls must already be lowercase to match.
	/// </summary>
	public string GetVersion(string url)
	{
		string result = null;
		var matchLength = -1;
		foreach (var file in this.files)
		{
			if (url.ToLower().StartsWith(file.url) && file.url.Length >= matchLength)
			{
				result = file.version;
				matchLength = file.url.Length;
			}
		}
		return result;
	}

	/// <summary>
	/// Appends with '?', so a url that already has a query ends up with two.
	/// </summary>
	public string GetQueryVersionUrl(string url, string version)
	{
		return string.Format("{0}?version={1}", url, version);
	}

	/// <summary>
	/// Example: pathPrefix "/v/", version "3", url "a.png" gives "v/3/a.png"; the leading slash is
	/// removed.
	/// </summary>
	public string GetPathVersionUrl(string url, string version)
	{
		return string.Format("{0}{1}/{2}", pathPrefix.TrimStart('/'), version, url);
	}
}
