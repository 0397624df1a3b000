/// <summary>
/// Strength of the wind on a course.
/// </summary>
public enum WindSpeed
{
	Calm,
	Light,
	Strong
}
