/*
 * Fills the approach and chipping section of a two-player scorecard. Each MPStatCategoryEntry row
 * gets the local player's value and the remote player's value as text. Init leaves every row
 * untouched when StatsLogic has no game session. Otherwise each setter reads both players'
 * StrokePlayStats through the accessors and formats one category.
 */
using UnityEngine;

/// <summary>
/// Score Card Approach Chip MultiPlayer Entry
/// </summary>
public class StrokePlayScoreCardApproachChipMultiPlayerEntry : MonoBehaviour
{
    /// <summary>
    /// Reference for Approach Chip Entry Prefab.
    /// </summary>
    [Header("Entries")]//--------------------------------------------------------------------------//Entries
    public MPStatCategoryEntry averageDistance;
    public MPStatCategoryEntry greenInRegulation;
    public MPStatCategoryEntry sandSaves;
    public MPStatCategoryEntry scrambling;


    #region Initialization
    /// <summary>
    /// Create entire scorecard on call.
    /// </summary>
    public void Init()
    {
        if (StatsLogic.GameSession == null) { return; }

        SetAverageDistance();
        SetGreenInRegulation();
        SetSandSaves();
        SetScrambling();
    }

    private void SetAverageDistance()
    {
        // Both values go through the same UnitHelper call with the extra true argument, so the two
        // columns are formatted alike.
        string localAvgDistance = UnitHelper.GetDistanceAndUnitsFromFeet(LocalPlayerStats.AverageApproachDistance, true);
        string remoteAvgDistance = UnitHelper.GetDistanceAndUnitsFromFeet(RemotePlayerStats.AverageApproachDistance, true);
        averageDistance.Init(localAvgDistance, remoteAvgDistance);        
    }

    private void SetGreenInRegulation()
    {
        // The ratio is scaled to percent and printed with the default float format, so 0.5 shows
        // as 50%. Sand saves and scrambling follow the same pattern.
        string localGreenRegulation = (LocalPlayerStats.GreenInRegulation * 100.0f).ToString() + "%";
        string remoteGreenRegulation = (RemotePlayerStats.GreenInRegulation * 100.0f).ToString() + "%";
        greenInRegulation.Init(localGreenRegulation, remoteGreenRegulation);
    }

    private void SetSandSaves()
    {
        string localSandSaves = (LocalPlayerStats.SandSavePercentage * 100.0f).ToString() + "%";
        string remoteSandSaves = (RemotePlayerStats.SandSavePercentage * 100.0f).ToString() + "%";
        sandSaves.Init(localSandSaves, remoteSandSaves);
    }

    private void SetScrambling()
    {
        string localScrambling = (LocalPlayerStats.ScramblePercentage * 100.0f).ToString() + "%";
        string remoteScrambling = (RemotePlayerStats.ScramblePercentage * 100.0f).ToString() + "%";

        scrambling.Init(localScrambling, remoteScrambling);
    }    
    #endregion
    #region Accessors
    /// <summary>
    /// Both accessors read StatsLogic on every use, so the values come from whatever stats it holds
    /// when each setter runs.
    /// </summary>
    StrokePlayStats LocalPlayerStats { get { return StatsLogic.LocalPlayerStats.StrokePlayStats; } }
    StrokePlayStats RemotePlayerStats { get { return StatsLogic.RemotePlayerStats.StrokePlayStats; } }
    #endregion
}
