/// <summary>
/// Why a SkyTrak shot could not be read.
/// </summary>
public enum Error
{
	InvalidSpeedEvent
}
