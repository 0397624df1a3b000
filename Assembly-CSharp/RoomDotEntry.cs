using UnityEngine;

/// <summary>
/// A page dot under the room cards; the dot of the centred card is lit.
/// </summary>
public class RoomDotEntry : MonoBehaviour
{
	public GameObject focusedDot;
	public GameObject unfocusedDot;

	public void Focus(bool focused)
	{
		focusedDot.SetActive(focused);
		unfocusedDot.SetActive(!focused);
	}
}
