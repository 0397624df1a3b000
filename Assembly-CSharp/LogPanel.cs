/*
 * Keeps a bounded history of Unity log messages in debug builds and shows or hides the LogPanelGui
 * component on the same object. Each frame, Update checks keyboard and touch input and flips the
 * GUI's enabled flag. UpdateLogCapture connects HandleLog to Application.logMessageReceived;
 * HandleLog appends each message, drops the oldest ones, and can open the GUI on errors. In
 * non-debug builds the object destroys itself in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class LogPanel : MonoBehaviour
{
    public bool isCaptureEnabled { get; private set; }
    public bool shouldOpenOnError = false;

    public int maxMessageCount = 100;
    Queue<LogMessage> messageQueue = new Queue<LogMessage>();

    LogPanelGui logPanelGui;

    public class LogMessage
    {
        public LogType logType;
        public string message;
        public string stackTrace;

        public LogMessage(LogType logType, string message, string stackTrace)
        {
            this.logType = logType;
            this.message = message;
            this.stackTrace = stackTrace;
        }
    }

    /// <summary>
    /// Enumerates the live queue, oldest message first.
    /// </summary>
    public IEnumerable<LogMessage> messages
    {
        get { return messageQueue; }
    }

    void Start()
    {
        // Destroy only takes effect at the end of the frame, so the return skips the GUI lookup.
        if (!DebugUtils.isDebugVersion)
        {
            Destroy(gameObject);
            return;
        }

        logPanelGui = GetComponent<LogPanelGui>();
    }

    void Update()
    {
        if (ShouldToggle())
        {
            Toggle();
        }
    }

    bool ShouldToggle()
    {
        // Toggle when spacebar is pressed...
        if (Input.GetKeyDown(KeyCode.Space))
        {
            return true;
        }

        // Toggle when the phone is lying face down and tapped once...
        if (Input.deviceOrientation == DeviceOrientation.FaceDown &&
            Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
        {
            return true;
        }

        // Toggle when a five-finger gesture is detected...
        if (GetFingerCount() >= 5)
        {
            return true;
        }

        // Otherwise, don't toggle...
        return false;
    }

    int GetFingerCount()
    {
        int fingerCount = 0;
        foreach (Touch touch in Input.touches)
        {
            // Counts touches that are lifting or cancelled this frame, so the gesture fires when
            // five fingers leave the screen together.
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                ++fingerCount;
            }
        }
        return fingerCount;
    }

    public void UpdateLogCapture(bool enabled)
    {
        if (enabled)
        {
            Application.logMessageReceived += HandleLog;
            isCaptureEnabled = true;
        }
        else
        {
            Application.logMessageReceived -= HandleLog;
            isCaptureEnabled = false;
        }
    }

    void HandleLog(string logString, string stackTrace, LogType type)
    {
        // Trims from the front so that, with a positive limit, the queue never holds more than
        // maxMessageCount entries; with 100 stored and a limit of 100, one is removed before the
        // new one is added.
        while (messageQueue.Count >= maxMessageCount)
        {
            messageQueue.Dequeue();
        }
        messageQueue.Enqueue(new LogMessage(type, logString, stackTrace));

        if (shouldOpenOnError)
        {
            if (type == LogType.Error || type == LogType.Exception)
            {
                logPanelGui.enabled = true;
            }
        }
    }

    void Toggle()
    {
        logPanelGui.enabled = !logPanelGui.enabled;
    }

    // added to Force LogPanel to be put onscreen without activation events (could be used by other things
    // sometime)
    public void ForceToggle()
    {
        Toggle ();
    }
}
