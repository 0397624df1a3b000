using UnityEngine;
using System.Collections;
using TORRIFEN.DAO.Evritix;

/// <summary>
/// Command to facilitate the Connection to the devices.  
/// 
/// Currently only a "Evritix" connect command.  
/// </summary>
public class EvritixConnectCommand : TypedBaseCommand<FrontEndCommand>
{
    public bool restartApplication = true;

    /// <summary>
    /// Parent UI panel command responsible for displaying status, managing click listeners.
    /// </summary>
    private EvritixConnectPanel panel;

    /// <summary>
    /// Loader panel released when the command is destroyed.
    /// </summary>
    private MultiLoader multiLoaderPanel;

    /// <summary>
    /// Allows this command to display a restart message if appropriate. 
    /// </summary>
    private ErrorDialogCommand deviceErrorDisplay;

    /// <summary>
    /// Flag to figure out if startup has already been initiated; this will let us kill
    /// a run if we try to summon this command repeatedly.
    /// 
    /// This might be better handled by some system-level check; but I'm leaving it here
    /// to make sure - at a minimum - that we don't get dueling dialog boxes.  
    /// </summary>
    private static bool connectionRunning = false;

    /// <summary>
    /// The device we search and connect for. 
    /// </summary>
    private EvritixSwingDevice device;

    /// <summary>
    /// The state the panel mirrors.  The device maintains a forward-moving state, a kind of state
    /// machine, which we sometimes override or skip for the purposes of having proper, usable states for the
    /// app flow.  
    /// </summary>
    private EvritixSwingDevice.State dialogState;

    /// <summary>
    /// Command flag to allow the click event to cancel a connect. 
    /// </summary>
    private bool connectCancelled;

    /// <summary>
    /// Command flag used to capture whether or not the necessary android permissions have been granted. 
    /// </summary>
    private bool permissionsGranted;

    /// <summary>
    /// Convenience method so we don't have to do TypedBaseCommand command = new TypedBaseCommand().
    /// </summary>
    /// <param name="parent"></param>
    /// <returns></returns>
    public static EvritixConnectCommand Create(BaseCommand parent = null)
    {
        EvritixConnectCommand cmd = BaseCommand.Create<EvritixConnectCommand>(parent);
        return cmd;
    }

    /// <summary>
    /// Main run loop for the command.  
    /// 
    /// Initializes a Barebones BLEDevice for search and connect purposes.
    /// </summary>
    /// <returns></returns>
    protected override IEnumerator RunInternal()
    {

        //Make sure we're supported
        if (!SwingDeviceLogic.isEvritixSupported && !SwingDeviceManager.isConnectionSimulated)
        {
            // With no supported device, the cancel path clears the selected device and may restart
            // the app before this command exits.
            yield return StartCoroutine(Cancelled());
            this.Exit();
            yield break;
        }

        //Make sure we don't launch this twice.
        if (EvritixConnectCommand.connectionRunning)
        {
            Log("Connection already running: waiting on result");
            // A second instance only waits for the running one to finish, so two connect dialogs
            // never show at once; it reports nothing about that run's result.
            while (EvritixConnectCommand.connectionRunning)
            {
                yield return null;
            }
            this.Exit();
            yield break;
        }
        // Cleared in OnDestroy and before a restart, so any exit path releases the guard.
        EvritixConnectCommand.connectionRunning = true;

        //This will create or fetch the device for us
        SwingDeviceManager.SelectDevice(SwingDeviceType.Evritix);
        SwingDeviceLogic.startupSwingDevice = SwingDeviceType.Evritix;
        device = SwingDeviceManager.device as EvritixSwingDevice;

        //If the device has been connected previously and is currently in a good state - just exit.
        if (device.currentState == EvritixSwingDevice.State.READY_FOR_COMMANDS)
        {
            yield return StartCoroutine(CheckSubscription());
            Log("RunInternal -- Exiting -- Device is currently ready");
            this.Exit();
            yield break;
        }

        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || SwingDeviceManager.isConnectionSimulated)
        {
            // Not awaited: the fake events run alongside the permission checks and the panel loop.
            StartCoroutine(SimulateConnection());
        }

