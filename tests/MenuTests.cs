using System.Collections.Generic;
using System.Linq;
using com.evritix.golfinunityplugin;
using UnityEngine;
using UnityEngine.SceneManagement;
using TORRIFEN.DAO.ProShop;
using Xunit;

public class MenuTests : EngineTest
{
	/// <summary>Starts the game and logs player1 in, up to the loaded home menu.</summary>
	private static TopHomeMenuCommand BootToHome()
	{
		Boot();
		return LogInToHome();
	}

	[Fact]
	public void AfterLogInTheMenuLoadsTheSceneProfileHomeAndFooter()
	{
		TopHomeMenuCommand home = BootToHome();
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Equal("player1", PlayerLogic.CurrentPlayer.Username);
		Assert.NotNull(Find<TopHomeMenuPanel>());
		Assert.NotNull(Find<TopFooterNavPanel>());
		Assert.False(home.isSuspended);
	}

	[Fact]
	public void FooterButtonsRunTheirCommandsAndComeBackHome()
	{
		TopHomeMenuCommand home = BootToHome();
		// The watch is created after home loads so it only records commands started by the clicks
		// and links below.
		CommandWatch watch = CommandWatch.Start();
		TopFooterNavPanel footer = Find<TopFooterNavPanel>();
		foreach (var (button, command) in new (UIButton, System.Type)[] {
			(footer.buttonProShop, typeof(TopShopCommand)),
			(footer.buttonFriends, typeof(FriendsCommand)),
			(footer.buttonDailyBonus, typeof(SpinsAndScratchersCommand)),
			(footer.buttonCountryClubs, typeof(CountryClubCommand)),
			(footer.buttonFreeCredits, typeof(EarnCreditsCommand)) })
		{
			watch.seen.Clear();
			// UICamera.Notify sends the same OnClick message a real tap would.
			UICamera.Notify(button.gameObject, "OnClick", null);
			// Waiting for the suspend first keeps the next wait from passing before the command
			// has even started.
			RunUntil(() => home.isSuspended);
			// A command may start and finish between RunUntil checks, so whether it ran is checked
			// through the watch instead.
			RunUntil(() => !home.isSuspended && !Object.FindObjectsOfType<BaseCommand>().Any(c => c.GetType() == command));
			Assert.Contains(command, watch.seen);
		}
	}

	[Fact]
	public void DeepLinksRunTheirCommandsAndComeBackHome()
	{
		TopHomeMenuCommand home = BootToHome();
		CommandWatch watch = CommandWatch.Start();
		foreach (var (link, command) in new (DeepLink, System.Type)[] {
			(new ShowProfileDeepLink(), typeof(ShowProfileCommand)),
			(new InvitesDeepLink(), typeof(InvitesCommand)),
			(new TournamentHomeDeepLink(TournamentHomeCommand.ReturnPanel.Home, TournamentHomeCommand.DeepLink.None, false), typeof(TournamentHomeCommand)),
			(new BattleDeepLink(), typeof(BattleCommand)),
			(new SponsorshipDeepLink(), typeof(SponsorshipCommand)),
			(new LevelUpDeepLink(), typeof(LevelAndTierUpCommand)),
			(new CountryClubLevelUpDeepLink(), typeof(CountryClubLevelUpCommand)),
			(new SaveAccountDeepLink(), typeof(SaveAccountPromptCommand)),
			(new CreateMPGameDeepLink(false, CreateMPGameDeepLink.ExitLink.Home), typeof(CreateMPGameCommand)) })
		{
			watch.seen.Clear();
			HeaderCommand.instance.onButtonPushed(link);
			// This is checked right away with no frames run, because the deep link suspends home
			// within the onButtonPushed call.
			Assert.True(home.isSuspended);
			RunUntil(() => !home.isSuspended && !Object.FindObjectsOfType<BaseCommand>().Any(c => c.GetType() == command));
			Assert.Contains(command, watch.seen);
		}
	}

