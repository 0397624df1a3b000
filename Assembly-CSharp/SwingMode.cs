/// <summary>
/// The kind of swing a SkyTrak unit is set to measure.
/// </summary>
public enum SwingMode
{
	Default,
	Putting,
	Unknown
}
