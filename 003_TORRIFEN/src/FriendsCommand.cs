/// <summary>
/// The friends screen. Its screen is not in this tree, so it ends with Back and no game is
/// started.
/// </summary>
public class FriendsCommand : TypedBaseCommand<FriendsCommand>
{
	public enum Result
	{
		Back,
		PlayGame
	}

	public Result result = Result.Back;
}
