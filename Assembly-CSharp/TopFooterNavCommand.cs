/*
 * Runs the footer navigation bar. On run it builds the panel, refreshes its notification badges
 * and subscribes to friend, server-event, turf-war, invitation and player-update events that
 * re-run those refreshes. A coroutine waits for clicks, maps the clicked object's name to a deep
 * link and hands that link once to onButtonPushed, then ends. Suspend stops the loop and animates
 * the panel out; resume animates it in, restarts the loop and refreshes the badges. Destroy
 * unsubscribes before tearing the panel down.
 */
using UnityEngine;
using System.Collections;
using System;

public class TopFooterNavCommand : TypedBaseCommand<TopFooterNavCommand>
{
	TopFooterNavPanel topFooterNavPanel;
	Coroutine clickLoopCoroutine;
	/// <summary>
	/// Set by SetFriendRequests; it decides whether the friends button opens the invites view or
	/// the friends list.
	/// </summary>
	bool hasPendingInvites = false;
	
	/// <summary>
	/// Called once per click loop with the chosen link, without a null check, so the owner must
	/// assign it before a recognized button is clicked.
	/// </summary>
	public Action<DeepLink> onButtonPushed;
	
	public TopFooterNavCommand ()
	{
	}

	public void UpdateTabs ()
	{
		SetFriendRequests();
		SetProShopNotifications();
		SetCountryClubNotifications();
		SetDailyBonusNotification();
	}
	
	protected override void OnRun ()
	{
		// The badge setters and event handlers all dereference the panel, so it must exist before
		// UpdateTabs and ConnectCallbacks run.
		topFooterNavPanel = PanelFactory.Instance().CreateFooterPanel();
		topFooterNavPanel.CheckDevice();
		UpdateTabs();
		SetFriendRequests();
		SetCountryClubNotifications();
		ConnectCallbacks();
		
		//Init clickloop
		clickLoopCoroutine = StartCoroutine(ClickLoop());
	}
		
	IEnumerator ClickLoop ()
	{
		ClickListener click = topFooterNavPanel.CreateClickListener();
		DeepLink deepLink = null;
		// A click on an object matching no button leaves deepLink null, so the loop waits for
		// another click. The first recognized button ends the loop.
		while (deepLink == null)
		{
			yield return StartCoroutine(click);
			GameObject clickTarget = click.Pop();
			string clickTargetName = clickTarget.name;

			// Buttons are matched by GameObject name, so if two buttons shared a name, the earlier
			// branch would win.
			if(clickTargetName == topFooterNavPanel.buttonProShop.name)
			{
				deepLink = new ProShopDeepLink(TopShopCommand.TopShopDeepLink.Deals);
			} 
			else if(clickTargetName == topFooterNavPanel.buttonFriends.name)
			{
				if (!hasPendingInvites)
				{
					deepLink = new FriendsDeepLink();
				}
				else 
				{
					deepLink = new InvitesDeepLink();
				}
			}
			else if(clickTargetName == topFooterNavPanel.buttonOptions.name)
			{
				deepLink = new OptionsDeepLink();
			}
			else if(clickTargetName == topFooterNavPanel.buttonDailyBonus.name)
			{
				deepLink = new SpinsAndScratchersDeepLink(true, SpinsAndScratchersDeepLink.StartTab.Bonus);
			}
			else if(clickTargetName == topFooterNavPanel.buttonCountryClubs.name)
			{
				deepLink = new CountryClubsDeepLink(CountryClubsDeepLink.ExitLink.Home, CountryClubCommand.InitDisplay.Normal);
			}
			else if (clickTargetName == topFooterNavPanel.buttonFreeCredits.name)
			{
				deepLink = new EarnCreditsDeepLink();
			}
		}
		onButtonPushed(deepLink);
	}

	public UISprite FooterFTESprite
	{
		get { return topFooterNavPanel.FooterFTESprite; }
	}
	
