/*
 * Runs the options screen. On run it records the current option values, adds a header bar with a
 * back handler, hides the avatar display and starts a coroutine. That coroutine fetches country
 * club pass info when none is cached, builds the options panel and then loops over clicks. Section
 * buttons switch the visible tab, and logout goes through a confirm dialog. Back, from the header
 * or the Android key, runs CloseDown. CloseDown saves only the options that differ from the
 * recorded values, shows a saved dialog, rechecks the swing device and broadcasts the update
 * before exiting.
 */
using System.Collections;

public class TopOptionsCommand : TypedBaseCommand< TopOptionsCommand >
{
	/// <summary>
	/// Outcome of the screen. Failed is set only when pass info cannot be fetched, and Logout only
	/// after a confirmed logout.
	/// </summary>
	public enum CommandResult
	{
		None = 0,
		Failed,
		Logout
	}

	public CommandResult			result			= CommandResult.None;

	HeaderCommand.NavHandle			navHandle;
	MultiLoader						multiLoaderPanel;
	TopOptionsPanel					optionsPanel;
	EquipmentSavedPanel				savedPanel;
	/// <summary>
	/// Written by DisableNotifications so that LogOutPlayer can read the outcome after yielding on
	/// that coroutine.
	/// </summary>
	ExecuteRequestCommand.Result	cancelNotificationResult;
	/// <summary>
	/// These initial values are compared against the live OptionsLogic values in SaveAndExit, so
	/// that only changed settings are sent to the server.
	/// </summary>
	bool							initialShotPalState;
	bool							initialPutterPalState;
	bool							initialCustomEquipmentState;
	int								initialLanguageIndex;
	int								initialCCPAssActivationIndex;

	protected override void OnRun()
	{
		// Must run before the panel exists and before any option can change, or the comparisons in
		// SaveAndExit would see no difference.
		SetInitialStates();
		CreateHandle();

		if(AvatarDisplayCommand.instance)
		{
			AvatarDisplayCommand.instance.FadeOutImmediate();
		}

		SubscribeEvents();
		StartCoroutine( Options() );
	}

	IEnumerator Options()
	{
		if(ProShopLogic.cachedPassItem == null)
		{
			yield return StartCoroutine( GetCountryClubPassInfo() );
		}

		// Only GetCountryClubPassInfo sets Failed, so this exits before any panel is created.
		if(result == CommandResult.Failed)
		{
			Exit();
			yield break;
		}

		CreatePanel();

		// Yielding a plain value resumes on the next frame, which gives the new panel one frame
		// before the listener is attached.
		yield return 1;
		StartCoroutine( ListenForClick() );
	}

	IEnumerator ListenForClick()
	{
		yield return 1;

		// One listener is created and reused for every pass of the loop; the loop ends only
		// through the Android back key.
		ClickListener click = optionsPanel.CreateClicklistener();

		while(true)
		{
			// Device keys are enabled only while waiting for a click, so input is ignored while a
			// chosen action runs.
			click.EnableDeviceKeys();
			yield return StartCoroutine( click );

			click.DisableDeviceKeys();
			UnityEngine.GameObject clickTarget	= click.Pop();
		
			if(clickTarget == ApplicationEventManager.androidBackKeyObject)
			{
				yield return StartCoroutine( CloseDown() );
				yield break;
			}
			if( clickTarget == optionsPanel.homeButton.button.gameObject )
			{
				optionsPanel.SetHomeOptions();
				continue;
			}
			if( clickTarget == optionsPanel.graphicButton.button.gameObject )
			{
				optionsPanel.SetGraphicOptions();
				continue;
			}
			if( clickTarget == optionsPanel.audioButton.button.gameObject )
			{
				optionsPanel.SetAudioOptions();
				continue;
			}
			if( clickTarget == optionsPanel.deviceButton.button.gameObject )
			{
				optionsPanel.SetDeviceOptions();
				continue;
			}
			if( clickTarget == optionsPanel.accountButton.button.gameObject )
			{
				optionsPanel.SetAccountOptions();
				continue;
			}
			if( clickTarget == optionsPanel.faqButton.button.gameObject )
			{
				optionsPanel.SetFAQOptions();
				continue;
			}

			// The tab buttons are tested first by object identity; the remaining checks ask the
			// panel whether the target belongs to one of its controls.
			if( optionsPanel.WantsToLogOut( clickTarget ) )
			{			
				yield return StartCoroutine( LogOutPlayer() );
				continue;
			}
			if( optionsPanel.Facebook( clickTarget ) )
			{
				Facebook();
				continue;
			}
			// A platform control is handled by the panel itself when tested, so the loop just
			// continues.
			if(optionsPanel.Platform(clickTarget))
			{
				continue;
			}
			if( optionsPanel.TermsAndPrivacy( clickTarget ) )
			{
				// Both pages are opened one after the other from a single click.
				UnityEngine.Application.OpenURL(ApplicationLogic.GetTermsURL());
				UnityEngine.Application.OpenURL(ApplicationLogic.GetPrivacyURL());
				continue;
			}

			continue;
		}
	}

