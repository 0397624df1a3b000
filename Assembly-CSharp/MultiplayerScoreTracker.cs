using System;
using UnityEngine;

/// Tracks scored based on per hole basis
[Serializable]
public class MultiplayerScoreTracker
{
    /// Local player's total score for the game.
	public int localPlayerScore;
    /// Remote player's total score for the game.
	public int remotePlayerScore;
    /// The total distance of the holes played for the game.
	public int totalYardage;
    /// The total par of the holes played for the game.
	public int totalPar;

	/// <summary>
	/// Set only by ScoreHoleSession. IsTie and IsWin read these, not the per-hole sums above.
	/// </summary>
	private int localPlayerTotalScore;
	private int remotePlayerTotalScore;
	public int kHalfCourseCount = 9;

    /// Gets the total local player score.
    public int TotalLocalPlayerScore { get { return localPlayerTotalScore; } }

    /// Gets the total remote player score.
    public int TotalRemotePlayerScore { get { return remotePlayerTotalScore; } }

    /// Gets the total yardage of the entire game.
    public int TotalYardage { get { return totalYardage; } }

    /// Gets the total par of the entire game.
    public int TotalPar { get { return totalPar; } }

    /// Gets a value indicating whether this multiplayer session ended with a tie. This is meaningful only after
    /// the multiplayer game has completed.
    public bool IsTie { get { return TotalLocalPlayerScore - TotalRemotePlayerScore == 0; } }

    /// <summary>
    /// The lower total wins, as in golf. Both totals start at 0, so before ScoreHoleSession IsTie
    /// is true and IsWin is false.
    /// </summary>
    public bool IsWin { get {return TotalLocalPlayerScore < TotalRemotePlayerScore; } }

    #region Public

    /// <summary>
    /// Updates the distance hole session.
    /// </summary>
    /// <param name="par">The par for the hole session.</param>
    /// <param name="distance">The distance for the hole session.</param>
    public void UpdateDistanceHoleSession(int par, int distance)
    {
        // Nothing here tracks holes, so calling this twice for one hole counts its par and
        // distance twice.
        totalPar += par;
        totalYardage += distance;
    }

    /// <summary>
    /// Updates the local score for a hole session.
    /// </summary>
    /// <param name="playerHoleSession">The local player session.</param>
    public void UpdateLocalScoreHoleSession(PlayerHoleSession playerHoleSession)
    {
        // Incomplete holes add nothing, so the sum covers finished holes only.
        if (playerHoleSession.IsComplete)
        {
            localPlayerScore += playerHoleSession.Score;
        }
    }

    /// <summary>
    /// Updates the remote score for a hole session.
    /// </summary>
    /// <param name="playerHoleSession">The remote player session.</param>
    public void UpdateRemoteScoreHoleSession(PlayerHoleSession playerHoleSession)
    {
        if (playerHoleSession.IsComplete)
        {
            remotePlayerScore += playerHoleSession.Score;
        }
    }

    /// <summary>
    /// Scores the multiplayer hole session.
    /// </summary>
    /// <param name="localScore">The local score.</param>
    /// <param name="remoteScore">The remote score.</param>
    public void ScoreHoleSession(int localScore, int remoteScore)
    {
        localPlayerTotalScore = localScore;
        remotePlayerTotalScore = remoteScore;
    }

    #endregion
}
