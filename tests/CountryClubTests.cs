using System.Linq;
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

	/// <summary>The panel of that name once it is another than the one before.</summary>
	private static T Next<T>(T previous) where T : Component
	{
		RunUntil(() => GameObject.Find(typeof(T).Name) != null && GameObject.Find(typeof(T).Name).GetComponent<T>() != previous);
		return GameObject.Find(typeof(T).Name).GetComponent<T>();
	}

	private static void Click(Component target)
	{
		UICamera.Notify(target.gameObject, "OnClick", null);
		EngineLoop.Frame();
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
}
