using System.Collections;
using UnityEngine;

/// <summary>
/// The country club screen, opened as its deep link says. The club's own pages are not in this
/// tree: a player in a club gets the club's navigation bar over the club's tournaments, browsed
/// with CountryClubTournamentCommand, and the bar's create-tournament selector, which runs the
/// creation steps. Leaving the tournaments ends the command with no onward link (deepLink None),
/// and the caller leaves through exitLink; a player in no club, or a club whose settings do not
/// load, ends it at once.
/// </summary>
public class CountryClubCommand : TypedBaseCommand<CountryClubCommand>
{
	/// <summary>
	/// The tab the club screen opens on.
	/// </summary>
	public enum InitDisplay
	{
		Normal,
		Turfwar
	}

	/// <summary>
	/// Where the player goes on from the club screen.
	/// </summary>
	public enum DeepLink
	{
		None,
		Tournaments,
		PlayClashEvent,
		TurfWarGame,
		CountryClub
	}

	public DeepLink deepLink = DeepLink.None;
	public InitDisplay initDisplay;
	public CountryClubsDeepLink.ExitLink exitLink;
	public bool clubRental;

	private CC_NavbarPanel navbarPanel;
	private CountryClubTournamentCommand tournamentCommand;
	private CCGetClubSettingsRequest.Response clubSettings;
	private CountryClubCreateTournamentData tournamentData;
	/// <summary>The player took back on the step shown.</summary>
	private bool back;

	public static CountryClubCommand Create(BaseCommand parent, CountryClubsDeepLink link)
	{
		CountryClubCommand command = Create(parent);
		command.initDisplay = link.initDisplay;
		command.exitLink = link.exitLink;
		command.clubRental = link.clubRental;
		return command;
	}

	protected override IEnumerator RunInternal()
	{
		if (!CCLogic.IsInClub())
		{
			yield break;
		}

		CCGetClubSettingsRequest settingsRequest = new CCGetClubSettingsRequest();
		settingsRequest.csClubId = ClientSession.instance.activePlayer.CsCountryClubId;
		ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, settingsRequest, StringTable.GetString("webrequest.clubsettings"));
		yield return StartCoroutine(erc.RunAndWait());
		erc.Destroy();
		if (erc.result != ExecuteRequestCommand.Result.Success)
		{
			yield break;
		}
		clubSettings = settingsRequest.response;

		navbarPanel = PanelFactory.Instance().CreateCC_NavbarPanel();
		navbarPanel.clubNameLabel.text = ClientSession.instance.activePlayer.CountryClub;
		navbarPanel.createTournamentSelector.Init(clubSettings);
		ClickListener createClick = new ClickListener();
		createClick.Attach(navbarPanel.createTournamentSelector.selectionButton);

		tournamentCommand = TypedBaseCommand<CountryClubTournamentCommand>.Create(this);
		tournamentCommand.cc_navbarPanel = navbarPanel;
		tournamentCommand.Run();

