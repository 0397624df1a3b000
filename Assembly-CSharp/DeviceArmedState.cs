/// <summary>
/// Whether a SkyTrak unit is waiting for a shot.
/// </summary>
public enum DeviceArmedState
{
	Armed,
	Disarmed
}
