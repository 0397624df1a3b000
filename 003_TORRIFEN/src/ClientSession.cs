/// <summary>
/// State of the logged-in session: the player and the name they logged in with.
/// </summary>
public class ClientSession
{
	public static ClientSession instance { get; private set; } = new ClientSession();

	public Player activePlayer;

	public string username;

	/// <summary>
	/// Starts a new, empty session.
	/// </summary>
	public static void Reset()
	{
		instance = new ClientSession();
	}
}
