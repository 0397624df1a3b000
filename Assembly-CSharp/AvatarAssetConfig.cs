using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The wearables an avatar can have, by asset id.
/// </summary>
[XmlRoot("avatarAssetConfig")]
public class AvatarAssetConfig
{
	/// <summary>
	/// One wearable: whether it has no art of its own and whether it is worn by default.
	/// </summary>
	public class WearableDef
	{
		[XmlAttribute("id")]
		public string id;

		[XmlAttribute("hasNoAsset")]
		public bool hasNoAsset;

		[XmlAttribute("isDefault")]
		public bool isDefault;
	}

	[XmlElement("wearable")]
	public List<WearableDef> wearableDefs = new List<WearableDef>();

	private static AvatarAssetConfig _instance;

	/// <summary>
	/// Read once from Config/avatarAssetConfig.
	/// </summary>
	public static AvatarAssetConfig instance
	{
		get
		{
			if (_instance == null)
			{
				TextAsset textAsset = (TextAsset)TORRIFENResources.Load("Config/avatarAssetConfig", typeof(TextAsset));
				_instance = XmlHelper.ParseXml<AvatarAssetConfig>(textAsset.text);
			}
			return _instance;
		}
	}

	/// <summary>
	/// The wearable with that id, or null.
	/// </summary>
	public WearableDef FindWearableDef(string id)
	{
		return wearableDefs.Find(w => w.id == id);
	}
}
