/// <summary>
/// Definition of a course, as a round loads it.
/// </summary>
public class CourseDef
{
}