	IEnumerator LogOutPlayer()
	{
		optionsPanel.Hide(true);

		LogoutConfirmPanel lgp = PanelFactory.Instance().CreateLogoutConfirmPanel();
		ClickListener logoutClick = lgp.CreateClickListener();
		logoutClick.EnableDeviceKeys();


		yield return StartCoroutine( logoutClick );
		UnityEngine.GameObject logoutclickTarget = logoutClick.Pop();
		logoutClick.DisableDeviceKeys();

		// Any other target, such as a cancel button, leaves result unchanged and falls through to
		// the restore step below.
		if( logoutclickTarget == lgp.confirmButton.gameObject )
		{
			bool skipLogout = false;

			// An unchecked box means push notifications must be removed first; logout goes ahead
			// only if that removal succeeds.
			if(lgp.checkBox.value == false)
			{
				// Preset to Failed so that a stale Success from an earlier attempt cannot allow
				// logout.
				cancelNotificationResult = ExecuteRequestCommand.Result.Failed;

				yield return StartCoroutine(DisableNotifications());

				if(cancelNotificationResult != ExecuteRequestCommand.Result.Success)
				{
					skipLogout = true;
				}
			}

			if(skipLogout)
			{
				result = CommandResult.None;
			}
			else
			{
				result = CommandResult.Logout;
			}
		}

		lgp.Destroy();

		// Result is None on cancel or after a failed notification removal, so the panel is shown
		// again; otherwise the command exits with Logout.
		if(result == CommandResult.None)
		{
			optionsPanel.Hide(false);
		}
		else
		{
			Exit();
		}
	}

	/// <summary>
	/// A missing or empty device token counts as success, since there is nothing to unregister.
	/// Local push notifications are removed only after the server confirms.
	/// </summary>
	IEnumerator DisableNotifications()
	{
		string token = PushNotificationLogic.GetDeviceToken();

		if( string.IsNullOrEmpty(token) )
		{
			cancelNotificationResult = ExecuteRequestCommand.Result.Success;
			yield break;
		}

		RemoveRegistrationIdRequest rdt = new RemoveRegistrationIdRequest(token);
		var erc = ExecuteRequestCommand.Create(this, rdt, "Removing Device Token...");
		yield return StartCoroutine( erc.RunAndWait() );
		erc.Destroy();
		cancelNotificationResult = erc.result;

		if(erc.result == ExecuteRequestCommand.Result.Success)
		{
			PushNotificationLogic.RemovePushNotifications();
		}
	}

	IEnumerator GetCountryClubPassInfo()
	{
		// Repeats the cache check from Options, so the request is skipped whenever a pass item is
		// already stored.
		if(ProShopLogic.cachedPassItem != null) { yield break; }

		GetItemRequest gir = new GetItemRequest();
		gir.gameItemId = ProShopLogic.ticketItemId;

		var erc = ExecuteRequestCommand.Create(this, gir, StringTable.GetString("gift.requestmessage1"));
		yield return StartCoroutine( erc.RunAndWait() );
		erc.Destroy();

		if(erc.result != ExecuteRequestCommand.Result.Success)
		{
			result = CommandResult.Failed;
			yield break;
		}

		// Caches the item in shared static state, so later openings of this screen skip the
		// request.
		ProShopLogic.cachedPassItem = gir.response.itemWrapper;
	}

	IEnumerator CloseDown()
	{
		navHandle.OnBackButton -= OnBackButton;
		yield return StartCoroutine( SaveAndExit() );

		if( AvatarDisplayCommand.instance )
		{
			AvatarDisplayCommand.instance.FadeInImmediate();
		}

		// The header back handler is detached on entry, so a second back press while closing
		// does not start CloseDown again.
		UnsubscribeEvents();
		StartCoroutine( HeaderCommand.instance.RemoveHandle( navHandle ) );
		Exit();
	}
	
