using UnityEngine;

/// <summary>
/// A club model the avatar can hold; gripOffset places its grip in the hand.
/// </summary>
public class ClubAsset : MonoBehaviour
{
	public Vector3 gripOffset;
}
