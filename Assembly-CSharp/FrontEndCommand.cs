using System.Collections;
using UnityEngine;

/// <summary>
/// The front end: logs the player in with the name and password handed in with SetLogin, then runs
/// the main menu and ends. A refused log-in leaves its error in loginError and waits for the next
/// name and password. After the log-in it registers for push messages (DeviceTokenCommand) and
/// starts the purchase manager, which loads the products the player can buy.
/// </summary>
public class FrontEndCommand : TypedBaseCommand<FrontEndCommand>
{
	private static string pendingUserName;
	private static string pendingPassword;

	public LoginError loginError { get; private set; }

	/// <summary>
	/// The name and password the player logs in with next.
	/// </summary>
	public static void SetLogin(string userName, string password)
	{
		pendingUserName = userName;
		pendingPassword = password;
	}

	protected override IEnumerator RunInternal()
	{
		while (true)
		{
			while (pendingUserName == null)
				yield return null;
			UserNameLoginCommand login = UserNameLoginCommand.Create(this, pendingUserName, pendingPassword ?? "");
			pendingUserName = null;
			pendingPassword = null;
			yield return StartCoroutine(login.RunAndWait());
			login.Destroy();
			if (login.Result == UserNameLoginCommand.CommandResult.Success)
			{
				loginError = null;
				DeviceTokenCommand deviceToken = DeviceTokenCommand.Create(this);
				yield return StartCoroutine(deviceToken.RunAndWait());
				deviceToken.Destroy();
				PurchaseManager.Create();
				PurchaseManager.instance.StartCoroutine(PurchaseManager.instance.Init());
				TopMainMenuCommand.Create().Run();
				yield break;
			}
			loginError = login.LoginError;
			Debug.LogWarning("Log-in refused: " + (loginError != null ? loginError.errorMessage : login.Result.ToString()));
		}
	}
}