	/// <summary>
	/// Each changed setting is saved in turn behind one loader, and the loader is removed before
	/// the saved dialog appears.
	/// </summary>
	IEnumerator SaveAndExit()
	{
		CreateMultiloader();

		if(OptionsLogic.shotPalEnabled.Get() != initialShotPalState)
		{
			yield return StartCoroutine( SaveShotPal() );
		}
		if(OptionsLogic.putterPalEnabled.Get() != initialPutterPalState)
		{
			yield return StartCoroutine( SavePutterPal() );
		}
		if(OptionsLogic.language.Get() != initialLanguageIndex)
		{
			yield return StartCoroutine( SaveLanguage() );
		}

		// The pass choice and the equipment choice travel in one preferences request, so a change
		// to either sends both.
		bool ccPassActivationChange	= OptionsLogic.ccPassOption.GetIndex() != initialCCPAssActivationIndex;
		bool customEquipmentChange	= OptionsLogic.customizeEquipmentOption.Get() != initialCustomEquipmentState;
		if(ccPassActivationChange || customEquipmentChange)
		{
			yield return StartCoroutine(SavePassUseOption(customEquipmentChange));
		}

		DestroyMultiloader();
		yield return StartCoroutine( ShowSaved() );
		yield return StartCoroutine( SwingDeviceCheck() );
		BroadcastUpdate();
	}

	IEnumerator ShowSaved()
	{
		if( !savedPanel )
		{
			savedPanel = PanelFactory.Instance().CreateEquipmentSavedPanel();
			savedPanel.Init(EquipmentSavedPanel.SaveType.Options);
		}

		// The dialog stays up for its configured delay and is then destroyed; it is created only
		// if not already present.
		yield return new UnityEngine.WaitForSeconds( savedPanel.closeDialogDelay );
		savedPanel.Destroy();
	}

	IEnumerator SwingDeviceCheck()
	{
		// With a startup device set, the session check runs when needed and then the application
		// restarts. With None, the connect flow runs instead.
		SwingDeviceManager.SelectDevice( SwingDeviceLogic.startupSwingDevice );

		if(SwingDeviceLogic.startupSwingDevice != SwingDeviceType.None)
		{
			if(CheckSwingDeviceSessionCommand.ShouldRun())
			{
				CheckSwingDeviceSessionCommand checkSwingDeviceSessionCommand = CheckSwingDeviceSessionCommand.Create(this);
				yield return StartCoroutine(checkSwingDeviceSessionCommand.RunAndWait());
				checkSwingDeviceSessionCommand.Destroy();
			}

			RestartApplicationCommand r = RestartApplicationCommand.Create();
			yield return StartCoroutine( r.RunAndWait() );
			r.Destroy();
		}
		else
		{
			SwingDeviceConnectCommand c = SwingDeviceConnectCommand.Create(this);
			yield return StartCoroutine( c.RunAndWait() );
			c.Destroy();
		}
	}

	IEnumerator SaveShotPal()
	{
		var shotPalReq			= new SetCountShotPalShotsRequest();
		shotPalReq.isEnabled	= OptionsLogic.shotPalEnabled.Get();

		var erc = ExecuteRequestCommand.Create(this, shotPalReq, StringTable.GetString("webrequest.saveoptions"));
		yield return StartCoroutine( erc.RunAndWait() );
		erc.Destroy();

		if(erc.result != ExecuteRequestCommand.Result.Success)
		{
			Exit();
			yield break;
		}

		// The local player flag changes only after the server accepts the value.
		CurrentPlayer.CountShotPalShots = shotPalReq.isEnabled;
	}

	IEnumerator SavePutterPal()
	{
		var putterPalReq			= new SetCountPutterPalPuttsRequest();
		putterPalReq.isEnabled		= OptionsLogic.putterPalEnabled.Get();
		
		var erc = ExecuteRequestCommand.Create(this, putterPalReq, StringTable.GetString("webrequest.saveoptions"));
		yield return StartCoroutine( erc.RunAndWait() );
		erc.Destroy();
		
		if(erc.result != ExecuteRequestCommand.Result.Success)
		{
			NotifyComplete();
			yield break;
		}
		
		CurrentPlayer.CountPutterPalPutts = putterPalReq.isEnabled;
	}
	
	IEnumerator SaveLanguage()
	{
		//doing this locally so that the request goes thought properly
		StringTable.SetLanguageByCode( LocalizationLogic.GetLanguageCode(CurrentPlayer.prefferedLanguage) );

		var request = new SetLanguageRequest();
		// The request sends the player's preferred language id, and external strings are refreshed
		// only after the server accepts it.
		request.languageId = CurrentPlayer.prefferedLanguage;

		var erc = ExecuteRequestCommand.Create(this, request, StringTable.GetString("webrequest.saveoptions"));
		yield return StartCoroutine( erc.RunAndWait() );
		erc.Destroy();
		
		if(erc.result != ExecuteRequestCommand.Result.Success)
		{
			Exit();
			yield break;
		}

		RefreshExternalStringsCommand refreshExtStringTableCmd = RefreshExternalStringsCommand.Create(this);
		yield return StartCoroutine( refreshExtStringTableCmd.RunAndWait() );
		refreshExtStringTableCmd.Destroy();

		LocalizationLogic.TrackLanguageBeingSelected();
	}

