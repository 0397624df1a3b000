/*
 * Offers the active player an auto-putt choice based on the current distance to the pin. A panel
 * is shown and the coroutine waits for a click, then it either reports TryPutt or asks the server
 * to take the strokes and reports TakeStrokes with any awards. The result field is meaningful only
 * once RunInternal has finished, and awards is set only on the TakeStrokes path. The suspend,
 * resume and destroy hooks hide, show or tear down the panel while it exists. The panel is set to
 * null as soon as a click is read, so those hooks skip it afterwards.
 */
using System.Collections;

using UnityEngine;
using TORRIFEN.Scripts.Commands;

public class SwingDeviceAutoPuttCommand : TypedBaseCommand<SwingDeviceAutoPuttCommand>
{
	#region Nested Types
	public enum Result
	{
		TryPutt,
		TakeStrokes,
		Error,

		FatalError,
	}
	#endregion

	public Result			result;
	public Award[]			awards;

	private SkyTrakAutoPuttPanel	autoPuttPanel = null;
	private GamePlayVars.SkyTrakAutoPuttDef	autoPuttDef = null;

	#region Command Functions
	public SwingDeviceAutoPuttCommand()
	{

	}
	#endregion
	#region Command Results
	protected override IEnumerator RunInternal()
	{
		float distanceToPin = ClientSession.instance.activeGameSession.ActivePlayerGameSession.ShotParameters.distanceToPin;
		autoPuttDef = SwingDeviceLogic.GetAutoPuttDef(distanceToPin);
		// With no auto-putt definition for this distance, the command ends with Error before any
		// panel is created.
		if(null == autoPuttDef)
		{
			result = Result.Error;
			yield break;
		}

		autoPuttPanel = PanelFactory.Instance().CreateSkyTrakAutoPuttPanel();
		autoPuttPanel.Init(autoPuttDef, distanceToPin);
		autoPuttPanel.AnimateIn();

		ClickListener cl = autoPuttPanel.CreateClickListener();
		yield return StartCoroutine(cl);

		// The clicked object's name picks the outcome below; a name matching neither case leaves
		// result at its default enum value, TryPutt.
		GameObject clickTarget = cl.Pop();

		autoPuttPanel.Destroy();
		autoPuttPanel = null;

		switch(clickTarget.name)
		{
		case "ButtonTryPutt":
			result = Result.TryPutt;
			break;

		case "ButtonStroke":
			yield return StartCoroutine(HandleStrokes());
			break;
		}
	}

	private IEnumerator HandleStrokes()
	{
		// The hole index is sent one-based, so a current index of 0 goes out as hole 1.
		AutoPuttRequest autoPuttRequest = new AutoPuttRequest(ClientSession.instance.activeGameSession.gameId, ClientSession.instance.activeGameSession.currentHoleIndex + 1, ClientSession.instance.swingDeviceSession.Id, (TORRIFEN.DAO.GameServer.SwingDeviceType)ClientSession.instance.activeGameSession.swingDeviceType);
		InSwingDeviceSessionRequestCommand erc = InSwingDeviceSessionRequestCommand.Create(this, autoPuttRequest, "webrequest.takingStrokes");
		erc.allowCancel = ExecuteRequestCommand.CancelFlags.AfterError;
		yield return StartCoroutine(erc.RunAndWait());
		erc.Destroy();

		if(ExecuteRequestCommand.Result.Success == erc.result)
		{
			GameLogic.HandleLocalGimme(autoPuttRequest.response.data);
			awards = autoPuttRequest.response.data.awards;
			result = Result.TakeStrokes;
			yield break;
		}

		// A failed request is treated as recoverable only when no transport error was recorded.
		if(Request.TransportError.None == autoPuttRequest.transportError)
		{
			// non-fatal error
			result = Result.Error;
		}
		else
		{
			// fatal error - can't ignore it
			result = Result.FatalError;
		}
	}
	#endregion Command Results

	#region BaseCommand Overrides
	protected override void OnSuspend()
	{
		if(null != autoPuttPanel)
		{
			autoPuttPanel.gameObject.SetActive(false);
		}

		SuspendChildCommands();
	}

	protected override void OnResume()
	{
		if(null != autoPuttPanel)
		{
			autoPuttPanel.gameObject.SetActive(true);
		}

		ResumeChildCommands();
	}

	protected override void OnDestroy()
	{
		if(null != autoPuttPanel)
		{
			autoPuttPanel.Destroy();
			autoPuttPanel = null;
		}
	}
	#endregion
}
