/// <summary>
/// The friends screen. It ends with Back and starts no game.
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
