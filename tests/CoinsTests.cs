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

	/// <summary>A leaderboard row of the entry: the index of the colour it plays, then its position, name, coins and reward.</summary>
	private static string Row(GetCoinsLeaderboardRequest.LeaderboardEntry entry, CoinsLeaderboardPanel.LBRegion region, int division)
	{
		CoinLeaderboardPlayerEntry row = Placeholder<CoinLeaderboardPlayerEntry>();
		row.tweensColoring = Enumerable.Range(0, 6).Select(i => new GameObject().AddComponent<UIPlayTween>()).ToArray();
		// Stays -1 when no tween fires, giving a row that starts with -1:.
		int coloured = -1;
		for (int i = 0; i < 6; i++)
		{
			// Each lambda needs its own copy: the for loop's i is one variable, and a lambda
			// capturing it would read 6 once the loop has ended.
			int index = i;
			EventDelegate.Add(row.tweensColoring[i].onFinished, () => coloured = index);
		}
		row.Init(entry, region, division);
		return coloured + ":" + row.labelPosition.text + " " + row.labelUsername.text + " " + row.labelCoinsEarned.text + " " + row.labelRewards.text;
	}

	[Fact]
	public void WeeklyStandingIsReadAndRowsColourAndRewardByPlace()
	{
		Standing("hal", 1, 7, 450);
		Standing("ida", 1, 7, 600);
		Standing("gus", 1, 7, 300);
		Standing("jon", 1, 8, 900);
		LogIn("hal");
		Player hal = PlayerLogic.CurrentPlayer;
		// Out of the weekly tournament, the update ends without its failure dialog and leaves the standing unread.
		StandIns.GameServer.users["hal"].inWeeklyTournament = false;
		RunToEnd(CoinsPlayerUpdateCommand.Create(null));
		Assert.False(hal.CoinsPlayerUpdatedDone);
		Assert.Null(GameObject.Find("ErrorDialogPanel"));
		StandIns.GameServer.users["hal"].inWeeklyTournament = true;
		RunToEnd(CoinsPlayerUpdateCommand.Create(null));
		Assert.Equal((1, 7, 450, true), (hal.CurrentWeeklyDivision, hal.CurrentDivisionGroup, hal.WeeklyCoinEarnings, hal.CoinsPlayerUpdatedDone));

		GetCoinsLeaderboardRequest board = new GetCoinsLeaderboardRequest();
		RunToEnd(ExecuteRequestCommand.Create(null, board, null));
		// The server's entries are drawn as promotion rows, then two made-up entries follow: the
		// logged-in player at position 4 in the demotion region of division 2, and kit at 11,
		// staying, without a user id.
		string[] rows = board.response.leaderboardEntries.Select(entry => Row(entry, CoinsLeaderboardPanel.LBRegion.Promotion, board.response.Division))
			.Concat(new[] { Row(new GetCoinsLeaderboardRequest.LeaderboardEntry { Position = 4, UserId = hal.UserId, Username = "hal" }, CoinsLeaderboardPanel.LBRegion.Demotion, 2),
				Row(new GetCoinsLeaderboardRequest.LeaderboardEntry { Position = 11, Username = "kit" }, CoinsLeaderboardPanel.LBRegion.Stay, 2) }).ToArray();
		// Only group 7 is listed, so the group 8 player is absent, and rewards fall 500, 300, 200
		// by place. The made-up row of the logged-in player has no coins and gets 100, kit gets
		// none, and the logged-in player's promotion row plays colour 3 where the others play 0.
		Assert.Equal(new[] { "0:1 ida 600 500", "3:2 hal 450 300", "0:3 gus 300 200", "5:4 hal 0 100", "1:11 kit 0 " }, rows);

		CoinLeaderboardDividerEntry divider = Placeholder<CoinLeaderboardDividerEntry>();
		divider.Init(true, 1);
		Assert.EndsWith("SILVER", divider.labelDestinationDivision.text);
	}

	[Fact]
	public void PostGamePromptShowsUpToItsViewsOpensItsLinkAndCanBeHidden()
	{
		LogIn("kim");
		MobileConfigRepository.instance.MobileConfigVars.softCurrency.poolDetails = new[] { new MobileConfigVars.PoolDetail { serverSideName = "bronze", entryFee = "100" } };
		// The window runs from a day back to a day ahead, so the prompt is live now; it matches
		// the session's fee of 100 through the bronze pool.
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
		// Two views use up maxViews 2, so the command ends without a panel; the hide toggle
		// appeared from the second view, after hideOptionMinViews 1.
		Assert.Null(ShowPrompt());

		MobileConfigRepository.instance.MobileConfigVars.advertisement.coinRoomPostGamePrompt.maxViews = 3;
		panel = ShowPrompt();
		// Ticking the toggle stops the prompt although a third view is now allowed.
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
		// Waiting for the panel to go keeps the next ShowPrompt from finding the old panel by
		// name.
		prompt.Destroy();
		RunUntil(() => GameObject.Find("CoinRoomPostGamePanel") == null);
	}
}
