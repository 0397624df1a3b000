using System.Collections.Generic;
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

	/// <summary>
	/// The local notifications the config lists; none when it lists none.
	/// </summary>
	public IEnumerable<MobileConfigVars.Notification> AllLocalNotifications
	{
		get { return MobileConfigVars.notifications ?? new List<MobileConfigVars.Notification>(); }
	}

	/// <summary>
	/// The tracking link with that id, or null.
	/// </summary>
	public string GetTrackingURLById(string id)
	{
		if (MobileConfigVars.tracking == null)
			return null;
		MobileConfigVars.Tracking tracking = MobileConfigVars.tracking.Find(t => t.id == id);
		return tracking == null ? null : tracking.link;
	}
}
