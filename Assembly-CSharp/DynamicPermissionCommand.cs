using System.Collections;
using UnityEngine;

/// <summary>
/// Makes sure the app holds an Android runtime permission: checks it with the activity and, when
/// it is not held, asks the player through the system's permission request and checks it again
/// on the next frame. permissionGranted tells the outcome. The rationale and don't-ask-again
/// texts are the string ids the permission dialogs show.
/// </summary>
public class DynamicPermissionCommand : TypedBaseCommand<DynamicPermissionCommand>
{
	private const int kPermissionGranted = 0;
	private const int kRequestCode = 1;

	public DynamicPermissionBinding.PermissionEnum permission;
	public string rationale;
	public string dontAskMessageHeader;
	public string dontAskMessageBody;
	public string dontAskPlayerPref;
	public int depthOffset;

	public bool permissionGranted { get; private set; }

	protected override IEnumerator RunInternal()
	{
		string permissionName = AndroidPermissionName(permission);
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		permissionGranted = activity.Call<int>("checkSelfPermission", permissionName) == kPermissionGranted;
		if (permissionGranted)
		{
			yield break;
		}
		activity.Call("requestPermissions", new string[] { permissionName }, kRequestCode);
		yield return null;
		permissionGranted = activity.Call<int>("checkSelfPermission", permissionName) == kPermissionGranted;
	}

	private static string AndroidPermissionName(DynamicPermissionBinding.PermissionEnum permission)
	{
		switch (permission)
		{
			case DynamicPermissionBinding.PermissionEnum.Locaction:
				return "android.permission.ACCESS_FINE_LOCATION";
			default:
				return "android.permission.WRITE_EXTERNAL_STORAGE";
		}
	}
}