	// Callbacks functions...
	void ConnectCallbacks ()
	{
		SessionLogic.OnFriendEvent += OnFriendEvent;
		NeutronRequestHandler.instance.onEventReceived += OnNeutronEventReceived;
		PlayerLogic.OnTurfWarStateChange += OnTurfwarStatusChange;
		InvitationManager.instance.SubscribeOnInvite(OnInvitation);
		ClientSession.instance.activePlayer.onPlayerUpdate += OnPlayerUpdate;
	}

	// Callbacks functions...
	void DetachCallbacks ()
	{
		SessionLogic.OnFriendEvent -= OnFriendEvent;
		NeutronRequestHandler.instance.onEventReceived -= OnNeutronEventReceived;
		PlayerLogic.OnTurfWarStateChange -= OnTurfwarStatusChange;
		InvitationManager.instance.UnSubscribeOnInvite(OnInvitation);

		if (ClientSession.instance.activePlayer != null) 
		{
			ClientSession.instance.activePlayer.onPlayerUpdate -= OnPlayerUpdate;
		}
	}

	void OnInvitation (Invitation inv) 
	{
		UpdateTabs();
	}

	void OnTurfwarStatusChange (TurfWarData data)
	{
		SetCountryClubNotifications();
	}

	void OnNeutronEventReceived (TORRIFEN.DAO.GameServer.Events.BaseEvent ev)
	{
		SetCountryClubNotifications();
	}

	void OnFriendEvent (BuddyItem buddyItem)
	{
		if(buddyItem.type != BuddyItem.Type.Requests) 
		{
			return;
		}
		SetFriendRequests();
	}
	
	public void OnPlayerUpdate (Player p) 
	{
		SetDailyBonusNotification();
	}
	
	// Friend Requests
	// Invites
	public void SetFriendRequests()
	{
		// Counts friendly invitations plus rematches. For example, two friendly invitations and
		// one rematch give 3.
		int numPendingInvites = ClientSession.instance.invitations.FindAll(inv => inv.invitationType == InvitationType.FRIENDLY || inv.isRematch()).Count;
		
		hasPendingInvites = ((numPendingInvites > 0) ? true : false);
		
		topFooterNavPanel.SetFriendsLabel(hasPendingInvites, numPendingInvites);
		// Unlike the label, the badge also counts pending friend requests. With one request and no
		// invites, the badge lights while the label reports no invites.
		topFooterNavPanel.ToggleFriendNotification(FriendsLogic.numPendingFriends + numPendingInvites > 0);
	}

	public void SetProShopNotifications()
	{
		// Always passes false, so every tab refresh hides the pro shop badge.
		topFooterNavPanel.ToggleProShopNotification(false);
	}

	public void SetCountryClubNotifications()
	{
		topFooterNavPanel.ToggleCountryClubNotification(ClientSession.instance.countryClubInvitations.Count > 0);
	}
	
	// Spin Wheels + Gift in Contact Offers
	public void SetDailyBonusNotification()
	{
		var p = PlayerLogic.CurrentPlayer;
		bool blip = p.CoinSpinCount > 0 || p.CoinScratcherCount > 0 
				|| ItemInboxRepositoryManager.GetInboxMailCount() > 0;
		// With zero spins, zero scratchers and no inbox mail, the badge still shows until
		// PlayerLogic.SawBonusBlip becomes true.
		if ( !blip )
			blip = !PlayerLogic.SawBonusBlip;
		topFooterNavPanel.ToggleDailyBonusNotification(blip);
	}

	public void CheckDevice()
	{
		topFooterNavPanel.CheckDevice();
	}

	protected override void OnSuspend()
	{
		// Stopping the stored loop keeps OnResume from running a second click loop alongside the
		// one it starts.
		StopCoroutine(clickLoopCoroutine);
		clickLoopCoroutine = null;
		topFooterNavPanel.OutAnimation ();
	}
	
	protected override void OnResume ()
	{
		topFooterNavPanel.InAnimation ();	
		clickLoopCoroutine = StartCoroutine(ClickLoop());
		UpdateTabs();
	}

	protected override void OnDestroy ()
	{
		// Unsubscribing first stops handlers from reaching the panel once it is destroyed.
		DetachCallbacks();
		if(topFooterNavPanel != null)
		{
			topFooterNavPanel.Destroy();
		}
		base.OnDestroy ();
	}
}
