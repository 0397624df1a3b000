/*
 * Runs a cash-play matchmaking session through the Cashplay `Client` and finishes with a `Result`
 * of `Cancel`, `PlayGame` or `PlayReadyGoGame`. `OnRun` subscribes to the client's events, sets
 * the user name, then fetches the player's active ready-go tournaments and hands them to the
 * client as a numbered parameter map. Custom client events drive the join path: a chosen
 * tournament root id is looked up in the last fetched list, joined on the server and reported
 * back, with a refetch whenever the id is missing or the join fails. When the client starts a
 * match, `selectedTournament` decides between a ready-go child command and a random three-hole
 * multiplayer command. A cancelled child clears the match, and the command waits for the next
 * start. `OnDestroy` destroys the children and removes every client handler.
 */
using System.Collections;
using System.Collections.Generic;
using Cashplay;
using UnityEngine;
using TORRIFEN.DAO.CallRouter;

public class CreateQuickCashGameCommand : TypedBaseCommand<CreateQuickCashGameCommand>
{
	public enum Result
	{
		Cancel,
		PlayGame,
		PlayReadyGoGame
	}

	/// <summary>
	/// Seconds `CancelAfterDelayAux` waits before `Cancel` after a location error.
	/// </summary>
	private const float kCancelDelaySeconds = 1f;

	/// <summary>
	/// Latest tournament-list request; `TryJoiningTournament` scans its response, so a join is only
	/// attempted after a fetch has succeeded.
	/// </summary>
	private GetActiveReadyGoTournamentsRequest gargtReq;

	private JoinTournamentRequest joinTournamentRequest;

	/// <summary>
	/// Tournament found by `TryJoiningTournament`; non-null when a match starts routes it to
	/// `CreateReadyGoGame`, null routes to `CreateGame`. Cleared by each full list fetch and by
	/// `ClearReadyGoGame`.
	/// </summary>
	private ReadyGoTournamentData selectedTournament;

	/// <summary>
	/// Root id sent by the client's `instance_id_required` event, kept so the retry path can look
	/// it up again in the refreshed list.
	/// </summary>
	private string selectedRootTourneyId;

	private CashplayReadyGoCommand cashplayReadyGoCommand;

	private CreateQuickMpGameCommand createQuickMpGameCommand;

	public CreateQuickCashGameCommand.Result result;

	private string cashplayMatchId;

	/// <summary>
	/// When false, the first list fetch is not forwarded to the client; every fetch completion sets
	/// it true, so later lists are always forwarded.
	/// </summary>
	private bool findGames;

	/// <summary>
	/// Join failures that may still trigger a list refetch and rejoin; `OnRun` sets 1, so after one
	/// retry a failed join falls back to a full refetch.
	/// </summary>
	private int numJoinTournamentRetries;

	/// <summary>
	/// True from a successful list fetch until the next full fetch begins; gates whether a chosen
	/// id can be joined at once.
	/// </summary>
	private bool tournamentListReady;

	/// <summary>
	/// Valid only after `CreateGame` has created the multiplayer child.
	/// </summary>
	public MPVersusPanel versusPanel
	{
		get
		{
			return createQuickMpGameCommand.versusPanel;
		}
	}

	/// <summary>
	/// `bFindGames` false makes the first tournament fetch skip `FindGameWithCustomParams`.
	/// </summary>
	public static CreateQuickCashGameCommand Create(BaseCommand parent, bool bFindGames)
	{
		CreateQuickCashGameCommand createQuickCashGameCommand = CreateQuickCashGameCommand.Create(parent);
		createQuickCashGameCommand.cashplayMatchId = null;
		createQuickCashGameCommand.findGames = bFindGames;
		return createQuickCashGameCommand;
	}

	/// <summary>
	/// With cash play disabled it exits with `Cancel` before touching `Client`; the handlers
	/// attached here are removed in `OnDestroy`.
	/// </summary>
	protected override void OnRun()
	{
		EventLogic.LogCashPlayClick();
		if (CashplayLogic.CashplayEnabled())
		{
			Client.Init();
			this.tournamentListReady = false;
			this.numJoinTournamentRetries = 1;
			Client.OnGameStarted += OnCashplayGameStarted;
			Client.OnGameFinished += OnCashplayGameFinished;
			Client.OnCanceled += OnCashplayCancelled;
			Client.OnError += OnCashplayError;
			Client.OnCustomEvent += OnCashplayCustomEvent;
			FindCashplayGame();
		}
		else
		{
			Cancel();
		}
	}

	private void FindCashplayGame()
	{
		Client.SetUserInfo(string.Empty, string.Empty, ClientSession.instance.activePlayer.Username, string.Empty, string.Empty, string.Empty);
		GetActiveCashplayTournaments();
	}

