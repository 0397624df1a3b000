/*
 * Checks each scorecard panel against a round built in memory: Round fills a GameSession with
 * holes whose par and pin distance cycle every three holes, adds the local player and gus, and
 * makes it the client's active session for each panel's Init to read. Panels come from
 * Placeholder, and ScoreCardPanel adds the label rows and stat rows the multiplayer card needs.
 * Each test boots and logs in first so the current player exists.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ScorecardTests : EngineTest
{
	public ScorecardTests()
	{
		Boot();
		LogIn();
	}

	/// <summary>
	/// The round as play leaves it: a hole for each score (par 4, 3, 5 in turn, pins 100, 200 and
	/// 300 yards from the blue tee; three holes are random holes), the local player and gus, each
	/// hole scored.
	/// </summary>
	private static GameSession Round(int[] localScores, int[] remoteScores)
	{
		// Random course mode with one tee, blue, named Champion; every hole and player session
		// refers to it.
		GameSession game = new GameSession { courseMode = CourseMode.Random, teeNodes = new[] { new TeeNode { id = "blue", name = "Champion", color = "0000ff" } } };
		// Par cycles by i % 3, so holes 1 to 3 are par 4, 3 and 5 and nine holes total 36.
		int[] pars = { 4, 3, 5 };
		// Pin y is 300 × (i % 3 + 1), so 300, 600, 900, which the cards are expected to show as
		// 100, 200 and 300 yards.
		for (int i = 0; i < localScores.Length; i++)
			game.HoleSessions.Add(new HoleSession { PinId = "pin" + i, IsComplete = true, HoleDef = new HoleDef { id = "h" + i, holeData = new HoleDef.HoleDataDef { par = pars[i % 3] },
				teeDefs = new[] { new TeeDef { id = "blue" } }, renderObjects = new[] { new HoleDef.Position { id = "blue" }, new HoleDef.Position { id = "pin" + i, y = 300 * (i % 3 + 1) } } } });
		// Local player first, so playerGameSessions[0] is the local player and [1] is gus.
		game.AddPlayerGameSession(PlayerSession(PlayerLogic.CurrentPlayer, localScores));
		game.AddPlayerGameSession(PlayerSession(new Player { UserId = "gus-id", Username = "gus" }, remoteScores));
		game.ActivePlayer = PlayerLogic.CurrentPlayer;
		// Init takes no session, so the round reaches the panels only through this client session.
		ClientSession.instance.activeGameSession = game;
		return game;
	}

	private static PlayerGameSession PlayerSession(Player player, int[] scores)
	{
		PlayerGameSession session = new PlayerGameSession { Player = player, TeeId = "blue" };
		// Every hole is complete with two putts, so three holes total six putts.
		session.HoleSessions.AddRange(scores.Select(s => new PlayerHoleSession { IsComplete = true, Score = s, PuttCount = 2 }));
		return session;
	}

	private static UILabel[] Labels(int count)
	{
		return Enumerable.Range(0, count).Select(i => new GameObject("label" + i).AddComponent<UILabel>()).ToArray();
	}

	private static string[] Texts(UILabel[] labels)
	{
		return labels.Select(l => l.text).ToArray();
	}

	/// <summary>The prefab's parts the placeholder cannot give: the label rows and the stat rows under their category.</summary>
	private static MPRandom3PlayScoreCardPanel ScoreCardPanel()
	{
		MPRandom3PlayScoreCardPanel panel = Placeholder<MPRandom3PlayScoreCardPanel>();
		// Three columns, matching the three-hole rounds this panel is tested with.
		panel.holeNumberLabels = Labels(3);
		panel.parLabels = Labels(3);
		foreach (bool local in new[] { true, false })
		{
			MPRandom3PlayScoreCardPanel.PlayerScoreCardEntry entry = new MPRandom3PlayScoreCardPanel.PlayerScoreCardEntry { statNameLabel = Labels(1)[0], statFlagTexture = new GameObject().AddComponent<UITexture>(),
				teeNameLabel = Labels(1)[0], teeColorSprite = new GameObject().AddComponent<UISprite>(), outYardageLabel = Labels(1)[0], totalYardageLabel = Labels(1)[0], yardageLabels = Labels(3).ToList() };
			entry.holeScoreEntry = new GameObject().AddComponent<MultiplayerNineEntry>();
			entry.holeScoreEntry.playerName = Labels(1)[0];
			entry.holeScoreEntry.flagTexture = new GameObject().AddComponent<UITexture>();
			entry.holeScoreEntry.holeScoreLabels = Labels(3);
			entry.holeScoreEntry.frontScoreLabel = Labels(1)[0];
			entry.holeScoreEntry.totalScoreLabel = Labels(1)[0];
			if (local)
				panel.localPlayerScoreEntry = entry;
			else
				panel.remotePlayerScoreEntry = entry;
		}
		// Each category parent holds rows named after their stat, each row with two amount labels.
		foreach (string category in new[] { "ScoringParent", "PuttingParent" })
		{
			GameObject parent = new GameObject(category);
			parent.transform.parent = panel.statCatagloryListParent.transform;
			foreach (string stat in new[] { "Birdies", "CurrentScore", "TotalPutts" })
			{
				GameObject row = new GameObject(stat);
				row.transform.parent = parent.transform;
				row.AddComponent<MPStatCategoryEntry>().categoryAmountLabel = Labels(2);
			}
		}
		return panel;
	}

	private static string[] StatRow(MPRandom3PlayScoreCardPanel panel, string category, string stat)
	{
		// Single throws if the category is missing or duplicated; an inactive category returns
		// null, which is how a hidden tab is asserted.
		Transform parent = panel.statCatagloryListParent.transform.Cast<Transform>().Single(t => t.name == category);
		return parent.gameObject.activeSelf ? Texts(parent.Cast<Transform>().Single(t => t.name == stat).GetComponent<MPStatCategoryEntry>().categoryAmountLabel) : null;
	}

	[Fact]
	public void MultiplayerScorecardFillsBothPlayersAndCountsDownToCompletion()
	{
		// Local 4+3+6 = 13 and gus 5+2+5 = 12 against par 4+3+5 = 12; yardage 100+200+300 = 600.
		GameSession game = Round(new[] { 4, 3, 6 }, new[] { 5, 2, 5 });
		game.playerGameSessions[0].StrokePlayStats.Birdies = 0;
		game.playerGameSessions[1].StrokePlayStats.Birdies = 1;
		game.playerGameSessions[1].StrokePlayStats.TotalPutts = 5;
		game.IsComplete = true;
		MPRandom3PlayScoreCardPanel panel = ScoreCardPanel();
		panel.Init("Score", false);
		Assert.Equal(new[] { "1", "2", "3" }, Texts(panel.holeNumberLabels));
		Assert.Equal(new[] { "4", "3", "5" }, Texts(panel.parLabels));
		// The tee named Champion is expected to show as CHAMPIONSHIP TEE.
		Assert.Equal(("12", "CHAMPIONSHIP TEE"), (panel.outParLabel.text, panel.localPlayerScoreEntry.teeNameLabel.text));
		Assert.Equal(new[] { "100", "200", "300" }, panel.localPlayerScoreEntry.yardageLabels.Select(l => l.text));
		Assert.Equal("600", panel.remotePlayerScoreEntry.totalYardageLabel.text);
		Assert.Equal(("player1", "13", "gus", "12"), (panel.localPlayerScoreEntry.statNameLabel.text, panel.localPlayerScoreEntry.holeScoreEntry.totalScoreLabel.text,
			panel.remotePlayerScoreEntry.statNameLabel.text, panel.remotePlayerScoreEntry.holeScoreEntry.totalScoreLabel.text));

		panel.SetActivePanel("Stats");
		Assert.Equal(new[] { "0", "1" }, StatRow(panel, "ScoringParent", "Birdies"));
		Assert.Equal(new[] { "13", "12" }, StatRow(panel, "ScoringParent", "CurrentScore"));
		// Clicking the putting checkbox hides the scoring category and shows putting, where the
		// local player's unset putts read 0.
		UICamera.Notify(panel.statPuttingCheckbox.gameObject, "OnClick", null);
		Assert.Null(StatRow(panel, "ScoringParent", "Birdies"));
		Assert.Equal(new[] { "0", "5" }, StatRow(panel, "PuttingParent", "TotalPutts"));

		bool completed = false;
		panel.OnGameSessionComplete += () => completed = true;
		EngineLoop.Frame();
		Assert.True(panel.timerObject.activeSelf);
		// After one frame the completed game shows a countdown of 04 or 05 minutes.
		Assert.Matches("0[45]:[0-5][0-9]", panel.gameCompleteTimerLabel.text);
		// Moving the start five minutes back lets the next frame end the countdown, raise
		// OnGameSessionComplete and hide the timer.
		panel.gameSessionCompleteTimeStart = DateTime.Now.AddMinutes(-5);
		EngineLoop.Frame();
		Assert.True(completed);
		Assert.False(panel.timerObject.activeSelf);
	}

	[Fact]
	public void MultiplayerScoreTrackerAddsHolesAndJudgesTheFinalScores()
	{
		MultiplayerScoreTracker tracker = new MultiplayerScoreTracker();
		tracker.UpdateDistanceHoleSession(4, 100);
		tracker.UpdateDistanceHoleSession(3, 200);
		// Only complete holes count: 4 is added, the incomplete 9 is not.
		tracker.UpdateLocalScoreHoleSession(new PlayerHoleSession { IsComplete = true, Score = 4 });
		tracker.UpdateLocalScoreHoleSession(new PlayerHoleSession { IsComplete = false, Score = 9 });
		tracker.UpdateRemoteScoreHoleSession(new PlayerHoleSession { IsComplete = true, Score = 5 });
		// Par 4+3 = 7 and yardage 100+200 = 300.
		Assert.Equal((7, 300, 4, 5), (tracker.TotalPar, tracker.TotalYardage, tracker.localPlayerScore, tracker.remotePlayerScore));

		// Local 4 against remote 5 is a win, the lower score winning; 5 against 5 is a tie and not
		// a win.
		tracker.ScoreHoleSession(tracker.localPlayerScore, tracker.remotePlayerScore);
		Assert.Equal((4, 5, true, false), (tracker.TotalLocalPlayerScore, tracker.TotalRemotePlayerScore, tracker.IsWin, tracker.IsTie));
		tracker.ScoreHoleSession(5, 5);
		Assert.Equal((false, true), (tracker.IsWin, tracker.IsTie));
	}

	[Fact]
	public void StrokePlayScorecardListsEachHoleAndTheTotals()
	{
		Round(new[] { 4, 2, 6 }, new[] { 5, 3, 5 });
		StrokePlayScorecardEntry card = Placeholder<StrokePlayScorecardEntry>();
		card.Init(true);
		StrokePlayScoreEntry[] rows = card.entryTable.GetComponentsInChildren<StrokePlayScoreEntry>();
		Assert.Equal(new[] { "Hole 1", "Hole 2", "Hole 3" }, rows.Select(r => r.name));
		// Hole 2 is par 3 and scored 2, so its birdie marker shows; its pin y of 600 reads as 200
		// yards.
		Assert.Equal(("2", "200", "3", "2", true), (rows[1].holeNumber.text, rows[1].yardage.text, rows[1].par.text, rows[1].score.text, rows[1].birdie.gameObject.activeSelf));
		StrokePlayScoreEntry total = card.totalScoreLocator.GetComponentInChildren<StrokePlayScoreEntry>();
		// Totals: score 4+2+6 = 12, par 12, yardage 600 and putts 3 × 2 = 6.
		Assert.Equal(("12", "12", "600", "6"), (total.score.text, total.par.text, total.yardage.text, total.putts.text));
		Assert.Equal(("player1", 12, false), (card.playerName.text, card.TotalScore, card.battleSection.activeSelf));
		Assert.StartsWith("Champion (", card.teeName.text);
	}

	[Fact]
	public void StatCardsShowTheRoundStatsOfOneOrBothPlayers()
	{
		GameSession game = Round(new[] { 4, 2, 6 }, new[] { 5, 3, 5 });
		StrokePlayStats local = game.playerGameSessions[0].StrokePlayStats, remote = game.playerGameSessions[1].StrokePlayStats;
		local.Birdies = 1;
		local.DrivingAccuracyRatio = 0.5f;
		local.AverageDrivingDistance = 750;
		local.TotalPutts = 6;
		local.MaxMadePuttDistance = 12;
		local.AverageApproachDistance = 30;
		remote.Birdies = 2;
		remote.DrivingAccuracyRatio = 0.25f;
		remote.TotalPutts = 5;

		StrokePlayScoreCardScoringSinglePlayerEntry scoring = Placeholder<StrokePlayScoreCardScoringSinglePlayerEntry>();
		scoring.Init();
		StrokePlayScoreCardDrivingSinglePlayerEntry driving = Placeholder<StrokePlayScoreCardDrivingSinglePlayerEntry>();
		driving.Init();
		StrokePlayScoreCardPuttingSinglePlayerEntry putting = Placeholder<StrokePlayScoreCardPuttingSinglePlayerEntry>();
		putting.Init();
		StrokePlayScoreCardApproachChipSinglePlayerEntry approach = Placeholder<StrokePlayScoreCardApproachChipSinglePlayerEntry>();
		approach.Init();
		// Single-player cards: ratio 0.5 as 50%, driving distance 750 as 250.0 yards, putt 12 as
		// 12.0 feet, approach 30 as 10.0 yards.
		Assert.Equal(new[] { "1", "12", "50%", "250.0 " + GolfStrings.YDS, "6", "12.0 " + GolfStrings.FT, "10.0 " + GolfStrings.YDS },
			new[] { scoring.birdies, scoring.score, driving.accuracy, driving.average, putting.totalPutts, putting.longestPut, approach.averageDistance }.Select(e => e.categoryAmountLabel.text));

		StrokePlayScoreCardScoringMultiPlayerEntry scoringBoth = Placeholder<StrokePlayScoreCardScoringMultiPlayerEntry>();
		StrokePlayScoreCardDrivingMultiPlayerEntry drivingBoth = Placeholder<StrokePlayScoreCardDrivingMultiPlayerEntry>();
		StrokePlayScoreCardPuttingMultiPlayerEntry puttingBoth = Placeholder<StrokePlayScoreCardPuttingMultiPlayerEntry>();
		StrokePlayScoreCardApproachChipMultiPlayerEntry approachBoth = Placeholder<StrokePlayScoreCardApproachChipMultiPlayerEntry>();
		MPStatCategoryEntry[] rows = { scoringBoth.birdies, scoringBoth.currentScore, drivingBoth.accuracy, puttingBoth.totalPuts, approachBoth.averageDistance };
		// Placeholder leaves these rows without labels, so each gets two, read back joined by |.
		foreach (MPStatCategoryEntry row in rows)
			row.categoryAmountLabel = Labels(2);
		scoringBoth.Init();
		drivingBoth.Init();
		puttingBoth.Init();
		approachBoth.Init();
		// Multi-player cards: birdies 1 and 2, current score 0 for both, accuracy 50% and 25%,
		// putts 6 and 5, and approach 30 shown as 30.0 feet.
		Assert.Equal(new[] { "1|2", "0|0", "50%|25%", "6|5", "30.0 " + GolfStrings.FT + "|0.0 " + GolfStrings.FT }, rows.Select(r => string.Join("|", Texts(r.categoryAmountLabel))));
	}

	[Fact]
	public void SkillChallengeScorecardListsThePlayedHolesInHundredths()
	{
		// Skill-challenge scores are in hundredths: 1250 shows as 12.5 and 900 as 9.
		GameSession game = Round(new[] { 1250, 900, 0 }, new[] { 0, 0, 0 });
		game.ActivePlayerGameSession.HoleSessions[0].Distance = 1234;
		game.ActivePlayerGameSession.HoleSessions[1].Penalty = 50;
		// The incomplete third hole gets no row.
		game.ActivePlayerGameSession.HoleSessions[2].IsComplete = false;
		SkillChallengeScorecardEntry card = Placeholder<SkillChallengeScorecardEntry>();
		card.Init(true);
		SkillChallengeScoreEntry[] rows = card.entryGrid.GetComponentsInChildren<SkillChallengeScoreEntry>();
		Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.name));
		Assert.Equal(("12.34", "12.5", "0.5"), (rows[0].distance.text, rows[0].score.text, rows[1].penalty.text));
		// Total score 12.5 + 9 = 21.5, penalty 50 as 0.5 and distance 1234 as 12.34, only hole 1
		// having a distance.
		Assert.Equal(("12.34", "0.5", "21.5", "player1", "Champion"), (card.totalDistance.text, card.totalPenalty.text, card.totalScore.text, card.playerName.text, card.teeName.text));
	}

	[Fact]
	public void EighteenHolesGetOutAndInSubtotalsAndABackNineCountsAsIn()
	{
		// Eighteen holes of 4 over pars cycling 4, 3, 5: each nine totals par 36 and 1800 yards.
		int[] scores = Enumerable.Repeat(4, 18).ToArray();
		GameSession game = Round(scores, scores);
		game.courseMode = CourseMode.Full;
		// Hole 18 is left unplayed with score 0, so its row shows an empty score.
		game.HoleSessions[17].IsComplete = game.ActivePlayerGameSession.HoleSessions[17].IsComplete = false;
		game.ActivePlayerGameSession.HoleSessions[17].Score = 0;
		StrokePlayScorecardEntry card = Placeholder<StrokePlayScorecardEntry>();
		card.Init(true);
		string[] rows = card.entryTable.GetComponentsInChildren<StrokePlayScoreEntry>().Select(r => r.holeNumber.text + " " + r.score.text + "/" + r.par.text + " " + r.yardage.text).ToArray();
		string outRow = StringTable.GetExpandedString("OUT"), inRow = StringTable.GetExpandedString("IN");
		// Eighteen hole rows plus OUT after hole 9 and IN after hole 18.
		Assert.Equal(20, rows.Length);
		// IN counts eight played holes, 8 × 4 = 32, against the full par 36; hole 18 is par 5 at
		// 300 yards.
		Assert.Equal(new[] { outRow + " 36/36 1800", "18 /5 300", inRow + " 32/36 1800" }, new[] { rows[9], rows[18], rows[19] });

		// In back mode with nine holes left, the only subtotal row is IN, not OUT.
		game.courseMode = CourseMode.Back;
		game.HoleSessions.RemoveRange(9, 9);
		card = Placeholder<StrokePlayScorecardEntry>();
		card.Init(true);
		Assert.Equal(inRow + " 36/36 1800", card.entryTable.GetComponentsInChildren<StrokePlayScoreEntry>().Select(r => r.holeNumber.text + " " + r.score.text + "/" + r.par.text + " " + r.yardage.text).Last());
	}
}
