using System.Collections;
using System.Collections.Generic;
using TORRIFEN.DAO.GameServer.Events;
using UnityEngine;

/// <summary>
/// Polls the game server for the player's events and hands each to NeutronRequestHandler's
/// listeners: one instance under _Globals, made and started on first use. Callers that wait for an
/// event add a shorter interval while they wait and remove it after; the poll runs at the shortest
/// interval asked for, or every kDefaultPollingInterval seconds when none is.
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
				_instance.Run();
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

	/// <summary>
	/// Waits until the current interval has passed since the last poll, so a shorter interval
	/// added meanwhile counts at once, then asks for the events; a failed poll is dropped and the
	/// next one tries again.
	/// </summary>
	protected override IEnumerator RunInternal()
	{
		while (true)
		{
			for (float waited = 0f; waited < pollingInterval; waited += Time.deltaTime)
			{
				yield return null;
			}
			GetEventsRequest request = new GetEventsRequest();
			yield return StartCoroutine(NeutronRequestHandler.instance.execute(request));
			foreach (BaseEvent ev in request.events)
			{
				NeutronRequestHandler.instance.RaiseEvent(ev);
			}
		}
	}
}
