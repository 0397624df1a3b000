/// <summary>
/// The JalleVia game setup. It ends with Back.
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
