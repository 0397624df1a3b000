using UnityEngine;

/// <summary>
/// The navigation bar over the tournament screens.
/// </summary>
public class NavbarPanel : BasePanel
{
}
