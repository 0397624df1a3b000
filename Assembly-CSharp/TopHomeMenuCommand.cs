using System.Collections;
using UnityEngine;
using TORRIFEN.DAO.ProShop;

/// <summary>
/// The home menu: shows the home panel and its billboards, each on a card anchor of the panel (or
/// a new one in its billboard table): the promotion card (the SkyTrak card in swing device mode),
/// the flash sales, the join-club card for a player without a club, the turf war card while turf
/// wars are enabled, the level-up bundle for the player's level, the promo bundle while one is
/// active and the recommended item. It reports the first tap through onButtonPushed: play opens
/// the play menu, free credits the earn credits offers, options the settings, and each billboard
/// its own link. Suspending hides the panel and the footer and stops listening; resuming shows
/// them, runs the tapped SkyTrak and flash sales cards again and listens again.
/// </summary>
public class TopHomeMenuCommand : TypedBaseCommand<TopHomeMenuCommand>
{
	public System.Action<DeepLink> onButtonPushed;

	public bool loaded { get; private set; }

	private TopFooterNavCommand footer;
	private TopHomeMenuPanel panel;
	private SpecialBillboardCommand promoBillboard;
	private SkytrakBillboardCommand skytrakBillboard;
	private FlashSalesBillboardCommand flashSalesBillboard;
	private JoinCountryClubBillboardCommand joinClubBillboard;
	private TurfWarBillboardCommand turfWarBillboard;
	private LevelUpBundleHomeBillboardEntry levelUpBundleBillboard;
	private PromoBundleHomeBillboardEntry promoBundleBillboard;
	private RecommendedItemBillboardEntry recommendedItemBillboard;
	private Item recommendedItem;
	private Coroutine clickLoopCoroutine;
	private int cardCount;

	public static TopHomeMenuCommand Create(BaseCommand parent, TopFooterNavCommand footer)
	{
		TopHomeMenuCommand command = Create(parent);
		command.footer = footer;
		return command;
	}

	protected override void OnRun()
	{
		StartCoroutine(Show());
	}

	private IEnumerator Show()
	{
		panel = PanelFactory.Instance().CreateTopHomeMenuPanel();
		panel.CheckDevices();
		if (SwingDeviceManager.IsDeviceMode)
		{
			RunSkytrakBillboard(NextAnchor());
		}
		else
		{
			promoBillboard = SpecialBillboardCommand.Create(this, NextAnchor());
			promoBillboard.Run();
		}
		RunFlashSalesBillboard(NextAnchor());
		if (PlayerLogic.CurrentPlayer.CsCountryClubId == 0)
		{
			joinClubBillboard = JoinCountryClubBillboardCommand.Create(this, NextAnchor());
			joinClubBillboard.Run();
		}
		if (CCLogic.TurfWarEnabled())
		{
			turfWarBillboard = TurfWarBillboardCommand.Create(this, NextAnchor());
			turfWarBillboard.Run();
		}
		ShowLevelUpBundle();
		ShowPromoBundle();
		yield return StartCoroutine(ShowRecommendedItem());
		yield return StartCoroutine(panel.InAnimation());
		loaded = true;
		if (!isSuspended)
		{
			clickLoopCoroutine = StartCoroutine(ClickLoop());
		}
	}

	/// <summary>
	/// The panel's next card anchor; past its last one, a new anchor in its billboard table.
	/// </summary>
	private Transform NextAnchor()
	{
		int index = cardCount++;
		if (index < panel.cardAnchors.Length)
		{
			return panel.cardAnchors[index];
		}
		GameObject anchor = new GameObject("CardAnchor" + index);
		anchor.transform.parent = panel.billboardTable.transform;
		return anchor.transform;
	}

	/// <summary>
	/// The SkyTrak card; it ends when tapped, and OnResume runs it again on the same anchor.
	/// </summary>
	private void RunSkytrakBillboard(Transform anchor)
	{
		skytrakBillboard = SkytrakBillboardCommand.Create(this, anchor);
		skytrakBillboard.OnComplete += OnSkytrakBillboardClicked;
		skytrakBillboard.Run();
	}

	/// <summary>
	/// The flash sales card; it ends when tapped, and OnResume runs it again on the same anchor.
	/// </summary>
	private void RunFlashSalesBillboard(Transform anchor)
	{
		flashSalesBillboard = FlashSalesBillboardCommand.Create(this, anchor);
		flashSalesBillboard.ClickEvent = OnBillboardLink;
		flashSalesBillboard.Run();
	}

	/// <summary>
	/// The level-up bundle offered at the player's level, when the game server's product list holds
	/// its product.
	/// </summary>
	private void ShowLevelUpBundle()
	{
		MobileConfigVars.LevelUpBundles bundles = MobileConfigRepository.instance.MobileConfigVars.levelUpBundles;
		if (bundles == null || ProductRepository.instance == null)
		{
			return;
		}
		MobileConfigVars.LevelUpBundle bundle = bundles.GetBundleForLevel(PlayerLogic.CurrentPlayer.Level);
		ProductRepository.ProductDef product = bundle != null ? ProductRepository.GetProduct(bundle.bundleId) : null;
		if (product == null)
		{
			return;
		}
		levelUpBundleBillboard = PanelFactory.Instance().CreateLevelUpBundleHomePanel();
		levelUpBundleBillboard.Init(bundle, product, NextAnchor());
		levelUpBundleBillboard.UpdateTimer(System.TimeSpan.FromHours(bundles.timeLimitHours));
	}

