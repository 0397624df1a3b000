/*
 * Decides whether the Evritix subscription status needs rechecking and, if so, requests it from
 * the server, storing the returned status and check time in SwingDeviceLogic so later ShouldRun
 * calls can skip the request.
 */
using System;
using UnityEngine;
using System.Collections;
using TORRIFEN.DAO.Evritix;

public class EvritixSubscriptionCommand : TypedBaseCommand<EvritixSubscriptionCommand>
{
    /// <summary>
    /// One day: an active status is trusted until a day after its last check, then rechecked.
    /// </summary>
    static TimeSpan expirationTime = new TimeSpan(1, 0, 0, 0);

    public static bool ShouldRun()
    {
        if (!SwingDeviceManager.IsEvritixMode) return false;
        if (string.IsNullOrEmpty(SwingDeviceLogic.evritixUserId)) return false;
        // Any non-active status is rechecked on every call, however recent the last check.
        if (SwingDeviceLogic.evritixSubscriptionStatus != SubscriptionStatus.SubscriptionActive) return true;
        if (!SwingDeviceLogic.lastEvritixSubscriptionCheck.HasValue) return true;
        if (DateTime.UtcNow > SwingDeviceLogic.lastEvritixSubscriptionCheck.Value + expirationTime) return true;
        return false;
    }

    protected override IEnumerator RunInternal()
    {
        if (!ShouldRun())
        {
            yield break;
        }
        var request = new EvritixSubscriptionStatusRequest();
        request.userId = SwingDeviceLogic.evritixUserId;

        Debug.Log("GetSubStatus for " + SwingDeviceLogic.evritixUserId);

        var cmd = ExecuteRequestCommand.Create(this, request, "Checking Evritix Subscription Status");
        cmd.allowCancel = ExecuteRequestCommand.CancelFlags.AfterError;

        yield return StartCoroutine(cmd.RunAndWait());
        cmd.Destroy();

        // On failure nothing is stored, so ShouldRun stays true and the next run retries.
        if (cmd.result == ExecuteRequestCommand.Result.Success)
        {
            SwingDeviceLogic.evritixSubscriptionStatus = request.response.status;
            SwingDeviceLogic.lastEvritixSubscriptionCheck = DateTime.UtcNow;
        }
    }
}
