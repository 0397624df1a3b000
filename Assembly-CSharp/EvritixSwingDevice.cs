using System;
using UnityEngine;
using TORRIFEN.DAO.Evritix;

/// <summary>
/// Swing device backed by the Evritix club sensor. The plug-in's messages reach the EvritixManager
/// beside this component, whose events move the device through its states and turn its readings
/// into shots.
/// </summary>
public class EvritixSwingDevice : BaseSwingDevice
{
	public enum State
	{
		INITIALIZED,
		INIT_CONNECT,
		SEARCHING,
		CONNECTING,
		CONNECTED,
		NOT_FOUND,
		LOST_CONNECTION,
		FIRMWARE_UPDATING,
		FIRMWARE_COMPLETED,
		FIRMWARE_FAILED,
		SLEEPING,
		CHARGING,
		READY_FOR_COMMANDS,
		PERMISSION_FAILURE
	}

	public State currentState { get; private set; }

	/// <summary>
	/// Progress of a firmware update, 0 to 100.
	/// </summary>
	public int firmwarePercent { get; private set; }

	public event Action OnStateChanged = delegate {};

	/// <summary>
	/// The club is at address and the sensor waits for the swing.
	/// </summary>
	public event Action OnReadyForShot = delegate {};

	public event Action OnShotCancelled = delegate {};

	/// <summary>
	/// The swing is made: the sensor sends its readings of it.
	/// </summary>
	public event Action OnTriggerEvent = delegate {};

	public event Action OnButtonClicked = delegate {};

	public event Action<float> OnButtonRotated = delegate {};

	/// <summary>
	/// Size of the backswing arc, in degrees, as the club goes back.
	/// </summary>
	public event Action<float> OnBackSwingArc = delegate {};

	private EvritixManager manager;

	private string clubCode = EvritixBinding.CLUB_DRIVER;

	private bool armed;

	private bool readyForShot;

	public static BaseSwingDevice Create(GameObject parent)
	{
		GameObject go = new GameObject("EvritixSwingDevice");
		go.transform.parent = parent.transform;
		EvritixSwingDevice device = go.AddComponent<EvritixSwingDevice>();
		device.manager = go.AddComponent<EvritixManager>();
		return device;
	}

	public override bool isDeviceReady
	{
		get { return currentState == State.READY_FOR_COMMANDS; }
	}

	/// <summary>
	/// Every course is open while the player's Evritix subscription is active.
	/// </summary>
	public override bool canPlayAllCourses()
	{
		return SwingDeviceLogic.evritixSubscriptionStatus == SubscriptionStatus.SubscriptionActive;
	}

	public override bool canPlayAllCTTHCourses()
	{
		return canPlayAllCourses();
	}

	public override bool canPlaySingleCTTHCourse()
	{
		return canPlayAllCourses();
	}

	public override bool canPlaySingleCourse()
	{
		return canPlayAllCourses();
	}

	public override void Init()
	{
		currentState = State.INITIALIZED;
		EvritixBinding.StartPlugin(gameObject.name, "EventReceived");
		EvritixManager.OnScanning += HandleScanning;
		EvritixManager.OnDeviceFound += HandleDeviceFound;
		EvritixManager.OnDeviceNotFound += HandleDeviceNotFound;
		EvritixManager.OnConnecting += HandleConnecting;
		EvritixManager.OnConnected += HandleConnected;
		EvritixManager.OnDeviceInfo += HandleDeviceInfo;
		EvritixManager.OnConnectionVerified += HandleConnectionVerified;
		EvritixManager.OnDisconnected += HandleDisconnected;
		EvritixManager.OnPowerOff += HandlePowerOff;
		EvritixManager.OnFirmwareUpdating += HandleFirmwareUpdating;
		EvritixManager.OnFirmwareCompleted += HandleFirmwareCompleted;
		EvritixManager.OnFirmwareFailed += HandleFirmwareFailed;
		EvritixManager.OnSleep += HandleSleep;
		EvritixManager.OnWakeUp += HandleWakeUp;
		EvritixManager.OnCharging += HandleCharging;
		EvritixManager.OnPermissionFailure += HandlePermissionFailure;
		EvritixManager.OnReady += HandleReady;
		EvritixManager.OnReadyRelease += HandleReadyRelease;
		EvritixManager.OnShotCancel += HandleShotCancel;
		EvritixManager.OnShot += HandleShot;
		EvritixManager.OnShotFailed += HandleShotFailed;
		EvritixManager.OnButtonClicked += HandleButtonClicked;
		EvritixManager.OnButtonRotation += HandleButtonRotation;
		EvritixManager.OnArcSize += HandleArcSize;
		EvritixManager.OnReceivingData += HandleReceivingData;
		CommandHook.OnCommand += HandleCommand;
	}