	/// <summary>
	/// The promo bundle of the active time slot, counting down to its end.
	/// </summary>
	private void ShowPromoBundle()
	{
		MobileConfigVars.PromoBundles.TimeSlot timeSlot = PromoBundleLogic.ActivePromoBundle();
		if (timeSlot == null)
		{
			return;
		}
		promoBundleBillboard = PanelFactory.Instance().CreatePromoBundleHomePanel();
		promoBundleBillboard.Init(NextAnchor());
		promoBundleBillboard.UpdateTimer(PromoBundleLogic.PromoBundleEndTime(timeSlot) - System.DateTime.UtcNow);
	}

	/// <summary>
	/// The first of the pro shop's recommended items, when it has any.
	/// </summary>
	private IEnumerator ShowRecommendedItem()
	{
		GetItemsByCategoryRequest request = new GetItemsByCategoryRequest();
		request.itemCategory = ItemCategory.Recommended;
		request.topshop = true;
		request.thumbnails = true;
		ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, request, string.Empty);
		erc.showProgress = false;
		erc.showFailureMessage = false;
		yield return StartCoroutine(erc.RunAndWait());
		erc.Destroy();
		if (erc.result != ExecuteRequestCommand.Result.Success || request.response.itemList == null || request.response.itemList.items.Length == 0)
		{
			yield break;
		}
		recommendedItem = request.response.itemList.items[0];
		recommendedItemBillboard = PanelFactory.Instance().CreateRecommendedItemHomePanel();
		recommendedItemBillboard.Init(NextAnchor());
		recommendedItemBillboard.SetPanelContent(recommendedItem);
	}

	/// <summary>
	/// Waits for a tap that leads somewhere and reports it; OnResume listens again.
	/// </summary>
	private IEnumerator ClickLoop()
	{
		ClickListener click = panel.CreateClickListener();
		ClickListener promoClick = new ClickListener();
		ClickListener joinClubClick = new ClickListener();
		ClickListener turfWarClick = new ClickListener();
		ClickListener levelUpBundleClick = levelUpBundleBillboard != null ? levelUpBundleBillboard.CreateClickListener() : new ClickListener();
		ClickListener promoBundleClick = promoBundleBillboard != null ? promoBundleBillboard.CreateClickListener() : new ClickListener();
		ClickListener recommendedItemClick = new ClickListener();
		if (promoBillboard != null)
		{
			promoBillboard.AttachButton(promoClick);
		}
		if (joinClubBillboard != null)
		{
			joinClubBillboard.AttachButton(joinClubClick);
		}
		if (turfWarBillboard != null)
		{
			turfWarBillboard.AttachButton(turfWarClick);
		}
		if (recommendedItemBillboard != null)
		{
			recommendedItemBillboard.AttachButton(recommendedItemClick);
		}
		ClickListener[] billboards = { promoClick, joinClubClick, turfWarClick, levelUpBundleClick, promoBundleClick, recommendedItemClick };
		DeepLink deepLink = null;
		while (deepLink == null)
		{
			while (click.IsEmpty() && System.Array.TrueForAll(billboards, b => b.IsEmpty()))
			{
				yield return null;
			}
			if (!promoClick.IsEmpty())
			{
				promoClick.Pop();
				deepLink = PromoLink(promoBillboard.promoAsset, TournamentHomeCommand.ReturnPanel.Home);
			}
			else if (!joinClubClick.IsEmpty())
			{
				joinClubClick.Pop();
				deepLink = new CountryClubsDeepLink(true);
			}
			else if (!turfWarClick.IsEmpty())
			{
				turfWarClick.Pop();
				deepLink = new TurfWarDeepLink();
			}
			else if (!levelUpBundleClick.IsEmpty() || !promoBundleClick.IsEmpty())
			{
				levelUpBundleClick.Pop();
				promoBundleClick.Pop();
				deepLink = new ProShopDeepLink(TopShopCommand.TopShopDeepLink.Deals);
			}
			else if (!recommendedItemClick.IsEmpty())
			{
				recommendedItemClick.Pop();
				ProShopLogic.deepLinkedPromoAsset = new DeepLinkPromoAsset(PromoType.ProShop_ItemById, recommendedItem.gameObjectID);
				ProShopLogic.deepLink = ProShopLogic.DeepLink.LinkedPromoAsset;
				deepLink = new ProShopDeepLink(TopShopCommand.TopShopDeepLink.Deals);
			}
			else
			{
				GameObject clickTarget = click.Pop();
				if (clickTarget == panel.playButton)
				{
					deepLink = new TopMenuPlayDeepLink();
				}
				else if (clickTarget == panel.freeCreditsButton)
				{
					deepLink = new EarnCreditsDeepLink();
				}
				else if (clickTarget == panel.newOptionsButton.gameObject)
				{
					deepLink = new NewOptionsDeepLink();
				}
			}
		}
		clickLoopCoroutine = null;
		onButtonPushed(deepLink);
	}

	/// <summary>
	/// The flash sales card hands on its link when tapped.
	/// </summary>
	private void OnBillboardLink(DeepLink link)
	{
		if (!isSuspended)
		{
			onButtonPushed(link);
		}
	}

	/// <summary>
	/// The SkyTrak card ends when tapped: play opens the play menu, the tournament button the
	/// tournaments.
	/// </summary>
	private void OnSkytrakBillboardClicked(BaseCommand command)
	{
		switch (skytrakBillboard.result)
		{
			case SkytrakBillboardCommand.Result.Play:
				OnBillboardLink(new TopMenuPlayDeepLink());
				break;
			case SkytrakBillboardCommand.Result.Tournament:
				OnBillboardLink(new TournamentHomeDeepLink(TournamentHomeCommand.ReturnPanel.Home, TournamentHomeCommand.DeepLink.ReadyGo, false));
				break;
		}
	}

	/// <summary>
	/// Reports the link of the home promotion: a pro shop promotion opens the shop on the promoted
	/// items, a tournament promotion the tournaments of its kind and a quick play promotion a
	/// head-to-head game, each coming back to returnPanel. Without a promotion the play menu is
	/// opened again, or the home menu is resumed.
	/// </summary>
	public void PromoDeepLink(TournamentHomeCommand.ReturnPanel returnPanel)
	{
		DeepLink link = PromoLink(promoBillboard != null ? promoBillboard.promoAsset : null, returnPanel);
		if (link == null)
		{
			Resume();
			return;
		}
		onButtonPushed(link);
	}

	private static DeepLink PromoLink(PromoAsset promo, TournamentHomeCommand.ReturnPanel returnPanel)
	{
		bool fromPlayMenu = returnPanel == TournamentHomeCommand.ReturnPanel.PlayMenu;
		if (promo != null)
		{
			switch (promo.type)
			{
				case PromoType.ProShop_Brand:
				case PromoType.ProShop_Category:
				case PromoType.ProShop_Item:
				case PromoType.ProShop_ItemById:
					ProShopLogic.deepLinkedPromoAsset = new DeepLinkPromoAsset(promo);
					ProShopLogic.deepLink = ProShopLogic.DeepLink.LinkedPromoAsset;
					return new ProShopDeepLink(TopShopCommand.TopShopDeepLink.Deals);
				case PromoType.Tourneys_ReadyGo:
					return new TournamentHomeDeepLink(returnPanel, TournamentHomeCommand.DeepLink.ReadyGo, fromPlayMenu) { eventType = EventCalendarType.ReadyGo };
				case PromoType.Tourneys_Bracket:
					return new TournamentHomeDeepLink(returnPanel, TournamentHomeCommand.DeepLink.ReadyGo, fromPlayMenu) { eventType = EventCalendarType.Bracket };
				case PromoType.Tournament:
					return new TournamentHomeDeepLink(returnPanel, TournamentHomeCommand.DeepLink.None, fromPlayMenu) { eventType = EventCalendarType.EventCalendar };
				case PromoType.QuickPlay:
					return new CreateMPGameDeepLink(false, fromPlayMenu ? CreateMPGameDeepLink.ExitLink.PlayMenu : CreateMPGameDeepLink.ExitLink.Home);
			}
		}
		return fromPlayMenu ? new TopMenuPlayDeepLink() : null;
	}

	/// <summary>
	/// Shows the turf war state the session now holds on the turf war card.
	/// </summary>
	public void UpdateTurfWarEvent()
	{
		if (turfWarBillboard != null)
		{
			turfWarBillboard.UpdateData();
		}
	}

	protected override void OnSuspend()
	{
		footer.Suspend();
		if (clickLoopCoroutine != null)
		{
			StopCoroutine(clickLoopCoroutine);
			clickLoopCoroutine = null;
		}
		if (panel != null)
		{
			StartCoroutine(panel.OutAnimation());
		}
	}

	protected override void OnResume()
	{
		footer.Resume();
		if (panel == null)
		{
			return;
		}
		panel.CheckDevices();
		if (skytrakBillboard != null && skytrakBillboard.isComplete)
		{
			skytrakBillboard.Destroy();
			RunSkytrakBillboard(skytrakBillboard.anchor);
		}
		if (flashSalesBillboard.isComplete)
		{
			flashSalesBillboard.Destroy();
			RunFlashSalesBillboard(flashSalesBillboard.anchor);
		}
		StartCoroutine(panel.InAnimation());
		clickLoopCoroutine = StartCoroutine(ClickLoop());
	}

	protected override void OnDestroy()
	{
		if (panel != null)
		{
			panel.Destroy();
		}
		base.OnDestroy();
	}
}
