/// <summary>
/// A change to the player's friends list, by the list it touches.
/// </summary>
public class BuddyItem
{
	public enum Type
	{
		Friends,
		Requests
	}

	public Type type;
}
