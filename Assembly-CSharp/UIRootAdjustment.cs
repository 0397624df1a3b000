using UnityEngine;

/// <summary>
/// The screen height in interface units when the interface root is scaled to a fixed width: the
/// current layout width and the width of the older layout.
/// </summary>
public static class UIRootAdjustment
{
	public const float kLayoutWidth = 1136f;
	public const float kOldLayoutWidth = 1024f;

	public static float WidthBasedScreenHeight
	{
		get { return kLayoutWidth * Screen.height / Screen.width; }
	}

	public static float OldWidthBasedScreenHeight
	{
		get { return kOldLayoutWidth * Screen.height / Screen.width; }
	}
}
