/*
 * Provides an on-screen debug panel for entering a simulated shot: ball speed, vertical angle,
 * horizontal angle, backspin and sidespin, each set with a slider and shown in a label. Each
 * slider works in a 0–1 range, so every value is scaled in and out by its factor constant. Start
 * loads preset values, Refresh pushes the stored values onto the sliders, and the slider callbacks
 * write the values back. The launch and cheat-aim buttons build a ShotData from the stored values,
 * update the active player's shot and swing meter parameters, and hand the shot to
 * SwingDeviceManager.SimulateSwing. The speed, angle and spin fields other than sidespin are
 * static, so they carry over to the next panel instance, while sidespin starts at zero on every
 * new panel.
 */
using UnityEngine;
using System.Collections.Generic;


public class SwingDeviceDebugPanel : BasePanel
{
    public UILabel speedLabel;
    public UISlider speedSlider;
    /// <summary>
    /// Speed slider full scale is speedFactor off the green and speedPuttFactor on it, so the same
    /// slider position means 200 or 10.
    /// </summary>
    private static float totalSpeed;
    private const float speedFactor = 200f;
    private const float speedPuttFactor = 10f;

    public UILabel angleLabel;
    public UISlider angleSlider;
    /// <summary>
    /// Vertical angle maps 0–1 of the slider to 0–90.
    /// </summary>
    private static float angle;
    private const float angleFactor = 90;

    public UILabel angleHorLabel;
    public UISlider angleHorSlider;
    /// <summary>
    /// Horizontal angle is centred: slider 0.5 is 0, 0 is -90 and 1 is +90.
    /// </summary>
    private static float angleHor;
    private const float angleHorFactor = 90;

    public UILabel backspinLabel;
    public UISlider backspinSlider;
    /// <summary>
    /// Backspin is centred like the horizontal angle, spanning -1000 to +1000.
    /// </summary>
    private static float backspin;
    private const float backspinFactor = 1000;

    public UILabel sidespinLabel;
    public UISlider sidespinSlider;
    /// <summary>
    /// An instance field, unlike the others, so each new panel starts with zero sidespin.
    /// </summary>
    private float sidespin;
    private const float sidespinFactor = 100f;

    public UIButton buttonLaunch;
    public UIButton buttonCheatAim;


    /// <summary>
    /// Groups the launch and cheat-aim buttons under one ClickListener for the caller.
    /// </summary>
    public ClickListener CreateClickListener()
    {
        ClickListener listener = new ClickListener();
        listener.Attach( buttonLaunch );
        listener.Attach( buttonCheatAim );
        return listener;
    }


    private void Start()
    {
        // A first putt gets a soft preset (speed 2); otherwise, if the hole score is still 0, a
        // drive preset is used; in any other case the static values left by an earlier panel stay.
        if( GameLogic.IsOnGreen() && ClientSession.instance.activeGameSession.ActivePlayerHoleSession.PuttCount == 0 )
        {
            SwingDeviceDebugPanel.totalSpeed = 2f;
            SwingDeviceDebugPanel.angle = 1f;
            SwingDeviceDebugPanel.angleHor = 0f;
            SwingDeviceDebugPanel.backspin = 0f;
            sidespin = 0f;
        }
        else if( ClientSession.instance.activeGameSession.ActivePlayerHoleSession.Score == 0 )
        {
            SwingDeviceDebugPanel.totalSpeed = 50f;
            SwingDeviceDebugPanel.angle = 19f;
            SwingDeviceDebugPanel.angleHor = 0f;
            // Maximum backspin in the negative direction; Refresh puts this slider at 0 (-1000 /
            // 1000 / 2 + 0.5).
            SwingDeviceDebugPanel.backspin = -1000f;
            sidespin = 0f;
        }

        // Sliders are set before the listeners are added, so these assignments do not reach the
        // change callbacks.
        Refresh();

        AddListeners();
    }


