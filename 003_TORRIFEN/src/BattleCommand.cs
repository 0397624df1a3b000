/// <summary>
/// The battle screen. Its screen is not in this tree, so it ends with Back and no game is
/// started.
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
