using System.Xml.Serialization;

/// <summary>
/// One art asset named in a config, by its id.
/// </summary>
public class SimpleAssetDef
{
	[XmlAttribute("id")]
	public string id;
}
