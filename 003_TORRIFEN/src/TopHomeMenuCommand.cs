using System.Collections;
using UnityEngine;
using TORRIFEN.DAO.ProShop;

/// <summary>
/// The home menu: shows the home panel with the promotion card on its first card anchor and, while
/// turf wars are enabled, the turf war card on its second, and reports the first tap through
/// onButtonPushed: play opens the play menu, free credits the earn credits offers, options the
/// settings, the promotion card wherever the promotion leads and the turf war card the turf war.
/// Suspending hides the panel and the footer and stops listening; resuming shows them and listens
/// again.
/// </summary>
public class TopHomeMenuCommand : TypedBaseCommand<TopHomeMenuCommand>
{
	public System.Action<DeepLink> onButtonPushed;

	public bool loaded { get; private set; }

	private TopFooterNavCommand footer;
	private TopHomeMenuPanel panel;
	private SpecialBillboardCommand promoBillboard;
	private TurfWarBillboardCommand turfWarBillboard;
	private Coroutine clickLoopCoroutine;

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
		if (panel.cardAnchors.Length > 0)
		{
			promoBillboard = SpecialBillboardCommand.Create(this, panel.cardAnchors[0]);
			promoBillboard.Run();
		}
		if (panel.cardAnchors.Length > 1 && CCLogic.TurfWarEnabled())
		{
			turfWarBillboard = TurfWarBillboardCommand.Create(this, panel.cardAnchors[1]);
			turfWarBillboard.Run();
		}
		yield return StartCoroutine(panel.InAnimation());
		loaded = true;
		if (!isSuspended)
		{
			clickLoopCoroutine = StartCoroutine(ClickLoop());
		}
	}

	/// <summary>
	/// Waits for a tap that leads somewhere and reports it; OnResume listens again.
	/// </summary>
	private IEnumerator ClickLoop()
	{
		ClickListener click = panel.CreateClickListener();
		ClickListener promoClick = new ClickListener();
		ClickListener turfWarClick = new ClickListener();
		if (promoBillboard != null)
		{
			promoBillboard.AttachButton(promoClick);
		}
		if (turfWarBillboard != null)
		{
			turfWarBillboard.AttachButton(turfWarClick);
		}
		DeepLink deepLink = null;
		while (deepLink == null)
		{
			while (click.IsEmpty() && promoClick.IsEmpty() && turfWarClick.IsEmpty())
			{
				yield return null;
			}
			if (!promoClick.IsEmpty())
			{
				promoClick.Pop();
				deepLink = PromoLink(promoBillboard.promoAsset, TournamentHomeCommand.ReturnPanel.Home);
			}
			else if (!turfWarClick.IsEmpty())
			{
				turfWarClick.Pop();
				deepLink = new TurfWarDeepLink();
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
