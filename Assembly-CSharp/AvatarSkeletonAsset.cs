using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An avatar's skeleton: the bone clubs hang from, the root the worn pieces hang from, its
/// animation controller, and the worn piece in each slot.
/// </summary>
public class AvatarSkeletonAsset : MonoBehaviour
{
	public enum TransparencyObject
	{
		Avatar,
		Club
	}

	public Transform clubRootBone;
	public Transform skinnedWearableRoot;
	public AvatarAnimationController avatarController;

	private readonly Dictionary<WearableSlot, Renderer> wearables = new Dictionary<WearableSlot, Renderer>();

	/// <summary>
	/// The fading of the clubs or of the worn pieces; null until the avatar has been given one.
	/// </summary>
	public Transparency GetTransparencyRoot(TransparencyObject transparencyObject)
	{
		Transform root = transparencyObject == TransparencyObject.Club ? clubRootBone : skinnedWearableRoot;
		return root.GetComponent<Transparency>();
	}

	public Renderer GetWearable(WearableSlot slot)
	{
		Renderer renderer;
		return wearables.TryGetValue(slot, out renderer) ? renderer : null;
	}

	/// <summary>
	/// Moves the piece onto the skeleton in place of the slot's old one, which is destroyed.
	/// </summary>
	public void SetWearable(WearableSlot slot, Renderer renderer)
	{
		Renderer old = GetWearable(slot);
		if (old != null && old != renderer)
		{
			Destroy(old.gameObject);
		}
		renderer.transform.parent = skinnedWearableRoot;
		wearables[slot] = renderer;
	}
}
