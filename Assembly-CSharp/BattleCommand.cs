/// <summary>
/// The battle screen. It ends with Back and starts no game.
/// </summary>
public class BattleCommand : TypedBaseCommand<BattleCommand>
{
	public enum Result
	{
		Back,
		PlayGame
	}

	public Result result = Result.Back;
}
