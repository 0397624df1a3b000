using UnityEngine;

/// <summary>
/// A titled grid of tournaments to pick from; each row is a "TournamentEntry_" object carrying
/// its RecommendedTournament.
/// </summary>
public class EventCalendarSelectionPanel : BasePanel
{
	public UILabel gridTitle;
	public UIGrid grid;
	public UIButton ButtonBack;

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
