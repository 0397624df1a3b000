/*
 * Tests for the end-of-round experience panel. RoundEarning sets up the round's stats and the
 * player's updated profile, and NewLevel queues the server's level-up events. Each test then
 * builds the panel, calls Init, and runs frames until the panel's end state shows. It then checks
 * the tallied entries, the level labels and the progress bar. The tests show that level-ups play
 * as the tally passes each level floor, and that the video entry and buttons depend on ads config
 * and the reward passed in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ExperiencePointsTests : EngineTest
{
	public ExperiencePointsTests()
	{
		Boot();
		LogIn();
	}

	/// <summary>
	/// A three-hole round that began at level 2 (1000 to 1400 XP) with 1200 XP and earned the given
	/// completion, hit-ball and award XP; the profile after it holds the new experience and level
	/// (level 3 from 1400 XP, level 4 from 2000 to 2600).
	/// </summary>
	private static void RoundEarning(int completion, int hitBalls, int awards)
	{
		// The starting stats go into the session, while PlayerLogic.CurrentPlayer is changed below
		// to the end-of-round values, so the panel has both a before and an after profile.
		Player before = new Player { UserId = PlayerLogic.CurrentPlayer.UserId, Level = 2, Experience = 1200, ExperienceRequiredThisLevel = 1000, ExperienceRequiredNextLevel = 1400 };
		GameSession game = new GameSession { courseMode = CourseMode.Random };
		for (int i = 0; i < 3; i++)
			game.HoleSessions.Add(new HoleSession());
		PlayerGameSession session = new PlayerGameSession { Player = before };
		session.ExperiencePointStats.Completion = completion;
		session.ExperiencePointStats.HitBalls = hitBalls;
		session.ExperiencePointStats.Awards = awards;
		game.AddPlayerGameSession(session);
		ClientSession.instance.activeGameSession = game;
		// The logged-in player object itself is overwritten, not a copy.
		Player after = PlayerLogic.CurrentPlayer;
		after.Experience = 1200 + completion + hitBalls + awards;
		// The level floors are indexed from level 2: bounds[Level - 2] is the current level's
		// floor and bounds[Level - 1] is the next one.
		int[] bounds = { 1000, 1400, 2000, 2600 };
		// For example, earning 200 + 100 + 50 gives 1550 XP, which is level 3 with bounds 1400 and
		// 2000. Earning 300 + 700 gives 2200 XP, which is level 4 with bounds 2000 and 2600.
		after.Level = after.Experience >= 2000 ? 4 : after.Experience >= 1400 ? 3 : 2;
		(after.ExperienceRequiredThisLevel, after.ExperienceRequiredNextLevel) = (bounds[after.Level - 2], bounds[after.Level - 1]);
	}

	/// <summary>The game server's NewLevel event for the player, fetched by the session's next poll.</summary>
	private static void NewLevel(int level, int experience, int thisLevel, int nextLevel)
	{
		StandIns.GameServer.QueueEvent("player1", "NewLevel", $"Level=\"{level}\" Experience=\"{experience}\" ExperienceRequiredThisLevel=\"{thisLevel}\" ExperienceRequiredNextLevel=\"{nextLevel}\"");
	}

	private static ExperiencePointsPanel Panel()
	{
		return Prefab<ExperiencePointsPanel>("Prefabs/Panels/ExperiencePointsPanel");
	}

	private static ExperiencePointsEntry[] Entries(ExperiencePointsPanel panel)
	{
		return panel.experiencePointsEntryGrid.GetComponentsInChildren<ExperiencePointsEntry>();
	}

	[Fact]
	public void ResultsListTheAwardsTallyTheBarPlayTheLevelUpAndShowTheButtons()
	{
		// Ads are enabled and an XpReward is passed, so the panel offers the video button and the
		// empty video-reward entry at the end.
		MobileConfigRepository.instance.MobileConfigVars.unityAds = new MobileConfigVars.UnityAds { isEnabled = true };
		RoundEarning(200, 100, 50);
		NewLevel(3, 1550, 1400, 2000);
		ExperiencePointsPanel panel = Panel();
		panel.Init(new[] { new GetStatsInGameRequest.ExperiencePointAwardLevels { AwardId = "longDrive", AwardLevel = 2, Xp = 50 } }, 350, new XpReward());
		// The buttons are hidden right after Init, because the tally plays out over later frames.
		Assert.False(panel.buttonTable.gameObject.activeSelf);

		// The buttons appearing marks the end of the tally and level-up sequence.
		RunUntil(() => panel.buttonTable.gameObject.activeSelf);
		// The entries are the award, then completion, then hit balls, then the 350 total, then the
		// blank video-reward entry.
		Assert.Equal(new[] { "+50", "+200", "+100", "+350", "" }, Entries(panel).Select(e => e.amountLabel.text));
		// The expected "+ 250" matches the 50 award plus the 200 completion that carry 1200 past
		// the 1400 floor.
		Assert.Equal(("+ 250", "3", "4", "1550 / 2000"), (panel.finalLevelXpLabel.text, panel.currentLevelLabel.text, panel.nextLevelLabel.text, panel.progressLabel.text));
		// 0.25 = (1550 − 1400) / (2000 − 1400).
		Assert.Equal(0.25f, panel.levelUpProgressBar.value, 3);
		Assert.True(panel.continueButton.gameObject.activeSelf && panel.videoButton.gameObject.activeSelf && !panel.skipButton.gameObject.activeSelf);
		Assert.True(Entries(panel).Last().videoRewardVisual.activeSelf);
		// Only one NewLevel event was queued, so exactly one level message is expected.
		Assert.Equal(3, ClientSession.instance.newLevelMessages.Single().Level);
	}

	[Fact]
	public void WithoutALevelUpOrVideoASkippedTallyEndsWithTheBarAndScrollsWithinTheEntries()
	{
		RoundEarning(100, 0, 0);
		ExperiencePointsPanel panel = Panel();
		// No awards, no level-up event and a null reward mean no video entry and no video button.
		panel.Init(new GetStatsInGameRequest.ExperiencePointAwardLevels[0], 100, null);
		// With skipAnimation set, the tally still has to end with the bar and buttons in their
		// final state.
		panel.skipAnimation = true;
		RunUntil(() => panel.buttonTable.gameObject.activeSelf);
		Assert.Equal(new[] { "+100", "+100" }, Entries(panel).Select(e => e.amountLabel.text));
		// 1200 + 100 = 1300 stays below the 1400 floor, so the level-up label stays hidden.
		Assert.Equal(("1300 / 1400", false, false), (panel.progressLabel.text, panel.finalLevelXpLabel.gameObject.activeSelf, panel.videoButton.gameObject.activeSelf));
		// 0.75 = (1300 − 1000) / (1400 − 1000).
		Assert.Equal(0.75f, panel.levelUpProgressBar.value, 3);

		// With two entries the list can scroll one step, and it starts with right scrolling off.
		Assert.False(panel.scrollRightButton.isEnabled);
		panel.ScrollEntryList(panel.scrollLeftButton.gameObject);
		Assert.Equal((false, true), (panel.scrollLeftButton.isEnabled, panel.scrollRightButton.isEnabled));
		// A second left scroll at the limit changes nothing, and one right scroll then restores
		// the starting button states.
		panel.ScrollEntryList(panel.scrollLeftButton.gameObject);
		panel.ScrollEntryList(panel.scrollRightButton.gameObject);
		Assert.Equal((true, false), (panel.scrollLeftButton.isEnabled, panel.scrollRightButton.isEnabled));
	}

	[Fact]
	public void TwoLevelsInOneRoundArePlayedInTurnAsTheTallyReachesThem()
	{
		RoundEarning(300, 700, 0);
		// Both events are queued before Init, yet the test expects them to play one at a time as
		// the tally reaches 1400 and then 2000.
		NewLevel(3, 2200, 1400, 2000);
		NewLevel(4, 2200, 2000, 2600);
		ExperiencePointsPanel panel = Panel();
		panel.Init(new GetStatsInGameRequest.ExperiencePointAwardLevels[0], 1000, null);
		// The first level-up shows "+ 300", which is the completion XP that takes 1200 past 1400.
		RunUntil(() => panel.finalLevelXpLabel.gameObject.activeSelf);
		Assert.Equal("+ 300", panel.finalLevelXpLabel.text);
		RunUntil(() => panel.buttonTable.gameObject.activeSelf);
		// The second level-up shows "+ 700", which is the hit-ball XP that takes the tally past
		// 2000, matching the XP tallied since the previous level-up.
		Assert.Equal(("+ 700", "4", "5", "2200 / 2600"), (panel.finalLevelXpLabel.text, panel.currentLevelLabel.text, panel.nextLevelLabel.text, panel.progressLabel.text));
		// 1/3 = (2200 − 2000) / (2600 − 2000).
		Assert.Equal(1f / 3f, panel.levelUpProgressBar.value, 3);
	}
}
