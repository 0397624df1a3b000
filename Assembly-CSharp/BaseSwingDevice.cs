using System;
using UnityEngine;

/// <summary>
/// A swing sensor the game can play with. The device fills currentShot as a swing is measured and
/// hands it to OnSwingEventSuccess, or reports why it failed through OnSwingEventFailed.
/// </summary>
public abstract class BaseSwingDevice : MonoBehaviour
{
	/// <summary>
	/// The shot being measured.
	/// </summary>
	public ShotData currentShot = new ShotData();

	public Action<ShotData> OnSwingEventSuccess = delegate {};

	public Action<string> OnSwingEventFailed = delegate {};

	public abstract bool isDeviceReady { get; }

	public abstract void Init();

	public abstract void DisableSDK();

	public abstract bool IsValidShot(ShotData shotData);

	/// <summary>
	/// Course permissions the device's owner has bought.
	/// </summary>
	public abstract bool canPlayAllCourses();

	public abstract bool canPlayAllCTTHCourses();

	public abstract bool canPlaySingleCTTHCourse();

	public abstract bool canPlaySingleCourse();

	/// <summary>
	/// Starts a new, empty shot.
	/// </summary>
	public void ClearShot()
	{
		currentShot = new ShotData();
	}
}
