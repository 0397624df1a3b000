/*
 * Fills the driving section of a single-player scorecard with three titled rows read from
 * StatsLogic.StrokePlayStats, and skips everything when there is no game session.
 */
using UnityEngine;

/// <summary>
/// Score Card Driving SinglePlayer Entry
/// </summary>
public class StrokePlayScoreCardDrivingSinglePlayerEntry : MonoBehaviour
{
    /// <summary>
    /// Reference for Driving SinglePlayer Prefab.
    /// </summary>
    [Header("Entries")]//--------------------------------------------------------------------------//Entries
    public StatCatagloryEntry accuracy;
    public StatCatagloryEntry average;
    public StatCatagloryEntry longest;

    #region Initialization
    /// <summary>
    /// Create entire scorecard on call.
    /// </summary>
    public void Init()
    {
        if (StatsLogic.GameSession == null) { return; }

        // Accuracy is a ratio scaled by 100 and printed with the default float format, so 0.6
        // shows as 60%, unlike the "P" format used by the single-player approach rows.
        accuracy.Init(StringTable.GetExpandedString("Stats.DrivingAccuracy"), (StrokePlayStats.DrivingAccuracyRatio * 100.0f).ToString() + "%");
        average.Init(StringTable.GetExpandedString("Stats.DrivingAverage"), UnitHelper.GetDistanceAndUnitsFromFeet(StrokePlayStats.AverageDrivingDistance));
        longest.Init(StringTable.GetExpandedString("Stats.LongestDrive"), UnitHelper.GetDistanceAndUnitsFromFeet(StrokePlayStats.MaxDrivingDistance));
    }    
    #endregion
    #region Accessors
    StrokePlayStats StrokePlayStats { get { return StatsLogic.StrokePlayStats; } }
    #endregion
}