    private void AddListeners()
    {
        UIEventListener.Get( buttonLaunch.gameObject ).onPress += OnLaunch;
        UIEventListener.Get( buttonCheatAim.gameObject ).onPress += OnCheatAim;
        EventDelegate.Add( speedSlider.onChange, OnSpeedChange );
        EventDelegate.Add( angleSlider.onChange, OnAngleChange );
        EventDelegate.Add( angleHorSlider.onChange, OnAngleHorChange );
        EventDelegate.Add( backspinSlider.onChange, OnBackSpinChange );
        EventDelegate.Add( sidespinSlider.onChange, OnSideSpinChange );
    }


    private void RemoveListeners()
    {
        UIEventListener.Get( buttonLaunch.gameObject ).onPress -= OnLaunch;
        UIEventListener.Get( buttonCheatAim.gameObject ).onPress -= OnCheatAim;
        EventDelegate.Remove( speedSlider.onChange, OnSpeedChange );
        EventDelegate.Remove( angleSlider.onChange, OnAngleChange );
        EventDelegate.Remove( angleHorSlider.onChange, OnAngleHorChange );
        EventDelegate.Remove( backspinSlider.onChange, OnBackSpinChange );
        EventDelegate.Remove( sidespinSlider.onChange, OnSideSpinChange );
        // Besides unhooking the callbacks, this also sets the swing meter's debug override to
        // None.
        SwingMeterLogic.DebugOverride( SwingMeterLogic.DebugMode.None );
    }


    /// <summary>
    /// Re-syncs the sliders each time the panel is shown, because the static values may have been
    /// changed by another instance.
    /// </summary>
    private void OnEnable()
    {
        Refresh();
    }


    private void Refresh()
    {
        // The scale follows the current lie, so a speed of 50 becomes slider 0.25 off the green
        // but 5 on it.
        if( GameLogic.IsOnGreen() )
	        speedSlider.value = ( SwingDeviceDebugPanel.totalSpeed / speedPuttFactor );
	    else
	        speedSlider.value = ( SwingDeviceDebugPanel.totalSpeed / speedFactor );
        speedLabel.text = SwingDeviceDebugPanel.totalSpeed.ToString("F1");

        angleSlider.value = ( SwingDeviceDebugPanel.angle / angleFactor );
        angleLabel.text = SwingDeviceDebugPanel.angle.ToString("F1");

        angleHorSlider.value = ( SwingDeviceDebugPanel.angleHor / angleHorFactor / 2 ) + 0.5f;
        angleHorLabel.text = SwingDeviceDebugPanel.angleHor.ToString("F1");

        backspinSlider.value = ( SwingDeviceDebugPanel.backspin / backspinFactor / 2 ) + 0.5f;
        backspinLabel.text = SwingDeviceDebugPanel.backspin.ToString("F1");

        sidespinSlider.value = ( sidespin / sidespinFactor / 2 ) + 0.5f;
        sidespinLabel.text = sidespin.ToString("F1");
    }


    private void OnLaunch( GameObject go, bool isPressed )
    {
        // onPress fires for both press and release; only the press launches the shot.
        if( isPressed )
        {
            ShotData shotData = new ShotData();
            shotData.totalSpeedMPH = SwingDeviceDebugPanel.totalSpeed;
            shotData.vertAngle = SwingDeviceDebugPanel.angle;
            shotData.horzAngle = SwingDeviceDebugPanel.angleHor;
            // Putts drop all spin and are flagged as putting, whatever the spin sliders show.
            if( PlayerLogic.IsPlayerPutting )
            {
                shotData.backSpin = 0f;
                shotData.sideSpin = 0f;
                shotData.isPutting = true;
            }
            else
            {
                shotData.backSpin = SwingDeviceDebugPanel.backspin;
                shotData.sideSpin = sidespin;
            }

            ShotParameters shotParameters = ClientSession.instance.activeGameSession.ActivePlayerGameSession.ShotParameters;
            shotParameters.AccuracyRegion = AccuracyRegion.Center;
            // Power is the speed as a percentage of 150, kept in 5–100: speed 50 gives 33.3, speed
            // 2 gives 1.3 and is raised to 5, speed 200 gives 133 and is cut to 100.
            shotParameters.Power = Mathf.Clamp( shotData.totalSpeedMPH / 150f * 100, 5f, 100f );
            shotParameters.NotifyChanges( ShotParameters.EventFlags.Power );

            SwingMeterParameters parameters = ClientSession.instance.activeGameSession.ActivePlayerGameSession.SwingMeterParameters;
            parameters.NotifyChanges( SwingMeterParameters.EventFlags.Active );

            // Shot parameters are updated and notified before the simulated swing is started.
            SwingDeviceManager.SimulateSwing( shotData );
        }
    }


