/*
 * Runs one swing with the Evritix device. It creates the swing meter panel, subscribes to device
 * events, connects through EvritixConnectCommand if needed, sends the current club and arms the
 * device. It then polls each frame until a successful swing event sets swingTaken, reconnecting
 * whenever the device stops reporting ready. Device callbacks drive the panel and the active
 * player's ShotParameters: backswing arc sets power, knob rotation turns aim, and a successful
 * swing stores its shot data. Input locking and suspend disarm the device, while unlocking and
 * resume re-arm it.
 */
using UnityEngine;
using System.Collections;

public class EvritixSwingCommand : TypedBaseCommand<EvritixSwingCommand>
{
    private EvritixSwingDevice device;

    private bool aiming;

    public bool swingTaken { get; private set; }

    protected override IEnumerator RunInternal()
    {
        // The panel must exist before SubscribeToEvents, because the device handlers write to it.
        swingMeterPanel = PanelFactory.Instance().CreateSwingDeviceSwingPanel();

        swingMeterPanel.ClearMessage(false);

        device = SwingDeviceManager.device as EvritixSwingDevice;
        // Events are subscribed before any connect attempt, so state changes reported during the
        // connect step already reach OnStateChanged.
        SubscribeToEvents();

        if (!SwingDeviceManager.isDeviceReady)
        {
            EvritixConnectCommand cmd = EvritixConnectCommand.Create(this);
            yield return StartCoroutine(cmd.RunAndWait());
            cmd.Destroy();
        }

        var shotParameters = ClientSession.instance.activeGameSession.ActivePlayerGameSession.ShotParameters;
        // OnDestroy removes this with a new delegate of the same target and method, which C#
        // delegate removal treats as equal.
        shotParameters.OnUpdate += new ShotParameters.UpdateHandler(OnShotParameterUpdate);
        shotParameters.AccuracyRegion = AccuracyRegion.Center;

        //Set the panel for the current club.  
        ClubDef club = EquipmentDefRepository.instance.Find<ClubDef>(shotParameters.ClubId);
        // The device gets the club's button label; OnShotParameterUpdate resends it whenever the
        // ClubId flag changes.
        device.SetClub(club.clubSelectorDisplay.buttonLabel);

        device.Arm();
        UpdateSwingMeterPanel();

        // Only SwingDone sets swingTaken, from a successful swing event; failed swings and
        // triggers leave the loop running.
        while (!swingTaken)
        {
            // A drop in readiness mid-shot blocks this loop inside a nested connect command until
            // it finishes, then polling resumes.
            if (!SwingDeviceManager.isDeviceReady)
            {
                EvritixConnectCommand cmd = EvritixConnectCommand.Create(this);
                yield return StartCoroutine(cmd.RunAndWait());
                cmd.Destroy();
                device.UpdateDeviceState();
            }
            yield return null;
        }

        device.Disarm();
        aiming = false;
    }

    private void SubscribeToEvents()
    {
        device.OnSwingEventSuccess += OnDeviceSwing;
        device.OnSwingEventFailed += OnDeviceSwingFail;
        device.OnReadyForShot += OnReadyForShot;
        device.OnShotCancelled += OnShotCancelled;
        device.OnButtonClicked += OnButtonClicked;
        device.OnButtonRotated += OnButtonRotated;
        device.OnStateChanged += OnStateChanged;
        device.OnBackSwingArc += OnBackSwingArc;
        device.OnTriggerEvent += OnDeviceTrigger;
    }

    private void UnsubscribeFromEvents()
    {
        device.OnSwingEventSuccess -= OnDeviceSwing;
        device.OnSwingEventFailed -= OnDeviceSwingFail;
        device.OnReadyForShot -= OnReadyForShot;
        device.OnShotCancelled -= OnShotCancelled;
        device.OnButtonClicked -= OnButtonClicked;
        device.OnButtonRotated -= OnButtonRotated;
        device.OnStateChanged -= OnStateChanged;
        device.OnBackSwingArc -= OnBackSwingArc;
        device.OnTriggerEvent -= OnDeviceTrigger;
    }

    /// <summary>
    /// Locking disarms and clears the message; unlocking re-arms and redraws the panel from the
    /// device's readiness.
    /// </summary>
    protected override void SetLockInputInternal(bool isLocked)
    {
        if (isLocked)
        {
            device.Disarm();
            aiming = false;
            swingMeterPanel.ClearMessage(false);
        }
        else
        {
            device.Arm() ;
            UpdateSwingMeterPanel();
        }
    }


