/*
 * Runs the game's top-level main menu and routes between the screens opened from it. RunInternal
 * sets up, in a fixed order: music, backdrop, header, the MainMenu scene, an optional swing device
 * connection, the profile, a rental notice, a progression migration, tournament results, the
 * avatar, the home menu and the inbox. Once the home menu reports loaded, it subscribes to server,
 * invitation and urgent-message events. Every navigation goes through DispatchDeepLink: it
 * suspends the home set, runs one child as activeCommand through RunAndWait, then passes the
 * finished child to a typed end handler. That handler either dispatches another link or restores
 * home; links that start a game leave through RunAndExit instead.
 */
using System.Collections;
using UnityEngine;
using TORRIFEN.DAO.GameServer;
using TORRIFEN.DAO.GameServer.Events;
using TORRIFEN.DAO.ProShop;
using TORRIFEN.DAO.FifteenMinutes.Proshop;
using UnityEngine.SceneManagement;

public class TopMainMenuCommand : TypedBaseCommand<TopMainMenuCommand>
{
	/// <summary>
	/// The child currently in front. RunAndWait replaces it and destroys the previous child unless
	/// that child is homeMenuCommand, and RestoreHomeAux points it back at homeMenuCommand. Event
	/// handlers compare it with homeMenuCommand to tell whether the home screen is showing.
	/// </summary>
	BaseCommand activeCommand;
	TopFooterNavCommand footer = null;
	TopHomeMenuCommand homeMenuCommand = null;
	FriendsLoaderCommand friendsLoaderCommand = null;
	LoadProfileCommand lpc = null;
	TournamentResultsCommand tournamentResultsCommand;
	SystemMessageCommand smc;
	/// <summary>
	/// Carried from the command that set up a multiplayer match into PlayMpGameCommand. It is set
	/// by the end handlers of TopMenuPlayCommand, CreateMPGameCommand and JoinMpGameCommand, and
	/// cleared once passed on.
	/// </summary>
	MPVersusPanel versusPanel = null;
	HeaderCommand headerCommand = null;
	/// <summary>
	/// Non-null while an invitation banner is up; ShowInvitationBanner checks it so only one banner
	/// shows at a time.
	/// </summary>
	MPBannerNotificationCommand mpBannerNotificationCommand = null;
	/// <summary>
	/// Assigned only in OnTurfwarEnded and never reset here, so at most one TurfWarEndedCommand is
	/// created per menu lifetime; OnDestroy destroys it.
	/// </summary>
	TurfWarEndedCommand turfWarEndedCommand = null;
	/// <summary>
	/// Optional link from Create, or one queued by InitRentalCheck; RunInternal dispatches it once,
	/// after every handler is attached, then clears it.
	/// </summary>
	DeepLink startLink = null;
	
	protected override IEnumerator RunInternal ()
	{
		// Each yielded step waits for the one before it. The order matters because later steps use
		// what earlier ones create: InitHomeMenu creates the footer that LoadInboxMessages and
		// OnFriendsLoaderComplete update, and InitRentalCheck only queues startLink for the end.
		InitMusic();
		InitBackdrop();
		InitHeader();
		yield return StartCoroutine (InitScene ());
		yield return StartCoroutine (InitSwingDevice ());
		yield return StartCoroutine (InitProfile ());
		yield return StartCoroutine(InitRentalCheck());
		yield return StartCoroutine(FTE());
		InitTournamentResults ();
		yield return StartCoroutine (InitAvatar ());
		yield return StartCoroutine (InitHomeMenu ());
		UpdateCountryClub ();
		yield return StartCoroutine (LoadInboxMessages());

		// homeMenuCommand.Run starts the home menu without waiting, so this loop polls once per
		// frame until it reports loaded; events and the start link are only hooked up after that.
		while (!homeMenuCommand.loaded) {
			yield return null;
		}
		
		AttachCallbacks ();
		InvitationManager.instance.SubscribeOnInvite(OnInvitation);
		InitFriendsLoader ();

		SessionLogic.OnUrgentMessage += OnUrgentMessage;
		
		if(startLink != null)
		{
			// Dispatched last, so the link opens on top of a fully loaded home with every handler
			// in place.
			DispatchDeepLink (startLink);
			startLink = null;
		}

	}

	// MUSIC

	void InitMusic ()
	{
		// Starts UI music when nothing is playing or the current track is fading out; a track that
		// is already playing normally is left running.
		if (!MusicCommand.Instance.IsPlaying || MusicCommand.Instance.IsProcessingFadeOut)
		{
			MusicCommand.Instance.PlayMusic (MusicCommand.MusicMode.UI);
		}
	}

	// BACKDROP

	void InitBackdrop ()
	{
		// The backdrop is created only if no instance exists yet, so re-entering the menu reuses
		// it.
		if (BackDropCommand.Instance == null)
		{
			BackDropCommand.CreateAndRun(null, false);
		}
	}
	
	// HEADER
	
	void InitHeader ()
	{
		// The header is a shared instance; its button presses take the same DispatchDeepLink route
		// as the footer and home menu. OnDestroy removes these handlers again.
		headerCommand = HeaderCommand.instance;
		headerCommand.OnDisplayBoost += OnBoostDisplay;
		headerCommand.OnMembershipRenewal += OnMembershipRenewal;
		headerCommand.onButtonPushed = DispatchDeepLink;
	}

	/// <summary>
	/// Skipped right after the first-time experience, while the menu tip is pending, or in swing
	/// device mode. It only sets startLink: a ProShop result queues the Deals shop, otherwise the
	/// join-club dialog may be queued. Nothing is dispatched until RunInternal ends.
	/// </summary>
	IEnumerator InitRentalCheck()
	{
		if(FTEStatusManager.HasJustCompletedFTE || FTELogic.DisplayMenuFTETip || SwingDeviceManager.IsDeviceMode)
		{
			yield break;
		}
		
		MultiLoader.DestroySharedMultiLoader();
		
		RentalNoticeCommand rnCommand = TypedBaseCommand<RentalNoticeCommand>.Create(this);
		yield return StartCoroutine(rnCommand.RunAndWait());
		rnCommand.Destroy();
		if(rnCommand.result == RentalNoticeCommand.Result.ProShop)
		{
			startLink = new ProShopDeepLink(TopShopCommand.TopShopDeepLink.Deals);
		}
		else if(MainMenuLogic.ShouldDisplayJoinClubDialogInMainScreen())
		{
			startLink = new CountryClubsDeepLink(true);
		}
	}
		
	// HOME MENU

