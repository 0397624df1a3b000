using UnityEngine;

/// <summary>
/// ADMOB-specific interface for selecting ad placements. Used with Unity's Editor drop-down menus.
/// </summary>
public enum AdMobAdPlacement 
{	
	/// <summary>
	/// Corners and centers along the top, then bottom, with Centered between them.
	/// </summary>
	TopLeft,
	TopCenter,
	TopRight,

	Centered,

	BottomLeft,
	BottomCenter,
	BottomRight,	
}
