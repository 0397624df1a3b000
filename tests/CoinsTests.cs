using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class CoinsTests : EngineTest
{
	public CoinsTests()
	{
		Boot();
	}

	private static void LogIn(string name)
	{
		StandIns.GameServer.accounts[name] = "pw";
		RunToEnd(UserNameLoginCommand.Create(null, name, "pw"));
	}

	/// <summary>Puts the player in the week's division and group with the coins earned so far.</summary>
	private static void Standing(string name, int division, int group, int coins)
	{
		StandIns.GameServer.accounts[name] = "pw";
		StandIns.GameServer.users[name] = new StandIns.GameServer.UserState { division = division, divisionGroup = group, weeklyCoins = coins };
	}

	[Fact]
	public void WeeklyStandingIsReadAndRowsShowTheirRewards()
	{
		Standing("hal", 1, 7, 450);
		Standing("ida", 1, 7, 600);
		Standing("gus", 1, 7, 300);
		Standing("jon", 1, 8, 900);
		LogIn("hal");
		CoinsPlayerUpdateCommand update = CoinsPlayerUpdateCommand.Create(null);
		RunToEnd(update);
		Player hal = PlayerLogic.CurrentPlayer;
		Assert.Equal((1, 7, 450, true), (hal.CurrentWeeklyDivision, hal.CurrentDivisionGroup, hal.WeeklyCoinEarnings, hal.CoinsPlayerUpdatedDone));

		GetCoinsLeaderboardRequest board = new GetCoinsLeaderboardRequest();
		RunToEnd(ExecuteRequestCommand.Create(null, board, null));
		string[] rows = board.response.leaderboardEntries.Select(entry =>
		{
			CoinLeaderboardPlayerEntry row = Placeholder<CoinLeaderboardPlayerEntry>();
			row.tweensColoring = Enumerable.Range(0, 6).Select(i => new GameObject().AddComponent<UIPlayTween>()).ToArray();
			row.Init(entry, CoinsLeaderboardPanel.LBRegion.Promotion, board.response.Division);
			return row.labelPosition.text + " " + row.labelUsername.text + " " + row.labelCoinsEarned.text + " " + row.labelRewards.text + (row.belongsToLocalPlayer ? " (you)" : "");
		}).ToArray();
		Assert.Equal(new[] { "1 ida 600 500", "2 hal 450 300 (you)", "3 gus 300 200" }, rows);

		CoinLeaderboardDividerEntry divider = Placeholder<CoinLeaderboardDividerEntry>();
		divider.Init(true, 1);
		Assert.EndsWith("SILVER", divider.labelDestinationDivision.text);
	}

	[Fact]
	public void WithoutAWeeklyTournamentTheUpdateEndsQuietlyAndRowsColourAndRewardByPlace()
	{
		StandIns.GameServer.accounts["max"] = "pw";
		StandIns.GameServer.users["max"] = new StandIns.GameServer.UserState { inWeeklyTournament = false };
		LogIn("max");
		CoinsPlayerUpdateCommand update = CoinsPlayerUpdateCommand.Create(null);
		RunToEnd(update);
		Assert.False(PlayerLogic.CurrentPlayer.CoinsPlayerUpdatedDone);
		Assert.Null(GameObject.Find("ErrorDialogPanel"));

		string[] rows = new[] { (4, PlayerLogic.CurrentPlayer.UserId, CoinsLeaderboardPanel.LBRegion.Demotion), (11, "other", CoinsLeaderboardPanel.LBRegion.Stay) }.Select(place =>
		{
			CoinLeaderboardPlayerEntry row = Placeholder<CoinLeaderboardPlayerEntry>();
			row.tweensColoring = Enumerable.Range(0, 6).Select(i => new GameObject().AddComponent<UIPlayTween>()).ToArray();
			int coloured = -1;
			for (int i = 0; i < 6; i++)
			{
				int index = i;
				EventDelegate.Add(row.tweensColoring[i].onFinished, () => coloured = index);
			}
			row.Init(new GetCoinsLeaderboardRequest.LeaderboardEntry { Position = place.Item1, UserId = place.Item2 }, place.Item3, 2);
			return coloured + ":" + row.labelRewards.text;
		}).ToArray();
		Assert.Equal(new[] { "5:100", "1:" }, rows);
	}

	[Fact]
	public void PostGamePromptShowsUpToItsViewsOpensItsLinkAndCanBeHidden()
	{
		LogIn("kim");
		MobileConfigRepository.instance.MobileConfigVars.softCurrency.poolDetails = new[] { new MobileConfigVars.PoolDetail { serverSideName = "bronze", entryFee = "100" } };
		MobileConfigRepository.instance.MobileConfigVars.advertisement = new MobileConfigVars.Advertisement { coinRoomPostGamePrompt = new MobileConfigVars.Advertisement.CoinRoomPostGamePrompt
		{
			enabled = true, startDate = DateTime.UtcNow.AddDays(-1), endDate = DateTime.UtcNow.AddDays(1), coinRoomName = "bronze", promptId = "spring", maxViews = 2, hideOptionMinViews = 1,
			titleTextStringId = "coinRoomPrompt.title", bodyTextStringId = "coinRoomPrompt.body", buttonTextStringId = "coinRoomPrompt.button", imageUrl = "coinrooms/spring.png",
			linkUrl = "https://community.localhost/coin-rooms"
		} };
		ClientSession.instance.activeGameSession = new GameSession { coinsEntryFee = "100" };

		CoinRoomPostGamePanel panel = ShowPrompt();
		Assert.False(panel.dontShowAgainToggle.gameObject.activeSelf);
		UICamera.Notify(panel.linkButton.gameObject, "OnClick", null);
		RunUntil(() => Application.openedURLs.Count > 0);
		Assert.Equal("https://community.localhost/coin-rooms", Application.openedURLs.Single());
		Close(panel);

		panel = ShowPrompt();
		Assert.True(panel.dontShowAgainToggle.gameObject.activeSelf);
		Close(panel);
		Assert.Null(ShowPrompt());

		MobileConfigRepository.instance.MobileConfigVars.advertisement.coinRoomPostGamePrompt.maxViews = 3;
		panel = ShowPrompt();
		UICamera.Notify(panel.dontShowAgainToggle.gameObject, "OnClick", null);
		Close(panel);
		Assert.Null(ShowPrompt());
	}

	/// <summary>Runs the prompt after a coin room game: its panel, or null when it ended without one.</summary>
	private static CoinRoomPostGamePanel ShowPrompt()
	{
		prompt = CoinRoomPostGameCommand.Create(null);
		prompt.Run();
		RunUntil(() => prompt.isComplete || GameObject.Find("CoinRoomPostGamePanel") != null);
		return prompt.isComplete ? null : GameObject.Find("CoinRoomPostGamePanel").GetComponent<CoinRoomPostGamePanel>();
	}

	private static CoinRoomPostGameCommand prompt;

	/// <summary>Closes the prompt; its caller then destroys it with its panel.</summary>
	private static void Close(CoinRoomPostGamePanel panel)
	{
		UICamera.Notify(panel.closeButton.gameObject, "OnClick", null);
		RunUntil(() => prompt.isComplete);
		prompt.Destroy();
		RunUntil(() => GameObject.Find("CoinRoomPostGamePanel") == null);
	}
}