	IEnumerator InitHomeMenu ()
	{
		// The coin award is recorded as complete before the home menu is built, whenever it has
		// not been awarded yet.
		if(!FTELogic.HasBeenAwardedCoins)
		{
			yield return StartCoroutine(FTEStatusManager.SetFTECoinCompleted(this));
		}

		// Keeps the footer and home menu from being created a second time if a home menu already
		// exists.
		if(homeMenuCommand != null)
		{
			yield break;
		}
		
		// The footer is created first because TopHomeMenuCommand.Create takes it as an argument;
		// both route button presses to DispatchDeepLink.
		footer = TypedBaseCommand<TopFooterNavCommand>.Create(this);
		footer.onButtonPushed = DispatchDeepLink;
		footer.Run ();
		
		homeMenuCommand = TopHomeMenuCommand.Create (this, footer);
		homeMenuCommand.onButtonPushed = DispatchDeepLink;
		homeMenuCommand.Run ();
		
		// Home is the first active command, and RunAndWait suspends rather than destroys it when
		// something opens over it.
		activeCommand = homeMenuCommand;
	}
	
	IEnumerator InitScene ()
	{
		// First waits out any load already in progress, then loads MainMenu in Single mode only if
		// it is not already the active scene.
		while (TORRIFENSceneManager.IsLevelLoading()) {
			yield return null;
		}

		if (TORRIFENSceneManager.GetActiveScene ().name != "MainMenu") {
			yield return TORRIFENSceneManager.LoadAndWaitForScene ("MainMenu", "MainMenuCommand.InitMenu", LoadSceneMode.Single);
		}

		// This is needed to avoid potential problems with fading while loading a scene
		// This happened when changing between two scenes with avatars (battle scene and main menu), with the battle scene being used for the tutorial.
		while (TORRIFENSceneManager.IsLevelLoading()) {
			Debug.LogWarning ("Waiting a frame for level to load");
			yield return null;
		}
	}

	/// <summary>
	/// The shared MultiLoader is destroyed while the connect screen runs and recreated afterwards.
	/// If the device is still not ready after connecting, the menu exits.
	/// </summary>
	IEnumerator InitSwingDevice()
	{
		if(SwingDeviceConnectCommand.ShouldRun())
		{
			MultiLoader.DestroySharedMultiLoader();
			Debug.Log("Selected swing device is " + SwingDeviceManager.swingDeviceMode);
			SwingDeviceConnectCommand cc = TypedBaseCommand<SwingDeviceConnectCommand>.Create(this);
			yield return StartCoroutine(cc.RunAndWait());
			cc.Destroy();
			MultiLoader.CreateSharedMultiLoader();
			
			// Without a ready device the menu exits.
			if(!SwingDeviceManager.isDeviceReady)
			{
				Exit();
			}
		}
	}

	IEnumerator InitProfile ()
	{
		// Loads the profile including inventory, without an immediate level-up display and without
		// cancelling open games.
		lpc = TypedBaseCommand<LoadProfileCommand>.Create(this);
		lpc.showImmediateLevelUp = false;
		lpc.cancelOpenGames = false;
		lpc.includeInventory = true;
		yield return StartCoroutine (lpc.RunAndWait());
	}
	
	IEnumerator FTE()
	{
		// The migration request runs only while this progression key is not marked completed, and
		// the menu waits for it.
		if(!PlayerProgression.GetCompleted("tip.MigratedPlayerProgression_V1"))
		{
			SetPlayerMobileProgressionCommand request = SetPlayerMobileProgressionCommand.Create(this, PlayerProgression.MigrateProgressionKeys("tip.MigratedPlayerProgression_V1", PlayerPrefsKey.PlayerProgressionMigrate_V1));
			yield return StartCoroutine(request.RunAndWait());
		}
	}
	
	// TOURNAMENT RESULTS

	void InitTournamentResults()
	{
		// Runs alongside the menu without being awaited. SuspendHome and RestoreHomeAux toggle
		// whether its popup may show, and OnTournamentResultsComplete destroys it.
		tournamentResultsCommand = TypedBaseCommand<TournamentResultsCommand>.Create(this);
		tournamentResultsCommand.OnComplete += OnTournamentResultsComplete;
		tournamentResultsCommand.Run();
	}
	
	// AVATAR

	IEnumerator InitAvatar()
	{
		// Also run by RestoreHomeAux every time home comes back, so the display and manager are
		// created only when missing, for example after a join-game link tore them down.
		if(AvatarDisplayCommand.instance == null)
		{
			AvatarDisplayCommand.Create(this);
		}
		
		if(AvatarManager.instance == null)
		{
			AvatarManager.Create (true);
			yield return StartCoroutine (AvatarManager.instance.LoadAvatar (PlayerLogic.CurrentPlayer, this, true));
		}

		// wait until avatar is finished loading, otherwise we can have Standard and Android Basic shaders being mixed up
		while (AvatarManager.initializing)
		{
			yield return null;
		}

		// After loading, the display is faded out at once and the avatar is reset to the menu idle
		// pose with its club shown.
		AvatarDisplayCommand.instance.FadeOutImmediate();

		AvatarManager.avatarController.ResetTransform ();
		AvatarManager.instance.ShowClub(true);
		AvatarManager.avatarController.SetToMenuIdle ();
	}
	
	/// <summary>
	/// Called before leaving for games. CommandDestroy tolerates a missing display instance, so
	/// this works even if the avatar was never set up.
	/// </summary>
	void DestroyAvatarManager ()
	{
		if(AvatarManager.instance != null)
		{
			AvatarManager.Destroy ();
		}
		CommandDestroy(AvatarDisplayCommand.instance);
	}
	
	/// <summary>
	/// Outside a club, pending club invitations are fetched; inside one, the club permissions are
	/// fetched. Both requests run without being awaited, and their callbacks destroy the request
	/// command.
	/// </summary>
	void UpdateCountryClub ()
	{
		if (!CCLogic.IsInClub ()) {
			UpdateCCInvitations ();
		} else {
			UpdateCCPermissions ();
		}
	}

	private IEnumerator LoadInboxMessages()
	{
		// The inbox update is awaited before the footer's daily bonus badge is refreshed, so the
		// badge reflects the new inbox.
		yield return StartCoroutine(ItemInboxRepositoryManager.UpdateInbox(this));
		footer.SetDailyBonusNotification();
	}
	
	// INVITATIONS
	
	void InitFriendsLoader ()
	{
		// Friends and friend requests load in the background; on completion the footer's
		// friend-request badge is refreshed.
		friendsLoaderCommand = TypedBaseCommand<FriendsLoaderCommand>.Create(this);
		friendsLoaderCommand.dataType = FriendsLoaderCommand.DataType.FriendsAndRequests;
		friendsLoaderCommand.OnComplete += OnFriendsLoaderComplete;
		friendsLoaderCommand.Run ();
	}
	