        // The panel must exist before VerifyPermissions, which reports its progress on it.
        panel = PanelFactory.Instance().CreateEvritixConnectPanel();

        yield return StartCoroutine(VerifyPermissions());

        // When a permission is refused, Cancelled has already run inside VerifyPermissions, so
        // this only exits.
        if (!permissionsGranted)
        {
            Log("Exitting because permissions were not granted");
            this.Exit();
            yield break;
        }

        
        //Start searching.
        device.OnStateChanged += HandleStateChanged;
        HandleInitialState();
        yield return ConnectWithPanels();

}

    /// <summary>
    /// Evritix requires certian permissions be granted prior to it's use
    /// </summary>
    /// <returns></returns>
    IEnumerator VerifyPermissions()
    {
        // Starts as true and is set to false on the first refusal, so the location request never
        // runs once the storage request fails.
        permissionsGranted = true;
        panel.CheckingPermissions();

        DynamicPermissionCommand writePermission = DynamicPermissionCommand.Create(this);
        writePermission.permission = DynamicPermissionBinding.PermissionEnum.WriteExternalStorage;
        writePermission.rationale = "evritix.write.rationale";
        writePermission.dontAskMessageHeader = "evritix.write.dontask.header";
        writePermission.dontAskMessageBody = "evritix.write.dontask.body";
        writePermission.dontAskPlayerPref = null;
        // Both permission dialogs use the same depth offset so they draw above the connect panel.
        writePermission.depthOffset = 46;
        yield return StartCoroutine(writePermission.RunAndWait());
        writePermission.Destroy();

        if (!writePermission.permissionGranted)
        {
            yield return StartCoroutine(Cancelled());
            permissionsGranted = false;
            yield break;
        }

        DynamicPermissionCommand locationPermission = DynamicPermissionCommand.Create(this);
        locationPermission.permission = DynamicPermissionBinding.PermissionEnum.Locaction;
        locationPermission.rationale = "evritix.location.rationale";
        locationPermission.dontAskMessageHeader = "evritix.location.dontask.header";
        locationPermission.dontAskMessageBody = "evritix.location.dontask.body";
        locationPermission.dontAskPlayerPref = null;
        locationPermission.depthOffset = 46;
        yield return StartCoroutine(locationPermission.RunAndWait());
        locationPermission.Destroy();

        if (!locationPermission.permissionGranted)
        {
            yield return StartCoroutine(Cancelled());
            permissionsGranted = false;
            yield break;
        }

        yield break;
    }

    /// <summary>
    /// This routine takes the state the evritix device is in when our command is run.  Mostly
    /// because the evritix API will proceed as quickly as it can; our normal, screen-optimized command needs to
    /// catch up.
    /// </summary>
    void HandleInitialState()
    {
        Debug.Log("HandleInitialState: " + device.currentState.ToString());
        // INITIALIZED, LOST_CONNECTION, NOT_FOUND and SEARCHING all start a new search; any other
        // state is mirrored as it stands.
        switch (device.currentState)
        {
            case EvritixSwingDevice.State.INITIALIZED:
                HandleSearching();            
                break;
            case EvritixSwingDevice.State.LOST_CONNECTION:
                HandleSearching();
                break;
            case EvritixSwingDevice.State.NOT_FOUND:
                HandleSearching();
                break;
            case EvritixSwingDevice.State.SEARCHING:
                HandleSearching();
                break;
            default:
                HandleStateChanged();
                break;
        }
    }

    void HandleStateChanged()
    {
        ChangeDialogState(device.currentState);
    }

    void ChangeDialogState(EvritixSwingDevice.State newState)
    {
        // The old value is kept only for the log line at the end.
        EvritixSwingDevice.State oldState = dialogState;
        switch (newState)
        {
                //When the device is transitioning between states, it usually moves through NOT_FOUND and LOST_CONNECTION
                //we want to ignore that so the UI looks/feals better.
            case EvritixSwingDevice.State.NOT_FOUND:
                switch (dialogState)
                {
                    // Losing the device during a firmware update is shown as a failed update
                    // rather than as a plain disconnect.
                    case EvritixSwingDevice.State.FIRMWARE_UPDATING:
                        dialogState = EvritixSwingDevice.State.FIRMWARE_FAILED;
                        break;
                    case EvritixSwingDevice.State.FIRMWARE_COMPLETED:
                    case EvritixSwingDevice.State.FIRMWARE_FAILED:
                    case EvritixSwingDevice.State.CHARGING:    //We actually need to stay in charging until we're ready for commands.  Our device doesn't hurt the user.
                        break;
                    default:
                        dialogState = newState;
                        break;
                }
                break;
            case EvritixSwingDevice.State.LOST_CONNECTION:
                switch (dialogState)
                {
                    case EvritixSwingDevice.State.FIRMWARE_UPDATING:
                        dialogState = EvritixSwingDevice.State.FIRMWARE_FAILED;
                        break;
                    case EvritixSwingDevice.State.FIRMWARE_COMPLETED:
                    case EvritixSwingDevice.State.FIRMWARE_FAILED:
                    case EvritixSwingDevice.State.CHARGING: //We actually need to stay in charging until we're ready for commands.  Our device doesn't hurt the user.  
                        break;
                    default:
                        dialogState = newState;
                        break;
                }
                break;
            case EvritixSwingDevice.State.READY_FOR_COMMANDS:
                // Ready is adopted from any state: charging holds only until the device reports ready.
                dialogState = newState;
                break;

            case EvritixSwingDevice.State.CONNECTING:
                // CONNECTING is adopted only after SEARCHING; after NOT_FOUND it starts a new
                // search; after any other state it is ignored.
                switch (dialogState)
                {
                    case EvritixSwingDevice.State.SEARCHING:
                        dialogState = newState;
                        break;
                    case EvritixSwingDevice.State.NOT_FOUND:
                        HandleSearching();
                        break;
                }
                break;


            default:
                dialogState = newState;
                break;
        }
        Debug.Log("ChangeState: old " + oldState.ToString() + " potential " + newState.ToString() + " result " + dialogState.ToString());

    }

    /// <summary>
    /// Main logic loop for handling the panel and respopnding to the state of the device.
    /// 
    /// During this routine, the panel has CCommands passed to it which render the screen, break
    /// if a state changes, and a ClickCountCommand which responds to UI clicks.  We're purely mirroring
    /// the device here.  
    /// 
    /// Each of the panel functions ends with a waitforligatureorstatechange which allows us to both
    /// respond to input from the clicks as well as from the device (which may change without our input).  
    /// It's up to each handler routine to respond in an appropriate way, though in general we use cancel to bail
    /// from the search and connect routine.  
    /// 
    /// It's a little unelegant - if I had two more weeks to think about it - I might try and defactor the logic
    /// loop and the device/panel state into two more clearly differentiated entities.  For now this works.  
    /// 
    /// </summary>
    /// <returns></returns>
    IEnumerator ConnectWithPanels()
    {
        // Each handler returns when the dialog state changes or a button is pressed, and the loop
        // then shows the new state. Only HandleCancel or Exit ends it.
        while(!connectCancelled)
        {
            switch(dialogState)
            {
                case EvritixSwingDevice.State.INIT_CONNECT:
                    yield return StartCoroutine(Searching());
                    break;

                //Bluetooth (OurHack)
                case EvritixSwingDevice.State.SEARCHING:
                    yield return StartCoroutine(Searching());
                    break;
                case EvritixSwingDevice.State.CONNECTING:
                    yield return StartCoroutine(Connecting());
                    break;
                case EvritixSwingDevice.State.CONNECTED:
                    yield return StartCoroutine(Connected());
                    break;
                case EvritixSwingDevice.State.NOT_FOUND:
                    yield return StartCoroutine(NotFound());
                    break;
                case EvritixSwingDevice.State.LOST_CONNECTION:
                    yield return StartCoroutine(LostConnection());
                    break;

                //Firmware
                case EvritixSwingDevice.State.FIRMWARE_UPDATING:
                    yield return StartCoroutine(FirmwareUpdate());
                    break;
                case EvritixSwingDevice.State.FIRMWARE_COMPLETED:
                    yield return StartCoroutine(FirmwareSuccess());
                    break;
                case EvritixSwingDevice.State.FIRMWARE_FAILED:
                    yield return StartCoroutine(FirmwareFailure());
                    break;
                case EvritixSwingDevice.State.SLEEPING:
                    yield return StartCoroutine(Sleeping());
                    break;
                case EvritixSwingDevice.State.CHARGING:
                    yield return StartCoroutine(DeviceCharging());
                    break;
                case EvritixSwingDevice.State.READY_FOR_COMMANDS:
                    yield return StartCoroutine(ReadyForCommands());
                    break;
                case EvritixSwingDevice.State.PERMISSION_FAILURE:
                    yield return StartCoroutine(PermissionFailure());
                    break;

                default:
                    Debug.Log("Unknown device state: " + dialogState.ToString());
                    // An unhandled state waits one frame per pass, so the loop keeps polling until
                    // the device moves to a known state.
                    yield return null;              //we don't know how to manage states even though the device might
                    break;
            }
        }
        if(connectCancelled)
        {
            yield return StartCoroutine(Cancelled());
        }
    }

    /// <summary>
    /// If we're managing state correctly, we really only get to searching during the following states:
    /// INITIALIZED (Where the device begins, in looking for devices)
    /// LOST_CONNECTION (Where the device announces we've been in a connected phase, but something happens, try to find again)
    /// NOT_FOUND (Where the devices has been searching for a period, and can't find anything)
    /// SEARCHING (BLUETOOTH] - we want to flip to searching for appropriate state, in some cases
    /// </summary>
    void HandleSearching()
    {
        // Connect is also how a new search starts; the buttons for NotFound, LostConnection,
        // firmware, charging and permission failure all call it.
        device.Connect();
        Log("HandleSearching");
    }

    /// <summary>
    /// Called by buttons on the screen.  Logical consequence of the user electing to leave.
    /// </summary>
    void HandleCancel()
    {
        Log("HandleCancel");
        connectCancelled = true;
    }

    delegate void ButtonAction();

    /// <summary>
    /// Encapsulates a panel loop where we're listening for appropriate input before we break the loop.
    /// 
    /// We can generate a state change either via a button press on the panel, or via a state change on the device.
    /// </summary>
    /// <param name="state"></param>
    /// <param name="onButton1"></param>
    /// <param name="onButton2"></param>
    /// <returns></returns>
    IEnumerator WaitForButtonOrStateChange(EvritixSwingDevice.State state, ButtonAction onButton1, ButtonAction onButton2 = null)
    {
        // A new listener for each wait, so a click left from an earlier screen cannot trigger this
        // one.
        ClickListener clickListener = panel.CreateClickListener();
        while (true)
        {
            while ( clickListener.IsEmpty() )
            {
                // Checked once per frame while no click is queued, so a device change ends the
                // wait even when nobody presses a button.
                if (dialogState != state ) 
                {
                    yield break;
                }
                yield return null;
            }
            GameObject clickTarget = clickListener.Pop();

            // Clicks on anything but Button1 or Button2 are dropped and the wait goes on.
            // onButton2 is null unless a second action was given.
            if (clickTarget.name == "Button1")
            {
                onButton1();
                yield break;
            }
            if (clickTarget.name == "Button2")
            {
                onButton2();
                yield break;
            }
        }
    }

    //////////////////////////////////////////////////////////////////////////
    // These routines handle both display and looping for the panel viewstates
    //
    //Normally we're displaying the state and waiting for the user to acknowledge the
    //update, though there are also annoying transitory states caused by the laziness of the 
    //Evritix device team.  We want to acknowldge those transitory states as well, though - so we
    //don't show the user misleading information.
    //////////////////////////////////////////////////////////////////////////

    IEnumerator Searching()
    {
        panel.Searching();
        // The wait is returned, not started, so the caller's StartCoroutine runs it as this
        // screen's wait.
        return WaitForButtonOrStateChange(EvritixSwingDevice.State.SEARCHING, delegate {
            HandleCancel();
        });
    }

    IEnumerator Connecting()
    {
        panel.Connecting();
        return WaitForButtonOrStateChange(EvritixSwingDevice.State.CONNECTING,
            delegate
            {
                HandleCancel();
            });
    }
    IEnumerator Connected()
    {
        // CONNECTED reuses the connecting view; the panel shows connected only at
        // READY_FOR_COMMANDS.
        panel.Connecting();
        return WaitForButtonOrStateChange(EvritixSwingDevice.State.CONNECTED,
            delegate
            {
                HandleCancel();
            });
    }

    IEnumerator ReadyForCommands()
    {
        panel.Connected();
        yield return StartCoroutine(CheckSubscription());
        // The one-second pause lets the connected view show; exit happens only if the device is
        // still ready afterwards, otherwise the loop shows the new state.
        yield return new WaitForSeconds(1f);
        if (dialogState == EvritixSwingDevice.State.READY_FOR_COMMANDS)
        {
            Exit();
        }
    }

    /// <summary>
    /// The device is not found.
    /// </summary>
    /// <returns></returns>
    IEnumerator NotFound()
    {
        panel.NotFound();
        return WaitForButtonOrStateChange(EvritixSwingDevice.State.NOT_FOUND,
            delegate
            {
                HandleCancel();
            },
            delegate
            {
                HandleSearching();
            });

    }


    IEnumerator LostConnection()
    {
        panel.LostConnection();
        return WaitForButtonOrStateChange(EvritixSwingDevice.State.LOST_CONNECTION,
            delegate
            {
                HandleCancel();
            },
            delegate
            {
                HandleSearching();
            });
    }

    IEnumerator Sleeping()
    {
        panel.Sleeping();
        return WaitForButtonOrStateChange(EvritixSwingDevice.State.SLEEPING,
            delegate
            {
                HandleCancel();
            });
    }


    /// <summary>
    /// Handle the cleanup of the command after the user cancels a connection attempt.  Handles restarting themm
    /// </summary>
    /// <returns></returns>
    IEnumerator Cancelled()
    {
        //assure the selected device type is none so we're not ambiguous.
        SwingDeviceManager.SelectDevice(SwingDeviceType.None);
        SwingDeviceLogic.startupSwingDevice = SwingDeviceType.None;

        // Runs before the restart dialog so the session check finishes while the app is still up.
        if (CheckSwingDeviceSessionCommand.ShouldRun())
        {
            CheckSwingDeviceSessionCommand cmd = CheckSwingDeviceSessionCommand.Create(this);
            yield return StartCoroutine(cmd.RunAndWait());
            cmd.Destroy();
        }

        // With restartApplication true (the default), every cancel ends in an app restart instead
        // of a plain exit.
        if (restartApplication)
        {
            yield return StartCoroutine(DisplayRestartDialog());
        }
        else
        {
            Exit();
        }

        yield break;
    }

    IEnumerator FirmwareUpdate()
    {
        panel.FirmwareUpdate();
        // Set once before the loop so the first frame shows the current percentage.
        panel.SetFirmwareUpdateRate(device.firmwarePercent);
        while (true)
        {
            if (dialogState != EvritixSwingDevice.State.FIRMWARE_UPDATING)
            {
                yield break;
            }
            panel.SetFirmwareUpdateRate(device.firmwarePercent);
            yield return null;
        }
    }

    IEnumerator FirmwareSuccess()
    {
        panel.FirmwareSuccess();
        return WaitForButtonOrStateChange(EvritixSwingDevice.State.FIRMWARE_COMPLETED,
            delegate
            {
                HandleSearching();
            });
    }

    IEnumerator FirmwareFailure()
    {
        panel.FirmwareFailed();
        return WaitForButtonOrStateChange(EvritixSwingDevice.State.FIRMWARE_FAILED,
            delegate
            {
                HandleCancel();
            },
            delegate
            {
                HandleSearching();
            });
    }

    IEnumerator DeviceCharging()
    {
        panel.DeviceCharging();
        return WaitForButtonOrStateChange(EvritixSwingDevice.State.CHARGING,
           delegate
           {
               HandleCancel();
           },
           delegate
           {
               HandleSearching();
           });
    }

    IEnumerator PermissionFailure()
    {
        panel.AndroidPermissionFailure(false);
        return WaitForButtonOrStateChange(EvritixSwingDevice.State.PERMISSION_FAILURE,
          delegate
          {
              HandleCancel();
          },
          delegate
          {
              HandleSearching();
          });
    }

    /// <summary>
    /// Display the restart dialog, which forces the app to kill itself and restart.  Concept
    /// is that we have no real way to force the device back into a kind of "restart" mode, so the app 
    /// needs to do that itself.
    /// </summary>
    /// <returns></returns>
    IEnumerator DisplayRestartDialog()
    {
        if (panel != null)
        {
            panel.Hide(true);
        }

        //If we've already got a device error showing at this point, skip additional requests (this shouldn't happen!)
        if (deviceErrorDisplay)
        {
            Log("DisplayRestartDialog: Restart Dialog already on screen -- this shouldn't happen!");
            yield break;
        }

        deviceErrorDisplay = ErrorDialogCommand.Create(this, StringTable.GetString("evritix"), StringTable.GetString("evritix.discoverfail"), new ErrorDialogConfig.Button(ErrorDialogAction.Close, GolfStrings.panelCloseButtonText)); 
        yield return StartCoroutine(deviceErrorDisplay.RunAndWait());
        deviceErrorDisplay.Destroy();
        //Restart application to reintialize Evritix control
        connectionRunning = false;
        Log("DisplayRestartDialog -- State " + dialogState.ToString() +" restarting application");
        yield return StartCoroutine(RestartApplication());
        this.Exit();
    }
    /// <summary>
    /// This will quit out of all current screen state and restart the game.  It's highly recommended. 
    /// </summary>
    IEnumerator RestartApplication()
    {
        // Created with no parent, so it does not depend on this command, which is exited right
        // after.
        RestartApplicationCommand cmd = RestartApplicationCommand.Create(null);
        yield return StartCoroutine(cmd.RunAndWait());
    }

    /// <summary>
    /// While we're utilizing OnDestroy here for all commands, if it's important that the device 
    /// be destroyed for some reason - we should consider moving to the more granular destructor approach.
    /// </summary>
    protected override void OnDestroy()
    {
        // Always cleared on destroy, so a command that is destroyed partway through never leaves
        // later connect attempts waiting forever.
        EvritixConnectCommand.connectionRunning = false;
        if (panel != null)
        {
            panel.Destroy();
        }
        if (multiLoaderPanel != null)
        {
            multiLoaderPanel.Destroy();
            multiLoaderPanel = null;
        }
        if (device != null)
        {
            // Detached here so a device that lives longer does not keep calling into a destroyed
            // command.
            device.OnStateChanged -= HandleStateChanged;
        }
    }

    /// <summary>
    /// For desktop development, it's hard to test our ui workflow without taking into account the various
    /// states the device goes through.  Hence this routine: it mimics the board sending CommandHook events relative 
    /// to an annonced search state - we respond to those states as the real device would.
    /// 
    /// This will force an exit because the request ID will change - you need to start the command again to retest.  
    /// </summary>
    /// <returns></returns>
    IEnumerator SimulateConnection()
    {
        // Events go out one second apart, in the order scanning, found, connected, auth,
        // deviceinfo, to mimic the real device.
        yield return new WaitForSeconds(1f);
        //When we're searching
        CommandHook.Dispatch("evritix scanning");
        yield return new WaitForSeconds(1f);
        //And we find something
        CommandHook.Dispatch("evritix found");
        yield return new WaitForSeconds(1f);
        //And we're connected!
        CommandHook.Dispatch("evritix connected");
        yield return new WaitForSeconds(1f);
        CommandHook.Dispatch("evritix auth");
        yield return new WaitForSeconds(1f);
        CommandHook.Dispatch("evritix deviceinfo");
    }

    IEnumerator CheckSubscription()
    {
        if (EvritixSubscriptionCommand.ShouldRun())
        {
            EvritixSubscriptionCommand cmd = EvritixSubscriptionCommand.Create(null);
            // Yields the enumerator directly rather than through StartCoroutine; Unity still waits
            // for it to finish.
            yield return cmd.RunAndWait();
            cmd.Destroy();
        }
    }

    void Log(string msg)
    {
        Debug.Log("EvritixConnectCommand: " + msg);
    }
}
