/*
 * Turns device messages, each an XML string, into typed event objects and raises them on static C#
 * events. EventReceived loads the XML, uses the root element's name to choose a case, and splits
 * the element's text on '|' with TokenizeParameters. Each case builds an event object, lets its
 * Parse read the tokens by fixed position, and invokes the matching static event. BTST and
 * REPLY_STATE messages go to HandleBTSTEvent and HandleReplyStateEvent, which first turn token 0
 * into an enum value and then pick the event. Because the events are static, every instance of the
 * component shares one set of subscribers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Globalization;

public class EvritixManager : MonoBehaviour
{
    /// <summary>
    /// Base type for every payload. Its default Parse ignores the tokens, so subclasses that don't
    /// override it accept any token array, including the null that TokenizeParameters returns for
    /// empty text.
    /// </summary>
    public class EvritixEvent
    {
        public virtual void Parse(string[] tokens) { }
    }
    /// <summary>
    /// Token 0 of a BTST message holds the state that HandleBTSTEvent already consumed, so payload
    /// fields for these events start at index 1.
    /// </summary>
    public class BTSTEvent : EvritixEvent { protected const int tokenidx = 1; }
    public class ScanningEvent : BTSTEvent { }
    public class DeviceNotFoundEvent : BTSTEvent { }
    public class DeviceFoundEvent : BTSTEvent 
    {
        public string device;
        public override void Parse(string[] tokens)
        {
            // The length check lets a bare found state with no name through: tokens ["3"] give an
            // empty device, and ["3","abc"] give "abc".
            device = tokens.Length > tokenidx ? tokens[tokenidx] : string.Empty;
        }    
    }
    public class DeviceInfoEvent : EvritixEvent
    {
        public string firmwareVersion;
        public string macAddr;
        /// <summary>
        /// Reads fixed positions 0 and 1. With fewer than two tokens it throws
        /// IndexOutOfRangeException, and with null tokens it throws NullReferenceException.
        /// </summary>
        public override void Parse(string[] tokens)
        {
            firmwareVersion = tokens[0];
            macAddr = tokens[1];
        }    
    }
    public class FirmwareUpdatingEvent : BTSTEvent
    {
        public int percent;
        public override void Parse(string[] tokens)
        {
            // For tokens ["6","42"], index 1 gives percent 42. int.Parse takes no culture argument
            // here, so it uses the current culture and throws FormatException on non-integer text.
            percent = int.Parse(tokens[tokenidx]);
        }    
    }
    public class FirmwareCompletedEvent : BTSTEvent { }
    public class FirmwareFailedEvent : BTSTEvent { }
    public class ConnectedEvent : BTSTEvent { }
    public class ConnectingEvent : BTSTEvent { }
    public class DisconnectedEvent : BTSTEvent { }
	public class PermissionFailureEvent : BTSTEvent { }
    public class ClubAddressEvent : EvritixEvent 
    {
        public float shaft_angle;
        public float head_arc;
        public float col1;
        public float col2;

        /// <summary>
        /// Expects at least four tokens in the order shaft angle, head arc, col1, col2. Fewer
        /// tokens throw IndexOutOfRangeException, and non-numeric text throws FormatException.
        /// </summary>
        public override void Parse(string[] tokens)
        {
            // float.Parse uses the invariant culture, so the decimal separator it expects does not
            // depend on the device locale.
            shaft_angle = float.Parse(tokens[0], CultureInfo.InvariantCulture);
            head_arc = float.Parse(tokens[1], CultureInfo.InvariantCulture);
            col1 = float.Parse(tokens[2], CultureInfo.InvariantCulture);
            col2 = float.Parse(tokens[3], CultureInfo.InvariantCulture);
        }    
    }

    public class AuthEvent : EvritixEvent
    {
        public string sensorModel;
        public string col1;
        public override void Parse(string[] tokens)
        {
            sensorModel = tokens[0];
            col1 = tokens[1];            
        }   
    }
    public class ChargingEvent : EvritixEvent { }

    public class BatteryEvent : EvritixEvent
    {
        public float batteryLevel;
        public override void Parse(string[] tokens)
        {
            // Only token 0 is read, and extra tokens are ignored. For example, "87.5" gives 87.5.
            batteryLevel = float.Parse(tokens[0], CultureInfo.InvariantCulture);
        }     
    }

    public class ButtonClickedEvent : EvritixEvent 
    { 
    }

    public class ButtonRotationEvent : EvritixEvent
    {
        public float angle;
        public override void Parse(string[] tokens)
        {
            angle = float.Parse(tokens[0], CultureInfo.InvariantCulture);
        }    
    }

    public class ReadyEvent : EvritixEvent 
    {
        public float shaftAngle;
        public string col1;
        public string col2;
        public override void Parse(string[] tokens)
        {
            // Only token 0 is numeric. Tokens 1 and 2 are kept as raw strings without any
            // checking.
            this.shaftAngle = float.Parse(tokens[0], CultureInfo.InvariantCulture);
            this.col1 = tokens[1];
            this.col2 = tokens[2];
        }
    }
    public class ReadyReleaseEvent : EvritixEvent { }
	public class ShotEvent : EvritixEvent { }
    public class ShotCancelEvent : EvritixEvent { }
    public class ShotFailedEvent : EvritixEvent 
    {
        public string col1;
        public override void Parse(string[] tokens)
        {
            col1 = tokens[0];          
        }
    }
	
    public class ReceivingDataEvent : EvritixEvent
    {
        public float headArc;
        public override void Parse(string[] tokens)
        {
            headArc = float.Parse(tokens[0], CultureInfo.InvariantCulture);
        }    
    }

    public class ArcSizeEvent : EvritixEvent
    {
        public float headArc;
        public override void Parse(string[] tokens)
        {
            // the tokens get 'd' appended on the end... we gotta parse out the data.
            string tmp = tokens[0].TrimEnd("d".ToCharArray());
            // TrimEnd removes every trailing 'd', so "12.5d" becomes "12.5" and "3dd" becomes "3".
            // Any other suffix stays in place and makes float.Parse throw FormatException.
            headArc = float.Parse(tmp, CultureInfo.InvariantCulture);
        }    
    }

    public class ReceivingDataEndEvent : EvritixEvent { }
    public class SleepEvent : EvritixEvent 
    {
        /// <summary>
        /// These empty overrides never index the tokens, so the null array produced by an empty
        /// message body is harmless for these events.
        /// </summary>
        public override void Parse (string[] tokens)
        {
        }
    }
    public class WakeUpEvent : EvritixEvent 
    {
        public override void Parse (string[] tokens)
        {
        }
    }
    public class PowerOffEvent : EvritixEvent 
    {
        public override void Parse(string[] tokens)
        {
        }   
    }
	public class PositionEvent : EvritixEvent 
    {
        public override void Parse(string[] tokens)
        {
        }   
    }    
    public class PositionFailedEvent : EvritixEvent 
    {
        public override void Parse(string[] tokens)
        {
        }   
    }    

    public class OrientationEvent : EvritixEvent
    {
        public float yaw;
        public float roll;
        public float pitch;
        public override void Parse(string[] tokens)
        {
            // The positions are fixed as yaw, roll, pitch for tokens 0, 1, 2. A message with fewer
            // than three tokens throws IndexOutOfRangeException.
            this.yaw = float.Parse(tokens[0], CultureInfo.InvariantCulture);
            this.roll = float.Parse(tokens[1], CultureInfo.InvariantCulture);
            this.pitch = float.Parse(tokens[2], CultureInfo.InvariantCulture);
        }    
    }

    /// <summary>
    /// The explicit values matter because HandleBTSTEvent passes token 0 to Enum.Parse, which also
    /// accepts the numeric form. Renumbering a member would change which number maps to which
    /// state.
    /// </summary>
    public enum BTSTState
    {
        EVRITIX_CONNECTING = 0,
        EVRITIX_SCANNING = 1,
        EVRITIX_NOT_FOUND = 2,
        EVRITIX_FOUND = 3,
        EVRITIX_FW_UPDATE_COMPLETED = 4,
        EVRITIX_FW_UPDATE_FAILED = 5,
        EVRITIX_FW_UPDATING = 6,
        EVRITIX_CONNECTED = 7,
        EVRITIX_DISCONNECTED = 8,
        EVRITIX_PERMISSION_REQUIRED = 9,
        EVRITIX_STATE_UNKNOWN = 10
    }

    /// <summary>
    /// HandleReplyStateEvent parses token 0 against these values in the same way. STATE_UNKNOWN is
    /// also the fallback when parsing fails.
    /// </summary>
    public enum GetStateReply
    {
        STATE_UNKNOWN = 0,
        STATE_CONNECTED = 1,
        STATE_CHARGING = 2,
        STATE_DISCONNECTED = 3
    }

    public class ConnectionVerifyEvent : EvritixEvent
    {
        public override void Parse (string[] tokens)
        {
        }
    }

        /// <summary>
        /// Each event starts with an empty delegate, so the dispatch code can invoke it without a
        /// null check even when nobody has subscribed. Because the events are static, handlers stay
        /// attached until they are removed explicitly.
        /// </summary>
        public static event Action<AuthEvent> OnAuth = delegate {};
	public static event Action<BatteryEvent> OnBattery = delegate {};
    	public static event Action<OrientationEvent> OnOrientation = delegate {};

    public static event Action<ButtonClickedEvent> OnButtonClicked = delegate { };
    public static event Action<ButtonRotationEvent> OnButtonRotation = delegate { };
    
    public static event Action<ReadyEvent> OnReady = delegate { };
	public static event Action<ReadyReleaseEvent> OnReadyRelease = delegate {};
    public static event Action<ShotEvent> OnShot = delegate { };
    public static event Action<ShotCancelEvent> OnShotCancel = delegate { };
    public static event Action<ShotFailedEvent> OnShotFailed =  delegate { };

    public static event Action<ArcSizeEvent> OnArcSize = delegate { };

    public static event Action<ReceivingDataEvent> OnReceivingData = delegate {};
    public static event Action<ReceivingDataEndEvent> OnReceivingDataEnd = delegate {};	

    public static event Action<SleepEvent> OnSleep = delegate {};
    public static event Action<WakeUpEvent> OnWakeUp = delegate {};
    public static event Action<PowerOffEvent> OnPowerOff = delegate {};
    
    public static event Action<PositionEvent> OnPosition = delegate {};
    public static event Action<PositionFailedEvent> OnPositionFailed = delegate {};

    public static event Action<ClubAddressEvent> OnClubAddress = delegate {};
    public static event Action<ChargingEvent> OnCharging = delegate {};

	public static event Action<ScanningEvent> OnScanning = delegate {};
	public static event Action<DeviceFoundEvent> OnDeviceFound = delegate {};
	public static event Action<DeviceNotFoundEvent> OnDeviceNotFound = delegate {};
	public static event Action<FirmwareUpdatingEvent> OnFirmwareUpdating = delegate {};
	public static event Action<FirmwareCompletedEvent> OnFirmwareCompleted = delegate {};
	public static event Action<FirmwareFailedEvent> OnFirmwareFailed = delegate {};
	public static event Action<DeviceInfoEvent> OnDeviceInfo = delegate {};
	public static event Action<ConnectingEvent> OnConnecting = delegate {};
	public static event Action<ConnectedEvent> OnConnected = delegate {};
	public static event Action<DisconnectedEvent> OnDisconnected = delegate {};
    public static event Action<ConnectionVerifyEvent> OnConnectionVerified = delegate { };
	public static event Action<PermissionFailureEvent> OnPermissionFailure = delegate { };

    /// <summary>
    /// Handles one message. The root element name chooses the event, and the element's text, split
    /// on '|', supplies the tokens. Handlers run synchronously on the calling thread before this
    /// method returns.
    /// </summary>
    public void EventReceived(string golfEvent)
    {
		var doc = new XmlDocument();
		// Only XML loading is guarded. On malformed XML the error is logged and nothing is raised.
		// Exceptions thrown later by a Parse override or by a handler propagate to the caller.
		try
		{
			doc.LoadXml(golfEvent);
		}
		catch 
		{
			Debug.LogError("Failed to parse " + golfEvent);
			return;
		}
		// For "<REPLY_BATTERY>|87.5|</REPLY_BATTERY>", eventName is "REPLY_BATTERY", eventValue is
		// "|87.5|", and tokens are ["87.5"]. InnerText joins the text of all descendant nodes.
		var mainNode = doc.DocumentElement;
		var eventName = mainNode.Name;
		var eventValue = mainNode.InnerText;
        // tokens is null when the element has no text or only delimiters. Only the events whose
        // Parse ignores tokens can take that case.
        var tokens = TokenizeParameters(eventValue);
		// This logs before dispatch, so unknown names and messages that fail in Parse still appear
		// in the log.
		Debug.Log("Evritix Event: "+eventName+":"+eventValue);
        switch(eventName) 
        {
            case "REPLY_AUTH":
                AuthEvent authEvent = new AuthEvent();
                authEvent.Parse(tokens);
                OnAuth(authEvent);
            	LogEvent("Reply", eventName);
                break;
			case "REPLY_DEVICE_INFO":
				DeviceInfoEvent deviceInfoEvent = new DeviceInfoEvent();
				deviceInfoEvent.Parse(tokens);
				OnDeviceInfo(deviceInfoEvent);
				LogEvent("Reply", eventName);
				break;				
            case "REPLY_BATTERY":
                BatteryEvent batteryEvent = new BatteryEvent();
                batteryEvent.Parse(tokens);
                OnBattery(batteryEvent);
            	LogEvent("Reply", eventName);
                break;
            case "REPLY_ORIENTATION":
                OrientationEvent orientationEvent = new OrientationEvent();
                orientationEvent.Parse(tokens);
                OnOrientation(orientationEvent);
                break;
            case "REPLY_BUTTON_CLICKED":
                ButtonClickedEvent buttonClickedEvent = new ButtonClickedEvent();
                buttonClickedEvent.Parse(tokens);
                OnButtonClicked(buttonClickedEvent);
            	LogEvent("Reply", eventName);
                break;
            case "REPLY_BUTTON_ROTATED_ANGLE":
                ButtonRotationEvent buttonRotationEvent = new ButtonRotationEvent();
                buttonRotationEvent.Parse(tokens);
                OnButtonRotation(buttonRotationEvent);
                break;
            case "REPLY_READY":
                ReadyEvent readyEvent = new ReadyEvent();
                readyEvent.Parse(tokens);
                OnReady(readyEvent);
            	LogEvent("Reply", eventName);
                break;
            case "REPLY_READY_RELEASE":
                ReadyReleaseEvent readyReleaseEvent = new ReadyReleaseEvent();
                readyReleaseEvent.Parse(tokens);
                OnReadyRelease(readyReleaseEvent);
            	LogEvent("Reply", eventName);
                break;
            case "REPLY_SHOT_CANCEL":
                ShotCancelEvent shotCancelEvent = new ShotCancelEvent();
                shotCancelEvent.Parse(tokens);
                OnShotCancel(shotCancelEvent);
            	LogEvent("Reply", eventName);
                break;
            case "REPLY_RECEIVING_DATA":
                ReceivingDataEvent receivingDataEvent = new ReceivingDataEvent();
                receivingDataEvent.Parse(tokens);
                OnReceivingData(receivingDataEvent);
            	LogEvent("Reply", eventName);
                break;
            case "REPLY_RECEIVING_DATA_END":
                ReceivingDataEndEvent receivingDataEndEvent = new ReceivingDataEndEvent();
                receivingDataEndEvent.Parse(tokens);
                OnReceivingDataEnd(receivingDataEndEvent);
            	LogEvent("Reply", eventName);
                break;	
            case "REPLY_SHOT":
                ShotEvent shotEvent = new ShotEvent();
                shotEvent.Parse(tokens);
                OnShot(shotEvent);
            	LogEvent("Reply", eventName);
                break;
            case "REPLY_SHOT_FAILED":
                ShotFailedEvent shotFailedEvent = new ShotFailedEvent();
                shotFailedEvent.Parse(tokens);
                OnShotFailed(shotFailedEvent);
            	LogEvent("Reply", eventName);
                break;
			case "REPLY_POSITION":
				PositionEvent positionEvent = new PositionEvent();
				positionEvent.Parse(tokens);
				OnPosition(positionEvent);
            	LogEvent("Reply", eventName);                
				break;
			case "REPLY_POSITION_FAILED":
				PositionFailedEvent positionFailedEvent = new PositionFailedEvent();
				positionFailedEvent.Parse(tokens);
				OnPositionFailed(positionFailedEvent);
            	LogEvent("Reply", eventName);
				break;
			case "REPLY_ARC_SIZE":
				ArcSizeEvent arcSizeEvent = new ArcSizeEvent();
				arcSizeEvent.Parse(tokens);
				OnArcSize(arcSizeEvent);
				break;

            // The first token holds the state, and the remaining tokens are payload read by the
            // BTST event subclasses.
            case "BTST":
                HandleBTSTEvent(tokens);
                break;

            case "REPLY_CHARGING":
                ChargingEvent chargingEvent = new ChargingEvent();
                chargingEvent.Parse(tokens);
                OnCharging(chargingEvent);
            	LogEvent("Reply", eventName);
                break;
			case "REPLY_ADDRESSING":
				ClubAddressEvent clubAddressEvent = new ClubAddressEvent();
				clubAddressEvent.Parse(tokens);
				OnClubAddress(clubAddressEvent);
            	LogEvent("Reply", eventName);
				break;

            // The state reply is decoded from token 0 inside HandleReplyStateEvent instead of by a
            // Parse override.
            case "REPLY_STATE":
                HandleReplyStateEvent(tokens);
                break;
            case "IND_SLEEP":
                SleepEvent sleepEvent = new SleepEvent();
                sleepEvent.Parse(tokens);
                OnSleep(sleepEvent);
            	LogEvent("Reply", eventName);
                break;
            // Both spellings of the wake-up name map to the same event.
            case "IND_WAKEUP":
            case "IND_WAKE_UP":
                WakeUpEvent wakeUpEvent = new WakeUpEvent();
                wakeUpEvent.Parse(tokens);
                OnWakeUp(wakeUpEvent);
            	LogEvent("Reply", eventName);
                break;
            case "IND_POWER_OFF":
                PowerOffEvent powerOffEvent = new PowerOffEvent();
                powerOffEvent.Parse(tokens);
                OnPowerOff(powerOffEvent);
            	LogEvent("Reply", eventName);
                break;            
            // An unrecognised name raises no event; it only reaches the debug log.
            default:
                Debug.Log("Unknown event: " + eventName);
            	LogEvent("ReplyUnknown", eventName);
                break;
        }
    }

    /// <summary>
    /// Maps token 0 to a BTSTState and raises the event for that state. Enum.Parse here is
    /// case-sensitive, so "evritix_connected" falls to EVRITIX_STATE_UNKNOWN. A number outside the
    /// enum, such as "42", still parses without an exception.
    /// </summary>
    void HandleBTSTEvent(string[] tokens)
    {
		BTSTState stateType;
		try
		{
			// Enum.Parse accepts either the member name or its number, so "7" and
			// "EVRITIX_CONNECTED" both give EVRITIX_CONNECTED. Any parse failure maps to
			// EVRITIX_STATE_UNKNOWN.
			stateType = (BTSTState)System.Enum.Parse(typeof(BTSTState), tokens[0]);
		}
		catch
		{
			stateType = BTSTState.EVRITIX_STATE_UNKNOWN;
		}
		
		// There is no default branch. An undefined numeric state such as (BTSTState)42 matches no
		// case, so nothing is raised or logged.
		switch(stateType) 
		{
		case BTSTState.EVRITIX_SCANNING:
			ScanningEvent scanningEvent = new ScanningEvent();
			scanningEvent.Parse(tokens);
			OnScanning(scanningEvent);
            LogEvent("BTST", stateType.ToString());
			break;
		case BTSTState.EVRITIX_FOUND:
			DeviceFoundEvent deviceFoundEvent = new DeviceFoundEvent();
			deviceFoundEvent.Parse(tokens);
			OnDeviceFound(deviceFoundEvent);
            LogEvent("BTST", stateType.ToString());
			break;
		case BTSTState.EVRITIX_NOT_FOUND:
			DeviceNotFoundEvent deviceNotFoundEvent = new DeviceNotFoundEvent();
			deviceNotFoundEvent.Parse(tokens);
			OnDeviceNotFound(deviceNotFoundEvent);
            LogEvent("BTST", stateType.ToString());
			break;
		case BTSTState.EVRITIX_FW_UPDATING:
			// The percentage comes from token 1, so the message must carry at least two tokens or
			// Parse throws.
			FirmwareUpdatingEvent firmwareUpdatingEvent = new FirmwareUpdatingEvent();
			firmwareUpdatingEvent.Parse(tokens);
			OnFirmwareUpdating(firmwareUpdatingEvent);
			break;
		case BTSTState.EVRITIX_FW_UPDATE_FAILED:
			FirmwareFailedEvent firmwareFailedEvent = new FirmwareFailedEvent();
			firmwareFailedEvent.Parse(tokens);
			OnFirmwareFailed(firmwareFailedEvent);
            LogEvent("BTST", stateType.ToString());
			break;
		case BTSTState.EVRITIX_FW_UPDATE_COMPLETED:
			FirmwareCompletedEvent firmwareCompletedEvent = new FirmwareCompletedEvent();
			firmwareCompletedEvent.Parse(tokens);
			OnFirmwareCompleted(firmwareCompletedEvent);
            LogEvent("BTST", stateType.ToString());
			break;
		case BTSTState.EVRITIX_CONNECTED:
			ConnectedEvent connectedEvent = new ConnectedEvent();
			connectedEvent.Parse(tokens);
			OnConnected(connectedEvent);
            LogEvent("BTST", stateType.ToString());
			break;
		case BTSTState.EVRITIX_DISCONNECTED:
			DisconnectedEvent disconnectedEvent = new DisconnectedEvent();
			disconnectedEvent.Parse(tokens);
			OnDisconnected(disconnectedEvent);
            LogEvent("BTST", stateType.ToString());
			break;			
		case BTSTState.EVRITIX_CONNECTING:
			ConnectingEvent connectingEvent = new ConnectingEvent();
			connectingEvent.Parse(tokens);
			OnConnecting(connectingEvent);
            LogEvent("BTST", stateType.ToString());
			break;
		case BTSTState.EVRITIX_PERMISSION_REQUIRED:
			PermissionFailureEvent permissionFailureEvent = new PermissionFailureEvent();
			permissionFailureEvent.Parse(tokens);
			OnPermissionFailure(permissionFailureEvent);
            LogEvent("BTST", stateType.ToString());
			break;
        case BTSTState.EVRITIX_STATE_UNKNOWN:
            Debug.LogError("Unknown Evritix BTSTState: " + tokens[0]);
            LogEvent("UnknownBTST", tokens[0]);
            break;
		}
	}
	
	/// <summary>
	/// Maps token 0 of a REPLY_STATE message to a GetStateReply. These events are built without
	/// calling Parse, so they carry no fields.
	/// </summary>
	void HandleReplyStateEvent(string[] tokens)
	{
		GetStateReply replyState;
		try
		{
			// Parsing follows the same rules as in HandleBTSTEvent: either a name or a number is
			// accepted, and matching is case-sensitive.
			replyState = (GetStateReply)System.Enum.Parse(typeof(GetStateReply), tokens[0]);
		}
		catch
		{
			replyState = GetStateReply.STATE_UNKNOWN;
		}
		
		switch(replyState)
		{
		case GetStateReply.STATE_CONNECTED:
			ConnectionVerifyEvent connectionVerifyEvent = new ConnectionVerifyEvent();
			OnConnectionVerified(connectionVerifyEvent);
			LogEvent("GetStateReply", replyState.ToString());
			break;
		// This raises the same OnDisconnected as a BTST disconnected state, so subscribers cannot
		// tell which message caused it.
		case GetStateReply.STATE_DISCONNECTED:
			DisconnectedEvent disconnectedEvent = new DisconnectedEvent();
			OnDisconnected(disconnectedEvent);
			LogEvent("GetStateReply", replyState.ToString());
			break;
		// This raises the same OnCharging as a REPLY_CHARGING message.
		case GetStateReply.STATE_CHARGING:
			ChargingEvent chargingEvent = new ChargingEvent();
			OnCharging(chargingEvent);
			LogEvent("GetStateReply", replyState.ToString());
			break;
        // Covers STATE_UNKNOWN, parse failures, and numbers outside the enum. All of these log an
        // error and raise no event.
        default:
            Debug.LogError("Unknown GetStateReplay: " + tokens[0]);
            LogEvent("UnknownGetStateReply", tokens[0]);
            break;
		}
	}
    
    /// <summary>
    /// Removes at most one '|' from each end and splits on the rest. For "|1.5|2.0|" (length 9),
    /// start becomes 1 and length becomes 7, giving "1.5|2.0" and then ["1.5","2.0"]. Text with no
    /// delimiters at the ends, such as "1.5", is split as it is.
    /// </summary>
    static string[] TokenizeParameters(string str)
    {
        int start = 0;
        int length = str.Length;
        if (str.StartsWith("|")) 
        {
            start ++;
            length --;
        }
        if (str.EndsWith("|"))
        {
            length --;
        }
        // Empty text, or the single "|" (whose length drops to 1 - 2 = -1), leaves nothing to
        // split, and null is returned instead of an empty array.
        if (length <= 0) 
        {
            return null;
        }
        string data = str.Substring(start, length);
        // Split keeps empty entries, so "a||b" gives ["a","","b"], and the fixed positions that
        // Parse reads stay aligned.
        string[] tokens = data.Split("|".ToCharArray());
        return tokens;
    }

	static Dictionary<string, int> EventLog;
	void LogEvent(string evt_type, string evt_name)
	{
	}
}
