/// <summary>
/// ADMOB-specific interface for selecting ad sizes. Used with Unity's Editor drop-down menus.
/// </summary>
public enum AdMobAndroidAd 
{	
	/// <summary>
	/// Size in pixels, as named, plus an adaptive smart banner.
	/// </summary>
	phone320x50,
	tablet300x250,
	tablet468x60,
	tablet728x90,
	smartBanner,
}
