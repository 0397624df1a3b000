/// <summary>
/// Unity Ads rewarded videos.
/// </summary>
public static class UnityAdsManager
{
	/// <summary>
	/// On when the mobile config enables Unity Ads; low-memory devices only when the config
	/// includes them.
	/// </summary>
	public static bool isEnabled
	{
		get
		{
			MobileConfigVars.UnityAds config = MobileConfigRepository.instance.MobileConfigVars.unityAds;
			return config != null && config.isEnabled && (config.includeLowMemoryDevices || !TORRIFENUtilities.IsLowMemoryDevice());
		}
	}
}
