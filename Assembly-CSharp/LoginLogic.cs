using System;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Checks on the names and passwords a player logs in with, and the device's id.
/// </summary>
public static class LoginLogic
{
	private const string kDeviceIdKey = "DeviceID";
	private static readonly Regex emailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

	/// <summary>
	/// This installation's id, made once and kept.
	/// </summary>
	public static string GetDeviceID()
	{
		if (!PlayerPrefs.HasKey(kDeviceIdKey))
			PlayerPrefs.SetString(kDeviceIdKey, Guid.NewGuid().ToString("N"));
		return PlayerPrefs.GetString(kDeviceIdKey);
	}

	/// <summary>
	/// A name that cannot be signed in with: an empty one.
	/// </summary>
	public static LoginError ValidateDeviceSignInError(string userName)
	{
		LoginError error = new LoginError();
		if (string.IsNullOrEmpty(userName))
		{
			error.errorCode = 1;
			error.errorMessage = StringTable.GetString("LoginError.UsernameEmpty");
		}
		return error;
	}

	/// <summary>
	/// A name written as an email address must be a valid one.
	/// </summary>
	public static LoginError ValidateEmailSignInError(string userName, string password)
	{
		LoginError error = new LoginError();
		if (userName.Contains("@") && !emailRegex.IsMatch(userName))
		{
			error.errorCode = 2;
			error.errorMessage = StringTable.GetString("LoginError.EmailInvalid");
		}
		return error;
	}

	/// <summary>
	/// The session takes the name of the loaded profile.
	/// </summary>
	public static void HandleProfile()
	{
		ClientSession.instance.username = PlayerLogic.CurrentPlayer.Username;
	}

	/// <summary>
	/// The player logged in with a name and password, so the account is bound.
	/// </summary>
	public static void PlayerAccountBound()
	{
		PlayerLogic.SetAccountBound();
	}
}
