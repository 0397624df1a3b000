/*
 * Runs push notification setup as a command: OnRun starts RunInternal as a coroutine, which calls
 * PushNotificationLogic.Register, then waits on WaitForDeviceToken.
 */
using UnityEngine;
using System.Collections;

public class DeviceTokenCommand : TypedBaseCommand<DeviceTokenCommand>
{
	protected override void OnRun()
	{
		StartCoroutine(RunInternal());
	}
	
	protected override IEnumerator RunInternal()
	{
		PushNotificationLogic.Register();
		
		yield return StartCoroutine(WaitForDeviceToken());
		
		// NotifyComplete runs only after the yielded WaitForDeviceToken coroutine has finished, so
		// the command completes after that wait.
		NotifyComplete();
	}
	
	private IEnumerator SendDeviceToken(string deviceToken)
	{
		AddDeviceTokenRequest adt = new AddDeviceTokenRequest(deviceToken);		
		ExecuteRequestCommand erc = ExecuteRequestCommand.Create(this, adt, "Adding Device Token...");
		yield return StartCoroutine(erc.RunAndWait());
		erc.Destroy();
		if(erc.result == ExecuteRequestCommand.Result.Success) {
			
		}
	}
	
	private IEnumerator WaitForDeviceToken() {
	    yield break;
	}
}
