using UnityEngine;

/// <summary>
/// Draws the LogPanel on the same object while enabled.
/// </summary>
public class LogPanelGui : MonoBehaviour
{
}
