using UnityEngine;

/// <summary>
/// Checks a log-in with the pro shop service before the game server log-in: the account name,
/// the password when there is one, the number of earlier attempts and the captcha answer. A
/// refusal names its ApiError, Login_IsDeviceUser among them.
/// </summary>
public class DeviceLoginRequest : ProShopRequest
{
	public string username;
	public string password;
	public int attempts;
	public string captcha;

	public override bool useAuth { get { return false; } }

	public override string GetUrlPath()
	{
		return "/login/device";
	}

	public override byte[] GetBody()
	{
		WWWForm form = new WWWForm();
		form.AddField("username", username);
		if (password != null)
			form.AddField("password", password);
		form.AddField("attempts", attempts);
		form.AddField("captcha", captcha);
		form.AddField("deviceId", LoginLogic.GetDeviceID());
		return form.data;
	}
}
