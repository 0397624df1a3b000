/*
 * Marks gear packs as their own EquipmentDef type without adding any fields.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class GearPackDef : EquipmentDef
{
}
