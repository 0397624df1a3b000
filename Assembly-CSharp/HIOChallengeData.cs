using System.Xml.Serialization;

/// <summary>
/// The holes of a round that carry a hole-in-one challenge, each from one tee.
/// </summary>
public class HIOChallengeData
{
	public class HIOHole
	{
		[XmlAttribute("holeId")]
		public string holeId;

		[XmlAttribute("teeId")]
		public string teeId;
	}

	[XmlElement("hioHole")]
	public HIOHole[] hioHoles;
}
