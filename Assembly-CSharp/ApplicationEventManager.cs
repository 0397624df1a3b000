using UnityEngine;

/// <summary>
/// The device's back key: a press asks the onDeviceBack handlers first, and when none handles it
/// it is a click on androidBackKeyObject, which reaches the ClickListener that enabled the device
/// keys last.
/// </summary>
public class ApplicationEventManager : MonoBehaviour
{
	public enum DeviceKeyEvent
	{
		Handled,
		Unhandled
	}

	public delegate DeviceKeyEvent DeviceKeyHandler();

	public static event DeviceKeyHandler onDeviceBack;

	private static GameObject backKeyObject;

	public static GameObject androidBackKeyObject
	{
		get
		{
			if (backKeyObject == null)
			{
				backKeyObject = new GameObject("AndroidBackButton");
				DontDestroyOnLoad(backKeyObject);
			}
			return backKeyObject;
		}
	}

	/// <summary>
	/// The back key was pressed.
	/// </summary>
	public static void OnBackKey()
	{
		if (onDeviceBack != null)
		{
			foreach (DeviceKeyHandler handler in onDeviceBack.GetInvocationList())
			{
				if (handler() == DeviceKeyEvent.Handled)
					return;
			}
		}
		UICamera.Notify(androidBackKeyObject, "OnClick", null);
	}
}
