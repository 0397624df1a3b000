/*
 * Reacts to low-memory notices by purging loaded images and then, within limits read from config,
 * showing a warning panel. Both public entry points lead into RespondToLowMemoryWarning, which
 * reads its limits once through InitParams. Timing and count state live in static fields, so every
 * instance shares one history.
 */
using UnityEngine;
using System.Collections;


public class LowMemoryWarning : MonoBehaviour
{
    private LowMemoryWarningPanel lowMemoryWarningPanel;
	
    public int WarningCount
    {
        get { return _warningCount; }
        private set { _warningCount = value; }
    }
	
    /// <summary>
    /// Static behind an instance property, so all instances share one count; nothing in this class
    /// resets it, which caps panels at maxShowCount per run.
    /// </summary>
    private static int _warningCount = 0;
	
    private static float _lastMemoryWarningTime = 0f;
    private static float _lowMemoryCheckTime = 0f;
    private static int _lowMemoryShowCount = 0;
    private static bool _lowMemoryShowImmediate = false;
    private static bool _initialized = false;
	
    public void ReceivedLowMemoryWarning(string message = "")
    {
        // Exact, case-sensitive match: any other text, including the default empty string, takes
        // the full path.
        bool purgeOnly =  message == "PurgeOnly";
        RespondToLowMemoryWarning(purgeOnly);
    }
	
    public void ReceivedLowMemoryWarningNoParam()
    {
        RespondToLowMemoryWarning();
    }
	
    protected void RespondToLowMemoryWarning(bool purgeOnly = false)
    {
        ImageLoader.instance.PurgeAll();

        if (purgeOnly)
        {
            SendWarningEvent(false);
            return;
        }
		
        if (!InitParams())
        {
            SendWarningEvent(false);
            return;
        }
		
        float timeNow = Time.realtimeSinceStartup;
        float timeDiff = (timeNow - _lastMemoryWarningTime);
        // Zero means no earlier full-path warning, so the first notice shows the panel only when
        // showImmediate is set; e.g. checkTime 60 with notices at 100 s and 130 s gives a 30 s
        // gap, inside the window.
        bool timeWindowOk = (timeDiff <= _lowMemoryCheckTime) && (_lastMemoryWarningTime > 0f);
		
        bool displayDialog = false;
        if ((_lowMemoryShowImmediate || timeWindowOk))
        {
            if (_warningCount < _lowMemoryShowCount)
            {
                StartCoroutine(ShowLowMemoryWarningPanel());
                displayDialog = true;
                ++_warningCount;
            }
        }
        SendWarningEvent(displayDialog);		
		
        // Only reached on the full path; purge-only and pre-config notices do not move the window
        // start.
        _lastMemoryWarningTime = timeNow;
    }
	
    protected IEnumerator ShowLowMemoryWarningPanel()
    {	
        lowMemoryWarningPanel = PanelFactory.Instance().CreateLowMemoryWarningPanel();
        lowMemoryWarningPanel.Init();
        EventLogic.LowMemoryPanelDisplayed();
        var click = lowMemoryWarningPanel.CreateClickListener();
        click.EnableDeviceKeys();
        yield return StartCoroutine(click);
        click.DisableDeviceKeys();
        GameObject clickTarget = click.Pop();

        // Only the close and back buttons destroy the panel; any other target leaves it up.
        switch (clickTarget.name)
        {
        case "AndroidBackButton":
        case "Button_Close":
            {
                lowMemoryWarningPanel.Destroy();
                break;
            }
        }		
    }
	
    private bool InitParams()
    {
        if (!_initialized && (LowMemoryConfig.instance != null))
        {
            _lowMemoryCheckTime = LowMemoryConfig.instance.GetDefaultAsset().config.checkTime;
            _lowMemoryShowCount = LowMemoryConfig.instance.GetDefaultAsset().config.maxShowCount;
            _lowMemoryShowImmediate = LowMemoryConfig.instance.GetDefaultAsset().config.showImmediate;
            _initialized = true;			
        }
		
        return _initialized;
    }
	
    private void SendWarningEvent(bool displayDialog)
    {
    }
}