    SwingDeviceSwingPanel swingMeterPanel;

    public SwingDeviceSwingPanel SwingMeterPanel
    {
        get {  return swingMeterPanel; }
    }

    private void OnStateChanged() 
    {
        // Only charging, sleeping and lost connection clear the message; other states leave the
        // panel as it is.
        switch(device.currentState)
        {
            case EvritixSwingDevice.State.CHARGING:
            case EvritixSwingDevice.State.SLEEPING:
            case EvritixSwingDevice.State.LOST_CONNECTION:
                swingMeterPanel.ClearMessage(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Clicks toggle aiming: the first shows the aiming view, the second returns to
    /// waiting-to-address. Disarm paths reset aiming to false, so the next click after a lock
    /// starts aiming again.
    /// </summary>
    private void OnButtonClicked()
    {
        if (!aiming)
        {
            swingMeterPanel.Aiming(false);
            aiming = true;
        }
        else
        {
            swingMeterPanel.WaitingToAddress(false);
            device.UpdateDeviceState();
            aiming = false;
        }
    }

    private void UpdateSwingMeterPanel()
    {
        if (!device.isReadyForShot())
        {
            swingMeterPanel.WaitingToAddress(false);
        }
        else
        {
            swingMeterPanel.WaitingForSwing(false);
        }
    }

    void OnButtonRotated(float angle)
    {
        var shotParameters = ClientSession.instance.activeGameSession.ActivePlayerGameSession.ShotParameters;
        //Device rotation is too strong; divide by 4 to calculate.  
        RotateAim(angle/4);
    }

    private void OnReadyForShot() {
        Debug.Log("Waiting for swing");
        swingMeterPanel.WaitingForSwing(false);
    }

    private void OnShotCancelled() {
        device.UpdateDeviceState();
        UpdateSwingMeterPanel();
        SetShotPower(0);
    }

    /// <summary>
    /// Marks the swing as taken on the panel and activates the meter, but swingTaken stays false
    /// until OnDeviceSwing arrives.
    /// </summary>
    private void OnDeviceTrigger()
    {
        this.SwingMeterPanel.SwingTaken();
        SwingMeterParameters swingMeterParameters = ClientSession.instance.activeGameSession.ActivePlayerGameSession.SwingMeterParameters;
        swingMeterParameters.NotifyChanges(SwingMeterParameters.EventFlags.Active);
    }

    private void OnDeviceSwing(ShotData swing)
    {
        GameSession gameSession = ClientSession.instance.activeGameSession;
        ShotParameters shotParameters = gameSession.ActivePlayerGameSession.ShotParameters;
        shotParameters.skyTrakShotData = swing;
        SwingDone();
    }

    /// <summary>
    /// Failures after a successful swing are ignored. Otherwise the failure shows for two seconds
    /// before the panel, device state and power are reset.
    /// </summary>
    private void OnDeviceSwingFail(string err)
    {
        if (!swingTaken)
        {
            StartCoroutine(OnDeviceSwingFailAux());
        }
    }

    IEnumerator OnDeviceSwingFailAux()
    {
        this.SwingMeterPanel.SwingFailed();
        yield return new WaitForSeconds(2f);
        UpdateSwingMeterPanel();
        device.UpdateDeviceState();
        SetShotPower(0);
    }

    /// <summary>
    /// Power is clamped to 0..100, and the meter is active only above 1; for example, a power of
    /// 0.5 marks it inactive.
    /// </summary>
    void SetShotPower(float power)
    {
        ShotParameters shotParameters = ClientSession.instance.activeGameSession.ActivePlayerGameSession.ShotParameters;
        shotParameters.Power = Mathf.Clamp(power, 0f, 100f);
        shotParameters.NotifyChanges(ShotParameters.EventFlags.Power);

        SwingMeterParameters swingMeterParameters = ClientSession.instance.activeGameSession.ActivePlayerGameSession.SwingMeterParameters;
        if (shotParameters.Power > 1.0f)
        {
            swingMeterParameters.NotifyChanges(SwingMeterParameters.EventFlags.Active);
        }
        else
        {
            swingMeterParameters.NotifyChanges(SwingMeterParameters.EventFlags.Inactive);
        }
    }

    /// <summary>
    /// Rotates the aim about the z axis through the shot origin. Zeroing z keeps the rotation in
    /// the x-y plane, and the terrain supplies the new point's height. Example: an aim 100 units
    /// along +x rotated by 90 degrees lands 100 units along +y.
    /// </summary>
    void RotateAim(float degrees)
    {
        ShotParameters shotParameters = ClientSession.instance.activeGameSession.ActivePlayerGameSession.ShotParameters;

        Vector3 shotOrigin = shotParameters.StartPos;
        Vector3 shotAimPoint = shotParameters.AimPos;

        Vector3 aimVector = shotAimPoint - shotOrigin;
        aimVector.z = 0;
        Quaternion q = Quaternion.Euler(0, 0, degrees);
        Vector3 rotatedAimVector = q * aimVector;

        Vector3 rotatedAimPoint = shotOrigin + rotatedAimVector;
        rotatedAimPoint.z = ClientSession.instance.activeGameSession.ActiveHoleData.terrain.GetElevation(rotatedAimPoint.x, rotatedAimPoint.y);

        shotParameters.AimPos = rotatedAimPoint;
        shotParameters.NotifyChanges(ShotParameters.EventFlags.AimPos);
    }

    /// <summary>
    /// The power curve maps arc to power. Zero results are skipped, so only cancel and failure
    /// handlers reset power to 0.
    /// </summary>
    private void OnBackSwingArc(float arc)
    {
        float power = SwingDeviceMeterConfig.instance.powerCurve.Evaluate(arc);
        power = Mathf.Clamp(power, 0.0f, 100.0f);

        if (power > 0f)
        {
            SetShotPower(power);
        }
    }

    private void SwingDone()
    {
        swingMeterPanel.DoneCalculating();
        swingTaken = true;
    }

    public void SetVisible(bool isVisible)
    {
        swingMeterPanel.gameObject.SetActive(isVisible);
    }

    public void HideMessage(bool hide)
    {
        swingMeterPanel.FadeMessage(hide, false);
    }

    /// <summary>
    /// Each child panel fades from its current alpha to 0 over half the given duration (2 seconds
    /// gives 1-second fades). The coroutine returns after one frame without waiting for the fades
    /// to finish.
    /// </summary>
    public IEnumerator HidePanel(float duration)
    {
        UIPanel[] allPanels = swingMeterPanel.GetComponentsInChildren<UIPanel>(true);
        foreach(UIPanel panel in allPanels)
        {
            TweenAlpha alpha = panel.gameObject.AddComponent<TweenAlpha>();
            alpha.from = panel.alpha;
            alpha.to = 0f;
            alpha.duration = duration/2;
            alpha.Play(true);
        }
        yield return null;
    }

    protected override void OnSuspend()
    {
        Debug.Log("EvritixSwingCommand.OnSuspend");
        device.Disarm();
        aiming = false;
        SetVisible(false);
        swingMeterPanel.DoneCalculating();
    }

    /// <summary>
    /// Resume re-arms the device and shows the panel but does not call UpdateSwingMeterPanel.
    /// </summary>
    protected override void OnResume()
    {
        Debug.Log("EvritixSwingCommand.OnResume");
        device.Arm();
        SetVisible(true);
    }

    protected void OnShotParameterUpdate(ShotParameters shotParameters, ShotParameters.EventFlags eventFlags)
    {
        // ClubId is a bit flag, so any update whose flags include it resends the club.
        if ((eventFlags & ShotParameters.EventFlags.ClubId) != 0)
        {
            ClubDef club = EquipmentDefRepository.instance.Find<ClubDef>(shotParameters.ClubId);
            device.SetClub(club.clubSelectorDisplay.buttonLabel);
            Debug.LogWarning("OnShotParameterUpdate -- Club set to " + club.clubSelectorDisplay.buttonLabel);
        }
    }

    protected override void OnDestroy()
    {
        // Both the device events and the ShotParameters handler are removed before the panel is
        // destroyed and base cleanup runs.
        ClientSession.instance.activeGameSession.ActivePlayerGameSession.ShotParameters.OnUpdate -= new ShotParameters.UpdateHandler(OnShotParameterUpdate);
        UnsubscribeFromEvents();
        if (swingMeterPanel != null)
        {
            swingMeterPanel.Destroy();
        }
        base.OnDestroy();
    }
}
