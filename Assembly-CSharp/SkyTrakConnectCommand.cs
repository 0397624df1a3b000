using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Connects the SkyTrak: selects it as the swing device, discovers the boxes in range and
/// connects the first one found, and ends once the device is ready. When no box can be found or
/// connected within kConnectTimeoutSeconds, the device choice is cleared (ending a swing device
/// session that no longer fits) and the application restarts, or the command only ends when
/// restartApplication is false.
/// </summary>
public class SkyTrakConnectCommand : TypedBaseCommand<SkyTrakConnectCommand>
{
	private const float kConnectTimeoutSeconds = 30f;

	public bool restartApplication = true;

	private bool connectFailed;

	public static SkyTrakConnectCommand Create()
	{
		return Create(null);
	}

	protected override IEnumerator RunInternal()
	{
		SwingDeviceManager.SelectDevice(SwingDeviceType.SkyTrak);
		SwingDeviceLogic.startupSwingDevice = SwingDeviceType.SkyTrak;
		if (SwingDeviceManager.isDeviceReady)
		{
			yield break;
		}

		SkyTrakSwingDevice device = SwingDeviceManager.device as SkyTrakSwingDevice;
		device.OnDiscover += OnDiscover;
		device.OnDiscoverFailed += OnDiscoverFailed;
		device.OnConnectFailed += OnConnectFailed;
		connectFailed = !device.Discover();

		float timeLeft = kConnectTimeoutSeconds;
		while (!connectFailed && !SwingDeviceManager.isDeviceReady && timeLeft > 0f)
		{
			timeLeft -= Time.deltaTime;
			yield return null;
		}
		device.OnDiscover -= OnDiscover;
		device.OnDiscoverFailed -= OnDiscoverFailed;
		device.OnConnectFailed -= OnConnectFailed;

		if (!SwingDeviceManager.isDeviceReady)
		{
			yield return StartCoroutine(Cancelled());
		}
	}

	private void OnDiscover(List<string> boxNames)
	{
		SkyTrakSwingDevice device = SwingDeviceManager.device as SkyTrakSwingDevice;
		if (boxNames.Count > 0 && !device.Connect(boxNames[0]))
		{
			connectFailed = true;
		}
	}

	private void OnDiscoverFailed(string error)
	{
		connectFailed = true;
	}

	private void OnConnectFailed()
	{
		connectFailed = true;
	}

	private IEnumerator Cancelled()
	{
		SwingDeviceManager.SelectDevice(SwingDeviceType.None);
		SwingDeviceLogic.startupSwingDevice = SwingDeviceType.None;

		if (CheckSwingDeviceSessionCommand.ShouldRun())
		{
			CheckSwingDeviceSessionCommand check = CheckSwingDeviceSessionCommand.Create(this);
			yield return StartCoroutine(check.RunAndWait());
			check.Destroy();
		}

		if (restartApplication)
		{
			RestartApplicationCommand restart = RestartApplicationCommand.Create(null);
			yield return StartCoroutine(restart.RunAndWait());
		}
	}
}
