using System;

/// <summary>
/// Facebook session events the menus listen to. No session opens.
/// </summary>
public static class FacebookManagerEventsTORRIFEN
{
	public static event Action sessionOpenedEvent;
}
