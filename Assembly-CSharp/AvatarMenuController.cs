using UnityEngine;

/// <summary>
/// The avatar standing in the menus.
/// </summary>
public class AvatarMenuController : AvatarController
{
	/// <summary>
	/// Puts the avatar back at its place in the avatar scene, unturned and unscaled.
	/// </summary>
	public void ResetTransform()
	{
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}

	public void SetToMenuIdle()
	{
		GetAnimationController().StartIdle();
	}
}
