using System;
using System.Linq;
using TORRIFEN.DAO.GameServer.Events;
using TORRIFEN.DAO.CallRouter;
using UnityEngine;
using Xunit;
using GameServer = StandIns.GameServer;

public class CountryClubTests : EngineTest
{
	public CountryClubTests()
	{
		Boot();
		GameServer.users.Clear();
		GameServer.tournaments.RemoveAll(t => t.csClubId != 0 || t.bracket);
		GameServer.clubEvents.Clear();
		GameServer.received.Clear();
	}

	/// <summary>Logs player1 in as a member of the club.</summary>
	private static void LogIn(int csClubId, string title = "Member")
	{
		GameServer.users["player1"] = new GameServer.UserState { csClubId = csClubId, clubTitle = title };
		RunToEnd(UserNameLoginCommand.Create(null, "player1", "golf123"));
	}

	/// <summary>The main menu, started on the club link.</summary>
	private static TopMainMenuCommand OpenClub()
	{
		TopMainMenuCommand menu = TopMainMenuCommand.Create(new CountryClubsDeepLink());
		menu.Run();
		RunUntil(() => GameObject.Find("CountryClubCommand") != null);
		return menu;
	}

	private static T Find<T>(string name)
	{
		RunUntil(() => GameObject.Find(name) != null);
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>The object of that name (by default its type's) once it is another than the one before.</summary>
	private static T Next<T>(T previous, string name = null) where T : Component
	{
		name = name ?? typeof(T).Name;
		RunUntil(() => GameObject.Find(name) != null && GameObject.Find(name).GetComponent<T>() != previous);
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>A click, and the frames the screen takes to answer it and listen again.</summary>
	private static void Click(Component target)
	{
		UICamera.Notify(target.gameObject, "OnClick", null);
		EngineLoop.Frames(3);
	}

	[Fact]
	public void ClubTournamentsAreListedAndOpenTheirDetails()
	{
		GameServer.tournaments.Add(new GameServer.Tournament { name = "Club Cup", csClubId = 7 });
		LogIn(7);
		OpenClub();
		RecommendedTournament row = Find<RecommendedTournament>("TournamentEntry_0");
		Assert.Equal("Club Cup", row.nameLabel.text);
		Assert.Contains(GameServer.received, r => r.EndsWith("/GetActiveCountryClubTournaments"));

		Click(row);
		TournamentDetailsPanel details = Find<TournamentDetailsPanel>("TournamentDetailsPanel");
		Assert.Equal("Club Cup", details.nameLabel.text);
		Click(details.Button_Back);
		RunUntil(() => GameObject.Find("TournamentDetailCommand") == null);

		Click(Find<CC_NavbarPanel>("CC_NavbarPanel").ButtonBack);
		RunUntil(() => GameObject.Find("CountryClubCommand") == null);
	}

	[Fact]
	public void CreatingATournamentTakesEachStepsChoices()
	{
		GameServer.tournaments.Add(new GameServer.Tournament { name = "Club Cup", csClubId = 7 });
		LogIn(7, "Owner");
		OpenClub();
		CC_NavbarPanel navbar = Find<CC_NavbarPanel>("CC_NavbarPanel");
		Assert.Equal("1/2", navbar.createTournamentSelector.GetComponentInChildren<CountryClubTournamentsAvailableEntry>().freeTournamentsAvailable.text);
		Click(navbar.createTournamentSelector.selectionButton);

		CT_TypeAndRoundsPanel type = Next<CT_TypeAndRoundsPanel>(null);
		Click(type.typeStrokePlayToggle.toggle);
		Click(type.rounds2Toggle.toggle);
		Click(type.continueButton);
		CT_SelectNamePanel name = Next<CT_SelectNamePanel>(null);
		Click(name.continueButton);
		Assert.False(name.continueButton.isEnabled);
		name.tournamentName.value = "Spring Open";
		EngineLoop.Frame();
		Click(name.continueButton);

		CT_SetLimitsPanel limits = Next<CT_SetLimitsPanel>(null);
		Click(limits.unlimitedPlayOption.dynamicToggle.toggle);
		Click(limits.roundDuration48HoursToggle.dynamicToggle.toggle);
		Click(limits.continueButton);
		limits = Next(limits);
		Click(limits.yesSetOfTheWeekToggle.toggle);
		Click(limits.continueButton);

		CT_SetFeesPanel fees = Next<CT_SetFeesPanel>(null);
		Click(fees.entryFeeHighestToggle.toggle);
		Assert.False(fees.entryFeeHighestToggle.toggle.value);
		Click(fees.entryFeeLowToggle.toggle);
		Click(fees.purse100Toggle.toggle);
		Click(fees.continueButton);

		CT_SummaryPanel summary = Next<CT_SummaryPanel>(null);
		Assert.Equal(new[] { "Spring Open", "StrokePlay", "2", "25", "100" }, new[] { summary.tournamentName, summary.courseType, summary.rounds, summary.entryFee, summary.currentPurse }.Select(l => l.text));
		CT_TournamentReviewEntry[] rounds = summary.roundsGrid.GetComponentsInChildren<CT_TournamentReviewEntry>();
		Assert.Equal(new[] { "Round 1", "Lakeside", "Front 9", "Unlimited play", "48 Hours", "No", "0 Sec", "Pro tees", "Calm", "Slow", "Sunday pins" },
			new[] { rounds[0].roundNumber, rounds[0].courseName, rounds[0].holes, rounds[0].play, rounds[0].duration, rounds[0].useSetOfTheWeek, rounds[0].shotClock, rounds[0].tees, rounds[0].wind, rounds[0].greens, rounds[0].holeLocations }.Select(l => l.text));
		Assert.Equal(new[] { "Single play", "24 Hours", "Yes" }, new[] { rounds[1].play, rounds[1].duration, rounds[1].useSetOfTheWeek }.Select(l => l.text));
		Click(summary.createButton);
		RunUntil(() => GameObject.Find("CT_SummaryPanel") == null && GameObject.Find("TournamentEntry_0") != null);
	}

	[Fact]
	public void DetailsShowTheLeaderboardOpenHelpAndEndWithTheEntryResult()
	{
		GameServer.Tournament cup = new GameServer.Tournament { name = "Club Cup", csClubId = 7 };
		cup.entrants.AddRange(new[] { "player2", "player1" });
		cup.scores["player2"] = 70;
		cup.scores["player1"] = 74;
		GameServer.tournaments.Add(cup);
		CountryConfig.Instance.countries = null;
		LogIn(7);
		TopMainMenuCommand menu = OpenClub();
		RecommendedTournament row = Find<RecommendedTournament>("TournamentEntry_0");
		Click(row);
		TournamentDetailsPanel details = Find<TournamentDetailsPanel>("TournamentDetailsPanel");
		Click(details.Button_Back);
		Click(Next(row, "TournamentEntry_0"));
		details = Next(details);
		Assert.Equal("1. player2 70\n2. player1 74\n", details.leaderboardLabel.text);
		Assert.Single(GameServer.received, r => r.EndsWith("/countries.xml"));
		Assert.Equal(new[] { "us", "gb", "de" }, CountryConfig.Instance.countries);

		Click(details.Button_Payout);
		Click(details.Button_Tournament_Rules);
		Assert.Equal(new[] { "help.aspx#payout", "golf-tournaments/rules.aspx?id=" + cup.id }, Application.openedURLs.Select(u => u.Split(".localhost/")[1]));

		// The entry screen is not in this tree: the player's choice there is set on its command.
		UICamera.Notify(details.Button_Play_Now.gameObject, "OnClick", null);
		Find<TournamentEntryCommand>("TournamentEntryCommand").result = TournamentEntryCommand.Result.PLAY;
		CountryClubTournamentCommand tournaments = Find<CountryClubTournamentCommand>("CountryClubTournamentCommand");
		RunUntil(() => tournaments.isComplete);
		Assert.Equal(CountryClubTournamentCommand.Result.Play, tournaments.result);
	}

	[Fact]
	public void TournamentEventsRunTheTypeChoiceThenTheSelection()
	{
		LogIn(0);
		TopMainMenuCommand.Create(new TournamentHomeDeepLink { eventType = EventCalendarType.EventCalendar }).Run();
		TournamentEventCommand events = Find<TournamentEventCommand>("TournamentEventCommand");
		// The type and selection screens are not in this tree: the player's choices there are set on their commands.
		Find<TournamentTypeCommand>("TournamentTypeCommand").result = TournamentHomeCommand.Result.StrokePlay;
		TournamentSelectionCommand selection = Find<TournamentSelectionCommand>("TournamentSelectionCommand");
		Assert.Equal((TournamentType.StrokePlay, EventCalendarType.EventCalendar), (selection.type, selection.eventType));
		selection.result = TournamentSelectionCommand.Result.SignUp;
		RunUntil(() => events.isComplete);
		Assert.Equal(TournamentHomeCommand.Result.SignUp, events.result);
	}

	[Fact]
	public void ClubStateFollowsInvitationsAndTheTurfWar()
	{
		GameServer.ClubInvitation invited = new GameServer.ClubInvitation { csClubId = 7 };
		GameServer.users["player1"] = new GameServer.UserState { turfWarState = "CallToArms", passesSpent = 2, passesRequired = 2 };
		GameServer.users["player1"].clubInvitations.AddRange(new[] { invited, new GameServer.ClubInvitation { cancelled = true }, new GameServer.ClubInvitation { type = "Request" } });
		RunToEnd(UserNameLoginCommand.Create(null, "player1", "golf123"));
		MobileConfigRepository.instance.MobileConfigVars.settings.turfWarEnabled = true;
		int changes = 0;
		CCLogic.OnInvitationsAdded += () => changes++;
		TopMainMenuCommand.Create().Run();
		RunUntil(() => changes == 1 && Find<TopHomeMenuCommand>("TopHomeMenuCommand").loaded);
		Assert.Equal(new[] { invited.code }, ClientSession.instance.countryClubInvitations.Select(i => i.inviteCode));

		Guid sent = Guid.NewGuid();
		CCLogic.HandleCCInvitationEvent(new CountryClubInvitationEvent { invitationCode = sent });
		CCLogic.HandleCCInvitationEvent(new CountryClubInvitationEvent { invitationCode = Guid.NewGuid(), isCancelled = true });
		CCLogic.RemoveCCInvite(invited.code);
		Assert.Equal((3, 1), (changes, CCLogic.numOfCCInvitations));

		Assert.Equal(TurfWarData.TurfWarState.None, CCLogic.turfWarState);
		// Once set up, the menu reloads the turf war state when a club event expires.
		RunUntil(() => CCLogic.OnClubEventExpired.GetInvocationList().Length > 1);
		CCLogic.ClubEventHasExpired();
		RunUntil(() => CCLogic.turfWarState == TurfWarData.TurfWarState.CallToArms);
		Assert.True(CCLogic.canActivateTurfWar);
		Assert.False(CCLogic.hasActiveClashAndTurfState);
	}
}
