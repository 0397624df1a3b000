using UnityEngine;

/// <summary>
/// The versus screen shown while a multiplayer match starts; it is handed on to the game.
/// </summary>
public class MPVersusPanel : BasePanel
{
}