	private void OnUrgentMessage()
	{
		// Runs on a coroutine because showing the message waits for a child command.
		StartCoroutine(ShowUrgentMessage());
	}

	private IEnumerator ShowUrgentMessage()
	{
		// Suspends the home set and the header, shows only urgent system messages, then resumes
		// both. ResumeHome finishes asynchronously, because it first re-runs InitAvatar.
		SuspendHome();
		CommandSuspend(headerCommand);

		SystemMessageCommand smc = TypedBaseCommand<SystemMessageCommand>.Create(this);
		smc.urgentMessagesOnly = true;
		yield return StartCoroutine(smc.RunAndWait());
		smc.Destroy();

		// The header suspended above is resumed along with home.
		CommandResume(headerCommand);
		ResumeHome();
	}

	void AttachCallbacks ()
	{
		// Each subscription here has a matching removal in DetachCallbacks, which OnDestroy calls.
		NeutronRequestHandler.instance.onEventReceived += OnNeutronEventReceived;
		PlayerLogic.OnTurfWarStateChange += OnTurfwarStatusChange;
		CCLogic.OnClubEventExpired += OnClubEventExpired;
		OptionsLogic.OnAvatarGenderChange += OnGenderChange;
		SaveAccountPromptCommand.OnSaveAccountDisplay += OnSavePrompt;
		FacebookManagerEventsTORRIFEN.sessionOpenedEvent += OnFBSessionOpenedEvent;
	}
	
	void DetachCallbacks () 
	{
		NeutronRequestHandler.instance.onEventReceived -= OnNeutronEventReceived;
		PlayerLogic.OnTurfWarStateChange -= OnTurfwarStatusChange;
		CCLogic.OnClubEventExpired -= OnClubEventExpired;
		OptionsLogic.OnAvatarGenderChange -= OnGenderChange;
		SaveAccountPromptCommand.OnSaveAccountDisplay -= OnSavePrompt;
		FacebookManagerEventsTORRIFEN.sessionOpenedEvent -= OnFBSessionOpenedEvent;
	}

	void OnFBSessionOpenedEvent()
	{
	}
	
	/// <summary>
	/// Showing the prompt suspends the front command and hiding it resumes it. CommandSuspend
	/// ignores a null command or one already in the requested state, so repeated events do not
	/// stack.
	/// </summary>
	private void OnSavePrompt(bool active)
	{
		//these screens are replaced with SaveAccpm on SaveAccPromptOpen event, so if they are running they should not be suspended
		if(activeCommand is TopMenuPlayCommand || activeCommand is ShowProfileCommand || activeCommand is FriendsCommand || activeCommand is SaveAccountPromptCommand)
		{
			return;
		}

		CommandSuspend(activeCommand, active);
	}
	
	void OnNeutronEventReceived (BaseEvent ev)
	{
		// Only these four event codes are handled and all others are ignored; each cast relies on
		// the code matching the event's class.
		switch (ev.code)
		{
			case EventCode.BattleActive:
				OnClash ((ClubClashEvent)ev);
				break;
			case EventCode.CountryClubInvitation:
				OnCCInvite ((CountryClubInvitationEvent)ev);
				break;
			case EventCode.TurfWarStatusChange:
				OnTurfwarStatusChange ((TurfWarEvent)ev);
				break;
			case EventCode.TurfWarEnded:
				OnTurfwarEnded((TurfWarEndEvent)ev);
				break;
		}
	}
	
	void OnCCInvite (CountryClubInvitationEvent ev)
	{
		if (SwingDeviceManager.IsDeviceMode)
		{
			return;
		}
		
		// When already in a club, the invitation is declined silently: no progress display, no
		// failure message, no cancel, and the command is destroyed on completion.
		if (CCLogic.IsInClub ()) {
			//we're already in a club, so we decline and inform the server
			AcceptCountryClubInvitationRequest request = new AcceptCountryClubInvitationRequest (ev.invitationCode, false);
			ExecuteRequestCommand erc = ExecuteRequestCommand.Create (this, request, string.Empty);
			erc.allowCancel = ExecuteRequestCommand.CancelFlags.Never;
			erc.showFailureMessage = false;
			erc.showProgress = false;
			erc.OnComplete += OnCCDeclineInvite;
			erc.Run ();
			return;
		}
		
		CCLogic.HandleCCInvitationEvent (ev);
	}
	
	void OnCCDeclineInvite (BaseCommand cmd)
	{
		cmd.Destroy ();
	}
	
	/// <summary>
	/// A server status-change event only re-requests the turf war status; the TurfWarData overload
	/// below is the one wired to PlayerLogic's state-change event.
	/// </summary>
	void OnTurfwarStatusChange (TurfWarEvent ev)
	{
		OnClubEventExpired ();
	}
	
	/// <summary>
	/// A clash notification is shown only when turf war is enabled, home is in front, and the state
	/// is Active; any other state is dropped.
	/// </summary>
	void OnTurfwarStatusChange (TurfWarData data)
	{
		if(!CCLogic.TurfWarEnabled ())
		{
			return;
		}
		
		if(activeCommand != homeMenuCommand)
		{
			return;
		}
		
		if(data.turfWarState == TurfWarData.TurfWarState.Active)
		{
			DispatchDeepLink(new ClashNotificationEndDeepLink(data));
		}
	}
	
	/// <summary>
	/// Ignored in device mode, when turf war is disabled, or once a TurfWarEndedCommand has already
	/// been created.
	/// </summary>
	void OnTurfwarEnded(TurfWarEndEvent ev)
	{
		if (SwingDeviceManager.IsDeviceMode)
		{
			return;
		}
		
		if(!CCLogic.TurfWarEnabled ())
		{
			return;
		}
		
		if(turfWarEndedCommand != null)
		{
			return;
		}

		turfWarEndedCommand = TurfWarEndedCommand.Create(this, ev);
	}
	
	/// <summary>
	/// Dropped in device mode or when another screen is in front, so the notification never
	/// interrupts a running screen.
	/// </summary>
	void OnClash (ClubClashEvent ev)
	{
		if (SwingDeviceManager.IsDeviceMode)
		{
			return;
		}
		
		if (activeCommand != homeMenuCommand)
		{
			//something is already happening, skip the notification
			return;
		}
		DispatchDeepLink(new ClashNotificationEndDeepLink(ev));
	}
	
