/*
 * Drives the tournament details screen: it fetches a tournament's details, its countries list and
 * its leaderboard into the shared TournamentLogic maps, then opens a details panel and loops on
 * button clicks. Some buttons open child commands (entry, brackets, leaderboard, past results, set
 * of the week), and their completion callbacks either end this command with a Result or call
 * Details again to rebuild the panel. The child-command fields and skipBackDeviceButton are the
 * state that OnSuspend, OnResume, input locking and the device back key read to decide whether
 * this screen or a child is in front.
 */
using UnityEngine;
using System.Collections;
using TORRIFEN.DAO;
using TORRIFEN.DAO.CallRouter;

public class TournamentDetailCommand : TypedBaseCommand<TournamentDetailCommand>
{
   
	public enum Result
	{
		PLAY,
		VIEW,
		CASHPLAY,
		SIGNUP
	}
	
	/// <summary>
	/// OnRun sets this to VIEW; only the entry and brackets callbacks change it, to PLAY or SIGNUP,
	/// just before NotifyComplete, so the caller reads it after completion.
	/// </summary>
	public Result result;
	
	// input
	public TORRIFEN.DAO.CallRouter.BaseTournamentData selectedTournament;
	/// <summary>
	/// Handed to the details panel's Init together with selectedTournament.
	/// </summary>
	public TORRIFEN.DAO.CallRouter.BaseTournamentData[] tournamentList;
	/// <summary>
	/// Forwarded only to the leaderboard command.
	/// </summary>
	public TORRIFEN.DAO.CallRouter.TournamentType type;
	
	/// <summary>
	/// Optional; the direct calls on it in this class are guarded by null checks.
	/// </summary>
	public CC_NavbarPanel cc_NavbarPanel;	
	public NavbarPanel navbarPanel;
	

    /// <summary>
    /// Child commands are kept in fields so OnSuspend, OnResume and SetLockInputInternal can
    /// forward to whichever are set.
    /// </summary>
    private TournamentEntryCommand entryCommand;
    private TournamentLeaderboardCommand leaderboardCommand;
    private TournamentDetailsPanel detailsPanel;
    private TournamentPastResultsCommand pastCommand;
    private BracketsCommand bracketsCommand;
	
	/// <summary>
	/// Picks the payout help anchor and the past-results type.
	/// </summary>
	public EventCalendarType eventType;

	/// <summary>
	/// Given to the past-results command and, when set, used to refresh the navbar after it closes.
	/// </summary>
	public CountryClubData clubData;
	
	/// <summary>
	/// True while a child command or the set-of-the-week view is in front, so OnDeviceBack leaves
	/// the back key to it.
	/// </summary>
	private bool skipBackDeviceButton;

    /// <summary>
    /// The back-key handler is registered here and removed in OnDestroy.
    /// </summary>
    protected override void OnRun()
    {       
        ApplicationEventManager.onDeviceBack += OnDeviceBack;
		result = Result.VIEW;
		StartCoroutine(Details());
    }

    /// <summary>
    /// Also called by the child callbacks to rebuild a fresh panel after a child command closes.
    /// </summary>
    private IEnumerator Details()
    {
        return RunWithSuspend(DetailsAux());
    }

    /// <summary>
    /// Downloads countries.xml only when the shared CountryConfig list is null or empty, so later
    /// visits reuse it.
    /// </summary>
    private IEnumerator RetrieveCountries()
    {
        if (CountryConfig.Instance.countries == null || CountryConfig.Instance.countries.Length == 0)
        {
            LoadServerAssetsCommand loadCommand = LoadServerAssetsCommand.Create(this);
            loadCommand.AddParsedXml<CountryConfig>(MediaProvider.GetMediaUrl("countries.xml"), (result) =>
            {
                CountryConfig.Instance.countries = result.countries;
            });
            yield return StartCoroutine(loadCommand.RunAndWait());
            loadCommand.Destroy();
        }       
    }

