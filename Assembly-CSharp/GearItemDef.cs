/*
 * An equipment definition tied to one gear code at a given level.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class GearItemDef : EquipmentDef
{
    [XmlAttribute("level")]
    public int level;

    [XmlAttribute("gearCode")]
    public string gearCode;
}