	void OnClubEventExpired ()
	{
		if (SwingDeviceManager.IsDeviceMode)
		{
			return;
		}
		
		// Re-fetches the turf war status on a coroutine; device mode skips this.
		StartCoroutine (UpdateTurfWarStatus ());
	}

	/// <summary>
	/// Does nothing if no avatar controller exists. The gear is saved only when switching it for
	/// the new gender changed something, but the avatar is reloaded either way.
	/// </summary>
	void OnGenderChange (bool isMale)
	{
		if(AvatarManager.avatarController == null)
		{
			return;
		}
		
		if(GearLogic.SwitchGearForGender(isMale))
		{
			SaveGear();
		}
		AvatarManager.instance.ReloadAvatar(ClientSession.instance.activePlayer);
	}

	/// <summary>
	/// Sends the equipped gear, and adds the appearance gear only when it is unlocked. The request
	/// is not awaited and has no completion handler.
	/// </summary>
	void SaveGear()
	{
		SetPlayerEquippedGearRequest request = new SetPlayerEquippedGearRequest ();
		request.playerEquippedGear = ClientSession.instance.activePlayer.playerEquippedGear;
		if (PlayerLogic.HasAppearanceGearUnlocked)
		{
			request.playerAppearanceGear = ClientSession.instance.activePlayer.playerAppearanceGear;
		}
		
		ExecuteRequestCommand cmd = ExecuteRequestCommand.Create(this, request, StringTable.GetString(""));
		cmd.Run ();
	}
	
	/// <summary>
	/// Failure, a null state or a zero-length state array ends here without touching PlayerLogic;
	/// only a successful response with at least one entry is handed on.
	/// </summary>
	IEnumerator UpdateTurfWarStatus ()
	{
		TurfWarStatusRequest turfWarRequest = new TurfWarStatusRequest ();
		ExecuteRequestCommand erc = ExecuteRequestCommand.Create (this, turfWarRequest, string.Empty);
		yield return StartCoroutine (erc.RunAndWait ());
		erc.Destroy ();
		
		if (erc.result != ExecuteRequestCommand.Result.Success || turfWarRequest.response.turfWarState == null || turfWarRequest.response.turfWarState.Length == 0) {
			yield break;
		}
		
		PlayerLogic.HandleTurfWarStatusRequest (turfWarRequest);
	}
	
	void OnInvitation (Invitation inv)
	{
		// Only client invites and expirations are handled; every other invitation type is ignored.
		switch (inv.type)
		{
			case Invitation.Type.Invite_Client:
				OnClientInviteReceived(inv);
				break;
			case Invitation.Type.Expired:
				OnInviteExpiredEvent(inv);
				break;
			default :
				break;
		}
	}
	
	void OnClientInviteReceived(Invitation inv)
	{
		if (ShowInvitationBanner ()) {
			CreateInvitationNotificationBanner (inv);
		}
	}
	
	/// <summary>
	/// A banner needs the home menu to exist and no banner to be showing; an invite arriving while
	/// one shows gets no banner and is not queued.
	/// </summary>
	bool ShowInvitationBanner()
	{
		return (mpBannerNotificationCommand == null && homeMenuCommand != null);
	}
	
	void OnInviteExpiredEvent (Invitation inv)
	{
		// For an expired invite, a quit request is sent with the invitation's session id and quit
		// reason.
		StartCoroutine (InvitationManager.instance.SendQuitInviteRequest (this, inv.actorSessionId, inv.quitReason));
	}
	
	void CreateInvitationNotificationBanner (Invitation inv)
	{
		if (mpBannerNotificationCommand == null)
		{
			mpBannerNotificationCommand = MPBannerNotificationCommand.Create(this, inv);
			mpBannerNotificationCommand.OnComplete += OnInvitationNotificationBannerComplete;
			mpBannerNotificationCommand.Run();
		}
	}
	
	void OnInvitationNotificationBannerComplete (BaseCommand command)
	{
		// The result and invitation are read before the banner is destroyed; the field is then
		// nulled so a new banner can open. Only OpenInvite with an invitation opens the invites
		// screen.
		MPBannerNotificationCommand.Result result = mpBannerNotificationCommand.result;
		Invitation invitation = mpBannerNotificationCommand.invitation;

		mpBannerNotificationCommand.OnComplete -= OnInvitationNotificationBannerComplete;
		mpBannerNotificationCommand.Destroy();
		mpBannerNotificationCommand = null;
		
		if (result == MPBannerNotificationCommand.Result.OpenInvite && invitation != null)
		{
			DispatchDeepLink(new InvitesDeepLink());
		}
	}
	
	protected void UpdateCCInvitations ()
	{
		// Runs without being awaited; OnCCInvitations applies the response and destroys the
		// command.
		ExecuteRequestCommand erc = ExecuteRequestCommand.Create (this, new GetCountryClubInvitationsRequest(), StringTable.GetString("CC.receiveinvites"));
		erc.OnComplete += OnCCInvitations;
		erc.Run ();
	}
	
	void OnCCInvitations (BaseCommand cmd)
	{
		// The response is applied only on success, and the command is destroyed in either case.
		ExecuteRequestCommand erc = cmd as ExecuteRequestCommand;
		if (erc.result == ExecuteRequestCommand.Result.Success)
		{
			CCLogic.UpdateCCInvitations((erc.request as GetCountryClubInvitationsRequest).response);
		}
		
		cmd.Destroy ();
	}

	void UpdateCCPermissions ()
	{
		GetClubPermissions request = new GetClubPermissions ();
		// Asks for just these two permissions by name; OnCCPermissions hands the request to
		// SessionLogic on success.
		request.permissions = new string[] { "Invite", "CreateTourney" };
		ExecuteRequestCommand erc = ExecuteRequestCommand.Create (this, request, StringTable.GetString("CC.updatepermissions"));
		erc.OnComplete += OnCCPermissions;
		erc.Run ();
	}

	void OnCCPermissions (BaseCommand cmd)
	{
		ExecuteRequestCommand erc = cmd as ExecuteRequestCommand;
		if (erc.result == ExecuteRequestCommand.Result.Success)
		{
			SessionLogic.HandlePermissionsUpdate(erc.request as GetClubPermissions);
		}
		
		cmd.Destroy ();
	}
	
	/// <summary>
	/// Creates the menu with no parent. A non-null link is opened after setup, once RunInternal
	/// finishes; null leaves the menu on the home screen.
	/// </summary>
	public static TopMainMenuCommand Create (DeepLink initLink = null)
	{
		TopMainMenuCommand command = Create<TopMainMenuCommand>(null);
		command.startLink = initLink;

		return command;
	}
	
