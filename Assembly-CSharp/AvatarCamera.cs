using UnityEngine;

/// <summary>
/// The camera on the menu avatar: the whole figure, or closer in for the settings screen.
/// </summary>
public class AvatarCamera : MonoBehaviour
{
	public enum CameraPosition
	{
		Full,
		Settings
	}

	public Vector3 fullPosition;
	public Vector3 settingsPosition;

	public void SetPosition(CameraPosition position)
	{
		transform.localPosition = position == CameraPosition.Settings ? settingsPosition : fullPosition;
	}
}
