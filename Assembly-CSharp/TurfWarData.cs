using System.Xml.Serialization;

/// <summary>
/// A country club's turf war: its stage, when it ends, the passes members have spent toward
/// starting it, and whether a clash event is running.
/// </summary>
public class TurfWarData
{
	public enum TurfWarState
	{
		None,
		CallToArms,
		Active,
		Pooled
	}

	/// <summary>
	/// End of the turf war, as the server writes the date; empty when it has none.
	/// </summary>
	[XmlAttribute("TurfWarEndDate")]
	public string TurfWarEndDate;

	[XmlAttribute("TurfWarState")]
	public TurfWarState turfWarState { get; set; }

	[XmlAttribute("HasActiveClashEvent")]
	public bool hasActiveClashEvent;

	[XmlAttribute("PassesSpent")]
	public int PassesSpent;

	[XmlAttribute("PassesRequired")]
	public int PassesRequired;
}
