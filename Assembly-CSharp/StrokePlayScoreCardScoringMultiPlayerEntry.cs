/*
 * Fills the scoring section of a two-player scorecard with nine categories, each row holding the
 * local player's value and the remote player's. Most rows read StrokePlayStats from StatsLogic
 * through the accessors and print it with ToString. The current-score row is the exception: it
 * reads the local session, and the remote session of a two-player match, directly from GameLogic.
 * Init writes nothing when StatsLogic has no game session.
 */
using UnityEngine;

/// <summary>
/// Score Card Scroing MultiPlayer
/// </summary>
public class StrokePlayScoreCardScoringMultiPlayerEntry : MonoBehaviour
{
    /// <summary>
    /// Reference for Score MultiPlayerr Prefab.
    /// </summary>
    [Header("Entries")]//--------------------------------------------------------------------------//Entries
    public MPStatCategoryEntry birdies;
    public MPStatCategoryEntry bogeys;
    public MPStatCategoryEntry currentScore;
    public MPStatCategoryEntry doubleBogeys;
    public MPStatCategoryEntry eaglesOrBetter;
    public MPStatCategoryEntry par3Avg;
    public MPStatCategoryEntry par4Avg;
    public MPStatCategoryEntry par5Avg;
    public MPStatCategoryEntry pars;

    #region Initialization
    /// <summary>
    /// Create entire scorecard on call.
    /// </summary>
    public void Init()
    {
        if (StatsLogic.GameSession == null) { return; }

        SetBirdies();
        SetBogeys();
        SetCurrentScore();
        SetDoubleBogeys();
        SetEaglesOrBetter();
        SetPar3Avg();
        SetPar4Avg();
        SetPar5Avg();
        SetPars();
    }

    private void SetBirdies()
    {
        string localBirdies = LocalPlayerStats.Birdies.ToString();
        string remoteBirdies = RemotePlayerStats.Birdies.ToString();
        birdies.Init(localBirdies, remoteBirdies);
    }

    private void SetBogeys()
    {
        string localBogeys = LocalPlayerStats.Bogeys.ToString();
        string remoteBogeys = RemotePlayerStats.Bogeys.ToString();
        bogeys.Init(localBogeys, remoteBogeys);
    }

    private void SetCurrentScore()
    {
        string localScore = string.Empty;
        string remoteScore = string.Empty;
        // The current score is taken from GameLogic's multiplayer sessions rather than StatsLogic,
        // so its source differs from the other rows.
        StrokePlayStats localStrokePlayStats = GameLogic.LocalMultiplayerSession().StrokePlayStats;
        StrokePlayStats remoteStrokePlayStats = GameLogic.RemoteMultiplayerSessionFor2GameMatch().StrokePlayStats;
        // Stroke play stats are used only when both sessions have them. If either is null, both
        // columns fall back to the sessions' TotalScore, so the two values come from the same kind
        // of source.
        if (localStrokePlayStats != null && remoteStrokePlayStats != null)
        {
            localScore = localStrokePlayStats.CurrentScore.ToString();
            remoteScore = remoteStrokePlayStats.CurrentScore.ToString();
        }
        else
        {
            // The fallback fetches the sessions again through GameLogic, because the locals above
            // hold the possibly null stats, not the sessions.
            localScore = GameLogic.LocalMultiplayerSession().TotalScore.ToString();
            remoteScore = GameLogic.RemoteMultiplayerSessionFor2GameMatch().TotalScore.ToString();
        }

        currentScore.Init(localScore, remoteScore);
    }

    private void SetDoubleBogeys()
    {
        // The doubleBogeys row is fed by DoubleBogeysOrWorse, and the eaglesOrBetter row below by
        // EaglesOrBetter.
        string localDoubleBogey = LocalPlayerStats.DoubleBogeysOrWorse.ToString();
        string remoteDoubleBogey = RemotePlayerStats.DoubleBogeysOrWorse.ToString();
        doubleBogeys.Init(localDoubleBogey, remoteDoubleBogey);
    }

    private void SetEaglesOrBetter()
    {
        string localEagle = LocalPlayerStats.EaglesOrBetter.ToString();
        string remoteEagle = RemotePlayerStats.EaglesOrBetter.ToString();
        eaglesOrBetter.Init(localEagle, remoteEagle);
    }

    private void SetPar3Avg()
    {
        // Par averages are printed with plain ToString, without a format string or rounding.
        string localAvgScore = LocalPlayerStats.AverageScorePar3.ToString();
        string remoteAvgScore = RemotePlayerStats.AverageScorePar3.ToString();
        par3Avg.Init(localAvgScore, remoteAvgScore);
    }

    private void SetPar4Avg()
    {
        string localAvgScore = LocalPlayerStats.AverageScorePar4.ToString();
        string remoteAvgScore = RemotePlayerStats.AverageScorePar4.ToString();
        par4Avg.Init(localAvgScore, remoteAvgScore);
    }

    private void SetPar5Avg()
    {
        string localAvgScore = LocalPlayerStats.AverageScorePar5.ToString();
        string remoteAvgScore = RemotePlayerStats.AverageScorePar5.ToString();
        par5Avg.Init(localAvgScore, remoteAvgScore);
    }

    private void SetPars()
    {
        string localPar = LocalPlayerStats.Pars.ToString();
        string remotePar = RemotePlayerStats.Pars.ToString();
        pars.Init(localPar, remotePar);
    }    
    #endregion
    #region Accessors
    StrokePlayStats LocalPlayerStats { get { return StatsLogic.LocalPlayerStats.StrokePlayStats; } }
    StrokePlayStats RemotePlayerStats { get { return StatsLogic.RemotePlayerStats.StrokePlayStats; } }
    #endregion
}
