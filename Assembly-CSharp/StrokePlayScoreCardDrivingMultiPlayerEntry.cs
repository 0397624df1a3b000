/*
 * Fills the driving section of a two-player scorecard with accuracy, average drive and longest
 * drive. Each row shows the local value beside the remote one, and nothing is written when
 * StatsLogic has no game session.
 */
using UnityEngine;

/// <summary>
/// Score Card Driving MultiPlayer Entry
/// </summary>
public class StrokePlayScoreCardDrivingMultiPlayerEntry : MonoBehaviour
{
    /// <summary>
    /// Reference for Driving MultiPlayer Prefab.
    /// </summary>
    [Header("Entries")]//--------------------------------------------------------------------------//Entries
    public MPStatCategoryEntry accuracy;
    public MPStatCategoryEntry average;
    public MPStatCategoryEntry longest;

    #region Initialization
    /// <summary>
    /// Create entire scorecard on call.
    /// </summary>
    public void Init()
    {
        if (StatsLogic.GameSession == null) { return; }

        SetAccuracy();
        SetAverage();
        SetLongest();
    }

    private void SetAccuracy()
    {
        // The ratio is scaled by 100 and placed into the {0}% template, so 0.75 shows as 75%.
        string localAccuracy = string.Format("{0}%", LocalPlayerStats.DrivingAccuracyRatio * 100.0f);
        string remoteAccuracy = string.Format("{0}%", RemotePlayerStats.DrivingAccuracyRatio * 100.0f);
        accuracy.Init(localAccuracy, remoteAccuracy);
    }

    private void SetAverage()
    {
        // Driving distances are passed to UnitHelper without the second argument that the approach
        // and putting distance rows pass.
        string localDrivingDistance = UnitHelper.GetDistanceAndUnitsFromFeet(LocalPlayerStats.AverageDrivingDistance);
        string remoteDrivingDistance = UnitHelper.GetDistanceAndUnitsFromFeet(RemotePlayerStats.AverageDrivingDistance);
        average.Init(localDrivingDistance, remoteDrivingDistance);
    } 

    private void SetLongest()
    {
        string localDrivingDistance = UnitHelper.GetDistanceAndUnitsFromFeet(LocalPlayerStats.MaxDrivingDistance);
        string remoteDrivingDistance = UnitHelper.GetDistanceAndUnitsFromFeet(RemotePlayerStats.MaxDrivingDistance);
        longest.Init(localDrivingDistance, remoteDrivingDistance);        
    }    
    #endregion
    #region Accessors
    /// <summary>
    /// Both accessors read StatsLogic on each use, so both columns come from the stats it holds
    /// when Init runs.
    /// </summary>
    StrokePlayStats LocalPlayerStats { get { return StatsLogic.LocalPlayerStats.StrokePlayStats; } }
    StrokePlayStats RemotePlayerStats { get { return StatsLogic.RemotePlayerStats.StrokePlayStats; } }    
    #endregion
}
