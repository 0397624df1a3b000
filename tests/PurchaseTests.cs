/*
 * Runs the in-app purchase path end to end: PurchaseManager buys through GoogleIAB, whose
 * storePays flag decides whether the store takes payment, and StandIns.GameServer shows which
 * requests were sent and what credits were granted. Each test starts from a booted, logged-in game
 * whose product list has arrived, and results are caught through the static onPurchaseComplete
 * event. Request counts taken before an action let assertions look only at requests sent after it.
 */
using System;
using System.Linq;
using Prime31;
using TORRIFEN.DAO.ProShop;
using UnityEngine;
using Xunit;

public class PurchaseTests : EngineTest
{
	/// <summary>
	/// Last result passed to the handler AwaitResult subscribes; null while waiting.
	/// </summary>
	private PurchaseManager.PurchaseResult result;

	public PurchaseTests()
	{
		StartAndLogIn();
	}

	private static void StartAndLogIn()
	{
		Boot();
		FrontEndCommand.SetLogin("player1", "golf123");
		// Waits until the manager exists and has received the platform product list, which the
		// tests need before buying.
		RunUntil(() => PurchaseManager.instance != null && PurchaseManager.instance.CurrentState == PurchaseManager.ProductListState.ReceivedPlatformProductList);
	}

	/// <summary>Runs frames from the start until the purchase manager reports a result.</summary>
	private void AwaitResult(Action start)
	{
		result = null;
		Action<PurchaseManager.PurchaseResult> onComplete = r => result = r;
		PurchaseManager.onPurchaseComplete += onComplete;
		start();
		RunUntil(() => result != null);
		// The event is static, so the handler is removed to keep it from catching results of later
		// tests.
		PurchaseManager.onPurchaseComplete -= onComplete;
	}

	[Fact]
	public void PurchaseFailsUnpaidAndIsConfirmedByTheServersEventWhenTheStorePays()
	{
		// With storePays not yet set the store takes no payment, so the result is a failure and no
		// progress dialog stays up.
		AwaitResult(() => PurchaseManager.instance.PurchaseProduct("com.torrifen.golf.credits100"));
		Assert.Equal(PurchaseManager.StatusEnum.PURCHASE_FAILED, result.resultStatus);
		Assert.Null(EtceteraAndroid.progressDialogTitle);
		int credits = StandIns.GameServer.users["player1"].credits;
		int sent = StandIns.GameServer.received.Count;

		GoogleIAB.storePays = true;
		AwaitResult(() => PurchaseManager.instance.PurchaseProduct("com.torrifen.golf.credits100"));
		Assert.Equal(PurchaseManager.StatusEnum.PURCHASE_SUCCESS, result.resultStatus);
		Assert.Equal("100 TORRIFEN Credits", result.resultText);
		Assert.Equal(credits + 100, StandIns.GameServer.users["player1"].credits);
		// A GetEvents request must appear among those sent after the first purchase, the credits
		// being confirmed through it.
		Assert.Contains(StandIns.GameServer.received.Skip(sent), r => r.Contains("op=GetEvents"));
		Assert.Null(EtceteraAndroid.progressDialogTitle);
	}

	[Fact]
	public void APaidPurchaseLeftUnconfirmedIsSentAgainAtTheNextStartAndAwardedOnce()
	{
		// Falls back to 0 credits when the server has no record for player1.
		int credits = StandIns.GameServer.users.TryGetValue("player1", out StandIns.GameServer.UserState state) ? state.credits : 0;
		GoogleIAB.storePays = true;
		int sent = StandIns.GameServer.received.Count;
		PurchaseManager.instance.PurchaseProduct("com.torrifen.golf.credits550");
		// Stops as soon as the transaction request reaches the server, then tears the session
		// down, so the result has to come from the next start.
		RunUntil(() => StandIns.GameServer.received.Skip(sent).Any(r => r.Contains("op=ContinueInAppTransaction")));

		EngineLoop.Reset();
		GoogleIAB.Reset();
		SessionLogic.HandleLogout();
		sent = StandIns.GameServer.received.Count;
		// Startup runs inside AwaitResult so the handler is subscribed before the pending purchase
		// is sent again; credits rising by exactly 550 shows it was awarded once.
		AwaitResult(StartAndLogIn);
		Assert.Equal(PurchaseManager.StatusEnum.PURCHASE_SUCCESS, result.resultStatus);
		Assert.Equal("550 TORRIFEN Credits", result.resultText);
		Assert.Contains(StandIns.GameServer.received.Skip(sent), r => r.Contains("op=ContinueInAppTransaction"));
		Assert.Equal(credits + 550, StandIns.GameServer.users["player1"].credits);
	}