	[Fact]
	public void PlayMenuShowsTheCardsAndACardClickIsActedOn()
	{
		TopHomeMenuCommand home = BootToHome();
		UICamera.Notify(Find<TopHomeMenuPanel>().playButton, "OnClick", null);
		RunUntil(() => Find<TopMenuPlayPanel>() != null && Find<TopMenuPlayPanel>().entries.Count > 0);
		TopMenuPlayPanel panel = Find<TopMenuPlayPanel>();
		// The panel's cards must match TopMenuLogic.MobilePlayModes in the same order.
		Assert.Equal(TopMenuLogic.MobilePlayModes().Select(p => p.mode), panel.entries.Select(e => e.mode));
		TopMenuPlayCommand play = Find<TopMenuPlayCommand>();
		TopMenuPlayCommand.Result result = TopMenuPlayCommand.Result.Nothing;
		// OnComplete delivers the result when the command finishes.
		play.OnComplete += c => result = ((TopMenuPlayCommand)c).result;
		UICamera.Notify(panel.entries.First(e => e.mode == TopMenuPlayEntry.Mode.PlayFriends).gameObject, "OnClick", null);
		RunUntil(() => result != TopMenuPlayCommand.Result.Nothing);
		Assert.Equal(TopMenuPlayCommand.Result.PlayFriends, result);
		// After the first play command completes, a different play command and its panel must come
		// up.
		RunUntil(() => Find<TopMenuPlayCommand>() != null && Find<TopMenuPlayCommand>() != play && Find<TopMenuPlayPanel>() != null);
		ApplicationEventManager.OnBackKey();
		RunUntil(() => !home.isSuspended && Find<TopMenuPlayCommand>() == null);
	}

	/// <summary>Notes the commands running at the end of each frame's coroutines, before that frame's destroys.</summary>
	private class CommandWatch : MonoBehaviour
	{
		public readonly HashSet<System.Type> seen = new HashSet<System.Type>();

		/// <summary>A watch that outlives scene loads.</summary>
		public static CommandWatch Start()
		{
			CommandWatch watch = new GameObject("watch").AddComponent<CommandWatch>();
			// DontDestroyOnLoad keeps the watch alive when a command loads another scene, so its
			// record survives.
			DontDestroyOnLoad(watch);
			return watch;
		}

		private void LateUpdate()
		{
			// Destroy takes effect after the frame's updates, so commands finishing in this frame
			// are still found.
			foreach (BaseCommand command in FindObjectsOfType<BaseCommand>())
				seen.Add(command.GetType());
		}
	}

