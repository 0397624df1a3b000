/// <summary>
/// Speed of a course's greens.
/// </summary>
public enum GreenSpeed
{
	Slow,
	Medium,
	Fast
}