	[Fact]
	public void AProductTheServerDoesNotSellEndsCancelledAfterItsErrorDialog()
	{
		AwaitResult(() =>
		{
			PurchaseManager.instance.PurchaseProduct("com.torrifen.golf.credits9999");
			ErrorDialogPanel dialog = null;
			// The dialog is found and closed inside the start action, while the result handler is
			// already subscribed.
			RunUntil(() => (dialog = Find<ErrorDialogPanel>()) != null);
			UICamera.Notify(dialog.closeButton.gameObject, "OnClick", null);
		});
		Assert.Equal(PurchaseManager.StatusEnum.PURCHASE_CANCELLED, result.resultStatus);
	}

	[Fact]
	public void HeaderCreditsButtonOpensTheCreditsScreenWhoseUnpaidPurchaseFailsAndBackClosesItThenThePlayMenu()
	{
		RunUntil(() => Find<TopHomeMenuCommand>() != null && Find<TopHomeMenuCommand>().loaded);
		int credits = StandIns.GameServer.users["player1"].credits;
		UICamera.Notify(Find<TopHomeMenuPanel>().playButton, "OnClick", null);
		RunUntil(() => Find<HeaderPanelSubMenus>() != null);
		UICamera.Notify(Find<HeaderPanelSubMenus>().creditsButton.gameObject, "OnClick", null);
		RunUntil(() => Find<PurchaseFlowCreditsButtonEntry>() != null);
		PurchaseFlowCreditsButtonEntry[] entries = UnityEngine.Object.FindObjectsOfType<PurchaseFlowCreditsButtonEntry>();
		// Product names keep a trailing space; only the 550 pack shows a saving.
		Assert.Equal(new[] { "100 ", "550 " }, entries.Select(e => e.ProductName.text));
		Assert.Equal(new[] { "$0.99", "$4.99" }, entries.Select(e => e.ProductPrice.text));
		Assert.Equal("10%", entries[1].SavePercent.text);

		UICamera.Notify(entries[0].button.gameObject, "OnClick", null);
		ErrorDialogPanel dialog = null;
		RunUntil(() => (dialog = Find<ErrorDialogPanel>()) != null);
		Assert.Equal("Purchase failed", dialog.titleLabel.text);
		// The first pack is bought with no store payment, so the failure dialog shows and credits
		// stay unchanged.
		Assert.StartsWith("Google Play could not complete the purchase: The store took no payment", dialog.textLabel.text);
		UICamera.Notify(dialog.closeButton.gameObject, "OnClick", null);
		RunUntil(() => Find<ErrorDialogCommand>() == null);
		Assert.Equal(credits, StandIns.GameServer.users["player1"].credits);
		// The first back press closes the purchase panel and returns to the play menu; the second
		// leaves the play menu for the home menu.
		ApplicationEventManager.OnBackKey();
		RunUntil(() => Find<InAppPurchasePanel>() == null);
		EngineLoop.Frames(5);
		Assert.True(Find<TopMenuPlayPanel>().gameObject.activeInHierarchy);
		ApplicationEventManager.OnBackKey();
		RunUntil(() => Find<TopMenuPlayCommand>() == null && Find<TopHomeMenuCommand>().loaded);
	}

