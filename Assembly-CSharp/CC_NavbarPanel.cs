using UnityEngine;
using TORRIFEN.DAO.CallRouter;

/// <summary>
/// The country club's navigation bar over the club's tournament screens: the club's name, the
/// tournaments tab, the create-tournament selector and the back button.
/// </summary>
public class CC_NavbarPanel : BasePanel
{
	public UILabel clubNameLabel;
	public UIToggle tournamentsTab;
	public CreateCountryClubTournamentSelectorEntry createTournamentSelector;
	public UIButton ButtonBack;

	public ClickListener CreateClickListener()
	{
		ClickListener click = new ClickListener();
		click.Attach(ButtonBack);
		return click;
	}

	/// <summary>
	/// Selects the tournaments tab.
	/// </summary>
	public void DisplayTournaments()
	{
		tournamentsTab.value = true;
	}

	/// <summary>
	/// Selects the tournaments tab under the given club's name.
	/// </summary>
	public void DisplayTournaments(CountryClubData clubData)
	{
		clubNameLabel.text = clubData.name;
		DisplayTournaments();
	}
}
