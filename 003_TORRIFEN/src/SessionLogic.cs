/// <summary>
/// The log-in session: started after the profile loads, ended at log-out.
/// </summary>
public static class SessionLogic
{
	public static bool isSessionStarted { get; private set; }

	public static void HandleLogin(LoginRequest loginRequest)
	{
		ClientSession.Reset();
		ClientSession.instance.username = loginRequest.response.username ?? loginRequest.username;
	}

	public static void StartSession()
	{
		isSessionStarted = true;
	}

	public static void HandleLogout()
	{
		isSessionStarted = false;
		ClientSession.Reset();
	}
}