	/// <summary>
	/// Sends the pass and equipment preferences and sets the one-shot equipment change flags on the
	/// player. The request result is not checked.
	/// </summary>
	IEnumerator SavePassUseOption(bool equipmentChanged)
	{
		var request		= new SetPlayerPreferences();
		var p			= CurrentPlayer;
		request.AutoActivateCCPass				= CurrentPlayer.autoActivateCCPass;
		request.AutoAllowCCPassFund				= CurrentPlayer.autoAllowCCPassFund;
		request.CustomEquipment					= CurrentPlayer.customEquipment ? 1:0;

		// Example: switching custom equipment on gives hasChangedToAdvancedEquipment true and
		// hasChangedToNormalEquipment false. If only the pass option changed, both flags are
		// cleared.
		if(equipmentChanged)
		{
			p.hasChangedToAdvancedEquipment	= p.customEquipment;
			p.hasChangedToNormalEquipment	= !p.customEquipment;
		}
		else
		{
			p.hasChangedToAdvancedEquipment = p.hasChangedToNormalEquipment	= false;
		}
		
		var erc = ExecuteRequestCommand.Create(this, request, StringTable.GetString("webrequest.saveoptions"));
		yield return StartCoroutine( erc.RunAndWait() );
		erc.Destroy();
	}

	/// <summary>
	/// The pass option is recorded by its index, while the other options are recorded by their
	/// values.
	/// </summary>
	void SetInitialStates()
	{
		initialShotPalState				= OptionsLogic.shotPalEnabled.Get();
		initialPutterPalState			= OptionsLogic.putterPalEnabled.Get();
		initialCustomEquipmentState		= OptionsLogic.customizeEquipmentOption.Get();
		initialLanguageIndex			= OptionsLogic.language.Get();
		initialCCPAssActivationIndex	= OptionsLogic.ccPassOption.GetIndex();
	}

	void CreateHandle()
	{
		navHandle = HeaderCommand.TemplateAllVisible();
		navHandle.swooshColor	= ColorLogic.EquimentHeader;
		navHandle.headerLine	= StringTable.GetExpandedString("Generic.Options");
		navHandle.mode			= HeaderPanel.Mode.Sub;
		
		navHandle.OnBackButton	+= OnBackButton;
		HeaderCommand.instance.CreateHandle( navHandle );
	}

	void CreatePanel()
	{		
		optionsPanel	= TopOptionsPanel.Create();
		optionsPanel.Init();
	}

	void Facebook()
	{	
		if(PlayerLogic.HasFacebookSession())
		{			
			PlayerLogic.FacebookLogin();
		}
		else
		{
			PlayerLogic.FacebookLogout();
			optionsPanel.OnUpdateFacebookSession();
		}
	}

	void SubscribeEvents()
	{
		OptionsLogic.SubscribeToOptionEvents();
	}

	void UnsubscribeEvents()
	{
		OptionsLogic.UnsubscribeFromOptionEvents();
		navHandle.OnBackButton -= OnBackButton;
	}

	/// <summary>
	/// Header back handler; CloseDown detaches it on entry, so it fires at most once per close.
	/// </summary>
	void OnBackButton()
	{
		StartCoroutine(CloseDown());
	}

	void CreateMultiloader()
	{
		multiLoaderPanel	= MultiLoader.Create();
		multiLoaderPanel.Show();
	}

	/// <summary>
	/// Null guard and reset make a repeated call harmless.
	/// </summary>
	void DestroyMultiloader()
	{
		if(multiLoaderPanel == null) { return; }
		multiLoaderPanel.Destroy();
		multiLoaderPanel	= null;
	}

	/// <summary>
	/// Runs last, after every save and the device check, so listeners see the final values.
	/// </summary>
	void BroadcastUpdate()
	{
		OptionsLogic.OnOptionsSaved();

		PlayerLogic.CurrentPlayer.PlayerUpdate();
	}

	Player CurrentPlayer
	{
		get
		{
			return PlayerLogic.CurrentPlayer;
		}
	}

	/// <summary>
	/// Only the options panel is released here; the saved dialog and the loader are destroyed by
	/// their own coroutines.
	/// </summary>
	override protected void OnDestroy()
	{
		PanelLogic.DestroyPanel(optionsPanel);
	}
}
