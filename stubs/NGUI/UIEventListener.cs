// Stand-in for NGUI's UIEventListener: a component that passes the click and press events of its
// object to delegates.
using System;
using System.Linq;
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public Action<GameObject> onClick;
	public Action<GameObject, bool> onPress;

	/// <summary>Gives the listener of the object, adding one if it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponents<UIEventListener>().FirstOrDefault();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}

	private void OnClick()
	{
		if (onClick != null)
			onClick(gameObject);
	}

	private void OnPress(bool isPressed)
	{
		if (onPress != null)
			onPress(gameObject, isPressed);
	}
}
