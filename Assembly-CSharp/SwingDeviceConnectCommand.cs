/*
 * Runs the connect command for the selected swing device type, passes restartApplication through,
 * and waits for it before destroying it.
 */
using System.Collections;

using TORRIFEN.Scripts.Commands;

public class SwingDeviceConnectCommand : TypedBaseCommand<SwingDeviceConnectCommand>
{
	/// <summary>
	/// Defaults to true and is copied onto whichever device connect command runs.
	/// </summary>
	public bool restartApplication = true;

	#region Command Functions
	public SwingDeviceConnectCommand()
	{

	}
	#endregion

	/// <summary>
	/// True only while SwingDeviceManager reports device mode.
	/// </summary>
	public static bool ShouldRun()
	{
		return SwingDeviceManager.IsDeviceMode;
	}

	#region Command Results
	protected override IEnumerator RunInternal()
	{
		// Modes other than Evritix and SkyTrak do nothing and finish at once.
		switch(SwingDeviceManager.swingDeviceMode)
		{
		case SwingDeviceType.Evritix:
			{
				EvritixConnectCommand str = EvritixConnectCommand.Create(this);
			    str.restartApplication = restartApplication;
				yield return StartCoroutine(str.RunAndWait());
				str.Destroy();
			}
			break;

		case SwingDeviceType.SkyTrak:
			{
				SkyTrakConnectCommand str = SkyTrakConnectCommand.Create();
			    str.restartApplication = restartApplication;
				yield return StartCoroutine(str.RunAndWait());
				str.Destroy();
			}
			break;
		}
	}
	#endregion
}
