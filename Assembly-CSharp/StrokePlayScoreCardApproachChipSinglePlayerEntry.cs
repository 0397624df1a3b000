/*
 * Fills the approach and chipping section of a single-player scorecard. Each StatCatagloryEntry
 * row gets a localized title and a formatted value from StatsLogic.StrokePlayStats, after the same
 * no-session guard the other sections use.
 */
using UnityEngine;

/// <summary>
/// Score Card Approach Chip SinglePlayer Entry
/// </summary>
public class StrokePlayScoreCardApproachChipSinglePlayerEntry : MonoBehaviour
{
    /// <summary>
    /// Reference for Approach Chip Entry Prefab.
    /// </summary>
   [Header("Entries")]//--------------------------------------------------------------------------//Entries
    public StatCatagloryEntry averageDistance;
    public StatCatagloryEntry greenInRegulation;
    public StatCatagloryEntry sandSave;
    public StatCatagloryEntry scrambling;

    #region Initialization
    /// <summary>
    /// Create entire scorecard on call.
    /// </summary>
    public void Init()
    {
        if (StatsLogic.GameSession == null) { return; }

        averageDistance.Init(StringTable.GetExpandedString("Stats.AverageDistanceToPin"), UnitHelper.GetDistanceAndUnitsFromFeet(StrokePlayStats.AverageApproachDistance));
        // The "P" format multiplies by 100 and adds the culture's percent sign with two decimals,
        // so 0.5 shows as 50.00 with a percent sign. The multiplayer rows use the default float
        // format instead.
        greenInRegulation.Init(StringTable.GetExpandedString("Stats.GreenInRegulation"), StrokePlayStats.GreenInRegulation.ToString("P"));
        sandSave.Init(StringTable.GetExpandedString("Stats.SandSaves"), StrokePlayStats.SandSavePercentage.ToString("P"));
        scrambling.Init(StringTable.GetExpandedString("Stats.Scrambling"), StrokePlayStats.ScramblePercentage.ToString("P"));
    }
    #endregion
    #region Accessors
    StrokePlayStats StrokePlayStats { get { return StatsLogic.StrokePlayStats; } }
    #endregion
}
