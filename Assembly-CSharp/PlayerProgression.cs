using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One-time steps the player has completed (tips seen, first-time rewards), by key. A step is
/// completed when this device recorded it or the server confirmed it this session; records the
/// server has confirmed are dropped from the device.
/// </summary>
public static class PlayerProgression
{
	private static readonly HashSet<string> serverProgression = new HashSet<string>();

	public static bool GetCompleted(string key)
	{
		return serverProgression.Contains(key) || PlayerPrefs.GetInt(key, 0) == 1;
	}

	/// <summary>
	/// Forgets the steps the server confirmed, so only the next player's own steps count.
	/// </summary>
	public static void ClearServerProgression()
	{
		serverProgression.Clear();
	}

	public static void SetCompleted(string key)
	{
		PlayerPrefs.SetInt(key, 1);
	}

	/// <summary>
	/// The keys this device has completed, plus the migration's own key, to send to the server.
	/// </summary>
	public static IEnumerable<string> MigrateProgressionKeys(string migrationKey, string[] keys)
	{
		List<string> progression = keys.Where(key => PlayerPrefs.GetInt(key, 0) == 1).ToList();
		progression.Add(migrationKey);
		return progression;
	}

	/// <summary>
	/// The server now holds these keys: they count as completed and the device copies go.
	/// </summary>
	public static void ClearLocalPlayerProgression(IEnumerable<string> keys)
	{
		foreach (string key in keys)
		{
			serverProgression.Add(key);
			PlayerPrefs.DeleteKey(key);
		}
	}
}
