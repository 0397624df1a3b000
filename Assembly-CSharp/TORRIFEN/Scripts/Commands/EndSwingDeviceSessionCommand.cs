using System.Collections;

using TORRIFEN.Scripts.Requests.Neutron;

namespace TORRIFEN.Scripts.Commands
{
	/// <summary>
	/// Ends the session's swing device session on the game server; once the server has ended it,
	/// the session holds no swing device session.
	/// </summary>
	public class EndSwingDeviceSessionCommand : TypedBaseCommand<EndSwingDeviceSessionCommand>
	{
		protected override IEnumerator RunInternal()
		{
			EndSwingDeviceSessionRequest request = new EndSwingDeviceSessionRequest(ClientSession.instance.swingDeviceSession);
			ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, request, StringTable.GetString("webrequest.endSkyTrakSession"));
			erc.allowCancel = ExecuteRequestCommand.CancelFlags.AfterError;
			yield return StartCoroutine(erc.RunAndWait());
			erc.Destroy();

			if (erc.result == ExecuteRequestCommand.Result.Success)
			{
				ClientSession.instance.swingDeviceSession = default(SwingDeviceSession);
			}
		}
	}
}
