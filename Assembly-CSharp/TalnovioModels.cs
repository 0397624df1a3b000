/*
 * Plain data records for awards, messages and game display icons, with no logic of their own;
 * every public field is marked to be read and written as an XML attribute by XmlSerializer, so the
 * field names are the attribute names.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

public class Award
{
    [XmlAttribute]
    public string AwardId;

    /// <summary>
    /// XmlSerializer writes an enum attribute as the enum member's name, not its number.
    /// </summary>
    [XmlAttribute]
    public AwardLevel AwardLevel;

    [XmlAttribute]
    public int Rank;

    [XmlAttribute]
    public float Quantity;

    [XmlAttribute]
    public string TourneyId;

    [XmlAttribute]
    public int Qtype;
}
public class Message
{
    [XmlAttribute]
    public string MessageId;

    [XmlAttribute]
    public string Name;

    [XmlAttribute]
    public string Header;

    [XmlAttribute]
    public string Body;

    [XmlAttribute]
    public string LinkText;

    [XmlAttribute]
    public string ImageUrl;

    [XmlAttribute]
    public string Action;

    [XmlAttribute]
    public string JSON;

    /// <summary>
    /// XmlSerializer reads and writes this as the XML boolean text, such as true or false.
    /// </summary>
    [XmlAttribute]
    public bool IsUrgent;

    [XmlAttribute]
    public string LinkType;
}
public class GameDisplay
{
    [XmlAttribute]
    public string iconUrl;
}
