/// <summary>
/// A course's data as the server sends it with a game.
/// </summary>
public class CourseData
{
	/// <summary>
	/// The tee codes of one hole.
	/// </summary>
	public class TeeCodes
	{
	}
}
