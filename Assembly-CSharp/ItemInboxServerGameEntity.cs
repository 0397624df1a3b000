/// <summary>
/// An item in the player's inbox.
/// </summary>
public class ItemInboxServerGameEntity : ServerGameEntity
{
	public ItemInboxServerGameEntity(ServerGameEntityInitializationInfo info) : base(info)
	{
	}
}
