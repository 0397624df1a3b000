/*
 * Fills the scoring section of a single-player scorecard with nine titled rows. Counts and par
 * averages come from StatsLogic.StrokePlayStats, and nothing is written when StatsLogic has no
 * game session.
 */
using UnityEngine;

/// <summary>
/// Score Card Scroing SinglePlayer
/// </summary>
public class StrokePlayScoreCardScoringSinglePlayerEntry : MonoBehaviour
{
    /// <summary>
    /// Reference for Score SinglePlayer Prefab.
    /// </summary>
    [Header("Entries")]//--------------------------------------------------------------------------//Entries
    public StatCatagloryEntry birdies;
    public StatCatagloryEntry bogeys;
    public StatCatagloryEntry score;
    public StatCatagloryEntry doublebogeys;
    public StatCatagloryEntry eaglesOrBetter;
    public StatCatagloryEntry par3avg;
    public StatCatagloryEntry par4avg;
    public StatCatagloryEntry par5avg;
    public StatCatagloryEntry pars;

    #region Initialization
    /// <summary>
    /// Create entire scorecard on call.
    /// </summary>
    public void Init()
    {
        if (StatsLogic.GameSession == null) { return; }

        birdies.Init(StringTable.GetExpandedString("Stats.Birdies"), StrokePlayStats.Birdies.ToString());
        bogeys.Init(StringTable.GetExpandedString("Stats.Bogeys"), StrokePlayStats.Bogeys.ToString());
        // The current-score row reads StatsLogic.TotalScore instead of a StrokePlayStats field,
        // unlike the other eight rows.
        score.Init(StringTable.GetExpandedString("Stats.CurrentScore"), StatsLogic.TotalScore.ToString());
        // DoubleBogeysOrWorse fills the double-bogey row and EaglesOrBetter the eagle row. The par
        // averages below are printed with plain ToString.
        doublebogeys.Init(StringTable.GetExpandedString("Stats.DoubleBogeys"), StrokePlayStats.DoubleBogeysOrWorse.ToString());
        eaglesOrBetter.Init(StringTable.GetExpandedString("Stats.EaglesOrBetter"), StrokePlayStats.EaglesOrBetter.ToString());
        par3avg.Init(StringTable.GetExpandedString("Stats.Par3AVG"), StrokePlayStats.AverageScorePar3.ToString());
        par4avg.Init(StringTable.GetExpandedString("Stats.Par4AVG"), StrokePlayStats.AverageScorePar4.ToString());
        par5avg.Init(StringTable.GetExpandedString("Stats.Par5AVG"), StrokePlayStats.AverageScorePar5.ToString());
        pars.Init(StringTable.GetExpandedString("Stats.Pars"), StrokePlayStats.Pars.ToString());
    }  
    #endregion
    #region Accessors
    /// <summary>
    /// Read from StatsLogic on each access, so all rows use the stats current when Init runs.
    /// </summary>
    StrokePlayStats StrokePlayStats { get { return StatsLogic.StrokePlayStats; } }
    #endregion
}