    private void OnCheatAim( GameObject go, bool isPressed )
    {
        if( isPressed )
        {
            ShotData shotData = new ShotData();
            shotData.totalSpeedMPH = SwingDeviceDebugPanel.totalSpeed;
            shotData.vertAngle = SwingDeviceDebugPanel.angle;
            shotData.horzAngle = SwingDeviceDebugPanel.angleHor;
            if( PlayerLogic.IsPlayerPutting )
            {
                shotData.backSpin = 0f;
                shotData.sideSpin = 0f;
                shotData.isPutting = true;
            }
            else
            {
                shotData.backSpin = SwingDeviceDebugPanel.backspin;
                shotData.sideSpin = sidespin;
            }

            ShotParameters shotParameters = ClientSession.instance.activeGameSession.ActivePlayerGameSession.ShotParameters;
            // Same shot as OnLaunch, but with the cheat-aim accuracy region and full power.
            shotParameters.AccuracyRegion = AccuracyRegion.CheatAim;
            shotParameters.Power = 100f;
            shotParameters.NotifyChanges( ShotParameters.EventFlags.Power );

            SwingMeterParameters parameters = ClientSession.instance.activeGameSession.ActivePlayerGameSession.SwingMeterParameters;
            parameters.NotifyChanges( SwingMeterParameters.EventFlags.Active );

            SwingDeviceManager.SimulateSwing( shotData );
        }
    }


    private void OnSpeedChange()
    {
        // On the green, slider 0.2 gives speed 2; off the green, slider 0.25 gives 50.
        if( GameLogic.IsOnGreen() )
        {
            SwingDeviceDebugPanel.totalSpeed = ( speedSlider.value * speedPuttFactor );
            speedSlider.value = ( SwingDeviceDebugPanel.totalSpeed / speedPuttFactor );
        }
        else
        {
            SwingDeviceDebugPanel.totalSpeed = ( speedSlider.value * speedFactor );
            speedSlider.value = ( SwingDeviceDebugPanel.totalSpeed / speedFactor );
        }
        speedLabel.text = SwingDeviceDebugPanel.totalSpeed.ToString("F1");
    }


    private void OnAngleChange()
    {
        SwingDeviceDebugPanel.angle = ( angleSlider.value * angleFactor );
        angleLabel.text = SwingDeviceDebugPanel.angle.ToString("F1");
    }


    private void OnAngleHorChange()
    {
        // Slider 0.75 gives (0.25 × 2 × 90) = 45 degrees.
        SwingDeviceDebugPanel.angleHor = ( ( angleHorSlider.value - 0.5f ) * 2f * angleHorFactor );
        angleHorLabel.text = SwingDeviceDebugPanel.angleHor.ToString("F1");
    }


    private void OnBackSpinChange()
    {
        // Slider 0.25 gives (-0.25 × 2 × 1000) = -500.
        SwingDeviceDebugPanel.backspin = ( ( backspinSlider.value - 0.5f ) * 2f * backspinFactor );
        backspinLabel.text = SwingDeviceDebugPanel.backspin.ToString("F1");
    }


    private void OnSideSpinChange()
    {
        sidespin = ( ( sidespinSlider.value - 0.5f ) * 2f * sidespinFactor );
        sidespinLabel.text = sidespin.ToString("F1");
    }


    private void OnDestroy()
    {
        RemoveListeners();
    }
}
