using System.Collections;

/// <summary>
/// The tournaments home, opened as its deep link says. The event calendar runs the tournament event
/// flow, and entering a tournament there ends with PlayGame; every other link ends with no onward
/// state and the caller goes back to returnPanel.
/// </summary>
public class TournamentHomeCommand : TypedBaseCommand<TournamentHomeCommand>
{
	/// <summary>
	/// The kind of tournaments a link opens.
	/// </summary>
	public enum DeepLink
	{
		None,
		CountryClub,
		ReadyGo
	}

	/// <summary>
	/// Where the player goes back to from the tournaments.
	/// </summary>
	public enum ReturnPanel
	{
		Home,
		PlayMenu
	}

	/// <summary>
	/// Where the player goes on from the tournaments.
	/// </summary>
	public enum SubState
	{
		None,
		PlayGame,
		CountryClub
	}

	public enum Result
	{
		CTTH,
		StrokePlay,
		PastResults,
		Back,
		SignUp,
		EnterTournament
	}

	/// <summary>
	/// The navigation bar of the tournament screens, while one is shown.
	/// </summary>
	public static NavbarPanel navbarPanel;

	public TournamentHomeDeepLink deepLink;
	public ReturnPanel returnPanel;
	public SubState curState = SubState.None;

	private TournamentEventCommand eventCommand;

	public static TournamentHomeCommand Create(BaseCommand parent, TournamentHomeDeepLink deepLink)
	{
		TournamentHomeCommand command = Create(parent);
		command.deepLink = deepLink;
		command.returnPanel = deepLink.returnPanel;
		return command;
	}

	protected override IEnumerator RunInternal()
	{
		if (deepLink.eventType != EventCalendarType.EventCalendar)
		{
			yield break;
		}
		eventCommand = TypedBaseCommand<TournamentEventCommand>.Create(this);
		eventCommand.navbarPanel = navbarPanel;
		yield return StartCoroutine(eventCommand.RunAndWait());
		eventCommand.Destroy();
		if (eventCommand.result == Result.EnterTournament)
		{
			curState = SubState.PlayGame;
		}
		eventCommand = null;
	}

	protected override void OnSuspend()
	{
		if (eventCommand != null)
		{
			eventCommand.Suspend();
		}
	}

	protected override void OnResume()
	{
		if (eventCommand != null)
		{
			eventCommand.Resume();
		}
	}
}
