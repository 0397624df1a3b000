/// <summary>
/// Kinds of course.
/// </summary>
public enum CourseType
{
	Standard,
	DrivingRange
}
