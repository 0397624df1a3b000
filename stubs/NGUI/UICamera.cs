// Stand-in for NGUI's UICamera, the event system that turns touches into messages. Nothing is
// touched here: the example and the tests click with Notify, which sends the message to the object
// as a touch would.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>The object that receives the events that hit no widget.</summary>
	public static GameObject fallThrough { get; set; }

	/// <summary>
	/// Sends an event message (OnClick, OnPress...) with its argument to every component of an active
	/// object; the object's UIButton fires its onClick on OnClick, when enabled, and its
	/// UIEventListener passes OnClick and OnPress on.
	/// </summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy)
			return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}