	void OnFriendsLoaderComplete (BaseCommand c)
	{
		// Refreshes the footer badge, then removes the handler and destroys the loader.
		footer.SetFriendRequests ();
		friendsLoaderCommand.OnComplete -= OnFriendsLoaderComplete;
		friendsLoaderCommand.Destroy ();
	}
	
	void OnBoostDisplay(bool isDisplaying)
	{
		// While the header shows a boost, input to the front command is locked, and it is unlocked
		// when the boost display closes.
		activeCommand.SetLockInput ( isDisplaying );
	}

	void OnMembershipRenewal (PowerUpDef powerUpDef)
	{
		// The promo fields on ProShopLogic are set before dispatching, because TopShopCommand is
		// created during the dispatch of the Deals link.
		ProShopLogic.deepLinkedPromoAsset = new DeepLinkPromoAsset (PromoType.ProShop_ItemById, powerUpDef.Id);
		ProShopLogic.deepLink = ProShopLogic.DeepLink.LinkedPromoAsset;
		DispatchDeepLink (new ProShopDeepLink (TopShopCommand.TopShopDeepLink.Deals));
	}

	/// <summary>
	/// Routes every link. A non-null link first suspends the home set. Most branches run a child
	/// through RunCommand with a typed end handler, which then dispatches the next link or restores
	/// home. Game-starting branches use RunAndExit and leave the menu. The turf war branch runs its
	/// own coroutine. An unrecognised link type throws ArgumentException.
	/// </summary>
	void DispatchDeepLink (DeepLink deepLink)
	{
		if(deepLink != null)
		{
			SuspendHome();
		}

		if (deepLink is TopMenuPlayDeepLink)
		{
			RunCommand (TypedBaseCommand<TopMenuPlayCommand>.Create (this), GameSelectionComplete);
		}
		else if (deepLink is ShowProfileDeepLink)
		{
			RunCommand (ShowProfileCommand.Create (this, ClientSession.instance.activePlayer, true), OnShowProfileCommandComplete);
		}
		else if (deepLink is ProShopDeepLink)
		{
			RunCommand (TopShopCommand.Create (this, (ProShopDeepLink)deepLink), RestoreHome);
		}
		else if (deepLink is CountryClubsDeepLink)
		{
			RunCommand (CountryClubCommand.Create (this, (CountryClubsDeepLink)deepLink), CountryClubsDone);
		}
		else if (deepLink is FriendsDeepLink)
		{
			RunCommand (TypedBaseCommand<FriendsCommand>.Create (this), FriendsDone);
		}
		else if (deepLink is OptionsDeepLink)
		{
			RunCommand (TypedBaseCommand<OptionsCommand>.Create (this), OptionsEnd);
		}
		else if (deepLink is NewOptionsDeepLink)
		{
			RunCommand (TypedBaseCommand<TopOptionsCommand>.Create (this), TopOptionsEnd);
		}
		else if (deepLink is InvitesDeepLink)
		{
			RunCommand (TypedBaseCommand<InvitesCommand>.Create (this), InvitesDone);
		}
		else if (deepLink is JoinMPGameDeepLink)
		{
			// Both join branches tear down the avatar before joining; if they return home,
			// RestoreHomeAux rebuilds it through InitAvatar.
			DestroyAvatarManager ();
			RunCommand (JoinMpGameCommand.Create (this, ((JoinMPGameDeepLink)deepLink).actorSessionId), JoinMPGameDone);
		}
		else if (deepLink is JoinJalleviaGameDeepLink)
		{
			DestroyAvatarManager();
			RunCommand(JoinJalleviaGameCommand.Create(this, ((JoinJalleviaGameDeepLink)deepLink).actorSessionId, false), JoinJalleviaGameDone);
		}
		else if (deepLink is PlayMpGameDeepLink)
		{
			// The panel passes to the game command, which has no parent, and the field is cleared
			// so no later game receives it.
			RunAndExit (PlayMpGameCommand.Create (null, versusPanel));
			versusPanel = null;
		}
		else if (deepLink is JalleviaRoomDeepLink)
		{
			RunAndExit(JalleViaRoomCommand.Create(null, false));
		}
		else if (deepLink is EarnCreditsDeepLink)
		{
			RunCommand (TypedBaseCommand<EarnCreditsCommand>.Create (this), RestoreHome);
		}
		else if (deepLink is SpinsAndScratchersDeepLink)
		{
			RunCommand (SpinsAndScratchersCommand.Create (this, (SpinsAndScratchersDeepLink)deepLink), SpinsAndScratchersEnd);
		}
		else if (deepLink is TurfWarDeepLink)
		{
			// Not run through RunCommand, so activeCommand stays as it was; StartTurfWarMenu
			// either redirects to the club screen or refreshes the status and restores home.
			StartCoroutine(StartTurfWarMenu());
		}
		else if (deepLink is TournamentHomeDeepLink)
		{
			TournamentHomeCommand command = TournamentHomeCommand.Create(this, (TournamentHomeDeepLink)deepLink);
			RunCommand (command, TournamentHomeEnd);
		}
		else if (deepLink is BattleDeepLink)
		{
			RunCommand (TypedBaseCommand<BattleCommand>.Create (this), BattleCommandEnd);
		}
		else if (deepLink is PlaySpGameDeepLink)
		{
			RunAndExit (TypedBaseCommand<PlaySpGameCommand>.Create (null));
		}
		else if (deepLink is PlayFTEDeepLink)
		{
			// Created with no parent because RunAndExit destroys this menu right after running it.
			PlayFTECommand command = TypedBaseCommand<PlayFTECommand>.Create (null);
			command.startWithPutting = ((PlayFTEDeepLink)deepLink).startWithPutting;
			RunAndExit (command);
		}
		else if (deepLink is CreateMPGameDeepLink)
		{
			// This is created with a null parent, unlike the other RunCommand branches, yet it is
			// still awaited and handled by CreateMPGameEnd.
			RunCommand (CreateMPGameCommand.Create (null, (CreateMPGameDeepLink)deepLink), CreateMPGameEnd);
		}
		else if (deepLink is ClashNotificationEndDeepLink)
		{
			ClashNotificationEndDeepLink notificationDeepLink = (ClashNotificationEndDeepLink)deepLink;
			
			// The notification is built from TurfWarData when the link carries no clash event, as
			// OnTurfwarStatusChange creates it, or from the event as OnClash creates it.
			if(notificationDeepLink.clashEvent == null)
			{
				RunCommand (ClashNotificationCommand.Create (this, notificationDeepLink.data), ClashNotificationEnd);
			}
			else
			{
				RunCommand (ClashNotificationCommand.Create (this, notificationDeepLink.clashEvent), ClashNotificationEnd);
			}
		}
		else if (deepLink is SponsorshipDeepLink)
		{
			RunCommand (TypedBaseCommand<SponsorshipCommand>.Create (this), RestoreHome);
		}
		else if (deepLink is LevelUpDeepLink)
		{
			LevelAndTierUpCommand cmd = TypedBaseCommand<LevelAndTierUpCommand>.Create (this);
			cmd.levelUpTitle = StringTable.GetString ("LevelUp");
			RunCommand (cmd, RestoreHome);
		}
		else if (deepLink is CountryClubLevelUpDeepLink)
		{
			RunCommand (TypedBaseCommand<CountryClubLevelUpCommand>.Create (this), RestoreHome);
		}
		else if (deepLink is SaveAccountDeepLink)
		{
			// Unlike the other branches, the header is suspended here as well as the home set.
			HeaderCommand.instance.Suspend();
			RunCommand(SaveAccountPromptCommand.Create(this, SaveAccountPromptCommand.DialogVariation.Default), RestoreHome);
		}
		else
		{
			throw new System.ArgumentException ("Unhandled Deep Link: " + deepLink.GetType());
		}
	}

