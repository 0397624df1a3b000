/*
 * XML root collecting repeated coverage elements into an array of coverage definitions.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("coverageDefs")]
public class CoverageDefConfig
{
    [XmlElement ("coverage")]
    public HoleDef.CoverageDef[] coverageDefs = null;
}