    private IEnumerator DetailsAux()
    {
        yield return StartCoroutine(RequestTournamentDetails());

        // When TournamentLogic has no details for this id, the command completes without ever
        // opening a panel.
        if (TournamentLogic.GetTournamentDetails(selectedTournament.id) == null)
        {
            NotifyComplete();
            yield break;
        }

        // Countries come after the details request and before the panel is created, so the panel
        // has them from its first display.
        yield return StartCoroutine(RetrieveCountries());

        yield return StartCoroutine(RequestSelectedTournamentLeaderboardData());
        // Without leaderboard data for this id, UpdateDetails below would have nothing to index,
        // so the command completes instead.
        if (TournamentLogic.tournamentLeaderboardDataMap == null || TournamentLogic.tournamentLeaderboardDataMap.ContainsKey(selectedTournament.id) == false)
        {
            NotifyComplete();
            yield break;
        }

        // show panel
        detailsPanel = PanelFactory.Instance().CreateTournamentDetailsPanel();

        detailsPanel.Init(selectedTournament, tournamentList, cc_NavbarPanel);
        detailsPanel.UpdateDetails(TournamentLogic.tournamentLeaderboardDataMap[selectedTournament.id]);
		
		// Reset because a previous run may have left it true before a child command took over.
		skipBackDeviceButton = false;

        bool tournamentDetailsPanelActive = true;

        // Each pass waits for one click; only the Leaderboard button clears the flag, and
        // otherwise the loop ends when detailsPanel reads as null.
        while (tournamentDetailsPanelActive && detailsPanel != null)
        {
            // The panel's listener and, when present, the club navbar's listener are merged so a
            // tap on either ends the wait, and Pop returns the clicked object.
            ClickListener click = detailsPanel.CreateClickListener();

            if (cc_NavbarPanel != null)
            {
                ClickListener cc_NavbarClickListener = cc_NavbarPanel.CreateClickListener();
                click.Append(cc_NavbarClickListener);                
            }

            yield return StartCoroutine(click);

            GameObject cr;
            cr = click.Pop();

            // A tap on another tournament entry switches the selection in place: both requests run
            // for the new id and the same panel is refreshed instead of rebuilt.
            if (cr.name.StartsWith("TournamentEntry_"))
            {
                RecommendedTournament r = cr.GetComponent<RecommendedTournament>();
                selectedTournament = r.baseTournamentData;

				detailsPanel.selectedTournament = selectedTournament;
                yield return StartCoroutine(RequestTournamentDetails());
                yield return StartCoroutine(RequestSelectedTournamentLeaderboardData());

                if (TournamentLogic.tournamentLeaderboardDataMap == null || TournamentLogic.tournamentLeaderboardDataMap.ContainsKey(selectedTournament.id) == false)
                {
                    NotifyComplete();
                    yield break;
                }

                detailsPanel.UpdateDetails(TournamentLogic.tournamentLeaderboardDataMap[selectedTournament.id]);
                
                continue;
            }            
            else switch (cr.name)
            {
                // Signing up and playing are handled the same way; the entry command's own result
                // decides the outcome in OnEntryCommandComplete.
                case "Button_Sign_Up":
					skipBackDeviceButton = true;
                    entryCommand = TournamentEntryCommand.Create(this);
                    entryCommand.selectedTournament = selectedTournament;
                    entryCommand.OnComplete += OnEntryCommandComplete;
                    entryCommand.Run();

                    // The panel is destroyed now; OnEntryCommandComplete either ends this command
                    // or calls Details, which builds a new one.
                    detailsPanel.Destroy();
                    break;
                case "Button_Play_Now":
                    skipBackDeviceButton = true;
                    entryCommand = TournamentEntryCommand.Create(this);
                    entryCommand.selectedTournament = selectedTournament;
                    entryCommand.OnComplete += OnEntryCommandComplete;
                    entryCommand.Run();

                    detailsPanel.Destroy();
                    break;
                case "Button_View_Brackets":

                    // Both navbars are hidden while brackets show; OnBracketsComplete shows them
                    // again unless it ends the command.
                    PanelLogic.SetPanelVisibility(navbarPanel, false);
                    if (cc_NavbarPanel != null)
                    {
                        cc_NavbarPanel.Hide(true);
                    }

                    skipBackDeviceButton = true;
                    bracketsCommand = BracketsCommand.Create(this);
                    bracketsCommand.tournamentData = selectedTournament;
                    bracketsCommand.navbarPanel = navbarPanel;
                    bracketsCommand.OnComplete += OnBracketsComplete;
                    bracketsCommand.Run();

                    detailsPanel.Destroy();
                    break;
                case "Button_Leaderboard":
                    tournamentDetailsPanelActive = false;
                    skipBackDeviceButton = true;

                    leaderboardCommand = TournamentLeaderboardCommand.Create(this);
                    leaderboardCommand.selectedTournament = selectedTournament;
                    leaderboardCommand.cc_navbarPanel = cc_NavbarPanel;
                    leaderboardCommand.type = type;
                    leaderboardCommand.tier = LocalizationLogic.TierItemToLocalizedString(ClientSession.instance.activePlayer.Tier);
                    leaderboardCommand.OnComplete += OnLeaderboardComplete;
                    leaderboardCommand.Run();

                    detailsPanel.Destroy();
                    break;
				// The Bracket case opens the same readygo anchor as ReadyGo; every other event
				// type gets the payout anchor.
				case "Button_Payout":
					if (eventType == EventCalendarType.ReadyGo)
					{						
						Application.OpenURL(MediaProvider.GetCommunitySiteUrl("help.aspx#readygo", false));
					}
					else if(eventType == EventCalendarType.Bracket)
					{
						Application.OpenURL(MediaProvider.GetCommunitySiteUrl("help.aspx#readygo", false));
					}
					else
					{
						Application.OpenURL(MediaProvider.GetCommunitySiteUrl("help.aspx#payout", false));
					}	
                    break;
                // Past results run inline: the loop waits on RunAndWait with the panel hidden,
                // then shows it again and keeps looping, so no rebuild is needed.
                case "Button1_Past_Results":
                    skipBackDeviceButton = true;
                    pastCommand = TournamentPastResultsCommand.Create(this);
                    pastCommand.cc_navbarPanel = cc_NavbarPanel;
					pastCommand.clubData = clubData;
					
					if (eventType == EventCalendarType.CountryClubs)
					{
						pastCommand.type = TournamentPastResultsCommand.PastResultsType.CountryClub;
					}
					else if (eventType == EventCalendarType.ReadyGo)
					{
						pastCommand.type = TournamentPastResultsCommand.PastResultsType.ReadyGo;
					}
					else if (eventType == EventCalendarType.Bracket)
					{
						pastCommand.type = TournamentPastResultsCommand.PastResultsType.Bracket;
					}
					else
					{
						pastCommand.type = TournamentPastResultsCommand.PastResultsType.EventCalendar;
					}
                    pastCommand.OnComplete += OnPastResultsComplete;
                    detailsPanel.Hide(true);
                    yield return StartCoroutine(pastCommand.RunAndWait());
                    pastCommand.Destroy();
                    // Nulled so OnSuspend and OnResume go back to hiding and showing the details
                    // panel themselves.
                    pastCommand = null;
                    detailsPanel.Hide(false);
                    break;
                case "Button_Tournament_Rules":
                    // The tournament id goes into the rules page query string, for example id=42
                    // gives rules.aspx?id=42.
                    Application.OpenURL(MediaProvider.GetCommunitySiteUrl(string.Concat("golf-tournaments/rules.aspx?id=", selectedTournament.id), false));
                    break;
                // All four button names close the screen with the result left at VIEW.
                case "Button_Grid":
                case "Button_Details":
                case "Button_Back":
                case "ButtonBack":
                    NotifyComplete();
                    break;
                case "SOTW_ButtonDetails":
                    yield return StartCoroutine(DisplaySetOfTheWeek());                   
                    break;
            }
        }

        // Cleared on every way out of the loop that does not use yield break.
        TournamentLogic.deepLinkTournament = null;
    }

