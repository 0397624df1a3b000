using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Conversions between enums and the text the servers and web pages use.
/// </summary>
public static class EnumConverter
{
	public static IEnumerable<T> GetValues<T>()
	{
		return Enum.GetValues(typeof(T)).Cast<T>();
	}

	/// <summary>
	/// The platform name the FAQ and feedback pages take.
	/// </summary>
	public static string PlatformToFeedback()
	{
		return TORRIFENUtilities.GetPlatform();
	}

	/// <summary>
	/// Parses a region name, ignoring case; an unknown name gives Center.
	/// </summary>
	public static AccuracyRegion StringToAccuracyRegion(string value)
	{
		AccuracyRegion region;
		if (Enum.TryParse(value, true, out region))
			return region;
		return AccuracyRegion.Center;
	}
}
