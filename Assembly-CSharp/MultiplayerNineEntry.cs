using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One player's row on a multiplayer scorecard: name, flag, a score per hole, the score over the
/// front holes (the first nine, or all holes of a shorter round) and the total.
/// </summary>
public class MultiplayerNineEntry : MonoBehaviour
{
	private const int kFrontHoleCount = 9;

	public UILabel playerName;
	public UITexture flagTexture;
	public UILabel[] holeScoreLabels;
	public UILabel frontScoreLabel;
	public UILabel totalScoreLabel;

	private PlayerGameSession playerGameSession;
	private StrokePlayEntry.StrokePlayType strokePlayType;

	/// <summary>
	/// A hole not yet finished shows no score.
	/// </summary>
	public void Init(PlayerGameSession playerGameSession, List<HoleSession> holeSessions, StrokePlayEntry.StrokePlayType strokePlayType)
	{
		this.playerGameSession = playerGameSession;
		this.strokePlayType = strokePlayType;
		playerName.text = playerGameSession.Player.Username;
		ImageLoader.instance.Load(this, MediaProvider.GetCountryFlagUrl(playerGameSession.Player.Region + ".png"), flagTexture);
		for (int i = 0; i < holeScoreLabels.Length; i++)
		{
			bool played = i < holeSessions.Count && i < playerGameSession.HoleSessions.Count && playerGameSession.HoleSessions[i].IsComplete;
			holeScoreLabels[i].text = played ? playerGameSession.HoleSessions[i].Score.ToString() : string.Empty;
		}
	}

	public void SetFrontScore()
	{
		int holes = strokePlayType == StrokePlayEntry.StrokePlayType.Full18 ? kFrontHoleCount : playerGameSession.HoleSessions.Count;
		frontScoreLabel.text = ScoreOver(holes).ToString();
	}

	public void SetTotalScore()
	{
		totalScoreLabel.text = playerGameSession.TotalScore.ToString();
	}

	private int ScoreOver(int holeCount)
	{
		int score = 0;
		for (int i = 0; i < holeCount && i < playerGameSession.HoleSessions.Count; i++)
		{
			if (playerGameSession.HoleSessions[i].IsComplete)
			{
				score += playerGameSession.HoleSessions[i].Score;
			}
		}
		return score;
	}

	private void OnDestroy()
	{
		ImageLoader.instance.Remove(this);
	}
}
