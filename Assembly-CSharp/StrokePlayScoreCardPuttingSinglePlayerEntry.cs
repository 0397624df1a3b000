/*
 * Fills the putting section of a single-player scorecard. Seven StatCatagloryEntry rows each get a
 * localized title and a value from StatsLogic.StrokePlayStats, and nothing is written when
 * StatsLogic has no game session.
 */
using UnityEngine;

/// <summary>
/// Score Card Putting SinglePlayer
/// </summary>
public class StrokePlayScoreCardPuttingSinglePlayerEntry : MonoBehaviour
{
    /// <summary>
    /// Reference for Putting single player Prefab.
    /// </summary>
    [Header("Entries")]//--------------------------------------------------------------------------//Entries
    public StatCatagloryEntry longestPut;
    public StatCatagloryEntry onePutts;
    public StatCatagloryEntry puttsPerHole;
    public StatCatagloryEntry threePutsOrMore;
    public StatCatagloryEntry totalDistanceMade;
    public StatCatagloryEntry totalPutts;
    public StatCatagloryEntry twoPutts;

    #region Initialization
    /// <summary>
    /// Create entire scorecard on call.
    /// </summary>
    public void Init()
    {
        if (StatsLogic.GameSession == null) { return; }

        // Both distance rows pass true to UnitHelper, as the multiplayer putting distances do, so
        // the two scorecards format them the same way.
        longestPut.Init(StringTable.GetExpandedString("Stats.LongestPuttMade"), UnitHelper.GetDistanceAndUnitsFromFeet(StrokePlayStats.MaxMadePuttDistance,true));
        totalDistanceMade.Init(StringTable.GetExpandedString("Stats.TotalDistanceMadePutts"), UnitHelper.GetDistanceAndUnitsFromFeet(StrokePlayStats.TotalMadePuttDistance,true));
        // Counts and the per-hole average use plain ToString without a format string.
        onePutts.Init(StringTable.GetExpandedString("Stats.OnePutts"), StrokePlayStats.OnePutts.ToString());
        puttsPerHole.Init(StringTable.GetExpandedString("Stats.PuttsPerHoleAverage"), StrokePlayStats.AveragePuttsPerHole.ToString());
        threePutsOrMore.Init(StringTable.GetExpandedString("Stats.ThreePuttsOrMore"), StrokePlayStats.ThreePuttsOrMore.ToString());
        totalPutts.Init(StringTable.GetExpandedString("Stats.TotalPutts"),StrokePlayStats.TotalPutts.ToString());
        twoPutts.Init(StringTable.GetExpandedString("Stats.TwoPutts"), StrokePlayStats.TwoPutts.ToString());
    }
    #endregion
    #region Accessors
    StrokePlayStats StrokePlayStats { get { return StatsLogic.StrokePlayStats; } }
    #endregion
}
