using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rate at which the game server is polled for events: one instance under _Globals, made on
/// first use. Callers that wait for an event add a shorter interval while they wait and remove
/// it after; the poll runs at the shortest interval asked for, or every kDefaultPollingInterval
/// seconds when none is.
/// </summary>
public class PollGameServerEventsCommand : TypedBaseCommand<PollGameServerEventsCommand>
{
	private const float kDefaultPollingInterval = 10f;

	private static PollGameServerEventsCommand _instance;

	public static PollGameServerEventsCommand instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Create(null);
				_instance.transform.parent = GameObject.Find("_Globals").transform;
			}
			return _instance;
		}
	}

	private readonly List<float> pollingIntervals = new List<float>();

	public float pollingInterval
	{
		get
		{
			float interval = kDefaultPollingInterval;
			foreach (float requested in pollingIntervals)
			{
				interval = Mathf.Min(interval, requested);
			}
			return interval;
		}
	}

	public void AddPollingInterval(float interval)
	{
		pollingIntervals.Add(interval);
	}

	/// <summary>
	/// Removes one request for the interval; the others asking for it keep it.
	/// </summary>
	public void RemovePollingInterval(float interval)
	{
		pollingIntervals.Remove(interval);
	}
}