	public override void DisableSDK()
	{
		EvritixManager.OnScanning -= HandleScanning;
		EvritixManager.OnDeviceFound -= HandleDeviceFound;
		EvritixManager.OnDeviceNotFound -= HandleDeviceNotFound;
		EvritixManager.OnConnecting -= HandleConnecting;
		EvritixManager.OnConnected -= HandleConnected;
		EvritixManager.OnDeviceInfo -= HandleDeviceInfo;
		EvritixManager.OnConnectionVerified -= HandleConnectionVerified;
		EvritixManager.OnDisconnected -= HandleDisconnected;
		EvritixManager.OnPowerOff -= HandlePowerOff;
		EvritixManager.OnFirmwareUpdating -= HandleFirmwareUpdating;
		EvritixManager.OnFirmwareCompleted -= HandleFirmwareCompleted;
		EvritixManager.OnFirmwareFailed -= HandleFirmwareFailed;
		EvritixManager.OnSleep -= HandleSleep;
		EvritixManager.OnWakeUp -= HandleWakeUp;
		EvritixManager.OnCharging -= HandleCharging;
		EvritixManager.OnPermissionFailure -= HandlePermissionFailure;
		EvritixManager.OnReady -= HandleReady;
		EvritixManager.OnReadyRelease -= HandleReadyRelease;
		EvritixManager.OnShotCancel -= HandleShotCancel;
		EvritixManager.OnShot -= HandleShot;
		EvritixManager.OnShotFailed -= HandleShotFailed;
		EvritixManager.OnButtonClicked -= HandleButtonClicked;
		EvritixManager.OnButtonRotation -= HandleButtonRotation;
		EvritixManager.OnArcSize -= HandleArcSize;
		EvritixManager.OnReceivingData -= HandleReceivingData;
		CommandHook.OnCommand -= HandleCommand;
	}

	private void OnDestroy()
	{
		DisableSDK();
	}

	/// <summary>
	/// A shot is valid when the ball left the club.
	/// </summary>
	public override bool IsValidShot(ShotData shotData)
	{
		return shotData.totalSpeedMPH > 0f;
	}

	/// <summary>
	/// Starts a search for the sensor and connects to it.
	/// </summary>
	public void Connect()
	{
		ChangeState(State.INIT_CONNECT);
		EvritixBinding.ConnectDevice();
	}

	/// <summary>
	/// Chooses the club the sensor measures, by the label of the club's button (D, 3W, 5I, PW,
	/// P...); a new club takes effect at once when the device is armed.
	/// </summary>
	public void SetClub(string clubLabel)
	{
		clubCode = ClubCodeFor(clubLabel);
		if (armed)
			Arm();
	}

	/// <summary>
	/// Starts play with the chosen club, hand and club mode.
	/// </summary>
	public void Arm()
	{
		armed = true;
		EvritixBinding.StartPlay(clubCode, OptionsLogic.evritixLeftHanded.Get(), OptionsLogic.evritixUseRealClub.Get());
	}

	public void Disarm()
	{
		armed = false;
		readyForShot = false;
		EvritixBinding.StopPlay();
	}

	/// <summary>
	/// Asks the sensor for its state; the answer arrives as an event.
	/// </summary>
	public void UpdateDeviceState()
	{
		EvritixBinding.GetDeviceState();
	}

	public bool isReadyForShot()
	{
		return readyForShot;
	}

	private void ChangeState(State state)
	{
		currentState = state;
		OnStateChanged();
	}

	private static string ClubCodeFor(string clubLabel)
	{
		string label = (clubLabel ?? string.Empty).Trim().ToUpperInvariant();
		switch (label)
		{
			case "D":
			case "DR":
			case "D1":
				return EvritixBinding.CLUB_DRIVER;
			case "P":
			case "PT":
				return EvritixBinding.CLUB_PUTTER;
			case "PW":
			case "AW":
			case "SW":
				return label;
		}
		if (label.Length == 2 && char.IsDigit(label[0]))
			return label.Substring(1) + label[0];
		return label;
	}

	private void HandleScanning(EvritixManager.ScanningEvent e)
	{
		ChangeState(State.SEARCHING);
	}

	private void HandleDeviceFound(EvritixManager.DeviceFoundEvent e)
	{
		ChangeState(State.CONNECTING);
	}

	private void HandleDeviceNotFound(EvritixManager.DeviceNotFoundEvent e)
	{
		ChangeState(State.NOT_FOUND);
	}

	private void HandleConnecting(EvritixManager.ConnectingEvent e)
	{
		ChangeState(State.CONNECTING);
	}

	private void HandleConnected(EvritixManager.ConnectedEvent e)
	{
		ChangeState(State.CONNECTED);
	}

	/// <summary>
	/// The sensor answers with its details once it has taken the connection; it then takes commands.
	/// </summary>
	private void HandleDeviceInfo(EvritixManager.DeviceInfoEvent e)
	{
		ChangeState(State.READY_FOR_COMMANDS);
	}