		// The tournaments are set aside while a tournament is being created.
		while (!tournamentCommand.isComplete)
		{
			if (createClick.IsEmpty())
			{
				yield return null;
				continue;
			}
			createClick.Pop();
			tournamentCommand.Suspend();
			navbarPanel.Hide(true);
			yield return StartCoroutine(CreateTournament());
			navbarPanel.Hide(false);
			tournamentCommand.Resume();
		}
	}

	/// <summary>
	/// The creation steps: the tournament's type and rounds, its name, each round's limits, the
	/// fees and the summary, each taking the player's choices into the tournament data, which
	/// starts from the club settings and the course settings. Each round is played on the first
	/// course offered for the tournament's game type, with the first of its settings. Create on the
	/// summary ends the steps and sends nothing. The device's back key goes back a step, and back on
	/// the first step ends the steps.
	/// </summary>
	private IEnumerator CreateTournament()
	{
		CCGetCourseSettingsRequest courseRequest = new CCGetCourseSettingsRequest();
		ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, courseRequest, StringTable.GetString("webrequest.coursesettings"));
		yield return StartCoroutine(erc.RunAndWait());
		erc.Destroy();
		if (erc.result != ExecuteRequestCommand.Result.Success)
		{
			yield break;
		}

		tournamentData = new CountryClubCreateTournamentData();
		tournamentData.settingsData = courseRequest.response;
		tournamentData.activeFreeTournaments = clubSettings.freeTourneys;
		tournamentData.maxFreeTournaments = clubSettings.maxFreeTourneys;
		tournamentData.activePaidTournaments = clubSettings.paidTourneys;
		tournamentData.maxPaidTournaments = clubSettings.maxPaidTourneys;
		tournamentData.memberCount = clubSettings.currentMemberCount;
		tournamentData.minMemberCountForBrackets = clubSettings.minMemberCountForBrackets;

		ApplicationEventManager.onDeviceBack += OnDeviceBack;
		// The steps: type and rounds, name, each round's limits, fees, summary.
		for (int step = 0; step >= 0 && step <= tournamentData.NumberOfRounds + 3; step += back ? -1 : 1)
		{
			back = false;
			if (step == 0)
			{
				yield return StartCoroutine(ChooseTypeAndRounds());
				tournamentData.roundData.Clear();
			}
			else if (step == 1)
			{
				yield return StartCoroutine(ChooseName());
			}
			else if (step < tournamentData.NumberOfRounds + 2)
			{
				tournamentData.currentRound = step - 2;
				if (tournamentData.roundData.Count == tournamentData.currentRound)
				{
					tournamentData.roundData.Add(FirstCourseSettings());
				}
				yield return StartCoroutine(ChooseLimits());
			}
			else if (step == tournamentData.NumberOfRounds + 2)
			{
				yield return StartCoroutine(ChooseFees());
			}
			else
			{
				CT_SummaryPanel summaryPanel = CT_SummaryPanel.Create();
				summaryPanel.Init(tournamentData);
				summaryPanel.AnimateIn();
				yield return StartCoroutine(ChooseUntilContinue(summaryPanel.CreateClicklistener(), summaryPanel.createButton, null));
				yield return StartCoroutine(summaryPanel.AnimateOut());
				summaryPanel.Destroy();
			}
		}
		ApplicationEventManager.onDeviceBack -= OnDeviceBack;
	}

	/// <summary>
	/// The device's back key during the steps is back on the step shown.
	/// </summary>
	private ApplicationEventManager.DeviceKeyEvent OnDeviceBack()
	{
		back = true;
		return ApplicationEventManager.DeviceKeyEvent.Handled;
	}

	private IEnumerator ChooseTypeAndRounds()
	{
		CT_TypeAndRoundsPanel panel = CT_TypeAndRoundsPanel.Create();
		panel.Init(tournamentData);
		panel.AnimateIn();
		DynamicToggle[] types = { panel.typeCTTHToggle, panel.typeStrokePlayToggle };
		DynamicToggle[] rounds = { panel.rounds1Toggle, panel.rounds2Toggle, panel.rounds3Toggle, panel.rounds4Toggle, panel.rounds4BracketToggle };
		yield return StartCoroutine(ChooseUntilContinue(panel.CreateClicklistener(), panel.continueButton, null, types, rounds));
		// The toggles are in the order of GameType and TournamentRounds.
		tournamentData.gameType = (GameType)Mathf.Max(0, ChosenIndex(types));
		tournamentData.rounds = (CountryClubCreateTournamentData.TournamentRounds)Mathf.Max(0, ChosenIndex(rounds));
		yield return StartCoroutine(panel.AnimateOut());
		panel.Destroy();
	}

	private IEnumerator ChooseName()
	{
		CT_SelectNamePanel panel = CT_SelectNamePanel.Create();
		panel.Init(tournamentData.tournamentName, null);
		panel.AnimateIn();
		ClickListener click = panel.CreateClicklistener();
		// Continue follows the name as it is typed.
		while (click.IsEmpty() && !back)
		{
			panel.SetContinue(panel.tournamentName.value);
			yield return null;
		}
		click.Pop();
		tournamentData.tournamentName = panel.tournamentName.value;
		yield return StartCoroutine(panel.AnimateOut());
		panel.Destroy();
	}

	/// <summary>
	/// A round on the first course offered for the tournament's game type, with the first holes a
	/// tournament may play and the first tees, green speed, wind and pins it offers; tees are
	/// chosen only on a stroke play course.
	/// </summary>
	private CountryClubCreateTournamentData.RoundData FirstCourseSettings()
	{
		CCGetCourseSettingsRequest.Response settings = tournamentData.settingsData;
		CountryClubCreateTournamentData.RoundData round = new CountryClubCreateTournamentData.RoundData();
		round.selectedCourse = settings.courses.Find(c => c.gameType == tournamentData.gameType) ?? settings.courses[0];
		round.holeSelection = CCLogic.AvailableStrokePlayTypesForTournaments[0];
		round.teeSelection = round.selectedCourse.gameType == GameType.StrokePlay ? settings.teeCodeOptions[0] : null;
		round.greenSpeedSelection = settings.greenSpeedOptions[0];
		round.windSelection = settings.windSpeedOptions[0];
		round.pinSelection = round.selectedCourse.pinConfigOptions.Count > 0 ? round.selectedCourse.pinConfigOptions[0] : null;
		return round;
	}

	private IEnumerator ChooseLimits()
	{
		CT_SetLimitsPanel panel = CT_SetLimitsPanel.Create();
		panel.Init(tournamentData);
		panel.AnimateIn();
		TournamentCreationOption[] playTypes = { panel.singlePlayOption, panel.unlimitedPlayOption };
		TournamentCreationOption[] durations = { panel.roundDuration24HoursToggle, panel.roundDuration48HoursToggle, panel.roundDuration72HoursToggle, panel.roundDuration7DaysToggle };
		TournamentCreationOption[] shotClocks = { panel.shotClockOffToggle, panel.shotClock2secToggle, panel.shotClock3secToggle, panel.shotClock4secToggle, panel.shotClock30secToggle, panel.shotClock45secToggle };
		DynamicToggle[] setOfTheWeek = { panel.noSetOfTheWeekToggle, panel.yesSetOfTheWeekToggle };
		yield return StartCoroutine(ChooseUntilContinue(panel.CreateClicklistener(), panel.continueButton, null, Toggles(playTypes), Toggles(durations), Toggles(shotClocks), setOfTheWeek));
		CountryClubCreateTournamentData.RoundData round = tournamentData.CurrentRoundData;
		round.playTypeSelection = Chosen(playTypes);
		round.roundDurationSelection = Chosen(durations);
		round.shotClockSelection = Chosen(shotClocks);
		round.useCustomClubs = panel.yesSetOfTheWeekToggle.toggle.value;
		yield return StartCoroutine(panel.AnimateOut());
		panel.Destroy();
	}

	private IEnumerator ChooseFees()
	{
		CT_SetFeesPanel panel = CT_SetFeesPanel.Create();
		panel.Init(tournamentData);
		panel.AnimateIn();
		DynamicToggle[] entryFees = { panel.entryFeeFreeToggle, panel.entryFeeLowestToggle, panel.entryFeeLowToggle, panel.entryFeeMediumToggle, panel.entryFeeHigToggle, panel.entryFeeHighestToggle };
		TournamentCreationOption[] payouts = { panel.payoutTopToggle, panel.payoutMiddleToggle, panel.payoutBottomToggle };
		DynamicToggle[] purses = { panel.purseNoneToggle, panel.purse100Toggle, panel.purse500Toggle, panel.purse1000Toggle };
		// The payout info button opens the payout help, as the tournament details do.
		yield return StartCoroutine(ChooseUntilContinue(panel.CreateClicklistener(), panel.continueButton, clicked =>
		{
			if (clicked == panel.payoutInfoButton.gameObject)
			{
				Application.OpenURL(MediaProvider.GetCommunitySiteUrl("help.aspx#payout", false));
			}
		}, entryFees, Toggles(payouts), purses));
		// The fee and purse toggles after the first stand for the panel's sorted values.
		int entryFee = ChosenIndex(entryFees);
		if (entryFee >= 0)
		{
			tournamentData.entryFee = entryFee == 0 ? 0 : panel.availableEntryFeeValues[entryFee - 1];
		}
		int purse = ChosenIndex(purses);
		tournamentData.purse = purse <= 0 ? 0 : panel.availablePurseValues[purse - 1];
		tournamentData.payOutSelection = Chosen(payouts);
		yield return StartCoroutine(panel.AnimateOut());
		panel.Destroy();
	}

	/// <summary>
	/// Takes the player's clicks on a step until continue or back: a click on a toggle of a group is
	/// one choice in that group, and every click but continue also goes to onClick when there is one.
	/// </summary>
	private IEnumerator ChooseUntilContinue(ClickListener click, UIButton continueButton, System.Action<GameObject> onClick, params DynamicToggle[][] groups)
	{
		while (true)
		{
			while (click.IsEmpty() && !back)
			{
				yield return null;
			}
			GameObject clicked = click.Pop();
			if (back || clicked == continueButton.gameObject)
			{
				yield break;
			}
			foreach (DynamicToggle[] group in groups)
			{
				Choose(group, clicked);
			}
			if (onClick != null)
			{
				onClick(clicked);
			}
		}
	}

	/// <summary>
	/// Switches on the clicked toggle of the group and the others off, as one choice among them;
	/// a toggle that is not offered is not chosen.
	/// </summary>
	private static void Choose(DynamicToggle[] group, GameObject clicked)
	{
		int chosen = System.Array.FindIndex(group, t => t.toggle.gameObject == clicked && t.enabled);
		if (chosen < 0)
		{
			return;
		}
		for (int i = 0; i < group.Length; i++)
		{
			group[i].toggle.Set(i == chosen, true);
		}
	}

	/// <summary>
	/// The index of the group's toggle switched on, or -1.
	/// </summary>
	private static int ChosenIndex(DynamicToggle[] group)
	{
		return System.Array.FindIndex(group, t => t.toggle.value);
	}

	private static DynamicToggle[] Toggles(TournamentCreationOption[] options)
	{
		return System.Array.ConvertAll(options, o => o.dynamicToggle);
	}

	/// <summary>
	/// The setting of the option switched on, or of the first option when none is.
	/// </summary>
	private static CountryClubCourseSettings.LevelOption Chosen(TournamentCreationOption[] options)
	{
		TournamentCreationOption chosen = System.Array.Find(options, o => o.dynamicToggle.toggle.value);
		return (chosen ?? options[0]).option;
	}

	protected override void OnDestroy()
	{
		ApplicationEventManager.onDeviceBack -= OnDeviceBack;
		if (navbarPanel != null)
		{
			navbarPanel.Destroy();
		}
		base.OnDestroy();
	}
}
