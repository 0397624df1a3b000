/// <summary>
/// Names the frame-rate command through its base type and adds no members of its own.
/// </summary>
public class FrameRateCommand : TypedBaseCommand<FrameRateCommand>
{
	// Just using default empty public constructor
}
