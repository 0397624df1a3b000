/// <summary>
/// The hand a SkyTrak unit measures for.
/// </summary>
public enum DeviceHandedness
{
	Left,
	Right
}
