using UnityEngine;

/// <summary>
/// Analytics events, written to the log.
/// </summary>
public static class EventLogic
{
	public static void LogMobileRegistration(string eventName, string category, string action, string label)
	{
		Debug.Log(string.Format("Event {0}: {1}/{2} {3}", eventName, category, action, label));
	}
}