	[Fact]
	public void PurchaseFlowPanelShowsOnlyTheStepAskedFor()
	{
		ProShopLogic.purchaseItem = new ItemWrapper { item = new Item { name = "Tour Driver", price = 120 } };
		PurchaseFlowPanel panel = PurchaseFlowPanel.Create();
		panel.Init(typeof(PurchaseFlowClubsAccessoriesPanel));
		// Steps returns active flags in the order balls, clubs and accessories, credits, gifting,
		// rental, confirmation, so only the clubs step is shown.
		Assert.Equal(new[] { false, true, false, false, false, false }, Steps(panel));
		PurchaseFlowClubsAccessoriesPanel clubs = panel.clubsAccessoriesPanel.GetComponent<PurchaseFlowClubsAccessoriesPanel>();
		Assert.Equal("Tour Driver", clubs.itemName.text);
		Assert.Equal("120", clubs.itemPrice.text);

		// Calling Init again switches steps: only gifting stays active.
		panel.Init(typeof(PurchaseFlowGiftingPanel));
		Assert.Equal(new[] { false, false, false, true, false, false }, Steps(panel));
	}

	private static bool[] Steps(PurchaseFlowPanel panel)
	{
		return new[] { panel.ballsPanel, panel.clubsAccessoriesPanel, panel.creditsPanel, panel.giftingPanel, panel.rentalPanel, panel.confirmationPanel }.Select(p => p.activeSelf).ToArray();
	}

	[Fact]
	public void LevelUpBundleCardAndOfferShowTheStoresPriceDiscountItemsAndCountdownAndHandBackTheClick()
	{
		MobileConfigVars.LevelUpBundle bundle = MobileConfigRepository.instance.MobileConfigVars.levelUpBundles.GetBundleForLevel(5);
		ProductRepository.ProductDef product = ProductRepository.GetProduct(bundle.bundleId);
		LevelUpBundleHomeBillboardEntry card = PanelFactory.Instance().CreateLevelUpBundleHomePanel();
		card.Init(bundle, product, new GameObject("CardAnchor").transform);
		Assert.Equal("$2.99", card.priceLabel.text);
		LevelUpBundlePurchaseBillboardEntry entry = Prefab<LevelUpBundlePurchaseBillboardEntry>("Prefabs/Panels/LevelUpBundlePurchaseBillboardEntry");
		entry.Init(bundle, product);
		entry.SetItemsList("Tour Driver, 12 Balls");
		// Zero credits hides the credits label while coins get a thousands separator.
		entry.SetCurrencyDetails(25000, 0);
		// TimeSpan takes days, hours, minutes, seconds: under a day shows hh:mm:ss, while two days
		// put a leading day count in front.
		entry.UpdateTimer(new TimeSpan(0, 3, 4, 5));
		Assert.Equal("Level-Up Discount Bundle", entry.titleLabel.text);
		Assert.Equal("$2.99", entry.priceLabel.text);
		Assert.Equal("40% OFF", entry.discountLabel.text);
		Assert.Equal("Tour Driver, 12 Balls", entry.itemListLabel.text);
		Assert.Equal("25,000", entry.coinsQuantityLabel.text);
		Assert.False(entry.creditsLabel.gameObject.activeSelf);
		Assert.Equal("Offer ends in 03:04:05", entry.expiresLabel.text);
		entry.UpdateTimer(new TimeSpan(2, 3, 4, 5));
		Assert.Equal("Offer ends in 2:03:04:05", entry.expiresLabel.text);

		// Pop is expected to return each button just clicked.
		ClickListener click = entry.CreateClickListener();
		UICamera.Notify(entry.buyButton.gameObject, "OnClick", null);
		Assert.Same(entry.buyButton.gameObject, click.Pop());
		UICamera.Notify(entry.closeButton.gameObject, "OnClick", null);
		Assert.Same(entry.closeButton.gameObject, click.Pop());
	}
}
