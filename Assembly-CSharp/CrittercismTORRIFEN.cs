using UnityEngine;

/// <summary>
/// Crash-report breadcrumbs: each is written to the log, where the crash reporter picks it up.
/// </summary>
public static class CrittercismTORRIFEN
{
	public static void LeaveBreadcrumb(string breadcrumb)
	{
		Debug.Log("Breadcrumb: " + breadcrumb);
	}
}
