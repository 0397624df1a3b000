/// <summary>
/// The chain from game mode to course to tee off, on the courses or on the putting green. It
/// ends with Back.
/// </summary>
public class GameSelectionCommand : TypedBaseCommand<GameSelectionCommand>
{
	public enum SubState
	{
		Back,
		PlayGame,
		TeeOff,
		FTE
	}

	/// <summary>
	/// A course and the holes chosen on it.
	/// </summary>
	public class PlayCourse
	{
		public CourseConfig.Course courseData;
		public StrokePlayEntry.StrokePlayType holeSelection;
	}

	public bool puttingGreen;
	public SubState subState = SubState.Back;

	public static GameSelectionCommand Create(BaseCommand parent, bool puttingGreen)
	{
		GameSelectionCommand command = Create(parent);
		command.puttingGreen = puttingGreen;
		return command;
	}
}
