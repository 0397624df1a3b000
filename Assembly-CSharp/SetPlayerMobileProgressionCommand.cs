/*
 * Sends a list of progression strings to the server and, if the request succeeds, clears local
 * player progression using the server's returned mobile progression. Build it with Create so the
 * list is set before RunInternal runs the request as a child command, waits for it, then destroys
 * it.
 */
using System.Collections;
using System.Collections.Generic;

public class SetPlayerMobileProgressionCommand : TypedBaseCommand<SetPlayerMobileProgressionCommand>
{
    private IEnumerable<string> progression;

    public SetPlayerMobileProgressionCommand() { }

    public static SetPlayerMobileProgressionCommand Create(BaseCommand parent, IEnumerable<string> progression) {
        SetPlayerMobileProgressionCommand spmpc = TypedBaseCommand<SetPlayerMobileProgressionCommand>.Create(parent);
        spmpc.progression = progression;
        return spmpc;
    }

    protected override IEnumerator RunInternal() {
        SetPlayerMobileProgressionRequest request = new SetPlayerMobileProgressionRequest(this.progression);
        ExecuteRequestCommand ercBase = ExecuteRequestCommand.Create(this, request, StringTable.GetString("webrequest.setplayermobileprogressionrequest"));
        ercBase.allowCancel = ExecuteRequestCommand.CancelFlags.AfterError;
        
        yield return StartCoroutine(ercBase.RunAndWait());
        // If the request fails, local progression is left unchanged.
        if(ercBase.result == ExecuteRequestCommand.Result.Success) {
            PlayerProgression.ClearLocalPlayerProgression(request.response.MobileProgression);
        }

        // The child request is destroyed whether or not it succeeded.
        ercBase.Destroy();
    }
}
