/// <summary>
/// The JalleVia game setup. Its screen is not in this tree, so it ends with Back.
/// </summary>
public class CreateJalleViaGameCommand : TypedBaseCommand<CreateJalleViaGameCommand>
{
	public enum Result
	{
		Back,
		PlayGame
	}

	public Result result = Result.Back;
}
