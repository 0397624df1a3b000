/// <summary>
/// The friends data of the kind asked for: it ends at once, with the session's friends as they
/// are.
/// </summary>
public class FriendsLoaderCommand : TypedBaseCommand<FriendsLoaderCommand>
{
	public enum DataType
	{
		FriendsAndRequests
	}

	public DataType dataType;
}