	private void GetActiveCashplayTournaments()
	{
		// Resetting the selection stops a stale tournament from routing the next match start to
		// the ready-go path.
		selectedRootTourneyId = null;
		selectedTournament = null;
		tournamentListReady = false;
		gargtReq = new GetActiveReadyGoTournamentsRequest(ClientSession.instance.activePlayer.CsUserId);
		ExecuteRequestCommand executeRequestCommand = ExecuteRequestCommand.Create(this, gargtReq, "Getting active Cashplay ready-go tournaments...");
		// A failed fetch is silent; its completion still runs and sends an empty list.
		executeRequestCommand.showFailureMessage = false;
		executeRequestCommand.OnComplete += GetActiveCashplayTournamentsComplete;
		executeRequestCommand.Run();
	}

	/// <summary>
	/// Builds the client's map with 1-based string keys: two tournaments give keys "1" and "2",
	/// each holding `courseID`, `EntryFee` and `tourney_root_id`.
	/// </summary>
	private void GetActiveCashplayTournamentsComplete(BaseCommand c)
	{
		Dictionary<object, object> tournamentList = new Dictionary<object, object>();
		ExecuteRequestCommand executeRequestCommand = (ExecuteRequestCommand)c;
		// The Unity object test rejects a null or destroyed command.
		if (executeRequestCommand && executeRequestCommand.result == ExecuteRequestCommand.Result.Success)
		{
			tournamentListReady = true;
			int position = 1;
			foreach (ReadyGoTournamentData tournament in gargtReq.response.readyGoTournamentData)
			{
				Dictionary<object, object> tournamentParams = new Dictionary<object, object>();
				tournamentParams["courseID"] = tournament.course.code;
				tournamentParams["EntryFee"] = tournament.cashplayEntryFee;
				tournamentParams["tourney_root_id"] = tournament.readyGoRootTourneyId;
				tournamentList[position.ToString()] = tournamentParams;
				position++;
			}
		}
		if (findGames)
		{
			Client.FindGameWithCustomParams(tournamentList);
		}
		findGames = true;
	}

	/// <summary>
	/// The match id is passed to whichever child command starts and is cleared by the clear
	/// methods.
	/// </summary>
	private void OnCashplayGameStarted(string matchId)
	{
		cashplayMatchId = matchId;
		if (selectedTournament != null)
		{
			CreateReadyGoGame();
		}
		else
		{
			CreateGame();
		}
	}

	private void OnCashplayCancelled()
	{
		Cancel();
	}

	private void OnCashplayGameFinished(string matchId)
	{
	}

	/// <summary>
	/// Maps client events to analytics logs and to list or join actions; names not listed are
	/// ignored.
	/// </summary>
	private void OnCashplayCustomEvent(string eventName, string jsonParams)
	{
		switch (eventName)
		{
			case "view_register_form":
				LogCashplayEvent("CreateAccountEntry");
				break;
	
			case "successful_registration":
				LogCashplayEvent("CreateAccountAttempt");
				LogCashplayEvent("CreateAccountSuccess");
				break;
	
			case "failed_registration":
				LogCashplayEvent("CreateAccountAttempt");
				LogCashplayEvent("CreateAccountFailure");
				break;
	
			case "view_sign_in_form":
				LogCashplayEvent("SignInAttempt");
				break;
	
			// The account id is attached only when the JSON has a username; otherwise the event is
			// logged with no data.
			case "after_signed_in":
			{
				Dictionary<string, string> eventData = null;
				Dictionary<string, object> jsonData = MiniJSON.Json.Deserialize(jsonParams) as Dictionary<string, object>;
				if (jsonData.ContainsKey("username"))
				{
					eventData = new Dictionary<string, string>();
					eventData["CashPlayAccountID"] = jsonData["username"].ToString();
				}
				LogCashplayEvent("SignInSuccess", eventData);
				break;
			}
			case "failed_sign_in":
				LogCashplayEvent("SignInFailure");
				break;
	
			// Joins directly only when an id arrived and a list is ready. Otherwise it refetches,
			// which also clears `selectedRootTourneyId`, so the client has to send the event
			// again.
			case "instance_id_required":
				{
					LogCashplayEvent("ReadyGoClicked");
					Debug.Log("jsonParams=" + jsonParams);
					Dictionary<string, object> jsonData = MiniJSON.Json.Deserialize(jsonParams) as Dictionary<string, object>;
					if (jsonData.ContainsKey("tourney_root_id"))
					{
						selectedRootTourneyId = (string)jsonData["tourney_root_id"];
						if (selectedRootTourneyId != null && tournamentListReady)
						{
							Debug.Log("selectedRootTourneyId=" + selectedRootTourneyId);
							TryJoiningTournament(selectedRootTourneyId);
						}
						else
						{
							Debug.Log("selectedRootTourneyId=null");
							GetActiveCashplayTournaments();
						}
					}
					else
					{
						GetActiveCashplayTournaments();
					}
					break;
				}
			case "active_tournaments_required":
				LogCashplayEvent("RefreshTourneyList");
				GetActiveCashplayTournaments();
				break;
		}
	}

