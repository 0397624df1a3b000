/*
 * Sets up push and local notifications on Android. Register hooks the debug "push" command and
 * registers with Google Cloud Messaging when it is configured. It then cancels existing
 * notifications and schedules install reminders. Reminders are rescheduled only when the bundle
 * version stored in PlayerPrefs differs from the current one.
 */
using UnityEngine;
using Prime31;

public class PushNotificationLogic
{
	public static void Register()
	{
		// Each call to Register adds another subscription to the command hook.
		CommandHook.OnCommand += OnCommandHook;
		
		if (EnvironmentConfig.instance.googleCloudMessaging == null)
		{
			DebugUtils.LogWarning("No config settings for GCM");
		}
		else 
		{
			GoogleCloudMessaging.register(EnvironmentConfig.instance.googleCloudMessaging.senderId);
			GoogleCloudMessaging.checkForNotifications();
		}
		
		ClearNotifications();
		ScheduleInstallReminders();
	}
	
	private static void ScheduleInstallReminders() 
	{
		// Schedule install reminder 
		string currentBundleVersion = TORRIFENUtilities.GetBundleVersion();
		
		// Will be empty the first time we schedule them, so reminders are scheduled
		// If the version changes (because new code has been installed)
		// Reminders will re-schedule
		if (PlayerPrefs.GetString("BundleVersion", string.Empty) != currentBundleVersion)
		{
			PlayerPrefs.SetString("BundleVersion", currentBundleVersion);

			foreach(MobileConfigVars.Notification notification in MobileConfigRepository.instance.AllLocalNotifications)
			{
				if(notification != null && notification.enabled && notification.delay.HasValue)
				{
					System.DateTime nextNotificationDate = System.DateTime.Now;

					// An absolute delay counts from midnight today, while any other type counts
					// from now. For example, at 09:00 an absolute delay of 18:00 targets 18:00
					// today, nine hours away.
					if(notification.delayType == MobileConfigVars.Notification.DelayType.absolute)
					{
						nextNotificationDate = nextNotificationDate.Date + notification.delay.Value;
					}
					else
					{
						nextNotificationDate += notification.delay.Value;
					}
					
					System.TimeSpan delay = nextNotificationDate - System.DateTime.Now;

					// TotalSeconds is truncated to whole seconds by the long cast.
					EtceteraAndroid.scheduleNotification((long)delay.TotalSeconds, notification.action, notification.body, string.Empty, notification.id, -1);
				}
			}
		}
	}
	
	private static void OnCommandHook(string[] tokens)
	{
		// Tokens are compared case-insensitively. A bare "push" only logs a hint, and unrecognised
		// second or third words are ignored.
		if(tokens.Length == 0 || tokens[0].ToLower() != "push") 
		{
			return;
		}
		
		if(tokens.Length == 1) 
		{
			Debug.Log("Enter local as second parameter");
			return;
		}

		if(tokens[1].ToLower() == "local") 
		{
			HandleLocalPushNotification(tokens);
		}
	}
	
	private static void HandleLocalPushNotification(string[] tokens) 
	{
		if(tokens.Length < 3) 
		{
			return;
		}

		if(tokens[2].ToLower() == "now") 
		{
			HandleLocalPushNow();
		}
		else if(tokens[2].ToLower() == "later") 
		{
			HandleLocalPushScheduled();
		}
		else if(tokens[2].ToLower() == "reset") 
		{
			// Storing "0" makes the stored version differ from the current one, so the next
			// Register reschedules the reminders.
			PlayerPrefs.SetString("BundleVersion", "0");
		}
	}
	
	private static void HandleLocalPushNow() {
		EtceteraAndroid.scheduleNotification(1, "Notification Test", "Instant Local Push", string.Empty, string.Empty, -1);
	}
	
	private static void HandleLocalPushScheduled() {
		EtceteraAndroid.scheduleNotification(60, "Notification Test", "Scheduled Local Push (1 min)", string.Empty, string.Empty, -1);
	}
	
	public static void ClearNotifications() {
		GoogleCloudMessaging.cancelAll();
	}

	/// <summary>
	/// Cancels shown notifications before unregistering from Google Cloud Messaging.
	/// </summary>
	public static void RemovePushNotifications() {
		ClearNotifications();
		GoogleCloudMessaging.unRegister();
	}
	
	public static string GetDeviceToken() {
		return string.Empty;
	}

}
