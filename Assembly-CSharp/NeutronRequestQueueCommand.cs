using UnityEngine;

/// <summary>
/// The queue of game server requests waiting to be sent: one instance under _Globals, made on
/// first use. No request is queued in it, so Reset has nothing to cancel.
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

	public void Reset()
	{
	}
}
