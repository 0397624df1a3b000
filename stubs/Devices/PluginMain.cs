// Stand-in for the Evritix swing-sensor plug-in, the Java class
// com.evritix.golfinunityplugin.PluginMain that EvritixBinding reaches through the Android bridge,
// in the style of the Java side (JavaSide.cs). No sensor is found unless a test or the example
// places one with PluginMain.PlaceDevice; a placed sensor connects, answers the queries and makes
// the swings it was placed with, one at each startPlay or when a test has the player swing; a test
// can also press and turn its button. The plug-in answers the game object and
// method that startPlugin registered with Unity messages, one XML element each such as
// <BTST>EVRITIX_CONNECTED</BTST> or <REPLY_BATTERY>80</REPLY_BATTERY>, delivered in the next frame.
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace com.evritix.golfinunityplugin
{
	public class PluginMain : JavaSide.JavaObject
	{
		/// <summary>A sensor within reach, with what it reports.</summary>
		public sealed class Device
		{
			public string name = "EVRITIX";
			public string firmwareVersion = "1.0.0";
			public string macAddress = "00:00:00:00:00:00";
			public float batteryLevel = 100f;
			public float yaw;
			public float roll;
			public float pitch;
			/// <summary>The swings the player makes, the first one at the next startPlay.</summary>
			public readonly Queue<Shot> shots = new Queue<Shot>();
		}

		/// <summary>One swing: what getShotResultData and getBallResultData give after it.</summary>
		public sealed class Shot
		{
			/// <summary>linearImpactSpeed, angularSpeed, faceAngle, attackAngle, swingPath, swingTempo, headArc.</summary>
			public double[] shotResultData = new double[7];
			/// <summary>speedMPH, backSpinRPM, sideSpinRPM, verticalLaunchAngle, horizontalLaunchAngle.</summary>
			public double[] ballResultData = new double[5];
		}

		private const string Done = "OK";
		private const string NotConnected = "NOT_CONNECTED";

		/// <summary>The plug-in object, made by startPlugin.</summary>
		public static PluginMain Instance;

		private static Device placedDevice;

		private string gameObjectName;
		private string methodName;
		private Device connectedDevice;
		private Shot lastShot = new Shot();

		/// <summary>Used only by tests and the example: places a sensor within reach, or takes it away with null.</summary>
		public static void PlaceDevice(Device device)
		{
			placedDevice = device;
		}

		/// <summary>Registers the game object and method that receive the plug-in's messages.</summary>
		public static void startPlugin(string gameObjectName, string methodName)
		{
			if (Instance == null)
				Instance = new PluginMain();
			Instance.gameObjectName = gameObjectName;
			Instance.methodName = methodName;
		}

		public void connectDevice()
		{
			Send("BTST", "EVRITIX_SCANNING");
			if (placedDevice == null)
			{
				Send("BTST", "EVRITIX_NOT_FOUND");
				return;
			}
			connectedDevice = placedDevice;
			Send("BTST", "EVRITIX_FOUND", connectedDevice.name);
			Send("BTST", "EVRITIX_CONNECTING");
			Send("BTST", "EVRITIX_CONNECTED");
			Send("REPLY_DEVICE_INFO", connectedDevice.firmwareVersion, connectedDevice.macAddress);
		}

		public void disconnectDevice()
		{
			connectedDevice = null;
			Send("BTST", "EVRITIX_DISCONNECTED");
		}

		/// <summary>The player takes the club given ("Y" left-handed, "R" real club or "T" training) and makes the sensor's next swing.</summary>
		public string startPlay(string club, string leftHanded, string realClub)
		{
			if (!IsConnected())
				return NotConnected;
			Send("REPLY_READY", 0f, 0, 0);
			Swing();
			return Done;
		}

		/// <summary>The player makes the sensor's next placed swing, if it has one: at startPlay, or when a test or the example says so.</summary>
		public void Swing()
		{
			if (!IsConnected() || connectedDevice.shots.Count == 0)
				return;
			Shot shot = connectedDevice.shots.Dequeue();
			double headArc = shot.shotResultData.Length > 6 ? shot.shotResultData[6] : 0;
			Send("REPLY_ARC_SIZE", (float)headArc + "d");
			Send("REPLY_RECEIVING_DATA", (float)headArc);
			Send("REPLY_RECEIVING_DATA_END");
			PluginMessages.Post(() => lastShot = shot);
			Send("REPLY_SHOT");
		}

		/// <summary>Used only by tests and the example: the player presses the sensor's button.</summary>
		public void PressButton()
		{
			if (IsConnected())
				Send("REPLY_BUTTON_CLICKED");
		}

		/// <summary>Used only by tests and the example: the player turns the sensor's button by the angle given, in degrees.</summary>
		public void TurnButton(float angle)
		{
			if (IsConnected())
				Send("REPLY_BUTTON_ROTATED_ANGLE", angle);
		}

		public string stopPlay()
		{
			return IsConnected() ? Done : NotConnected;
		}

		public string wakeupDevice()
		{
			if (!IsConnected())
				return NotConnected;
			Send("IND_WAKEUP");
			return Done;
		}

		/// <summary>Turns the sensor off, which ends the connection.</summary>
		public string turnoffDevice()
		{
			if (!IsConnected())
				return NotConnected;
			connectedDevice = null;
			Send("IND_POWER_OFF");
			Send("BTST", "EVRITIX_DISCONNECTED");
			return Done;
		}

		public string getBatteryLevel()
		{
			if (!IsConnected())
				return NotConnected;
			Send("REPLY_BATTERY", connectedDevice.batteryLevel);
			return Done;
		}

		public string getOrientation()
		{
			if (!IsConnected())
				return NotConnected;
			Send("REPLY_ORIENTATION", connectedDevice.yaw, connectedDevice.roll, connectedDevice.pitch);
			return Done;
		}

		/// <summary>Answers REPLY_STATE 1 (connected) or 3 (disconnected).</summary>
		public string getDeviceState()
		{
			Send("REPLY_STATE", IsConnected() ? 1 : 3);
			return Done;
		}

		/// <summary>The club data of the last swing reported; zeros before the first.</summary>
		public double[] getShotResultData()
		{
			return lastShot.shotResultData;
		}

		/// <summary>The ball data of the last swing reported; zeros before the first.</summary>
		public double[] getBallResultData()
		{
			return lastShot.ballResultData;
		}

		/// <summary>Connected while the sensor it connected to is still the one within reach.</summary>
		private bool IsConnected()
		{
			if (connectedDevice != null && connectedDevice != placedDevice)
			{
				connectedDevice = null;
				Send("BTST", "EVRITIX_DISCONNECTED");
			}
			return connectedDevice != null;
		}

		/// <summary>Sends one message to the registered game object in the next frame.</summary>
		private void Send(string name, params object[] values)
		{
			string message = "<" + name + ">" + SecurityElement.Escape(string.Join("|", values)) + "</" + name + ">";
			string target = gameObjectName;
			string method = methodName;
			PluginMessages.Post(() =>
			{
				GameObject receiver = GameObject.Find(target);
				if (receiver != null)
					receiver.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
			});
		}
	}
}
