/*
 * Sends a swing-device session request through an ExecuteRequestCommand coroutine and copies its
 * result into result. If the first attempt fails with error code 3126, it starts a new swing
 * device session, points the request at that session and sends it once more. The second attempt's
 * result is kept, whatever it is.
 */
using System.Collections;

namespace TORRIFEN.Scripts.Commands
{
    public class InSwingDeviceSessionRequestCommand : TypedBaseCommand<InSwingDeviceSessionRequestCommand>
    {
        public ExecuteRequestCommand.Result result { get; private set; }
        public ExecuteRequestCommand.CancelFlags allowCancel = ExecuteRequestCommand.CancelFlags.Always;

        private string displayString;
        private InSwingDeviceSessionRequest request;

        public static InSwingDeviceSessionRequestCommand Create(
            BaseCommand parent,
            InSwingDeviceSessionRequest request,
            string displayString)
        {
            var command = Create(parent);
            command.displayString = displayString;
            command.request = request;
            return command;
        }

        public override IEnumerator RunAndWait()
        {
            var tryCount = 0;
            // There are at most two passes, because on the pass with tryCount 1 TryReconnect
            // returns false and the else branch ends the coroutine.
            while (tryCount < 2)
            {
                var erc = ExecuteRequestCommand.Create(this, request, StringTable.GetString(displayString));
                erc.allowCancel = allowCancel;
                // The lambda captures this copy because tryCount itself is incremented later in
                // the loop.
                var tc = tryCount;
                // A failure is shown only when no retry will follow.
                erc.shouldShowFailure = r => !TryReconnect(request, tc);
                yield return StartCoroutine(erc.RunAndWait());
                erc.Destroy();

                if (TryReconnect(request, tryCount))
                {
                    var startSwingDeviceSessionCommand = TypedBaseCommand<StartSwingDeviceSessionCommand>.Create(this);
                    yield return StartCoroutine(startSwingDeviceSessionCommand.RunAndWait());
                    // This clears the request's invocationId and binds it to the session just
                    // started, so the same object can be sent again.
                    request.invocationId = null;
                    request.ResetSwingDeviceSessionId(ClientSession.instance.swingDeviceSession.Id);
                }
                else
                {
                    result = erc.result;
                    yield break;
                }

                tryCount++;
            }
        }

        /// <summary>
        /// Returns true only when errorCode is 3126 and this is the first attempt (tryCount 0).
        /// </summary>
        private static bool TryReconnect(NeutronRequest request, int tryCount)
        {
            if (request.errorCode == 3126 && tryCount == 0)
            {
                return true;
            }

            return false;
        }
    }
}
