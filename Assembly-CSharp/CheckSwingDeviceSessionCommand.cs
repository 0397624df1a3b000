/*
 * Reconciles the stored swing-device session with the current device mode by running child
 * commands that end and then start a session. CheckSessionState reads the session from
 * ClientSession and classifies it as absent, matching the current mode, or mismatched. RunInternal
 * ends a session that should not exist or is mismatched, then starts one in device mode when none
 * exists or the old one was mismatched. ShouldRun applies the same test, so a caller can skip
 * creating the command when nothing would change.
 */
using System.Collections;
using TORRIFEN.Scripts.Commands;

public class CheckSwingDeviceSessionCommand : TypedBaseCommand<CheckSwingDeviceSessionCommand>
{
    private enum SessionState
    {
        None,
        Valid,
        Invalid
    }

    protected override IEnumerator RunInternal()
    {
        SessionState state = CheckSessionState();

        // Ending comes before starting, so a mismatched session is closed first; in device mode
        // with a different stored device type, both branches run.
        if (!SwingDeviceManager.IsDeviceMode && state != SessionState.None
            || SwingDeviceManager.IsDeviceMode && state == SessionState.Invalid)
        {
            EndSwingDeviceSessionCommand endSkyTrakSessionCommand = TypedBaseCommand<EndSwingDeviceSessionCommand>.Create(this);
            yield return StartCoroutine(endSkyTrakSessionCommand.RunAndWait());
            endSkyTrakSessionCommand.Destroy();
        }

        if (SwingDeviceManager.IsDeviceMode)
        {
            if (state == SessionState.None || state == SessionState.Invalid)
            {
                StartSwingDeviceSessionCommand startSkyTrakSessionCommand = TypedBaseCommand<StartSwingDeviceSessionCommand>.Create(this);
                yield return StartCoroutine(startSkyTrakSessionCommand.RunAndWait());
                startSkyTrakSessionCommand.Destroy();
            }
        }
    }

    private static SessionState CheckSessionState()
    {
        // An empty Guid Id is treated as meaning no session exists, regardless of its device type.
        if (ClientSession.instance.swingDeviceSession.Id == System.Guid.Empty)
        {
            return SessionState.None;
        }
        else
        {
            return ClientSession.instance.swingDeviceSession.SwingDeviceType == SwingDeviceManager.swingDeviceMode ? SessionState.Valid : SessionState.Invalid;
        }
    }

    public static bool ShouldRun()
    {
        SessionState state = CheckSessionState();
        // The first clause matches the start branch of RunInternal and the second matches its
        // end-only branch.
        return (SwingDeviceManager.IsDeviceMode && state != SessionState.Valid) ||
               (!SwingDeviceManager.IsDeviceMode && state != SessionState.None);
    }
}
