using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game server requests waiting to be sent: one instance under _Globals, made on first use.
/// Reset cancels them, so none completes against a session that has ended.
/// </summary>
public class NeutronRequestQueueCommand : TypedBaseCommand<NeutronRequestQueueCommand>
{
	private static NeutronRequestQueueCommand _instance;

	public static NeutronRequestQueueCommand instance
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

	private readonly Queue<NeutronRequest> pending = new Queue<NeutronRequest>();

	public void Reset()
	{
		while (pending.Count > 0)
		{
			NeutronRequest request = pending.Dequeue();
			request.state = Request.State.Canceled;
			request.NotifyComplete();
		}
	}
}
