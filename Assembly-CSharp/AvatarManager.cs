using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps the menu avatar: loads the player's figure (the skeleton prefab named by the player's
/// avatar asset, under Prefabs/Avatars) with the club it holds in the menus, and the camera on it.
/// OnAvatarLoaded tells with true when a load starts and with false when it is done.
/// </summary>
public class AvatarManager : MonoBehaviour
{
	private const string kAvatarPath = "Prefabs/Avatars/";
	private const string kMenuClub = "MenuClub";

	public static AvatarManager instance { get; private set; }

	public static bool initializing { get; private set; }

	public static AvatarMenuController avatarController { get; private set; }

	public static event Action<bool> OnAvatarLoaded;

	public AvatarCamera avatarCamera;

	/// <summary>
	/// Makes the manager; with persistent it outlives scene loads.
	/// </summary>
	public static void Create(bool persistent)
	{
		GameObject go = new GameObject("AvatarManager");
		if (persistent)
		{
			DontDestroyOnLoad(go);
		}
		instance = go.AddComponent<AvatarManager>();
		GameObject camera = new GameObject("AvatarCamera");
		camera.transform.parent = go.transform;
		instance.avatarCamera = camera.AddComponent<AvatarCamera>();
	}

	public static void Destroy()
	{
		Destroy(instance.gameObject);
		instance = null;
		avatarController = null;
	}

	/// <summary>
	/// Asks nothing and ends at once: no photo of the new look is taken.
	/// </summary>
	public static IEnumerator PromptToUploadPhoto()
	{
		yield break;
	}

	public static void SetCameraPosition(AvatarCamera.CameraPosition position)
	{
		if (instance != null)
		{
			instance.avatarCamera.SetPosition(position);
		}
	}

	/// <summary>
	/// Replaces the avatar with the player's; with setIdle it stands in the menu idle once loaded.
	/// </summary>
	public IEnumerator LoadAvatar(Player player, BaseCommand parent, bool setIdle)
	{
		initializing = true;
		if (OnAvatarLoaded != null)
		{
			OnAvatarLoaded(true);
		}
		if (avatarController != null)
		{
			Destroy(avatarController.gameObject);
		}
		yield return null;

		GameObject avatar = new GameObject("Avatar");
		avatar.transform.parent = transform;
		avatarController = avatar.AddComponent<AvatarMenuController>();
		avatarController.skeletonRoot = avatar.transform;
		avatarController.SetAvatarSkeleton(LoadAsset(kAvatarPath + player.MobileAvatarAssetId).GetComponent<AvatarSkeletonAsset>());
		ClubAsset club = LoadAsset(kAvatarPath + kMenuClub).GetComponent<ClubAsset>();
		club.name = kMenuClub;
		avatarController.AddClubAsset(kMenuClub, club);
		avatarController.ResetTransform();
		if (setIdle)
		{
			avatarController.SetToMenuIdle();
		}

		initializing = false;
		if (OnAvatarLoaded != null)
		{
			OnAvatarLoaded(false);
		}
	}

	public void ReloadAvatar(Player player)
	{
		StartCoroutine(LoadAvatar(player, null, true));
	}

	/// <summary>
	/// Puts the menu club in the avatar's hands, or takes it away.
	/// </summary>
	public void ShowClub(bool show)
	{
		avatarController.SetActiveClub(show ? kMenuClub : string.Empty);
	}

	private GameObject LoadAsset(string path)
	{
		return (GameObject)Instantiate(TORRIFENResources.Load(path, typeof(GameObject)));
	}

	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
}
