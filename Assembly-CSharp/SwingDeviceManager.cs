/*
 * Keeps the one active swing device as static state behind a singleton GameObject. Init creates
 * the manager under _Globals once. SelectDevice destroys the previous device, then creates and
 * initializes the chosen SkyTrak or Evritix device as a child of the manager. Static query methods
 * forward to the device and return false when none is selected. Simulation helpers can fake a
 * ready connection and push a shot through the current device's success or failure events, logging
 * each shot.
 */
using UnityEngine;
using System.Collections.Generic;




public class SwingDeviceManager : MonoBehaviour
{
	public static SwingDeviceManager instance { get; set; }
	
	public static BaseSwingDevice device { get; private set; }
	public static SwingDeviceType swingDeviceMode {get;private set;}

	public static bool IsSkyTrakMode{get{return swingDeviceMode == SwingDeviceType.SkyTrak;}}
	public static bool IsEvritixMode{get{return swingDeviceMode == SwingDeviceType.Evritix;}}
	public static bool IsDeviceMode{get{return swingDeviceMode != SwingDeviceType.None;}}
	
	public static bool isDeviceReady
	{
		get
		{
			if(device) {
				// A simulated connection overrides readiness only when a device exists; a
				// destroyed device tests false through Unity's object comparison.
				return isConnectionSimulated || device.isDeviceReady;
			}
			return false;
		}
	}


	public static bool isConnectionSimulated {get;set;}

	public static bool canPlayAllCourses(){
		if(device){
			return device.canPlayAllCourses();
		}
		return false;
	}
	public static bool canPlayAllCTTHCourses(){
		if(device){
			return device.canPlayAllCTTHCourses();
		}
		return false;
	}
	public static bool canPlaySingleCourse(){
		if (device){
			return device.canPlaySingleCourse();
		}
		return false;
	}
	public static bool canPlaySingleCTTHCourse(){
		if (device){
			return device.canPlaySingleCTTHCourse();
		}
		return false;
	}


	#region Init

	// Run on Startup
	public static void Init()
	{
		// Later calls do nothing once the singleton exists.
		if( instance == null )
		{
			var go = new GameObject();
			go.name = "SwingDeviceManager";
			
			// Set singleton
			instance = go.AddComponent<SwingDeviceManager>();
			// Requires a GameObject named _Globals in the scene.
			instance.transform.parent = GameObject.Find("_Globals").transform;

			swingDeviceMode = SwingDeviceType.None;
			// The startup path passes true; OnApplicationPause passes false when the app resumes.
			SwingDeviceLogic.HandleLaunchUrlOrIntent(true);
		}
	}
	#endregion

	#region Mode Selecting

	// Switch device mode
	public static void SelectDevice( SwingDeviceType deviceType )
	{
		// Selecting the mode that is already active keeps the existing device.
		if(swingDeviceMode != deviceType)
		{
			if( swingDeviceMode != SwingDeviceType.None )
			{
				// Unity destroys the object at the end of the frame; the device reference is
				// replaced right below.
				Destroy(device.gameObject);
			}
			swingDeviceMode = deviceType;
			Log("Active Device: " + swingDeviceMode);
			switch(deviceType)
			{
			case SwingDeviceType.SkyTrak:
				device = SkyTrakSwingDevice.Create(instance.gameObject);
				break;
			case SwingDeviceType.Evritix:
				device = EvritixSwingDevice.Create(instance.gameObject);
				break;
			case SwingDeviceType.None:
				device = null;
				break;
			}
			
			if(device)
			{
				device.Init();
			}
		}
	}


	#endregion
	
	#region Helpers

	// Simulate connection state
	public static void SimulateConnection(bool enable)
	{
		isConnectionSimulated = enable;
	}

	// Simulate a shot
	public static void SimulateSwing(ShotData shot)
	{
		// The current device decides validity; for SkyTrak that means a nonzero speed.
		if( IsValidShot(shot) )
		{
			// Save to data on parameters
			GameSession activeSession = ClientSession.instance.activeGameSession;
			ShotParameters parameters = activeSession.ActivePlayerGameSession.ShotParameters;
			parameters.skyTrakShotData = shot;
			
			// Spin is zeroed only on the copy stored in the shot parameters; the device event gets
			// the shot argument.
			if(PlayerLogic.IsPlayerPutting)
			{
				parameters.skyTrakShotData.backSpin = 0;
				parameters.skyTrakShotData.sideSpin = 0;
			}
			// This expects a device to be selected. With no device, IsValidShot is false and the
			// failure path below only uses device when one exists.
			device.OnSwingEventSuccess(shot);
		}
		else
		{
			Log("SimulateSwing - Spin Failed");
			// With no device selected, a failed simulation is only logged.
			if(device)
				device.OnSwingEventFailed("Invalid Shot");
		}
		
		// Log
		LogShot(shot);
	}

	
	public static bool IsValidShot(ShotData shotData)
	{
		if(device)
		{
			return device.IsValidShot(shotData);
		}
		return false;
	}


	
	// Log a shot
	private static void LogShot( ShotData s )
	{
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
		// The event label carries the active device mode's name.
		EventLogic.LogEvent("SimulatedSwing", "SwingMeter", swingDeviceMode.ToString(), null, null, attributeMap);
	}
	#endregion

	#region Unity Events
	private void OnApplicationQuit()
	{
	}
	
	private void OnDestroy()
	{
	}

	private static void Log(string msg){
	}

	private void OnApplicationPause ( bool paused)
	{	
		// Only resuming triggers this; pausing does nothing.
		if(!paused)
			SwingDeviceLogic.HandleLaunchUrlOrIntent(false);
	}

	#endregion
}
