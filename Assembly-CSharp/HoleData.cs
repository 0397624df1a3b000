using System.Xml.Serialization;

/// <summary>
/// What is loaded to play a hole: its camera coverages and its terrain.
/// </summary>
[XmlRoot("holeData")]
public class HoleData
{
	[XmlElement("coverage")]
	public HoleDef.CoverageDef[] coverageDefs = new HoleDef.CoverageDef[0];

	[XmlElement("terrain")]
	public Terrain terrain;
}
