using UnityEngine;
using TORRIFEN.DAO.CallRouter;

/// <summary>
/// A tournament row that can be picked; it carries the tournament it shows.
/// </summary>
public class RecommendedTournament : MonoBehaviour
{
	public UILabel nameLabel;

	public BaseTournamentData baseTournamentData;

	public void Init(BaseTournamentData tournament)
	{
		baseTournamentData = tournament;
		nameLabel.text = tournament.name;
	}
}
