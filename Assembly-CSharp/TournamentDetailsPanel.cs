using System.Text;
using UnityEngine;
using TORRIFEN.DAO.CallRouter;

/// <summary>
/// Details of the selected tournament with its actions, beside a list of the other tournaments
/// of the same list to switch to ("TournamentEntry_" rows).
/// </summary>
public class TournamentDetailsPanel : BasePanel
{
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	public UILabel entryFeeLabel;
	public UILabel endDateLabel;
	public UILabel leaderboardLabel;

	public UIGrid tournamentGrid;
	public GameObject tournamentEntryPrefab;

	public UIButton Button_Sign_Up;
	public UIButton Button_Play_Now;
	public UIButton Button_View_Brackets;
	public UIButton Button_Leaderboard;
	public UIButton Button_Payout;
	public UIButton Button1_Past_Results;
	public UIButton Button_Tournament_Rules;
	public UIButton Button_Back;

	private BaseTournamentData tournament;

	/// <summary>
	/// Shows the tournament's name, description, fee and end date.
	/// </summary>
	public BaseTournamentData selectedTournament
	{
		set
		{
			tournament = value;
			nameLabel.text = value.name;
			descriptionLabel.text = value.description;
			entryFeeLabel.text = value.entryFee.ToString();
			endDateLabel.text = value.endDate.ToString("g");
		}
	}

	/// <summary>
	/// Under a country club's navigation bar the bar's own back button is used.
	/// </summary>
	public void Init(BaseTournamentData selected, BaseTournamentData[] tournaments, CC_NavbarPanel cc_NavbarPanel)
	{
		selectedTournament = selected;
		Button_Back.gameObject.SetActive(cc_NavbarPanel == null);
		if (tournaments != null)
		{
			for (int i = 0; i < tournaments.Length; i++)
			{
				GameObject entry = NGUITools.AddChild(tournamentGrid.gameObject, tournamentEntryPrefab);
				entry.name = "TournamentEntry_" + i;
				entry.GetComponent<RecommendedTournament>().Init(tournaments[i]);
			}
		}
		StartCoroutine(RepositionGrid(tournamentGrid));
	}

	/// <summary>
	/// Shows the selected tournament's leaderboard, a line per place ("1. name score"); brackets
	/// are offered only for bracket tournaments.
	/// </summary>
	public void UpdateDetails(GetTournamentLeaderboardExtRequest.TournamentLeaderboardData leaderboardData)
	{
		StringBuilder lines = new StringBuilder();
		if (leaderboardData.entries != null)
		{
			foreach (GetTournamentLeaderboardExtRequest.LeaderboardEntry entry in leaderboardData.entries)
			{
				lines.AppendFormat("{0}. {1} {2}\n", entry.position, entry.username, entry.score);
			}
		}
		leaderboardLabel.text = lines.ToString();
		Button_View_Brackets.gameObject.SetActive(tournament is BracketTournamentData);
	}

	/// <summary>
	/// Buttons take no clicks while the owning command is suspended.
	/// </summary>
	public void OnNotifySuspend(bool suspended)
	{
		foreach (UIButton button in GetComponentsInChildren<UIButton>(true))
		{
			button.isEnabled = !suspended;
		}
	}

	public ClickListener CreateClickListener()
	{
		ClickListener click = new ClickListener();
		foreach (UIButton button in GetComponentsInChildren<UIButton>(true))
		{
			click.Attach(button);
		}
		foreach (RecommendedTournament entry in tournamentGrid.GetComponentsInChildren<RecommendedTournament>(true))
		{
			click.Attach(entry.gameObject);
		}
		return click;
	}
}
