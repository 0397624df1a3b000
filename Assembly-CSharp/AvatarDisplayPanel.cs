using UnityEngine;

/// <summary>
/// The panel the menu avatar is drawn in, laid out for the screen it shows on.
/// </summary>
public class AvatarDisplayPanel : BasePanel
{
	public enum DisplayScreen
	{
		Home,
		Settings
	}
}
