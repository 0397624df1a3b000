using UnityEngine;
using TORRIFEN.DAO.CallRouter;

/// <summary>
/// A titled grid of tournaments to pick from; each row is a "TournamentEntry_" object carrying
/// its RecommendedTournament.
/// </summary>
public class EventCalendarSelectionPanel : BasePanel
{
	public UILabel gridTitle;
	public UIGrid grid;
	public GameObject tournamentEntryPrefab;
	public UIButton ButtonBack;

	/// <summary>
	/// Adds a row for each tournament, numbered in the order given.
	/// </summary>
	public void Init(BaseTournamentData[] tournaments)
	{
		for (int i = 0; i < tournaments.Length; i++)
		{
			GameObject entry = NGUITools.AddChild(grid.gameObject, tournamentEntryPrefab);
			entry.name = "TournamentEntry_" + i;
			entry.GetComponent<RecommendedTournament>().Init(tournaments[i]);
		}
		StartCoroutine(RepositionGrid(grid));
	}

	/// <summary>
	/// Listens to the back button and to every tournament row in the grid.
	/// </summary>
	public ClickListener CreateClickListener()
	{
		ClickListener click = new ClickListener();
		click.Attach(ButtonBack);
		foreach (RecommendedTournament entry in grid.GetComponentsInChildren<RecommendedTournament>(true))
		{
			click.Attach(entry.gameObject);
		}
		return click;
	}

	public void Hide()
	{
		Hide(true);
	}
}
