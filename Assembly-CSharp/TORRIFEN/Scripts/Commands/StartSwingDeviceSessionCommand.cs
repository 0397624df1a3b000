/*
 * Opens a swing device session on the server for the current device mode and stores the returned
 * id in the client session. The session is reset to an empty one before the request is sent, so it
 * stays empty if the request fails.
 */
using System.Collections;

using TORRIFEN.DAO.GameServer;
using TORRIFEN.Scripts.Requests.Neutron;

namespace TORRIFEN.Scripts.Commands
{
    public class StartSwingDeviceSessionCommand : TypedBaseCommand<StartSwingDeviceSessionCommand>
    {
        public StartSwingDeviceSessionCommand()
        {

        }

        protected override IEnumerator RunInternal()
        {
            ClientSession.instance.swingDeviceSession = new SwingDeviceSession();
            SwingDeviceType swingDeviceType = SwingDeviceManager.swingDeviceMode;
            StartSwingDeviceSessionRequest request = new StartSwingDeviceSessionRequest((TORRIFEN.DAO.GameServer.SwingDeviceType)swingDeviceType);
            ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, request, StringTable.GetString("webrequest.startSkyTrakSession"));
            erc.allowCancel = ExecuteRequestCommand.CancelFlags.AfterError;
            yield return StartCoroutine(erc.RunAndWait());
            erc.Destroy();

            // Any non-success result clears the device selection and restarts the application
            // instead of storing a session.
            if (erc.result != ExecuteRequestCommand.Result.Success)
            {
                SwingDeviceLogic.startupSwingDevice = SwingDeviceType.None;
                SwingDeviceManager.SelectDevice(SwingDeviceType.None);

                RestartApplicationCommand rac = RestartApplicationCommand.Create();
                // Run starts the restart without waiting for it, and the yield break that follows
                // ends this command at once.
                rac.Run();

                yield break;
            }

            ClientSession.instance.swingDeviceSession = new SwingDeviceSession(request.response.swingDeviceSessionId, swingDeviceType);
        }
    }
}