	[Fact]
	public void EachPlayMenuCardClickedByNumberAsTheExampleDoesRunsItsCommand()
	{
		TopHomeMenuCommand home = BootToHome();
		CommandWatch watch = CommandWatch.Start();
		var commands = new Dictionary<TopMenuPlayEntry.Mode, System.Type> {
			[TopMenuPlayEntry.Mode.HeadToHead] = typeof(CreateMPGameCommand),
			[TopMenuPlayEntry.Mode.Tournaments] = typeof(TournamentHomeCommand),
			[TopMenuPlayEntry.Mode.Courses] = typeof(GameSelectionCommand),
			[TopMenuPlayEntry.Mode.PlayFriends] = typeof(CreateMPGameCommand),
			[TopMenuPlayEntry.Mode.PlayJalleVia] = typeof(CreateJalleViaGameCommand),
			[TopMenuPlayEntry.Mode.TORRIFENPuttPractice] = typeof(GameSelectionCommand),
			[TopMenuPlayEntry.Mode.SwingTraining] = typeof(PlayFTECommand) };
		var reached = new List<TopMenuPlayEntry.Mode>();
		GameObject[] named;
		// n counts the cards clicked so far. Each pass reopens the play menu and looks the objects
		// up again, because the earlier ones may have been replaced. The loop ends once n reaches
		// the number of matching objects.
		int n = 0;
		do
		{
			n++;
			UICamera.Notify(Find<TopHomeMenuPanel>().playButton, "OnClick", null);
			RunUntil(() => Find<TopMenuPlayPanel>() != null && Find<TopMenuPlayPanel>().entries.Count > 0);
			// The example's "click roomEntryPrefab N": the Nth active object of the name, each scene root in turn, then its children.
			named = Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).SelectMany(t => t.GetComponentsInChildren<Transform>()).Where(t => t.name == "roomEntryPrefab").Select(t => t.gameObject).ToArray();
			// The Nth object may not be a card. It is still clicked, but no command is expected
			// for it.
			TopMenuPlayEntry card = named[n - 1].GetComponents<TopMenuPlayEntry>().FirstOrDefault();
			watch.seen.Clear();
			UICamera.Notify(named[n - 1], "OnClick", null);
			if (card != null)
			{
				RunUntil(() => watch.seen.Contains(commands[card.mode]));
				reached.Add(card.mode);
			}
			// The `home &&` check uses Unity's null check, so a destroyed home command ends the
			// loop. Up to ten back presses, with 30 frames after each, are allowed for home to
			// resume.
			for (int presses = 0; home && home.isSuspended; presses++)
			{
				Assert.True(presses < 10, "home did not come back");
				ApplicationEventManager.OnBackKey();
				EngineLoop.Frames(30);
			}
		}
		while (n < named.Length);
		// The cards reached must match the play modes in both number and order.
		Assert.Equal(TopMenuLogic.MobilePlayModes().Select(p => p.mode), reached);
	}

	[Fact]
	public void HeaderBackButtonLeavesThePlayMenuForHome()
	{
		TopHomeMenuCommand home = BootToHome();
		UICamera.Notify(Find<TopHomeMenuPanel>().playButton, "OnClick", null);
		RunUntil(() => Find<HeaderPanelSubMenus>() != null && home.isSuspended);
		// The header shows the play menu's expanded title while the play menu is up.
		Assert.Equal(StringTable.GetExpandedString("PlayMenu.Header"), Find<HeaderPanelSubMenus>().headerLabel.text);
		UICamera.Notify(Find<HeaderPanelSubMenus>().backButton.gameObject, "OnClick", null);
		RunUntil(() => !home.isSuspended && Find<TopMenuPlayCommand>() == null && Find<HeaderPanelSubMenus>() == null);
		Assert.NotNull(Find<TopHomeMenuPanel>());
	}

	[Fact]
	public void AnUrgentMessageSuspendsHomeAndTheHeaderAndResumesBoth()
	{
		TopHomeMenuCommand home = BootToHome();
		// The event has no attributes, and its arrival is enough to suspend home.
		StandIns.GameServer.QueueEvent("player1", "NewUrgentMessage", "");
		RunUntil(() => home.isSuspended);
		RunUntil(() => !home.isSuspended);
		// Home must resume and the header must not be left suspended.
		Assert.False(HeaderCommand.instance.isSuspended);
	}

	[Fact]
	public void ProgressionSyncClearsOnlyTheKeysTheServerEchoes()
	{
		BootToHome();
		PlayerPrefs.SetInt(PlayerPrefsKey.MenuFTETip, 1);
		PlayerPrefs.SetInt("other.step", 1);
		// RunToEnd runs the sync command with both keys to completion before the prefs are
		// checked.
		RunToEnd(SetPlayerMobileProgressionCommand.Create(null, new[] { PlayerPrefsKey.MenuFTETip, "other.step" }));
		// The MenuFTETip pref is deleted, but PlayerProgression still reports the step as
		// complete. other.step keeps its value.
		Assert.False(PlayerPrefs.HasKey(PlayerPrefsKey.MenuFTETip));
		Assert.True(PlayerProgression.GetCompleted(PlayerPrefsKey.MenuFTETip));
		Assert.Equal(1, PlayerPrefs.GetInt("other.step"));
	}

	[Fact]
	public void HomeBillboardsFillFromTheRepliesAndHandOnTheirLinks()
	{
		TopHomeMenuCommand home = BootToHome();
		// The wait lasts until both the special billboard's promo asset and the flash-sales card
		// have arrived.
		RunUntil(() => Find<SpecialBillboardCommand>().promoAsset != null && Find<FlashSalesBundleBillboardEntry>() != null);
		Assert.Equal(PromoType.ProShop_Category, Find<SpecialBillboardCommand>().promoAsset.type);
		Assert.Equal("Pro Driver", Find<RecommendedItemBillboardEntry>().itemName.text);
		Assert.NotNull(Find<JoinCountryClubBillboardEntry>());
		// No swing device is placed here, so the Skytrak card is absent. The level-5 test below
		// places one.
		Assert.Null(Find<SkytrakBillboardEntry>());

		UICamera.Notify(Find<SpecialBillboardEntry>().button.gameObject, "OnClick", null);
		RunUntil(() => home.isSuspended);
		// The click records the linked-promo deep link for the pro shop before home resumes.
		Assert.Equal(ProShopLogic.DeepLink.LinkedPromoAsset, ProShopLogic.deepLink);
		RunUntil(() => !home.isSuspended);

		UICamera.Notify(Find<JoinCountryClubBillboardEntry>().button.gameObject, "OnClick", null);
		// Either signal shows the click was handled, and home must resume afterwards.
		RunUntil(() => Object.FindObjectsOfType<CountryClubCommand>().Length > 0 || home.isSuspended);
		RunUntil(() => !home.isSuspended);
	}

	[Fact]
	public void TurfWarBillboardShowsTheClubsTurfWarAndOpensItsTab()
	{
		Boot();
		LogInToHome("player2", "birdie");
		TurfWarBillboardEntry billboard = Find<TurfWarBillboardEntry>();
		// player2's country club has a turf war, so the billboard shows its event timer.
		Assert.True(billboard.eventTimerParent.activeSelf);
		UICamera.Notify(billboard.button.gameObject, "OnClick", null);
		RunUntil(() => Find<CountryClubCommand>() != null);
		Assert.Equal(CountryClubCommand.InitDisplay.Turfwar, Find<CountryClubCommand>().initDisplay);
	}

	[Fact]
	public void HomeCardsFollowTheLevelAndHandOnTheirLinksEachTimeHomeShows()
	{
		StandIns.GameServer.users["player1"] = new StandIns.GameServer.UserState { level = 5 };
		PlayerPrefs.SetString("SwingDevice", "Evritix");
		// The placed device and the SwingDevice pref are set so the Skytrak card appears. The
		// device is cleared in finally so later tests start without one.
		PluginMain.PlaceDevice(new PluginMain.Device());
		try
		{
			TopHomeMenuCommand home = BootToHome();
			Assert.Equal(StringTable.GetString("levelUpPanel.bundlediscount"), Find<LevelUpBundleHomeBillboardEntry>().titleLabel.text);

			RunUntil(() => Find<SkytrakBillboardEntry>() != null);
			UICamera.Notify(Find<SkytrakBillboardEntry>().playButton.gameObject, "OnClick", null);
			RunUntil(() => Find<TopMenuPlayCommand>() != null);
			ApplicationEventManager.OnBackKey();
			RunUntil(() => !home.isSuspended && Find<TopMenuPlayCommand>() == null);

			FlashSalesBundleBillboardEntry card = null;
			for (int tap = 0; tap < 2; tap++)
			{
				// Each pass waits for a new card instance, which shows the card is rebuilt every
				// time home comes back.
				RunUntil(() => Find<FlashSalesBundleBillboardEntry>() != null && Find<FlashSalesBundleBillboardEntry>() != card);
				card = Find<FlashSalesBundleBillboardEntry>();
				UICamera.Notify(card.button.gameObject, "OnClick", null);
				RunUntil(() => home.isSuspended);
				RunUntil(() => !home.isSuspended);
			}
		}
		finally
		{
			PluginMain.PlaceDevice(null);
		}
	}

	[Fact]
	public void PromoBundleSlotFollowsTheJoinDateWhileProductsAreForSale()
	{
		BootToHome();
		// The promo bundle checks only hold once the products are available.
		RunUntil(() => PurchaseLogic.AreProductsAvailable());
		Player player = PlayerLogic.CurrentPlayer;
		MobileConfigVars.PromoBundles.TimeSlot[] slots = MobileConfigRepository.instance.MobileConfigVars.promoBundles.timeSlots.ToArray();
		// A player who has just joined falls in the first slot, which ends two days after
		// MemberSince.
		Assert.Same(slots[0], PromoBundleLogic.ActivePromoBundle());
		Assert.Equal(player.MemberSince.AddDays(2), PromoBundleLogic.PromoBundleEndTime(slots[0]));

		player.MemberSince = System.DateTime.UtcNow.AddDays(-3);
		// Three days after joining matches no slot, so there is no active bundle.
		Assert.Null(PromoBundleLogic.ActivePromoBundle());
		player.MemberSince = System.DateTime.UtcNow.AddDays(-8);
		// Eight days after joining falls in the third slot, which ends ten days after MemberSince.
		Assert.Same(slots[2], PromoBundleLogic.ActivePromoBundle());
		Assert.Equal(player.MemberSince.AddDays(10), PromoBundleLogic.PromoBundleEndTime(slots[2]));
	}
}
