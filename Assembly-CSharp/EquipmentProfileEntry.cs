using UnityEngine;

/// <summary>
/// A piece of equipment shown on a player's profile.
/// </summary>
public class EquipmentProfileEntry : MonoBehaviour
{
}
