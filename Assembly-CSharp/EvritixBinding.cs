/*
 * Wraps a Java plugin on Android through Unity's JNI bridge, keeping one class handle and one
 * instance handle in static fields that every call shares. StartPlugin must run before the other
 * device calls: it loads the Java class, passes it a Unity object name and method name, then
 * fetches the plugin instance. Most other methods forward a command name to that instance. The two
 * result methods turn a returned Java double array into plain float fields by fixed position.
 * GetUserId instead reads a string extra from the current activity's launch intent.
 */
using UnityEngine;
using System;

public class EvritixBinding
{
	private static AndroidJavaClass EvritixClass;
	private static AndroidJavaObject EvritixPlugin;
	
	/// <summary>
	/// Club codes meant to be passed as the clubType argument of StartPlay.
	/// </summary>
	public const string CLUB_DRIVER = "D1";
	public const string CLUB_3WOOD = "W3";
	public const string CLUB_5WOOD = "W5";
	public const string CLUB_3IRON = "I3";
	public const string CLUB_4IRON = "I4";
	public const string CLUB_5IRON = "I5";
	public const string CLUB_6IRON = "I6";
	public const string CLUB_7IRON = "I7";
	public const string CLUB_8IRON = "I8";
	public const string CLUB_9IRON = "I9";
	public const string CLUB_PITCHING_WEDGE = "PW";
	public const string CLUB_APPROACH_WEDGE = "AW";
	public const string CLUB_SAND_WEDGE = "SW";
	public const string CLUB_PUTTER = "PT";
	
	public EvritixBinding()
	{
	}
	
	public static void StartPlugin(string objname, string methodname)
	{
		if(EvritixClass == null)
		{
			EvritixClass = new AndroidJavaClass("com.evritix.golfinunityplugin.PluginMain");
			if(EvritixClass == null)
			{
				Debug.LogError("Unable to get Evritix Class");
			}
		}
		// Once the instance is set, later calls skip this block, so the objname and methodname of
		// repeat calls are ignored.
		if(EvritixPlugin == null)
		{
			EvritixClass.CallStatic("startPlugin", objname, methodname);
			// Read only after startPlugin has been called on the class.
			EvritixPlugin = EvritixClass.GetStatic<AndroidJavaObject>("Instance");
			if(EvritixPlugin == null)
			{
				Debug.LogError("Unable to get Evritix Instance");
			}
		}
	}
	
	/// <summary>
	/// StartPlugin must run first; until then EvritixPlugin is null and every call like this one
	/// throws.
	/// </summary>
	public static void ConnectDevice()
	{
		EvritixPlugin.Call("connectDevice");
	}
	
	public static void DisconnectDevice()
	{
		EvritixPlugin.Call("disconnectDevice");
	}
	
	public static void StartPlay(string clubType, bool isLeftHanded, bool useRealClub)
	{		
		
		Log("Start Play - " + clubType + ":" + isLeftHanded );
		
		// The flags travel as one-letter strings. For example, StartPlay(CLUB_7IRON, true, false)
		// sends "I7", "Y", "T". The string the plugin returns is discarded.
		EvritixPlugin.Call<string> ("startPlay", new object[]{clubType,isLeftHanded?"Y":"N",useRealClub?"R":"T"});
	}
	
	public static void StopPlay()
	{
		Log("Stop Play");
		EvritixPlugin.Call<string>("stopPlay");
	}
	
	public static void WakeUpDevice()
	{
		EvritixPlugin.Call<string>("wakeupDevice");
	}
	
	public static void TurnOffDevice()
	{
		EvritixPlugin.Call<string>("turnoffDevice");
	}
	
	public static void GetBatteryLevel()
	{
		EvritixPlugin.Call<string> ("getBatteryLevel");
	}
	
	public static void GetOrientation()
	{
		EvritixPlugin.Call<string>("getOrientation");
	}
	
	public static void GetDeviceState()
	{
		EvritixPlugin.Call<string>("getDeviceState");
	}
	
	public static ShotResults GetShotResultData()
	{
		ShotResults results = new ShotResults();
		
		Debug.Log("getShotResultData" );
		
		AndroidJavaObject t = EvritixPlugin.Call<AndroidJavaObject>("getShotResultData" );
		// The array is read by position, so it needs at least seven elements or the indexing below
		// throws.
		double[] ret = AndroidJNIHelper.ConvertFromJNIArray<double[]>(t.GetRawObject());
		
		results.linearImpactSpeed = (float)ret[0];
		results.angularSpeed = (float)ret[1];
		results.faceAngle = (float)ret[2];
		results.attackAngle = (float)ret[3];    
		results.swingPath = (float)ret[4];
		results.swingTempo = (float)ret[5];
		results.headArc = (float)ret[6];
		
		return results;
	}
	
	public static BallResults GetBallResultData()
	{
		BallResults results = new BallResults();
		
		Debug.Log("getBallResultData" );
		
		AndroidJavaObject t = EvritixPlugin.Call<AndroidJavaObject>("getBallResultData" );
		// Here only five positions are read: speed, back spin, side spin, then vertical and
		// horizontal launch angle.
		double[] ret = AndroidJNIHelper.ConvertFromJNIArray<double[]>(t.GetRawObject());
		
		results.speedMPH = (float)ret[0];
		results.backSpinRPM = (float)ret[1];
		results.sideSpinRPM = (float)ret[2];
		results.verticalLaunchAngle = (float)ret[3];
		results.horizontalLaunchAngle = (float)ret[4];
		
		// Releases the Java reference held by the wrapper once the values have been copied out.
		t.Dispose();
		
		return results;
	}
	
	public static string GetUserId()
	{
		// Goes through UnityPlayer.currentActivity rather than the plugin, so this works without
		// StartPlugin.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject extras =  mActivity.Call<AndroidJavaObject>("getIntent");
		try
		{
			// If the launching app passed no Evritix_UID, this returns null as well; the catch
			// covers failures of the Java call itself.
			string uid = extras.Call<string>("getStringExtra", "Evritix_UID");
			return uid;
		}
		catch(Exception)
		{
			Debug.Log("No extra data found" );
			return null;
		}
	}

	private static void Log(string msg)
	{
		Debug.Log("EvritixBinding: "+msg);
	}
	
	/// <summary>
	/// Holds the swing values in the same order as the array GetShotResultData reads.
	/// </summary>
	public class ShotResults
	{
		public float linearImpactSpeed;
		public float angularSpeed;
		public float faceAngle;
		public float attackAngle; 
		public float swingPath;
		public float swingTempo;
		public float headArc;
	}
	
	public class BallResults
	{
		public float speedMPH;
		public float backSpinRPM;
		public float sideSpinRPM;
		public float verticalLaunchAngle;
		public float horizontalLaunchAngle;
	}
}
