/// <summary>
/// Stroke play as a choice of round.
/// </summary>
public static class StrokePlayEntry
{
	/// <summary>
	/// Which holes a stroke play round covers: a nine, all eighteen, or three or one random holes.
	/// Its XML type name differs from CourseDifficulties' StrokePlayType element class, so both can
	/// be read.
	/// </summary>
	[System.Xml.Serialization.XmlType("StrokePlayEntryType")]
	public enum StrokePlayType
	{
		Front9,
		Back9,
		Full18,
		Random3,
		Random1
	}
}
