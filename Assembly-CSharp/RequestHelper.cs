using System.Globalization;
using UnityEngine;
using TORRIFEN.DAO.GameServer;

/// <summary>
/// The text forms in which requests send values and replies carry them.
/// </summary>
public static class RequestHelper
{
	/// <summary>
	/// The platform as the call router names it: the PlatformId name in lower case ("ios",
	/// "google").
	/// </summary>
	public static string EncodePlatformId(PlatformId platformId)
	{
		return platformId.ToString().ToLowerInvariant();
	}

	/// <summary>
	/// "x,y,z" in invariant digits, or the empty string for no value.
	/// </summary>
	public static string EncodeOptionalVector3(Vector3? value)
	{
		if (!value.HasValue)
			return string.Empty;
		return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", value.Value.x, value.Value.y, value.Value.z);
	}

	/// <summary>
	/// Reads EncodeOptionalVector3's form; null or empty text is no value.
	/// </summary>
	public static Vector3? DecodeOptionalVector3(string text)
	{
		if (string.IsNullOrEmpty(text))
			return null;
		string[] parts = text.Split(',');
		return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
	}
}