	private void SpinsAndScratchersEnd(SpinsAndScratchersCommand command)
	{
		//go back the main menu unless Sponsorship has triggered exiting to the coin game play screen
		if (SponsorLogic.ShowSponsorFTE)
		{
			DispatchDeepLink(new CreateMPGameDeepLink(false, CreateMPGameDeepLink.ExitLink.Home));
		}
		else
		{
			RestoreHome(command);
		}
	}

	void ClashNotificationEnd (ClashNotificationCommand command)
	{
		// A clash game goes straight to single-player play, the coin game option opens game
		// creation with a Home exit, and anything else restores home.
		switch (command.result)
		{
			case ClashNotificationCommand.Result.PlayClashGame:
				DispatchDeepLink(new PlaySpGameDeepLink());
				break;
			case ClashNotificationCommand.Result.EnterCoinGameScreen:
				DispatchDeepLink(new CreateMPGameDeepLink(false, CreateMPGameDeepLink.ExitLink.Home));
				break;
			default:
				RestoreHome(command);
				break;
		}
	}

	void CreateMPGameEnd (CreateMPGameCommand command)
	{
		// The panel is kept only when one was provided, so an earlier panel is not replaced with
		// null.
		if(command.versusPanel != null)
		{
			versusPanel = command.versusPanel;
		}

		// Results are checked first and exitLink only as a fallback. For example, with no special
		// result and the PlayMenu exit set by GameSelectionComplete, the player lands back on the
		// play menu.
		if (command.result == CreateMPGameCommand.Result.PlayGame)
		{
			DispatchDeepLink (new PlayMpGameDeepLink ());
		}
		else if (command.result == CreateMPGameCommand.Result.JoinInvitedGame)
		{
			// The active invitation's type decides which join command is used.
			if(InvitationManager.activeInvitation.isJalleviaInvite())
			{
				DispatchDeepLink(new JoinJalleviaGameDeepLink(InvitationManager.activeInvitation.actorSessionId));
			}
			else
			{
				DispatchDeepLink(new JoinMPGameDeepLink(InvitationManager.activeInvitation.actorSessionId));
			}
		}
		else if (command.result == CreateMPGameCommand.Result.Proshop)
		{
			DispatchDeepLink(new ProShopDeepLink(TopShopCommand.TopShopDeepLink.Deals));
		}
        else if (command.result == CreateMPGameCommand.Result.CountryClub)
        {
			DispatchDeepLink(new CountryClubsDeepLink(CountryClubsDeepLink.ExitLink.Home, CountryClubCommand.InitDisplay.Normal));
        }
		else
		{
			switch (command.exitLink)
			{
				case CreateMPGameDeepLink.ExitLink.PlayMenu:
					DispatchDeepLink(new TopMenuPlayDeepLink());
					break;
				case CreateMPGameDeepLink.ExitLink.TurfWar:
					DispatchDeepLink(new TurfWarDeepLink());
					break;
				default:
					RestoreHome(command);
					break;
			}
		}
	}
	
	void OptionsEnd(OptionsCommand command)
	{
		switch(command.result)
		{
			// On logout, pending requests are cleared, the session is logged out, and a parentless
			// FrontEndCommand starts. Then the header and this menu are destroyed, so no handler
			// returns here.
			case OptionsCommand.Result.Logout:
				NeutronRequestQueueCommand.instance.Reset();	// clear any pending requests
				SessionLogic.HandleLogout();
				FrontEndCommand feCommand = TypedBaseCommand<FrontEndCommand>.Create(null);
				feCommand.Run();

				CommandDestroy(headerCommand);
				Destroy();
				break;
			case OptionsCommand.Result.Tutorial:
				DispatchDeepLink(new PlayFTEDeepLink(false));
				break;
			default:
				RestoreHome(command);
				break;
		}
	}
	
	void TopOptionsEnd(TopOptionsCommand command)
	{
		// Follows the same logout sequence as OptionsEnd, without a tutorial case; any other
		// result restores home.
		TopOptionsCommand.CommandResult result = command.result;
		switch (result)
		{
			case TopOptionsCommand.CommandResult.Logout:
				{
					NeutronRequestQueueCommand.instance.Reset();
					SessionLogic.HandleLogout();
					FrontEndCommand feCommand = TypedBaseCommand<FrontEndCommand>.Create(null);
					feCommand.Run();

					CommandDestroy(headerCommand);
					Destroy();
					break;
				}
			default:
				{
					RestoreHome(command);
					break;
				}
		}
	}
	
	void ClearMenu ()
	{
		// Destroys the footer and home menu; CommandDestroy skips whichever is null.
		CommandDestroy(footer);
		CommandDestroy(homeMenuCommand);
	}
	
	void TournamentHomeEnd(TournamentHomeCommand command)
	{
		// For example, GameSelectionComplete opens tournaments with ReturnPanel.PlayMenu, so
		// leaving them without playing goes back to the play menu instead of home.
		switch(command.curState)
		{
			case TournamentHomeCommand.SubState.PlayGame:
				DispatchDeepLink(new PlaySpGameDeepLink());
			break;
			
			case TournamentHomeCommand.SubState.CountryClub:
				DispatchDeepLink(new CountryClubsDeepLink(CountryClubsDeepLink.ExitLink.Home, CountryClubCommand.InitDisplay.Normal));
			break;
			
			default:
				if (command.returnPanel == TournamentHomeCommand.ReturnPanel.PlayMenu)
				{
					DispatchDeepLink(new TopMenuPlayDeepLink());
				}
				else
				{
					RestoreHome(command);
				}
			break;
		}
	}

