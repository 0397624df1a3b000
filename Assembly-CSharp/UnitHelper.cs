/*
 * Converts distances given in feet to the player's measurement option and formats them with a unit
 * label; both string methods go through ConvertFeet and differ only in showing one decimal or a
 * whole number.
 */
using UnityEngine;

/// <summary>
/// Distances shown in the player's units: yards (feet for short distances such as putts) with
/// standard measurement, meters with metric.
/// </summary>
public static class UnitHelper
{
	private const float kMetersPerFoot = 0.3048f;
	private const float kMphPerMeterPerSecond = 2.2369363f;

	public static string GetDistanceAndUnitsFromFeet(float feet, bool shortDistance = false)
	{
		string units;
		float distance = ConvertFeet(feet, shortDistance, out units);
		return distance.ToString("0.0") + " " + units;
	}

	public static string GetRoundedDistanceAndUnitsFromFeet(float feet, bool shortDistance = false)
	{
		string units;
		float distance = ConvertFeet(feet, shortDistance, out units);
		return Mathf.RoundToInt(distance) + " " + units;
	}

	public static float MetersPerSecondToMPH(float metersPerSecond)
	{
		return metersPerSecond * kMphPerMeterPerSecond;
	}

	public static float ConvertFeet(float feet, bool shortDistance, out string units)
	{
		// Metric is checked before shortDistance, so it overrides it: 30 feet gives 9.144 metres,
		// while standard measurement gives 10 yards, or 30 feet when shortDistance is set.
		if (!OptionsLogic.UsesStandardMeasurement)
		{
			units = GolfStrings.METER;
			return feet * kMetersPerFoot;
		}
		if (shortDistance)
		{
			units = GolfStrings.FT;
			return feet;
		}
		units = GolfStrings.YDS;
		return feet / 3f;
	}
}
