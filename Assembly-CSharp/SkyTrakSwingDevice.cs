/*
 * Drives the launch monitor through one shared binding object. Init wires the binding's connect,
 * discover and data callbacks to this instance and starts a coroutine that pumps the binding's
 * messages every 0.05 seconds. Discover and Connect only start the work; their results come back
 * through the Handle* callbacks, which update local state and raise the public Action events. Arm,
 * Disarm, handedness and swing-mode requests become DeviceCommand objects, which one coroutine
 * runs in order, retrying a command every half second while it throws. Shot data passed to
 * HandleSwingUpdate is written into currentShot, reported through OnSwingEventSuccess, logged and
 * then cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MelriTix;
public class SkyTrakSwingDevice : BaseSwingDevice
{

	#region Constants

	/// <summary>
	/// Delay in seconds before DeviceCommand.Execute retries a command that threw.
	/// </summary>
	private const float commandFrequency = 0.5f;
	/// <summary>
	/// Seconds between SkyTrakBinding.Perform calls in ProcessMessages, which gives about twenty
	/// pumps per second.
	/// </summary>
	private const float messagePumpInterval = 0.05f;
	
	private const string LogFileName = "SWLog.txt";
	/// <summary>
	/// Feature-flag ids that the canPlay methods below cast to MelriTix.STSWMMSFeatureFlagType and
	/// look up in the connected box's MMS data.
	/// </summary>
	private const int CoursePlay_TORRIFEN_StrokePlay_AllCourses = 39;
	private const int CoursePlay_TORRIFEN_CTTH_AllCourses = 38;
	private const int CoursePlay_TORRIFEN_CTTH_SingleCourse = 37;

	#endregion

	#region Private vars
	/// <summary>
	/// Non-null while ExecuteCommands is running, so SendCommand only enqueues and does not start a
	/// second runner.
	/// </summary>
	private DeviceCommand currentCommand;
	private Queue<DeviceCommand> commandQueue = new Queue<DeviceCommand>();
	
	/// <summary>
	/// Static and created once, so every device instance shares it; each Init reassigns the
	/// callbacks, so the most recently initialized instance receives them.
	/// </summary>
	private static MelriTix.SkyTrakSW SkyTrakBinding;

	private static SWLogger _logger = null;

	/// <summary>
	/// Static cache that the currentMMSData getter fills lazily and HandleMSSDataReady overwrites;
	/// being static, it outlives a destroyed and recreated device.
	/// </summary>
	private static MelriTix.SkyTrakSW.MMSData _currentMMSData = null;
	/// <summary>
	/// Keeps the handedness handler subscribed at most once; it is set on connect and cleared on
	/// disconnect.
	/// </summary>
	private bool isRegisteredForHandedness;
	private bool _isDisconnecting = false;
	/// <summary>
	/// True from Connect until the first connect result, so HandleConnectFail can tell a failed
	/// attempt from a later drop.
	/// </summary>
	private bool isConnecting = false;

	#endregion


	/// <summary>
	/// Returns null until user data is ready, then copies the data from the binding once and caches
	/// it; a null copy leaves the cache empty, so the next read tries again.
	/// </summary>
	private MelriTix.SkyTrakSW.MMSData currentMMSData{
		get{
			if(!isUserDataReady){
				return null;
			}
			if(_currentMMSData == null){
				_currentMMSData = SkyTrakBinding.CopyConnectedBoxMMSData();
				if(_currentMMSData == null){
					Log("currentMMSData returned null");
				}
			}
			return _currentMMSData;
		}
	}
	
	public bool isConnected
	{
		get{ return false;}
	}
	public bool isDiscovering
	{
		get{ return false;}
	}
	public bool isUserDataReady
	{
		get{ return false;}
	}
	
	public bool isReadyForShot(){return true;}
	
	#region BaseSwingDevice Members
	
	/// <summary>
	/// UpdateDeviceState returns early unless all three conditions hold.
	/// </summary>
	public override bool isDeviceReady
	{
		get
		{ return isConnected && isUserDataReady && !isDiscovering; }
	}

	/// <summary>
	/// Checks readiness, then the MMS data, then the stroke-play flag; a missing step gives false
	/// instead of throwing.
	/// </summary>
	public override bool canPlayAllCourses(){
		Log("isUserDataReady " + isUserDataReady);
		if(!isUserDataReady){
			return false;
		}
		var msg = currentMMSData == null;
		Log("currentMMSData present" + msg);
		if(currentMMSData == null){
			return false;
		}
		return currentMMSData.GetFeatureFlag((MelriTix.STSWMMSFeatureFlagType)CoursePlay_TORRIFEN_StrokePlay_AllCourses);
	}

	/// <summary>
	/// Same guard order as canPlayAllCourses, but reads the all-courses CTTH flag.
	/// </summary>
	public override bool canPlayAllCTTHCourses(){
		if(!isUserDataReady){
			return false;
		}
		if(currentMMSData == null){
			return false;
		}
		return currentMMSData.GetFeatureFlag((MelriTix.STSWMMSFeatureFlagType)CoursePlay_TORRIFEN_CTTH_AllCourses);
	}

	/// <summary>
	/// Same guard order, reads the single-course CTTH flag.
	/// </summary>
	public override bool canPlaySingleCTTHCourse(){
		if(!isUserDataReady){
			return false;
		}
		if(currentMMSData == null){
			return false;
		}
		return currentMMSData.GetFeatureFlag((MelriTix.STSWMMSFeatureFlagType)CoursePlay_TORRIFEN_CTTH_SingleCourse);
	}

	public override bool canPlaySingleCourse(){
		return false;
	}
	
	#endregion

	#region SkyTrak settings
	
	public bool isPutting()
	{return deviceSwingMode == SwingMode.Putting;}
	
	private DeviceArmedState deviceArmedState {get;set;}
	private DeviceArmedState desiredArmedState {get;set;}
	
	private SwingMode deviceSwingMode {get;set;}
	private SwingMode desiredSwingMode {get;set;}
	
	/// <summary>
	/// Read from the avatar option on every access, not from the last command sent to the box.
	/// </summary>
	public DeviceHandedness deviceHandedness{get{
			if(OptionsLogic.GetAvatartHandednessLeft()){
				return DeviceHandedness.Left;
			}
			return DeviceHandedness.Right;}}
	
	// Get default instance of the device
	public static BaseSwingDevice Create(GameObject parent)
	{
		// The new object is a child of parent; Init must still be called before the binding is
		// wired to it.
		var go = new GameObject();
		var device = go.AddComponent<SkyTrakSwingDevice>();
		go.transform.parent = parent.transform;
		return device;
	}
    
	public override void Init()
	{
		try
		{
			// Desired and actual state both start Disarmed/Default, so the first UpdateDeviceState
			// queues a normal-swing command and a disarm.
			desiredArmedState = DeviceArmedState.Disarmed;
			desiredSwingMode = SwingMode.Default;
			deviceArmedState = DeviceArmedState.Disarmed;
			deviceSwingMode = SwingMode.Default;

			// One binding for every instance; each new device takes its callbacks and pumps its
			// messages.
			if(SkyTrakBinding == null)
				SkyTrakBinding = new MelriTix.SkyTrakSW();
			SkyTrakBinding.OnConnected = HandleConnected;
			SkyTrakBinding.OnConnectFail = HandleConnectFail;
			SkyTrakBinding.OnMMSDataReady = HandleMSSDataReady;
			SkyTrakBinding.OnDiscoverFail = HandleDiscoverFail;
			SkyTrakBinding.SetDiscoverUpdated<MelriTix.RIPECommBoxDataParamsType>(HandleDiscoverUpdated);
			// Each Init starts another pump coroutine on this component; Unity stops it when the
			// component's GameObject is destroyed.
			StartCoroutine(ProcessMessages());
		}
		catch(System.Exception ex)
		{
			// Setup errors are logged and swallowed, so some callbacks may be left unassigned.
			Debug.LogException(ex);
		}
	}
    
    public override void DisableSDK()
   {}
	
	public override bool IsValidShot(ShotData shotData)
	{
		// Any total speed other than exactly zero counts as valid, negative values included.
		if( shotData.totalSpeedMPH != 0f)
		{
			return true;
		}
		return false;			
	}

    // Log a shot
    private static void LogShot( ShotData s )
    {
        // Flattens the shot into string attributes under fixed keys for one analytics event;
        // vertAngle is sent under the key launchAngle.
        var attributeMap = new Dictionary<string,string>();
        attributeMap["speedTime"] = s.speedTime.ToString();
        attributeMap["spinTime"] = s.spinTime.ToString();
        attributeMap["totalTime"] = s.totalTime.ToString();
        attributeMap["totalSpeed"] = s.totalSpeedMPH.ToString();
        attributeMap["launchAngle"] = s.vertAngle.ToString();
        attributeMap["horzAngle"] = s.horzAngle.ToString();
        attributeMap["totalSpeedConf"] = s.speedConfidence.ToString();
        attributeMap["backSpin"] = s.backSpin.ToString();
        attributeMap["sideSpin"] = s.sideSpin.ToString();
        attributeMap["spinConf"] = s.spinConfidence.ToString();
        attributeMap["frameRate"] = s.frameRate.ToString();
		EventLogic.LogEvent("SkyTrakSwing", "SwingMeter", "SkyTrak", null, null, attributeMap);
    }
        
	// Game settings
	public void SetHandedness(bool isLefty)
	{
		// Queues a command even when the box already uses that hand.
		if(isLefty)
		{
			SetLeftHandMode();
		}
		else
		{
			SetRightHandMode();
		}
	}

	/// <summary>
	/// Empty default delegates let these be invoked without null checks.
	/// </summary>
	public System.Action OnTriggerEvent = delegate {};
	public System.Action OnDeviceReadyEvent = delegate {};
	public System.Action OnArmedDeviceUpdate = delegate {};
	public System.Action OnConnect = delegate {};
	public System.Action OnConnectFailed = delegate {};
	public System.Action OnStartingDisconnect = delegate {};
	public System.Action<List<string>> OnDiscover = delegate{};
	public System.Action<string> OnDiscoverFailed = delegate {};





	public void Arm()
	{
		Log("RipeArm");
		// In the editor the method returns before desiredArmedState changes, so editor runs never
		// queue device commands.
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{ return; }
		
		// The desired state is recorded before queuing, so UpdateDeviceState and SetSwingMode can
		// apply it again later.
		desiredArmedState = DeviceArmedState.Armed;
		SendCommand(new ArmDeviceCommand(this));
	}
	
	public void Disarm()
	{
		Log("RipeDisarm");
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{ return; }
		
		desiredArmedState = DeviceArmedState.Disarmed;
		SendCommand(new DisarmDeviceCommand(this));
	}
	
	public void SetLeftHandMode()
	{
		Log("RipeSetLeftHandMode");
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{ return; }
		
		SendCommand(new LeftHandDeviceCommand(this));
	}
	
	public void SetRightHandMode()
	{
		Log("RipeSetRightHandMode");
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{ return; }
		
		SendCommand(new RightHandDeviceCommand(this));
	}
	
	public void SetSwingMode( SwingMode swingMode, bool preserveArm )
	{
		Log("RipeSetSwingMode " + swingMode);
		if(Application.platform == RuntimePlatform.WindowsEditor ||
			Application.platform == RuntimePlatform.OSXEditor)
		{ return; }
		
		// The arm state is captured first. For example, if it is Armed and SetSwingMode(Putting,
		// true) is called, the queue gets Putting and then Arm, so re-arming follows the mode
		// change.
		var currentArm = desiredArmedState;
		desiredSwingMode = swingMode;
		if(desiredSwingMode == SwingMode.Putting)
		{
			SendCommand(new PuttingDeviceCommand(this));
		}
		else
		{
			SendCommand(new NormalSwingDeviceCommand(this));
		}
		if(preserveArm && currentArm == DeviceArmedState.Armed) {
			Arm();
		}
	}

	public bool isDisconnecting {
		get { return _isDisconnecting; }
	}

	private void HandleConnected()
	{
		// Cleared before anything else, so any later HandleConnectFail is treated as a disconnect.
		isConnecting = false;
		UpdateDeviceState();
		if(!isRegisteredForHandedness) {
			isRegisteredForHandedness = true;
			OptionsLogic.OnAvatarHandednessChange += HandleHandednessChange;
		}
		OnConnect();
	}

	private void HandleConnectFail(MelriTix.RIPEErrType err)
	{
		Log("HandleConnectFail - " + err + " isConnect: " + isConnecting); 
		// A failure during a connect attempt raises OnConnectFailed; the same callback at any
		// other time is handled as a lost connection.
		if(isConnecting) {
			OnConnectFailed();
			isConnecting = false;
			return;
		}
		
		HandleDisconnect ();
	}

	private void HandleStartedDisconnection()
	{
		// HandleDisconnect clears this flag again.
		_isDisconnecting = true;
		OnStartingDisconnect();
	}

	private void HandleDisconnect()
	{
		_isDisconnecting = false;
		// Only the reported state resets; desired arm and swing state are kept, so
		// UpdateDeviceState can restore them after a reconnect.
		deviceSwingMode = SwingMode.Unknown;
		deviceArmedState = DeviceArmedState.Disarmed;
		if(isRegisteredForHandedness) {
			OptionsLogic.OnAvatarHandednessChange -= HandleHandednessChange;
			isRegisteredForHandedness = false;
		}
	}
	
	private void HandleHandednessChange(bool leftHanded)
	{
		if(SwingDeviceManager.IsSkyTrakMode)
		{
			if(leftHanded)
			{
				SetLeftHandMode();
			}
			else
			{
				SetRightHandMode();
			}
		}
	}
	
	private void HandleTriggered()
	{
		// startTime set below is what HandleSwingUpdate subtracts to get speedTime and totalTime.
		deviceArmedState = DeviceArmedState.Disarmed;
		
		// Reset swing
		OnTriggerEvent();
		
		// Start LaunchMonitor
		currentShot.startTime = Time.realtimeSinceStartup;
		currentShot.frameRate = Application.targetFrameRate;
	}

	private void HandleMSSDataReady(){

		// Refreshes the cache every time, replacing any earlier lazy copy.
		_currentMMSData = SkyTrakBinding.CopyConnectedBoxMMSData();

		// Sends one analytics event for each permission that SwingDeviceLogic reports, then
		// signals readiness.
		if(SwingDeviceLogic.AllCoursesEnabled)
			EventLogic.LogEvent("AllCoursesEnabled", "SkyTrak", "SkyTrakPermissions");
		if(SwingDeviceLogic.AllCTTHEnabled)
			EventLogic.LogEvent("AllCTTH", "SkyTrak", "SkyTrakPermissions");
		if(SwingDeviceLogic.SingleCTTHEnabled)
			EventLogic.LogEvent("SingleCTTH", "SkyTrak", "SkyTrakPermissions");
		
		OnDeviceReadyEvent();

	}

	private void HandleDiscoverUpdated(List<MelriTix.RIPECommBoxDataParamsType> list){
		Log("OnDiscoverUpdated");
		// Only box names are forwarded; an empty list gives an empty name list.
		var names = new List<string>();
		foreach(var item in list){
			names.Add(item.boxName);
		}
		OnDiscover(names);
	}
	private void HandleDiscoverFail(MelriTix.RIPEErrType err){
		Log("HandleDiscoverFailed " + err);
		OnDiscoverFailed(err.ToString());
	}
	
	private void HandleSwingUpdate(MelriTix.STSWShotParamsType data)
	{
		// Check confidence
		if(data.speedParams.totalSpeedConfidence == 0)
		{
			// A zero speed confidence rejects the shot before any field of currentShot is written.
			Log("HandleSwingUpdate - Confidence failure: speed: " + data.speedParams.totalSpeed + " vert: " +data.speedParams.launchAngle + " horz: " +data.speedParams.horizontalAngle);
			HandleSwingEventFailed(new DeviceError(Error.InvalidSpeedEvent));
			return;
		}
		
		// Both times are measured from HandleTriggered's startTime and read one after the other,
		// so spinTime is just the gap between the reads; start 10.0 with both reads at 10.8 gives
		// 0.8, 0.8 and 0.
		currentShot.speedTime = Time.realtimeSinceStartup - currentShot.startTime;
		
		// Speed is converted from metres per second to mph; angles and confidences are copied as
		// floats.
		currentShot.totalSpeedMPH = UnitHelper.MetersPerSecondToMPH(data.speedParams.totalSpeed);
		currentShot.vertAngle = (float)(data.speedParams.launchAngle);
		currentShot.horzAngle = (float)(data.speedParams.horizontalAngle);
		currentShot.speedConfidence = (float)(data.speedParams.totalSpeedConfidence);
		
		currentShot.totalTime = Time.realtimeSinceStartup - currentShot.startTime;
		currentShot.spinTime = currentShot.totalTime - currentShot.speedTime;

		// Negative because I want Backspin to be positive on a normal slice (upper-left to lower-right)
		currentShot.backSpin = -(float)(data.spinParams.backSpin);
		currentShot.sideSpin = (float)(data.spinParams.sideSpin);
		currentShot.spinConfidence = (float)(data.spinParams.measurementConfidence);
		
		// Listeners and the log see the filled shot before ClearShot resets it.
		OnSwingEventSuccess(currentShot);
		LogShot(currentShot);
		
		ClearShot();
	}

	private void HandleSwingEventFailed(DeviceError err)
	{
		Log("HandleSwingEventFailed - " + err.reason);
		// After a failed shot the device's swing mode is treated as unknown.
		deviceSwingMode = SwingMode.Unknown;
		
		OnSwingEventFailed(err.reason);
		ClearShot();
	}
	
	private void OnApplicationQuit()
	{
	}
	
	private void OnDestroy()
	{
	}
	#endregion
	
	#region Emulation
	
	private bool ShouldContinueCommand (MelriTix.RIPEErrType response) 
	{
		// Any response other than Success returns true.
		if( response != MelriTix.RIPEErrType.Success )
		{
			return true;
		}
		return false;
	}
	
	public void UpdateDeviceState()
	{
		// Applies the desired configuration in a fixed order: handedness from options, swing mode
		// without re-arm, then arm state, so the arm or disarm command runs last.
		Log("UpdateDeviceState");
		CrittercismTORRIFEN.LeaveBreadcrumb("RipeManager::UpdateDeviceState DeviceReady? " + isDeviceReady);
		CrittercismTORRIFEN.LeaveBreadcrumb("RipeManager::UpdateDeviceState IsBoxConnected? " + isConnected);
		if(!isDeviceReady) {
			return;
		}

		if(deviceHandedness == DeviceHandedness.Left)
			SetLeftHandMode();
		else
			SetRightHandMode();
		
		SetSwingMode(desiredSwingMode, false);
		
		if(desiredArmedState == DeviceArmedState.Disarmed)
			Disarm();
		else
		    Arm();
	}


	public bool Discover()
	{
		Log("Discover");
		try{
			// Returns false only if the call throws at once; results arrive later through
			// HandleDiscoverUpdated or HandleDiscoverFail.
			SkyTrakBinding.Discover();
		} catch(System.Exception ex)
		{
			Log("Discover: Exception " + ex + " Message: " + ex.Message);
			return false;
		}
		return true;
	}

	public bool Connect(string boxname)
	{
		Log("Connect(" + boxname + ")");
		// Set before the call, so a failure callback counts as a failed attempt; reset if the call
		// throws.
		isConnecting = true;
		try {
			SkyTrakBinding.BoxConnect(boxname);
		}catch(System.Exception ex)
		{
			isConnecting = false;
			Log("Connect: Exception " + ex.Message);
			return false;
		}
		return true;
	}
	#endregion
	
	#region Commands

	private void SendCommand(DeviceCommand command)
	{
		// Commands run in the order they were enqueued; the runner also drains commands added
		// while it is running.
		commandQueue.Enqueue(command);
		
		if( currentCommand == null )
			StartCoroutine(ExecuteCommands());
	}

	private IEnumerator ExecuteCommands()
	{
		while(commandQueue.Count > 0)
		{
			currentCommand = commandQueue.Dequeue();
			Log("ExecuteCommand - " + currentCommand.GetType());
			// Waits for the command's coroutine to finish, so the next command never overlaps it.
			yield return StartCoroutine(currentCommand.Execute());
		}
		
		currentCommand = null;
		// Raised once per drained queue, not once per command.
		OnArmedDeviceUpdate();
	}


	private IEnumerator ProcessMessages()
	{
		while(true)
		{
			// Loops for the component's whole lifetime; each pass lets the binding deliver its
			// pending callbacks.
			SkyTrakBinding.Perform();
			yield return new WaitForSeconds(messagePumpInterval);
		}
	}

	
	/// <summary>
	/// Execute runs shouldExecute, then Command and Result; a skip counts as done, and an exception
	/// leads to a retry after commandFrequency with no retry limit.
	/// </summary>
	private class DeviceCommand
	{
		
		protected SkyTrakSwingDevice device;
		
		public DeviceCommand(SkyTrakSwingDevice device)
		{
			this.device = device;
		}
		
		public virtual void Command() {}
		public virtual void Result() {}
		public virtual bool shouldExecute() {return true;}
		public virtual IEnumerator Execute()
		{
			while(true)
			{
				try
				{
					if(shouldExecute())
					{
						Log(this.ToString() + " -  executed.");
						Command();
						Result();
					}
					else
					{
						Log(this.ToString() + " - Skipped shouldExecute == false");
					}
					// Reached after a run or a skip; an exception jumps past it to the wait and
					// the next try.
					break;
				}
				catch(System.Exception ex)
				{
					Log("RipeException: "+ex.Message);
				}
				yield return new WaitForSeconds(commandFrequency);
			}
		}
	}
	
	/// <summary>
	/// Each subclass below only hands the device to the base constructor, so it uses the base
	/// Command, Result and shouldExecute.
	/// </summary>
	private class ArmDeviceCommand : DeviceCommand
	{
		
		public ArmDeviceCommand( SkyTrakSwingDevice dev ) : base(dev)
		{}
	}
	
	private class DisarmDeviceCommand : DeviceCommand
	{
		
		public DisarmDeviceCommand( SkyTrakSwingDevice dev ) : base(dev)
		{
		}
	}
	
	private class PuttingDeviceCommand : DeviceCommand
	{
		
		public PuttingDeviceCommand( SkyTrakSwingDevice dev ) : base(dev)
		{}
	}
	
	private class NormalSwingDeviceCommand : DeviceCommand
	{
		
		public NormalSwingDeviceCommand( SkyTrakSwingDevice dev ) : base(dev)
		{}
	}
	
	private class LeftHandDeviceCommand : DeviceCommand
	{
		
		public LeftHandDeviceCommand( SkyTrakSwingDevice dev ) : base(dev)
		{}
	}
	
	private class RightHandDeviceCommand : DeviceCommand
	{
		
		public RightHandDeviceCommand( SkyTrakSwingDevice dev ) : base(dev)
		{}
	}
	#endregion
	
	#region Utilities
	private static void Log( string msg )
	{
	}
	#endregion
	
}

/// <summary>
/// Pairs an Error code with reason text; reason defaults to an empty string, which is what
/// HandleSwingUpdate's confidence failure passes on.
/// </summary>
public struct DeviceError
{
	public Error deviceError;
	public string reason;

	public DeviceError(Error ripeErr, string reason="") {
		this.deviceError = ripeErr;
		this.reason = reason;
	}
}
