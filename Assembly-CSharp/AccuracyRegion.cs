/// <summary>
/// Where on the swing meter's accuracy band a swing landed; CheatAim puts the ball exactly where aimed.
/// </summary>
public enum AccuracyRegion
{
	Center,
	CheatAim
}
