/// <summary>
/// Which holes of a course a round is played on.
/// </summary>
public enum CourseMode
{
	Front,
	Back,
	Full,
	Random
}