	IEnumerator StartTurfWarMenu() 
	{
		// Outside CallToArms, or when activation is not allowed, the club screen opens on its turf
		// war display. Otherwise the status is refreshed, home is restored whatever the result,
		// and the home menu's turf war event is updated only on success.
		if(CCLogic.turfWarState != TurfWarData.TurfWarState.CallToArms || !CCLogic.canActivateTurfWar)
        {
			DispatchDeepLink(new CountryClubsDeepLink(CountryClubsDeepLink.ExitLink.Home, CountryClubCommand.InitDisplay.Turfwar));
			yield break;
        }
        
		TurfWarStatusRequest statusRequest = new TurfWarStatusRequest();
        ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, statusRequest, StringTable.GetString("webrequest.statusTurfWar"));
        yield return StartCoroutine(erc.RunAndWait());
        erc.Destroy();
		
		// Passes null because no child command was started; CommandDestroy ignores null.
		RestoreHome(null);

		if(erc.result == ExecuteRequestCommand.Result.Success)
		{
			homeMenuCommand.UpdateTurfWarEvent();
		}
	}
	
	private void CountryClubsDone(CountryClubCommand command)
    {
		// The chosen deepLink is checked before exitLink, so a club screen opened from the play
		// menu still follows an explicit choice.
		if (command.deepLink == CountryClubCommand.DeepLink.Tournaments)
        {
			DispatchDeepLink(new TournamentHomeDeepLink(TournamentHomeCommand.ReturnPanel.Home, TournamentHomeCommand.DeepLink.CountryClub, false));
        }
		else if (command.deepLink == CountryClubCommand.DeepLink.PlayClashEvent)
        {
			DispatchDeepLink(new PlaySpGameDeepLink());
        }
		else if (command.deepLink == CountryClubCommand.DeepLink.TurfWarGame)
		{
			CreateMPGameDeepLink.ExitLink exitLink = CreateMPGameDeepLink.ExitLink.Home;
			
			// A turf war game started from the turf war display exits to TurfWar, which sends
			// CreateMPGameEnd back through StartTurfWarMenu.
			if(command.initDisplay == CountryClubCommand.InitDisplay.Turfwar)
			{
				exitLink = CreateMPGameDeepLink.ExitLink.TurfWar;
			}
			
			DispatchDeepLink(new CreateMPGameDeepLink(false, exitLink));
		}
		else if (command.deepLink == CountryClubCommand.DeepLink.CountryClub)
        {
			DispatchDeepLink(new CountryClubsDeepLink(CountryClubsDeepLink.ExitLink.Home, CountryClubCommand.InitDisplay.Normal));
        }
		else if (command.exitLink == CountryClubsDeepLink.ExitLink.PlayMenu)
		{
			DispatchDeepLink(new TopMenuPlayDeepLink());
		}
		else
		{
			RestoreHome (command);
		}
	}
	
	private void FriendsDone(FriendsCommand command)
	{
		// Only PlayGame starts a multiplayer match; every other result goes home.
		if (command.result != FriendsCommand.Result.PlayGame)
		{
			RestoreHome (command);
		}
		else
		{
			DispatchDeepLink (new PlayMpGameDeepLink ());
		}
	}

	private void InvitesDone(InvitesCommand command)
	{
		// Only the JoinGame state joins, and the invitation type picks the join command.
		if (command.Substate != InvitesCommand.STATE.JoinGame)
		{
			RestoreHome(command);
		}
		else
		{
			string invitationActorSessionId = command.invitation.actorSessionId;
			if(command.invitation.isJalleviaInvite())
			{
				DispatchDeepLink(new JoinJalleviaGameDeepLink(invitationActorSessionId));
			}
			else
			{
				DispatchDeepLink(new JoinMPGameDeepLink(invitationActorSessionId));
			}
		}
	}

	private void JoinMPGameDone (JoinMpGameCommand command)
	{
		// Any result other than ExitToHome keeps the returned panel and starts the match.
		if (command.result != JoinMpGameCommand.Result.ExitToHome)
		{
			versusPanel = command.versusPanel;
			DispatchDeepLink (new PlayMpGameDeepLink ());
		}
		else
		{
			RestoreHome (command);
		}
	}
	
	private void JoinJalleviaGameDone(JoinJalleviaGameCommand command)
	{
		// Only TG_Done moves on to the room; other results go home.
		if(command.result == JoinJalleviaGameCommand.Result.TG_Done)
		{
			DispatchDeepLink(new JalleviaRoomDeepLink());
		}
		else
		{
			RestoreHome(command);
		}
	}
	
	private void BattleCommandEnd (BattleCommand command)
	{
		// PlayGame leads to single-player play; every other result restores home.
		if (command.result == BattleCommand.Result.PlayGame)
		{
			DispatchDeepLink (new PlaySpGameDeepLink ());
		}
		else
		{
			RestoreHome (command);
		}
	}

	/// <summary>
	/// Destroys the finished child (null is allowed) and then restores home asynchronously.
	/// </summary>
	void RestoreHome (BaseCommand command)
	{
		CommandDestroy(command);
		ResumeHome ();
	}
	
	void CommandDestroy (BaseCommand command)
	{
		if (command == null)
		{
			return;
		}
		
		command.Destroy ();
	}

	void CommandResume (BaseCommand command)
	{
		CommandSuspend (command, false);
	}

	void CommandSuspend (BaseCommand command, bool suspend = true)
	{
		// Does nothing for null or when the command is already in the requested state, so a second
		// suspend or resume call changes nothing.
		if (command == null || command.isSuspended == suspend)
		{
			return;
		}

		if (suspend) { command.Suspend(); } else { command.Resume(); }
	}

	private void OnShowProfileCommandComplete (ShowProfileCommand command)
	{
		// Unused assets are unloaded and the header is resumed and taken out of profile selection
		// before the result is followed; ProShop and CountryClub chain to new links, and anything
		// else resumes home.
		TORRIFENResources.UnloadUnusedAssets ("MainMenuCommand.OnShowProfileCommandComplete");
		CommandResume (HeaderCommand.instance);

		if (headerCommand != null)
		{
			headerCommand.OnProfileSelection (false);
		}
		
		command.Destroy();

		if (command.Result == ShowProfileCommand.CommandResult.ProShop)
		{
			DispatchDeepLink (new ProShopDeepLink (TopShopCommand.TopShopDeepLink.Deals));
		}
		else if (command.Result == ShowProfileCommand.CommandResult.CountryClub)
		{
			DispatchDeepLink (new CountryClubsDeepLink (CountryClubsDeepLink.ExitLink.Home, CountryClubCommand.InitDisplay.Normal));
		}
		else
		{
			ResumeHome ();
		}
	}

	private void GameSelectionComplete (TopMenuPlayCommand command)
	{
		command.Destroy ();
		// Keeps the panel for a possible multiplayer match, then maps each play menu choice to a
		// link; SpecialEvent is handed to the home menu and unknown results resume home.
		versusPanel = command.versusPanel;

		switch (command.result)
        {
            case TopMenuPlayCommand.Result.Single:
            {
				DispatchDeepLink (new PlaySpGameDeepLink ());
				break;
            }
            case TopMenuPlayCommand.Result.Multi:
            {
                DispatchDeepLink (new PlayMpGameDeepLink());
                break;
            }
            case TopMenuPlayCommand.Result.ProShop:
            {
                DispatchDeepLink (new ProShopDeepLink(TopShopCommand.TopShopDeepLink.Deals));
                break;
            }
            case TopMenuPlayCommand.Result.Jallevia:
            {
                DispatchDeepLink (new JalleviaRoomDeepLink());
                break;
            }
            case TopMenuPlayCommand.Result.CountryClub:
            {
				DispatchDeepLink(new TournamentHomeDeepLink(TournamentHomeCommand.ReturnPanel.PlayMenu, TournamentHomeCommand.DeepLink.CountryClub, true));
                break;
            }
            case TopMenuPlayCommand.Result.CreateMPGame:
            {
				DispatchDeepLink(new CreateMPGameDeepLink(false, CreateMPGameDeepLink.ExitLink.PlayMenu));
                break;
            }
			case TopMenuPlayCommand.Result.PlayFriends:
            {
				DispatchDeepLink(new CreateMPGameDeepLink(CreateMPGameDeepLink.ExitLink.PlayMenu, true));
                break;
            }
			case TopMenuPlayCommand.Result.SwingTraining:
			{
				DispatchDeepLink(new PlayFTEDeepLink(false));
				break;
			}
			case TopMenuPlayCommand.Result.CTTH:
			{
				DispatchDeepLink(new TournamentHomeDeepLink(TournamentHomeCommand.ReturnPanel.PlayMenu, TournamentHomeCommand.DeepLink.ReadyGo, true));
				break;
			}
			case TopMenuPlayCommand.Result.SpecialEvent:
			{
				homeMenuCommand.PromoDeepLink(TournamentHomeCommand.ReturnPanel.PlayMenu);
				break;
			}
            default:
            {
                ResumeHome();
                break;
            }
        }
	}

	/// <summary>
	/// Tears down the avatar, resets the focused card index to 0 and runs the next command, which
	/// has no parent, then exits and destroys this menu.
	/// </summary>
	private void RunAndExit (BaseCommand command)
	{
		DestroyAvatarManager ();
		TopMenuLogic.focusedCardIndex = 0;
		command.Run ();
		Exit ();
		Destroy ();
	}

	/// <summary>
	/// Subscribes the end callback before running, and leaves activeCommand and the home set
	/// untouched.
	/// </summary>
	private T RunSideCommand<T> (T command, System.Action<BaseCommand> endCommand) where T : BaseCommand
	{
		command.OnComplete += endCommand;
		command.Run ();
		return command;
	}

	/// <summary>
	/// Typed end handler, so callbacks receive the concrete command, such as TopMenuPlayCommand,
	/// with its result fields.
	/// </summary>
	delegate void EndCommand<T> (T command);

	private T RunCommand<T> (T command, EndCommand<T> endCommand) where T : BaseCommand
	{
		StartCoroutine (RunAndWait (command, endCommand));
		return command;
	}

	/// <summary>
	/// Replacing the front command destroys the previous one unless it is home, which stays alive
	/// suspended. The new child is awaited, destroyed, and then its end handler runs.
	/// </summary>
	private IEnumerator RunAndWait<T> (T command, EndCommand<T> end) where T : BaseCommand
	{
		// only destroy the old command if we don't want it to persist
		if (activeCommand != homeMenuCommand)
		{
			activeCommand.Destroy();
		}

		activeCommand = command;
		
		yield return StartCoroutine (command.RunAndWait ());
		command.Destroy ();

		if (end != null)
		{
			end (command);
		}
	}

	private void SetTournamentResultsPopup (bool isPopupAllowed)
	{
		// Guards against a null tournament results command.
		if(tournamentResultsCommand != null)
		{
			tournamentResultsCommand.isPopupAllowed = isPopupAllowed;
		}
	}

	void OnTournamentResultsComplete (BaseCommand c)
	{
		tournamentResultsCommand.OnComplete -= OnTournamentResultsComplete;
		tournamentResultsCommand.Destroy();
	}
	
	void ResumeHome()
	{
		StartCoroutine(RestoreHomeAux());
	}

	private IEnumerator RestoreHomeAux()
	{
		// The avatar is rebuilt or reset first, then the home set resumes, home becomes the front
		// command again, and tournament popups are allowed once more.
		yield return StartCoroutine (InitAvatar ());
		BaseCommand[] commands = new BaseCommand[]{ homeMenuCommand, tournamentResultsCommand, smc, mpBannerNotificationCommand };
		ResumeMany (commands);
		activeCommand = homeMenuCommand;
		SetTournamentResultsPopup (true);
	}

	void SuspendHome ()
	{
		// Suspends the same four commands that RestoreHomeAux resumes, and blocks tournament
		// popups while away from home.
		BaseCommand[] commands = new BaseCommand[]{ homeMenuCommand, tournamentResultsCommand, smc, mpBannerNotificationCommand };
		SuspendMany (commands);
		SetTournamentResultsPopup (false);
	}

	protected virtual void OnDestroy ()
	{
		// Destroys the menu's children and the avatar object, then removes the invitation, urgent
		// message, header and event handlers that setup added.
		ClearMenu ();

		CommandDestroy (tournamentResultsCommand);
		CommandDestroy (mpBannerNotificationCommand);
		CommandDestroy (turfWarEndedCommand);

		if (AvatarManager.instance != null)
		{
			Destroy(AvatarManager.instance.gameObject);
		}

		InvitationManager.instance.UnSubscribeOnInvite(OnInvitation);
		SessionLogic.OnUrgentMessage -= OnUrgentMessage;
		if (headerCommand != null)
		{
			headerCommand.OnDisplayBoost -= OnBoostDisplay;
			headerCommand.OnMembershipRenewal -= OnMembershipRenewal;
			headerCommand.onButtonPushed = null;
		}
		
		DetachCallbacks ();
	}
}
