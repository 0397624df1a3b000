using UnityEngine;

/// <summary>
/// Holds the app's mobile config, loaded from the bundled Config/mobileConfig.
/// </summary>
public class MobileConfigRepository
{
	public static MobileConfigRepository instance { get; private set; }

	public MobileConfigVars MobileConfigVars { get; private set; }

	public static void Init()
	{
		TextAsset textAsset = (TextAsset)TORRIFENResources.Load("Config/mobileConfig", typeof(TextAsset));
		instance = new MobileConfigRepository();
		instance.MobileConfigVars = XmlHelper.ParseXml<MobileConfigVars>(textAsset.text);
	}
}
