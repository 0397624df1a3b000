/*
 * Runs the settings screen as one coroutine that builds the screen, reads clicks until the player
 * leaves, and saves the changes on the way out. RunInternal records the swing device in use,
 * creates the header handle, makes sure the pass item is cached, snapshots the player's avatar and
 * builds the panel, then hands control to ClickLoop. ClickLoop dispatches each click by the
 * clicked object's name and then offers the same object to AvatarChange for avatar rockers.
 * Closing goes through CloseDown and SaveAndExit, which sends one request per changed group, shows
 * a saved notice and switches or restarts the swing device when the startup device changed. The
 * fields result, clickListen, AvatarData and navHandle are shared across these coroutines, and
 * OnDestroy undoes the event subscriptions and panels set up at start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OptionsCommand : TypedBaseCommand<OptionsCommand> {
    /// <summary>
    /// Outcome read from result; it starts as None and is only ever set to HomeMenu by the opt-in
    /// handlers, to Tutorial by the tutorial button, or to Logout through EndMenu.
    /// </summary>
    public enum Result {
        None,
        HomeMenu,
        Closed,
        GameCenter,
        GoogleAchievements,
        GoogleLeaderboard,
        Tutorial,
        Logout,
        Feedback,
        TermsAndPrivacy
    }
	
	/// <summary>
	/// Must be set before the command runs: Game puts the avatar into its settings pose, MainMenu
	/// enables the photo upload prompt, and CreatePanel copies the value into
	/// OptionsLogic.openendIn.
	/// </summary>
	public OptionsLogic.OpenedIn openedIn;
	
	/// <summary>
	/// Loop condition of ClickLoop, cleared by EndMenu; it is only tested after the current click
	/// has been fully handled.
	/// </summary>
	bool clickListen = true;
	
	private ErrorDialogCommand deviceErrorDisplay;
	private OptionsPanel optionsPanel;
	/// <summary>
	/// Loader shown while SaveAndExit sends requests; OnDestroy removes it if a save was
	/// interrupted.
	/// </summary>
	private MultiLoader multiLoaderPanel;
	private EquipmentSavedPanel savedPanel;
	/// <summary>
	/// Stands in for a return value of DisableNotifications, since a coroutine cannot return one;
	/// callers read it after yielding.
	/// </summary>
	private ExecuteRequestCommand.Result removePushResult;
	/// <summary>
	/// Header handle created in CreateHandle, hidden and shown around the login command, and
	/// destroyed in OnDestroy.
	/// </summary>
	private HeaderCommand.NavHandle	navHandle;
	
    public OptionsCommand.Result result {
        get;private set;
    }
  
    /// <summary>
    /// Working copy edited by the rockers; it is created empty and filled by InitSelections during
    /// SetPanel.
    /// </summary>
    public AvatarData AvatarData {
        get;private set;
    }
	
    /// <summary>
    /// Snapshot taken when the screen opens and never reassigned; HasAvatarChanged compares
    /// AvatarData against it.
    /// </summary>
    public AvatarData DefaultAvatarData {
        get;private set;
    }

	/// <summary>
	/// Device mode when the screen opened; SaveAndExit compares it with
	/// SwingDeviceLogic.startupSwingDevice, which the opt-in handlers change.
	/// </summary>
	private SwingDeviceType savedSelectedDevice;
	
	
    protected override IEnumerator RunInternal()
    {
		// Read first, before ToggleEvritixOptions or an opt-in handler calls
		// SwingDeviceManager.SelectDevice.
		savedSelectedDevice = SwingDeviceManager.swingDeviceMode;
		
		CreateHandle();
		
        // The pass item is fetched once and cached in ProShopLogic before the panel is built.
        yield return StartCoroutine(GetCountryClubPassInfo());
		
        // Left empty here; InitSelections copies the current options into it.
        AvatarData = new AvatarData();
        DefaultAvatarData = PlayerLogic.GetLocalAvatarData();

        // Creating the panel also subscribes to the opt-in and avatar-loaded events, so navHandle
        // must already exist for ResetHeaderPanel.
        CreatePanel();

        yield return null;

		if (openedIn == OptionsLogic.OpenedIn.Game) {
			if (SwingDeviceManager.IsDeviceMode == false) {		//do not change the avatar when we are in device range mode.
				RenderObjectController.instance.SetAvatarForSettingsScreen(true, false);
				
				if (!GameLogic.IsLocalPlayerActive()) {
					RenderObjectController.instance.SetLocalAvatarToIdle();
					yield return new WaitForEndOfFrame(); //wait so avatar can update before it is enabled again below
				}
			}
		}
	
		if (AvatarDisplayCommand.instance != null) {
			AvatarDisplayCommand.instance.SetDisplayScreen(AvatarDisplayPanel.DisplayScreen.Settings, true);
			yield return StartCoroutine(AvatarDisplayCommand.instance.FadeIn());
		}
	
		// The header back button routes to CloseDown, the same save-and-exit path as ButtonClose;
		// CloseDown removes the handler again.
		navHandle.OnBackButton = OnBackButton;

        SetPanel();

		// Applies the startup device's visibility to the Evritix buttons and selects that device
		// before the first click is read.
		ToggleEvritixOptions();
		
        // RunInternal ends when ClickLoop returns, that is after a close, the tutorial button or
        // EndMenu.
        yield return StartCoroutine(ClickLoop());
    }
	
	 /// <summary>
	 /// Each pass creates a fresh listener, waits for one click and matches the object's exact
	 /// name; names without a case fall through to AvatarChange.
	 /// </summary>
	 private IEnumerator ClickLoop()
    {
        clickListen = true;
        while (clickListen) {
            ClickListener click = optionsPanel.CreateClickListener();
			click.EnableDeviceKeys();
			yield return StartCoroutine(click);
			
            GameObject clickTarget = click.Pop();

			switch(clickTarget.name){
					
				// The back key and the close button both disable device keys, save through
				// CloseDown and leave with yield break, so AvatarChange is skipped.
				case "AndroidBackButton":
					click.DisableDeviceKeys();
                    yield return StartCoroutine(CloseDown());
					yield break;	
				case "ButtonClose":
					click.DisableDeviceKeys();
                    yield return StartCoroutine(CloseDown());
                    yield break;
					
				case "Button_LogOut":
                    // A confirmed logout clears clickListen through EndMenu, so the loop ends
                    // after this click.
                    yield return StartCoroutine(HandleLogoutAttempt());
                    break;
					
				case "Button_FacebookDisconnected":
                    PlayerLogic.FacebookLogin();
                    break;
					
				case "Button_FacebookConnected":
                    // Only the logout side refreshes the panel's Facebook state here.
                    PlayerLogic.FacebookLogout();
            		optionsPanel.OnUpdateFacebookSession();
                    break;
					
				case "Button_Feedback":
					Application.OpenURL(EnvironmentConfig.instance.userInteraction.GetFeedbackUrl("Profile-SendFeedback", ClientSession.instance.username, LoginLogic.GetDeviceID()));
					Application.OpenURL(EnvironmentConfig.instance.userInteraction.GetFeedbackUrl("Contact", ClientSession.instance.username, LoginLogic.GetDeviceID()));
					break;
					
				case "Button_TermsAndPrivacy":
					Application.OpenURL(ApplicationLogic.GetTermsURL());
					Application.OpenURL(ApplicationLogic.GetPrivacyURL());
					break;
					
				case "Button_Tutorial":
					// Leaves the loop without SaveAndExit, so pending edits are not sent.
					result = Result.Tutorial;	
                    yield break;
					
				case "Button_Save":
                    // Binding runs a login command with the options hidden; it can end the menu
                    // with Logout or call Exit.
                    yield return StartCoroutine(BindAccount());
                    break;
								
				case "05Evritix_AvatarOptions":
					// Re-applies the avatar's alpha from OptionsLogic.evritixAvatarEnabled.
					ToggleAvatarVisibility();
					break;
					
				case "01Evritix_On_Off":
					// Only an unsupported device gets a reaction here: an explanation dialog.
					// Turning Evritix on or off on a supported device goes through
					// OptionsLogic.OnEvritixOptInChange instead.
					if (!SwingDeviceLogic.isEvritixSupported) {
						Debug.Log("Display Error Message");
						
						yield return StartCoroutine(DisplayEvritixAvailabilityMessage());
					}
					break;
				
				case "02EvritixHandedness":
					// The handedness button steps the hand option Back, the same as a hand rocker
					// pointing Back.
					ChangeHand(SettingsRocker.Direction.Back);
					break;
					
                case "Button_GameCenter":
					AchievementManager.instance.ShowView(AchievementProvider.VIEW.LEADERBOARD);
					break;
            }
			
            // Every click that did not leave the loop reaches here, including ones already handled
            // by name; only objects carrying an AvatarSelectionRocker change anything.
            AvatarChange(clickTarget);
        }
    }	
	
    /// <summary>
    /// Unbound players are sent through the login command; bound players get a confirmation dialog.
    /// </summary>
    private IEnumerator HandleLogoutAttempt() {

        if (PlayerLogic.UnBindedPlayer) {

            yield return StartCoroutine(LogoutUnboundPlayer());
        }
        else {

            yield return StartCoroutine(LogoutBoundPlayer());
        }
    }


    /// <summary>
    /// Any click other than the confirm button cancels. With the checkbox unchecked, the push
    /// registration must be removed first. Example: token present, request fails, removePushResult
    /// stays Failed, skipLogout becomes true and the menu stays open. The dialog is destroyed on
    /// every path.
    /// </summary>
    private IEnumerator LogoutBoundPlayer() {

        LogoutConfirmPanel lgp = PanelFactory.Instance().CreateLogoutConfirmPanel();
        ClickListener logoutClick = lgp.CreateClickListener();
		logoutClick.EnableDeviceKeys();
        yield return StartCoroutine(logoutClick);
        GameObject logoutclickTarget = logoutClick.Pop();
		logoutClick.DisableDeviceKeys();
		
        if (logoutclickTarget.name == lgp.confirmButton.name) {
		
			bool skipLogout = false;
			
            if (!lgp.checkBox.value) {
				// Preset to Failed so only an explicit Success from DisableNotifications lets the
				// logout go ahead.
				removePushResult = ExecuteRequestCommand.Result.Failed;
                yield return StartCoroutine(DisableNotifications());
				
				if(removePushResult != ExecuteRequestCommand.Result.Success) {
					skipLogout = true;
				}
			}
			
			if (!skipLogout) {
            	EndMenu(Result.Logout);
			}
        }
		lgp.Destroy();
    }

    /// <summary>
    /// Does not stop the loop at once; ClickLoop only sees clickListen at the start of its next
    /// pass.
    /// </summary>
    private void EndMenu(Result menuResult) {
		
		result = menuResult;
      	clickListen = false;  
    }

    /// <summary>
    /// An empty or null token counts as success without sending anything; local push data is
    /// removed only after the server request succeeds.
    /// </summary>
    private IEnumerator DisableNotifications() {

        string token = PushNotificationLogic.GetDeviceToken();
		
		if (string.IsNullOrEmpty(token)) {
			removePushResult = ExecuteRequestCommand.Result.Success;
			yield break;
		}

		// make request
        RemoveRegistrationIdRequest rdt = new RemoveRegistrationIdRequest(token);
		ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, rdt, "Removing Device Token...");
		yield return StartCoroutine(erc.RunAndWait());
        erc.Destroy();
		removePushResult = erc.result;
		
		// delete local GUM / BaaS
        if (erc.result == ExecuteRequestCommand.Result.Success) {
            PushNotificationLogic.RemovePushNotifications();
        }
    }

    /// <summary>
    /// Any logoff result other than CANCELLED ends the menu with Logout; CANCELLED leaves it open.
    /// The options are shown again in both cases.
    /// </summary>
    private IEnumerator LogoutUnboundPlayer() {
        HideOptions();

        LoginCommand loginCommand = LoginCommand.Create(this, true, true);
        yield return StartCoroutine(loginCommand.RunAndWait());
        if (loginCommand.logoffResult == LoginCommand.LogUserResult.LOGOFF) {
            EndMenu(Result.Logout);
        }
        else if (loginCommand.logoffResult != LoginCommand.LogUserResult.CANCELLED) {
            EndMenu(Result.Logout);
        }
        loginCommand.Destroy();

        ShowOptions();
    }


    /// <summary>
    /// Returns early when nothing changed, which also skips the saved notice, the device check and
    /// BroadcastUpdate. Otherwise each changed group sends its own request under one loader.
    /// </summary>
    private IEnumerator SaveAndExit()
    {
        //Only save when changes have been made
        if (NoChangesMade)
        {
            yield break;
        }

        optionsPanel.continueButton.gameObject.SetActive(false);

        CreateMultiloader();

        //If option has been toggled then send Save request
        if (!optionsPanel.ShotPalUnChanged)
        {
            yield return StartCoroutine(SaveShotPal());
        }
        if (!optionsPanel.PutterPalUnChanged)
        {
            yield return StartCoroutine(SavePutterPal());
        }

        //Save if Avatar Changed
        if (HasAvatarChanged)
        {
            yield return StartCoroutine(SaveAvatar());
        }

        // Save if language has been changed
        if (optionsPanel.GetSelectedLanguage() != ActivePlayer.prefferedLanguage) 
        {
            yield return StartCoroutine(SaveLanguage());
        }
        
        //Only send the save opts command when the options have been changed
        if (!optionsPanel.PassUseUnchanged || optionsPanel.CustomEquipmentChanged)
        {
            yield return StartCoroutine(SavePassUseOption());
        }

        DestroyMultiloader();

        //Only update the photo when being opened from the main menu
        if (HasAvatarChanged && openedIn == OptionsLogic.OpenedIn.MainMenu)
        {
            yield return StartCoroutine(AvatarManager.PromptToUploadPhoto());
        }

        yield return StartCoroutine(ShowSaved());

		
		// Example: opened with None and opted into SkyTrak, so the startup device is SkyTrak; the
		// device is selected, connected and its session checked. Opened with Evritix and opted
		// out, so the startup device is None; the session is checked and the application restarts.
		if (savedSelectedDevice != SwingDeviceLogic.startupSwingDevice) {
			SwingDeviceManager.SelectDevice(SwingDeviceLogic.startupSwingDevice);
			
			if (savedSelectedDevice == SwingDeviceType.None) {
				
				SwingDeviceConnectCommand swingConnectCommand = SwingDeviceConnectCommand.Create(this);
				yield return StartCoroutine(swingConnectCommand.RunAndWait());
				swingConnectCommand.Destroy();
				
				if (CheckSwingDeviceSessionCommand.ShouldRun()) {
	        		CheckSwingDeviceSessionCommand checkSwingDeviceSessionCommand = CheckSwingDeviceSessionCommand.Create(this);
	        		yield return StartCoroutine(checkSwingDeviceSessionCommand.RunAndWait());
	        		checkSwingDeviceSessionCommand.Destroy();
				}
				
				
			} else {
				if (CheckSwingDeviceSessionCommand.ShouldRun()) {
	        		CheckSwingDeviceSessionCommand checkSwingDeviceSessionCommand = CheckSwingDeviceSessionCommand.Create(this);
	        		yield return StartCoroutine(checkSwingDeviceSessionCommand.RunAndWait());
	        		checkSwingDeviceSessionCommand.Destroy();
				}
				
				// Created with a null owner, unlike the other commands in this file.
				RestartApplicationCommand r = RestartApplicationCommand.Create(null);
				yield return StartCoroutine(r.RunAndWait());
        		r.Destroy();
				
			}
		}
		
        // Reached only when changes were made, after every save step.
        BroadcastUpdate();
    }

    /// <summary>
    /// The minimum-spec message is the default; a failed API level check replaces it with the API
    /// message, formatted with a fixed value.
    /// </summary>
    private IEnumerator DisplayEvritixAvailabilityMessage() {
		
		string errMsg = StringTable.GetString("evritix.failsMinimumSpec");
		if (!SwingDeviceLogic.evritixMeetsAPILevel) {
			errMsg = string.Format(StringTable.GetString("evritix.failsAPILevel"), "5.0");
		}
		
		ErrorDialogCommand errorMessageCommand = ErrorDialogCommand.Create(this, StringTable.GetString("evritix.unavailable"), errMsg);
		yield return StartCoroutine(errorMessageCommand.RunAndWait());
		errorMessageCommand.Destroy();
    }
	
	/// <summary>
	/// The local ShotPal flag is updated only after the server confirms; on failure Exit is called
	/// and the flag keeps its old value.
	/// </summary>
	private IEnumerator SaveShotPal() {
		
		// to request shot pal
		SetCountShotPalShotsRequest shotPalReq = new SetCountShotPalShotsRequest();
        shotPalReq.isEnabled = optionsPanel.ShotPalOption;

        ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, shotPalReq, StringTable.GetString("webrequest.saveoptions"));
        yield return StartCoroutine(erc.RunAndWait());
        erc.Destroy();
        if (erc.result != ExecuteRequestCommand.Result.Success)
        {
            Exit();
            yield break;
        }
		
        ActivePlayer.CountShotPalShots = shotPalReq.isEnabled;
		
	}
	
	/// <summary>
	/// Same pattern as SaveShotPal, for the PutterPal flag.
	/// </summary>
	private IEnumerator SavePutterPal() {

		// for putterpal
		SetCountPutterPalPuttsRequest putterPalReq = new SetCountPutterPalPuttsRequest();
        putterPalReq.isEnabled = optionsPanel.PutterPalOption;

        ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, putterPalReq, StringTable.GetString("webrequest.saveoptions"));
        yield return StartCoroutine(erc.RunAndWait());
        erc.Destroy();
        if (erc.result != ExecuteRequestCommand.Result.Success)
        {
            Exit();
            yield break;
        }
        ActivePlayer.CountPutterPalPutts = putterPalReq.isEnabled;
	}
	
	
	private IEnumerator SaveLanguage()
	{
		ActivePlayer.prefferedLanguage = optionsPanel.GetSelectedLanguage();
		
		// The string table switches before the request, so the loader message below already uses
		// the new language.
		StringTable.SetLanguageByCode(LocalizationLogic.GetLanguageCode(ActivePlayer.prefferedLanguage));
		
		SetLanguageRequest request = new SetLanguageRequest();
		request.languageId = ActivePlayer.prefferedLanguage;
		
		ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, request, StringTable.GetString("webrequest.saveoptions"));
		yield return StartCoroutine(erc.RunAndWait());
		erc.Destroy();
		
		if (erc.result != ExecuteRequestCommand.Result.Success)
		{
			Exit();
			yield break;
		}
		
		// External strings are refreshed only after the server accepts the language.
		RefreshExternalStringsCommand refreshExtStringTableCmd = RefreshExternalStringsCommand.Create(this);
		yield return StartCoroutine(refreshExtStringTableCmd.RunAndWait());
		refreshExtStringTableCmd.Destroy();
		
		LocalizationLogic.TrackLanguageBeingSelected();
	}

    /// <summary>
    /// Reuses an existing saved panel, shows it for its own closeDialogDelay, then destroys it.
    /// </summary>
    private IEnumerator ShowSaved() {
        if (savedPanel == null) {
            savedPanel = PanelFactory.Instance().CreateEquipmentSavedPanel();
            savedPanel.Init(EquipmentSavedPanel.SaveType.Options);
        }
		
        yield return new WaitForSeconds(savedPanel.closeDialogDelay);
        savedPanel.Destroy();	
	}
	
    private IEnumerator SaveAvatar()
    {		
        // Sends the edited AvatarData; DefaultAvatarData is left unchanged.
        AvatarSaveCommand saveCommand = AvatarSaveCommand.Create(this, AvatarData);
        yield return StartCoroutine(saveCommand.RunAndWait());
        saveCommand.Destroy();
    }
	
	/// <summary>
	/// Shared exit path for the close button, the back key and the header back button: save first,
	/// then hide the avatar display, unhook the back handler and Exit.
	/// </summary>
	public IEnumerator CloseDown() {
		yield return StartCoroutine(SaveAndExit());
		
		if (AvatarDisplayCommand.instance != null) {
			AvatarDisplayCommand.instance.FadeOutImmediate();
		}

		navHandle.OnBackButton -= OnBackButton;
		
		Exit();
	}
	
    /// <summary>
    /// Runs however the command ends: restores the in-game avatar, removes a leftover loader,
    /// resets the camera, drops the three subscriptions made in CreatePanel, and destroys the
    /// panels and the header handle.
    /// </summary>
    protected override void OnDestroy()
    {
		
		if (openedIn == OptionsLogic.OpenedIn.Game) {
			RenderObjectController.instance.SetAvatarForSettingsScreen(false, !GameLogic.IsLocalPlayerActive());
		}
		
		if (multiLoaderPanel != null) {
            multiLoaderPanel.Destroy();
            multiLoaderPanel = null;
        }
		
        AvatarManager.SetCameraPosition(AvatarCamera.CameraPosition.Full);
        AvatarManager.OnAvatarLoaded -= OnAvatarLoaded;
        OptionsLogic.OnSkyTrakOptInChange -= SkyTrakOptIn;
        OptionsLogic.OnEvritixOptInChange -= EvritixOptIn;

        if (optionsPanel != null) {
            optionsPanel.Destroy();
        }
        if (savedPanel != null) {
            savedPanel.Destroy();
            savedPanel = null;
        }
		
		if(HeaderCommand.instance != null) {
			HeaderCommand.instance.DestroyHandle(navHandle);
		}
		
        base.OnDestroy();
    }
	
	private void CreateHandle() {
		navHandle = HeaderCommand.TemplateNoPlayerData();
		navHandle.Init("Header.MySettings", ColorLogic.MidToneGrey, HeaderPanel.Mode.Sub, null);
		HeaderCommand.instance.CreateHandle(navHandle);
	}

    private void CreatePanel()
    {
        // Stored on OptionsLogic before the panel is created.
        OptionsLogic.openendIn = openedIn;
        optionsPanel = PanelFactory.Instance().CreateOptionsPanel();
        OptionsLogic.OnSkyTrakOptInChange += SkyTrakOptIn;
        OptionsLogic.OnEvritixOptInChange += EvritixOptIn;
        AvatarManager.OnAvatarLoaded += OnAvatarLoaded;
        // The save-account button is shown only to unbound players.
        optionsPanel.saveAccountButton.gameObject.SetActive(PlayerLogic.UnBindedPlayer);
    }
	
    /// <summary>
    /// Moves the camera to the settings position, initialises the panel with the main menu flag,
    /// then fills AvatarData.
    /// </summary>
    private void SetPanel()
    {
        bool isMainMenu = (openedIn == OptionsLogic.OpenedIn.MainMenu);
        AvatarManager.SetCameraPosition(AvatarCamera.CameraPosition.Settings);
        optionsPanel.Init(isMainMenu);
        InitSelections();
    }
	
    private void ChangeTab(GameObject clickTarget)
    {
    }

    /// <summary>
    /// Each Init copies AvatarLogic's current option into AvatarData and shows it with the flag
    /// false, while rocker changes pass true.
    /// </summary>
    private void InitSelections() {
        //Init all other visuals to be what's equipped
        InitGender();
        InitSkinTone();
        InitHairStyle();
        InitHairColor();
        InitFace();
        InitHand();
        InitHairColor();
    }

    private void InitSkinTone() {
        AvatarData.skin = AvatarLogic.CurrentSkinOption;
        optionsPanel.ChangeSkin(AvatarData.skin, false);
    }

    private void InitHairStyle() {
        AvatarData.hair = AvatarLogic.CurrentHairOption;
        optionsPanel.ChangeHair(AvatarData.hair, false);
    }

    private void InitHairColor() {
        AvatarData.hairColor = AvatarLogic.CurrentHairColorOption;
        optionsPanel.ChangeHairColor(AvatarData.hairColor, false);
    }

    private void InitFace() {
        AvatarData.face = AvatarLogic.CurrentFacialOption;
        optionsPanel.ChangeFace(AvatarData.face, false);
    }

    private void InitHand()
    {
        AvatarData.hand = AvatarLogic.CurrentHandOption;
        optionsPanel.ChangeHand(AvatarData.hand, false);
    }

    private void InitGender() {
        AvatarData.gender = AvatarLogic.CurrentGenderOption;
        optionsPanel.ChangeGender(AvatarData.gender, false);
    }

    /// <summary>
    /// BodyPart holds one value, so at most one branch runs; the rocker's own direction picks the
    /// next option.
    /// </summary>
    private void AvatarChange(GameObject clickTarget)
    {
        AvatarSelectionRocker rocker = clickTarget.GetComponent<AvatarSelectionRocker>();
        if (rocker == null) return;

        if (rocker.BodyPart == AvatarCustomizationConfig.BodyPart.Face){
           ChangeFace(rocker.direction);
        }
        if (rocker.BodyPart == AvatarCustomizationConfig.BodyPart.Hair){
           ChangeHair(rocker.direction);
        }
        if (rocker.BodyPart == AvatarCustomizationConfig.BodyPart.HairColor){
           ChangeHairColor(rocker.direction);
        }
        if (rocker.BodyPart == AvatarCustomizationConfig.BodyPart.Skin){
           ChangeSkin(rocker.direction);
        }
        if (rocker.BodyPart == AvatarCustomizationConfig.BodyPart.Hand){
           ChangeHand(rocker.direction);
        }
        if (rocker.BodyPart == AvatarCustomizationConfig.BodyPart.Gender){
           ChangeGender(rocker.direction);
        }
    }

    private void ChangeFace(SettingsRocker.Direction direction) {
        AvatarData.face = AvatarLogic.GetNextFacialOption(AvatarData.face,direction);
        optionsPanel.ChangeFace(AvatarData.face, true);
    }

    private void ChangeHair(SettingsRocker.Direction direction) {
        AvatarData.hair = AvatarLogic.GetNextHairOption(AvatarData.hair, direction);
        optionsPanel.ChangeHair(AvatarData.hair, true);
    }

    private void ChangeHairColor(SettingsRocker.Direction direction) {
        AvatarData.hairColor = AvatarLogic.GetNextHairColorOption(AvatarData.hairColor, direction);
        optionsPanel.ChangeHairColor(AvatarData.hairColor, true);
    }

    private void ChangeSkin(SettingsRocker.Direction direction) {
        AvatarData.skin = AvatarLogic.GetNextSkinOption(AvatarData.skin, direction);
        optionsPanel.ChangeSkin(AvatarData.skin, true);
    }

    private void ChangeHand(SettingsRocker.Direction direction) {
        AvatarData.hand = AvatarLogic.GetNextHandOption(AvatarData.hand, direction);
        optionsPanel.ChangeHand(AvatarData.hand, true);
    }

    /// <summary>
    /// Writes the new gender id straight into the active player, then runs ValidateAvatarData on
    /// the whole AvatarData and redisplays face, hair, hair colour and skin, so any adjustment made
    /// by validation shows up.
    /// </summary>
    private void ChangeGender(SettingsRocker.Direction direction) {
        AvatarData.gender = AvatarLogic.GetNextGenderOption(AvatarData.gender, direction);
        ClientSession.instance.activePlayer.MobileAvatarAssetId = AvatarData.gender.id;

        AvatarLogic.ValidateAvatarData(AvatarData);

        optionsPanel.ChangeGender(AvatarData.gender, true);
        UpdateGenderVisuals();
    }

    private void UpdateGenderVisuals() {
        optionsPanel.ChangeFace(AvatarData.face, true);
        optionsPanel.ChangeHair(AvatarData.hair, true);
        optionsPanel.ChangeHairColor(AvatarData.hairColor, true);
        optionsPanel.ChangeSkin(AvatarData.skin, true);
    }
	
    /// <summary>
    /// Opting out also deletes the stored SkyTrak SSID key. Either way result becomes HomeMenu and
    /// the Evritix buttons are refreshed; with SkyTrak as startup device they are hidden.
    /// </summary>
    private void SkyTrakOptIn(bool connect)
    {
        result = Result.HomeMenu;

        if (connect == false)
        {
            PlayerPrefs.DeleteKey("SkyTrakDeviceSSID");
			SwingDeviceLogic.startupSwingDevice = SwingDeviceType.None;
		} else {
			SwingDeviceLogic.startupSwingDevice = SwingDeviceType.SkyTrak;
		}

		ToggleEvritixOptions();
        ResetHeaderPanel();
    }

    /// <summary>
    /// Same as SkyTrakOptIn for Evritix; opting in makes the four Evritix buttons visible.
    /// </summary>
    private void EvritixOptIn(bool connect) {
		
        result = Result.HomeMenu;
		
		if (connect == false) {
			SwingDeviceLogic.startupSwingDevice = SwingDeviceType.None;
		} else {
			SwingDeviceLogic.startupSwingDevice = SwingDeviceType.Evritix;
		}

		ToggleEvritixOptions();
		ResetHeaderPanel();
	}

    private void ToggleEvritixOptions() {
		// Evritix buttons depend on the chosen startup device, not on whether a device is
		// connected right now.
		bool isSwingDeviceConnected = SwingDeviceLogic.startupSwingDevice == SwingDeviceType.Evritix;
		optionsPanel.evriTixAvatarButton.gameObject.SetActive(isSwingDeviceConnected);
		optionsPanel.evriTixClubButton.gameObject.SetActive(isSwingDeviceConnected);
		optionsPanel.evriTixHandednessButton.gameObject.SetActive(isSwingDeviceConnected);
		optionsPanel.evriTixAutoPuttButton.gameObject.SetActive(isSwingDeviceConnected);
		
		// The device is selected as soon as the choice changes; SaveAndExit later compares the
		// choice with savedSelectedDevice.
		SwingDeviceManager.SelectDevice(SwingDeviceLogic.startupSwingDevice);

        // Show/Hide avatar
        ToggleAvatarVisibility();
    }

    /// <summary>
    /// Sets the avatar display's alpha to 0 or 1 only; it does nothing when there is no display.
    /// </summary>
    public void ToggleAvatarVisibility() {
        if (AvatarDisplayCommand.instance == null) {
            return;
        }

        // Without a Evritix opt-in the avatar is always shown; only an opted-in player can hide
        // it.
        if (!OptionsLogic.EvritixOptIn) {
            AvatarDisplayCommand.instance.SetAlpha(1.0f);
            return;
        }

        bool hideAvatar = !OptionsLogic.evritixAvatarEnabled.Get();

        if (hideAvatar) {
            AvatarDisplayCommand.instance.SetAlpha(0);
        } else {
            AvatarDisplayCommand.instance.SetAlpha(1);
        }
    }

    private void ResetHeaderPanel()
    {
		// Guards against an opt-in event arriving without a header handle.
		if(navHandle == null) {
			return;
		}
		
        HeaderCommand.instance.UpdateHandle(navHandle);
    }
    private void CreateMultiloader() {
        multiLoaderPanel = MultiLoader.Create();
        multiLoaderPanel.Show(0f);
    }
    private void DestroyMultiloader() {
        if (multiLoaderPanel == null)
        {
            return;
        }
        
        multiLoaderPanel.Destroy();
        multiLoaderPanel = null;
        
    }
    /// <summary>
    /// Notifies options listeners and the player once all saves have finished.
    /// </summary>
    private void BroadcastUpdate() {
        OptionsLogic.OnOptionsSaved();
        ActivePlayer.PlayerUpdate();
    }

    /// <summary>
    /// True only when the panel reports no change and the selected language equals the stored one.
    /// </summary>
    private bool NoChangesMade
    {
        get
        {
            return !optionsPanel.ChangeMade && 
                optionsPanel.GetSelectedLanguage() == ActivePlayer.prefferedLanguage;
        }
    }
    /// <summary>
    /// Returns true on the first differing part; the order of the checks does not affect the
    /// result.
    /// </summary>
    private bool HasAvatarChanged
    {
        get
        {
            if (AvatarLogic.HasSkinChanged(AvatarData, DefaultAvatarData))
            {
                return true;
            }
            if (AvatarLogic.HasHairChanged(AvatarData, DefaultAvatarData))
            {
                return true;
            }
            if (AvatarLogic.HasFaceChanged(AvatarData, DefaultAvatarData))
            {
                return true;
            }
            if (AvatarLogic.HasGenderChanged(AvatarData, DefaultAvatarData))
            {
                return true;
            }
            if (AvatarLogic.HasHandChanged(AvatarData, DefaultAvatarData))
            {
                return true;
            }
            if (AvatarLogic.HasHairColorChanged(AvatarData, DefaultAvatarData))
            {
                return true;
            }
            return false;
        }
    }

        
	#region Pass
	/// <summary>
	/// No request is sent when the pass item is already cached; the cache is filled from the
	/// response only on success, and a failure calls Exit.
	/// </summary>
	private IEnumerator GetCountryClubPassInfo()
	{
        if (ProShopLogic.cachedPassItem != null)
        {
            yield break;
        }
        
		
		GetItemRequest gir = new GetItemRequest();
        gir.gameItemId = ProShopLogic.ticketItemId;
        
        ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, gir, StringTable.GetString("gift.requestmessage1"));
        yield return StartCoroutine(erc.RunAndWait());
        erc.Destroy();
        if (erc.result != ExecuteRequestCommand.Result.Success)
        {
            Exit();
            yield break;
        }
        
		
        ProShopLogic.cachedPassItem = gir.response.itemWrapper;
    }

    /// <summary>
    /// Copies the player's current pass and equipment values into the request, with CustomEquipment
    /// sent as 1 or 0; the request result is not checked.
    /// </summary>
    private IEnumerator SavePassUseOption()
    {			
        SetPlayerPreferences request = new SetPlayerPreferences();
        Player p = ClientSession.instance.activePlayer;
        request.AutoActivateCCPass = p.autoActivateCCPass;
        request.AutoAllowCCPassFund = p.autoAllowCCPassFund;
        request.CustomEquipment = p.customEquipment ? 1 : 0;


        //For push notification if the value has changed since the last toggle setting
        if (optionsPanel.CustomEquipmentChanged)
        {
            // Example: changed to custom equipment, so hasChangedToAdvancedEquipment becomes true
            // and hasChangedToNormalEquipment false; with no change both are cleared.
            p.hasChangedToAdvancedEquipment = p.customEquipment;
            p.hasChangedToNormalEquipment = !p.customEquipment;
        }
        else
        {
            p.hasChangedToAdvancedEquipment = p.hasChangedToNormalEquipment = false;
        }

        ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, request, StringTable.GetString("webrequest.saveoptions"));
        yield return StartCoroutine(erc.RunAndWait());
        erc.Destroy();
    }
	#endregion
	

    #region Account Binding
    /// <summary>
    /// The options are shown again before the result is read: LOGOFF unbinds and ends with Logout,
    /// CANCELLED stays, and any other result calls Exit.
    /// </summary>
    private IEnumerator BindAccount() {
        HideOptions();

        LoginCommand loginCommand = LoginCommand.Create(this, true, false);
        yield return StartCoroutine(loginCommand.RunAndWait());

        ShowOptions();

        if (loginCommand.logoffResult == LoginCommand.LogUserResult.LOGOFF) {
            yield return StartCoroutine(UnBindAccount());
        }
        else if (loginCommand.logoffResult != LoginCommand.LogUserResult.CANCELLED) {
            Exit();
        }

        loginCommand.Destroy();
    }

    /// <summary>
    /// Ends with Logout whatever DisableNotifications reports, unlike LogoutBoundPlayer.
    /// </summary>
    private IEnumerator UnBindAccount() {
        yield return StartCoroutine(DisableNotifications());
        EndMenu(Result.Logout);
    }
    #endregion

    /// <summary>
    /// Read from the session on every access.
    /// </summary>
    private Player ActivePlayer
    {
        get
        {
            return ClientSession.instance.activePlayer;
        }
    }
	
	/// <summary>
	/// Input stays locked while the avatar loads; once loaded, the club is shown and the avatar
	/// returns to menu idle.
	/// </summary>
	void OnAvatarLoaded(bool loading){
		SetLockInput(loading);
		
		if (!loading) {
			AvatarManager.instance.ShowClub(true);
			AvatarManager.avatarController.SetToMenuIdle();
		}
	}

    private void OnBackButton() {
        StartCoroutine(CloseDown());
    }

    /// <summary>
    /// Input locking is passed straight to the options panel.
    /// </summary>
    protected override void OnLockInput()
    {
        optionsPanel.LockInput();
    }

    protected override void OnUnlockInput()
    {
        optionsPanel.UnlockInput();
    }
	
	/// <summary>
	/// Used around the login command and reversed by ShowOptions in the opposite order.
	/// </summary>
	private void HideOptions() {
        optionsPanel.Activate(false);
        navHandle.mode = HeaderPanel.Mode.Hide;
        HeaderCommand.instance.UpdateHandle(navHandle);
        AvatarDisplayCommand.instance.FadeOutImmediate();
    }

    private void ShowOptions() {
        navHandle.mode = HeaderPanel.Mode.Sub;
        HeaderCommand.instance.UpdateHandle(navHandle);
        optionsPanel.Activate(true);
        AvatarDisplayCommand.instance.FadeInImmediate();
    }
}
