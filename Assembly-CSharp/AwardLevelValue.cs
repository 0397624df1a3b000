/*
 * Holds one award level paired with a float value, both read from XML elements.
 */
using System.Xml.Serialization;

public class AwardLevelValue
{
    [XmlElement("Level")]
    public AwardLevel level;
    [XmlElement("Value")]
    public float value;
}