	/// <summary>
	/// Every event shares the `CashPlay`/`CashPlayExternal` categories; `data` may be null.
	/// </summary>
	private void LogCashplayEvent(string eventName, Dictionary<string, string> data = null)
	{
		EventLogic.LogEvent(eventName, "CashPlay", "CashPlayExternal", null, null, data);
	}

	/// <summary>
	/// Linear scan of the last list; if several entries share the id, the last one is kept. With
	/// nothing selected it refetches and stops.
	/// </summary>
	private void TryJoiningTournament(string tourney_root_id)
	{
		Debug.Log("Find tourney with id=" + tourney_root_id);
		foreach (ReadyGoTournamentData tournament in gargtReq.response.readyGoTournamentData)
		{
			if (tournament != null && tournament.readyGoRootTourneyId == tourney_root_id)
			{
				selectedTournament = tournament;
			}
		}
		if (selectedTournament == null)
		{
			Debug.Log("We were not sent a tourney id from our list");
			GetActiveCashplayTournaments();
			return;
		}
		joinTournamentRequest = new JoinTournamentRequest();
		joinTournamentRequest.tournamentId = selectedTournament.id;
		ExecuteRequestCommand executeRequestCommand = ExecuteRequestCommand.Create(this, joinTournamentRequest, "Joining Tournament...");
		executeRequestCommand.showFailureMessage = false;
		executeRequestCommand.OnComplete += JoinTournamentComplete;
		executeRequestCommand.Run();
	}

	/// <summary>
	/// Success reports the tournament to the client. A failure with retries left refreshes the list
	/// and retries the same id. Any other outcome does a full refetch, which resets the selection.
	/// </summary>
	private void JoinTournamentComplete(BaseCommand c)
	{
		ExecuteRequestCommand executeRequestCommand = (ExecuteRequestCommand)c;
		if (executeRequestCommand && executeRequestCommand.result == ExecuteRequestCommand.Result.Success)
		{
			Client.TournamentJoined(selectedTournament.id);
			return;
		}
		if (executeRequestCommand && executeRequestCommand.result == ExecuteRequestCommand.Result.Failed && numJoinTournamentRetries > 0)
		{
			numJoinTournamentRetries--;
			RetryGetActiveCashplayTournaments();
			return;
		}
		GetActiveCashplayTournaments();
	}

	/// <summary>
	/// Unlike `GetActiveCashplayTournaments`, this keeps `selectedRootTourneyId`,
	/// `selectedTournament` and `tournamentListReady`. Its completion retries the join instead of
	/// sending the list.
	/// </summary>
	private void RetryGetActiveCashplayTournaments()
	{
		gargtReq = new GetActiveReadyGoTournamentsRequest(ClientSession.instance.activePlayer.CsUserId);
		ExecuteRequestCommand executeRequestCommand = ExecuteRequestCommand.Create(this, gargtReq, "Getting active Cashplay ready-go tournaments...");
		executeRequestCommand.showFailureMessage = false;
		executeRequestCommand.OnComplete += RetryGetActiveCashplayTournamentsComplete;
		executeRequestCommand.Run();
	}

	/// <summary>
	/// A failed refetch falls back to the full fetch path.
	/// </summary>
	private void RetryGetActiveCashplayTournamentsComplete(BaseCommand c)
	{
		ExecuteRequestCommand executeRequestCommand = (ExecuteRequestCommand)c;
		if (executeRequestCommand && executeRequestCommand.result == ExecuteRequestCommand.Result.Success)
		{
			TryJoiningTournament(selectedRootTourneyId);
		}
		else
		{
			GetActiveCashplayTournaments();
		}
	}

