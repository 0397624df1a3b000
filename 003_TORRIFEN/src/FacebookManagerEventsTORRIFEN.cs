using System;

/// <summary>
/// Facebook session events the menus listen to. The Facebook SDK is not part of this build, so
/// no session opens.
/// </summary>
public static class FacebookManagerEventsTORRIFEN
{
	public static event Action sessionOpenedEvent;
}
