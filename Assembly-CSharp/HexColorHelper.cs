using System.Globalization;
using UnityEngine;

/// <summary>
/// Colours written as hex text ("RRGGBB" or "RRGGBBAA", with or without "#" or "0x").
/// </summary>
public static class HexColorHelper
{
	/// <summary>
	/// Six digits give an opaque colour; eight digits carry the alpha last.
	/// </summary>
	public static Color HexToRGB(string hex)
	{
		if (hex.StartsWith("#"))
			hex = hex.Substring(1);
		else if (hex.StartsWith("0x") || hex.StartsWith("0X"))
			hex = hex.Substring(2);
		uint value = uint.Parse(hex, NumberStyles.HexNumber);
		if (hex.Length <= 6)
			value = (value << 8) | 0xff;
		return new Color(((value >> 24) & 0xff) / 255f, ((value >> 16) & 0xff) / 255f, ((value >> 8) & 0xff) / 255f, (value & 0xff) / 255f);
	}

	/// <summary>
	/// The tee's own colour, else the colour of the game's tee node with the same id, else white.
	/// </summary>
	public static string GetTeeColor(TeeDef tee)
	{
		if (!string.IsNullOrEmpty(tee.color))
			return tee.color;
		GameSession gameSession = ClientSession.instance.activeGameSession;
		if (gameSession != null && gameSession.teeNodes != null)
		{
			foreach (TeeNode teeNode in gameSession.teeNodes)
			{
				if (teeNode.id == tee.id && !string.IsNullOrEmpty(teeNode.color))
					return teeNode.color;
			}
		}
		return "0xffffffff";
	}
}
