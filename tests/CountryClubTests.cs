using System;
using System.Linq;
using TORRIFEN.DAO.GameServer.Events;
using TORRIFEN.DAO.CallRouter;
using TORRIFEN.DAO.GameServer;
using TORRIFEN.DAO.ProShop;
using TORRIFEN.DAO.P31WebService.GameServer;
using UnityEngine;
using Xunit;
using GameServer = StandIns.GameServer;

public class CountryClubTests : EngineTest
{
	public CountryClubTests()
	{
		Boot();
		// Keeps only tournaments with no club and no bracket, dropping any club or bracket
		// tournament an earlier test added.
		GameServer.tournaments.RemoveAll(t => t.csClubId != 0 || t.bracket);
		GameServer.clubEvents.Clear();
		// With the log emptied, assertions on received see only this test's requests, as the
		// single countries.xml request in the first test needs.
		GameServer.received.Clear();
	}

	/// <summary>Logs player1 in as a member of the club.</summary>
	private static void LogIn(int csClubId, string title = "Member")
	{
		// Replaces player1's whole server state, so invitations or turf war values set earlier in
		// a test are dropped; tests that need them log in another way.
		GameServer.users["player1"] = new GameServer.UserState { csClubId = csClubId, clubTitle = title };
		RunToEnd(UserNameLoginCommand.Create(null, "player1", "golf123"));
	}

