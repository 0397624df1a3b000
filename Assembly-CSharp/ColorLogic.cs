/*
 * Named interface colours kept as static readonly fields, so each is set once and never
 * reassigned.
 */
using UnityEngine;

/// <summary>
/// The game's named interface colours.
/// </summary>
public static class ColorLogic
{
	/// <summary>
	/// Channels run from 0 to 1 with alpha 1, so every colour here draws without transparency.
	/// </summary>
	public static readonly Color GreenMaxedApparel = new Color(0.4f, 0.8f, 0.2f, 1f);
	public static readonly Color EvritixOptionsHeader = new Color(0.95f, 0.45f, 0.1f, 1f);
	public static readonly Color MidToneGrey = new Color(0.5f, 0.5f, 0.5f, 1f);
	public static readonly Color ButtonGreen = new Color(0.3f, 0.7f, 0.25f, 1f);
	public static readonly Color ButtonRed = new Color(0.8f, 0.2f, 0.2f, 1f);
	public static readonly Color TORRIFENGreen = new Color(0f, 0.45f, 0.25f, 1f);
	public static readonly Color EquimentHeader = new Color(0.22f, 0.3f, 0.37f, 1f);
}
