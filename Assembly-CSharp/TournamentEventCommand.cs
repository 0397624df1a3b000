/*
 * Runs the tournament event calendar flow. A type-selection sub-command runs first, and its result
 * opens a tournament list, opens past results, or exits with Back or SignUp. Sub-commands are kept
 * in fields so suspend, resume and input locking reach whichever ones exist. Past results, and a
 * Back from the tournament list, return to the type screen.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using TORRIFEN.DAO;

public class TournamentEventCommand : TypedBaseCommand<TournamentEventCommand>
{
	/// <summary>
	/// Set just before each Exit, to Back, SignUp or EnterTournament.
	/// </summary>
	public TournamentHomeCommand.Result result;
	public NavbarPanel navbarPanel;

	/// <summary>
	/// Kept in fields so that OnSuspend, OnResume and SetLockInputInternal can forward calls to
	/// these sub-commands.
	/// </summary>
	private TournamentTypeCommand typeCommand;
	private TournamentSelectionCommand selectionCommand;
	private TournamentPastResultsCommand pastCommand;

	private Player activePlayer { get { return ClientSession.instance.activePlayer; } }

	protected override void OnRun()
	{
		StartCoroutine(EventCalendar());
	}

	private IEnumerator EventCalendar()
	{
		return RunWithSuspend(EventCalendarAux());
	}

	private IEnumerator EventCalendarAux()
	{
		//show the type selection screen
		typeCommand = TypedBaseCommand<TournamentTypeCommand>.Create(this);
		// The type screen and the tournament list are both opened as
		// EventCalendar.
		typeCommand.eventType = EventCalendarType.EventCalendar;
		// Waits for the type screen to finish, so its result is final before the branch below
		// reads it.
		yield return StartCoroutine(typeCommand.RunAndWait());
		typeCommand.Destroy();

		//switch on the tournament type
		if (typeCommand.result == TournamentHomeCommand.Result.CTTH)
		{
			// The CTTH choice opens the list for the SkillChallenge tournament type.
			TournamentSelection(TORRIFEN.DAO.CallRouter.TournamentType.SkillChallenge);
		}
		else if (typeCommand.result == TournamentHomeCommand.Result.StrokePlay)
		{
			TournamentSelection(TORRIFEN.DAO.CallRouter.TournamentType.StrokePlay);
		}
		else if (typeCommand.result == TournamentHomeCommand.Result.PastResults)
		{
			// Past results is not awaited; control comes back through OnPastResultsComplete.
			pastCommand = TypedBaseCommand<TournamentPastResultsCommand>.Create(this);
			pastCommand.OnComplete += OnPastResultsComplete;
			pastCommand.type = TournamentPastResultsCommand.PastResultsType.EventCalendar;
			pastCommand.navbarPanel = navbarPanel;
			pastCommand.Run();
			
		}
		else if (typeCommand.result == TournamentHomeCommand.Result.Back)
		{
			result = TournamentHomeCommand.Result.Back;
			Exit();
		}
		else if (typeCommand.result == TournamentHomeCommand.Result.SignUp)
		{
			result = TournamentHomeCommand.Result.SignUp;
			Exit();
		}
	}

	private void TournamentSelection(TORRIFEN.DAO.CallRouter.TournamentType type)
	{
		selectionCommand = TypedBaseCommand<TournamentSelectionCommand>.Create(this);
		selectionCommand.type = type;
		selectionCommand.eventType = EventCalendarType.EventCalendar;
		selectionCommand.OnComplete += OnSelection;
		selectionCommand.Run();
	}

	private void OnPastResultsComplete(BaseCommand command)
	{
		// Unsubscribes before destroying, and the field is nulled so that suspend, resume and
		// input locking skip it.
		pastCommand.OnComplete -= OnPastResultsComplete;
		pastCommand.Destroy();
		pastCommand = null;

		//run the calendar again
		StartCoroutine(EventCalendarAux());
	}

	protected override void OnSuspend()
	{
		if (typeCommand != null) { typeCommand.Suspend(); }
		if (selectionCommand != null) { selectionCommand.Suspend(); }
		if (pastCommand != null) { pastCommand.Suspend(); }
		
		if (navbarPanel != null) { navbarPanel.gameObject.SetActive(false); }
	}

	protected override void OnResume()
	{
		if (typeCommand != null) { typeCommand.Resume(); }
		if (selectionCommand != null) { selectionCommand.Resume(); }
		if (pastCommand != null) { pastCommand.Resume(); }
		
		if (navbarPanel != null) { navbarPanel.gameObject.SetActive(true); }
	}

	private void OnSelection(BaseCommand command)
	{
		selectionCommand.Destroy();

		// Back reopens the type screen through EventCalendar. Any result other than Back or SignUp
		// is treated as entering a tournament.
		if (selectionCommand.result == TournamentSelectionCommand.Result.Back)
		{
			StartCoroutine(EventCalendar());
		}
		else if (selectionCommand.result == TournamentSelectionCommand.Result.SignUp)
		{
			result = TournamentHomeCommand.Result.SignUp;
			Exit();
		}
		else
		{
			result = TournamentHomeCommand.Result.EnterTournament;
			Exit();
		}
	}

	protected override void SetLockInputInternal(bool isLocked)
	{
		// Passes the lock state to all three sub-command fields in one call.
		SetLockInputMany(isLocked, typeCommand, selectionCommand, pastCommand);
	}
}