    /// <summary>
    /// Bracket and ReadyGo tournaments first refresh their own type-specific maps; every type then
    /// requests general info keyed by the same id.
    /// </summary>
    private IEnumerator RequestTournamentDetails()
    {
        if (selectedTournament is BracketTournamentData)
        {
            yield return StartCoroutine(RequestBracketTournamentData());
        }else if (selectedTournament is ReadyGoTournamentData)
        {
            yield return StartCoroutine(RequestReadyGoTournamentData());
        }

        GetTournamentInfoRequest getTournamentInfoRequest = new GetTournamentInfoRequest();
        getTournamentInfoRequest.csUserId = ClientSession.instance.activePlayer.CsUserId;
        getTournamentInfoRequest.tournamentId = selectedTournament.id;

        ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, getTournamentInfoRequest, StringTable.GetString("webrequest.tournamentdetails"));
        yield return StartCoroutine(erc.RunAndWait());
        erc.Destroy();

        // On failure both maps keep their old entries for this id, if any.
        if (erc.result != ExecuteRequestCommand.Result.Success)
        {
            yield break;
        }
        
        TournamentLogic.tournamentLeaderboardDetailsMap[selectedTournament.id] = getTournamentInfoRequest.response.tournamentData;
        // The explicit cast requires the response to be a TournamentDataExpanded, otherwise it
        // throws InvalidCastException.
        TournamentLogic.tournamentDetailsDataMap[selectedTournament.id] = (TournamentDataExpanded)getTournamentInfoRequest.response.tournamentData;
    }

    private IEnumerator RequestReadyGoTournamentData()
    {        
        GetReadyGoTournamentRequest readyGoTournamentRequest = new GetReadyGoTournamentRequest();
        readyGoTournamentRequest.csUserId = ClientSession.instance.activePlayer.CsUserId;
        // The string id must be in Guid format, or the Guid constructor throws a FormatException.
        readyGoTournamentRequest.tournamentId = new System.Guid(selectedTournament.id);
        
        ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, readyGoTournamentRequest, StringTable.GetString("webrequest.tournamentdetails"));
        yield return StartCoroutine(erc.RunAndWait());
        erc.Destroy();
        
        if (erc.result != ExecuteRequestCommand.Result.Success)
        {
            yield break;
        }
        
        // Every returned entry is stored under its own id, so the response may refresh more than
        // the selected tournament.
        foreach (ReadyGoTournamentData readyGoData in readyGoTournamentRequest.response.readyGoTournamentData)
        {
            TournamentLogic.activeReadyGoDetailsDataMap[readyGoData.id] = readyGoData;
        }
    }

    private IEnumerator RequestBracketTournamentData()
    {     
        GetBracketTournamentRequest bracketRequest = new GetBracketTournamentRequest();
        bracketRequest.tournamentId = new System.Guid(selectedTournament.id);
        bracketRequest.csUserId = ClientSession.instance.activePlayer.CsUserId;
        
        ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, bracketRequest, StringTable.GetString("webrequest.tournamentdetails.bracket"));
        yield return StartCoroutine(erc.RunAndWait());
        erc.Destroy();
        
        if (erc.result != ExecuteRequestCommand.Result.Success)
        {
            yield break;
        }
        
        foreach (BracketTournamentData refreshedData in bracketRequest.response.bracketTournamentData)
        {
            TournamentLogic.activeBracketDetailsDataMap[refreshedData.id] = refreshedData;
        }
    }    

    /// <summary>
    /// Cached: when leaderboard data for this id is already stored, no request is sent, so
    /// returning to a tournament shows the earlier data.
    /// </summary>
    private IEnumerator RequestSelectedTournamentLeaderboardData()
    {        
        if (TournamentLogic.tournamentLeaderboardDataMap.ContainsKey(selectedTournament.id)) 
            yield break;

        if (!TournamentLogic.tournamentLeaderboardDetailsMap.ContainsKey(selectedTournament.id))
            yield break;

        GetTournamentLeaderboardExtRequest lbr = new GetTournamentLeaderboardExtRequest();
		
		// This reads tournamentLeaderboardDetailsMap, which only RequestTournamentDetails fills,
		// so the details request has to finish first. If it failed, the check above ends here.
		if (TournamentLogic.tournamentLeaderboardDetailsMap[selectedTournament.id].playerPosition != null)
		{
        	// The row count follows the player's position: at position 57 it asks for 57 items;
        	// with no position it asks for 20.
        	lbr.numberOfItems = TournamentLogic.tournamentLeaderboardDetailsMap[selectedTournament.id].playerPosition.position;
		}
		else
		{
			lbr.numberOfItems = 20;
		}
        lbr.tournamentId = selectedTournament.id;
        // Takes the tier from the first prize, so the details must list at least one prize or
        // indexing throws.
        lbr.tier = TournamentLogic.tournamentLeaderboardDetailsMap[selectedTournament.id].prizes[0].tier;

        ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, lbr, StringTable.GetString("webrequest.tournament.leaderboard"));
        yield return StartCoroutine(erc.RunAndWait());
        erc.Destroy();

        if (erc.result != ExecuteRequestCommand.Result.Success)
        {
            yield break;
        }

        TournamentLogic.tournamentLeaderboardDataMap[selectedTournament.id] = lbr.response.tournamentLeaderboardData;        
    }
    	
    /// <summary>
    /// PLAY and SIGNUP end this command with the same result; any other outcome restores the
    /// navbars and rebuilds the details panel.
    /// </summary>
    private void OnBracketsComplete(BaseCommand command)
    {
		skipBackDeviceButton = false;
        bracketsCommand.OnComplete -= OnBracketsComplete;
        bracketsCommand.Destroy();
        
        if (bracketsCommand.result == BracketsCommand.Result.PLAY)
        {
            result = Result.PLAY;
            NotifyComplete();
        }
        else if (bracketsCommand.result == BracketsCommand.Result.SIGNUP)
        {
            result = Result.SIGNUP;
            NotifyComplete();
        }
        else
        {
            PanelLogic.SetPanelVisibility(navbarPanel, true);
            if (cc_NavbarPanel != null)
            {
                cc_NavbarPanel.Hide(false);
            }
            StartCoroutine(Details());
        }
        bracketsCommand = null;
    }

    /// <summary>
    /// Always rebuilds the details panel, since the Leaderboard button ended the click loop.
    /// </summary>
    private void OnLeaderboardComplete(BaseCommand command)
    {
        skipBackDeviceButton = false;
        leaderboardCommand.OnComplete -= OnLeaderboardComplete;
        if (cc_NavbarPanel != null)
        {
            cc_NavbarPanel.DisplayTournaments();
        }
        leaderboardCommand.Destroy();
        StartCoroutine(Details());
    }

    /// <summary>
    /// No Details call here, because the click loop that ran past results inline is still waiting
    /// and reshows the panel itself.
    /// </summary>
    private void OnPastResultsComplete(BaseCommand command)
    {
        skipBackDeviceButton = false;
        pastCommand.OnComplete -= OnPastResultsComplete;
        if (cc_NavbarPanel != null && clubData != null)
        {
            cc_NavbarPanel.DisplayTournaments(clubData);
        }
        pastCommand.Destroy();
    }

    /// <summary>
    /// Only PLAY or SIGNUP end this command; otherwise the screen reopens on the tournament the
    /// entry command holds, which may differ from the one it was given.
    /// </summary>
    private void OnEntryCommandComplete(BaseCommand command)
    {
        entryCommand.OnComplete -= OnEntryCommandComplete;
        entryCommand.Destroy();

        if (entryCommand.result == TournamentEntryCommand.Result.PLAY)
        {
            result = Result.PLAY;
            NotifyComplete();
        }
        else if (entryCommand.result == TournamentEntryCommand.Result.SIGNUP)
        {
            result = Result.SIGNUP;
            NotifyComplete();
        } 
        else // default closing
        {
            selectedTournament = entryCommand.selectedTournament;
			// Force detail panel to refresh
			StartCoroutine(Details());
        }
    }

    /// <summary>
    /// Child commands are suspended together with this one; the details panel is hidden only when
    /// past results is not running, because that case already hid it.
    /// </summary>
    protected override void OnSuspend()
    {
        if (entryCommand != null)
        {
            entryCommand.Suspend();
        }

        if (leaderboardCommand != null)
        {
            leaderboardCommand.Suspend();
        }

        if (pastCommand != null)
        {
            pastCommand.Suspend();
        }

        if (detailsPanel != null && pastCommand == null)
        {
            detailsPanel.OnNotifySuspend(true);
            detailsPanel.Hide(true);
        }

        if (bracketsCommand != null)
        {
            bracketsCommand.Suspend();
        }

        // The shared home navbar is hidden as well and shown again in OnResume.
        if (TournamentHomeCommand.navbarPanel != null)
        {
            TournamentHomeCommand.navbarPanel.Hide(true);
        }
    }

    /// <summary>
    /// Mirrors OnSuspend, including the past-results check, so the panel stays hidden while past
    /// results is running.
    /// </summary>
    protected override void OnResume()
    {
        if (entryCommand != null)
        {
            entryCommand.Resume();
        }

        if (leaderboardCommand != null)
        {
            leaderboardCommand.Resume();
        }

        if (pastCommand != null)
        {
            pastCommand.Resume();
        }

        if (detailsPanel != null && pastCommand == null)
        {
            detailsPanel.OnNotifySuspend(false);
            detailsPanel.Hide(false);
        }

        if (bracketsCommand != null)
        {
            bracketsCommand.Resume();
        }

        if (TournamentHomeCommand.navbarPanel != null)
        {
            TournamentHomeCommand.navbarPanel.Hide(false);
        }
    }

    /// <summary>
    /// Unsubscribing here stops a destroyed command from handling back-key events.
    /// </summary>
    protected override void OnDestroy()
    {
        ApplicationEventManager.onDeviceBack -= OnDeviceBack;
        if (detailsPanel != null)
        {
            detailsPanel.Destroy();
        }
    }

    /// <summary>
    /// Returning Unhandled while suspended, locked or behind a child lets another handler take the
    /// key; otherwise the back key closes this screen with the result unchanged.
    /// </summary>
    private ApplicationEventManager.DeviceKeyEvent OnDeviceBack()
    {
		if (isSuspended || skipBackDeviceButton || isInputLocked)
		{
			return ApplicationEventManager.DeviceKeyEvent.Unhandled;
		}
		else
		{
			NotifyComplete();
			return ApplicationEventManager.DeviceKeyEvent.Handled;
		}
    }
	
	/// <summary>
	/// Forwards the lock state to all four child command fields, set or not.
	/// </summary>
	protected override void SetLockInputInternal(bool isLocked)
	{
		BaseCommand.SetLockInputMany(isLocked, new BaseCommand[] {entryCommand, leaderboardCommand, pastCommand, bracketsCommand});
	}

    /// <summary>
    /// Both TournamentDataExpanded and ReadyGoTournamentData supply a set-of-the-week id; any other
    /// type leaves it empty.
    /// </summary>
    private IEnumerator DisplaySetOfTheWeek()
    {
        if (selectedTournament == null)
            yield break;

        string id = string.Empty;
        var tournament = selectedTournament as TournamentDataExpanded;
        var ready_go = selectedTournament as ReadyGoTournamentData;

        if (tournament != null)
        {
            id = tournament.GetSetOfTheWeekId();
        }
        else if (ready_go != null)
        {
            id = ready_go.GetSetOfTheWeekId();
        }

        if (string.IsNullOrEmpty(id))
        {
            DebugUtils.LogError("No custom club id found.");
        }

        // hide all tournament ui panels
        SetViewVisibility(false);
        // Blocks the back key here while the set-of-the-week command is in front, and is cleared
        // again once it returns.
        skipBackDeviceButton = true;

        SetOfTheWeekCommand com = SetOfTheWeekCommand.Create(this, id);
        yield return StartCoroutine(com.RunAndWait());
        com.Destroy();

        // unhide tournament ui panels
        SetViewVisibility(true);
		skipBackDeviceButton = false;
    }

    /// <summary>
    /// Covers the club navbar, this command's navbar, the shared home navbar and the details panel.
    /// </summary>
    private void SetViewVisibility(bool isVisible)
    {
        // hide all tournament ui panels
        PanelLogic.SetPanelVisibility(cc_NavbarPanel, isVisible);
        PanelLogic.SetPanelVisibility(navbarPanel, isVisible);
        PanelLogic.SetPanelVisibility(TournamentHomeCommand.navbarPanel, isVisible);
        PanelLogic.SetPanelVisibility(detailsPanel, isVisible);
    }
}
