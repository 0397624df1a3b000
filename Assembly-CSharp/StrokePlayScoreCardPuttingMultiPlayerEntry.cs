/*
 * Fills the putting section of a two-player scorecard with seven categories, each row pairing the
 * local player's StrokePlayStats value with the remote player's. Init returns early when
 * StatsLogic has no game session; otherwise every setter runs once and reads the stats through the
 * accessors. Counts and the per-hole average use plain ToString, while the longest and total
 * made-putt distances go through UnitHelper.
 */
using UnityEngine;

/// <summary>
/// Score Card Putting MultiPlayer
/// </summary>
public class StrokePlayScoreCardPuttingMultiPlayerEntry : MonoBehaviour
{
    /// <summary>
    /// Reference for PUtting Multiplayer Prefab.
    /// </summary>
    [Header("Entries")]//--------------------------------------------------------------------------//Entries
    public MPStatCategoryEntry longestPutt;
    public MPStatCategoryEntry onePutts;
    public MPStatCategoryEntry perHoleAverage;
    public MPStatCategoryEntry threePuts;
    public MPStatCategoryEntry totalDistance;
    public MPStatCategoryEntry totalPuts;
    public MPStatCategoryEntry twoPutts;

    #region Initialization

    public void Init()
    {
        if (StatsLogic.GameSession == null) { return; }

        SetLongestPutt();
        SetOnePutt();
        SetHoleAverage();
        SetThreePut();
        SetTotalDistance();
        SetTotalPutt();
        SetTwoPutt();
    }

    private void SetLongestPutt()
    {
        // Made-putt distances pass true as UnitHelper's second argument, the same call the
        // approach distance row uses.
        string localPutting = UnitHelper.GetDistanceAndUnitsFromFeet(LocalPlayerStats.MaxMadePuttDistance, true);
        string remotePutting = UnitHelper.GetDistanceAndUnitsFromFeet(RemotePlayerStats.MaxMadePuttDistance, true);
        longestPutt.Init(localPutting, remotePutting);
    }

    private void SetOnePutt()
    {
        string localOnePutt = LocalPlayerStats.OnePutts.ToString();
        string remoteOnePutt = RemotePlayerStats.OnePutts.ToString();
        onePutts.Init(localOnePutt, remoteOnePutt);
    }

    private void SetHoleAverage()
    {
        // The per-hole average is printed with plain ToString and no format string, so the number
        // of digits shown depends on the stored value.
        string localHoleAverage = LocalPlayerStats.AveragePuttsPerHole.ToString();
        string remoteHoleAverage = RemotePlayerStats.AveragePuttsPerHole.ToString();
        perHoleAverage.Init(localHoleAverage, remoteHoleAverage);
    }

    private void SetThreePut()
    {
        string localThreePut = LocalPlayerStats.ThreePuttsOrMore.ToString();
        string remoteThreePut = RemotePlayerStats.ThreePuttsOrMore.ToString();
        threePuts.Init(localThreePut, remoteThreePut);
    }

    private void SetTotalDistance()
    {
        // Total made-putt distance is formatted the same way as the longest putt, so both distance
        // rows show matching units.
        string localDirectionDistance = UnitHelper.GetDistanceAndUnitsFromFeet(LocalPlayerStats.TotalMadePuttDistance, true);
        string remoteDirectionDistance = UnitHelper.GetDistanceAndUnitsFromFeet(RemotePlayerStats.TotalMadePuttDistance, true);
        totalDistance.Init(localDirectionDistance, remoteDirectionDistance);
    }

    private void SetTotalPutt()
    {
        string localTotalPut = LocalPlayerStats.TotalPutts.ToString();
        string remoteTotalPut = RemotePlayerStats.TotalPutts.ToString();
        totalPuts.Init(localTotalPut, remoteTotalPut);
    }

    private void SetTwoPutt()
    {
        string localTwoPut = LocalPlayerStats.TwoPutts.ToString();
        string remoteTwoPut = RemotePlayerStats.TwoPutts.ToString();
        twoPutts.Init(localTwoPut, remoteTwoPut);
    }

    #endregion
    #region Accessors
    /// <summary>
    /// Each setter reads both accessors, so every row compares the same local and remote
    /// StrokePlayStats objects.
    /// </summary>
    StrokePlayStats LocalPlayerStats { get { return StatsLogic.LocalPlayerStats.StrokePlayStats; } }
    StrokePlayStats RemotePlayerStats { get { return StatsLogic.RemotePlayerStats.StrokePlayStats; } }
    #endregion
}
