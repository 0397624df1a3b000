/*
 * Holds one player's stroke play statistics as public fields with no logic of its own: counts by
 * score type, per-par averages, driving, approach, sand, green and putting figures, a current
 * score and swing meter stats.
 */
using UnityEngine;

public class StrokePlayStats
{
	public int EaglesOrBetter;
	public int Birdies;
	public int Pars;
	public int Bogeys;
	public int DoubleBogeysOrWorse;

	public float AverageScorePar3;
	public float AverageScorePar4;
	public float AverageScorePar5;

	public float AverageDrivingDistance;
	public float DrivingAccuracyRatio;
	public float TotalDrivingDistance;
	public float MaxDrivingDistance;

	public float AverageApproachDistance;

	public float SandSavePercentage;
	public float GreenInRegulation;

	public float ScramblePercentage;

	public int TotalPutts;
	public float AveragePuttsPerHole;

	public float MaxMadePuttDistance;
	public float TotalMadePuttDistance;
	
	public int OnePutts;
	public int TwoPutts;
	public int ThreePuttsOrMore;

	public int ExperiencePointsCCXLPlayerBonus;
	
	public int CurrentScore;

	/// <summary>
	/// Created along with the object, so it is non-null unless something assigns over it.
	/// </summary>
	public GetStatsInGameRequest.SwingMeterStats swingMeterStats = new GetStatsInGameRequest.SwingMeterStats();
}
