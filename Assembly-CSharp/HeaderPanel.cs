using UnityEngine;

/// <summary>
/// The header bar's panel: the swoosh behind the header, and the tween groups that move the right
/// side (the player data) in and out.
/// </summary>
public class HeaderPanel : BasePanel
{
	/// <summary>
	/// How the header shows: hidden, or as a sub-menu header with a back button.
	/// </summary>
	public enum Mode
	{
		Hide,
		Sub
	}

	public UISprite swoosh;
	public int rightNavInTweenGroup;
	public int rightNavOutTweenGroup;

	public void SetSwooshColor(Color color)
	{
		swoosh.color = color;
	}
}
