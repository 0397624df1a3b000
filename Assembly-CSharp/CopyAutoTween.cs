using UnityEngine;

/// <summary>
/// Marks the tweens a panel plays when it enters.
/// </summary>
public class CopyAutoTween : MonoBehaviour
{
}
