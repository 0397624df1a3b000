/// <summary>
/// Swing sensor the player plays with; None, NONE and Ball all mean playing without one.
/// </summary>
public enum SwingDeviceType
{
	None = 0,
	NONE = None,
	Ball = None,
	SkyTrak = 1,
	Evritix = 2
}
