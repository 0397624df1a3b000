using UnityEngine;

/// <summary>
/// Holds the objects drawn on the course: the pin, the ball, the local player's avatar and the
/// aim marker.
/// </summary>
public class RenderObjectController : MonoBehaviour
{
	public static RenderObjectController instance { get; private set; }

	public GameObject pin;
	public GameObject ball;
	public AvatarGameController avatar;
	public AimPanel aimPanel;

	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// On the settings screen the avatar is shown whole; leaving it, the avatar is hidden when
	/// hideAvatar is set (another player is at the ball) and shown otherwise.
	/// </summary>
	public void SetAvatarForSettingsScreen(bool onSettingsScreen, bool hideAvatar)
	{
		avatar.SetTransparent(onSettingsScreen ? false : hideAvatar);
	}

	public void SetLocalAvatarToIdle()
	{
		avatar.SetToIdle();
	}
}