	/// <summary>The main menu, started on the club link.</summary>
	private static void OpenClub()
	{
		TopMainMenuCommand.Create(new CountryClubsDeepLink()).Run();
		// Waits only for the club command to exist; its panels come later and are waited for by
		// Find.
		RunUntil(() => GameObject.Find("CountryClubCommand") != null);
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
		// With previous null this waits for the first such component; with an old one it waits
		// until the name finds a new instance, as after a panel is closed and opened again.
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
	public void ClubTournamentsAreListedAndTheirDetailsShowTheLeaderboardOpenHelpAndEndWithTheEntryResult()
	{
		// A fixed end date far ahead keeps the cup active and lets the details label be compared
		// with its local-time "g" form.
		GameServer.Tournament cup = new GameServer.Tournament { name = "Club Cup", csClubId = 7, endDate = new DateTime(2099, 5, 1, 18, 30, 0, DateTimeKind.Utc) };
		cup.entrants.AddRange(new[] { "player2", "player1" });
		// player2's 70 ranks above player1's 74, as the leaderboard line below shows: the lower
		// score comes first.
		cup.scores["player2"] = 70;
		cup.scores["player1"] = 74;
		GameServer.tournaments.Add(cup);
		// With no countries loaded, the details screen fetches countries.xml; the test later
		// checks it was fetched once and filled with us, gb and de.
		CountryConfig.Instance.countries = null;
		LogIn(7);
		OpenClub();
		RecommendedTournament row = Find<RecommendedTournament>("TournamentEntry_0");
		Assert.Equal("Club Cup", row.nameLabel.text);
		Assert.Contains(GameServer.received, r => r.EndsWith("/GetActiveCountryClubTournaments"));

		Click(row);
		TournamentDetailsPanel details = Find<TournamentDetailsPanel>("TournamentDetailsPanel");
		Assert.Equal(("Club Cup", cup.endDate.ToLocalTime().ToString("g")), (details.nameLabel.text, details.endDateLabel.text));
		Click(details.Button_Back);
		// Going back makes a new list, so the row and then the details panel are waited for as new
		// objects before the second opening is read.
		Click(Next(row, "TournamentEntry_0"));
		details = Next(details);
		Assert.Equal("1. player2 70\n2. player1 74\n", details.leaderboardLabel.text);
		Assert.Single(GameServer.received, r => r.EndsWith("/countries.xml"));
		Assert.Equal(new[] { "us", "gb", "de" }, CountryConfig.Instance.countries);

		Click(details.Button_Payout);
		Click(details.Button_Tournament_Rules);
		// Splitting on .localhost/ drops the scheme and host, leaving the help anchor and the
		// rules page with the cup's id.
		Assert.Equal(new[] { "help.aspx#payout", "golf-tournaments/rules.aspx?id=" + cup.id }, Application.openedURLs.Select(u => u.Split(".localhost/")[1]));

		// The entry screen is not in this tree: the player's choice there is set on its command.
		UICamera.Notify(details.Button_Play_Now.gameObject, "OnClick", null);
		Find<TournamentEntryCommand>("TournamentEntryCommand").result = TournamentEntryCommand.Result.PLAY;
		// Setting PLAY ends the entry command, and the club tournament command then ends with
		// Play.
		CountryClubTournamentCommand tournaments = Find<CountryClubTournamentCommand>("CountryClubTournamentCommand");
		RunUntil(() => tournaments.isComplete);
		Assert.Equal(CountryClubTournamentCommand.Result.Play, tournaments.result);
	}

	[Fact]
	public void CreatingATournamentTakesEachStepsChoices()
	{
		GameServer.tournaments.Add(new GameServer.Tournament { name = "Club Cup", csClubId = 7 });
		LogIn(7, "Owner");
		OpenClub();
		CC_NavbarPanel navbar = Find<CC_NavbarPanel>("CC_NavbarPanel");
		// With Club Cup added and the club's two free slots, as restored in
		// ClubWithoutTournamentsOrSlotsAndPlayerWithoutClub, the selector reads 1/2.
		Assert.Equal("1/2", navbar.createTournamentSelector.GetComponentInChildren<CountryClubTournamentsAvailableEntry>().freeTournamentsAvailable.text);
		Click(navbar.createTournamentSelector.selectionButton);

		CT_TypeAndRoundsPanel type = Next<CT_TypeAndRoundsPanel>(null);
		// The club's one member is fewer than a bracket needs.
		Assert.False(type.rounds4BracketToggle.enabled);
		// The label names the minimum of 4 members.
		Assert.Contains("4", type.minMembersForBracket.text);
		Click(type.typeStrokePlayToggle.toggle);
		Click(type.rounds2Toggle.toggle);
		Click(type.continueButton);
		CT_SelectNamePanel name = Next<CT_SelectNamePanel>(null);
		Click(name.continueButton);
		// With no name the continue click leaves the step open and the button disabled; after the
		// name is set, one frame lets the panel enable it.
		Assert.False(name.continueButton.isEnabled);
		name.tournamentName.value = "Spring Open";
		EngineLoop.Frame();
		Click(name.continueButton);

		CT_SetLimitsPanel limits = Next<CT_SetLimitsPanel>(null);
		Click(limits.unlimitedPlayOption.dynamicToggle.toggle);
		Click(limits.roundDuration48HoursToggle.dynamicToggle.toggle);
		Click(limits.continueButton);
		// Two rounds give two limits steps: the first sets unlimited play and 48 hours, the
		// second, as a new panel, only the set of the week; the summary shows the second round
		// kept single play and 24 hours.
		limits = Next(limits);
		Click(limits.yesSetOfTheWeekToggle.toggle);
		Click(limits.continueButton);

		CT_SetFeesPanel fees = Next<CT_SetFeesPanel>(null);
		Click(fees.entryFeeHighestToggle.toggle);
		// The highest fee stays unselected after its click; the low fee and purse 100 chosen next
		// are what the summary shows as 25 and 100.
		Assert.False(fees.entryFeeHighestToggle.toggle.value);
		Click(fees.entryFeeLowToggle.toggle);
		Click(fees.purse100Toggle.toggle);
		Click(fees.continueButton);

		CT_SummaryPanel summary = Next<CT_SummaryPanel>(null);
		Assert.Equal(new[] { "Spring Open", "StrokePlay", "2", "25", "100" }, new[] { summary.tournamentName, summary.courseType, summary.rounds, summary.entryFee, summary.currentPurse }.Select(l => l.text));
		CT_TournamentReviewEntry[] rounds = summary.roundsGrid.GetComponentsInChildren<CT_TournamentReviewEntry>();
		// No step here chose the course or its settings, so round 1 shows what the panels started
		// with.
		Assert.Equal(new[] { "Round 1", "Lakeside", "Front 9", "Unlimited play", "48 Hours", "No", "0 Sec", "Pro tees", "Calm", "Slow", "Sunday pins" },
			new[] { rounds[0].roundNumber, rounds[0].courseName, rounds[0].holes, rounds[0].play, rounds[0].duration, rounds[0].useSetOfTheWeek, rounds[0].shotClock, rounds[0].tees, rounds[0].wind, rounds[0].greens, rounds[0].holeLocations }.Select(l => l.text));
		Assert.Equal(new[] { "Single play", "24 Hours", "Yes" }, new[] { rounds[1].play, rounds[1].duration, rounds[1].useSetOfTheWeek }.Select(l => l.text));
		Click(summary.createButton);
		// Creating closes the summary and comes back to the club list with a tournament row.
		RunUntil(() => GameObject.Find("CT_SummaryPanel") == null && GameObject.Find("TournamentEntry_0") != null);
	}

	[Fact]
	public void OnlyTheOwnerCreatesTournamentsAndBackLeavesTheClubOrTheSteps()
	{
		GameServer.tournaments.Add(new GameServer.Tournament { name = "Club Cup", csClubId = 7 });
		LogIn(7);
		OpenClub();
		CC_NavbarPanel navbar = Find<CC_NavbarPanel>("CC_NavbarPanel");
		// A Member may not create, so the selector's button is disabled.
		Assert.False(navbar.createTournamentSelector.selectionButton.isEnabled);
		Find<RecommendedTournament>("TournamentEntry_0");
		Click(navbar.ButtonBack);
		// Back from the navbar ends the club command.
		RunUntil(() => GameObject.Find("CountryClubCommand") == null);

		// A new start of the app, with the club's owner.
		EngineLoop.Reset();
		SessionLogic.HandleLogout();
		Boot();
		RunToEnd(UserNameLoginCommand.Create(null, "player2", "birdie"));
		OpenClub();
		Click(Find<CC_NavbarPanel>("CC_NavbarPanel").createTournamentSelector.selectionButton);
		CT_TypeAndRoundsPanel type = Next<CT_TypeAndRoundsPanel>(null);
		// Continuing with the default type and rounds opens the name step.
		Click(type.continueButton);
		Next<CT_SelectNamePanel>(null);
		// The back key returns to the type step as a new panel, and a second press leaves the
		// steps while the club command keeps running.
		ApplicationEventManager.OnBackKey();
		type = Next(type);
		ApplicationEventManager.OnBackKey();
		RunUntil(() => GameObject.Find("CT_TypeAndRoundsPanel") == null && GameObject.Find("CC_NavbarPanel") != null);
		EngineLoop.Frames(3);
		Assert.NotNull(GameObject.Find("CountryClubCommand"));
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
		// The selection command gets the type chosen for it and the event type of the link the
		// menu started on.
		Assert.Equal((TournamentType.StrokePlay, EventCalendarType.EventCalendar), (selection.type, selection.eventType));
		selection.result = TournamentSelectionCommand.Result.SignUp;
		RunUntil(() => events.isComplete);
		Assert.Equal(TournamentHomeCommand.Result.SignUp, events.result);
	}

	[Fact]
	public void ClubStateFollowsInvitationsAndTheTurfWar()
	{
		GameServer.ClubInvitation invited = new GameServer.ClubInvitation { csClubId = 7 };
		// Of three invitations only the first is kept: the cancelled one and the request-type one
		// are not listed.
		GameServer.users["player1"] = new GameServer.UserState { turfWarState = "CallToArms", passesSpent = 1, passesRequired = 2 };
		GameServer.users["player1"].clubInvitations.AddRange(new[] { invited, new GameServer.ClubInvitation { cancelled = true }, new GameServer.ClubInvitation { type = "Request" } });
		// Not the helper above, which needs a club id and would replace the state just set.
		LogIn();
		int changes = 0;
		Action changed = () => changes++;
		CCLogic.OnInvitationsAdded += changed;
		TopMainMenuCommand.Create().Run();
		// The first count comes when the menu loads the invitations.
		RunUntil(() => changes == 1 && Find<TopHomeMenuCommand>("TopHomeMenuCommand").loaded);
		Assert.Equal(new[] { invited.code }, ClientSession.instance.countryClubInvitations.Select(i => i.inviteCode));

		Guid sent = Guid.NewGuid();
		CCLogic.HandleCCInvitationEvent(new CountryClubInvitationEvent { invitationCode = sent });
		CCLogic.HandleCCInvitationEvent(new CountryClubInvitationEvent { invitationCode = Guid.NewGuid(), isCancelled = true });
		CCLogic.RemoveCCInvite(invited.code);
		CCLogic.OnInvitationsAdded -= changed;
		// Worked through: invited (1), plus sent (2), then invited removed (1), so the cancelled
		// invitation was not kept; the three counts are the load and two of these changes.
		Assert.Equal((3, 1), (changes, CCLogic.numOfCCInvitations));

		// At 1 of 2 passes a call to arms cannot be activated yet.
		Assert.Equal((TurfWarData.TurfWarState.CallToArms, false), (CCLogic.turfWarState, CCLogic.canActivateTurfWar));
		// Once set up, the menu reloads the turf war state when a club event expires.
		GameServer.users["player1"].passesSpent = 2;
		// Raising the event before the menu has added its handler would not reload the state, so
		// the test waits for more than one handler.
		RunUntil(() => CCLogic.OnClubEventExpired.GetInvocationList().Length > 1);
		CCLogic.ClubEventHasExpired();
		RunUntil(() => CCLogic.canActivateTurfWar);
		Assert.False(CCLogic.hasActiveClashAndTurfState);
	}

	/// <summary>A row made from its (blank) prefab under the list, as its list panel makes it.</summary>
	private static T Row<T>(GameObject list) where T : Component
	{
		// Loads the prefab named after the type from the Prefabs resources folder and adds a copy
		// as a child of the list.
		return NGUITools.AddChild(list, (GameObject)Resources.Load("Prefabs/" + typeof(T).Name, typeof(GameObject))).GetComponent<T>();
	}

	[Fact]
	public void ClubRowsFillFromTheirData()
	{
		GameObject list = new GameObject("list");
		CC_ActivityEntry activity = Row<CC_ActivityEntry>(list);
		// The markdown gives the author from the user link, the verb won, and tournament Spring
		// Open with id 17 from the tourney link; the creation date shows as day and short month.
		activity.Init(0, new CountryClubActivityData { dateCreated = new DateTime(2026, 3, 7), markdownBody = "[Bob](user:42) won [Spring Open](tourney:17)" });
		Assert.Equal(("07 Mar", "Bob", "won", "Spring Open", "17"), (activity.date.text, activity.authorName.text, activity.verbage.text, activity.tournamentName.text, activity.tournamentId));
		Assert.Equal(CC_ActivityEntry.ActivityType.Tournament, activity.activityType);

		CC_LeaderboardEntry board = Row<CC_LeaderboardEntry>(list);
		board.Init(3, new GetCountryClubLeaderboardRequest.CountryClubLeaderboard { Name = "Birdie Club", Level = 2, MemberCount = 12, XP = 4500 });
		Assert.Equal(new[] { "3", "Birdie Club", "2", "12", "4500" }, new[] { board.rank, board.clubName, board.level, board.members, board.clubXP }.Select(l => l.text));
		Assert.False(board.rowTint.gameObject.activeSelf);

		CC_ChatMessageEntry chat = Row<CC_ChatMessageEntry>(list);
		chat.Init(new GetCountryClubMessagesRequest.ClubMessage { MessageDate = DateTime.UtcNow.AddSeconds(-59.7), MessageText = "Hi all", UserName = "player2", CountryClubTitle = CountryClubTitle.Director }, "");
		Assert.Equal(new[] { "Hi all", "player2", "Director", "JUST NOW" }, new[] { chat.chatMessage, chat.playerName, chat.position, chat.timeStamp }.Select(l => l.text));
		// Dated 59.7 seconds ago the message shows JUST NOW; sleeping 0.4 seconds takes it past 60
		// seconds by the clock, and the next frame updates the label to 1 MINUTE AGO.
		System.Threading.Thread.Sleep(400);
		EngineLoop.Frame(60f);
		Assert.Equal("1 MINUTE AGO", chat.timeStamp.text);
	}

	/// <summary>Sends the request as the commands do, without the failure dialog.</summary>
	private static T Send<T>(T request) where T : Request
	{
		ExecuteRequestCommand erc = ExecuteRequestCommand.Create(null, request, "");
		// Turning the dialog off keeps a failed request from leaving a panel behind; the caller
		// reads the request's state and response instead.
		erc.showFailureMessage = false;
		RunToEnd(erc);
		return request;
	}

	[Fact]
	public void ClubRequestsSendTheirFieldsAndReadTheReplies()
	{
		GameServer.users["player2"] = new GameServer.UserState { csClubId = 8 };
		LogIn(7, "Owner");
		TopMainMenuCommand.Create().Run();
		// The menu loads the owner's club permissions, so the test waits until CreateTourney is
		// granted.
		RunUntil(() => SessionLogic.HasClubPermissions("CreateTourney"));
		Assert.True(CCLogic.CanInvitePlayers());

		FindCountryClubsRequest find = Send(new FindCountryClubsRequest("Club", "", CountryClubSortType.Level, false, 5));
		// The query string carries the fields in order, with membersOnly false sent as 0.
		Assert.Contains("GET /v1/countryclubs/find?name=Club&country=&sort=Level&membersOnly=0&count=5", GameServer.received);
		// Sorted by level, Eagle Club at 3 comes before Birdie Club at 1.
		Assert.Equal(new[] { (8, "Eagle Club", 3, 1), (7, "Birdie Club", 1, 1) }, find.response.countryClubSearchData.Select(c => (c.csClubId.Value, c.name, c.level, c.currentMemberCount)));
		GameServer.clubs.Add(new GameServer.Club { csClubId = 9, name = "Birdie & Eagle" });
		try
		{
			// The ampersand and spaces must reach the server escaped; an unescaped ampersand would
			// end the name field, and club 9 would not be the only match.
			find = Send(new FindCountryClubsRequest("Birdie & Eagle", "", CountryClubSortType.Level, false, 5));
			Assert.Equal(new[] { 9 }, find.response.countryClubSearchData.Select(c => c.csClubId.Value));
		}
		finally
		{
			// Club 9 is taken out again so later tests don't find it.
			GameServer.clubs.RemoveAll(c => c.csClubId == 9);
		}

		CountryClubData club = Send(new GetCountryClubInfoRequest(8)).response;
		Assert.Equal((8, "Eagle Club", "gb", 3, 1), (club.csClubId.Value, club.name, club.location, club.experienceLevel, club.currentMemberCount));
		CountryClubMemberData[] members = Send(new GetCountryClubMembersRequest(7, CountryClubMemberSortType.Username)).response.members;
		// player1, logged in as Owner, is the club's only member.
		Assert.Equal(new[] { ("player1", CountryClubTitle.Owner) }, members.Select(m => (m.Username, m.CountryClubTitle)));
	}

	[Fact]
	public void ClubEventRequestsReadTheStandingsOfTheBattle()
	{
		GameServer.ClubEvent clash = new GameServer.ClubEvent { title = "Spring Clash" };
		// Club 7 challenges club 8; player1 of club 7 scores 30, and player2, placed in club 8
		// below, scores 50.
		clash.battles.Add(new GameServer.ClubBattle { challenger = 7, challengee = 8 });
		clash.scores["player1"] = 30;
		clash.scores["player2"] = 50;
		GameServer.clubEvents.Add(clash);
		GameServer.users["player2"] = new GameServer.UserState { csClubId = 8 };
		LogIn(7);

		GetCCEventLeaderboardRequest.ClubDetails[] clubs = Send(new GetCCEventLeaderboardRequest { eventId = clash.id }).response.clubs;
		// Clubs rank by score, so Eagle Club's 50 takes first place.
		Assert.Equal(new[] { (1, "Eagle Club", 50), (2, "Birdie Club", 30) }, clubs.Select(c => (c.Position, c.CountryClubName, c.Score)));
		GetCCEventResultsRequest.Battles battle = Send(new GetCCEventResultsRequest { eventId = clash.id }).response.GetCurrentBattle();
		// Birdie Club, the challenger with 30 to Eagle Club's 50, shows 0 wins and 1 loss.
		Assert.Equal(("Birdie Club", 0, 1), (battle.challenger.ClubName, battle.challenger.Wins, battle.challenger.Losses));
		GetCCEventRewardsRequest.Response rewards = Send(new GetCCEventRewardsRequest { eventId = clash.id }).response;
		Assert.Equal((2, 30, 5), (rewards.clubScore.Position, rewards.clubScore.Score, rewards.reward.PassesCount));
		GetCCEventBattleInfoRequest.BattleInfoData info = Send(new GetCCEventBattleInfoRequest { eventId = clash.id }).response.battleInfo[0];
		Assert.Equal(("Birdie Club", "Eagle Club"), (info.myClub.ClubName, info.opponentClub.ClubName));
		// player2 is flagged as challengee because club 8 is the challengee, and is listed first
		// with the higher score.
		Assert.Equal(new[] { ("player2", true), ("player1", false) }, info.topTen.Select(t => (t.UserName, t.IsChallengee)));
		Assert.True(info.endDate > DateTime.Now.AddDays(1));
		GetCCBattleResultsRequest.MemberDetails[] results = Send(new GetCCBattleResultsRequest { CountryClubBattleId = battle.BattleId }).response.members;
		Assert.Equal(new[] { (1, "player2", "Eagle Club"), (2, "player1", "Birdie Club") }, results.Select(m => (m.Rank, m.PlayerName, m.ClubName)));
	}

	[Fact]
	public void BracketAndReadyGoRequestsReadTheirTournaments()
	{
		GameServer.Tournament knockout = new GameServer.Tournament { name = "Knockout", bracket = true };
		knockout.entrants.AddRange(new[] { "player1", "player2" });
		knockout.scores["player1"] = 72;
		knockout.scores["player2"] = 68;
		GameServer.tournaments.Add(knockout);
		LogIn(0);
		// The session's user id is what the bracket and Ready Go requests are asked for.
		int csUserId = ClientSession.instance.activePlayer.CsUserId;

		Assert.Equal(new[] { "Knockout" }, Send(new GetActiveBracketTournamentsRequest(csUserId)).response.bracketTournamentData.Select(t => t.name));
		Assert.Equal(knockout.id.ToString(), Send(new GetBracketTournamentRequest(knockout.id, csUserId)).response.bracketTournamentData[0].id);
		// Index 1 is the final round, with a single match between the two entrants.
		BracketTournamentRoundScoreData final = Send(new GetBracketTournamentScoresRequest(knockout.id, csUserId)).response.bracketTournamentScores[1].Single();
		Assert.Equal(("player1", "72", "player2", "68"), (final.username1, final.score1, final.username2, final.score2));
		// player2's 68 beats player1's 72, so the winner is the second user.
		Assert.Equal(final.csUserId2, final.WinnerCsUserId);
		// Ready Go Classic comes from the server's own tournaments, which the constructor keeps.
		Assert.Equal(new[] { "Ready Go Classic" }, Send(new GetActiveReadyGoTournamentsRequest(csUserId)).response.readyGoTournamentData.Select(t => t.name));
	}

	[Fact]
	public void TurfWarBillboardShowsTheStateAndCountdownAndActivates()
	{
		GameServer.users["player1"] = new GameServer.UserState { csClubId = 7, turfWarState = "Active", turfWarEndDate = DateTime.UtcNow.AddHours(26), passesSpent = 1, passesRequired = 4 };
		LogIn();
		// The state as the main menu loads it.
		PlayerLogic.HandleTurfWarStatusRequest(Send(new TurfWarStatusRequest()));
		TurfWarBillboardCommand billboard = TurfWarBillboardCommand.Create(null, new GameObject("anchor").transform);
		RunToEnd(billboard);
		TurfWarBillboardEntry entry = Find<TurfWarBillboardEntry>("TurfWarBillboardEntry");
		// 26 hours ahead, less the moments the test has run, shows as 1 day, 01 hours and some
		// minutes.
		Assert.StartsWith("1d 01:", entry.timerLabel.label.text);
		// One of four passes spent gives progress 0.25.
		Assert.Equal((true, false, "1/4", 0.25f), (entry.eventTimerParent.activeSelf, entry.unlockedParent.activeSelf, entry.playerCountLabel.text, entry.callToArmsProgress.value));

		GameServer.users["player1"].turfWarState = "CallToArms";
		GameServer.users["player1"].passesSpent = 4;
		PlayerLogic.HandleTurfWarStatusRequest(Send(new TurfWarStatusRequest()));
		// With all four passes the call to arms is unlocked and the timer hidden.
		Assert.Equal((false, true, "4/4"), (entry.eventTimerParent.activeSelf, entry.unlockedParent.activeSelf, entry.playerCountLabel.text));
		billboard.ClickActivate();
		RunUntil(() => entry.activeParent.activeSelf);
		Assert.Contains(GameServer.received, r => r.Contains("op=TurfWarActivate"));
		// Activation sends TurfWarActivate and the server moves player1 to Pooled, which the entry
		// shows as active.
		Assert.Equal("Pooled", GameServer.users["player1"].turfWarState);

		TurfWarBillboardCommand pooled = TurfWarBillboardCommand.Create(null, new GameObject("anchor").transform);
		RunToEnd(pooled);
		// A billboard made in the pooled state stays shown.
		Assert.True(pooled.gameObject.activeSelf);
	}

	[Fact]
	public void ClubWithoutTournamentsOrSlotsAndPlayerWithoutClub()
	{
		LogIn(0);
		CountryClubCommand noClub = CountryClubCommand.Create(null, new CountryClubsDeepLink());
		RunToEnd(noClub);
		noClub.Destroy();
		// Without a club the command ends with no deep link and never asks for club settings.
		Assert.Equal(CountryClubCommand.DeepLink.None, noClub.deepLink);
		Assert.DoesNotContain(GameServer.received, r => r.Contains("clubsettings"));

		GameServer.Club club = GameServer.clubs.Single(c => c.csClubId == 7);
		// With no free or paid slots, creating opens the no-tournaments panel instead of the type
		// step; the finally block restores two free and one paid slot for later tests.
		club.maxFreeTourneys = club.maxPaidTourneys = 0;
		try
		{
			LogIn(7, "Owner");
			OpenClub();
			CC_NavbarPanel navbar = Find<CC_NavbarPanel>("CC_NavbarPanel");
			Click(navbar.createTournamentSelector.selectionButton);
			Assert.Null(GameObject.Find("CT_TypeAndRoundsPanel"));
			Click(Find<CC_NoTournamentsPanel>("CC_NoTournamentsPanel").ButtonClose);
			RunUntil(() => GameObject.Find("CountryClubCommand") == null);
		}
		finally
		{
			club.maxFreeTourneys = 2;
			club.maxPaidTourneys = 1;
		}
	}

	/// <summary>The tournament settings the club is offered.</summary>
	private static CCGetCourseSettingsRequest.Response CourseSettings()
	{
		// Logs player1 in as a plain member of club 7 before asking for the settings.
		LogIn(7);
		return Send(new CCGetCourseSettingsRequest()).response;
	}

	[Fact]
	public void FeesTheClubMayNotAskCannotBeChosen()
	{
		CCGetCourseSettingsRequest.Response settings = CourseSettings();
		// One active paid tournament fills the one paid slot, so only free entry is open: the
		// lowest fee is disabled and free is chosen.
		CountryClubCreateTournamentData noPaid = new CountryClubCreateTournamentData { settingsData = settings, maxFreeTournaments = 2, activePaidTournaments = 1, maxPaidTournaments = 1 };
		CT_SetFeesPanel fees = CT_SetFeesPanel.Create();
		fees.Init(noPaid);
		Assert.Equal((false, false, true), (fees.entryFeeLowestToggle.enabled, fees.entryFeeLowestToggle.toggle.enabled, fees.entryFeeFreeToggle.toggle.value));
		Click(fees.entryFeeLowToggle.toggle);
		// A click on a disabled fee leaves it unselected.
		Assert.False(fees.entryFeeLowToggle.toggle.value);

		CountryClubCreateTournamentData noFree = new CountryClubCreateTournamentData { settingsData = settings, maxPaidTournaments = 1 };
		fees = CT_SetFeesPanel.Create();
		fees.Init(noFree);
		// With no free slots, free is disabled and the lowest fee is chosen, which sets entryFee
		// to 10; the highest fee and purse 500 are disabled, purse 100 is not.
		Assert.Equal((false, true, false), (fees.entryFeeFreeToggle.enabled, fees.entryFeeLowestToggle.toggle.value, fees.entryFeeHighestToggle.enabled));
		Assert.Equal(10, noFree.entryFee);
		Assert.Equal((true, false), (fees.purse100Toggle.enabled, fees.purse500Toggle.enabled));

		CountryClubCreateTournamentData none = new CountryClubCreateTournamentData { settingsData = settings, entryFee = 7 };
		fees = CT_SetFeesPanel.Create();
		fees.Init(none);
		// With no slots at all, continue is disabled and entryFee keeps its 7.
		Assert.Equal((false, 7), (fees.continueButton.isEnabled, none.entryFee));
	}

	/// <summary>A selector of the entry as its prefab sets it up: a visual for each value it can show.</summary>
	private static CourseParameterOption Selector(CourseParametersEntry entry, CourseParameterOption.OptionType type, params string[] values)
	{
		// Each selector is built as its prefab is: a button, label and sprite as children, one
		// option per value with sprite icon_ plus the value, and a locked option with icon_locked.
		CourseParameterOption selector = Row<CourseParameterOption>(entry.gameObject);
		selector.option = new CourseParameterOption.Option
		{
			optionType = type,
			optionButton = Row<UIButton>(selector.gameObject),
			optionLabel = Row<UILabel>(selector.gameObject),
			atlasSprite = Row<UISprite>(selector.gameObject),
			allowedSelections = new System.Collections.Generic.List<string>(),
			parameterOptions = values.Select(v => new CourseParameterOption.ParameterOption { levelOptionReference = v, atlasSprite = "icon_" + v }).ToList(),
			lockedOption = new CourseParameterOption.ParameterOption { atlasSprite = "icon_locked" }
		};
		// Selectors are added in call order, so parameterOptions[3] below is the wind selector.
		entry.parameterOptions.Add(selector);
		return selector;
	}

	[Fact]
	public void CourseParametersOfferTheSettingsTheCourseAllows()
	{
		CCGetCourseSettingsRequest.Response settings = CourseSettings();
		CountryClubCreateTournamentData data = new CountryClubCreateTournamentData { settingsData = settings };
		data.roundData.Add(new CountryClubCreateTournamentData.RoundData { selectedCourse = settings.courses[0] });
		CourseParametersEntry entry = Row<CourseParametersEntry>(new GameObject("round"));
		CourseParameterOption tees = Selector(entry, CourseParameterOption.OptionType.Tees, "Pro", "Tips", "Ladies");
		CourseParameterOption pins = Selector(entry, CourseParameterOption.OptionType.Hole, "Easy", "Sunday");
		Selector(entry, CourseParameterOption.OptionType.Green, "Fast");
		Selector(entry, CourseParameterOption.OptionType.Wind, "Storm");
		entry.Init(data);
		// The first course allows Pro tees, Easy pins and Fast greens but not Storm wind, so
		// WindSelection is null and the wind button is disabled.
		Assert.Equal(("Pro tees", "Easy pins", "Fast"), (tees.option.optionLabel.text, pins.option.optionLabel.text, entry.GreenSpeedSelection.value));
		Assert.Null(entry.WindSelection);
		Assert.False(entry.parameterOptions[3].option.optionButton.isEnabled);
		// From Pro, NextSelection lands on Ladies, skipping Tips.
		tees.NextSelection();
		Assert.Equal(("Ladies", "icon_Ladies"), (entry.TeeSelection.value, tees.option.atlasSprite.spriteName));
		tees.NextSelection();
		pins.NextSelection();
		// A second step wraps from Ladies back to Pro; the pins move from Easy to Sunday.
		Assert.Equal(("Pro", "Sunday"), (entry.TeeSelection.value, entry.PinSelection.code));

		data.roundData[0] = new CountryClubCreateTournamentData.RoundData { selectedCourse = settings.courses[1] };
		entry = Row<CourseParametersEntry>(new GameObject("round"));
		tees = Selector(entry, CourseParameterOption.OptionType.Tees, "Pro");
		pins = Selector(entry, CourseParameterOption.OptionType.Hole, "Easy");
		Selector(entry, CourseParameterOption.OptionType.Green, "Slow");
		Selector(entry, CourseParameterOption.OptionType.Wind, "Calm");
		entry.Init(data);
		// The second course allows neither the given tees nor pins, so both buttons are disabled
		// and the tees show the locked sprite.
		Assert.Equal((false, false, "icon_locked"), (tees.option.optionButton.isEnabled, pins.option.optionButton.isEnabled, tees.option.atlasSprite.spriteName));
	}

	[Fact]
	public void InvitationsLoadedAgainAreHeldOnceAndAwardsAreWorkedOut()
	{
		GameServer.users["player1"] = new GameServer.UserState();
		GameServer.users["player1"].clubInvitations.Add(new GameServer.ClubInvitation { csClubId = 8 });
		LogIn();
		CCLogic.UpdateCCInvitations(Send(new GetCountryClubInvitationsRequest()).response);
		CCLogic.UpdateCCInvitations(Send(new GetCountryClubInvitationsRequest()).response);
		// Loading the same invitation twice keeps one.
		Assert.Equal(1, CCLogic.numOfCCInvitations);

		GetCCEventBattleInfoRequest.ClubAwardsInfo awards = new GetCCEventBattleInfoRequest.ClubAwardsInfo { NumOfHoles = 8, TotalSandSave = 3, TotalSandSaveMissed = 1, TotalBirdieOrBetter = 2, LongestPutt = 4500, LongestPuttPlayerName = "player2" };
		// Sand save rate: 3 saves against 1 miss is 3 / (3 + 1) = 0.75; birdie or better is 2 of 8
		// holes, 0.25.
		Assert.Equal(0.75f, CCLogic.GetAwardInfo(awards, "TotalSandSave").value);
		Assert.Equal(0.25f, CCLogic.GetAwardInfo(awards, "TotalBoB").value);
		CCLogic.AwardInfoDisplay putt = CCLogic.GetAwardInfo(awards, "LongestPutt");
		// LongestPutt is a solo award carrying the player's name and the putt length as its value.
		Assert.Equal(("player2", 4500f, true, "cc_award_longest_putt_icon"), (putt.name, putt.value, putt.isSoloAward, putt.iconName));
		Assert.Equal(0f, CCLogic.GetAwardInfo(new GetCCEventBattleInfoRequest.ClubAwardsInfo { TotalSandSave = 2 }, "TotalSandSave").value);
		GetCCBattleResultsRequest.AwardDetails[] given = { new GetCCBattleResultsRequest.AwardDetails { Player = "a", Award = "TotalGir" }, new GetCCBattleResultsRequest.AwardDetails { Player = "b", Award = "LongestPutt" } };
		Assert.Equal(new[] { "LongestPutt" }, CCLogic.FindAwardsForPlayer("b", given).Select(a => a.Award));
		Assert.Empty(CCLogic.FindAwardsForPlayer("c", given));
		// A null list gives null, not an empty result.
		Assert.Null(CCLogic.FindAwardsForPlayer("b", null));
	}

	[Fact]
	public void ClashBillboardCountsDownAndThePassHeaderShowsThePassUsed()
	{
		GameServer.ClubEvent clash = new GameServer.ClubEvent { title = "Spring Clash", endDate = DateTime.UtcNow.AddMinutes(90) };
		clash.battles.Add(new GameServer.ClubBattle { challenger = 7, challengee = 8 });
		GameServer.clubEvents.Add(clash);
		LogIn(7);
		CountryClubEvent clubEvent = Send(new GetCountryClubInfoRequest(7)).response.clubEvents.Single();
		Transform anchor = new GameObject("anchor").transform;
		CountryClubClashBillboardCommand billboard = CountryClubClashBillboardCommand.Create(null, anchor, clubEvent);
		RunToEnd(billboard);
		CountryClubClashBillboardEntry entry = anchor.GetComponentInChildren<CountryClubClashBillboardEntry>();
		// 90 minutes ahead, less the time since, shows as 01:29 and some seconds, so the clash has
		// not expired.
		Assert.StartsWith("01:29:", entry.timerLabel.label.text);
		Assert.False(billboard.TimeExpired());

		BuffHeaderCCEntry header = Row<BuffHeaderCCEntry>(new GameObject("header"));
		ClientSession.instance.activeGameSession = new GameSession();
		ClientSession.instance.activeGameSession.playerGameSessions.Add(new PlayerGameSession { Player = ClientSession.instance.activePlayer, usedCountryClubPass = true });
		// Init reads the session each time: a used pass shows the pass sprite, and with a super
		// pass available the super pass sprite.
		header.Init();
		Assert.Equal("cc_pass_large", header.passSprite.spriteName);
		ClientSession.instance.activeGameSession.isSuperPassAvailable = true;
		header.Init();
		Assert.Equal("cc_superpass_large", header.passSprite.spriteName);
	}

	[Fact]
	public void BracketDetailsOpenTheBracketsAndEndWithTheirResult()
	{
		GameServer.tournaments.Add(new GameServer.Tournament { name = "Knockout", bracket = true });
		LogIn(0);
		BracketTournamentData knockout = Send(new GetActiveBracketTournamentsRequest(ClientSession.instance.activePlayer.CsUserId)).response.bracketTournamentData.Single();
		TournamentDetailCommand details = TypedBaseCommand<TournamentDetailCommand>.Create(null);
		details.selectedTournament = knockout;
		details.eventType = EventCalendarType.Bracket;
		// The tournament and event type are set before Run.
		details.Run();
		TournamentDetailsPanel panel = Find<TournamentDetailsPanel>("TournamentDetailsPanel");
		Assert.True(panel.Button_View_Brackets.gameObject.activeSelf);
		Assert.Contains(GameServer.received, r => r.EndsWith("/GetBracketTournament"));
		Click(panel.Button_Payout);
		// The payout button of a bracket tournament opens the readygo help anchor.
		Assert.EndsWith("help.aspx#readygo", Application.openedURLs.Single());

		// The brackets screen is not in this tree: the player's choice there is set on its command.
		UICamera.Notify(panel.Button_View_Brackets.gameObject, "OnClick", null);
		Find<BracketsCommand>("BracketsCommand").result = BracketsCommand.Result.SIGNUP;
		RunUntil(() => details.isComplete);
		Assert.Equal(TournamentDetailCommand.Result.SIGNUP, details.result);
	}

	[Fact]
	public void TournamentEventsShowPastResultsOrTheSkillChallengesAndGoBack()
	{
		LogIn(0);
		TournamentEventCommand events = TypedBaseCommand<TournamentEventCommand>.Create(null);
		events.Run();
		TournamentTypeCommand type = Find<TournamentTypeCommand>("TournamentTypeCommand");
		type.result = TournamentHomeCommand.Result.PastResults;
		// PastResults opens past results of the event calendar; afterwards the type screen comes
		// back as a new command, where CTTH opens the skill challenge selection.
		Assert.Equal(TournamentPastResultsCommand.PastResultsType.EventCalendar, Find<TournamentPastResultsCommand>("TournamentPastResultsCommand").type);
		type = Next(type);
		type.result = TournamentHomeCommand.Result.CTTH;
		Assert.Equal(TournamentType.SkillChallenge, Find<TournamentSelectionCommand>("TournamentSelectionCommand").type);
		Next(type);
		// The test sets no result on the type screen shown last, and the events command ends with
		// Back.
		RunUntil(() => events.isComplete);
		Assert.Equal(TournamentHomeCommand.Result.Back, events.result);
	}
}
