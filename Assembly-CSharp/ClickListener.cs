using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Waits for a click on any of the objects attached to it: yielding on it (or starting it as a
/// coroutine) ends once a click came in, and Pop hands back the clicked object. A button that is
/// not enabled gives no click. The device's back key reaches only the listener that enabled the
/// device keys last and still waits on them.
/// </summary>
public class ClickListener : IEnumerator
{
	private readonly List<GameObject> attached = new List<GameObject>();
	private readonly Queue<GameObject> clicked = new Queue<GameObject>();
	private static readonly List<ClickListener> deviceKeyListeners = new List<ClickListener>();
	private bool buttonsEnabled = true;

	public object Current
	{
		get { return null; }
	}

	/// <summary>
	/// Keeps the coroutine waiting while no click has come in.
	/// </summary>
	public bool MoveNext()
	{
		return clicked.Count == 0;
	}

	public void Reset()
	{
		clicked.Clear();
	}

	public void Attach(GameObject go)
	{
		if (go == null || attached.Contains(go))
			return;
		attached.Add(go);
		UIEventListener.Get(go).onClick += OnClick;
	}

	public void Attach(UIButton button)
	{
		if (button != null)
			Attach(button.gameObject);
	}

	public void Attach(UIToggle toggle)
	{
		if (toggle != null)
			Attach(toggle.gameObject);
	}

	public void Detach(GameObject go)
	{
		if (go == null || !attached.Remove(go))
			return;
		UIEventListener.Get(go).onClick -= OnClick;
	}

	public void Detach(UIButton button)
	{
		if (button != null)
			Detach(button.gameObject);
	}

	/// <summary>
	/// Listens to the other listener's objects as well.
	/// </summary>
	public void Append(ClickListener other)
	{
		if (other == null)
			return;
		foreach (GameObject go in other.attached.ToArray())
			Attach(go);
	}

	/// <summary>
	/// Hands back the clicked object; the wait is over, so the device keys pass to the listener
	/// that enabled them before, until this one enables them again.
	/// </summary>
	public GameObject Pop()
	{
		deviceKeyListeners.Remove(this);
		return clicked.Count > 0 ? clicked.Dequeue() : null;
	}

	public bool IsEmpty()
	{
		return clicked.Count == 0;
	}

	public void EnableAllButtons(bool enable)
	{
		buttonsEnabled = enable;
		foreach (GameObject go in attached)
		{
			UIButton button = go != null ? go.GetComponent<UIButton>() : null;
			if (button != null)
				button.isEnabled = enable;
		}
	}

	/// <summary>
	/// The device's back key counts as a click on ApplicationEventManager.androidBackKeyObject,
	/// taken from the listeners that enabled the device keys before.
	/// </summary>
	public void EnableDeviceKeys()
	{
		deviceKeyListeners.Remove(this);
		deviceKeyListeners.Add(this);
		Attach(ApplicationEventManager.androidBackKeyObject);
	}

	public void DisableDeviceKeys()
	{
		deviceKeyListeners.Remove(this);
		Detach(ApplicationEventManager.androidBackKeyObject);
	}

	private void OnClick(GameObject go)
	{
		if (go == ApplicationEventManager.androidBackKeyObject ? deviceKeyListeners.LastOrDefault() != this : !buttonsEnabled)
			return;
		UIButton button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled)
			return;
		clicked.Enqueue(go);
	}
}
