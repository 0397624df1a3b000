/*
 * Component that only stores a serialized EquipmentProfileEntry reference on its GameObject.
 */
using UnityEngine;

public class EquipmentReference : MonoBehaviour
{
    public EquipmentProfileEntry EquipmentProfileEntry;
}
