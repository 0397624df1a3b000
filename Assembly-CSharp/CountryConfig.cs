using System.Xml.Serialization;

/// <summary>
/// The countries a player can be from, by code, as the media server's countries.xml lists them;
/// empty until that file has been loaded into Instance.
/// </summary>
[XmlRoot("countries")]
public class CountryConfig
{
	public static CountryConfig Instance { get; } = new CountryConfig();

	[XmlElement("country")]
	public string[] countries { get; set; }
}
