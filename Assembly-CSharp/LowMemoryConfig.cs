using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// When the low memory warning checks and shows, per device asset; the one named "default" serves
/// every device. Read once from Config/lowMemoryConfig.
/// </summary>
[XmlRoot("lowMemoryConfig")]
public class LowMemoryConfig
{
	public class Config
	{
		/// <summary>
		/// Seconds between checks.
		/// </summary>
		[XmlAttribute("checkTime")]
		public float checkTime;

		[XmlAttribute("maxShowCount")]
		public int maxShowCount;

		[XmlAttribute("showImmediate")]
		public bool showImmediate;
	}

	public class Asset
	{
		[XmlAttribute("id")]
		public string id;

		[XmlElement("config")]
		public Config config;
	}

	[XmlElement("asset")]
	public List<Asset> assets = new List<Asset>();

	private static LowMemoryConfig _instance;

	public static LowMemoryConfig instance
	{
		get
		{
			if (_instance == null)
			{
				TextAsset textAsset = (TextAsset)TORRIFENResources.Load("Config/lowMemoryConfig", typeof(TextAsset));
				_instance = XmlHelper.ParseXml<LowMemoryConfig>(textAsset.text);
			}
			return _instance;
		}
	}

	public Asset GetDefaultAsset()
	{
		return assets.Find(a => a.id == "default");
	}
}