	private void HandleConnectionVerified(EvritixManager.ConnectionVerifyEvent e)
	{
		ChangeState(State.READY_FOR_COMMANDS);
	}

	private void HandleDisconnected(EvritixManager.DisconnectedEvent e)
	{
		readyForShot = false;
		ChangeState(State.LOST_CONNECTION);
	}

	private void HandlePowerOff(EvritixManager.PowerOffEvent e)
	{
		readyForShot = false;
		ChangeState(State.LOST_CONNECTION);
	}

	private void HandleFirmwareUpdating(EvritixManager.FirmwareUpdatingEvent e)
	{
		firmwarePercent = e.percent;
		ChangeState(State.FIRMWARE_UPDATING);
	}

	private void HandleFirmwareCompleted(EvritixManager.FirmwareCompletedEvent e)
	{
		firmwarePercent = 100;
		ChangeState(State.FIRMWARE_COMPLETED);
	}

	private void HandleFirmwareFailed(EvritixManager.FirmwareFailedEvent e)
	{
		ChangeState(State.FIRMWARE_FAILED);
	}

	private void HandleSleep(EvritixManager.SleepEvent e)
	{
		readyForShot = false;
		ChangeState(State.SLEEPING);
	}

	private void HandleWakeUp(EvritixManager.WakeUpEvent e)
	{
		ChangeState(State.READY_FOR_COMMANDS);
	}

	private void HandleCharging(EvritixManager.ChargingEvent e)
	{
		readyForShot = false;
		ChangeState(State.CHARGING);
	}

	private void HandlePermissionFailure(EvritixManager.PermissionFailureEvent e)
	{
		ChangeState(State.PERMISSION_FAILURE);
	}

	private void HandleReady(EvritixManager.ReadyEvent e)
	{
		readyForShot = true;
		OnReadyForShot();
	}

	private void HandleReadyRelease(EvritixManager.ReadyReleaseEvent e)
	{
		readyForShot = false;
	}

	private void HandleShotCancel(EvritixManager.ShotCancelEvent e)
	{
		readyForShot = false;
		OnShotCancelled();
	}

	/// <summary>
	/// Reads the ball's launch from the sensor into the current shot and hands it on.
	/// </summary>
	private void HandleShot(EvritixManager.ShotEvent e)
	{
		readyForShot = false;
		EvritixBinding.BallResults ball = EvritixBinding.GetBallResultData();
		currentShot.totalSpeedMPH = ball.speedMPH;
		currentShot.backSpin = ball.backSpinRPM;
		currentShot.sideSpin = ball.sideSpinRPM;
		currentShot.vertAngle = ball.verticalLaunchAngle;
		currentShot.horzAngle = ball.horizontalLaunchAngle;
		currentShot.speedConfidence = 1f;
		currentShot.spinConfidence = 1f;
		currentShot.frameRate = Application.targetFrameRate;
		currentShot.isPutting = clubCode == EvritixBinding.CLUB_PUTTER;
		ShotData shot = currentShot;
		ClearShot();
		if (IsValidShot(shot))
			OnSwingEventSuccess(shot);
		else
			OnSwingEventFailed("Invalid Shot");
	}

	private void HandleShotFailed(EvritixManager.ShotFailedEvent e)
	{
		readyForShot = false;
		ClearShot();
		OnSwingEventFailed(e.col1);
	}

	private void HandleButtonClicked(EvritixManager.ButtonClickedEvent e)
	{
		OnButtonClicked();
	}

	private void HandleButtonRotation(EvritixManager.ButtonRotationEvent e)
	{
		OnButtonRotated(e.angle);
	}

	private void HandleArcSize(EvritixManager.ArcSizeEvent e)
	{
		OnBackSwingArc(e.headArc);
	}

	private void HandleReceivingData(EvritixManager.ReceivingDataEvent e)
	{
		OnTriggerEvent();
	}

	/// <summary>
	/// "evritix scanning|found|connected|auth|deviceinfo" hands the manager the message the sensor
	/// sends at that step of connecting.
	/// </summary>
	private void HandleCommand(string[] tokens)
	{
		if (tokens.Length < 2 || tokens[0].ToLower() != "evritix")
			return;
		string message;
		switch (tokens[1].ToLower())
		{
			case "scanning": message = "<BTST>" + EvritixManager.BTSTState.EVRITIX_SCANNING + "</BTST>"; break;
			case "found": message = "<BTST>" + EvritixManager.BTSTState.EVRITIX_FOUND + "</BTST>"; break;
			case "connected": message = "<BTST>" + EvritixManager.BTSTState.EVRITIX_CONNECTED + "</BTST>"; break;
			case "auth": message = "<REPLY_AUTH>EVRITIX|1</REPLY_AUTH>"; break;
			case "deviceinfo": message = "<REPLY_DEVICE_INFO>1.0|00:00:00:00:00:00</REPLY_DEVICE_INFO>"; break;
			default: return;
		}
		manager.EventReceived(message);
	}
}
