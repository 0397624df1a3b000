/*
 * Runs the country club tournament screen. It fetches active tournaments for the player's
 * CsUserId, fills a selection panel, then loops on clicks from that panel and the navbar. Picking
 * an entry hides the list and runs a TournamentDetailCommand, whose completion either restarts the
 * whole fetch-and-show sequence or ends this command with result Play. The two panel fields are
 * shared with the suspend, resume and destroy hooks, which hide or destroy whichever panels exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public class CountryClubTournamentCommand : TypedBaseCommand<CountryClubTournamentCommand>
{
    public enum Result
    {
        Close,
        Play
    }

    public Result result;

    public CC_NavbarPanel cc_navbarPanel = null;
    public CC_NoTournamentsPanel cc_noTournamentPanel = null;
    TournamentDetailCommand detailCommand;
    EventCalendarSelectionPanel tournamentPanel;

    protected override IEnumerator RunInternal()
    {
        yield return StartCoroutine(OnTournaments());
    }

    private IEnumerator OnTournaments()
    {
        cc_navbarPanel.DisplayTournaments();

        GetActiveCountryClubTournamentsRequest request = new GetActiveCountryClubTournamentsRequest();
        request.csUserId = ClientSession.instance.activePlayer.CsUserId;
        ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, request, "Getting club tournaments..");
        yield return StartCoroutine(erc.RunAndWait());
        erc.Destroy();

        // A failed fetch exits before any panel is created.
        if (erc.result != ExecuteRequestCommand.Result.Success)
        {
            Exit();
            yield break;
        }

        // A restart replaces the list it showed before.
        if (tournamentPanel)
            tournamentPanel.Destroy();
        tournamentPanel = PanelFactory.Instance().CreateEventCalendarSelectionPanel();
        tournamentPanel.gridTitle.text = "OPEN TOURNAMENTS";
        tournamentPanel.Init(request.response.countryClubTournamentDataArray);

        // With an empty list, the no-tournaments panel gets one click before the main loop. Close
        // exits and destroys this command. The other button only logs and then falls through to
        // the normal loop over the empty list.
        if (request.response.countryClubTournamentDataArray.Length <= 0)
        {
            cc_noTournamentPanel = PanelFactory.Instance().CreateCC_NoTournamentsPanel();
            ClickListener noTournyClick = cc_noTournamentPanel.CreateClickListener();
            yield return StartCoroutine(noTournyClick);
            GameObject clickTarget = noTournyClick.Pop();

            switch (clickTarget.name)
            {
                case "ButtonClose":
                    Exit();
                    Destroy();
                    yield break;

                case "ButtonGotoTORRIFEN":
                    DebugUtils.LogError("TODO: can we link here and if so what is the url?");
                    break;
            }
        }

        var click = tournamentPanel.CreateClickListener();
        var nav = cc_navbarPanel.CreateClickListener();
        // Appending the navbar listener lets one wait return a click from either panel.
        click.Append(nav);

        // Enable View-Specific controller action here:
        click.EnableDeviceKeys();

        while (true)
        {
            yield return StartCoroutine(click);
            GameObject clickTarget = click.Pop();

            // Disable View-Specific controller action here:
            click.DisableDeviceKeys();

            // Entry objects are recognised by name prefix, and their RecommendedTournament
            // component supplies the chosen tournament and its type. The full list is passed along
            // with it.
            if (clickTarget.name.StartsWith("TournamentEntry_"))
            {
                tournamentPanel.Hide();
                detailCommand = TypedBaseCommand<TournamentDetailCommand>.Create(this);
                detailCommand.tournamentList = request.response.countryClubTournamentDataArray;
                detailCommand.selectedTournament = clickTarget.GetComponent<RecommendedTournament>().baseTournamentData;
                detailCommand.type = clickTarget.GetComponent<RecommendedTournament>().baseTournamentData.type;
                detailCommand.eventType = EventCalendarType.CountryClubs;
                // Each new detail command gets its own subscription, and OnDetailViewComplete
                // destroys it when it finishes.
                detailCommand.OnComplete += OnDetailViewComplete;
                detailCommand.Run();
            }

            switch (clickTarget.name)
            {
                case "AndroidBackButton":
                case "ButtonBack":
                    Exit();
                    break;
            }
        }
    }

    /// <summary>
    /// A detail command that ends without success restarts OnTournaments, which creates a fresh
    /// panel and request; any other result ends this command with Play.
    /// </summary>
    private void OnDetailViewComplete(BaseCommand command)
    {
        detailCommand.Destroy();
        if (detailCommand.result == TournamentDetailCommand.Result.VIEW)
        {
            // Restarting refetches the list; the old panel is destroyed before the new one is
            // built.
            StartCoroutine(OnTournaments());
        }
        else
        {
            result = Result.Play;
            NotifyComplete();
        }
    }

    /// <summary>
    /// The checks use Unity's object truth test, which is false both for null and for already
    /// destroyed panels.
    /// </summary>
    protected override void OnSuspend()
    {
        if(tournamentPanel)
            tournamentPanel.Hide();

        if(cc_noTournamentPanel)
            cc_noTournamentPanel.Hide();
    }

    protected override void OnResume()
    {
        // Hide(false) shows the tournament list again after a suspension.
        if(tournamentPanel)
            tournamentPanel.Hide(false);

        if (cc_noTournamentPanel)
            cc_noTournamentPanel.Hide();
    }

    protected override void OnDestroy()
    {
        if (tournamentPanel)
            tournamentPanel.Destroy();

        if (cc_noTournamentPanel)
            cc_noTournamentPanel.Destroy();
            
        base.OnDestroy();
    }
}