	/// <summary>
	/// Location errors cancel after a delay; `AlreadyInGame` forfeits the client's current game;
	/// `NetworkError` refetches; every other code leaves the command waiting for more client
	/// events.
	/// </summary>
	private void OnCashplayError(Cashplay.ErrorCode error)
	{
		switch (error)
		{
			case Cashplay.ErrorCode.LocationUnavailable:
			case Cashplay.ErrorCode.LocationDenied:
				CancelAfterDelay();
				break;

			case Cashplay.ErrorCode.AlreadyInGame:
				cashplayMatchId = null;
				Client.ForfeitGame();
				break;

			case Cashplay.ErrorCode.CanNotProlongGame:
			case Cashplay.ErrorCode.NotEnoughFunds:
				break;

			case Cashplay.ErrorCode.NetworkError:
				GetActiveCashplayTournaments();
				break;

			case Cashplay.ErrorCode.FunGameNotConfigured:
			case Cashplay.ErrorCode.NotInGame:
			case Cashplay.ErrorCode.ConfigError:
			case Cashplay.ErrorCode.DroppedForInactivity:
			case Cashplay.ErrorCode.None:
			case Cashplay.ErrorCode.UnknownError:
				break;
		}
	}

	private void CreateReadyGoGame()
	{
		LogCashplayEvent("CashplayReadyGoStart");

		// The child is created under this command's parent rather than under this command.
		cashplayReadyGoCommand = CashplayReadyGoCommand.Create(parent, selectedTournament, cashplayMatchId);
		cashplayReadyGoCommand.OnComplete += OnCashplayReadyGoCommandComplete;
		cashplayReadyGoCommand.Run();
	}

	private void CreateGame()
	{
		LogCashplayEvent("CashplaySeek");

		// Also parented to `parent`; uses the match id and a random three-hole group, without
		// video ads.
		createQuickMpGameCommand = CreateQuickMpGameCommand.Create(parent);
		createQuickMpGameCommand.CreateCashplay(cashplayMatchId);
		createQuickMpGameCommand.holeGroup = MpGameIdentifier.HoleGroup.Random3;
		createQuickMpGameCommand.OnComplete += OnCreateQuickMpGameCommandComplete;
		createQuickMpGameCommand.showVideoAds = false;
		createQuickMpGameCommand.Run();
	}

	/// <summary>
	/// Like `ClearGame`, but also drops the selected tournament and forfeits rather than abandons.
	/// The command keeps running and waits for another client event.
	/// </summary>
	private void ClearReadyGoGame()
	{
		if (createQuickMpGameCommand != null)
		{
			createQuickMpGameCommand.Destroy();
		}
		if (cashplayReadyGoCommand != null)
		{
			cashplayReadyGoCommand.Destroy();
		}
		cashplayMatchId = null;
		selectedTournament = null;
		Client.ForfeitGame();
	}

	private void ClearGame()
	{
		if (createQuickMpGameCommand != null)
		{
			createQuickMpGameCommand.Destroy();
		}
		if (cashplayReadyGoCommand != null)
		{
			cashplayReadyGoCommand.Destroy();
		}
		cashplayMatchId = null;
		Client.AbandonGame();
	}

	private void Cancel()
	{
		result = Result.Cancel;
		Exit();
	}

	private void CancelAfterDelay()
	{
		StartCoroutine(CancelAfterDelayAux());
	}

	private IEnumerator CancelAfterDelayAux()
	{
		// Waits before cancelling, so a location error can show before exit.
		yield return new WaitForSeconds(kCancelDelaySeconds);
		Cancel();
	}

	private void OnCreateQuickMpGameCommandComplete(BaseCommand c)
	{
		// Only `Cancel` returns to waiting; any other child result exits with `PlayGame`.
		if (createQuickMpGameCommand.result == CreateQuickMpGameCommand.Result.Cancel)
		{
			ClearGame();
			return;
		}
		result = Result.PlayGame;
		Exit();
	}

	private void OnCashplayReadyGoCommandComplete(BaseCommand c)
	{
		CashplayReadyGoCommand cashplayReadyGoCommand = (CashplayReadyGoCommand)c;
		// A null or destroyed child is treated as success and exits with `PlayReadyGoGame`.
		if (cashplayReadyGoCommand && cashplayReadyGoCommand.result == CashplayReadyGoCommand.Result.Cancel)
		{
			ClearReadyGoGame();
			return;
		}
		result = Result.PlayReadyGoGame;
		Exit();
	}

	/// <summary>
	/// Nulls the children so they are not destroyed twice, and unsubscribes so this command no
	/// longer receives client events.
	/// </summary>
	protected override void OnDestroy()
	{
		if (createQuickMpGameCommand != null)
		{
			createQuickMpGameCommand.Destroy();
			createQuickMpGameCommand = null;
		}
		if (cashplayReadyGoCommand != null)
		{
			cashplayReadyGoCommand.Destroy();
			cashplayReadyGoCommand = null;
		}
		Client.OnGameStarted -= OnCashplayGameStarted;
		Client.OnGameFinished -= OnCashplayGameFinished;
		Client.OnCanceled -= OnCashplayCancelled;
		Client.OnError -= OnCashplayError;
		Client.OnCustomEvent -= OnCashplayCustomEvent;
	}
}
