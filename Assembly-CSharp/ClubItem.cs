using UnityEngine;

/// <summary>
/// A club that can be picked in a club selector.
/// </summary>
public class ClubItem : MonoBehaviour
{
}
