using UnityEngine;

/// <summary>
/// The logged-in player and their account.
/// </summary>
public static class PlayerLogic
{
	private const string kAccountBoundKey = "PlayerAccountBound";

	public static Player CurrentPlayer
	{
		get { return ClientSession.instance.activePlayer; }
	}

	/// <summary>
	/// A device player whose account is not yet bound to a name and password.
	/// </summary>
	public static bool UnBindedPlayer
	{
		get { return PlayerPrefs.GetInt(kAccountBoundKey, 0) == 0; }
	}

	public static void SetAccountBound()
	{
		PlayerPrefs.SetInt(kAccountBoundKey, 1);
	}

	/// <summary>
	/// Forgets the previous player's data before a new profile loads.
	/// </summary>
	public static void ClearUserData()
	{
		ClientSession.instance.activePlayer = null;
	}
}
