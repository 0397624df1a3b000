/*
 * Thin wrappers over Unity's Resources loading; unloading unused assets first leaves a breadcrumb
 * with the caller's reason.
 */
using UnityEngine;

/// <summary>
/// Loads the game's bundled resources.
/// </summary>
public static class TORRIFENResources
{
	public static Object Load(string path)
	{
		return Resources.Load(path);
	}

	public static Object Load(string path, System.Type type)
	{
		return Resources.Load(path, type);
	}

	public static void UnloadUnusedAssets(string reason)
	{
		CrittercismTORRIFEN.LeaveBreadcrumb("UnloadUnusedAssets - " + reason);
		Resources.UnloadUnusedAssets();
	}
}
