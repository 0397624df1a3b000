/// <summary>
/// Loads the kind of friends data asked for into the session. It ends at once with the session's
/// friends as they are.
/// </summary>
public class FriendsLoaderCommand : TypedBaseCommand<FriendsLoaderCommand>
{
	public enum DataType
	{
		FriendsAndRequests
	}

	public DataType dataType;
}
