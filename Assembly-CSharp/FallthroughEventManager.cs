/*
 * Receives NGUI input events that no widget handled, by making itself UICamera.fallThrough in
 * Start, and forwards them to registered GameObjects. Targets stay sorted by priority, then
 * registration id; Notify offers an event to each in turn and sends it to the first whose filter
 * accepts. A press remembers the accepting object so the release and drags reach it alone,
 * skipping filters.
 */
using System.Collections.Generic;
using UnityEngine;

public class FallthroughEventManager : MonoBehaviour
{
	public delegate bool EventFilter(string methodName, object obj);

	public static FallthroughEventManager instance { get; private set; }
	
	private class Target : System.IComparable<Target>
	{
		public GameObject gameObject;
		public EventFilter eventFilter;
		public int priority = 0;
		public int targetId = 0;

		public Target(GameObject gameObject, EventFilter eventFilter, int priority, int targetId)
		{
			this.gameObject = gameObject;
			this.eventFilter = eventFilter;
			this.priority = priority;
			this.targetId = targetId;
		}

		/// <summary>
		/// Lower priority values sort first and so are asked first; equal priorities fall back to
		/// rising ids, that is, registration order. Example: priority 5 with id 0 and priority 1
		/// with id 1 put id 1 first.
		/// </summary>
		public int CompareTo(Target other)
		{
			if(priority != other.priority)
				return priority.CompareTo(other.priority);
			if(targetId != other.targetId)
				return targetId.CompareTo(other.targetId);
			return 0;
		}
	}
	
	private int targetIdGenerator = 0;
	private GameObject pressed;
	private List<Target> targets = new List<Target>();

	/// <summary>
	/// Registering an object again updates its priority and filter but keeps its first id.
	/// </summary>
	public void AddTarget(GameObject go, EventFilter eventFilter, int priority)
	{
		var target = FindTarget(go);
		if(target != null)
		{
			target.priority = priority;
			target.eventFilter = eventFilter;
		}
		else
		{
			target = new Target(go, eventFilter, priority, targetIdGenerator++);
			targets.Add(target);
		}
		targets.Sort();
	}

	public void RemoveTarget(GameObject go)
	{
		var target = FindTarget(go);
		if(target != null)
		{
			targets.Remove(target);
			// Clearing pressed keeps a later release or drag from reaching the removed object.
			if(pressed == go)
				pressed = null;
		}
	}
	
	private void Start()
	{
		instance = this;
		UICamera.fallThrough = gameObject;
	}

	private void OnDestroy()
	{
		// Clears only if the slot still names this object, leaving any replacement registered.
		if(UICamera.fallThrough == gameObject)
			UICamera.fallThrough = null;
	}
	
	private void OnPress(bool isDown)
	{
		if(isDown) {
			// Becomes null when no filter accepts, so the release and drags then go nowhere.
			pressed = Notify("OnPress", isDown);
		}
		else if(pressed != null) {
			pressed.SendMessage("OnPress", isDown, SendMessageOptions.DontRequireReceiver);
			pressed = null;
		}
	}
	
	private void OnDrag(Vector2 delta)
	{
		if(pressed != null)
			pressed.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
	}
	
	private void OnClick()
	{
		Notify("OnClick", null);
	}

	private void OnDoubleClick()
	{
		Notify("OnDoubleClick", null);
	}
	
	private GameObject Notify(string methodName, object obj = null)
	{
		foreach(var target in targets)
		{
			if(target.eventFilter(methodName, obj))
			{
				target.gameObject.SendMessage(methodName, obj, SendMessageOptions.DontRequireReceiver);
				return target.gameObject;
			}
		}
		return null;
	}

	private Target FindTarget(GameObject go)
	{
		foreach(var target in targets)
			if(target.gameObject == go)
				return target;
		return null;
	}
}
